// Stand-in for javax.swing.tree of the Java class library: a working tree of nodes and a tree
// model that tells its listeners about changes.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace javax.swing.tree
{
    public interface TreeNode
    {
        TreeNode getChildAt(int childIndex);
        int getChildCount();
        TreeNode getParent();
        int getIndex(TreeNode node);
        bool getAllowsChildren();
        bool isLeaf();
    }

    public interface MutableTreeNode : TreeNode
    {
        void insert(MutableTreeNode child, int index);
        void remove(int index);
        void remove(MutableTreeNode node);
        void setUserObject(object @object);
        void removeFromParent();
        void setParent(MutableTreeNode newParent);
    }

    public interface TreeModel
    {
        object getRoot();
        object getChild(object parent, int index);
        int getChildCount(object parent);
        bool isLeaf(object node);
        int getIndexOfChild(object parent, object child);
        void addTreeModelListener(javax.swing.@event.TreeModelListener l);
        void removeTreeModelListener(javax.swing.@event.TreeModelListener l);
    }

    public interface TreeSelectionModel
    {
        void setSelectionMode(int mode);
    }

    [Serializable]
    public class DefaultTreeSelectionModel : java.lang.Object, TreeSelectionModel
    {
        public const int SINGLE_TREE_SELECTION = 1;
        private int pMode = 4;

        /// <summary>
        /// Any mode is kept as given; Java replaces values other than 1, 2 and 4 with 4.
        /// </summary>
        public virtual void setSelectionMode(int mode) { pMode = mode; }
        public virtual int getSelectionMode() { return pMode; }
    }

    [Serializable]
    public class TreePath : java.lang.Object
    {
        private readonly object[] pPath;

        public TreePath(object[] path)
        {
            if (path == null || path.Length == 0) throw new java.lang.IllegalArgumentException("Path in TreePath must be non null and not empty.");
            pPath = (object[])path.Clone();
        }

        /// <summary>
        /// A null component is accepted here; Java's TreePath throws IllegalArgumentException for
        /// it.
        /// </summary>
        public TreePath(object singlePath) : this(new[] { singlePath }) { }

        public virtual object[] getPath() { return (object[])pPath.Clone(); }
        public virtual object getLastPathComponent() { return pPath[pPath.Length - 1]; }
        public virtual int getPathCount() { return pPath.Length; }
        /// <summary>
        /// An index out of range throws IndexOutOfRangeException here; Java's TreePath throws
        /// IllegalArgumentException.
        /// </summary>
        public virtual object getPathComponent(int index) { return pPath[index]; }
        public virtual TreePath getParentPath() { return pPath.Length <= 1 ? null : new TreePath(pPath.AsSpanCopy(pPath.Length - 1)); }
        public override string toString() { return "[" + string.Join(", ", Array.ConvertAll(pPath, o => java.lang.Object.instancehelper_toString(o))) + "]"; }
    }

    internal static class ArrayCopy
    {
        internal static object[] AsSpanCopy(this object[] a, int n)
        {
            var copy = new object[n];
            Array.Copy(a, copy, n);
            return copy;
        }
    }

    [Serializable]
    public class DefaultMutableTreeNode : java.lang.Object, MutableTreeNode
    {
        protected internal MutableTreeNode parent;
        protected internal List<TreeNode> children;
        protected internal object userObject;
        protected internal bool allowsChildren;

        public DefaultMutableTreeNode() : this(null) { }
        public DefaultMutableTreeNode(object userObject) : this(userObject, true) { }

        public DefaultMutableTreeNode(object userObject, bool allowsChildren)
        {
            this.userObject = userObject;
            this.allowsChildren = allowsChildren;
        }

        public virtual void insert(MutableTreeNode newChild, int childIndex)
        {
            if (!allowsChildren) throw new java.lang.IllegalStateException("node does not allow children");
            if (newChild == null) throw new java.lang.IllegalArgumentException("new child is null");
            for (TreeNode up = this; up != null; up = up.getParent())
            {
                if (up == newChild) throw new java.lang.IllegalArgumentException("new child is an ancestor");
            }
            (newChild.getParent() as MutableTreeNode)?.remove(newChild);
            newChild.setParent(this);
            if (children == null) children = new List<TreeNode>();
            children.Insert(childIndex, newChild);
        }

        public virtual void remove(int childIndex)
        {
            var child = (MutableTreeNode)getChildAt(childIndex);
            children.RemoveAt(childIndex);
            child.setParent(null);
        }

        public virtual void remove(MutableTreeNode aChild)
        {
            if (aChild == null) throw new java.lang.IllegalArgumentException("argument is null");
            int index = getIndex(aChild);
            if (index < 0) throw new java.lang.IllegalArgumentException("argument is not a child");
            remove(index);
        }

        public virtual void add(MutableTreeNode newChild)
        {
            insert(newChild, newChild != null && newChild.getParent() == this ? getChildCount() - 1 : getChildCount());
        }

        public virtual void removeAllChildren()
        {
            for (int i = getChildCount() - 1; i >= 0; i--) remove(i);
        }

        public virtual void setParent(MutableTreeNode newParent) { parent = newParent; }
        public virtual TreeNode getParent() { return parent; }

        public virtual TreeNode getChildAt(int index)
        {
            if (children == null || index < 0 || index >= children.Count) throw new java.lang.ArrayIndexOutOfBoundsException("node has no children");
            return children[index];
        }

        public virtual int getChildCount() { return children == null ? 0 : children.Count; }
        /// <summary>
        /// A null argument returns -1 here; Java's node throws IllegalArgumentException.
        /// </summary>
        public virtual int getIndex(TreeNode aChild) { return children == null ? -1 : children.IndexOf(aChild); }
        public virtual bool getAllowsChildren() { return allowsChildren; }
        /// <summary>
        /// Setting false keeps existing children here; Java's node then removes them all.
        /// </summary>
        public virtual void setAllowsChildren(bool allows) { allowsChildren = allows; }
        public virtual void setUserObject(object userObject) { this.userObject = userObject; }
        public virtual object getUserObject() { return userObject; }
        public virtual void removeFromParent() { (getParent() as MutableTreeNode)?.remove(this); }
        public virtual bool isLeaf() { return getChildCount() == 0; }
        public virtual bool isRoot() { return getParent() == null; }

        public virtual TreeNode getRoot()
        {
            TreeNode node = this;
            while (node.getParent() != null) node = node.getParent();
            return node;
        }

        public virtual TreeNode[] getPath()
        {
            var path = new List<TreeNode>();
            for (TreeNode node = this; node != null; node = node.getParent()) path.Insert(0, node);
            return path.ToArray();
        }

        public virtual object[] getUserObjectPath()
        {
            return Array.ConvertAll(getPath(), n => (n as DefaultMutableTreeNode)?.getUserObject());
        }

        public virtual java.util.Enumeration children_()
        {
            var list = new java.util.ArrayList();
            if (children != null) foreach (TreeNode n in children) list.add(n);
            return java.util.Collections.enumeration(list);
        }

        public override string toString() { return userObject == null ? null : java.lang.Object.instancehelper_toString(userObject); }
    }

    [Serializable]
    public class DefaultTreeModel : java.lang.Object, TreeModel
    {
        protected internal TreeNode root;
        protected internal bool asksAllowsChildren;
        private readonly List<javax.swing.@event.TreeModelListener> pListeners = new List<javax.swing.@event.TreeModelListener>();

        public DefaultTreeModel(TreeNode root) : this(root, false) { }

        public DefaultTreeModel(TreeNode root, bool asksAllowsChildren)
        {
            this.root = root;
            this.asksAllowsChildren = asksAllowsChildren;
        }

        public virtual object getRoot() { return root; }
        /// <summary>
        /// Setting a null root fires nothing here, as reload skips null; Java fires
        /// treeStructureChanged with a null path when a non-null root becomes null.
        /// </summary>
        public virtual void setRoot(TreeNode root) { this.root = root; reload(); }
        public virtual object getChild(object parent, int index) { return ((TreeNode)parent).getChildAt(index); }
        public virtual int getChildCount(object parent) { return ((TreeNode)parent).getChildCount(); }
        public virtual bool isLeaf(object node) { return asksAllowsChildren ? !((TreeNode)node).getAllowsChildren() : ((TreeNode)node).isLeaf(); }

        public virtual int getIndexOfChild(object parent, object child)
        {
            return parent == null || child == null ? -1 : ((TreeNode)parent).getIndex((TreeNode)child);
        }

        public virtual void addTreeModelListener(javax.swing.@event.TreeModelListener l) { if (l != null) pListeners.Add(l); }
        public virtual void removeTreeModelListener(javax.swing.@event.TreeModelListener l) { pListeners.Remove(l); }

        public virtual TreeNode[] getPathToRoot(TreeNode aNode)
        {
            var path = new List<TreeNode>();
            for (TreeNode node = aNode; node != null; node = node == root ? null : node.getParent()) path.Insert(0, node);
            return aNode == null ? null : path.ToArray();
        }

        public virtual void insertNodeInto(MutableTreeNode newChild, MutableTreeNode parent, int index)
        {
            parent.insert(newChild, index);
            var e = new javax.swing.@event.TreeModelEvent(this, getPathToRoot(parent), new[] { index }, new object[] { newChild });
            // Here and in the other notifications below, listeners run in the order they were
            // added; Java's model calls the most recently added first.
            foreach (var l in pListeners.ToArray()) l.treeNodesInserted(e);
        }

        public virtual void removeNodeFromParent(MutableTreeNode node)
        {
            var parent = (MutableTreeNode)node.getParent();
            if (parent == null) throw new java.lang.IllegalArgumentException("node does not have a parent.");
            int index = parent.getIndex(node);
            parent.remove(index);
            var e = new javax.swing.@event.TreeModelEvent(this, getPathToRoot(parent), new[] { index }, new object[] { node });
            foreach (var l in pListeners.ToArray()) l.treeNodesRemoved(e);
        }

        public virtual void nodeChanged(TreeNode node)
        {
            TreeNode parent = node?.getParent();
            if (parent == null)
            {
                if (node == root) nodesChanged(node, null);
                return;
            }
            // An index of -1 makes getChildAt throw in nodesChanged; Java's model sends no event
            // then.
            nodesChanged(parent, new[] { parent.getIndex(node) });
        }

        public virtual void nodesChanged(TreeNode node, int[] childIndices)
        {
            // Java's model sends nothing for an empty index array or for null indices on a
            // non-root node; this stub fires treeNodesChanged in both cases.
            object[] children = childIndices == null ? null : Array.ConvertAll(childIndices, i => (object)node.getChildAt(i));
            var e = new javax.swing.@event.TreeModelEvent(this, getPathToRoot(node), childIndices, children);
            foreach (var l in pListeners.ToArray()) l.treeNodesChanged(e);
        }

        public virtual void reload()
        {
            reload(root);
        }

        public virtual void reload(TreeNode node)
        {
            if (node == null) return;
            var e = new javax.swing.@event.TreeModelEvent(this, getPathToRoot(node), null, null);
            foreach (var l in pListeners.ToArray()) l.treeStructureChanged(e);
        }
    }
}
