/*
 * Writes a DOM element to a character writer as XML text and hands out one shared serialiser
 * instance. getSerialize creates a CXSerialiserXmlBasic on its first call and returns that same
 * object on later calls. The object-typed unSerialize casts its argument to Element and forwards
 * it to the Element overload.
 */
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using org.w3c.dom;
using com.lornetro.util.xml;
using com.lornetro.util.xml.serialiser;

namespace com.lornetro.util.xml.serialiser
{
    [Signature("Lcom/lornetro/util/xml/serialiser/CXSerialiserXmlTo<Lorg/w3c/dom/Element;>;")]
    public abstract class CXSerialiserXmlToXml : CXSerialiserXmlTo
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void sv()
        {
        }

        /// <summary>
        /// Shared instance that stays null until the first getSerialize call fills it.
        /// </summary>
        internal static CXSerialiserXmlToXml sSerializer;

        [LineNumberTable(60)]
        public virtual object unSerialize(Element aReadElt, object aResultObj)
        {
            return (object) null;
        }

        [Signature("()Lcom/lornetro/util/xml/serialiser/CXSerialiserXmlToXml;")]
        [LineNumberTable(new byte[]
        {
            159, 134, 66, 104, 139
        })]
        public static CXSerialiserXmlToXml getSerialize()
        {
            if (CXSerialiserXmlToXml.sSerializer == null)
            {
                CXSerialiserXmlToXml.sSerializer = new CXSerialiserXmlBasic();
            }
            return CXSerialiserXmlToXml.sSerializer;
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162, 137
        })]
        public CXSerialiserXmlToXml()
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 129, 67, byte.MaxValue, 12, 69, 227,
            61, 130, 141
        })]
        public override void flushElement(Element elt, Writer stream, bool indent)
        {
            try
            {
                // When indent is true, CXDomUtils.toXml gets an indent size of 2. When it is
                // false, it gets 0.
                int indentSize = !indent ? 0 : 2;
                stream.write(CXDomUtils.toXml((Node) elt, indentSize));
            }
            catch (System.Exception ex)
            {
                // Java exceptions from the conversion or the write are wrapped in an unchecked
                // RuntimeException, so callers need not declare them. Anything that maps to no
                // java.lang.Exception is rethrown unchanged.
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                else
                    throw new java.lang.RuntimeException((java.lang.Throwable) exception);
            }
        }

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(22)]
        public override object unSerialize(object aReadElt, object aResultObj)
        {
            // A non-Element argument fails at this cast. A null argument passes through as null.
            return this.unSerialize((Element) aReadElt, aResultObj);
        }
    }

}
