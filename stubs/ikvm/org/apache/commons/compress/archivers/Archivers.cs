// Stand-in for org.apache.commons.compress.archivers (Apache Commons Compress): the entry and
// input stream bases of the zip and tar readers.
namespace org.apache.commons.compress.archivers
{
    public interface ArchiveEntry
    {
        string getName();
        long getSize();
        bool isDirectory();
    }

    public abstract class ArchiveInputStream : java.io.InputStream
    {
        private long pBytesRead;

        public abstract ArchiveEntry getNextEntry();

        public virtual bool canReadEntryData(ArchiveEntry archiveEntry)
        {
            return true;
        }

        public virtual long getBytesRead()
        {
            return pBytesRead;
        }

        protected virtual void count(long read)
        {
            if (read != -1) pBytesRead += read;
        }

        public override int read()
        {
            byte[] single = new byte[1];
            int n = read(single, 0, 1);
            return n <= 0 ? -1 : single[0];
        }
    }
}
