/*
 * Accepts or rejects files by extension, checked against a semicolon-separated list held in a
 * CExtensions, and then defers to an optional next filter. The include flag decides whether a
 * listed extension means accept or reject.
 */
namespace com.lornetro.util
{
    using IKVM.Attributes;
    using System;
    using System.Runtime.CompilerServices;
    using java.io;

    [Implements(new string[] { "java.io.FileFilter" })]
    public partial class CXFileFilterExtension : CXFileFilter, FileFilter
    {
        // Extension set parsed from aListExt by splitting on SEPARATOR.
        private CExtensions pListExt;

        public CXFileFilterExtension(string aListExt, FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
        {
            this.pListExt = new CExtensions(aListExt, SEPARATOR);
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 100, 98, 108 })]
        public CXFileFilterExtension(string aListExt) : this(aListExt, null, true)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0xd9)]
        private bool nameWithMultipleExtension(string aFileName) => 
            CXStringUtils.countChar(aFileName, '.') > 1;

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 103, 66, 103, 127, 21, 105, 125 })]
        public override string toString()
        {
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            // Prints the flag label and the extension list, then the chained filter's own toString
            // after a semicolon, so the whole chain appears in one string.
            builder.append(java.lang.String.format("FilterExtension(%s)=[%s]", new object[] { this.includer(), CXListUtils.collectionToString(this.pListExt, ";") }));
            if (this.hasSubFileFilter())
            {
                builder.append(";").append(this.getSubFileFilter());
            }
            return builder.toString();
        }

        [LineNumberTable(new byte[] { 0x9f, 0x5f, 130, 110, 0x69, 0x85, 0x88, 0x79, 0xca, 0x7e, 0x68, 0x88, 0x6c, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool accept(File pathname)
        {
            // Default for a file whose extension is not listed: an includer rejects it and an
            // excluder accepts it. For an excluder, a listed extension therefore ends false and
            // any other file stays true.
            bool accepted = !this.include();
            if (pathname.isDirectory())
            {
                // Directories pass regardless of the list, but still go through the next filter
                // below.
                accepted = true;
            }
            else
            {
                string name = pathname.getName();
                if (this.pListExt.contains(CXStringUtils.strRightBack(name, ".")))
                {
                    accepted = this.include();
                }
                else if ((this.nameWithMultipleExtension(name) && this.pListExt.hasMultipleExtension()) && this.pListExt.match(name))
                {
                    accepted = this.include();
                }
            }
            // The next filter is consulted only after acceptance, so a rejection here is final.
            if (accepted && this.hasSubFileFilter())
            {
                accepted = this.getSubFileFilter().accept(pathname);
            }
            return accepted;
        }
    }
}
