/*
 * Reads the whole response body of a URL connection into a byte array. The public overload opens
 * the connection's input stream and closes it in a finally block once it has been obtained. The
 * private overload drains that stream in 32 KB chunks into a CXRsrcByteArray and returns a copy of
 * what was collected.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util.rsrc
{
    [SourceFile("CXRsrcByteReader.java")]
    public class CXRsrcByteReader : java.lang.Object
    {
        private const int READ_BUF_SIZE = 32768;

        // Constructors

        [LineNumberTable(9)]
        public CXRsrcByteReader()
        {
        }

        [LineNumberTable(
            new byte[] {
                159, 135, 98, 107, 103, 108, 131, 111, 105, 108,
                100
            })]
        [ThrowsAttribute(new string[] {
        "java.io.IOException"
    })]
        private static byte[] readAll(java.io.InputStream aInputStream)
        {
            // A null stream yields an empty array rather than an exception.
            if (aInputStream == null)
                return new byte[0];
            var byteArray = new CXRsrcByteArray();
            var buffer = new byte[32768];
            bool done = false;
            do
            {
                int bytesRead = aInputStream.read(buffer, 0, 32768);
                // read returns -1 at end of stream; a result of 0 also ends the loop.
                done = bytesRead <= 0;
                if (!done)
                    byteArray.add(buffer, bytesRead);
            } while (!done);
            // toArray copies exactly the bytes that were read, without the buffer's spare
            // capacity.
            return byteArray.toArray();
        }

        [LineNumberTable(
            new byte[] {
                159, 138, 66, 131, 104, 213, 106, 39, 234, 60,
                101, 99, 137, 106
            })]
        [ThrowsAttribute(new string[] {
        "java.io.IOException"
    })]
        public static byte[] readAll(java.net.URLConnection aUrlConnection)
        {
            java.io.InputStream inputStream = null;
            try
            {
                inputStream = aUrlConnection.getInputStream();
                return readAll(inputStream);
            }
            finally
            {
                // Only a stream that was actually opened gets closed, and the close runs whether
                // reading succeeded or threw.
                if (inputStream != null)
                {
                    inputStream.close();
                }
            }
        }
    }
}
