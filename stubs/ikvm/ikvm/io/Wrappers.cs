// Stands in for IKVM's ikvm.io bridges between java.io streams and System.IO.Stream:
// InputStreamWrapper / OutputStreamWrapper give a java.io stream over a .NET stream (console,
// process pipes, sockets), and the two adapters give a .NET stream over a java.io stream.
using System;

namespace ikvm.io
{
    public class InputStreamWrapper : java.io.InputStream
    {
        private readonly System.IO.Stream stream;

        public InputStreamWrapper(System.IO.Stream stream) { this.stream = stream; }

        public override int read()
        {
            try { return stream.ReadByte(); }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            try { int r = stream.Read(b, off, len); return r == 0 ? -1 : r; }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override int available()
        {
            try
            {
                if (stream is System.Net.Sockets.NetworkStream ns) return ns.DataAvailable ? 1 : 0;
                if (stream.CanSeek) return (int)Math.Min(int.MaxValue, Math.Max(0, stream.Length - stream.Position));
                return 0;
            }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override void close() => stream.Dispose();

        internal override System.IO.Stream asStream() => stream;
    }

    public class OutputStreamWrapper : java.io.OutputStream
    {
        private readonly System.IO.Stream stream;

        public OutputStreamWrapper(System.IO.Stream stream) { this.stream = stream; }

        public override void write(int b)
        {
            try { stream.WriteByte((byte)b); }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override void write(byte[] b, int off, int len)
        {
            try { stream.Write(b, off, len); }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override void flush()
        {
            try { stream.Flush(); }
            catch (Exception e) { throw java.io.IOException.map(e); }
        }

        public override void close() => stream.Dispose();

        internal override System.IO.Stream asStream() => stream;
    }

    internal sealed class InputStreamAdapter : System.IO.Stream
    {
        private readonly java.io.InputStream @in;

        internal InputStreamAdapter(java.io.InputStream @in) { this.@in = @in; }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (count == 0) return 0;
            int r = @in.read(buffer, offset, count);
            return r < 0 ? 0 : r;
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing) @in.close();
            base.Dispose(disposing);
        }
    }

    internal sealed class OutputStreamAdapter : System.IO.Stream
    {
        private readonly java.io.OutputStream @out;

        internal OutputStreamAdapter(java.io.OutputStream @out) { this.@out = @out; }

        public override void Write(byte[] buffer, int offset, int count) => @out.write(buffer, offset, count);
        public override void Flush() => @out.flush();

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing) @out.close();
            base.Dispose(disposing);
        }
    }
}
