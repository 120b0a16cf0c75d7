using System;
using com.lornetro.util;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace com.lornetro.util.archive
{
    /// <summary>
    /// Fichier Jar Archive.
    /// </summary>
    [Serializable]
    public class CXFileArchJar : CXFileArchZip
    {
        internal static EArchKind archKind;
        private new const long serialVersionUID = -2169859453549233887L;

        /// <returns> Archive Kind </returns>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public new static EArchKind ARCHKIND
        {
            [HideFromJava]
            get
            {
                return archKind;
            }
        }

        /// <summary>
        /// ARCHKIND hides the ZIP kind inherited from CXFileArchZip, so a jar reports EArchKind.JAR
        /// through getArchKind.
        /// </summary>
        static CXFileArchJar()
        {
            CXFileArchJar.archKind = EArchKind.JAR;
        }

        /// <param name="aPath">String aPath</param>
        public CXFileArchJar(string aPath)
          : base(aPath)
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentDir">CXFileDir<br />   the parent directory of the file to be newly created</param>
        /// <param name="fileName">String<br />   the name of the file to be created</param>
        public CXFileArchJar(CXFileDir parentDir, string fileName)
          : base(parentDir, fileName)
        {
            GC.KeepAlive(this);
        }

        /// <param name="aFile">java.io.File</param>
        public CXFileArchJar(java.io.File aFile)
          : base(aFile)
        {
            GC.KeepAlive(this);
        }

        public override EArchKind getArchKind()
        {
            return CXFileArchJar.ARCHKIND;
        }

        [HideFromJava]
        protected CXFileArchJar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
