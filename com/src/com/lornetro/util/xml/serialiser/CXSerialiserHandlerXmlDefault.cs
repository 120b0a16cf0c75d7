/*
 * Builds a DOM element from a reflected getter and its annotation list. An IXMLElement creates a
 * named element and, for a primitive or String getter, fills its text from the getter's value. An
 * IXMLAttribut sets an attribute on the element built so far. An IXMLElementObject creates an
 * element and passes the getter's result to the default serialiser's serializeSub so it is nested
 * under that element. setDomBuilder and setSerialiser must be called before serialize, and
 * unSerialize does nothing.
 */
using java.lang;
using java.util;
using java.lang.reflect;
using java.lang.annotation;
using org.w3c.dom;
using ikvm.runtime;
using evtarix.x3.xml;
using evtarix.x3.xml.ann;
namespace com.lornetro.util.xml.serialiser
{

    /// <summary>
    /// Handler de base : ajout de contenus simples / Text / ou objet / ou Attribut XML
    /// </summary>
    public partial class CXSerialiserHandlerXmlDefault : com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlTo
    { 
        private static ikvm.@internal.CallerID callerID;

        /// <summary>
        /// Only the exact simple name "String" counts as text. A wrapper such as Integer does not
        /// count, while primitive int passes through isPrimitive instead.
        /// </summary>
        private bool isContentTextType(string aSimpleName)
        {
           return global::java.lang.String.instancehelper_equals(aSimpleName, (object)"String");
        }

        /// <exception cref="Exception"></exception>
        public virtual void unSerialize(object caller, object aLangReflect, Element aObject, global::java.util.List aAnn)
        {


        }

        public override void unSerialize(object caller, object aLangReflect, object aObject, global::java.util.List aAnn)
        {
            // Any object that is not an Element fails the cast before reaching the empty typed
            // overload.
            unSerialize(caller, aLangReflect, (Element)aObject, aAnn);
        }


        /// <exception cref="Exception"></exception>
        public override Element serialize(object caller, global::java.util.Map mapFatherObject, object aObject, global::java.util.List aAnn, Element aRootElt, org.w3c.dom.Element aChildEmeent)
        {
           
            
            // With no DOM builder, a null target or an empty list, null is returned and no
            // annotation is read.
            if (getDomBuilder() != null && aObject != null)
            {
                if(aAnn != null && aAnn.size() != 0)
                {
            try
            {

                // tcl carries across iterations, so order matters. For [IXMLAttribut, IXMLElement]
                // the attribute is skipped because tcl is still null when it is seen.
                Element tcl = null;
                global::java.util.Iterator annotations = aAnn.iterator();
                while (annotations.hasNext())
                {
                    global::java.lang.annotation.Annotation annotation = (global::java.lang.annotation.Annotation)annotations.next();
                    if (annotation is IXMLElement)
                    {
                        tcl = getDomBuilder().createElement(((IXMLElement)annotation).name());
                        if (aObject is Method)
                        {
                            Method wMethod = (Method)aObject;
                            bool wObject = wMethod.getReturnType().isPrimitive() || isContentTextType(wMethod.getReturnType().getSimpleName());
                            if (wObject)
                            {
                                // The getter runs once for the null check and again for the value,
                                // so its side effects happen twice.
                                if (wMethod.invoke(caller, new object[0], getCallerID()) != null)
                                {
                                    tcl.setTextContent(Object.instancehelper_toString(wMethod.invoke(caller, new object[0], getCallerID())));
                                }
                            }

                        }
                    }
                    else if (annotation is IXMLAttribut && tcl != null)
                    {
                        tcl.setAttribute(((IXMLAttribut)annotation).name(), ((IXMLAttribut)annotation).value());
                    }
                    else if (annotation is IXMLElementObject)
                    {
                        Class aClazzObject = ((Method)aObject).getReturnType();
                        // Each element annotation replaces tcl, so only the last element created
                        // survives.
                        tcl = getDomBuilder().createElement(((IXMLElementObject)annotation).name());
                        // The value the getter returns is serialised as the first object under the
                        // new element.
                        object wNewObject = ((Method)aObject).invoke(caller, new object[0], getCallerID());
                        /* ajout du premier objet : cle de la serialisation */
                        this.pSerialiserDefault.serializeSub(wNewObject, mapFatherObject, -1, tcl, -1, -1);
                    }
                }
                // The element is returned without being appended to aRootElt or aChildEmeent.
                return tcl;
            }
            catch (global::System.Exception ex)
            {
                // Java exceptions, such as reflection failures, become a null result, while other
                // .NET exceptions are rethrown.
                if (!(ikvm.runtime.Util.mapException(ex) is global::java.lang.Exception))
                {
                    throw;
                }
                return null;
            }
                }
            }
            return null;
        }




        private CXSerialiserXmlDefault pSerialiserDefault;

        public override void setSerialiser(CXSerialiserXmlTo pSerialiser)
        {
            base.setSerialiser(pSerialiser);
            // The cast fails unless the serialiser is a CXSerialiserXmlDefault.
            pSerialiserDefault = (CXSerialiserXmlDefault)pSerialiser;
        }

        internal static ikvm.@internal.CallerID getCallerID()
        {
            // Created on first call and then shared by every instance of this class.
            if (callerID == null)
            {
                callerID = new CallerIDImpl();
            }
            return callerID;
        }

        private sealed class CallerIDImpl : ikvm.@internal.CallerID
        {
            internal CallerIDImpl()
            {
            }
        }
    }
}
