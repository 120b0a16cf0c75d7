/*
 * Base class for chainable file filters. Each filter holds a flag saying whether files matching
 * its own test are accepted (includer) or rejected (excluder), plus an optional next filter. The
 * static factories build extension, sub-path, level, name and Svn filters, setting the flag true
 * in the getFilter forms and false in the getExcluder forms; the one-argument overloads pass no
 * next filter. In the subclasses shown here, a regular file reaches the next filter only after the
 * current one accepts it, so for files the chain behaves as a logical AND.
 */
namespace com.lornetro.util
{
    using IKVM.Attributes;
    using System;
    using System.Runtime.CompilerServices;
    using java.io;

    public class CXFileFilter : java.lang.Object
    {
        /// <summary>
        /// Delimiter that splits the semicolon-separated lists passed to the extension and name
        /// filters.
        /// </summary>
        internal const string SEPARATOR = ";";
        protected internal const bool INCLUDE = true;
        /// <summary>
        /// Next filter in the chain, or null when this filter is the last one.
        /// </summary>
        private FileFilter pSubFileFilter;
        /// <summary>
        /// True when matching files are accepted, false when they are rejected; read through
        /// include().
        /// </summary>
        private bool pInclude;

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(28)]
        public static FileFilter getFilterExtension(string aListExt, FileFilter aSubFileFilter) => 
            new CXFileFilterExtension(aListExt, aSubFileFilter, true);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x2f)]
        public static FileFilter getExcluderExtension(string aListExt, FileFilter aSubFileFilter) => 
            new CXFileFilterExtension(aListExt, aSubFileFilter, false);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x41)]
        public static FileFilter getExcluderSubPath(string aListSubPath, FileFilter aSubFileFilter) => 
            new CXFileFilterSubPath(aListSubPath, aSubFileFilter, false);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x54)]
        public static FileFilter getFilterSubPath(string aListSubPath, FileFilter aSubFileFilter) => 
            new CXFileFilterSubPath(aListSubPath, aSubFileFilter, true);

        /// <summary>
        /// Builds a filter that accepts paths whose absolute depth is below aMaxLevel, with the
        /// include flag set.
        /// </summary>
        [LineNumberTable(0x65), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getFilterSubLevel(int aMaxLevel, FileFilter aSubFileFilter) => 
            new CXFileFilterSubLevel(aMaxLevel, aSubFileFilter, true);

        [LineNumberTable(118), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getExcluderName(string aListRegExp, FileFilter aSubFileFilter) => 
            new CXFileFilterName(aListRegExp, aSubFileFilter, false);

        /// <summary>
        /// Excluder form, which passes false as the flag; getFilterSvn is the includer form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x85)]
        public static FileFilter getExcluderSvn(FileFilter aSubFileFilter) => 
            new CXFileFilterSvn(aSubFileFilter, false);

        [LineNumberTable(0x94), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getFilterSvn(FileFilter aSubFileFilter) => 
            new CXFileFilterSvn(aSubFileFilter, true);

        [LineNumberTable(0xa5), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getFilterName(string aListRegExp, FileFilter aSubFileFilter) => 
            new CXFileFilterName(aListRegExp, aSubFileFilter, true);

        [LineNumberTable(0xb9)]
        protected internal virtual bool include() => 
            this.pInclude;

        /// <summary>
        /// Each single-argument overload forwards with a null next filter, which yields an
        /// unchained filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x13)]
        public static FileFilter getFilterExtension(string aListExt) => 
            getFilterExtension(aListExt, null);

        [LineNumberTable(0x24), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getExcluderExtension(string aListExt) => 
            getExcluderExtension(aListExt, null);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x38)]
        public static FileFilter getExcluderSubPath(string aListSubPath) => 
            getExcluderSubPath(aListSubPath, null);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x4a)]
        public static FileFilter getFilterSubPath(string aListSubPath) => 
            getFilterSubPath(aListSubPath, null);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(0x5c)]
        public static FileFilter getFilterSubLevel(int aMaxLevel) => 
            getFilterSubLevel(aMaxLevel, null);

        [LineNumberTable(0x6c), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getExcluderName(string aListRegExp) => 
            getExcluderName(aListRegExp, null);

        [LineNumberTable(0x7d), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getExcluderSvn() => 
            getExcluderSvn(null);

        [LineNumberTable(140), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getFilterSvn() => 
            getFilterSvn(null);

        [LineNumberTable(0x9c), MethodImpl(MethodImplOptions.NoInlining)]
        public static FileFilter getFilterName(string aListRegExp) => 
            getFilterName(aListRegExp, null);

        [MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 98, 161, 67, 105, 104, 104 })]
        internal CXFileFilter(FileFilter aSubFileFilter, bool aInclude)
        {
            this.pSubFileFilter = aSubFileFilter;
            this.pInclude = aInclude;
        }

        /// <summary>
        /// Label that the subclasses insert into their toString output.
        /// </summary>
        [LineNumberTable(0xbd), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string includer() => 
            !this.include() ? "excluder" : "includer";

        [LineNumberTable(0xc1)]
        protected internal virtual bool hasSubFileFilter() => 
            this.pSubFileFilter != null;

        /// <summary>
        /// Used by the subclasses to chain their accept and toString results.
        /// </summary>
        [LineNumberTable(0xc5)]
        protected internal virtual FileFilter getSubFileFilter() => 
            this.pSubFileFilter;
    }
}
