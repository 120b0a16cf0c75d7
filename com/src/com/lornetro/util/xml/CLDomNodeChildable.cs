/*
 * Base for nodes that can sit in a parent's child list, keeping direct links to the previous and
 * next childable sibling. Whether the node is the first or last child is decided by the parent
 * held in the inherited pParentNode, and a node without a parent is neither. The sibling setters
 * accept only null or a node whose isChildable is true, so a link set through them can only refer
 * to a childable node. The explicit W3C Node members forward to the public getters, so DOM callers
 * see the same links.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using org.w3c.dom;

namespace com.lornetro.util.xml
{
    [Implements(new[] { "org.w3c.dom.Node", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    public abstract class CLDomNodeChildable : CLDomNode, Node, IDescriber, com.lornetro.tracecli.ITraceDescriber {
        // Null when no node follows this one; hasNextSibling and nextSibling read this same field.
        protected internal CLDomNodeChildable pNextSibling;
        protected internal CLDomNodeChildable pPreviousSibling;

        internal CLDomNodeChildable(CLDomDocument aLDomDocument, short aNodeType, string aNodeName)
            : base(aLDomDocument, aNodeType, aNodeName)
        {
        }

        // Short names of the sibling links, as the subclasses use them.
        internal CLDomNodeChildable rw
        {
            get { return pNextSibling; }
            set { pNextSibling = value; }
        }

        internal CLDomNodeChildable rx
        {
            get { return pPreviousSibling; }
            set { pPreviousSibling = value; }
        }
        [LineNumberTable(99)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isFirstChild() {
            // Checking hasParentNode first avoids calling through a null parent, so a node without
            // a parent is never reported as a first child.
            return hasParentNode() && pParentNode.isFirstChild(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(106)]
        public bool isLastChild() {
            return hasParentNode() && pParentNode.isLastChild(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(78 )]
        public override bool hasNextSibling() {
            return (pNextSibling != null ? 1 : 0) != 0;
        }

        [LineNumberTable(53)]
        public override CLDomNode getNextSibling() {
            return pNextSibling;
        }

        [LineNumberTable(71)]
        public override CLDomNode getPreviousSibling() {
            return pPreviousSibling;
        }

        [LineNumberTable(92)]
        public virtual bool hasPreviousSibling() {
            return (pPreviousSibling != null ? 1 : 0) != 0;
        }

        [LineNumberTable(116)]
        internal CLDomNodeChildable nextSibling() {
            return pNextSibling;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(126)]
        internal sealed override CLDomNodeChildable previousSibling() {
            return pPreviousSibling;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(85)]
        public virtual bool hasParentNode() {
            return (pParentNode != null ? 1 : 0) != 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(17)]
        Node Node.getNextSibling()
        {
            return getNextSibling();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(17)]
        Node Node.getPreviousSibling()
        {
            return getPreviousSibling();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(17)]
        Node Node.getParentNode()
        {
            return getParentNode();
        }
        [LineNumberTable(60)]
        public override CLDomNode getParentNode() {
            return pParentNode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(99)]
        internal override void setNextSibling(CLDomNode aLDomNode) {
            // A non-null node that is not childable is ignored and the old link is kept, which is
            // what the cast below depends on.
            if ((aLDomNode == null) || aLDomNode.isChildable())
            {
                pNextSibling = (CLDomNodeChildable)aLDomNode;
            }
        }

        [LineNumberTable(107)]
        internal override void setPreviousSibling(CLDomNode aLDomNode)
        {
            // Same filter as setNextSibling: any other kind of node leaves the link unchanged.
            if ((aLDomNode == null) || aLDomNode.isChildable())
            {
                pPreviousSibling = (CLDomNodeChildable)aLDomNode;
            }
        }

        [LineNumberTable(44)]
        internal override bool isChildable()
        {
            // The sibling setters test this flag before casting, so returning true lets any
            // subclass be linked as a sibling.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        protected internal static void ry() {
        }
    }
}
