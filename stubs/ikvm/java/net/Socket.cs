// Stands in for java.net.Socket and java.net.ServerSocket of the Java class library, over
// System.Net.Sockets: real TCP connections, SO_TIMEOUT giving SocketTimeoutException, and
// Java's toString forms.
using System;
using System.Net;
using System.Net.Sockets;

namespace java.net
{
    public class Socket : java.lang.Object, java.io.Closeable
    {
        private System.Net.Sockets.Socket socket;
        private java.io.InputStream input;
        private java.io.OutputStream output;
        private InetAddress remote;
        /// <summary>
        /// Nothing here ever sets inputShut or outputShut, so the shutdown checks in the stream
        /// getters never throw and isInputShutdown and isOutputShutdown always give false; Java
        /// sets them through shutdownInput and shutdownOutput.
        /// </summary>
        private bool closed, inputShut, outputShut;

        internal Socket(System.Net.Sockets.Socket accepted)
        {
            socket = accepted;
            remote = new InetAddress(null, ((IPEndPoint)accepted.RemoteEndPoint).Address);
        }

        public Socket(InetAddress address, int port)
        {
            if (address == null) throw new java.lang.NullPointerException();
            connect(address, port);
        }

        public Socket(string host, int port) : this(InetAddress.getByName(host), port) { }

        private void connect(InetAddress address, int port)
        {
            if (port < 0 || port > 0xFFFF) throw new java.lang.IllegalArgumentException("port out of range:" + port);
            socket = new System.Net.Sockets.Socket(address.address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try { socket.Connect(new IPEndPoint(address.address, port)); }
            catch (System.Net.Sockets.SocketException e)
            {
                socket.Close();
                if (e.SocketErrorCode == SocketError.ConnectionRefused) throw new ConnectException("Connection refused: connect");
                throw java.io.IOException.map(e);
            }
            remote = address;
        }

        private void checkOpen()
        {
            if (closed) throw new java.net.SocketException("Socket is closed");
        }

        public virtual java.io.InputStream getInputStream()
        {
            checkOpen();
            if (inputShut) throw new java.net.SocketException("Socket input is shutdown");
            return input ?? (input = new SocketInputStream(socket));
        }

        public virtual java.io.OutputStream getOutputStream()
        {
            checkOpen();
            if (outputShut) throw new java.net.SocketException("Socket output is shutdown");
            return output ?? (output = new SocketOutputStream(socket));
        }

        public virtual InetAddress getInetAddress() => remote;

        public virtual InetAddress getLocalAddress() =>
            socket.LocalEndPoint is IPEndPoint ep ? new InetAddress(null, ep.Address) : null;

        public virtual int getPort() => socket.RemoteEndPoint is IPEndPoint ep ? ep.Port : 0;

        public virtual int getLocalPort() => socket.LocalEndPoint is IPEndPoint ep ? ep.Port : -1;

        public virtual void setSoTimeout(int timeout)
        {
            checkOpen();
            if (timeout < 0) throw new java.lang.IllegalArgumentException("timeout can't be negative");
            socket.ReceiveTimeout = timeout;
        }

        public virtual void setKeepAlive(bool on)
        {
            checkOpen();
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, on);
        }

        public virtual void setSoLinger(bool on, int linger)
        {
            checkOpen();
            if (on && linger < 0) throw new java.lang.IllegalArgumentException("invalid value for SO_LINGER");
            socket.LingerState = new LingerOption(on, Math.Min(linger, 65535));
        }

        public virtual bool isConnected() => socket != null && (socket.Connected || closed);

        public virtual bool isBound() => socket != null && (socket.IsBound || socket.Connected || closed);

        public virtual bool isClosed() => closed;

        public virtual bool isInputShutdown() => inputShut;

        public virtual bool isOutputShutdown() => outputShut;

        public virtual void close()
        {
            if (closed) return;
            closed = true;
            try { socket.Close(); }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override string toString()
        {
            if (!closed && socket != null && socket.Connected)
                return "Socket[addr=" + remote + ",port=" + getPort() + ",localport=" + getLocalPort() + "]";
            return "Socket[unconnected]";
        }
    }

    public class ServerSocket : java.lang.Object, java.io.Closeable
    {
        private readonly System.Net.Sockets.Socket listener;
        private int soTimeout;
        private bool closed;

        public ServerSocket(int port) : this(port, 50) { }

        public ServerSocket(int port, int backlog)
        {
            if (port < 0 || port > 0xFFFF) throw new java.lang.IllegalArgumentException("Port value out of range: " + port);
            listener = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            if (System.IO.Path.DirectorySeparatorChar == '/')
                listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            try
            {
                listener.Bind(new IPEndPoint(IPAddress.Any, port));
                listener.Listen(backlog < 1 ? 50 : backlog);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                listener.Close();
                throw new java.net.BindException(e.Message);
            }
        }

        public virtual Socket accept()
        {
            if (closed) throw new java.net.SocketException("Socket is closed");
            try
            {
                if (soTimeout > 0 && !listener.Poll(soTimeout * 1000L > int.MaxValue ? int.MaxValue : soTimeout * 1000, SelectMode.SelectRead))
                    throw new SocketTimeoutException("Accept timed out");
                return new Socket(listener.Accept());
            }
            catch (SocketTimeoutException) { throw; }
            catch (Exception e) when (closed || e is ObjectDisposedException) { throw new java.net.SocketException("Socket closed"); }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public virtual void setSoTimeout(int timeout)
        {
            if (closed) throw new java.net.SocketException("Socket is closed");
            if (timeout < 0) throw new java.lang.IllegalArgumentException("timeout < 0");
            soTimeout = timeout;
        }

        public virtual InetAddress getInetAddress() =>
            listener.LocalEndPoint is IPEndPoint ep ? new InetAddress(null, ep.Address) : null;

        public virtual int getLocalPort() => listener.LocalEndPoint is IPEndPoint ep ? ep.Port : -1;

        public virtual bool isClosed() => closed;

        public virtual void close()
        {
            if (closed) return;
            closed = true;
            listener.Close();
        }

        public override string toString() =>
            closed ? "ServerSocket[unbound]" : "ServerSocket[addr=" + getInetAddress() + ",localport=" + getLocalPort() + "]";
    }

    public class BindException : java.net.SocketException
    {
        public BindException(string msg) : base(msg) { }
    }

    // The byte streams of a connected socket; available() tells what is already received.
    internal sealed class SocketInputStream : java.io.InputStream
    {
        private readonly System.Net.Sockets.Socket socket;
        private bool eof;

        internal SocketInputStream(System.Net.Sockets.Socket socket) { this.socket = socket; }

        public override int read()
        {
            byte[] b = new byte[1];
            return read(b, 0, 1) == -1 ? -1 : b[0];
        }

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            if (eof) return -1;
            try
            {
                int n = socket.Receive(b, off, len, SocketFlags.None);
                if (n == 0)
                {
                    eof = true;
                    return -1;
                }
                return n;
            }
            catch (ObjectDisposedException) { throw new java.net.SocketException("Socket closed"); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw java.io.IOException.map(e); }
        }

        public override int available()
        {
            try { return eof ? 0 : socket.Available; }
            catch (ObjectDisposedException) { throw new java.net.SocketException("Socket closed"); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw java.io.IOException.map(e); }
        }

        /// <summary>
        /// This closes only the underlying System.Net socket, so the owning Socket's isClosed still
        /// gives false afterwards; in Java, closing a socket's stream closes the Socket itself and
        /// isClosed turns true.
        /// </summary>
        public override void close() => socket.Close();
    }

    internal sealed class SocketOutputStream : java.io.OutputStream
    {
        private readonly System.Net.Sockets.Socket socket;

        internal SocketOutputStream(System.Net.Sockets.Socket socket) { this.socket = socket; }

        public override void write(int b) => write(new[] { (byte)b }, 0, 1);

        public override void write(byte[] b, int off, int len)
        {
            try
            {
                while (len > 0)
                {
                    int n = socket.Send(b, off, len, SocketFlags.None);
                    off += n;
                    len -= n;
                }
            }
            catch (ObjectDisposedException) { throw new java.net.SocketException("Socket closed"); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw java.io.IOException.map(e); }
        }

        /// <summary>
        /// As with the input stream, this leaves the owning Socket's closed flag unset, unlike
        /// Java.
        /// </summary>
        public override void close() => socket.Close();
    }
}
