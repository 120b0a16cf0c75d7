using System;
using System.Collections.Generic;

using java.lang;
namespace com.lornetro.util.xml.serialiser
{
    /// <summary>
    /// Common base for handlers. serialize returns the produced node or value, and unSerialize
    /// fills the caller from a linked object.
    /// </summary>
    public abstract class CXSerialiserHandler : global::java.lang.Object, IXSerialiserHandler, ISerialiserHandler
    {


        /// <summary>
        /// Fonction de sérialisation
        /// </summary>
        /// <param name="caller">L'objet père</param>
        /// <param name="mapFatherObject">map des objets déja sérialisés</param>
        /// <param name="aLangReflect">La méthode ou la classe ou le groupe d'annotations</param>
        /// <param name="listAnnorator">La liste des annotations</param>
        /// <param name="aObjectRoot">Le tcl racine de sérialisation</param>
        /// <param name="aObjectCurrent">le tcl fils courant de sérialisation</param>
        /// <exception cref="Exception"></exception>
        public abstract object serialize(object caller, global::java.util.Map mapFatherObject, object aLangReflect, global::java.util.List listAnnorator, object aObjectRoot, object aObjectCurrent);

        /// <summary>
        /// Fonction de déserialisation
        /// </summary>
        /// <param name="caller">L'objet qui requiert un objet : méthode ou champs annoté</param>
        /// <param name="aLangReflect">Le Method ou le FIeld</param>
        /// <param name="listAnnorator">liste des annotations</param>
        /// <exception cref="Exception"></exception>
        public abstract void unSerialize(object caller, object aLangReflect, object aObject, global::java.util.List listAnnorator);

        protected internal virtual void trace(string aString)
        {
            // Tracing is off unless the "serialize.debug" system property is set. The null check
            // keeps a missing property from reaching the equality test.
            if (global::java.lang.System.getProperty("serialize.debug") != null)
            {
                // Only the exact, case-sensitive value "on" turns tracing on. Any other value,
                // such as "ON" or "true", keeps it silent.
                if (global::java.lang.String.instancehelper_equals(global::java.lang.System.getProperty("serialize.debug"), (object)"on"))
                {
                    global::java.lang.System.@out.println(aString);
                }
            }
        }
    }
}
