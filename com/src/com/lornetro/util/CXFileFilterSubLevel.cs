/*
 * Accepts a file or directory only when its absolute path contains fewer separators than a maximum
 * level, and then defers to an optional next filter.
 */
namespace com.lornetro.util
{
    using IKVM.Attributes;
    using System;
    using System.Runtime.CompilerServices;
    using java.io;

    [Implements(new string[] { "java.io.FileFilter" })]
    public partial class CXFileFilterSubLevel : CXFileFilter, FileFilter
    {
        // Exclusive upper bound on the number of separators in an absolute path.
        private int pMaxSubLevel;

        public CXFileFilterSubLevel(int aMaxSubLevel, FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
        {
            this.pMaxSubLevel = aMaxSubLevel;
        }

        [LineNumberTable(0x1f)]
        protected internal virtual int getMaxSubLevel() => 
            this.pMaxSubLevel;

        [LineNumberTable(new byte[] { 159, 139, 66, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileFilterSubLevel(int aMaxSubLevel) : this(aMaxSubLevel, null, true)
        {
        }

        [LineNumberTable(new byte[] { 159, 137, 130, 104, 109, 111, 108, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool accept(File aFile)
        {
            string absolutePath = aFile.getAbsolutePath();
            // Depth counts every separator in the absolute path, not only those below a scan root.
            // Example: with /, /home/u/a.txt has 3 separators, so it is accepted with a maximum of
            // 4 and rejected with a maximum of 3.
            int level = CXStringUtils.countChar(absolutePath, File.separatorChar);
            bool accepted = level < this.pMaxSubLevel;
            // The next filter is consulted only after the depth test passes.
            if (accepted && this.hasSubFileFilter())
            {
                accepted = this.getSubFileFilter().accept(aFile);
            }
            return accepted;
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 132, 98, 103, 127, 16, 105, 125 })]
        public override string toString()
        {
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            // Prints the label and the maximum level, followed by the chained filter after a
            // semicolon.
            builder.append(java.lang.String.format("FilterSubLevel(%s)=[%d]", new object[] { this.includer(), java.lang.Integer.valueOf(this.getMaxSubLevel()) }));
            if (this.hasSubFileFilter())
            {
                builder.append(";").append(this.getSubFileFilter());
            }
            return builder.toString();
        }
    }
}
