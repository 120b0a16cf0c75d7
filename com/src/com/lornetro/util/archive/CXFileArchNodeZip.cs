/*
 * Gives access to a zip archive stored as an entry of another archive, by two routes.
 * getDataEntryInBytes writes the whole nested zip to a temporary file, opens it with ZipFile to
 * look the entry up by name, then closes and deletes the file. getInputStreamEntry instead loads
 * the nested bytes into memory and scans them in order with ZipArchiveInputStream. Temporary names
 * come from calcFileName, which joins the node's name, a random letter and the current time. The
 * archive kind is fixed to ZIP in the static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using org.apache.commons.compress.archivers.zip;

namespace com.lornetro.util.archive
{
    [Implements(new string[] {
            "com.lornetro.util.archive.IXArchive"})]
    [Serializable]
    public class CXFileArchNodeZip : CXFileArchNodeA, IXArchive
    {
        internal static EArchKind ARCHKIND_Field;
        private const long serialVersionUID = 18703152496126384L;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static EArchKind ARCHKIND
        {
            [HideFromJava]
            get
            {
                return ARCHKIND_Field;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static new void __clinit__()
        {
        }

        [LineNumberTable(23)]
        static CXFileArchNodeZip()
        {
            CXFileArchNodeA.__clinit__();
            ARCHKIND_Field = EArchKind.ZIP;
        }

        [LineNumberTable(new byte[] {
                159, 135, 66, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileArchNodeZip(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [LineNumberTable(new byte[] {
                159, 131, 98, 127, 1})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private char calcFilenamePart2()
        {
            // Math.random() is in [0, 1), so multiplying by 26 and truncating gives 0 to 25.
            int intValue = java.lang.Double.valueOf(java.lang.Math.random() * 26.0).intValue();
            // Adding 64 gives character codes 64 to 89. For example, a random value of 0.5 gives
            // 13, and 64 + 13 = 77, which is 'M'.
            return (char)(64 + intValue);
        }

        [LineNumberTable(53)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string calcFilenamePart3()
        {
            // Milliseconds since the epoch as decimal digits, which makes names from separate
            // calls differ unless they fall in the same millisecond with the same letter.
            return java.lang.String.valueOf(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] {
                159, 134, 66, 103, 110, 106, 110, 110,
                114})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string calcFileName()
        {
            // With a name without extension "data", letter 'M' and time 123456, the result is
            // "data_M123456" followed by whatever EArchKind.ZIP.getExt() returns.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            stringBuilder.append(getNameWithoutExt());
            stringBuilder.append('_');
            stringBuilder.append(calcFilenamePart2());
            stringBuilder.append(calcFilenamePart3());
            stringBuilder.append(EArchKind.ZIP.getExt());
            return stringBuilder.toString();
        }

        [Throws(new string[] {
            "java.lang.Exception"})]
        [LineNumberTable(new byte[] {
                159, 123, 98, 115, 119, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CXFile expandInTemp()
        {
            // The container returns the entire nested zip as one array, so memory use grows with
            // the nested archive's full size.
            byte[] dataEntryInBytes = getFileArch().getDataEntryInBytes(getSubPath());
            // Runs CXFile's init hook before the first construction here.
            CXFile.__clinit__();
            // Places the file in the directory from CXFileDir.getTempDir, named by calcFileName.
            CXFile cXFile = new CXFile(CXFileDir.getTempDir(), calcFileName());
            cXFile.writeAll(dataEntryInBytes);
            return cXFile;
        }

        [Throws(new string[] {
            "java.lang.Exception"})]
        [LineNumberTable(new byte[] {
                159, 113, 66, 104, 136, 105, 105, 142,
                139, 103, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override byte[] getDataEntryInBytes(string aEntrySubPath)
        {
            CXFile cXFile = expandInTemp();
            // ZipFile needs a real file because it reads the zip's central directory, which the
            // byte array cannot provide to it directly. This is the reason for the temporary copy.
            ZipFile zipFile = new ZipFile(cXFile);
            // Looks the entry up directly in the central directory by exact name, with no
            // sequential scan.
            ZipArchiveEntry entry = zipFile.getEntry(aEntrySubPath);
            java.io.InputStream inputStream = zipFile.getInputStream(entry);
            // The size recorded for the entry tells readOneFile how many bytes to read.
            java.lang.Long value = java.lang.Long.valueOf(entry.getSize());
            byte[] result = CXFileArch.readOneFile(inputStream, value);
            // Closes the zip before deleting, so the temporary file is no longer held open when it
            // is removed.
            zipFile.close();
            cXFile.delete();
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 108, 98, 104, 136, 100, 111, 99,
                138})]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override java.io.InputStream getInputStreamEntry(string aEntrySubPath)
        {
            // Each call loads the nested zip into memory again and starts reading at its first
            // local header.
            ZipArchiveInputStream zipInputStream = getZipInputStream();
            // Entries are matched in local-header order by exact name.
            for (ZipArchiveEntry nextZipEntry = zipInputStream.getNextZipEntry(); nextZipEntry != null; nextZipEntry = zipInputStream.getNextZipEntry())
            {
                if (java.lang.String.instancehelper_equals(nextZipEntry.getName(), aEntrySubPath))
                {
                    break;
                }
            }

            // Returned positioned at the matched entry's data. ZipArchiveInputStream reads end at
            // the end of the current entry, so the caller sees only that entry's content.
            return zipInputStream;
        }

        [LineNumberTable(61)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override void decompress(CXFileDir aDir, string entrySubPath)
        {
            throw new java.lang.Exception("not implemented");
        }

        [Throws(new string[] {
            "java.lang.Exception"})]
        [LineNumberTable(69)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void decompressAll(CXFileDir aDir)
        {
            throw new java.lang.Exception("not implemented");
        }

        [LineNumberTable(90)]
        public override EArchKind getArchKind()
        {
            return ARCHKIND_Field;
        }

        [LineNumberTable(162)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        protected internal virtual ZipArchiveInputStream getZipInputStream()
        {
            // Streaming reader over the in-memory copy. It reads local headers in order, unlike
            // ZipFile's central-directory lookup.
            return new ZipArchiveInputStream(getInternalIS());
        }

        [LineNumberTable(154)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual java.io.InputStream getInternalIS()
        {
            // Unlike the tar node, which streams from its container, this copies all of the nested
            // zip's bytes from the container into memory first.
            return new java.io.ByteArrayInputStream(getFileArch().getDataEntryInBytes(getSubPath()));
        }

        [LineNumberTable(169)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public override void decompress(CXFileDir dir, string entrySubPath, string entry)
        {
        }

        [HideFromJava]
        protected CXFileArchNodeZip(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
