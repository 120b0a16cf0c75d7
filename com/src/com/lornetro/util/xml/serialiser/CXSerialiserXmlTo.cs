/*
 * Turns an annotated object into a DOM element tree and can write any element to a character
 * stream as indented XML. The public serialize(object) starts a fresh position map and hands it to
 * serialize(object, Class, Map), which asks the handler for a root element from the class
 * annotations and then for one element per selected public method, storing each under an Integer
 * position key. setFinalDom then walks that map and appends every Element to the root, recursing
 * into nested maps, so the map's key order becomes the child order. serializeSub fills such a
 * nested map under a pivot key of a parent map. Subclasses supply the handler and the method
 * filter, and the DOM helper in pDom is shared across calls, created lazily by getDom or injected
 * by setDom.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.util;
using javax.xml.transform;
using javax.xml.transform.dom;
using javax.xml.transform.stream;
using org.w3c.dom;
using com.lornetro.trace;
using evtarix.x3.xml.ann;

namespace com.lornetro.util.xml.serialiser
{
    /// <summary>
    /// Subclasses decide which handler builds the elements and which reflected methods are
    /// serialised; the produced element type is the DOM Element.
    /// </summary>
    [Signature("<F:Ljava/lang/Object;>Lcom/lornetro/util/xml/serialiser/CXSerialiser<Lorg/w3c/dom/Element;TF;>;")]
    public abstract class CXSerialiserXmlTo : CXSerialiser
    {
        /// <summary>
        /// Shared DOM helper. serialize(object, Class, Map) reassigns it through getDom, which
        /// keeps an existing instance, so a helper given to setDom survives later calls.
        /// </summary>
        private CXDomUtils pDom;

        /// <summary>
        /// Maps a position to either an Element or a nested Map of the same shape; it is replaced
        /// by a new TreeMap on every top-level serialize call.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Object;>;")]
        private java.util.Map pElementMap;

        /// <summary>
        /// Created once in the constructor; flushElement builds a new Transformer from it on each
        /// call.
        /// </summary>
        private readonly TransformerFactory pTransformerFactory;

        private static string YES;

        private static CallerID callerID;

        /// <summary>
        /// Both serialize methods pass null and cast the result to IXSerialiserHandlerXml, so an
        /// implementation returning any other type makes that cast fail.
        /// </summary>
        public abstract ISerialiserHandler getHandler(object obj);

        /// <summary>
        /// Receives a reflected Method in both loops; returning false skips that method entirely,
        /// even if it carries annotations.
        /// </summary>
        public abstract bool mustSerialised(object obj);

        /// <summary>
        /// Adds elements for the object's methods into a nested map stored under positionPivot in
        /// mapFatherObject, rather than into the parent map itself. A slot already holding an
        /// Element is passed back to the handler, whose result replaces it, and a dimension other
        /// than -1 is written as a "dim" attribute on each produced element.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 93, 66, 104, 105, 114, 99, 108, 109, 104,
            111, 151, 99, 146, 100, 109, 103, 100, 136, 107,
            102, 165, 110, 197, 100, 38, 168, 116, 100, 127,
            18, 127, 8, 207, byte.MaxValue, 8, 61, byte.MaxValue,
            17, 71, 102, 106, 38, 198, 133, byte.MaxValue, 14, 27,
            236, 107, 99, 114, byte.MaxValue, 29, 70, 227, 61, 131,
            136
        })]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [Signature("(Ljava/lang/Object;Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Object;>;ILorg/w3c/dom/Element;II)V")]
        public virtual void serializeSub(object aObject, java.util.Map mapFatherObject, int positionPivot, Element aRootElt, int dimension, int nb)
        {
            // Any exception is printed, when it maps to a Java exception, and then rethrown
            // unchanged.
            try
            {
                // The class is taken from the object itself, whereas serialize(object, Class, Map)
                // receives it from the caller.
                java.lang.Class aClass = java.lang.Object.instancehelper_getClass(aObject);
                java.util.List listAnnotationOfClass = this.getListAnnotationOfClass(aClass);
                if (listAnnotationOfClass != null && listAnnotationOfClass.size() != 0)
                {
                    IXSerialiserHandlerXml handler = (IXSerialiserHandlerXml) this.getHandler(null);
                    // Returns all public methods, inherited ones included; Java gives no fixed
                    // order, and the index fallback for positions depends on that order.
                    java.lang.reflect.Method[] methods = aClass.getMethods(CXSerialiserXmlTo.getCallerID());
                    java.util.Map elementMap = new TreeMap();
                    // Reuses a nested map already stored at the pivot, so repeated calls with the
                    // same pivot accumulate into one map; a non-Map value at that key makes the
                    // cast fail.
                    if (mapFatherObject.get(java.lang.Integer.valueOf(positionPivot)) == null)
                    {
                        mapFatherObject.put(java.lang.Integer.valueOf(positionPivot), elementMap);
                    }
                    else
                        elementMap = (java.util.Map) mapFatherObject.get(java.lang.Integer.valueOf(positionPivot));

                    int position = 0;
                    for (int index = 0; index < methods.Length; ++index)
                    {
                        java.lang.reflect.Method wMethod = methods[index];
                        java.util.List listAnnotationOfObject = this.getListAnnotationOfObject(wMethod);
                        // Example: with no IXMLPosition annotation, the third method in the array
                        // (index 2) is stored at key 2; with @position 0 it is stored at key 0.
                        position = this.getPosition(wMethod);
                        if (position == -1)
                            position = index;
                        if (this.mustSerialised(wMethod))
                        {      
                            // When the method itself carries no recognised annotations, the
                            // annotations on its return type are used instead.
                            if (listAnnotationOfObject == null)
                                listAnnotationOfObject = this.getListAnnotationOfObject(wMethod.getReturnType());
                            if (listAnnotationOfObject != null && listAnnotationOfObject.size() != 0)
                            {
                                Element wP = null;
                                
                                // A slot holding a nested Map is left alone; only an empty slot or
                                // an existing Element is handed to the handler for (re)building.
                                if (elementMap.get(java.lang.Integer.valueOf(position)) is Element || elementMap.get(java.lang.Integer.valueOf(position)) == null)
                                {
                                    wP = (Element) handler.serialize(aObject, elementMap, wMethod, listAnnotationOfObject, aRootElt, (Element) elementMap.get(java.lang.Integer.valueOf(position)));
                                }
                                if (dimension != -1 && wP != null)
                                    wP.setAttribute("dim", java.lang.Integer.toString(dimension));
                                if (wP != null)
                                {
                                    // Overwrites the slot, so two methods sharing a position leave
                                    // only the element returned last.
                                    elementMap.put(java.lang.Integer.valueOf(position), wP);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The CException code is -1 and the message names the class, so callers can
                    // tell which object lacked class annotations.
                    int exceptionHigh = -1;
                    string wStr = "the object " + aClass.getSimpleName() + " does not have annotation";
                    throw new CException(exceptionHigh, wStr);
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                else
                {
                    exception.printStackTrace();
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds the root element from the class annotations, then one child per selected method,
        /// and returns the root with all map entries appended in key order. It returns null without
        /// visiting any method when the handler yields no root element.
        /// </summary>
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
            159, 109, 66, 131, 109, 99, 105, 114, 99, 108,
            109, 148, 100, 110, 100, 104, 110, 104, 100, 136,
            107, 102, 133, 107, 197, 100, 38, 168, 110, 183,
            101, 241, 42, 236, 91, 139, 114, 53, 198, 134,
            191, 9, 131, 104
        })]
        [Signature("(Ljava/lang/Object;Ljava/lang/Class<*>;Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Object;>;)Lorg/w3c/dom/Element;")]
        public virtual Element serialize(object aObject, java.lang.Class aClass, java.util.Map mapFatherObject)
        {
            Element element2 = null;
            try
            {
                // getDom keeps an existing helper, so this only creates one when none was set.
                this.pDom = this.getDom();
                java.util.List listAnnotationOfClass = this.getListAnnotationOfClass(aClass);
                if (listAnnotationOfClass != null && listAnnotationOfClass.size() != 0)
                {
                    IXSerialiserHandlerXml handler = (IXSerialiserHandlerXml) this.getHandler(null);
                    handler.setDomBuilder(this.pDom);
                    // The object itself is passed where the method loop passes a reflected Method,
                    // which signals a class-level element to the handler; the parent element
                    // argument is null.
                    Element wListAnn = (Element) handler.serialize(aObject, mapFatherObject, aObject, listAnnotationOfClass, null, null);
                    element2 = wListAnn;
                    java.lang.reflect.Method[] methods = aClass.getMethods(CXSerialiserXmlTo.getCallerID());
                    int position = 0;
                    // A null root leaves element2 null, and that null is returned.
                    if (wListAnn != null)
                    {
                        for (int index = 0; index < methods.Length; ++index)
                        {
                            java.lang.reflect.Method wMethod = methods[index];
                            java.util.List listAnnotationOfObject = this.getListAnnotationOfObject(wMethod);
                            position = this.getPosition(wMethod);
                            if (position == -1)
                                position = index;
                            if (this.mustSerialised(wMethod))
                            {      
                                if (listAnnotationOfObject == null)
                                    listAnnotationOfObject = this.getListAnnotationOfObject(wMethod.getReturnType());
                                if (listAnnotationOfObject != null && listAnnotationOfObject.size() != 0)
                                {
                                    Element mm = (Element) handler.serialize(aObject, mapFatherObject, wMethod, listAnnotationOfObject, wListAnn, null);           
                                    if (mm != null)
                                    {
                                        // A getter placed by its index can meet another getter's
                                        // explicit position; the later one takes the next free key,
                                        // so neither element is lost.
                                        while (mapFatherObject.get(java.lang.Integer.valueOf(position)) != null)
                                            ++position;
                                        // Example: with keys 0 and 1 already taken, a method whose
                                        // position is 0 is stored at key 2.
                                        mapFatherObject.put(java.lang.Integer.valueOf(position), mm);
                                    }
                                }
                            }
                        }
                        // Entries already present in the caller's map, including nested maps, are
                        // flattened into the root together with the new ones.
                        element2 = this.setFinalDom(0, mapFatherObject, element2);
                        this.trace("nb total param " + (object) element2.getChildNodes().getLength());
                    }
                    return element2;
                }
                // Same error code as in serializeSub, but the message does not name the class.
                int exceptionHigh = -1;
                string wStr = "the object does not have annotation";
                throw new CException(exceptionHigh, wStr);
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                else
                {
                    exception.printStackTrace();
                    throw;
                }
            }
            return (Element) null;
        }

        /// <summary>
        /// Creates the helper only on the first call. A Java exception from its constructor is not
        /// rethrown, so null is returned and the next call tries again.
        /// </summary>
        [Signature("()TF;")]
        [LineNumberTable(new byte[]
        {
            159, 124, 162, 137, 191, 4, 3, 194
        })]
        public virtual CXDomUtils getDom()
        {
            if (this.pDom == null)
            {
                try
                {
                    this.pDom = new CXDomUtils();
                }
                catch (System.Exception ex)
                {
                    java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (exception == null)
                        throw;
                }
            }
            return this.pDom;
        }

        /// <summary>
        /// Collects, for every annotation type registered in the handler map, that annotation found
        /// on a Method, on a Class, or otherwise on the object's class. The result is an empty
        /// list, not null, when none match, and its order follows the handler map's key iteration.
        /// </summary>
        [Signature("(Ljava/lang/Object;)Ljava/util/List<Ljava/lang/annotation/Annotation;>;")]
        [LineNumberTable(new byte[]
        {
            159, 119, 130, 103, 103, 43, 158, 99,
            105, 112, 105, 144, 142, 100, 137, 102
        })]
        public virtual java.util.List getListAnnotationOfObject(object aObject)
        {
            ArrayList arrayList = new ArrayList();
            Iterator iterator = this.getHandlerMap().getHandlers().keySet().iterator();
            while (iterator.hasNext())
            {
                java.lang.Class o = (java.lang.Class) iterator.next();
                java.lang.annotation.Annotation annotation = null;
                if (aObject is java.lang.reflect.Method)
                    annotation = ((java.lang.reflect.Method) aObject).getAnnotation(o);
                else
                    annotation = aObject is java.lang.Class ? ((java.lang.Class) aObject).getAnnotation(o) : java.lang.Object.instancehelper_getClass(aObject).getAnnotation(o);
                if (annotation != null)
                    ((java.util.List) arrayList).add(annotation);
            }
            return (java.util.List) arrayList;
        }

        [LineNumberTable(new byte[]
        {
            159, 114, 98, 99, 114, 100, 136
        })]
        public virtual int getPosition(java.lang.reflect.Method wMethod)
        {
            // -1 means no IXMLPosition annotation; both callers then fall back to the method's
            // array index.
            int position = -1;
            IXMLPosition annotation = (IXMLPosition) wMethod.getAnnotation(ClassLiteral<IXMLPosition>.Value);
            if (annotation != null)
                position = annotation.position();
            return position;
        }

        /// <summary>
        /// Appends every Element in the map to rootElt and recurses into nested maps, so the tree
        /// comes out flat under one root. Example: {0: e1, 1: {0: e2, 1: e3}, 2: e4} in TreeMaps
        /// gives children e1, e2, e3, e4. Null values and values of other types are skipped, and
        /// level only appears in trace output.
        /// </summary>
        [Signature("(ILjava/util/Map<Ljava/lang/Integer;Ljava/lang/Object;>;Lorg/w3c/dom/Element;)Lorg/w3c/dom/Element;")]
        [LineNumberTable(new byte[]
        {
            159, 75, 130, 104, 127, 2, 159, 7,
            124, 100, 105, 112, 105, 210, 99
        })]
        private Element setFinalDom(int level, java.util.Map map, Element rootElt)
        {
            map.keySet();
            this.trace("object level " + (object) level);
            this.trace("nb method " + (object) map.size());
            Iterator iterator = map.values().iterator();
            while (iterator.hasNext())
            {
                object value = iterator.next();
                if (value != null)
                {
                    if (value is Element)
                        rootElt.appendChild((Element) value);
                    else if (value is java.util.Map)
                        this.setFinalDom(level + 1, (java.util.Map) value, rootElt);
                }
            }
            return rootElt;
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 130, 114, 114, 142
        })]
        protected internal virtual void trace(string aString)
        {
            // Prints only when the system property serialize.debug is exactly "on", compared
            // case-sensitively.
            if (java.lang.System.getProperty("serialize.debug") != null && java.lang.String.instancehelper_equals(java.lang.System.getProperty("serialize.debug"), "on"))
                java.lang.System.@out.println(aString);
        }

        [LineNumberTable(new byte[]
        {
            159, 111, 98, 140
        })]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        public override object serialize(object aObject)
        {
            // A TreeMap sorts Integer keys numerically, so the final child order follows the
            // positions, and the fresh map keeps keys from earlier calls out.
            this.pElementMap = new TreeMap();
            return this.serialize(aObject, java.lang.Object.instancehelper_getClass(aObject), this.pElementMap);
        }

        [LineNumberTable(new byte[]
        {
            159, 132, 98, 105, 108
        })]
        public CXSerialiserXmlTo()
        {
            this.pTransformerFactory = TransformerFactory.newInstance();
        }

        /// <summary>
        /// Writes the element as XML to the stream; nothing is written when either argument is
        /// null, and any failure is rethrown wrapped in a RuntimeException.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 129, 162, 164, 205, 113, 145, 108,
            byte.MaxValue, 6, 69, 227, 61, 130, 141
        })]
        public virtual void flushElement(Element elt, Writer stream, bool indent)
        {
            try
            {
                if (elt != null && stream != null)
                {
                    // A Transformer made without a stylesheet copies the DOM source unchanged to
                    // the result.
                    Transformer transformer = this.pTransformerFactory.newTransformer();
                    transformer.setOutputProperty("indent", CXSerialiserXmlTo.YES);
                    // Requests two spaces per nesting level from transformers that recognise this
                    // extension key.
                    transformer.setOutputProperty("{http://xml.apache.org/xslt}indent-amount", "2");
                    StreamResult streamResult = new StreamResult(stream);
                    transformer.transform((Source) new DOMSource((Node) elt), (Result) streamResult);
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                else
                    throw new java.lang.RuntimeException((java.lang.Throwable) exception);
            }
        }

        /// <summary>
        /// Injects the DOM helper; since getDom only creates one when pDom is null, the next
        /// serialize call uses this instance.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 76, 98, 104
        })]
        public virtual void setDom(CXDomUtils pDom)
        {
            this.pDom = pDom;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public static void __n3f1040d18b54b1c2cd1e4b5e()
        {
        }

        static CXSerialiserXmlTo()
        {
            YES = "yes";
        }

        internal static CallerID getCallerID()
        {
            // Created once on first use and then passed to every getMethods call in this class.
            if (callerID == null)
                callerID = new CallerIDImpl();
            return callerID;
        }

        private sealed class CallerIDImpl : CallerID
        {
            internal CallerIDImpl()
            {
            }
        }
    }

}
