// Stand-in for javax.swing.event of the Java class library: the tree events and listeners.
using System;
using System.Runtime.Serialization;

namespace javax.swing.@event
{
    public interface TreeSelectionListener : java.util.EventListener
    {
        void valueChanged(TreeSelectionEvent e);
    }

    public interface TreeModelListener : java.util.EventListener
    {
        void treeNodesChanged(TreeModelEvent e);
        void treeNodesInserted(TreeModelEvent e);
        void treeNodesRemoved(TreeModelEvent e);
        void treeStructureChanged(TreeModelEvent e);
    }

    [Serializable]
    public class TreeSelectionEvent : java.util.EventObject
    {
        private readonly javax.swing.tree.TreePath pPath;
        private readonly bool pIsNew;
        private readonly javax.swing.tree.TreePath pOldLead;
        private readonly javax.swing.tree.TreePath pNewLead;

        public TreeSelectionEvent(object source, javax.swing.tree.TreePath path, bool isNew, javax.swing.tree.TreePath oldLeadSelectionPath, javax.swing.tree.TreePath newLeadSelectionPath) : base(source)
        {
            pPath = path;
            pIsNew = isNew;
            pOldLead = oldLeadSelectionPath;
            pNewLead = newLeadSelectionPath;
        }

        protected TreeSelectionEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual javax.swing.tree.TreePath getPath() { return pPath; }
        public virtual bool isAddedPath() { return pIsNew; }
        public virtual javax.swing.tree.TreePath getOldLeadSelectionPath() { return pOldLead; }
        public virtual javax.swing.tree.TreePath getNewLeadSelectionPath() { return pNewLead; }
    }

    [Serializable]
    public class TreeModelEvent : java.util.EventObject
    {
        private readonly javax.swing.tree.TreePath pPath;
        private readonly int[] pChildIndices;
        private readonly object[] pChildren;

        public TreeModelEvent(object source, object[] path, int[] childIndices, object[] children) : base(source)
        {
            pPath = path == null ? null : new javax.swing.tree.TreePath(path);
            pChildIndices = childIndices;
            pChildren = children;
        }

        public TreeModelEvent(object source, javax.swing.tree.TreePath path) : base(source)
        {
            // Child indices stay null here, so getChildIndices gives null, whereas Swing sets an
            // empty array for this constructor and returns an empty copy.
            pPath = path;
        }

        protected TreeModelEvent(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public virtual javax.swing.tree.TreePath getTreePath() { return pPath; }
        public virtual object[] getPath() { return pPath?.getPath(); }
        public virtual int[] getChildIndices() { return pChildIndices == null ? null : (int[])pChildIndices.Clone(); }
        public virtual object[] getChildren() { return pChildren == null ? null : (object[])pChildren.Clone(); }
    }
}
