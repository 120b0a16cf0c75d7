using System;
using ikvm.runtime;
namespace com.lornetro.util.xml.serialiser
{
    /// <summary>
    /// Liste des informations de analyse des annotations des méthodes
    /// </summary>
    public class CXSerialiserMapHandler : java.lang.Object
    {
        /// <summary>
        /// The keys are annotation Class objects and the values are their handlers. The map's
        /// iteration order decides the order in which annotations are collected.
        /// </summary>
        private java.util.Map handlers;

        public CXSerialiserMapHandler()
        {
            handlers = new java.util.HashMap();
        }

        public virtual java.util.Map getHandlers()
        {
            return handlers;
        }

        /// <param name="aAnnotation">L'annotation </param>
        /// <returns>
        /// le ISerialiserHandler associé à une Annotation donnée
        /// </returns>
        public virtual ISerialiserHandler getAnnotationHandler(global::java.lang.Class aAnnotation)
        {
            return (ISerialiserHandler)handlers.get(aAnnotation);
        }

        /// <summary>
        /// This replaces the whole map. The caller's map is kept by reference, so later changes to
        /// it are seen here.
        /// </summary>
        public virtual void setHandlers(java.util.Map handlers)
        {
            this.handlers = handlers;
        }


        /// <summary>
        /// Enregistre une classe de Handler de visiteurs
        /// </summary>
        public virtual void addAnnotationHandler(java.lang.Class aAnnotation, com.lornetro.util.xml.serialiser.ISerialiserHandler aHandler)
        {
            // The first registration wins. Adding a second handler for the same annotation is
            // silently ignored, and a stored null value lets a later put replace it.
            if (handlers.get((object)aAnnotation) == null)
            {
                handlers.put((object)aAnnotation, (object)aHandler);
            }
        }

       
    }
}
