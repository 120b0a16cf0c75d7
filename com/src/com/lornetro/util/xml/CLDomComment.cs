/*
 * Represents an XML comment node in the in-house DOM on top of CLDomCharacters. Construction
 * passes COMMENT_NODE and the text to the base and, when the tracer's level-10 filter accepts,
 * records a constructor trace. serializeStart writes the stored value between TAG_COMMENT_START
 * and TAG_COMMENT_END, optionally followed by a line feed, and wraps any failure in CDomException
 * 106. Most other members forward straight to the base class, either as overrides, as public
 * members hiding base members with new, or as explicit org.w3c.dom.Node implementations that cast
 * base results to DOM interface types. The nextSibling and previousSibling properties read and
 * write the inherited rw and rx through casts.
 */
#pragma warning disable 109

namespace com.lornetro.util.xml {
  /// <summary>
  /// The comment node of the in-house DOM. Text storage and the CharacterData editing operations
  /// come from CLDomCharacters; this class adds comment-style serialization and constructor
  /// tracing.
  /// </summary>
  [global::IKVM.Attributes.ImplementsAttribute(new string[] { "org.w3c.dom.Comment" })]
  public class CLDomComment : global::com.lornetro.util.xml.CLDomCharacters, global::org.w3c.dom.Comment, global::org.w3c.dom.CharacterData, global::org.w3c.dom.Node {
    
    // The body is empty, so a call returns at once with no effect on any state.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::System.Runtime.CompilerServices.SpecialName]
    public static void rc() {
    }
    
    // Returns the base result unchanged. The constructor calls this method through this, so an
    // override in a subclass changes what constructor traces contain, and it runs before the
    // subclass constructor body.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer ctb) {
      return base.addDescrInTB(ctb);
    }
    
    // serializeStart reads the comment text through this virtual method, so an override here
    // changes what is written between the comment tags.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::System.String getNodeValue() {
      return base.getNodeValue();
    }
    
    // The node type is fixed to COMMENT_NODE. The document and text go unchanged to
    // CLDomCharacters, which finishes before any of the tracing below runs.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 140, 144, 109, 104, 105, 112, 
    143 })]
    public CLDomComment(global::com.lornetro.util.xml.CLDomDocument aLDomDocument, global::System.String aText) : 
            base(aLDomDocument, global::org.w3c.dom.Node.COMMENT_NODE, aText) {
      // Tracing only happens when the tracer's filter accepts level 10; otherwise construction
      // does no extra work beyond the base constructor.
      if (pTracer.traceLevelFilter((short)10)) {
        // A pooled trace buffer is borrowed here and handed back below, so every pop must be
        // matched by the push at the end of this block.
        global::com.lornetro.tracecli.CTraceBuffer atb = pTracer.popTraceBuffer();
        // The constructor name is written into the buffer first, and the node description follows
        // it.
        atb.appendConstructorName();
        // The description is appended after the base constructor has stored the text, so the trace
        // shows the comment's actual content.
        this.addDescrInTB(atb);
        // The entry is recorded at level 9, while the filter test above uses level 10; changing
        // either value changes when constructor traces appear.
        pTracer.trace((object) this, (short)9, atb);
        // The buffer goes back to the tracer only after trace() has consumed it. If trace()
        // throws, the buffer is not returned.
        pTracer.pushTraceBuffer(atb);
      }
    }
    
    // For stored text abc, the output is TAG_COMMENT_START, one space (char 32), abc, then
    // TAG_COMMENT_END directly, plus char 10 when getWithCr() is true. Only the opening side gets
    // a space.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "com.lornetro.util.CException" })]
    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 108, 105, 109, 108, 137, 251, 
    70, 227, 61, 130, 143 })]
    protected internal override void serializeStart(global::java.io.Writer aWriter, global::com.lornetro.util.xml.CLDomOutputFormat aOutputFormat) {
      // All writes share one try block. A write that fails midway leaves a partial comment in the
      // writer before the exception is rethrown.
      try {
        aWriter.write(TAG_COMMENT_START);
        aWriter.write((char) 32);
        // The value is written as stored. Text containing the end-tag sequence would end the
        // comment early in the output.
        aWriter.write(this.getNodeValue());
        aWriter.write(TAG_COMMENT_END);
        // When the output format asks for line breaks, a single line feed (char 10) follows the
        // end tag; no indentation is written.
        if (aOutputFormat.getWithCr()) {
          aWriter.write((char) 10);
        }
      } catch (global::System.Exception exc1) {
        // Any caught exception is wrapped, including the one raised when the writer or the output
        // format is null, so callers see CDomException with code 106 and the mapped exception as
        // its cause, never the original type.
        global::System.Exception exc = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(exc1, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
        throw new global::com.lornetro.util.xml.CDomException(106, exc);
      }
    }
    
    // Passes the traverser and the integer argument through unchanged and returns the base result;
    // a CException from the base propagates as declared.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "com.lornetro.util.CException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override bool traverseNode(global::com.lornetro.util.CTraverser ct, int i) {
      return base.traverseNode(ct, i);
    }
    
    // This method and the CharacterData methods after it, through appendData, forward their
    // arguments untouched. Offset and length checks and any DOMException therefore come from
    // CLDomCharacters, and the comment adds no rules of its own.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::System.String substringData(int i1, int i2) {
      return base.substringData(i1, i2);
    }
    
    // Replaces the whole text, which changes what getNodeValue and therefore serializeStart
    // produce.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override void setData(global::System.String str) {
      base.setData(str);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override void replaceData(int i1, int i2, global::System.String str) {
      base.replaceData(i1, i2, str);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override void insertData(int i, global::System.String str) {
      base.insertData(i, str);
    }
    
    // Returns the base length. Any limits that the editing methods apply to offsets depend on this
    // value as CLDomCharacters computes it.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override int getLength() {
      return base.getLength();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::System.String getData() {
      return base.getData();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override void deleteData(int i1, int i2) {
      base.deleteData(i1, i2);
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Throws(new string[] { "org.w3c.dom.DOMException" })]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override void appendData(global::System.String str) {
      base.appendData(str);
    }
    
    // Returns whatever the base returns for the given builder; nothing comment-specific is added
    // to the description.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder sb) {
      return base.addDescrInSB(sb);
    }
    
    // The sibling and parent queries here and below return CLDomNode-typed base results. rd to rj
    // expose the same links typed as org.w3c.dom.Node.
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override bool hasPreviousSibling() {
      return base.hasPreviousSibling();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override bool hasParentNode() {
      return base.hasParentNode();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override bool hasNextSibling() {
      return base.hasNextSibling();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::com.lornetro.util.xml.CLDomNode getPreviousSibling() {
      return base.getPreviousSibling();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::com.lornetro.util.xml.CLDomNode getParentNode() {
      return base.getParentNode();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
    [global::IKVM.Attributes.LineNumberTable(19)]
    public override global::com.lornetro.util.xml.CLDomNode getNextSibling() {
      return base.getNextSibling();
    }
    
    // Calls CLDomCharacters.rb() once, before any instance is created or any static member of this
    // class is first used.
    [IKVM.Attributes.HideFromJava]
    static CLDomComment() {
      global::com.lornetro.util.xml.CLDomCharacters.rb();
    }
    
    // Explicit W3C Node implementations return the base results cast to the DOM interface types. A
    // base result that is not a DOM Node makes the cast throw.
    global::org.w3c.dom.NodeList org.w3c.dom.Node.getChildNodes() {
      // Unlike its neighbours, this method needs no cast, because the base result is returned as a
      // NodeList directly.
      return base.getChildNodes();
    }
    
    global::org.w3c.dom.Node org.w3c.dom.Node.getFirstChild() {
      // A null base result passes through the cast as null.
      return (global::org.w3c.dom.Node)base.getFirstChild();
    }
    
    global::org.w3c.dom.Node org.w3c.dom.Node.getLastChild() {
      return (global::org.w3c.dom.Node)base.getLastChild();
    }
    
    global::org.w3c.dom.Document org.w3c.dom.Node.getOwnerDocument() {
      // The owner is the CLDomDocument given at construction only if the base keeps it, and the
      // cast requires it to implement Document.
      return (global::org.w3c.dom.Document)base.getOwnerDocument();
    }
    
    // The deep flag is passed through unchanged. The clone is whatever the base cloneNode builds,
    // cast to Node.
    global::org.w3c.dom.Node org.w3c.dom.Node.cloneNode(bool a) {
      return (global::org.w3c.dom.Node)base.cloneNode(a);
    }
    
    // Maps the inherited sibling link field to a CLDomNode-typed property. Assigning a node that
    // is not CLDomNodeChildable throws on the cast.
    [global::IKVM.Attributes.HideFromJava]
    protected internal new global::com.lornetro.util.xml.CLDomNode nextSibling {
      [IKVM.Attributes.HideFromJava]
      get {
        // A null rw yields null, since casting null succeeds.
        return (global::com.lornetro.util.xml.CLDomNode)rw;
      }
      [IKVM.Attributes.HideFromJava]
      set {
        // A null value stores null. A value that is a CLDomNode but not a CLDomNodeChildable
        // throws InvalidCastException before rw is assigned, so rw keeps its old value.
        rw = (global::com.lornetro.util.xml.CLDomNodeChildable)((global::com.lornetro.util.xml.CLDomNode)value);
      }
    }
    
    // The same casting rules as nextSibling apply to rx. Null passes through, and a value that is
    // not CLDomNodeChildable throws and leaves rx unchanged.
    [global::IKVM.Attributes.HideFromJava]
    protected internal new global::com.lornetro.util.xml.CLDomNode previousSibling {
      [IKVM.Attributes.HideFromJava]
      get {
        return (global::com.lornetro.util.xml.CLDomNode)rx;
      }
      [IKVM.Attributes.HideFromJava]
      set {
        rx = (global::com.lornetro.util.xml.CLDomNodeChildable)((global::com.lornetro.util.xml.CLDomNode)value);
      }
    }
    
    // This public wrapper hides the base member with new and returns its result without change.
    [global::IKVM.Attributes.HideFromJava]
    [global::IKVM.Attributes.NameSig("<accessstub>0|isFirstChild", "()Z")]
    public new bool isFirstChild() {
      return base.isFirstChild();
    }
    
    // This public wrapper hides the base member with new and returns its result without change.
    [global::IKVM.Attributes.HideFromJava]
    [global::IKVM.Attributes.NameSig("<accessstub>1|isLastChild", "()Z")]
    public new bool isLastChild() {
      return base.isLastChild();
    }
    
    // Calls the virtual getNextSibling on this, so a subclass override is honoured, then casts the
    // CLDomNode result to Node.
    [global::IKVM.Attributes.HideFromJava]
    [global::IKVM.Attributes.NameSig("<accessstub>2|getNextSibling", "()Lorg.w3c.dom.Node;")]
    public global::org.w3c.dom.Node rd() {
      return (global::org.w3c.dom.Node)this.getNextSibling();
    }
    
    // Calls the CLDomCharacters version directly, bypassing any override in this class or a
    // subclass. For this class it gives the same value as rd; it differs only where a subclass
    // overrides getNextSibling.
    [global::IKVM.Attributes.HideFromJava]
    protected internal new global::org.w3c.dom.Node rf() {
      return (global::org.w3c.dom.Node)base.getNextSibling();
    }
    
    [global::IKVM.Attributes.HideFromJava]
    [global::IKVM.Attributes.NameSig("<accessstub>3|getPreviousSibling", "()Lorg.w3c.dom.Node;")]
    public global::org.w3c.dom.Node rg() {
      // Goes through the virtual getPreviousSibling on this, so a subclass override decides the
      // result before the cast to Node.
      return (global::org.w3c.dom.Node)this.getPreviousSibling();
    }
    
    [global::IKVM.Attributes.HideFromJava]
    protected internal new global::org.w3c.dom.Node rh() {
      // Uses the base getPreviousSibling without virtual dispatch, so a subclass override of
      // getPreviousSibling does not affect this result.
      return (global::org.w3c.dom.Node)base.getPreviousSibling();
    }
    
    [global::IKVM.Attributes.HideFromJava]
    [global::IKVM.Attributes.NameSig("<accessstub>4|getParentNode", "()Lorg.w3c.dom.Node;")]
    public global::org.w3c.dom.Node ri() {
      // Dispatches through the virtual getParentNode. A parent that is not a Node makes the cast
      // throw, and null is returned as null.
      return (global::org.w3c.dom.Node)this.getParentNode();
    }
    
    [global::IKVM.Attributes.HideFromJava]
    protected internal new global::org.w3c.dom.Node rj() {
      // Reads the parent through the base implementation directly. Together with rj, the pairs
      // rd/rf and rg/rh offer both the overridable and the fixed lookup.
      return (global::org.w3c.dom.Node)base.getParentNode();
    }
  }
}
