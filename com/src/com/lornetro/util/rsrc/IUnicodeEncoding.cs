/*
 * Java charset names for UTF-8, UTF-16 and UTF-32, plus BOM_MAX_SIZE 4, the length of the longest
 * byte order mark, the UTF-32 one.
 */
namespace com.lornetro.util.rsrc
{
    public interface IUnicodeEncoding
    {
        #region Attributs
        const int BOM_MAX_SIZE = 4;
        const string ENCODING_UTF_16BE = "UTF-16BE";
        const string ENCODING_UTF_16LE = "UTF-16LE";
        const string ENCODING_UTF_32BE = "UTF-32BE";
        const string ENCODING_UTF_32LE = "UTF-32LE";
        const string ENCODING_UTF_8 = "UTF-8";
        #endregion
    }
}
