/*
 * Listener called with a scanned file and two ints, and told when the scan ends.
 */
namespace com.lornetro.util
{
    public interface IXDirScanListener
    {
        #region Methodes
        void listenOneFile(int i1, int i2, CXFileBase cxfb);
        void listenEndScan();
        #endregion
    }
}
