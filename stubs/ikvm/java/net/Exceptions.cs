// Stands in for the java.net exception classes of the Java class library.
namespace java.net
{
    public class SocketException : java.io.IOException
    {
        public SocketException() { }
        public SocketException(string msg) : base(msg) { }
    }

    public class ConnectException : SocketException
    {
        public ConnectException() { }
        public ConnectException(string msg) : base(msg) { }
    }

    public class SocketTimeoutException : java.io.InterruptedIOException
    {
        public SocketTimeoutException() { }
        public SocketTimeoutException(string msg) : base(msg) { }
    }

    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string host) : base(host) { }
    }

    public class MalformedURLException : java.io.IOException
    {
        public MalformedURLException() { }
        public MalformedURLException(string msg) : base(msg) { }
    }

    public class URISyntaxException : java.lang.Exception
    {
        /// <summary>
        /// Only the joined message is kept, while Java's class also stores the input, the reason
        /// and index -1 for its getters.
        /// </summary>
        public URISyntaxException(string input, string reason) : base(reason + ": " + input) { }
    }
}
