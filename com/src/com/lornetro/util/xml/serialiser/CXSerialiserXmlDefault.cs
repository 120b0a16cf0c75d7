/*
 * Chooses which reflected methods take part in XML serialisation by their name prefix, and sends
 * every object to one handler. The constructor stores the prefix and the handler. mustSerialised
 * filters methods by that prefix, and getHandler returns the stored handler whatever object it is
 * given.
 */
namespace com.lornetro.util.xml.serialiser
{
    [global::IKVM.Attributes.Signature("Lcom/lornetro/util/xml/serialiser/CXSerialiserXmlToXml<Lcom/lornetro/util/xml/serialiser/CXSerialiserHandlerXmlDefault;>;")]
    public class CXSerialiserXmlDefault : CXSerialiserXmlToXml
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void sq()
        {
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 138, 162, 105, 104, 104})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CXSerialiserXmlDefault(string prefixMethodSerialised, string prefixMethodUnSerial, global::com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlDefault aDefaultHandler)
        {
            prefMethodget = prefixMethodSerialised;
            pHandler = aDefaultHandler;
        }
        
        [global::IKVM.Attributes.LineNumberTable(28)]
        public override ISerialiserHandler getHandler(object aObject)
        {
            // The argument is ignored, so every object goes to the handler given to the
            // constructor.
            return pHandler;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 134, 98, 105, 104, 159, 2})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool mustSerialised(object aObject)
        {
            // Only reflected Method objects can qualify. With prefix "get", getName with a return
            // type yields true, while setName yields false.
            if (aObject is global::java.lang.reflect.Method method)
                return (method.getReturnType() != null && global::java.lang.String.instancehelper_startsWith(method.getName(), prefMethodget) ? 1 : 0) != 0;
            
            // Anything that is not a Method, such as a field or a plain value, is not serialised.
            return false;
        }
        
        private string prefMethodget;

        private global::com.lornetro.util.xml.serialiser.CXSerialiserHandlerXmlDefault pHandler;

        [global::IKVM.Attributes.HideFromJava]
        static CXSerialiserXmlDefault() => sv();
    }
}
