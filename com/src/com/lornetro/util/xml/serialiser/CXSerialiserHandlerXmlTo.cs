using java.util;
using java.lang.reflect;
using org.w3c.dom;
using evtarix.x3.xml;
namespace com.lornetro.util.xml.serialiser
{
    /// <summary>
    /// Base of the XML handlers. The untyped serialize passes through to the Element-typed overload
    /// that subclasses implement.
    /// </summary>
    public abstract class CXSerialiserHandlerXmlTo : com.lornetro.util.xml.serialiser.CXSerialiserHandler, IXSerialiserHandlerXml
    {

        private CXDomUtils domBuilder;

        internal CXSerialiserXmlTo pSerialiser;



        /// <summary>
        /// Fonction de sérialisation
        /// </summary>
        /// <param name="caller">L'objet père</param>
        /// <param name="mapFatherObject">map des objets déja sérialisés</param>
        /// <param name="aLangReflect">La méthode ou la classe ou le groupe d'annotations</param>
        /// <param name="listAnnorator">La liste des annotations</param>
        /// <param name="aObjectRoot">Le tcl racine de sérialisation</param>
        /// <param name="aObjectCurrent">le tcl fils courant de sérialisation</param>
        public abstract Element serialize(object caller, global::java.util.Map mapFatherObject, object aLangReflect, global::java.util.List listAnnorator, Element aObjectRoot, Element aObjectCurrent);

        public override object serialize(object caller, global::java.util.Map mapFatherObject, object aLangReflect, global::java.util.List listAnnorator, object aObjectRoot, object aObjectCurrent)
        {
            // Both node arguments are cast to Element. Null passes through the cast, but any other
            // non-Element type throws an InvalidCastException.
            return serialize(caller, mapFatherObject, aLangReflect, listAnnorator, (Element)aObjectRoot, (Element)aObjectCurrent);
        }

        /// <summary>
        /// Méthode de déserialisation
        /// </summary>
        /// <exception cref="Exception"></exception>
        public abstract override void unSerialize(object caller, object aLangReflect, object aObject, java.util.List listAnnorator);


        /// <summary>
        /// This stays null until setDomBuilder is called. The default handler then builds nothing
        /// and returns null.
        /// </summary>
        public virtual CXDomUtils getDomBuilder()
        {
            return domBuilder;
        }

        public virtual CXSerialiserXmlTo getSerialiser()
        {
            return pSerialiser;
        }

        /// <summary>
        /// Initialisation de la PArse XML
        /// </summary>
        /// <param name="wDom"></param>
        public virtual void setDomBuilder(CXDomUtils wDom)
        {
            domBuilder = wDom;
        }

        /// <summary>
        /// A subclass may override this to also keep a more specific reference, so it should be
        /// called instead of writing the field directly.
        /// </summary>
        public virtual void setSerialiser(CXSerialiserXmlTo pSerialiser)
        {
            this.pSerialiser = pSerialiser;
        }
        }

    }
