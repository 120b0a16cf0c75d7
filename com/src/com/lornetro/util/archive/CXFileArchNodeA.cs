/*
 * Abstract base for an archive that is itself an entry of another archive, joining node behaviour
 * from CXFileArchNode with the IXArchive contract. The static constructor fixes the node kind to
 * ARCH, and getNodeKind returns that kind for every instance. Text reads go through
 * getDataEntryInBytes, which subclasses supply, and are decoded with an encoding chosen by
 * CXFileText.readEncoding. Path queries go up to the containing archive returned by getFileArch.
 * Subclasses supply the archive kind, raw entry access and decompression.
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
    [IKVM.Attributes.Implements(new string[] {
            "com.lornetro.util.archive.IXArchive"})]
    [Serializable]
    public abstract class CXFileArchNodeA : CXFileArchNode, IXArchive
    {
        // Assigned once in the static constructor and read by both ARCHNODEKIND and getNodeKind,
        // so all instances share one value.
        internal static EArchNodeKind ARCHNODEKIND_Field;
        private const long serialVersionUID = 8459036073305794153L;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static EArchNodeKind ARCHNODEKIND
        {
            [HideFromJava]
            get
            {
                return ARCHNODEKIND_Field;
            }
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void __clinit__()
        {
        }

        [LineNumberTable(17)]
        static CXFileArchNodeA()
        {
            // Calls the base class's __clinit__ hook before assigning the kind.
            CXFileArchNode.__clinit__();
            ARCHNODEKIND_Field = EArchNodeKind.ARCH;
        }

        [LineNumberTable(new byte[] {
                159, 136, 66, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileArchNodeA(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [LineNumberTable(new byte[] {
                159, 121, 130, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        public virtual string getDataEntryInString(string aEntrySubPath, string aDefaultEncoding)
        {
            // Loads the whole entry into memory once, so the same bytes serve both encoding
            // detection and decoding.
            byte[] array = getDataEntryInBytes(aEntrySubPath);
            // readEncoding sees the actual bytes plus the fallback encoding, and its result is the
            // charset used to build the Java string.
            return java.lang.String.newhelper(array, CXFileText.readEncoding(array, aDefaultEncoding));
        }

        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IXArchive getParentArch()
        {
            return getFileArch();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.lang.Exception"})]
        [LineNumberTable(96)]
        public virtual string getDataEntryInString(string aEntrySubPath)
        {
            // Passes null as the fallback encoding, which leaves the choice entirely to
            // readEncoding.
            return this.getDataEntryInString(aEntrySubPath, null);
        }

        [LineNumberTable(41)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getArchAbsolutePath()
        {
            // Delegates to the containing archive, so a nested node reports whatever absolute path
            // its container reports.
            return getParentArch().getArchAbsolutePath();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 130, 98, 103, 115, 106, 110, 109})]
        public override string getArchCompositePath()
        {
            java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
            // The composite path extends the parent's. For example, with parent composite path P
            // and sub path a/b.tar, the result is P/a/b.tar followed by ARCHPATH_SEP.
            stringBuffer.append(getParentArch().getArchCompositePath());
            stringBuffer.append("/");
            stringBuffer.append(getSubPath());
            stringBuffer.append(CXFileArchNode.ARCHPATH_SEP);
            return stringBuffer.toString();
        }

        [LineNumberTable(67)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getArchKindName()
        {
            // name() on the enum returns the constant's name, so a node whose getArchKind gives
            // EArchKind.ZIP yields "ZIP".
            return getArchKind().name();
        }

        [LineNumberTable(78)]
        public override EArchNodeKind getNodeKind()
        {
            return ARCHNODEKIND_Field;
        }

        [HideFromJava]
        protected CXFileArchNodeA(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        // Each of the Tar and Zip subclasses shown returns its own static kind constant, TAR or
        // ZIP.
        public abstract EArchKind getArchKind();

        [HideFromJava]
        public abstract byte[] getDataEntryInBytes(string p0);

        [ThrowsAttribute(new string[] {
            "java.lang.Exception"})]
        public abstract java.io.InputStream getInputStreamEntry(string str);

        [HideFromJava]
        public abstract void decompressAll(CXFileDir p0);

        [HideFromJava]
        public abstract void decompress(CXFileDir p0, string p1);

        [HideFromJava]
        public abstract void decompress(CXFileDir p0, string p1, string p2);
    }
}
