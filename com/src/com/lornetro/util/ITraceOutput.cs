/*
 * Trace output that can be written, read whole or by tail, sized and cleared.
 */
namespace com.lornetro.util
{
    public interface ITraceOutput
    {
        #region Methodes
        void clear(int n);
        string read();
        long size();
        string tail(int i);
        void write(string str);
        #endregion
    }
}
