/*
 * Tree node visited through a CTraverser with a depth level, returning a bool.
 */
namespace com.lornetro.util
{
    public interface ITraversableTree
    {
        #region Methodes
        bool traverseNode(CTraverser ct, int level);
        #endregion
    }
}
