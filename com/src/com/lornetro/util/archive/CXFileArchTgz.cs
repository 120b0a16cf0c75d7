/*
 * Handles gzip-compressed tar archives by reusing the tar reader and swapping its byte source.
 * getInternalIS wraps the parent's buffered file stream in a gzip decoder, so every inherited
 * scanning method reads decompressed tar data. This class also extracts the entries whose names
 * begin with a given prefix into a directory, and rejects any entry that would resolve outside
 * that directory. Its static constructor first makes CXFileArchTar's static setup run, then
 * assigns its own archive kind.
 */
namespace com.lornetro.util.archive
{
    [global::System.Serializable]
    public class CXFileArchTgz : CXFileArchTar
    {
        /// <summary>
        /// Assigned in the static constructor and returned by both getArchKind and ARCHKIND, in
        /// place of the parent's tarArchKind.
        /// </summary>
        internal static EArchKind tgzArchKind;
        private const long serialVersionUID = 7968691218803793772L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void initTgzClass()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 131, 66, 104})]
        public CXFileArchTgz(string aPath) : base(aPath)
        {
            global::System.GC.KeepAlive(this);
            return;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 133, 66, 105})]
        public CXFileArchTgz(CXFileDir parentDir, string fileName) : base(parentDir, fileName)
        {
            global::System.GC.KeepAlive(this);
            return;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(51)]
        public override global::com.lornetro.util.archive.EArchKind getArchKind()
        {
            return tgzArchKind;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(60)]
        protected internal override global::java.io.InputStream getInternalIS()
        {
            // Order matters: the file is buffered first and then gunzipped, and getTarInputStream
            // reads tar headers from the decompressed bytes. The GZIPInputStream constructor reads
            // the gzip header at once, so a file that is not gzip fails here, before any entry is
            // read.
            return new global::java.util.zip.GZIPInputStream(base.getInternalIS());
        }

        /// <summary>
        /// Walks every entry once and writes out each one whose name starts with entrySubPath
        /// followed by entry, keeping the entry's full stored path under aDir. Matching is a plain
        /// string prefix: with "docs/" and "img", both "docs/img/a.png" and "docs/images/b.png"
        /// match. The tar stream is closed in the finally block whether extraction finishes or
        /// throws.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
"java.lang.Exception"})]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
159, 126, 98, 200, 175, 159, 5, 120, 
105, 168, 105, 104, 134, 141, 237, 69, 
141, 111, 159, 7, 103, 241, 72, 103, 
253, 54, 105, 243, 72, 103, 230, 59, 
231, 61, 99, 104, 233, 69, 103, 226, 
60, 166, 103, 99})]
        public override void decompress(CXFileDir aDir, string entrySubPath, string entry)
        {
            global::org.apache.commons.compress.archivers.tar.TarArchiveInputStream @in = getTarInputStream();
            try
            {
                global::org.apache.commons.compress.archivers.tar.TarArchiveEntry archEntry;
                while ((archEntry = @in.getNextTarEntry()) != null)
                {
                    if (global::java.lang.String.instancehelper_startsWith(archEntry.getName(), new global::java.lang.StringBuilder().append(entrySubPath).append(entry).toString()))
                    {
                        global::java.io.File.__n3f1040d18b54b1c2cd1e4b5e();
                        // Both paths are made canonical so that "..", "." and symbolic links are
                        // resolved before they are compared.
                        string destPath = aDir.getCanonicalPath();
                        global::java.io.File currFile = new global::java.io.File(destPath, archEntry.getName());
                        string currPath = currFile.getCanonicalPath();
                        // The separator is appended so that a sibling such as /data/outside does
                        // not pass as being inside /data/out. Example: with aDir /data/out, the
                        // entry "../x" resolves to /data/x, which neither equals /data/out nor
                        // starts with /data/out/, so the method throws.
                        string destPrefix = global::java.lang.String.instancehelper_endsWith(destPath, global::java.io.File.separator) ? destPath : new global::java.lang.StringBuilder().append(destPath).append(global::java.io.File.separator).toString();
                        if (!global::java.lang.String.instancehelper_equals(currPath, destPath) && !global::java.lang.String.instancehelper_startsWith(currPath, destPrefix))
                        {
                            throw new global::java.io.IOException(new global::java.lang.StringBuilder().append("Entry is outside of the target dir: ").append(archEntry.getName()).toString());
                        }
                        // An existing file is deleted before it is rewritten. File.delete returns
                        // false on a non-empty directory and leaves it in place.
                        if (currFile.exists())
                        {
                            currFile.delete();
                        }
                        if (!archEntry.isDirectory())
                        {
                            // Parent directories are created first because a file entry can come
                            // before its directory entry, or without one.
                            currFile.getParentFile().mkdirs();
                            global::java.io.BufferedOutputStream @out = new global::java.io.BufferedOutputStream(new global::java.io.FileOutputStream(currFile));
                            try
                            {
                                try
                                {
                                    byte[] buffer = new byte[8192];
                                    int n;
                                    // The tar stream returns -1 at the end of the current entry
                                    // rather than at the end of the archive, so this loop copies
                                    // exactly one entry's bytes in 8192-byte chunks.
                                    while ((n = @in.read(buffer)) != -1)
                                    {
                                        @out.write(buffer, 0, n);
                                    }
                                }
                                finally
                                {
                                    @out.close();
                                }
                            }
                            catch (global::java.io.IOException)
                            {
                                // A failed copy removes the partial file before rethrowing. The
                                // output stream has already been closed by the inner finally.
                                currFile.delete();
                                throw;
                            }
                        }
                        else
                        {
                            currFile.mkdirs();
                        }
                    }
                }
            }
            finally
            {
                @in.close();
            }
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(26)]
        static CXFileArchTgz()
        {
            // Calling the parent's empty static method makes its static constructor run before
            // this kind is assigned.
            global::com.lornetro.util.archive.CXFileArchTar.initTarClass();
            tgzArchKind = global::com.lornetro.util.archive.EArchKind.ld;
        }

        [global::IKVM.Attributes.HideFromJava]
        protected CXFileArchTgz(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Hides the parent's ARCHKIND. Static access goes by the declared type, while getArchKind
        /// dispatches on the actual instance.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
        public static global::com.lornetro.util.archive.EArchKind ARCHKIND
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return tgzArchKind;
            }
        }
    }
}
