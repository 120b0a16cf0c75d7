/*
 * Declares a byte buffer that is filled by appending or inserting bytes or strings, with inserts
 * at a long offset. It is read back as a byte array, hex text or a decoded string, trimmed with
 * delete, and can describe itself for display and tracing.
 */
using System;
using com.lornetro.tracecli;

namespace com.lornetro.util
{
    public interface IBytesBuffer: IDescriber, ITraceDescriber
    {
        #region Methodes
        byte[] getBytes();
        long delete();
        long delete(long i, long j);
        void close();
        long addBytes(byte[] b);
        /// <summary>
        /// The byte is passed as an int named unsignedChar rather than as a signed byte.
        /// </summary>
        long addByte(int unsignedChar);
        long addBytes(byte[] b, int offset, int length);
        long addBytes(String s);
        long addBytes(String s1, String s2);
        void allocate(long l);
        String getHexa();
        long getLength();
        String getString();
        String getString(String encoding);
        long insertByte(long i, int unsignedChar);
        long insertBytes(long i, byte[] b);
        long insertBytes(long i, byte[] b, int offset, int length);
        long insertBytes(long i, String s);
        long insertBytes(long i, String s1, String s2);
        bool isEmpty();
        bool isUTF8();
        #endregion
    }
}
