/*
 * Represents one entry inside an archive, identified by its owning archive and a sub path that
 * uses '/' as separator. The constructor derives depth and short name from the sub path and
 * anchors the underlying file on the outermost CXFileArch reached through getParentArch. Content
 * reads and streams go back to the owning archive with the sub path, while subclasses state the
 * node kind.
 */
using System;
using com.lornetro.util;
using IKVM.Attributes;
using java.io;
using java.lang;

namespace com.lornetro.util.archive
{
    [Serializable]
    public abstract class CXFileArchNode : CXFileBase
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void __clinit__()
        {
        }

        public static char ARCHFILE_SEP;
        public static char ARCHPATH_SEP;
        private string pArchCompositePath;
        private IXArchive pFileArch;
        private int pLevel;
        private string pName;
        private string pSubPath;
        private new const long serialVersionUID = -5690576601516973621L;

        public new abstract EArchNodeKind getNodeKind();

        static CXFileArchNode()
        {
            CXFileArchNode.ARCHFILE_SEP = '/';
            // ARCHPATH_SEP joins an archive's absolute path to entry paths; ARCHFILE_SEP separates
            // levels inside an entry path.
            CXFileArchNode.ARCHPATH_SEP = '§';
        }

        private static java.io.File retreiveRootFile(IXArchive aFileArch)
        {
            IXArchive thisOne = aFileArch;
            // Nested archives report their parent archive, and a CXFileArch returns itself, so the
            // walk ends at the archive file on disk.
            while (!(thisOne is CXFileArch))
            {
                thisOne = thisOne.getParentArch();
            }
            return (java.io.File)(object)thisOne;
        }

        private int extractLevel(string aSubPath)
        {
            // Depth is the number of '/' in the sub path, so "a/b.txt" is level 1 and "a/" is also
            // level 1.
            return CXStringUtils.countChar(aSubPath, (char)CXFileArchNode.ARCHFILE_SEP);
        }

        private string extractName(string aSubPath)
        {
            string name = aSubPath;
            // isDirectory is virtual and is called from the constructor; directory sub paths end
            // with '/', which is dropped first, so "dir/sub/" gives "sub".
            if (this.isDirectory())
            {
                name = name.Substring(0, name.Length - 1);
            }
            int sepPos = name.LastIndexOf(CXFileArchNode.ARCHFILE_SEP);
            // A name ending in '/' keeps its full text instead of yielding an empty name.
            if (sepPos > -1 && sepPos < name.Length - 1)
            {
                name = name.Substring(sepPos + 1);
            }
            return name;
        }

        public override bool isDirectory()
        {
            return false;
        }

        public virtual string getSubPath()
        {
            return pSubPath;
        }

        public CXFileArchNode(IXArchive aFileArch, string aArchCompositePath, string aSubPath)
      : base(CXFileArchNode.retreiveRootFile(aFileArch))
        {
            pArchCompositePath = aArchCompositePath;
            pSubPath = aSubPath;
            pLevel = this.extractLevel(aSubPath);
            pName = this.extractName(aSubPath);
            pFileArch = aFileArch;
        }

        public virtual string getArchCompositePath()
        {
            return pArchCompositePath;
        }

        public virtual string getExtension()
        {
            string extension = "";
            // The first dot is used, so "a.tar.gz" gives "tar.gz"; a name ending in a dot gives
            // "".
            int dotPos = pName.IndexOf('.');
            if (dotPos != -1 && dotPos < pName.Length - 1)
            {
                extension = pName.Substring(dotPos + 1);
            }
            return extension;
        }

        public virtual IXArchive getFileArch()
        {
            return pFileArch;
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual InputStream getInputStream()
        {
            return pFileArch.getInputStreamEntry(this.getSubPath());
        }

        public virtual int getLevel()
        {
            return pLevel;
        }

        public override string getName()
        {
            return pName;
        }

        public virtual string getNameWithoutExt()
        {
            string nameWithoutExt = "";
            // The last dot is used, so "a.tar.gz" gives "a.tar"; a name without a dot gives "".
            int dotPos = pName.LastIndexOf('.');
            if (dotPos != -1)
            {
                nameWithoutExt = pName.Substring(0, dotPos);
            }
            return nameWithoutExt;
        }

        public virtual string getNodeKindName()
        {
            return this.getNodeKind().name();
        }

        public override string getParent()
        {
            int sepPos = this.getSubPath().LastIndexOf(CXFileArchNode.ARCHFILE_SEP);
            // The parent keeps its trailing '/': "dir/a.txt" gives "dir/", and a top-level entry
            // gives "".
            return sepPos == -1 ? "" : this.getSubPath().Substring(0, sepPos + 1);
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual string readAll()
        {
            return pFileArch.getDataEntryInString(this.getSubPath());
        }

        [ThrowsAttribute("java.lang.Exception")]
        public virtual byte[] readAllBytes()
        {
            return pFileArch.getDataEntryInBytes(this.getSubPath());
        }

        [HideFromJava]
        protected CXFileArchNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
