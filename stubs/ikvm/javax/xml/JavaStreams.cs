// Part of the stand-in for the Java class library: bridges between java.io streams and
// System.IO streams, used by the XML (javax.xml) and archive (org.apache.commons.compress)
// stand-ins.
using System;
using System.IO;
using System.Text;

namespace javax.xml
{
    internal static class JavaStreams
    {
        internal static Stream ToStream(java.io.InputStream aIn)
        {
            return new InputStreamAsStream(aIn);
        }

        internal static Stream ToStream(java.io.OutputStream aOut)
        {
            return new OutputStreamAsStream(aOut);
        }

        internal static TextReader ToTextReader(java.io.Reader aReader)
        {
            return new ReaderAsTextReader(aReader);
        }

        internal static TextWriter ToTextWriter(java.io.Writer aWriter)
        {
            return new WriterAsTextWriter(aWriter);
        }

        /// <summary>A java.io.InputStream reading a System.IO stream.</summary>
        internal static java.io.InputStream ToInputStream(Stream aStream)
        {
            return new StreamInputStream(aStream);
        }

        private sealed class InputStreamAsStream : Stream
        {
            private readonly java.io.InputStream pIn;

            internal InputStreamAsStream(java.io.InputStream aIn) { pIn = aIn; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (count == 0) return 0;
                int n = pIn.read(buffer, offset, count);
                return n < 0 ? 0 : n;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }

        private sealed class OutputStreamAsStream : Stream
        {
            private readonly java.io.OutputStream pOut;

            internal OutputStreamAsStream(java.io.OutputStream aOut) { pOut = aOut; }

            public override void Write(byte[] buffer, int offset, int count) { pOut.write(buffer, offset, count); }
            public override void Flush() { pOut.flush(); }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }

        private sealed class ReaderAsTextReader : TextReader
        {
            private readonly java.io.Reader pReader;
            private int pPeeked = -2;

            internal ReaderAsTextReader(java.io.Reader aReader) { pReader = aReader; }

            public override int Peek()
            {
                if (pPeeked == -2) pPeeked = pReader.read();
                return pPeeked;
            }

            public override int Read()
            {
                if (pPeeked != -2)
                {
                    int c = pPeeked;
                    pPeeked = -2;
                    return c;
                }
                return pReader.read();
            }

            public override int Read(char[] buffer, int index, int count)
            {
                if (count == 0) return 0;
                if (pPeeked != -2)
                {
                    int c = Read();
                    if (c < 0) return 0;
                    buffer[index] = (char)c;
                    return 1;
                }
                int n = pReader.read(buffer, index, count);
                return n < 0 ? 0 : n;
            }
        }

        private sealed class WriterAsTextWriter : TextWriter
        {
            private readonly java.io.Writer pWriter;

            internal WriterAsTextWriter(java.io.Writer aWriter) { pWriter = aWriter; }

            public override Encoding Encoding => Encoding.Unicode;
            public override void Write(char value) { pWriter.write((int)value); }
            public override void Write(char[] buffer, int index, int count) { pWriter.write(buffer, index, count); }
            public override void Write(string value) { if (value != null) pWriter.write(value); }
            public override void Flush() { pWriter.flush(); }
        }

        private sealed class StreamInputStream : java.io.InputStream
        {
            private readonly Stream pStream;

            internal StreamInputStream(Stream aStream) { pStream = aStream; }

            public override int read()
            {
                return pStream.ReadByte();
            }

            public override int read(byte[] b, int off, int len)
            {
                if (len == 0) return 0;
                int n = pStream.Read(b, off, len);
                return n == 0 ? -1 : n;
            }

            public override void close()
            {
                pStream.Dispose();
            }
        }
    }
}
