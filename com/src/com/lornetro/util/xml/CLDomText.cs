/*
 * Implements a DOM text node on top of CLDomCharacters, which holds the character data and the
 * sibling links. The constructor runs the caller's text through CXmlFacilities.stringToXmlValue
 * before handing it to the base. After that the same data has two views: getNodeValue returns the
 * converted-back form, while serializeStart and the forwarded base accessors work on the stored
 * form. Almost every CharacterData, traversal and sibling member here forwards unchanged to the
 * base, and the explicit org.w3c.dom.Node members forward to the public ones, so behaviour changes
 * for those belong in the base class. The whole-text and split operations either return fixed
 * values or throw DOMException code 9.
 */
namespace com.lornetro.util.xml
{
    /// <summary>
    /// Text node whose content is stored in escaped XML form: the constructor escapes on the way
    /// in, getNodeValue unescapes on the way out, and serialization writes the stored form
    /// unchanged. Operations that would split or merge adjacent text nodes are rejected.
    /// </summary>
    [global::IKVM.Attributes.ImplementsAttribute(new string[] { "org.w3c.dom.Text" })]
    public class CLDomText : global::com.lornetro.util.xml.CLDomCharacters, global::org.w3c.dom.Text
    {
        // The body is empty. Because the class has a static constructor, calling this still makes
        // the runtime run that static constructor first if it has not already run. So the first
        // call triggers CLDomCharacters.rb, and later calls do nothing.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void sa()
        {
        }

        // The base constructor receives the TEXT_NODE type constant and the result of
        // stringToXmlValue(aText), not aText itself. Nothing in this class keeps the raw argument,
        // and the constructor body only traces. Any handling of a null aText is left to
        // stringToXmlValue and the base.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 98, 145, 144, 109, 104, 105, 112, 143 })]
        public CLDomText(global::com.lornetro.util.xml.CLDomDocument aLDomDocument, string aText) : base(aLDomDocument, global::org.w3c.dom.Node.__Fields.TEXT_NODE, global::com.lornetro.util.xml.CXmlFacilities.stringToXmlValue(aText))
        {
            // Tracing runs only when the level filter passes, so with tracing off the constructor
            // does nothing beyond the base call.
            if (pTracer.traceLevelFilter(10))
            {
                // The buffer popped here is pushed back after use, so each pop must be matched by
                // a push on the same path or the tracer's buffer pool drifts.
                global::com.lornetro.tracecli.CTraceBuffer ctb = pTracer.popTraceBuffer();
                // The constructor name goes into the buffer before the node description, so the
                // traced entry starts with it and the description follows.
                ctb.appendConstructorName();
                // The description is appended after the base constructor has run, so it reflects
                // the stored, escaped value.
                addDescrInTB(ctb);
                // trace reads the buffer after it has been filled. It therefore has to come before
                // the push that hands the buffer back for reuse.
                pTracer.trace(this, 9, ctb);
                pTracer.pushTraceBuffer(ctb);
            }
        }

        // Forwards the buffer to the CLDomCharacters implementation and returns whatever that
        // returns. The description written by the constructor's trace is therefore the base
        // class's description.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer ctb)
        {
            return base.addDescrInTB(ctb);
        }

        // Each call runs a full unescape over the stored value. Code that needs the stored form,
        // such as serializeStart below, reads base.getNodeValue instead.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)48)]
        public override string getNodeValue()
        {
            // Reverses the escaping applied in the constructor, so callers get back the plain text
            // they passed in rather than the stored XML form.
            return global::com.lornetro.util.xml.CXmlFacilities.xmlValueToString(base.getNodeValue());
        }

        // Reads no fields and takes no arguments, so the result is the same for an empty node, a
        // long node, or a node with text siblings.
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)58)]
        public virtual string getWholeText()
        {
            // Always returns an empty string, not the concatenation of adjacent text nodes;
            // callers cannot rely on this to gather logically contiguous text.
            return "";
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)68)]
        public virtual bool isElementContentWhitespace()
        {
            // Always false, whatever the content: this node never reports itself as ignorable
            // whitespace, even for content made only of blanks.
            return false;
        }

        // The content argument is never read and the node is left unchanged. The method has no
        // normal return, so the declared Text result is never produced.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)78)]
        public virtual global::org.w3c.dom.Text replaceWholeText(string content)
        {
            // Code 9 is passed as the DOMException code for an unsupported operation; this node
            // keeps no link to its neighbouring text nodes to replace.
            short num = 9;
            throw new global::org.w3c.dom.DOMException(num, "not supported in CLDom");
        }

        // aOutputFormat is not consulted, so format settings never change how text is written.
        // Only the stored value is written, with nothing before or after it.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.util.CException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 120, 130, 255, 0, 69, 227, 61, 130, 143 })]
        protected internal override void serializeStart(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat)
        {
            // Only the single write is inside the try, so the wrapping below applies only to
            // failures raised while writing.
            try
            {
                // Writes the stored value without unescaping it, because it was escaped on
                // construction; using getNodeValue() here would emit raw markup characters into
                // the output document.
                aWriter.write(base.getNodeValue());
            }
            catch (global::System.Exception ex)
            {
                // Any failure from the writer, including I/O errors, is mapped and wrapped so
                // callers see a single CDomException type with code 106 and the original cause
                // attached.
                global::System.Exception mappedEx = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // The exception thrown here replaces the original. Code that catches by the
                // original Java I/O type will not see it and must catch CDomException instead.
                throw new global::com.lornetro.util.xml.CDomException(106, mappedEx);
            }
        }

        // The offset is never checked against the data length. Out-of-range, negative and valid
        // offsets all reach the same throw, and the node is left untouched.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)105)]
        public virtual global::org.w3c.dom.Text splitText(int offset)
        {
            // Splitting would need a new sibling inserted into the parent, which this node does
            // not support; every call throws with code 9, whatever the offset.
            short num = 9;
            throw new global::org.w3c.dom.DOMException(num, "not supported in CLDom");
        }

        // Passes both the traverser and the integer through unchanged and returns the base result,
        // so traversal of a text node behaves exactly as for CLDomCharacters.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.util.CException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override bool traverseNode(global::com.lornetro.util.CTraverser ct, int i)
        {
            return base.traverseNode(ct, i);
        }

        // Both integers go to the base unchanged, so bounds checking and the choice between the
        // stored and converted form are decided there. Unlike getNodeValue, this class applies no
        // unescaping to the result.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override string substringData(int i1, int i2)
        {
            return base.substringData(i1, i2);
        }

        // The new string reaches the base as given. Unlike the constructor, this class does not
        // call stringToXmlValue on this path.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override void setData(string str)
        {
            base.setData(str);
        }

        // Offset, count and replacement string are passed through as received. This class neither
        // checks the range nor converts the string.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override void replaceData(int i1, int i2, string str)
        {
            base.replaceData(i1, i2, str);
        }

        // Insert position and text go straight to the base. No conversion is applied here to the
        // inserted string.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override void insertData(int i, string str)
        {
            base.insertData(i, str);
        }

        // Returns the base length, which is measured on whatever the base stores. That is not
        // necessarily the length of the string getNodeValue returns.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override int getLength()
        {
            return base.getLength();
        }

        // Returns the base data directly. Unlike getNodeValue, this override does not call
        // xmlValueToString.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override string getData()
        {
            return base.getData();
        }

        // Offset and count are forwarded unchanged, so the range rules are the base class's.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override void deleteData(int i1, int i2)
        {
            base.deleteData(i1, i2);
        }

        // The appended string reaches the base without passing through stringToXmlValue in this
        // class.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "org.w3c.dom.DOMException" })]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override void appendData(string str)
        {
            base.appendData(str);
        }

        // Returns whatever the base returns for the given builder. This class adds nothing of its
        // own to the description.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder sb)
        {
            return base.addDescrInSB(sb);
        }

        // The answer comes entirely from the base class's sibling state, which the previousSibling
        // property below also reads and writes.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override bool hasPreviousSibling()
        {
            return base.hasPreviousSibling();
        }

        // Forwards to the base, so whether the node counts as attached is decided by the base
        // fields.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override bool hasParentNode()
        {
            return base.hasParentNode();
        }

        // Same source as hasPreviousSibling, on the next-sibling side.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override bool hasNextSibling()
        {
            return base.hasNextSibling();
        }

        // Returns the base result typed as CLDomNode. sg and sh below expose the same value typed
        // as org.w3c.dom.Node.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override global::com.lornetro.util.xml.CLDomNode getPreviousSibling()
        {
            return base.getPreviousSibling();
        }

        // si and sj below return this same parent typed as org.w3c.dom.Node.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override global::com.lornetro.util.xml.CLDomNode getParentNode()
        {
            return base.getParentNode();
        }

        // sd calls this override virtually, while sf bypasses it. Any logic added here therefore
        // reaches sd but not sf.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)21)]
        public override global::com.lornetro.util.xml.CLDomNode getNextSibling()
        {
            return base.getNextSibling();
        }

        // C# runs this once, before the first instance is created or any static member of this
        // class is used.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        static CLDomText()
        {
            // Runs the base class's static setup before any CLDomText is used.
            global::com.lornetro.util.xml.CLDomCharacters.rb();
        }
        // Explicit interface bodies forward to the class's own public members so that callers
        // typed as org.w3c.dom.Node and callers typed as the CLDom classes get the same result.
        global::org.w3c.dom.NodeList global::org.w3c.dom.Node.getChildNodes()
        {
            // Inside an explicit implementation, the unqualified call binds to the class's public
            // getChildNodes, not to this member itself, so it does not recurse.
            return getChildNodes();
        }

        global::org.w3c.dom.Node global::org.w3c.dom.Node.getFirstChild()
        {
            return getFirstChild();
        }

        global::org.w3c.dom.Node global::org.w3c.dom.Node.getLastChild()
        {
            return getLastChild();
        }

        global::org.w3c.dom.Document global::org.w3c.dom.Node.getOwnerDocument()
        {
            return getOwnerDocument();
        }

        global::org.w3c.dom.Node global::org.w3c.dom.Node.cloneNode(bool a)
        {
            // The deep flag is passed through unchanged, so shallow and deep copies follow the
            // public cloneNode.
            return cloneNode(a);
        }

        // Backed by rw, which has type CLDomNodeChildable; the setter casts, so assigning a
        // CLDomNode of any other kind throws InvalidCastException.
        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        protected internal new global::com.lornetro.util.xml.CLDomNode nextSibling
        {
            [global::IKVM.Attributes.HideFromJavaAttribute]
            get
            {
                // The stored CLDomNodeChildable is returned widened to CLDomNode, so reading never
                // fails.
                return rw;
            }
            [global::IKVM.Attributes.HideFromJavaAttribute]
            set
            {
                // Casting null succeeds, so assigning null clears the link. Only a non-null value
                // of the wrong kind throws.
                rw = (global::com.lornetro.util.xml.CLDomNodeChildable)(object)value;
            }
        }

        // Same rule as nextSibling, on rx: only CLDomNodeChildable values can be stored.
        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        protected internal new global::com.lornetro.util.xml.CLDomNode previousSibling
        {
            [global::IKVM.Attributes.HideFromJavaAttribute]
            get
            {
                // The getter returns rx widened to CLDomNode and cannot fail.
                return rx;
            }
            [global::IKVM.Attributes.HideFromJavaAttribute]
            set
            {
                // As with nextSibling, assigning null is allowed and leaves rx null.
                rx = (global::com.lornetro.util.xml.CLDomNodeChildable)(object)value;
            }
        }

        // The new modifier hides the base member instead of overriding it. Which method runs
        // therefore depends on the static type of the reference, but here both paths reach the
        // base result.
        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSigAttribute("<accessstub>0|isFirstChild", "()Z")]
        public new bool isFirstChild()
        {
            return base.isFirstChild();
        }

        // Same hiding rule as isFirstChild: the call is answered by the base class.
        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSigAttribute("<accessstub>1|isLastChild", "()Z")]
        public new bool isLastChild()
        {
            return base.isLastChild();
        }

        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSigAttribute("<accessstub>2|getNextSibling", "()Lorg.w3c.dom.Node;")]
        public new global::org.w3c.dom.Node sd()
        {
            // Goes through the virtual getNextSibling, so any override applies; sf below calls the
            // base version directly and skips overrides.
            return getNextSibling();
        }

        // base.getNextSibling binds to the CLDomCharacters version, ignoring the override above
        // and any override in a subclass. Today it gives the same value as sd because that
        // override only forwards.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected internal new global::org.w3c.dom.Node sf()
        {
            return base.getNextSibling();
        }

        // The virtual call picks up overrides of getPreviousSibling, and the CLDomNode result is
        // returned as org.w3c.dom.Node.
        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSigAttribute("<accessstub>3|getPreviousSibling", "()Lorg.w3c.dom.Node;")]
        public new global::org.w3c.dom.Node sg()
        {
            return getPreviousSibling();
        }

        // Non-virtual counterpart of sg. Subclass overrides of getPreviousSibling do not affect
        // it.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected internal new global::org.w3c.dom.Node sh()
        {
            return base.getPreviousSibling();
        }

        // The parent is read virtually, so an override of getParentNode changes what this returns.
        [global::IKVM.Attributes.HideFromJavaAttribute(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        [global::IKVM.Attributes.NameSigAttribute("<accessstub>4|getParentNode", "()Lorg.w3c.dom.Node;")]
        public new global::org.w3c.dom.Node si()
        {
            return getParentNode();
        }

        // Reads the parent through the base implementation directly. It matches si only while no
        // subclass overrides getParentNode.
        [global::IKVM.Attributes.HideFromJavaAttribute]
        protected internal new global::org.w3c.dom.Node sj()
        {
            return base.getParentNode();
        }
    }
}
