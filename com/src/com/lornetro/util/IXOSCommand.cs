/*
 * Callback given an output stream, stdout and stderr input streams and a long, returning a bool.
 */
namespace com.lornetro.util
{
    public interface IXOSCommand
    {
        #region Methodes
        bool runCallBack(java.io.OutputStream os, java.io.InputStream stdOut, java.io.InputStream stdErr, long longtt);
        #endregion
    }
}
