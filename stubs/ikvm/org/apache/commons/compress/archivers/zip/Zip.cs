// Stand-in for org.apache.commons.compress.archivers.zip (Apache Commons Compress): zip reading
// over System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace org.apache.commons.compress.archivers.zip
{
    public class ZipArchiveEntry : ArchiveEntry
    {
        private readonly string pName;
        private readonly long pSize;
        private readonly long pCompressedSize;
        private readonly long pTime;
        internal readonly System.IO.Compression.ZipArchiveEntry pEntry;

        public ZipArchiveEntry(string name)
        {
            this.pName = name;
            this.pSize = -1;
            this.pCompressedSize = -1;
            this.pTime = -1;
        }

        internal ZipArchiveEntry(System.IO.Compression.ZipArchiveEntry aEntry)
        {
            this.pEntry = aEntry;
            this.pName = aEntry.FullName;
            this.pSize = aEntry.Length;
            this.pCompressedSize = aEntry.CompressedLength;
            this.pTime = aEntry.LastWriteTime.ToUnixTimeMilliseconds();
        }

        public virtual string getName() { return pName; }
        public virtual long getSize() { return pSize; }
        public virtual long getCompressedSize() { return pCompressedSize; }
        public virtual long getTime() { return pTime; }
        public virtual bool isDirectory() { return pName.EndsWith("/", StringComparison.Ordinal); }

        public override string ToString()
        {
            return pName;
        }
    }

    /// <summary>
    /// Reads the entries of a zip one after the other. The stream is read to its end when the
    /// first entry is asked for, and the entries then come in the order of the zip's directory.
    /// </summary>
    public class ZipArchiveInputStream : ArchiveInputStream
    {
        private readonly java.io.InputStream pIn;
        private ZipArchive pArchive;
        private int pIndex;
        private Stream pCurrent;

        public ZipArchiveInputStream(java.io.InputStream inputStream)
        {
            this.pIn = inputStream;
        }

        public virtual ZipArchiveEntry getNextZipEntry()
        {
            try
            {
                if (pArchive == null)
                {
                    var buffer = new MemoryStream();
                    // Commons Compress reads local headers as they arrive, so it can return the
                    // first entries of a stream before the stream ends; this stub returns nothing
                    // until the whole input is copied and the central directory is parsed.
                    javax.xml.JavaStreams.ToStream(pIn).CopyTo(buffer);
                    buffer.Position = 0;
                    pArchive = new ZipArchive(buffer, ZipArchiveMode.Read);
                }
                pCurrent?.Dispose();
                pCurrent = null;
                if (pIndex >= pArchive.Entries.Count) return null;
                System.IO.Compression.ZipArchiveEntry entry = pArchive.Entries[pIndex++];
                pCurrent = entry.Open();
                return new ZipArchiveEntry(entry);
            }
            catch (InvalidDataException e)
            {
                throw new java.util.zip.ZipException(e.Message);
            }
        }

        public override ArchiveEntry getNextEntry()
        {
            return getNextZipEntry();
        }

        public override int read(byte[] buffer, int offset, int length)
        {
            if (pCurrent == null) return -1;
            if (length == 0) return 0;
            try
            {
                int n = pCurrent.Read(buffer, offset, length);
                count(n);
                return n == 0 ? -1 : n;
            }
            catch (InvalidDataException e)
            {
                throw new java.util.zip.ZipException(e.Message);
            }
        }

        public override void close()
        {
            pCurrent?.Dispose();
            pArchive?.Dispose();
            pIn.close();
        }
    }

    public class ZipFile : java.io.Closeable
    {
        private readonly ZipArchive pArchive;

        public ZipFile(java.io.File f) : this(f.getPath())
        {
        }

        public ZipFile(string name)
        {
            try
            {
                pArchive = System.IO.Compression.ZipFile.OpenRead(name);
            }
            catch (InvalidDataException e)
            {
                throw new java.util.zip.ZipException(e.Message);
            }
            catch (FileNotFoundException e)
            {
                throw new java.io.FileNotFoundException(e.Message);
            }
            catch (IOException e)
            {
                throw new java.io.IOException(e.Message);
            }
        }

        public virtual ZipArchiveEntry getEntry(string name)
        {
            System.IO.Compression.ZipArchiveEntry entry = pArchive.GetEntry(name);
            return entry == null ? null : new ZipArchiveEntry(entry);
        }

        public virtual java.util.Enumeration getEntries()
        {
            var list = new java.util.ArrayList();
            foreach (System.IO.Compression.ZipArchiveEntry entry in pArchive.Entries)
            {
                list.add(new ZipArchiveEntry(entry));
            }
            return java.util.Collections.enumeration(list);
        }

        public virtual java.io.InputStream getInputStream(ZipArchiveEntry ze)
        {
            // An entry that did not come from this archive is looked up here by name, where
            // Commons Compress returns null for an entry it did not create.
            System.IO.Compression.ZipArchiveEntry entry = ze?.pEntry?.Archive == pArchive ? ze.pEntry : (ze == null ? null : pArchive.GetEntry(ze.getName()));
            return entry == null ? null : javax.xml.JavaStreams.ToInputStream(entry.Open());
        }

        public virtual void close()
        {
            pArchive.Dispose();
        }
    }
}
