/*
 * Gives access to a tar archive stored as an entry of another archive. getInternalIS asks the
 * containing archive for a stream over this node's sub path, and getTarInputStream wraps that
 * stream in a TarArchiveInputStream. Both entry lookups open a fresh stream and scan headers in
 * order until an entry name equals the requested sub path, so calls share no read position. The
 * archive kind is fixed to TAR in the static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using org.apache.commons.compress.archivers.tar;

namespace com.lornetro.util.archive
{
    [Implements(new string[] {
            "com.lornetro.util.archive.IXArchive"})]
    [Serializable]
    public class CXFileArchNodeTar : CXFileArchNodeA, IXArchive
    {
        internal static EArchKind ARCHKIND_Field;
        private const long serialVersionUID = 6338869716116572620L;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static EArchKind ARCHKIND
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

        [LineNumberTable(20)]
        static CXFileArchNodeTar()
        {
            // Runs the parent class's init hook before assigning the kind.
            CXFileArchNodeA.__clinit__();
            ARCHKIND_Field = EArchKind.TAR;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 136, 98, 108})]
        public CXFileArchNodeTar(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [Throws(new string[] {
            "java.lang.Exception"})]
        [LineNumberTable(30)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void decompress(CXFileDir aDir, string entrySubPath)
        {
            throw new java.lang.Exception("not implemented");
        }

        [LineNumberTable(35)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override void decompressAll(CXFileDir aDir)
        {
            throw new java.lang.Exception("not implemented");
        }

        [LineNumberTable(45)]
        public override EArchKind getArchKind()
        {
            return ARCHKIND_Field;
        }

        [LineNumberTable(new byte[] {
                159, 129, 98, 104, 136, 100, 111, 99,
                138})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override byte[] getDataEntryInBytes(string aEntrySubPath)
        {
            // A fresh stream per call means the scan always starts at the first tar entry.
            TarArchiveInputStream tarInputStream = getTarInputStream();
            TarArchiveEntry nextTarEntry;
            // Tar has no central index, so entries are visited one by one, and names must match
            // exactly as stored in the tar headers.
            for (nextTarEntry = tarInputStream.getNextTarEntry(); nextTarEntry != null; nextTarEntry = tarInputStream.getNextTarEntry())
            {
                if (java.lang.String.instancehelper_equals(nextTarEntry.getName(), aEntrySubPath))
                {
                    break;
                }
            }

            // After the break, the stream sits at the start of the matched entry's data.
            // readOneFile receives the stream together with the size from that entry's header.
            return CXFileArch.readOneFile(tarInputStream, java.lang.Long.valueOf(nextTarEntry.getSize()));
        }

        [LineNumberTable(new byte[] {
                159, 125, 98, 104, 136, 100, 111, 99,
                138})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override java.io.InputStream getInputStreamEntry(string aEntrySubPath)
        {
            TarArchiveInputStream tarInputStream = getTarInputStream();
            for (TarArchiveEntry nextTarEntry = tarInputStream.getNextTarEntry(); nextTarEntry != null; nextTarEntry = tarInputStream.getNextTarEntry())
            {
                if (java.lang.String.instancehelper_equals(nextTarEntry.getName(), aEntrySubPath))
                {
                    break;
                }
            }

            // Returns the whole tar stream positioned at the matched entry. TarArchiveInputStream
            // reports end of data at the end of the current entry, so a caller reads only that
            // entry's content. The caller then holds the only reference to the stream.
            return tarInputStream;
        }

        [Throws(new string[] {
            "java.lang.Exception"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(91)]
        protected internal virtual TarArchiveInputStream getTarInputStream()
        {
            // Each call builds a new reader over a new underlying stream.
            return new TarArchiveInputStream(getInternalIS());
        }

        [LineNumberTable(84)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual java.io.InputStream getInternalIS()
        {
            // The containing archive supplies this node's own bytes as a stream, addressed by this
            // node's sub path, so tars nested at any depth resolve through the chain of
            // containers.
            return getFileArch().getInputStreamEntry(getSubPath());
        }

        [LineNumberTable(98)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override void decompress(CXFileDir dir, string entrySubPath, string entry)
        {
        }

        [HideFromJava]
        protected CXFileArchNodeTar(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
