// Stand-in for org.apache.commons.compress.archivers.tar (Apache Commons Compress): a small
// reader of tar archives (ustar, GNU long names and PAX path/size headers).
using System;
using System.Text;

namespace org.apache.commons.compress.archivers.tar
{
    public class TarArchiveEntry : ArchiveEntry
    {
        private string pName;
        private long pSize;
        private readonly int pMode;
        private readonly long pModTime;
        private readonly byte pLinkFlag;
        private readonly string pLinkName;

        public TarArchiveEntry(string name)
        {
            // The name is kept as given, and the mode and modification time stay zero; Commons
            // Compress normalizes the name, sets a default file or directory mode and uses the
            // current time.
            this.pName = name;
            this.pLinkFlag = (byte)(name.EndsWith("/", StringComparison.Ordinal) ? '5' : '0');
        }

        internal TarArchiveEntry(string aName, long aSize, int aMode, long aModTime, byte aLinkFlag, string aLinkName)
        {
            this.pName = aName;
            this.pSize = aSize;
            this.pMode = aMode;
            this.pModTime = aModTime;
            this.pLinkFlag = aLinkFlag;
            this.pLinkName = aLinkName;
        }

        public virtual string getName() { return pName; }
        public virtual void setName(string name) { pName = name; }
        public virtual long getSize() { return pSize; }
        public virtual void setSize(long size) { pSize = size; }
        public virtual int getMode() { return pMode; }
        public virtual string getLinkName() { return pLinkName; }

        /// <summary>Seconds since 1970 as stored in the header, in milliseconds.</summary>
        public virtual long getModTimeMillis() { return pModTime * 1000; }

        public virtual bool isDirectory()
        {
            return pLinkFlag == '5' || pName.EndsWith("/", StringComparison.Ordinal);
        }

        public virtual bool isFile()
        {
            return (pLinkFlag == 0 || pLinkFlag == '0' || pLinkFlag == '7') && !pName.EndsWith("/", StringComparison.Ordinal);
        }

        public virtual bool isSymbolicLink()
        {
            return pLinkFlag == '2';
        }

        public override string ToString()
        {
            return pName;
        }
    }

    public class TarArchiveInputStream : ArchiveInputStream
    {
        private const int RECORD = 512;
        private readonly java.io.InputStream pIn;
        private long pRemaining;
        private long pPadding;
        private bool pEnd;
        private TarArchiveEntry pCurrent;

        public TarArchiveInputStream(java.io.InputStream inputStream)
        {
            this.pIn = inputStream;
        }

        private bool ReadFully(byte[] aBuffer, int aLength)
        {
            int done = 0;
            while (done < aLength)
            {
                int n = pIn.read(aBuffer, done, aLength - done);
                if (n < 0)
                {
                    if (done == 0) return false;
                    throw new java.io.EOFException("Truncated tar archive");
                }
                done += n;
            }
            count(done);
            return true;
        }

        private void Skip(long aCount)
        {
            byte[] buffer = new byte[8192];
            while (aCount > 0)
            {
                int n = pIn.read(buffer, 0, (int)Math.Min(buffer.Length, aCount));
                if (n < 0) throw new java.io.EOFException("Truncated tar archive");
                count(n);
                aCount -= n;
            }
        }

        private byte[] ReadData(long aSize)
        {
            byte[] data = new byte[aSize];
            if (aSize > 0 && !ReadFully(data, (int)aSize)) throw new java.io.EOFException("Truncated tar archive");
            Skip((RECORD - aSize % RECORD) % RECORD);
            return data;
        }

        private static string Text(byte[] aHeader, int aOffset, int aLength)
        {
            int end = aOffset;
            while (end < aOffset + aLength && aHeader[end] != 0) end++;
            return Encoding.UTF8.GetString(aHeader, aOffset, end - aOffset);
        }

        private static long Octal(byte[] aHeader, int aOffset, int aLength)
        {
            if ((aHeader[aOffset] & 0x80) != 0)
            {
                long big = aHeader[aOffset] & 0x7f;
                for (int i = 1; i < aLength; i++) big = (big << 8) | aHeader[aOffset + i];
                return big;
            }
            long value = 0;
            for (int i = aOffset; i < aOffset + aLength; i++)
            {
                byte b = aHeader[i];
                if (b == 0) break;
                if (b == ' ') { if (value == 0) continue; break; }
                if (b < '0' || b > '7') throw new java.io.IOException("Invalid tar header: bad octal number");
                value = value * 8 + (b - '0');
            }
            return value;
        }

        public virtual TarArchiveEntry getNextTarEntry()
        {
            if (pEnd) return null;
            Skip(pRemaining + pPadding);
            pRemaining = 0;
            pPadding = 0;
            string longName = null;
            long? paxSize = null;
            byte[] header = new byte[RECORD];
            while (true)
            {
                if (!ReadFully(header, RECORD) || Array.TrueForAll(header, b => b == 0))
                {
                    pEnd = true;
                    pCurrent = null;
                    return null;
                }
                long sum = 0;
                for (int i = 0; i < RECORD; i++) sum += i >= 148 && i < 156 ? ' ' : header[i];
                // Only the unsigned byte sum is checked here; Commons Compress also accepts the
                // signed sum that some writers store.
                if (sum != Octal(header, 148, 8)) throw new java.io.IOException("Invalid tar header: checksum mismatch");
                byte flag = header[156];
                long size = Octal(header, 124, 12);
                // Only the GNU long name ('L') is handled; a GNU long link name ('K'), which
                // Commons Compress reads into the next entry's link name, comes back here as an
                // entry of its own.
                if (flag == 'L')
                {
                    longName = Encoding.UTF8.GetString(ReadData(size)).TrimEnd('\0');
                    continue;
                }
                // Only the path and size keys of a PAX header are kept, and a global ('g') header
                // is read and discarded; Commons Compress applies more keys, such as linkpath and
                // mtime, and applies global headers to the entries that follow.
                if (flag == 'x' || flag == 'g')
                {
                    string pax = Encoding.UTF8.GetString(ReadData(size));
                    if (flag == 'x')
                    {
                        foreach (string record in pax.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            int space = record.IndexOf(' ');
                            int eq = record.IndexOf('=');
                            if (space < 0 || eq < space) continue;
                            string key = record.Substring(space + 1, eq - space - 1);
                            string value = record.Substring(eq + 1);
                            if (key == "path") longName = value;
                            else if (key == "size" && long.TryParse(value, out long s)) paxSize = s;
                        }
                    }
                    continue;
                }
                string name = Text(header, 0, 100);
                if (Text(header, 257, 5) == "ustar")
                {
                    string prefix = Text(header, 345, 155);
                    if (prefix.Length > 0) name = prefix + "/" + name;
                }
                if (longName != null) name = longName;
                if (paxSize.HasValue) size = paxSize.Value;
                bool noData = flag == '5' || flag == '1' || flag == '2';
                pCurrent = new TarArchiveEntry(name, size, (int)Octal(header, 100, 8), Octal(header, 136, 12), flag, Text(header, 157, 100));
                pRemaining = noData ? 0 : size;
                pPadding = noData ? 0 : (RECORD - size % RECORD) % RECORD;
                return pCurrent;
            }
        }

        public override ArchiveEntry getNextEntry()
        {
            return getNextTarEntry();
        }

        public override int read(byte[] buffer, int offset, int length)
        {
            if (pCurrent == null || pRemaining <= 0) return -1;
            if (length == 0) return 0;
            int n = pIn.read(buffer, offset, (int)Math.Min(length, pRemaining));
            if (n < 0) throw new java.io.EOFException("Truncated tar archive");
            count(n);
            pRemaining -= n;
            return n;
        }

        public override int available()
        {
            return (int)Math.Min(int.MaxValue, pRemaining);
        }

        public override void close()
        {
            pIn.close();
        }
    }
}
