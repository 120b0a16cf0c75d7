/*
 * Accepts or rejects files by matching their name without extension against a set of regular
 * expressions taken from a semicolon-separated list, and then defers to an optional next filter.
 * Directories are accepted straight away.
 */
namespace com.lornetro.util
{
    using IKVM.Attributes;
    using System;
    using System.Runtime.CompilerServices;
    using java.io;

    [Implements(new string[] { "java.io.FileFilter" })]
    public partial class CXFileFilterName : CXFileFilter, FileFilter
    {
        [Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
        private java.util.HashSet pListRegExp;

        public CXFileFilterName(string aListRegExp, FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
        {
            this.pListRegExp = new java.util.HashSet();
            CXListUtils.loadStrCollection(this.pListRegExp, aListRegExp, SEPARATOR);
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 137, 66, 120, 103, 127, 11, 105, 125 })]
        public override string toString()
        {
            // Copies the set into an array for printing; the order follows the set's iteration
            // order.
            string[] strArray = (string[]) ((object[]) this.pListRegExp.toArray(new string[0]));
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            builder.append(java.lang.String.format("FilterName(%s)=[%s]", new object[] { this.includer(), CStringFacilities.stringTableToString(strArray) }));
            if (this.hasSubFileFilter())
            {
                builder.append(";").append(this.getSubFileFilter());
            }
            return builder.toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 135, 98, 108 })]
        public CXFileFilterName(string aListRegExp) : this(aListRegExp, null, true)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 132, 66, 105, 131, 110, 141, 141, 105, 173, 106, 104, 163, 108, 142 })]
        public virtual bool accept(File pathname)
        {
            if (pathname.isDirectory())
            {
                // Returns before the next filter is reached, so the next filter never sees
                // directories.
                return true;
            }
            bool accepted = !this.include();
            // Patterns are tested against the name after CXFile removes its extension.
            string nameWithoutExtension = new CXFile(pathname).getNameWithoutExtension();
            java.util.Iterator it = this.pListRegExp.iterator();
            while (it.hasNext())
            {
                string regex = (string) it.next();
                // Pattern.matches requires the whole name to match, not just a part of it. The
                // first match decides the result, and since every match sets the same value, the
                // set's order does not affect the outcome.
                if (java.util.regex.Pattern.matches(regex, nameWithoutExtension))
                {
                    accepted = this.include();
                    break;
                }
            }
            // The next filter is asked only when this one accepts.
            if (accepted && this.hasSubFileFilter())
            {
                accepted = this.getSubFileFilter().accept(pathname);
            }
            return accepted;
        }
    }
}
