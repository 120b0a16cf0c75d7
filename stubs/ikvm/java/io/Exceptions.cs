// Stands in for the java.io exception classes of the Java class library.
namespace java.io
{
    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, System.Exception cause) : base(message, cause) { }
        public IOException(System.Exception cause) : base(cause) { }
        protected IOException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        // Turns a .NET I/O failure into the java.io exception callers catch.
        internal static IOException map(System.Exception e)
        {
            if (e is IOException io) return io;
            if (e is System.IO.FileNotFoundException || e is System.IO.DirectoryNotFoundException || e is System.UnauthorizedAccessException)
                return new FileNotFoundException(e.Message);
            if (e is System.IO.EndOfStreamException) return new EOFException(e.Message);
            if (e is System.Net.Sockets.SocketException se)
            {
                if (se.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut || se.SocketErrorCode == System.Net.Sockets.SocketError.WouldBlock)
                    return new java.net.SocketTimeoutException("Read timed out");
                if (se.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionRefused)
                    return new java.net.ConnectException("Connection refused");
                if (se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound || se.SocketErrorCode == System.Net.Sockets.SocketError.NoData)
                    return new java.net.UnknownHostException(se.Message);
                return new java.net.SocketException(se.Message);
            }
            if (e is System.ObjectDisposedException) return new IOException("Stream closed");
            if (e.InnerException is System.Net.Sockets.SocketException) return map(e.InnerException);
            return new IOException(e.Message);
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    public class EOFException : IOException
    {
        public EOFException() { }
        public EOFException(string message) : base(message) { }
    }

    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }
        public UnsupportedEncodingException(string message) : base(message) { }
    }

    public class InterruptedIOException : IOException
    {
        public int bytesTransferred;
        public InterruptedIOException() { }
        public InterruptedIOException(string message) : base(message) { }
    }
}
