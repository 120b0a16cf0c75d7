/*
 * Declares an archive that may sit inside a parent archive and reports its paths and kind. It
 * extracts all entries, or those matching a path, into a CXFileDir, optionally under a new name.
 * It can also read one entry by path as bytes, a stream or a string with an optional charset.
 */
using System;

namespace com.lornetro.util.archive
{
    public interface IXArchive
    {
        #region Methodes
        string getArchAbsolutePath();
        string getArchCompositePath();
        IXArchive getParentArch();
        EArchKind getArchKind();
        String getArchKindName();
        void decompressAll(CXFileDir cxfd);
        void decompress(CXFileDir cxfd, String findPath);
        byte[] getDataEntryInBytes(String path);
        java.io.InputStream getInputStreamEntry(String path);
        String getDataEntryInString(String path, String charsetName);
        String getDataEntryInString(String path);
        void decompress(CXFileDir cxfd, String findPath, String newName);
        #endregion
    }
}
