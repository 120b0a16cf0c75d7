/*
 * Object that walks its children with a given ITraverser and returns a bool.
 */
namespace com.lornetro.util
{
    public interface ITraversable
    {
        #region Methodes
        bool traverseChilds(ITraverser it);
        #endregion
    }
}
