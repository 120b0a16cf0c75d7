using com.lornetro.util;
using IKVM.Attributes;
using java.io;

namespace com.lornetro.util.archive
{
    /// <summary>
    /// Accepts entries by their depth below the archive root, counting path separators in the part
    /// of the path after the composite-path separator.
    /// </summary>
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
            string text = aFile.getAbsolutePath();
            int num = text.IndexOf(CXFileArchNode.ARCHPATH_SEP);
            if (num > -1)
            {
                text = text.Substring(num + 2);
            }
            int num2 = CXStringUtils.countChar(text, java.io.File.separatorChar);
            // With a maximum of 1, the entries "x" and "d/" are accepted (separator counts 0 and
            // 1, the second ending in a separator), while "d/x" is rejected.
            int num3 = (num2 < this.getMaxSubLevel() || (num2 == this.getMaxSubLevel() && text[text.Length - 1] == java.io.File.separatorChar)) ? 1 : 0;
            if (num3 != 0
                && this.hasSubFileFilter())
            {
                // The sub-filter runs only on entries that already pass the depth test, so it can
                // narrow the result but never widen it.
                num3 = this.getSubFileFilter().accept(aFile) ? 1 : 0;
            }
            return num3 != 0;
        }
    }
}
