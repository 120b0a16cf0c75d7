/*
 * Serves resources from a local directory through file: URLs. Both public constructors validate
 * the directory with setDefaultDirectoryCheck, which throws on an empty, non-directory or missing
 * path and otherwise hands the directory's URL path to the base provider. pAddress stays null
 * unless that URL path begins with "//", in which case it becomes "/" and is passed into every URL
 * that urlNew builds. existsFulPath opens the built URL without reading from it and treats any
 * Java exception as absence.
 */
namespace com.lornetro.util.rsrc
{
    public partial class CXRsrcProviderFile : com.lornetro.util.rsrc.CXRsrcProvider
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void po()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 127, 98, 99, 110, 108, 104, 112, 144, 114, 
            201, 121, 106
         })]
        public virtual void setDefaultDirectoryCheck(string aDefaultPath)
        {
            // This stays null only on the empty-path branch, which throws, so it is always set by
            // the time the network-drive check below runs.
            string text = null;
            // Because the path is trimmed first, a path made only of spaces counts as empty.
            string trimmedPath = ((object)aDefaultPath != null) ? java.lang.String.instancehelper_trim(aDefaultPath) : null;
            if ((object)trimmedPath != null && java.lang.String.instancehelper_length(trimmedPath) != 0)
            {
                java.io.File file = new java.io.File(trimmedPath);
                if (!file.isDirectory())
                {
                    throwExcepBadDir(aDefaultPath);
                }
                if (!file.exists())
                {
                    throwExcepDirNotFound(aDefaultPath);
                }
                // Going through URI and then URL yields a slash-separated absolute path, ending in
                // a slash for a directory. For a UNC path such as \\server\share the result starts
                // with "//".
                text = file.toURI().toURL().getPath();
            }
            else
            {
                // Each throw helper is virtual. An override that returned instead of throwing
                // would leave text null for the steps below.
                throwExcepDirEmpty();
            }
            // Network-share paths set pAddress to "/", which urlGetAddress then supplies to
            // urlNew. For any other path pAddress is left unchanged.
            if (java.lang.String.instancehelper_startsWith(text, NETWORK_DRIVE))
            {
                pAddress = "/";
            }
            // The base provider receives the URL-form path, not the string that was passed in.
            base.setDefaultDirectory(text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 133, 162, 234, 46, 232, 83, 112
         })]
        protected internal CXRsrcProviderFile(com.lornetro.util.rsrc.CXRsrcProviderFile aProv)
            : base(aProv)
        {
            // A null source yields a provider with no network-share marker, and the base
            // constructor receives the same null.
            pAddress = null;
            if ((object)aProv != null)
            {
                pAddress = aProv.pAddress;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(123)]
        protected internal virtual void throwExcepBadDir(string aPath)
        {
            string message = new java.lang.StringBuilder().append("Bad directory path [").append(aPath).append("]")
                .toString();
            java.lang.Throwable.__n350b49d78442d68bfb57f494();
            throw new java.lang.Exception(message);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(113)]
        protected internal virtual void throwExcepDirNotFound(string aPath)
        {
            string message = new java.lang.StringBuilder().append("Directory not found [").append(aPath).append("]")
                .toString();
            java.lang.Throwable.__n350b49d78442d68bfb57f494();
            throw new java.lang.Exception(message);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(118)]
        protected internal virtual void throwExcepDirEmpty()
        {
            string message = "Empty directory path";
            java.lang.Throwable.__n350b49d78442d68bfb57f494();
            throw new java.lang.Exception(message);
        }

        [IKVM.Attributes.LineNumberTableAttribute(80)]
        public override string urlGetAddress()
        {
            // Null for ordinary local directories; "/" only after a network-share path has been
            // set.
            return pAddress;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.net.MalformedURLException))]
        [IKVM.Attributes.LineNumberTableAttribute(88)]
        protected internal override java.net.URL urlNew(com.lornetro.util.rsrc.CXRsrcUriPath aPath)
        {
            java.net.URL.__n3f1040d18b54b1c2cd1e4b5e();
            // Builds a file: URL with an empty host; the path string comes from aPath combined
            // with urlGetAddress().
            return new java.net.URL(URL_FILE, "", aPath.getUrlStr(urlGetAddress()));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.io.IOException))]
        [IKVM.Attributes.LineNumberTableAttribute(94)]
        protected internal override java.net.URLConnection openConnection(java.net.URL aUrl)
        {
            return base.openConnection(aUrl);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(46)]
        public override com.lornetro.util.rsrc.CXRsrcProvider clone()
        {
            // Copies through the copy constructor so the network-share marker travels with the
            // clone.
            return new com.lornetro.util.rsrc.CXRsrcProviderFile(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 136, 162, 234, 58, 232, 71, 106
         })]
        public CXRsrcProviderFile(string aDefaultPath, java.nio.charset.Charset aDefCharset)
            : base(aDefCharset)
        {
            pAddress = null;
            // The directory is checked during construction, so a constructed provider has passed
            // the empty, directory and existence tests.
            setDefaultDirectoryCheck(aDefaultPath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 134, 98, 234, 52, 232, 77, 117
         })]
        public CXRsrcProviderFile(CXFileDir aDefaultPath, java.nio.charset.Charset aDefCharset)
            : base(aDefCharset)
        {
            pAddress = null;
            // A null CXFileDir becomes a null path and ends in the empty-path exception.
            setDefaultDirectoryCheck(((object)aDefaultPath != null) ? aDefaultPath.getAbsolutePath() : null);
        }

        [IKVM.Attributes.LineNumberTableAttribute(55)]
        public override bool isLocal()
        {
            // Marks this provider as local, in contrast to CXRsrcProviderHttp, which returns
            // false.
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 117, 98, 111, 103, 125, 98
         })]
        protected internal override bool existsFulPath(com.lornetro.util.rsrc.CXRsrcUriPath aPath)
        {
            try
            {
                // Connecting and opening the input stream shows the file can be opened, not only
                // that it is present. The stream is closed at once and nothing is read.
                java.net.URLConnection uRLConnection = openConnection(urlNew(aPath));
                uRLConnection.connect();
                uRLConnection.getInputStream().close();
                return true;
            }
            catch (System.Exception ex)
            {
                // Failures that map to java.lang.Exception, such as a malformed URL, a missing
                // file or an I/O error, become false. Anything else is rethrown.
                java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (mappedEx == null)
                {
                    throw;
                }
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 110, 162, 105
         })]
        public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
        {
            return base.descrToBuilder(aSB);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.CloneNotSupportedException))]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IKVM.Attributes.LineNumberTableAttribute(14)]
        public override object __n5a29863c39811c002e3c2751()
        {
            return clone();
        }

        private const string URL_FILE = "file";

        // URL path of a file on a network share (\\server\share).
        private const string NETWORK_DRIVE = "//";

        /// <summary>
        /// Extra address fed into URL building: null for local directories, or "/" for network
        /// shares.
        /// </summary>
        private string pAddress;

        [IKVM.Attributes.HideFromJava]
        static CXRsrcProviderFile()
        {
            com.lornetro.util.rsrc.CXRsrcProvider.pn();
        }
    }
}
