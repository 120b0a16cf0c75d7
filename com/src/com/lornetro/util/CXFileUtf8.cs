/*
 * Describes a text file that defaults to UTF-8: each of the four constructors lets CXFileText
 * resolve the location (full path, parent directory object, parent path string or another CXFile),
 * then calls myInit so the UTF-8 settings are in place before the object is returned.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util
{
    [Serializable]
    public class CXFileUtf8 : CXFileText
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void je()
        {
        }

        /// <summary>
        /// Serialization version marker for this Serializable class; changing it makes instances
        /// stored with the old value incompatible.
        /// </summary>
        private const long serialVersionUID = 3617289017402931254L;
        
        [LineNumberTable(new byte[] { 159, 131, 98, 106, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileUtf8(string aFullPath) : base(aFullPath)
        {
            this.myInit();
            GC.KeepAlive(this);
        }
        
        [LineNumberTable(new byte[] { 159, 126, 162, 107, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileUtf8(CXFileDir aParentDir, string aFileName) : base(aParentDir, aFileName)
        {
            this.myInit();
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Runs after the base constructor, so these settings win over whatever CXFileText chose.
        /// Because it is virtual, a subclass override changes the setup for all four constructors
        /// and must call this version to keep UTF-8.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 122, 98, 200, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void myInit()
        {
            this.setKeepExistingBOM(false);
            this.setDefaultEncoding(ENCODING_UTF_8);
        }
        
        [LineNumberTable(new byte[] { 159, 134, 66, 106, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileUtf8(CXFile aFile) : base(aFile)
        {
            this.myInit();
            GC.KeepAlive(this);
        }
        
        [LineNumberTable(new byte[] { 159, 133, 130, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void finalize()
        {
            base.finalize();
        }
        
        [LineNumberTable(new byte[] { 159, 128, 66, 107, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXFileUtf8(string aParentDir, string aFileName) : base(aParentDir, aFileName)
        {
            this.myInit();
            GC.KeepAlive(this);
        }
    }
}
