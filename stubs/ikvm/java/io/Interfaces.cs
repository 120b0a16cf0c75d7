// Stands in for the java.io interfaces of the Java class library as IKVM exposes them
// (Serializable is an IKVM "ghost" interface: callers name java.io.Serializable.__Interface).
namespace java.io
{
    public interface Closeable : java.lang.AutoCloseable
    {
        void close();
    }

    public interface Flushable
    {
        void flush();
    }

    public interface FileFilter
    {
        bool accept(File pathname);
    }

    public interface FilenameFilter
    {
        bool accept(File dir, string name);
    }

    public struct Serializable
    {
        public interface __Interface
        {
        }
    }
}
