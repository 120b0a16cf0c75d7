/*
 * Filters archive entries by depth: only the part of the path after the archive's composite
 * separator is counted, and an optional inner filter runs only for entries that pass the depth
 * test.
 */
using com.lornetro.util;
using IKVM.Attributes;
using java.io;

namespace com.lornetro.util.archive
{
    [Implements(new string[] { "java.io.FileFilter" })]
    public class CXFileArchFilterSubLevel : CXFileFilterSubLevel, FileFilter
    {
        public CXFileArchFilterSubLevel(int aMaxSubLevel)
          : this(aMaxSubLevel, (FileFilter)null)
        {
        }

        public CXFileArchFilterSubLevel(int aMaxSubLevel, FileFilter subFileFilter)
          : base(aMaxSubLevel, subFileFilter,
                 true)
        {
        }

        public override bool accept(java.io.File aFile)
        {
            string path = aFile.getAbsolutePath();
            int sepPos = path.IndexOf(CXFileArchNode.ARCHPATH_SEP);
            if (sepPos > -1)
            {
                // Skips the ARCHPATH_SEP character and the separator that java.io.File inserts
                // after it, leaving only the entry path.
                path = path.Substring(sepPos + 2);
            }
            int level = CXStringUtils.countChar(path, java.io.File.separatorChar);
            // With a limit of 1, "a.txt" has depth 0 and passes, and "dir/b.txt" has depth 1
            // without a trailing separator and is rejected.
            int accepted = (level < this.getMaxSubLevel() || (level == this.getMaxSubLevel() && path[path.Length - 1] == java.io.File.separatorChar)) ? 1 : 0;
            if (accepted != 0
                && this.hasSubFileFilter())
            {
                // The inner filter gets the original file, not the trimmed path.
                accepted = this.getSubFileFilter().accept(aFile) ? 1 : 0;
            }
            return accepted != 0;
        }
    }
}
