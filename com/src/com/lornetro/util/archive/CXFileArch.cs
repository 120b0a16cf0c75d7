/*
 * Gives an archive file on disk (zip, jar, tgz or tar) path helpers, entry reading, listing and a
 * factory, built on a few abstract per-format methods. Subclasses supply the kind, raw entry bytes
 * and streams, the full getFiles walk and decompression, and the base layers string reads,
 * one-level listings and scans on top by wrapping filters in CXFileArchFilterSubLevel before
 * delegating to getFiles. Entries are addressed through a composite path, the archive's absolute
 * path followed by ARCHPATH_SEP, which isArchEntryAccepted hands to filters and newFileArchNode
 * hands to entry nodes. newArch picks the subclass from a path, and readOneFile drains a sized
 * entry stream and closes it.
 */
using System;
using com.lornetro.util;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using org.apache.commons.compress.archivers;

namespace com.lornetro.util.archive
{
    [Implements(new string[] { "com.lornetro.util.IXFilesContainer", "com.lornetro.util.archive.IXArchive" })]
    [Serializable]
    public abstract class CXFileArch : CXFile, IXFilesContainer, IXArchive
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void kd()
        {
        }

        public const bool WITH_FILES = true;
        private new const long serialVersionUID = 5475030944661780215L;

        public abstract EArchKind getArchKind();

        // Prefix used for every entry below this archive, so filters and nodes can split the
        // archive part from the entry part at ARCHPATH_SEP.
        public virtual string getArchCompositePath() => this.getAbsolutePath() + CXFileArchNode.ARCHPATH_SEP;

        public virtual string getArchAbsolutePath() => this.getAbsolutePath();

        public virtual string getArchKindName() => this.getArchKind().name();

        [ThrowsAttribute("java.lang.Exception")]
        public abstract byte[] getDataEntryInBytes(string str);

        [ThrowsAttribute("java.lang.Exception")]
        public virtual string getDataEntryInString(string aEntrySubPath, string aDefaultEncoding)
        {
            byte[] a = this.getDataEntryInBytes(aEntrySubPath);
            // The raw bytes decide the charset through CXFileText.readEncoding, with the given
            // default as fallback, so the same entry can decode differently depending on its
            // content.
            return java.lang.String.newhelper(a, CXFileText.readEncoding(a, aDefaultEncoding));
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual string getDataEntryInString(string aEntrySubPath) => this.getDataEntryInString(aEntrySubPath, (string)null);

        [ThrowsAttribute("java.lang.Exception")]
        [SignatureAttribute("(Ljava/io/FileFilter;)Ljava/util/List<Ljava/io/File;>;")]
        public virtual List getFiles(FileFilter aFilter) => this.getFiles((List)new ArrayList(), aFilter, true, true, false);

        [ThrowsAttribute("java.lang.Exception")]
        [SignatureAttribute("(Ljava/util/List<Ljava/io/File;>;Ljava/io/FileFilter;ZZZ)Ljava/util/List<Ljava/io/File;>;")]
        public abstract List getFiles(List wList, FileFilter aFilter, bool aWithFiles, bool aWithDirs, bool aInstanciateTxtFiles);

        [ThrowsAttribute("java.lang.Exception")]
        public abstract InputStream getInputStreamEntry(string str);

        // A top-level archive is its own parent, which is what stops the walk up the parent chain
        // in CXFileArchNode.retreiveRootFile.
        public virtual IXArchive getParentArch() => (IXArchive)this;

        [ThrowsAttribute("java.lang.Exception")]
        [SignatureAttribute("(Ljava/io/FileFilter;ZZ)Ljava/util/ArrayList<Ljava/io/File;>;")]
        public virtual ArrayList getMyFiles(FileFilter aFilter, bool aWithDirs, bool aInstanciateTxtFiles)
        {
            // Files are always included; the caller only chooses directories and text instances.
            FileFilter a = aFilter;
            ArrayList b = new ArrayList();
            if ((FileFilter)a == null)
            {
                // Depth limit 1 keeps top-level entries only, with the caller's filter, if any,
                // applied after the depth check.
                a = (FileFilter)new CXFileArchFilterSubLevel(1);
            }
            else
            {
                a = (FileFilter)new CXFileArchFilterSubLevel(1, (FileFilter)a);
            }
            ArrayList arrayList = (ArrayList)(object)this.getFiles((List)b, (FileFilter)(CXFileArchFilterSubLevel)a, true, aWithDirs, aInstanciateTxtFiles);
            return arrayList;
        }

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract void decompressAll(CXFileDir p0);

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract void decompress(CXFileDir p0, string p1);

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract void decompress(CXFileDir p0, string p1, string p2);

        protected internal virtual bool isArchEntryAccepted(ArchiveEntry aEntry, FileFilter aFilter)
        {
            if (aFilter != null)
            {
                FileFilter fileFilter = aFilter;
                // The filter sees the composite path joined to the entry name, which lets depth
                // filters cut at ARCHPATH_SEP; a null filter accepts every entry.
                return fileFilter.accept(new java.io.File(this.getArchCompositePath(), aEntry.getName()));
            }
            return true;
        }

        protected internal virtual CXFileBase newFileArchNode(string aFilePath, bool aInstanciateTxtFiles)
        {
            // A text instance takes priority, so a nested archive entry is not given an archive
            // node when text instances are requested.
            if (aInstanciateTxtFiles)
            {
                return (CXFileBase)new CXFileText(this.getArchCompositePath(), aFilePath);
            }
            // The entry name decides the node type; a null kind, or any kind not matched below,
            // yields a plain CXFileArchNodeF.
            EArchKind archiveKind = EArchKind.getArchiveKind(aFilePath);
            if (archiveKind == null)
            {
                return (CXFileBase)new CXFileArchNodeF((IXArchive)this, this.getArchCompositePath(), aFilePath);
            }
            if (archiveKind == EArchKind.TAR)
            {
                return (CXFileBase)new CXFileArchNodeTar((IXArchive)this, this.getArchCompositePath(), aFilePath);
            }
            if (archiveKind == EArchKind.TGZ)
            {
                return (CXFileBase)new CXFileArchNodeTgz((IXArchive)this, this.getArchCompositePath(), aFilePath);
            }
            if (archiveKind == EArchKind.ZIP)
            {
                return (CXFileBase)new CXFileArchNodeZip((IXArchive)this, this.getArchCompositePath(), aFilePath);
            }
            if (archiveKind == EArchKind.JAR)
            {
                return (CXFileBase)new CXFileArchNodeJar((IXArchive)this, this.getArchCompositePath(), aFilePath);
            }
            return (CXFileBase)new CXFileArchNodeF((IXArchive)this, this.getArchCompositePath(), aFilePath);
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual CXSortListFiles scanAll(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles)
        {
            // With a null list a new one is created and returned, so callers can chain scans into
            // one list or start empty.
            if (aList == null)
            {
                aList = new CXSortListFiles();
            }
            if (!aSubDirs)
            {
                // When sub-directories are not wanted, the filter is limited to the top level, and
                // the caller's filter, possibly null, still runs afterwards.
                aFilter = new CXFileArchFilterSubLevel(1, aFilter);
            }
            // getFiles fills aList in place, and that same list is the result.
            Iterator iterator = this.getFiles((List)aList, aFilter, true, true, aInstanciateTxtFiles).iterator();
            return aList;
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual CXSortListFiles scanAllDirs(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles)
        {
            if (aList == null)
            {
                aList = new CXSortListFiles();
            }
            if (!aSubDirs)
            {
                aFilter = new CXFileArchFilterSubLevel(1, aFilter);
            }
            // Directories only: the files flag is false.
            Iterator iterator = this.getFiles((List)aList, aFilter, false, true, aInstanciateTxtFiles).iterator();
            return aList;
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual CXSortListFiles scanAllFiles(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles)
        {
            if (aList == null)
            {
                aList = new CXSortListFiles();
            }
            if (!aSubDirs)
            {
                aFilter = new CXFileArchFilterSubLevel(1, aFilter);
            }
            // Files only: the directories flag is false.
            Iterator iterator = this.getFiles((List)aList, aFilter, true, false, aInstanciateTxtFiles).iterator();
            return aList;
        }

        [ThrowsAttribute("java.lang.Exception")]
        public static CXFileArch newArch(java.io.File aFile)
        {
            // Uses the absolute path, so a relative File still resolves to the same archive type
            // as its full path.
            return CXFileArch.newArch(aFile.getAbsolutePath());
        }

        [ThrowsAttribute("java.lang.Exception")]
        public static CXFileArch newArch(string aPath)
        {
            // Null or empty paths give null rather than an exception.
            if (aPath == null || aPath.Length == 0)
            {
                return null;
            }
            // Kinds are tried in order zip, jar, tgz, tar, and the first match wins; a path
            // matching none gives null.
            if (CXFileArchZip.ARCHKIND.match(aPath))
            {
                return new CXFileArchZip(aPath);
            }
            if (CXFileArchJar.ARCHKIND.match(aPath))
            {
                return new CXFileArchJar(aPath);
            }
            if (CXFileArchTgz.ARCHKIND.match(aPath))
            {
                return new CXFileArchTgz(aPath);
            }
            if (CXFileArchTar.ARCHKIND.match(aPath))
            {
                return new CXFileArchTar(aPath);
            }
            return null;
        }

        [ThrowsAttribute("java.lang.Exception")]
        internal static byte[] readOneFile(InputStream aIS, java.lang.Long aSize)
        {
            byte[] result;
            try
            {
                // intValue narrows the Long, so a size above the int range can come out negative
                // and then hits the exception below.
                int size = aSize.intValue();
                if (size < 0)
                {
                    java.lang.Exception ex = new java.lang.Exception("Unable to read less than 0 byte !");
                    throw ex;
                }
                // A zero size yields an empty array without touching the stream, except for the
                // close in finally.
                byte[] array = new byte[size];
                if (size != 0)
                {
                    int offset = 0;
                    int readCount = 0;
                    int remaining = size;
                    while (remaining > 0)
                    {
                        // read may return fewer bytes than asked, so the loop advances the offset
                        // until the buffer is full; at end of stream it stops, leaving the unread
                        // tail as zeros.
                        readCount = aIS.read(array, offset, remaining);
                        if (readCount < 0)
                        {
                            break;
                        }
                        offset += readCount;
                        remaining -= readCount;
                    }
                }
                result = array;
            }
            finally
            {
                // The stream is closed even when reading fails, so callers must not reuse it
                // afterwards.
                aIS.close();
            }
            return result;
        }

        protected internal CXFileArch(CXFileDir parentDir, string fileName)
      : base(parentDir, fileName)
        {
            GC.KeepAlive(this);
        }

        protected internal CXFileArch(java.io.File aFile)
          : base(aFile)
        {
            GC.KeepAlive(this);
        }

        protected internal CXFileArch(string aFullPath)
          : base(aFullPath)
        {
            GC.KeepAlive(this);
        }

        [HideFromJava]
        protected CXFileArch(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
