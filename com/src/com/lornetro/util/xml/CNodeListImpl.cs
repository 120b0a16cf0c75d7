/*
 * Wraps a java.util.ArrayList so it can be handed out as a DOM NodeList. Nodes are added through
 * the inherited list methods, and the NodeList view reads them back by position: item goes through
 * get and getLength through size. Both therefore always reflect the list's current contents.
 */
namespace com.lornetro.util.xml
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SignatureAttribute("Ljava/util/ArrayList<Lorg/w3c/dom/Node;>;Lorg/w3c/dom/NodeList;")]
    [global::IKVM.Attributes.ImplementsAttribute(new string[] { "org.w3c.dom.NodeList" })]
    public class CNodeListImpl : global::java.util.ArrayList, global::org.w3c.dom.NodeList
    {
        private const long serialVersionUID = -2224390785139260352L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void sk()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 130, 105 })]
        public CNodeListImpl()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)34)]
        public virtual global::org.w3c.dom.Node item(int index)
        {
            // An index below zero or at or beyond size() makes get throw IndexOutOfBoundsException
            // instead of returning null, and an element that is not a Node makes the cast throw.
            return (global::org.w3c.dom.Node)@get(index);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)43)]
        public virtual int getLength()
        {
            return size();
        }

        // Passes .NET serialization data straight to the base list constructor.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected CNodeListImpl(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
