/*
 * Handler whose startElement takes an int and an id; the constants set LEVEL_VERSION to 0,
 * LEVEL_MODIF to 1 and LEVEL_DETAIL to 2.
 */
namespace com.lornetro.util
{
    public interface IHistoryHandler
    {
        #region Attributs
        const int LEVEL_VERSION = 0;
        const int LEVEL_MODIF = 1;
        const int LEVEL_DETAIL = 2;
        #endregion

        #region Methodes
        void startElement(int dvlMethod, string id);
        #endregion
    }
}
