/*
 * Reads tar archives stored on disk through Apache Commons Compress and exposes them through the
 * CXFileArch operations. Each read method builds a new stream chain with getTarInputStream. That
 * wraps getInternalIS, a buffered file stream on the archive's absolute path. The method then
 * walks the entries forward from the start, because a tar stream has no index to jump to.
 * Subclasses change the byte source by overriding getInternalIS, so the scanning code here is
 * reused unchanged. The archive kind is held in a static field, set once by the static constructor
 * and returned by both getArchKind and ARCHKIND.
 */
namespace com.lornetro.util.archive
{
    [global::System.Serializable]
    public class CXFileArchTar : CXFileArch
    {
        /// <summary>
        /// Assigned only in the static constructor and read by getArchKind and ARCHKIND.
        /// </summary>
        internal static EArchKind tarArchKind;
        private const long serialVersionUID = 2866271057930903723L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void initTarClass()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 132, 130, 104})]
        public CXFileArchTar(string aFullPath) : base(aFullPath)
        {
            global::System.GC.KeepAlive(this);
            return;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(149)]
        protected internal virtual global::org.apache.commons.compress.archivers.tar.TarArchiveInputStream getTarInputStream()
        {
            // Returns a new tar reader over a new file stream on each call. The caller owns it and
            // must close it, which also closes the file underneath.
            return new global::org.apache.commons.compress.archivers.tar.TarArchiveInputStream(getInternalIS());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(141)]
        protected internal virtual global::java.io.InputStream getInternalIS()
        {
            global::java.io.BufferedInputStream.__n3f1040d18b54b1c2cd1e4b5e();
            global::java.io.FileInputStream.__n3f1040d18b54b1c2cd1e4b5e();
            // Opens the archive file by its absolute path with buffering. This is the hook
            // CXFileArchTgz overrides to put a gzip decoder in between, so the tar parsing above
            // it never sees compressed bytes.
            return new global::java.io.BufferedInputStream(new global::java.io.FileInputStream(getAbsolutePath()));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 134, 130, 105})]
        public CXFileArchTar(CXFileDir parentDir, string fileName) : base(parentDir, fileName)
        {
            global::System.GC.KeepAlive(this);
            return;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(52)]
        public override void decompress(CXFileDir aDir, string entrySubPath)
        {
            string s = "not implemented";
            global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
            throw new global::java.lang.Exception(s);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(62)]
        public override void decompressAll(CXFileDir aDir)
        {
            string s = "not implemented";
            global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
            throw new global::java.lang.Exception(s);
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(66)]
        public override global::com.lornetro.util.archive.EArchKind getArchKind()
        {
            return tarArchKind;
        }

        /// <summary>
        /// Scans the entries from the start until one's stored name equals aEntrySubPath exactly,
        /// with no path normalization, so "dir/a.txt" does not match "a.txt". It then hands
        /// readOneFile the stream, positioned at that entry's data, along with the size from the
        /// entry header.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 123, 66, 104, 136, 100, 111, 99, 
138})]
        public override byte[] getDataEntryInBytes(string aEntrySubPath)
        {
            global::org.apache.commons.compress.archivers.tar.TarArchiveInputStream archInStream = getTarInputStream();
            global::org.apache.commons.compress.archivers.tar.TarArchiveEntry entry = archInStream.getNextTarEntry();
            while (entry != null)
            {
                if (global::java.lang.String.instancehelper_equals(entry.getName(), aEntrySubPath))
                {
                    break;
                }
                entry = archInStream.getNextTarEntry();
            }
            return readOneFile(archInStream, global::java.lang.Long.valueOf(entry.getSize()));
        }

        /// <summary>
        /// Makes one forward pass over every entry and keeps those isArchEntryAccepted lets
        /// through, appending them to wList in archive order. File entries are added only when
        /// aWithFiles is set, and directory entries only when aWithDirs is set. The caller's list
        /// is changed and returned, so any earlier contents stay ahead of the new nodes. An archive
        /// with no entries returns wList unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Ljava/io/File;>;Ljava/io/FileFilter;ZZZ)Ljava/util/List<Ljava/io/File;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 118, 97, 73, 136, 137, 136, 108, 
106, 100, 152, 100, 191, 1, 142, 103})]
        public override global::java.util.List getFiles(global::java.util.List wList, global::java.io.FileFilter aFilter, bool aWithFiles, bool aWithDirs, bool aInstanciateTxtFiles)
        {
            global::org.apache.commons.compress.archivers.tar.TarArchiveInputStream archInStream = getTarInputStream();
            global::org.apache.commons.compress.archivers.tar.TarArchiveEntry entry = archInStream.getNextTarEntry();
            while (entry != null)
            {
                if (isArchEntryAccepted(entry, aFilter))
                {
                    if (!entry.isDirectory())
                    {
                        if (aWithFiles)
                        {
                            wList.add(newFileArchNode(entry.getName(), aInstanciateTxtFiles));
                        }
                    }
                    else
                    {
                        if (aWithDirs)
                        {
                            global::java.util.List dirList;
                            dirList = wList;
                            global::com.lornetro.util.archive.CXFileArchNodeD.kk();
                            // A directory node keeps a reference to this archive, its composite
                            // path and the raw entry name.
                            dirList.add(new global::com.lornetro.util.archive.CXFileArchNodeD(this, getArchCompositePath(), entry.getName()));
                        }
                    }
                }
                entry = archInStream.getNextTarEntry();
            }
            // Closed only after the last entry has been read, which also releases the archive
            // file.
            archInStream.close();
            return wList;
        }

        /// <summary>
        /// Returns the tar stream itself rather than a copy. Once the stream sits on the matching
        /// entry, reads from it yield only that entry's bytes and then -1. The caller must close
        /// it. When no name matches, the loop runs to the end of the archive and the stream is
        /// returned with no current entry.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 111, 98, 104, 136, 100, 111, 99, 
138})]
        public override global::java.io.InputStream getInputStreamEntry(string aEntrySubPath)
        {
            global::org.apache.commons.compress.archivers.tar.TarArchiveInputStream archInStream = getTarInputStream();
            global::org.apache.commons.compress.archivers.tar.TarArchiveEntry entry = archInStream.getNextTarEntry();
            while (entry != null)
            {
                if (global::java.lang.String.instancehelper_equals(entry.getName(), aEntrySubPath))
                {
                    break;
                }
                entry = archInStream.getNextTarEntry();
            }
            return archInStream;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(154)]
        public override void decompress(CXFileDir dir, string entrySubPath, string entry)
        {
            string s = "not implemented";
            global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
            throw new global::java.lang.Exception(s);
        }

        /// <summary>
        /// Runs before the class is first used and assigns the kind that getArchKind and ARCHKIND
        /// return.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTableAttribute(24)]
        static CXFileArchTar()
        {
            CXFileArch.kd();
            tarArchKind = global::com.lornetro.util.archive.EArchKind.lc;
        }

        /// <summary>
        /// This class adds no instance fields, so rebuilding an instance from serialized data only
        /// forwards to the base constructor.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected CXFileArchTar(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Gives static access to the same kind value that getArchKind returns, without needing an
        /// instance.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        public static global::com.lornetro.util.archive.EArchKind ARCHKIND
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return tarArchKind;
            }
        }
    }
}
