/*
 * Runs the local side of an FTP session: it keeps a working directory and performs directory
 * changes, listings, directory creation and removal, file deletion and renames against it. Results
 * and errors are reported as text through the owning FTPProtocol's sendMessage rather than
 * returned or thrown. The directory is read from the user.dir system property on the first
 * getCurrentDir call and afterwards changed only by changeDir. The other operations join their
 * name arguments to it with the platform separator. fileList builds a vector of FileInfo entries
 * and caches it for getLocalFileList.
 */
using java.io;
using java.lang;

namespace com.lornetro.trace.ftp.protocol
{
    public class Local : Object
    {
        /// <summary>
        /// Returns the vector cached by the last fileList call, or null if fileList has not run
        /// yet.
        /// </summary>
        public virtual java.util.Vector getLocalFileList()
        {
            return localFileList;
        }

        /// <summary>
        /// Initialises lazily, so the first call fixes the starting directory to the process's
        /// user.dir. Later calls return whatever changeDir last stored.
        /// </summary>
        public virtual string getCurrentDir()
        {
            if (localCurrentDir == null)
            {
                string s = java.lang.System.getProperty("user.dir");
                localCurrentDir = s;
                return s;
            }
            else
            {
                return localCurrentDir;
            }
        }

        /// <summary>
        /// Resolves newDirString against the current directory and updates localCurrentDir only
        /// when the target resolves to an existing directory. Otherwise it reports the problem and
        /// leaves the directory unchanged.
        /// </summary>
        public virtual void changeDir(string newDirString)
        {
            // "." changes nothing and only echoes the command.
            if (newDirString.Equals("."))
            {
                printText((new StringBuilder()).append("lcd ").append(newDirString).append("\n").toString());
                return;
            }
            // ".." moves up one level. At a filesystem root getParent returns null, so the
            // directory stays as it is and only a message is sent.
            if (newDirString.Equals(".."))
            {
                string currentPath = getCurrentDir();
                File file = new File(currentPath);
                string parentDir = file.getParent();
                if (parentDir != null)
                {
                    localCurrentDir = parentDir;
                    printText((new StringBuilder()).append("lcd ").append(newDirString).append("\n").toString());
                }
                else
                {
                    printText((new StringBuilder()).append("lcd ").append(newDirString).append("\n").toString());
                    printText("The parent directory doesn't exist \n");
                }
                return;
            }
            string currentDir = getCurrentDir();
            File currentDirFile = new File(currentDir);
            File newDirFile = new File(newDirString);
            // Drops one trailing backslash so the joins below do not produce a doubled separator,
            // e.g. "C:\" becomes "C:" and "sub" gives "C:\sub". Only the joined string uses the
            // trimmed value; currentDirFile keeps the original.
            if (currentDir.EndsWith("\\", System.StringComparison.Ordinal))
            {
                int i = currentDir.Length;
                currentDir = currentDir.Substring(0, i - 1);
            }
            // An absolute path is stored as typed. If it is not an existing directory, control
            // falls through to the "not found" message at the end.
            if (newDirFile.isAbsolute())
            {
                if (newDirFile.isDirectory())
                {
                    localCurrentDir = newDirString;
                    printText((new StringBuilder()).append("lcd ").append(newDirString).append("\n").toString());
                    return;
                }
            }
            else if (newDirFile.equals(".."))
            {
                string parentDir = currentDirFile.getParent();
                if (parentDir != null)
                {
                    localCurrentDir = parentDir;
                    printText("lcd ..");
                }
                else
                {
                    printText("no parent dir\n");
                }
                return;
            }
            else if ((new File((new StringBuilder()).append(currentDir).append(File.separatorChar).append(newDirString).toString())).isDirectory())
            {
                string joinedDir = (new StringBuilder()).append(currentDir).append(File.separatorChar).append(newDirString).toString();
                if (joinedDir != null)
                {
                    localCurrentDir = joinedDir;
                    printText((new StringBuilder()).append("lcd   ").append(newDirString).append("\n").toString());
                    return;
                }
            }
            // Reached for an absolute path that is not a directory and for a relative name that
            // does not resolve to a directory.
            printText((new StringBuilder()).append("Directory ").append(newDirString).append(" not found\n").toString());
        }

        /// <summary>
        /// Lists the names in the current directory, wraps each in a FileInfo described with the
        /// directory path, and replaces the cached list.
        /// </summary>
        public virtual java.util.Vector fileList()
        {
            java.util.Vector vector = null;
            printText("local file list\n");
            string s = getCurrentDir();
            int i = s.Length;
            // A directory ending in the separator gets "." appended, e.g. "C:\" becomes "C:\."
            // before listing. The same adjusted string is passed to each FileInfo.
            if (s[i - 1] == File.separatorChar)
            {
                s = (new StringBuilder()).append(s).append(".").toString();
            }
            File file = new File(s);
            string[] names = file.list();
            vector = new java.util.Vector();
            // File.list returns null when the path is not a readable directory. In that case an
            // empty vector is cached and returned.
            if (names != null)
            {
                for (int j = 0; j < names.Length; j++)
                {
                    FileInfo fileinfo = new FileInfo();
                    fileinfo.setLocalDescription(names[j], s);
                    vector.addElement(fileinfo);
                }
            }

            localFileList = vector;
            return vector;
        }

        /// <summary>
        /// Deletes fileName relative to the current directory. Both branches call delete, so a
        /// directory name is removed too. For a directory the failure message mentions that it may
        /// not be empty.
        /// </summary>
        public virtual void deleteFile(string fileName)
        {
            string s = getCurrentDir();
            File file = new File((new StringBuilder()).append(s).append(File.separatorChar).append(fileName).toString());
            printText((new StringBuilder()).append("del  ").append(fileName).toString());
            printText("\n");
            if (file.exists())
            {
                if (file.isFile())
                {
                    if (file.delete())
                    {
                        printText((new StringBuilder()).append("deleted file  ").append(fileName).toString());
                        printText("\n");
                    }
                    else
                    {
                        printText((new StringBuilder()).append("could not delete file  ").append(fileName).toString());
                    }
                }
                else
                {
                    if (file.delete())
                    {
                        printText((new StringBuilder()).append("deleted file  ").append(fileName).toString());
                        printText("\n");
                    }
                    else
                    {
                        printText((new StringBuilder()).append("could not delete file ").append(fileName).append("may not be empty \n").toString());
                    }
                }
            }
            else
            {
                printText((new StringBuilder()).append("file  ").append(fileName).append("  doesn't exists").toString());
            }
        }

        /// <summary>
        /// Unlike getCurrentDir, this returns the raw field, which is null until getCurrentDir or
        /// changeDir has set it.
        /// </summary>
        public virtual string getLocalCurrentDir()
        {
            return localCurrentDir;
        }

        /// <summary>
        /// The starting directory is left null so that getCurrentDir reads user.dir on first use.
        /// </summary>
        protected internal Local(FTPProtocol parent)
        {
            localCurrentDir = null;
            this.parent = parent;
        }

        /// <summary>
        /// mkdirs also creates any missing intermediate directories, so "a/b" works even when "a"
        /// does not exist. An existing entry of any kind is reported as "already exists" and left
        /// alone.
        /// </summary>
        public virtual void makeDir(string dirName)
        {
            string s = getCurrentDir();
            printText((new StringBuilder()).append("mkdir ").append(dirName).append("\n").toString());
            File file = new File((new StringBuilder()).append(s).append(File.separatorChar).append(dirName).toString());
            if (!file.exists())
            {
                if (file.mkdirs())
                {
                    printText((new StringBuilder()).append("Created directory ").append(dirName).append("\n").toString());
                }
                else
                {
                    printText((new StringBuilder()).append("Could not create directory ").append(dirName).append("\n").toString());
                }
            }
            else
            {
                printText((new StringBuilder()).append(dirName).append(" already exists\n").toString());
            }
        }

        /// <summary>
        /// Only directories are deleted here. An existing plain file with this name is left
        /// untouched, and nothing beyond the echoed command is printed.
        /// </summary>
        public virtual void deleteDir(string dirName)
        {
            string s = getCurrentDir();
            File file = new File((new StringBuilder()).append(s).append(File.separatorChar).append(dirName).toString());
            printText((new StringBuilder()).append("del  ").append(dirName).append("\n").toString());
            if (file.exists())
            {
                if (file.isDirectory())
                {
                    if (file.delete())
                    {
                        printText((new StringBuilder()).append("deleted file  ").append(dirName).toString());
                    }
                    else
                    {
                        printText((new StringBuilder()).append("could not delete file ").append(dirName).append("may not be empty \n").toString());
                    }
                }
            }
            else
            {
                printText((new StringBuilder()).append("file  ").append(dirName).append("  doesn't exists \n").toString());
            }
        }

        /// <summary>
        /// Both names are joined to the current directory, so the rename stays inside it. An
        /// absolute newName is rejected before any file is touched.
        /// </summary>
        public virtual void rename(string oldName, string newName)
        {
            string s = getCurrentDir();
            printText((new StringBuilder()).append("rename ").append(oldName).append("  ").append(newName).append("\n").toString());
            if ((new File(newName)).isAbsolute())
            {
                printText((new StringBuilder()).append("ERROR: You tried replacing relative path ").append(oldName).append(" with absolute path ").append(newName).append("\n").toString());
            }
            else
            {
                File oldFile = new File((new StringBuilder()).append(s).append(File.separatorChar).append(oldName).toString());
                File newFile = new File((new StringBuilder()).append(s).append(File.separatorChar).append(newName).toString());
                if (oldFile.exists())
                {
                    // renameTo reports failure through its return value, which selects the message
                    // sent.
                    if (oldFile.renameTo(newFile))
                    {
                        printText((new StringBuilder()).append("renamed  ").append(oldName).append(" to ").append(newName).append("\n").toString());
                    }
                    else
                    {
                        printText((new StringBuilder()).append("could not rename  ").append(oldName).append(" to ").append(newName).append("\n").toString());
                    }
                }
                else
                {
                    printText((new StringBuilder()).append(oldName).append(" not found\n").toString());
                }
            }
        }

        /// <summary>
        /// Every message from this class goes through here to the owning protocol object, which
        /// must be non-null.
        /// </summary>
        protected internal virtual void printText(string text)
        {
            parent.sendMessage(text);
        }

        private FTPProtocol parent;

        /// <summary>
        /// Null until first read through getCurrentDir. After that it holds the path string exactly
        /// as built or typed, which may or may not end in a separator.
        /// </summary>
        private string localCurrentDir;

        /// <summary>
        /// Written only by fileList.
        /// </summary>
        private java.util.Vector localFileList;
    }
}
