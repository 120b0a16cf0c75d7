/*
 * Builds tree nodes that pair a CXObject with an owner object and keep all parent, child and
 * sibling links inside one CXNode per instance. Each public tree method passes straight to that
 * CXNode and casts its result back to CXObjectNode, so a null result comes back as null.
 * Object-typed overloads cast their argument to CXObjectNode and call the typed method; the
 * explicit IXNode members call the bridge methods, which call the typed getters, so every route
 * ends in the same pNode call. The owner given to the constructor is returned by getOwnerObject.
 */
namespace evtarix.x3.apptool.utils
{
    using IKVM.Attributes;
    using System.Runtime.CompilerServices;
    using global::java.lang;
    using global::com.lornetro.util;
    using System.ComponentModel;
    
    
    [Implements(new string[] {
            "com.lornetro.util.IXNode"})]
    [global::IKVM.Attributes.Signature("<P:Ljava/lang/Object;>Lcom/sage/x3/apptool/utils/CXObject;Lcom/lornetro/util/IXNode<Lcom/sage/x3/a" +
        "pptool/utils/CXObjectNode<TP;>;>;")]
    public partial class CXObjectNode : global::evtarix.x3.apptool.utils.CXObject, IXNode {
        
        // Holds this node's links and owner; it is created in the constructor with this node as
        // its first argument and never reassigned, so each node has exactly one.
        [global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXNode<Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;TP;>;")]
        private global::com.lornetro.util.CXNode pNode;
        
        // Empty static method; calling it only makes sure the class is loaded and its static
        // constructor has run.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void td() {
        }
        
        // Changes links only through pNode; this class keeps no link fields of its own, so every
        // setter, getter and tree operation sees the same state.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 121, 130, 111})]
        [global::IKVM.Attributes.Signature("(Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;)V")]
        public virtual void setFirstChild(global::evtarix.x3.apptool.utils.CXObjectNode aNode) {
            this.pNode.setFirstChild(aNode);
        }
        
        // Same forwarding as setFirstChild; the sibling link lives only in pNode.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 120, 162, 111})]
        [global::IKVM.Attributes.Signature("(Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;)V")]
        public virtual void setNextSibling(global::evtarix.x3.apptool.utils.CXObjectNode aNode) {
            this.pNode.setNextSibling(aNode);
        }
        
        // Forwards unchanged, null included; what a null link means is up to pNode.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 117, 98, 111})]
        [global::IKVM.Attributes.Signature("(Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;)V")]
        public virtual void setPrevSibling(global::evtarix.x3.apptool.utils.CXObjectNode aNode) {
            this.pNode.setPrevSibling(aNode);
        }
        
        // Sets only what pNode stores for the parent; the typed parameter keeps parents to
        // CXObjectNode instances.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 118, 66, 111})]
        [global::IKVM.Attributes.Signature("(Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;)V")]
        public virtual void setParentNode(global::evtarix.x3.apptool.utils.CXObjectNode aNode) {
            this.pNode.setParentNode(aNode);
        }
        
        // Returns pNode's result cast to CXObjectNode; a non-null result of another type throws
        // InvalidCastException here.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(31)]
        [global::IKVM.Attributes.Signature("()Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode detach() {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.detach()));
        }
        
        // The typed parameter restricts callers to CXObjectNode children; the returned node is
        // pNode's result cast back.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(81)]
        [global::IKVM.Attributes.Signature("(Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;)Lcom/sage/x3/apptool/utils/CXObject" +
            "Node<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode removeChild(global::evtarix.x3.apptool.utils.CXObjectNode oldChild) {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.removeChild(oldChild)));
        }
        
        // Adds through pNode and returns its result cast back, so callers get a typed node without
        // casting themselves.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(21)]
        [global::IKVM.Attributes.Signature("(Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;)Lcom/sage/x3/apptool/utils/CXObject" +
            "Node<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode appendChild(global::evtarix.x3.apptool.utils.CXObjectNode newChild) {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.appendChild(newChild)));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(61)]
        [global::IKVM.Attributes.Signature("()Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode getParentNode() {
            // Null from pNode, for example on a node with no parent, passes through the cast
            // unchanged.
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.getParentNode()));
        }
        
        // The array cast succeeds only when pNode returns an array created as CXObjectNode[] or an
        // array of a subtype; an object[] holding nodes throws InvalidCastException, since array
        // casts check the array's own type, not its elements.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(36)]
        [global::IKVM.Attributes.Signature("()[Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode[] getChildNodes() {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode[])(this.pNode.getChildNodes()));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(66)]
        [global::IKVM.Attributes.Signature("()Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode getPreviousSibling() {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.getPreviousSibling()));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(51)]
        [global::IKVM.Attributes.Signature("()Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode getNextSibling() {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.getNextSibling()));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(46)]
        [global::IKVM.Attributes.Signature("()Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode getLastChild() {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.getLastChild()));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(41)]
        [global::IKVM.Attributes.Signature("()Lcom/sage/x3/apptool/utils/CXObjectNode<TP;>;")]
        public virtual global::evtarix.x3.apptool.utils.CXObjectNode getFirstChild() {
            return ((global::evtarix.x3.apptool.utils.CXObjectNode)(this.pNode.getFirstChild()));
        }
        
        // Hands this node and aOwner to the new CXNode, so pNode is tied to this wrapper from the
        // start; every other method needs pNode to be set, which holds once this constructor
        // returns.
        [LineNumberTable(new byte[] {
                159, 139, 162, 105, 110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(TP;)V")]
        public CXObjectNode(object aOwner) {
            this.pNode = new CXNode(this, aOwner);
        }
        
        // Counts what pNode holds as children; nothing is cached here.
        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int countChilds() {
            return this.pNode.countChilds();
        }
        
        // Asks pNode for the owner; the constructor handed aOwner to it.
        [LineNumberTable(56)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getOwnerObject() {
            return this.pNode.getOwnerObject();
        }
        
        [LineNumberTable(71)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool hasChildNodes() {
            return this.pNode.hasChildNodes();
        }
        
        // Answered entirely by pNode from its own links.
        [LineNumberTable(76)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isRoot() {
            return this.pNode.isRoot();
        }
        
        // Calls pNode's no-argument overload directly rather than the two-argument method below,
        // so overriding that method in a subclass does not change this output.
        [LineNumberTable(106)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::java.lang.StringBuilder treeToStringBuilder() {
            return this.pNode.treeToStringBuilder();
        }
        
        // Writes into the caller's buffer at the given indent through pNode and returns pNode's
        // result.
        [LineNumberTable(111)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::java.lang.StringBuilder treeToStringBuilder(global::java.lang.StringBuilder buffer, int indent) {
            return this.pNode.treeToStringBuilder(buffer, indent);
        }
        
        // The cast makes overload resolution pick setFirstChild(CXObjectNode); without it the call
        // would bind to this object overload and recurse. Null passes the cast, while any other
        // type throws InvalidCastException.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void setFirstChild(object aNode) {
            this.setFirstChild(((global::evtarix.x3.apptool.utils.CXObjectNode)(aNode)));
        }
        
        // Same cast-and-forward as setFirstChild(object); a wrong argument type fails here before
        // pNode is touched.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void setNextSibling(object aNode) {
            this.setNextSibling(((global::evtarix.x3.apptool.utils.CXObjectNode)(aNode)));
        }
        
        // Casts and forwards to the typed setter, so the sibling link again ends in pNode.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void setPrevSibling(object aNode) {
            this.setPrevSibling(((global::evtarix.x3.apptool.utils.CXObjectNode)(aNode)));
        }
        
        // Casts and forwards to the typed setter; null reaches pNode unchanged.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void setParentNode(object aNode) {
            this.setParentNode(((global::evtarix.x3.apptool.utils.CXObjectNode)(aNode)));
        }
        
        // Calls the public typed detach, not the explicit IXNode.detach, so the two never call
        // each other in a loop.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object bridgeDetach() {
            return this.detach();
        }
        
        // Casts the argument so the typed removeChild runs, then widens its result to object.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object removeChild(object oldChild) {
            return this.removeChild(((global::evtarix.x3.apptool.utils.CXObjectNode)(oldChild)));
        }
        
        // Casts the argument so the typed appendChild runs; a non-CXObjectNode argument throws
        // InvalidCastException.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object appendChild(object newChild) {
            return this.appendChild(((global::evtarix.x3.apptool.utils.CXObjectNode)(newChild)));
        }
        
        // Widens the typed result to object for the explicit IXNode member below.
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object bridgeGetParentNode() {
            return this.getParentNode();
        }
        
        // The returned array is the one from getChildNodes, so its runtime type is still
        // CXObjectNode[].
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object[] bridgeGetChildNodes() {
            return this.getChildNodes();
        }
        
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object bridgeGetPreviousSibling() {
            return this.getPreviousSibling();
        }
        
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object bridgeGetNextSibling() {
            return this.getNextSibling();
        }
        
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object bridgeGetLastChild() {
            return this.getLastChild();
        }
        
        [HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object bridgeGetFirstChild() {
            return this.getFirstChild();
        }
        
        // Runs CXObject.tb once, when this class is first used, before any instance is created.
        [HideFromJava]
        static CXObjectNode() {
            global::evtarix.x3.apptool.utils.CXObject.tb();
        }
        
        // Explicit IXNode members are reached only through an IXNode reference; each calls its
        // bridge method, which calls the public typed getter, which calls pNode.
        object global::com.lornetro.util.IXNode.getFirstChild() {
            return this.bridgeGetFirstChild();
        }
        
        object global::com.lornetro.util.IXNode.getLastChild() {
            return this.bridgeGetLastChild();
        }
        
        object global::com.lornetro.util.IXNode.getNextSibling() {
            return this.bridgeGetNextSibling();
        }
        
        object global::com.lornetro.util.IXNode.getPreviousSibling() {
            return this.bridgeGetPreviousSibling();
        }
        
        object[] global::com.lornetro.util.IXNode.getChildNodes() {
            return this.bridgeGetChildNodes();
        }
        
        object global::com.lornetro.util.IXNode.getParentNode() {
            return this.bridgeGetParentNode();
        }
        
        // Routes through bridgeDetach to the typed detach, so detaching through IXNode gives the
        // same result as calling detach directly.
        object global::com.lornetro.util.IXNode.detach() {
            return this.bridgeDetach();
        }
    }
}
