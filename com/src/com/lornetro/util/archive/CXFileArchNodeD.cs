/*
 * Represents a directory entry inside an archive. Its node kind is fixed to DIR in the static
 * constructor, and isDirectory always answers true. getParent works out the parent directory
 * prefix from the sub path alone, without touching the archive. isMetaInf checks whether the
 * directory's name equals the META_INF constant.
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
    [Serializable]
    public class CXFileArchNodeD : CXFileArchNode
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void kk()
        {
        }

        internal static EArchNodeKind ARCHNODEKIND_Field;
        private const long serialVersionUID = -7049089970779565184L;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static EArchNodeKind ARCHNODEKIND
        {
            [HideFromJava]
            get
            {
                return ARCHNODEKIND_Field;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void __clinit__()
        {
        }

        [LineNumberTable(13)]
        static CXFileArchNodeD()
        {
            CXFileArchNode.__clinit__();
            // Set once per type, and getNodeKind returns it for every instance.
            ARCHNODEKIND_Field = EArchNodeKind.DIR;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 137, 162, 108})]
        public CXFileArchNodeD(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [LineNumberTable(33)]
        public override EArchNodeKind getNodeKind()
        {
            return ARCHNODEKIND_Field;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 132, 162, 104, 118, 113, 109})]
        public override string getParent()
        {
            // The sub path must be non-empty, because charAt(length - 1) on an empty string
            // throws.
            string subPath = getSubPath();
            // Directory sub paths may end with the separator. Stripping it first makes lastIndexOf
            // find the parent's separator and not the trailing one.
            if (java.lang.String.instancehelper_charAt(subPath, java.lang.String.instancehelper_length(subPath) - 1) == CXFileArchNode.ARCHFILE_SEP)
            {
                subPath = java.lang.String.instancehelper_substring(subPath, 0, java.lang.String.instancehelper_length(subPath) - 1);
            }

            int sepPos = java.lang.String.instancehelper_lastIndexOf(subPath, (int)CXFileArchNode.ARCHFILE_SEP);
            // Writing the separator as "/": "a/b/" becomes "a/b", its last separator is at index
            // 1, and the result is "a/" with the separator kept. "a/" becomes "a", which has no
            // separator, so the result is "" for a top-level directory.
            return (sepPos != -1) ? java.lang.String.instancehelper_substring(subPath, 0, sepPos + 1) : "";
        }

        [LineNumberTable(56)]
        public override bool isDirectory()
        {
            return true;
        }

        [LineNumberTable(63)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isMetaInf()
        {
            // Exact, case-sensitive comparison of getName() with META_INF.
            return java.lang.String.instancehelper_equals(getName(), CXFileArchNodeD.META_INF);
        }

        [HideFromJava]
        protected CXFileArchNodeD(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
