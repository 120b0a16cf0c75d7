// Stands in for java.io.File of the Java class library, over System.IO: a normalized path
// name whose queries and changes answer as Java's do (booleans for success, 0 / null when
// the file is missing) rather than throwing.
using System;
using System.Runtime.Serialization;

namespace java.io
{
    [Serializable]
    public class File : java.lang.Object, Serializable.__Interface, ISerializable
    {
        public static readonly char separatorChar = System.IO.Path.DirectorySeparatorChar;
        public static readonly string separator = separatorChar.ToString();
        public static readonly char pathSeparatorChar = System.IO.Path.PathSeparator;
        public static readonly string pathSeparator = pathSeparatorChar.ToString();

        private static readonly bool windows = separatorChar == '\\';
        private static readonly Random tempRandom = new Random();

        private readonly string path;

        public File(string pathname)
        {
            if (pathname == null) throw new java.lang.NullPointerException();
            path = normalize(pathname);
        }

        public File(string parent, string child)
        {
            if (child == null) throw new java.lang.NullPointerException();
            path = parent == null ? normalize(child) : resolve(normalize(parent), normalize(child));
        }

        public File(File parent, string child)
        {
            if (child == null) throw new java.lang.NullPointerException();
            path = parent == null ? normalize(child) : resolve(parent.path, normalize(child));
        }

        protected File(SerializationInfo info, StreamingContext context)
        {
            path = normalize(info.GetString("path"));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("path", path);
        }

        public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        private static string normalize(string p)
        {
            if (windows) p = p.Replace('/', '\\');
            var sb = new System.Text.StringBuilder(p.Length);
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (c == separatorChar && sb.Length > 0 && sb[sb.Length - 1] == separatorChar && !(windows && i == 1)) continue;
                sb.Append(c);
            }
            string r = sb.ToString();
            while (r.Length > 1 && r[r.Length - 1] == separatorChar && !(windows && r.Length == 3 && r[1] == ':') && !(windows && r == "\\\\"))
                r = r.Substring(0, r.Length - 1);
            return r;
        }

        private static string resolve(string parent, string child)
        {
            if (parent.Length == 0) parent = separator;
            if (child.Length == 0) return parent;
            if (child[0] == separatorChar) child = child.Substring(1);
            if (parent[parent.Length - 1] == separatorChar) return parent + child;
            return parent + separatorChar + child;
        }

        public virtual string getName()
        {
            int i = path.LastIndexOf(separatorChar);
            if (windows && i < 0 && path.Length >= 2 && path[1] == ':') return path.Substring(2);
            return i < 0 ? path : path.Substring(i + 1);
        }

        public virtual string getParent()
        {
            int i = path.LastIndexOf(separatorChar);
            int prefix = windows && path.Length >= 2 && path[1] == ':' ? 2 : (path.StartsWith(separator) ? 1 : 0);
            if (windows && path.StartsWith("\\\\")) prefix = 2;
            if (i < prefix)
            {
                if (prefix > 0 && path.Length > prefix) return path.Substring(0, prefix);
                return null;
            }
            return path.Substring(0, i);
        }

        public virtual File getParentFile()
        {
            string p = getParent();
            return p == null ? null : new File(p);
        }

        public virtual string getPath() => path;

        public virtual bool isAbsolute()
        {
            if (windows) return (path.Length >= 3 && path[1] == ':' && path[2] == '\\') || path.StartsWith("\\\\");
            return path.StartsWith("/");
        }

        public virtual string getAbsolutePath()
        {
            if (isAbsolute()) return path;
            string cwd = Environment.CurrentDirectory;
            return path.Length == 0 ? cwd : resolve(normalize(cwd), path);
        }

        public virtual File getAbsoluteFile() => new File(getAbsolutePath());

        /// <summary>
        /// Path.GetFullPath only makes the path absolute and folds . and .. segments, so symbolic
        /// links stay in the result here. Java's getCanonicalPath also resolves symbolic links on
        /// Unix-like systems.
        /// </summary>
        public virtual string getCanonicalPath()
        {
            try { return normalize(System.IO.Path.GetFullPath(getAbsolutePath())); }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual java.net.URI toURI()
        {
            string p = getAbsolutePath().Replace(separatorChar, '/');
            if (!p.StartsWith("/")) p = "/" + p;
            if (isDirectory() && !p.EndsWith("/")) p += "/";
            return new java.net.URI(new Uri("file://" + p).AbsoluteUri);
        }

        /// <summary>
        /// In this stub an existing directory always reports as readable. Java's File.canRead asks
        /// the operating system for read access to directories as well as to files.
        /// </summary>
        public virtual bool canRead()
        {
            if (System.IO.Directory.Exists(path)) return true;
            if (!System.IO.File.Exists(path)) return false;
            try
            {
                using (new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete)) { }
                return true;
            }
            catch (Exception) { return false; }
        }

        public virtual bool canWrite()
        {
            try
            {
                if (System.IO.Directory.Exists(path)) return (new System.IO.DirectoryInfo(path).Attributes & System.IO.FileAttributes.ReadOnly) == 0;
                if (!System.IO.File.Exists(path)) return false;
                return (System.IO.File.GetAttributes(path) & System.IO.FileAttributes.ReadOnly) == 0;
            }
            catch (Exception) { return false; }
        }

        public virtual bool exists() => path.Length > 0 && (System.IO.File.Exists(path) || System.IO.Directory.Exists(path));

        public virtual bool isDirectory() => path.Length > 0 && System.IO.Directory.Exists(path);

        public virtual bool isFile() => path.Length > 0 && System.IO.File.Exists(path);

        public virtual long lastModified()
        {
            try
            {
                DateTime t;
                if (System.IO.File.Exists(path)) t = System.IO.File.GetLastWriteTimeUtc(path);
                else if (System.IO.Directory.Exists(path)) t = System.IO.Directory.GetLastWriteTimeUtc(path);
                else return 0L;
                return (long)(t - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            }
            catch (Exception) { return 0L; }
        }

        public virtual long length()
        {
            try { return System.IO.File.Exists(path) ? new System.IO.FileInfo(path).Length : 0L; }
            catch (Exception) { return 0L; }
        }

        public virtual bool createNewFile()
        {
            try
            {
                using (new System.IO.FileStream(path, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write)) { }
                return true;
            }
            catch (System.IO.IOException) when (exists()) { return false; }
            catch (Exception e) { throw IOException.map(e); }
        }

        public virtual bool delete()
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                    return true;
                }
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Delete(path, false);
                    return true;
                }
                return false;
            }
            catch (Exception) { return false; }
        }

        public virtual string[] list()
        {
            if (!isDirectory()) return null;
            try
            {
                string[] entries = System.IO.Directory.GetFileSystemEntries(path);
                for (int i = 0; i < entries.Length; i++) entries[i] = System.IO.Path.GetFileName(entries[i]);
                return entries;
            }
            catch (Exception) { return null; }
        }

        public virtual string[] list(FilenameFilter filter)
        {
            string[] names = list();
            if (names == null || filter == null) return names;
            var r = new System.Collections.Generic.List<string>();
            foreach (string n in names) if (filter.accept(this, n)) r.Add(n);
            return r.ToArray();
        }

        public virtual File[] listFiles()
        {
            string[] names = list();
            if (names == null) return null;
            File[] files = new File[names.Length];
            for (int i = 0; i < names.Length; i++) files[i] = new File(this, names[i]);
            return files;
        }

        public virtual File[] listFiles(FilenameFilter filter)
        {
            string[] names = list();
            if (names == null) return null;
            var r = new System.Collections.Generic.List<File>();
            foreach (string n in names) if (filter == null || filter.accept(this, n)) r.Add(new File(this, n));
            return r.ToArray();
        }

        public virtual File[] listFiles(FileFilter filter)
        {
            string[] names = list();
            if (names == null) return null;
            var r = new System.Collections.Generic.List<File>();
            foreach (string n in names)
            {
                File f = new File(this, n);
                if (filter == null || filter.accept(f)) r.Add(f);
            }
            return r.ToArray();
        }

        public virtual bool mkdir()
        {
            try
            {
                if (exists()) return false;
                string parent = getParent();
                if (parent != null && !System.IO.Directory.Exists(new File(parent).getAbsolutePath())) return false;
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception) { return false; }
        }

        public virtual bool mkdirs()
        {
            try
            {
                if (exists()) return false;
                System.IO.Directory.CreateDirectory(getAbsolutePath());
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// When the target file already exists on a non-Windows system, this stub deletes it and
        /// then moves, in two separate steps. Java's renameTo there makes one rename call that
        /// replaces the target. If the move fails after the delete, the old target is already gone.
        /// </summary>
        public virtual bool renameTo(File dest)
        {
            if (dest == null) throw new java.lang.NullPointerException();
            try
            {
                if (System.IO.File.Exists(path))
                {
                    if (System.IO.File.Exists(dest.path))
                    {
                        if (windows) return false;
                        System.IO.File.Delete(dest.path);
                    }
                    System.IO.File.Move(path, dest.path);
                    return true;
                }
                if (System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.Move(path, dest.path);
                    return true;
                }
                return false;
            }
            catch (Exception) { return false; }
        }

        public virtual bool setLastModified(long time)
        {
            if (time < 0) throw new java.lang.IllegalArgumentException("Negative time");
            try
            {
                DateTime t = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(time);
                if (System.IO.File.Exists(path)) System.IO.File.SetLastWriteTimeUtc(path, t);
                else if (System.IO.Directory.Exists(path)) System.IO.Directory.SetLastWriteTimeUtc(path, t);
                else return false;
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// The drive comes from the path root, which on Unix-like systems is always /, so a file on
        /// another mounted file system reports the root file system's free space. Java's
        /// getFreeSpace reports the partition that the path itself names.
        /// </summary>
        public virtual long getFreeSpace()
        {
            try { return new System.IO.DriveInfo(System.IO.Path.GetPathRoot(getAbsolutePath())).TotalFreeSpace; }
            catch (Exception) { return 0L; }
        }

        public static File createTempFile(string prefix, string suffix, File directory)
        {
            if (prefix == null) throw new java.lang.NullPointerException();
            if (prefix.Length < 3) throw new java.lang.IllegalArgumentException("Prefix string too short");
            if (suffix == null) suffix = ".tmp";
            string dir = directory != null ? directory.getPath() : System.IO.Path.GetTempPath();
            for (;;)
            {
                long n;
                lock (tempRandom) n = (long)(tempRandom.NextDouble() * long.MaxValue);
                File f = new File(dir, prefix + n + suffix);
                if (f.exists()) continue;
                try
                {
                    using (new System.IO.FileStream(f.path, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write)) { }
                    return f;
                }
                catch (System.IO.IOException) when (f.exists()) { }
                catch (Exception e) { throw IOException.map(e); }
            }
        }

        public static File createTempFile(string prefix, string suffix) => createTempFile(prefix, suffix, null);

        public virtual int compareTo(File pathname) =>
            windows ? string.Compare(path, pathname.path, StringComparison.OrdinalIgnoreCase) : string.CompareOrdinal(path, pathname.path);

        public override bool equals(object obj) => obj is File f && compareTo(f) == 0;

        /// <summary>
        /// The hash uses .NET's string hash, not Java's String.hashCode, so the values differ from
        /// Java's and on .NET Core may change from one run to the next.
        /// </summary>
        public override int hashCode() => windows ? path.ToLowerInvariant().GetHashCode() ^ 1234321 : path.GetHashCode() ^ 1234321;

        public override string toString() => path;
    }
}
