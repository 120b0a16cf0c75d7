/*
 * Sets up an XML serialiser that passes "get" and "set" with a new default XML handler to its
 * base. It then links the handler that getHandler(null) returns back to this serialiser and
 * registers it for the IXMLElement and IXMLElementObject annotations.
 */
namespace com.lornetro.util.xml.serialiser
{
    public class CXSerialiserXmlBasic : com.lornetro.util.xml.serialiser.CXSerialiserXmlDefault
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void sp()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 140, 98, 120, 115, 120, 154
         })]
        public CXSerialiserXmlBasic()
            : base("get", "set", new com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlDefault())
        {
            // The back-link is set only after the base constructor has run, because a constructor
            // initializer cannot pass this. Both annotation types are then registered with that
            // same handler, so they share one handler and one back-link.
            com.lornetro.util.xml.serialiser.CXSerialiserXmlBasic cXSerialiserXmlBasic = this;
            ((com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlDefault)(object)getHandler((object)null)).setSerialiser((com.lornetro.util.xml.serialiser.CXSerialiserXmlTo)cXSerialiserXmlBasic);
            getHandlerMap().addAnnotationHandler(ikvm.@internal.ClassLiteral<evtarix.x3.xml.ann.IXMLElement>.Value, (com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlTo)getHandler((object)null));
            getHandlerMap().addAnnotationHandler(ikvm.@internal.ClassLiteral<evtarix.x3.xml.ann.IXMLElementObject>.Value, (com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlTo)getHandler((object)null));
        }

        [IKVM.Attributes.HideFromJava]
        static CXSerialiserXmlBasic()
        {
            com.lornetro.util.xml.serialiser.CXSerialiserXmlDefault.sq();
        }
    }
}
