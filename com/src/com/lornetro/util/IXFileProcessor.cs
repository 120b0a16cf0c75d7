/*
 * Processes one java.io.File and returns a bool result.
 */
namespace com.lornetro.util
{
    public interface IXFileProcessor
    {
        #region Methodes
        bool processFile(java.io.File f);
        #endregion
    }
}
