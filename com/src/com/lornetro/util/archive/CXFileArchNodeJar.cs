/*
 * Marks a nested jar as an archive kind of its own while reusing all of the zip reading. The
 * static initializer sets the kind to JAR once the zip class is initialised, and getArchKind
 * returns it. Code that calls getArchKindName therefore sees JAR where a zip node would say ZIP.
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
    /// A jar node reads its entries exactly like a zip node; it differs only in the archive kind it
    /// reports.
    /// </summary>
    [Implements(new string[] {
            "com.lornetro.util.archive.IXArchive"})]
    [Serializable]
    public class CXFileArchNodeJar : CXFileArchNodeZip, IXArchive
    {
        // Separate from the zip class's field of the same name, which keeps its ZIP value.
        internal static EArchKind ARCHKIND_Field;
        private const long serialVersionUID = -3006103029332454435L;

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

        [LineNumberTable(13)]
        static CXFileArchNodeJar()
        {
            // The zip class must be initialised first because this class builds on it.
            CXFileArchNodeZip.__clinit__();
            ARCHKIND_Field = EArchKind.JAR;
        }

        [LineNumberTable(new byte[] {
                159, 137, 162, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileArchNodeJar(IXArchive aFileArch, string path, string subPath) : base(aFileArch, path, subPath)
        {
        }

        [LineNumberTable(33)]
        public override EArchKind getArchKind()
        {
            // Overriding this alone is what makes the node report JAR. Entry reads still go
            // through the inherited zip methods, including the copy to a temp file for byte reads.
            return ARCHKIND_Field;
        }

        [HideFromJava]
        protected CXFileArchNodeJar(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
