/*
 * Reads a gzip-compressed tar archive that is nested inside another archive. The static
 * initializer sets the kind to TGZ after the tar class is set up, and getArchKind reports it.
 * getTarInputStream wraps the parent entry's stream in a gunzip stream before tar parsing. The
 * inherited tar lookups call getTarInputStream, so each read opens and decompresses the parent
 * entry afresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using org.apache.commons.compress.archivers.tar;
using org.apache.commons.compress.archivers.zip;

namespace com.lornetro.util.archive
{
    /// <summary>
    /// Gzipped tar node; same entry lookup as tar, with gunzipping added in front.
    /// </summary>
    [Implements(new string[] {
            "com.lornetro.util.archive.IXArchive"})]
    [Serializable]
    public class CXFileArchNodeTgz : CXFileArchNodeTar, IXArchive
    {
        // Declared with new, so it hides the tar class field; a plain tar node still reports TAR.
        internal static new EArchKind ARCHKIND_Field;
        private const long serialVersionUID = 1626661796854920199L;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static new EArchKind ARCHKIND
        {
            [HideFromJava]
            get
            {
                return ARCHKIND_Field;
            }
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static new void __clinit__()
        {
        }

        [LineNumberTable(21)]
        static CXFileArchNodeTgz()
        {
            CXFileArchNodeTar.__clinit__();
            ARCHKIND_Field = EArchKind.TGZ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 136, 98, 108})]
        public CXFileArchNodeTgz(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [LineNumberTable(35)]
        public override EArchKind getArchKind()
        {
            return ARCHKIND_Field;
        }

        // Overridden so the parent entry is gunzipped before tar parsing; tar parsing and entry
        // lookup are inherited unchanged.
        [LineNumberTable(new byte[] {
                159, 132, 162, 120})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        protected internal override TarArchiveInputStream getTarInputStream()
        {
            // Opens the parent entry named by the sub-path, the same source getInternalIS gives
            // the plain tar. It decompresses the data as the tar reader pulls bytes, so the whole
            // archive is never held in memory at once.
            java.util.zip.GZIPInputStream s = new java.util.zip.GZIPInputStream(getFileArch().getInputStreamEntry(getSubPath()));
            return new TarArchiveInputStream(s);
        }

        [HideFromJava]
        protected CXFileArchNodeTgz(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
