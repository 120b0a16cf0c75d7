/*
 * Declares a tree node linked to its parent, first and last child and previous and next siblings,
 * all typed as Object. It can append, remove and detach nodes, count and list children, and print
 * the tree into a StringBuilder, from a given depth or without one.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.util
{
    public interface IXNode
    {
        #region Methodes
        Object detach();
        void setParentNode(Object e);
        void setNextSibling(Object e);
        void setPrevSibling(Object e);
        Object getNextSibling();
        Object removeChild(Object e);
        Object getParentNode();
        Object getPreviousSibling();
        StringBuilder treeToStringBuilder(StringBuilder sb, int deep);
        Object getOwnerObject();
        Object getFirstChild();
        Object getLastChild();
        int countChilds();
        bool hasChildNodes();
        bool isRoot();
        Object[] getChildNodes();
        Object appendChild(Object e);
        StringBuilder treeToStringBuilder();
        void setFirstChild(Object e);
        #endregion
    }
}
