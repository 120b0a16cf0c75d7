/*
 * Represents a plain file entry held in an archive. The static initializer runs the base class
 * initializer and then fixes the node kind to FILE, which both the ARCHNODEKIND property and
 * getNodeKind return. isManifest lets callers pick out the manifest entry by its name.
 * Construction and serialization pass straight through to the base node.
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
    /// <summary>
    /// Node for a plain file entry inside an archive.
    /// </summary>
    [Serializable]
    public class CXFileArchNodeF : CXFileArchNode
    {
        /// <summary>
        /// Shared by every instance and set once by the static constructor; nothing in this class
        /// assigns it again.
        /// </summary>
        internal static EArchNodeKind ARCHNODEKIND_Field;
        private const long serialVersionUID = 8601952256342617800L;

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
        static CXFileArchNodeF()
        {
            // Runs the base class initializer first, so the base statics are ready before this
            // class sets its own kind.
            CXFileArchNode.__clinit__();
            ARCHNODEKIND_Field = EArchNodeKind.FILE;
        }

        [LineNumberTable(new byte[] {
                159, 137, 162, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileArchNodeF(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [LineNumberTable(33)]
        public override EArchNodeKind getNodeKind()
        {
            // Returns the shared static value, so every instance reports FILE whatever its path.
            return ARCHNODEKIND_Field;
        }

        /// <summary>
        /// True only when the name equals MANIFEST_MF exactly; the comparison is case-sensitive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(40)]
        public virtual bool isManifest()
        {
            return java.lang.String.instancehelper_equals(getName(), CXFileArchNodeF.MANIFEST_MF);
        }

        [HideFromJava]
        protected CXFileArchNodeF(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
