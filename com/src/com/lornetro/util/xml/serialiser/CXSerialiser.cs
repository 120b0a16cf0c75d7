/*
 * An abstract serialiser that keeps its own handler map, keyed by annotation class, and reads
 * annotations through that map. getListAnnotationOfClass walks the registered annotation classes
 * and collects those present on a Method, on a Class, or on the runtime class of any other object.
 * Subclasses supply serialize and unSerialize. The delegate field starts out null.
 */
using System;
using System.Collections.Generic;


using ikvm.runtime;
namespace com.lornetro.util.xml.serialiser
{
    public abstract class CXSerialiser : global::java.lang.Object
    {
        internal IXSerialiser @delegate;

        /// <summary>
        /// Serialisation d'un object
        /// </summary>
        /// <exception cref="Exception"></exception>
        public abstract object serialize(object obj);

        /// <summary>
        /// Dé-serialisation d'un lien dans un object
        /// </summary>
        /// <exception cref="Exception"></exception>
        public abstract object unSerialize(object lien, object parent);
        private CXSerialiserMapHandler phandlerMap;

        public CXSerialiser()
        {
            @delegate = null;
            // Each serialiser gets its own empty map, so handlers have to be registered on this
            // instance before any annotation can be found.
            phandlerMap = new CXSerialiserMapHandler();
        }

        public virtual CXSerialiserMapHandler getHandlerMap()
        {
            return phandlerMap;
        }

        /// <returns>
        /// La liste des annotations portées par une class ou un membre d'une class
        /// </returns>
        public virtual global::java.util.List getListAnnotationOfClass(object aObject)
        {
            global::java.util.List result = new global::java.util.ArrayList();

            // Only annotation types registered in the handler map are queried, so an annotation
            // with no handler is never returned. The result follows the map's key iteration order.
            global::java.util.Iterator keys = getHandlerMap().getHandlers().keySet().iterator();
            while (keys.hasNext())
            {
                global::java.lang.Class annotationClass = (global::java.lang.Class)keys.next();
                global::java.lang.annotation.Annotation annotation = null;
                if (aObject is global::java.lang.reflect.Method)
                {
                    annotation = ((global::java.lang.reflect.Method)aObject).getAnnotation(annotationClass);
                }
                else if (aObject is global::java.lang.Class)
                {
                    annotation = ((global::java.lang.Class)aObject).getAnnotation(annotationClass);
                }
                else
                {
                    // Any other object is looked up through its runtime class, not the object
                    // itself.
                    annotation = global::java.lang.Object.instancehelper_getClass(aObject).getAnnotation(annotationClass);
                }
                // getAnnotation gives null when the annotation is absent, so only annotations
                // actually present are added.
                if (annotation != null)
                {
                    result.add(annotation);
                }
            }
            return result;
        }
    }
}
