/*
 * Abstract base for resource providers: it builds a URL from a resource path and the subclass's
 * base address, opens a java.net connection with the configured timeouts, and reads the whole
 * content as text or as bytes. The public rsrcRead, rsrcReadTxt and rsrcReadByte overloads all
 * funnel into private four-argument readers. These validate the path and prefix the default
 * directory unless a full path is requested. They return null when the caller's timestamp matches
 * the server's last-modified value. Whether a resource is read as text or bytes depends on the
 * path's mime type or on the existing resource. Java exceptions raised while reading are wrapped
 * in a new exception that names the URL.
 */
namespace com.lornetro.util.rsrc {
    using ikvm.@internal;
    using java.lang;
    using java.io;
    using java.net;
    using java.nio.charset;
    using java.util;
    
    
    /// <summary>
    /// Holds the settings shared by every read: timeouts in milliseconds, the default directory,
    /// the default charset and a cache-expiry value; subclasses supply the base address, the
    /// existence check, cloning and locality.
    /// </summary>
    public abstract class CXRsrcProvider : CXDescrUtil, java.lang.Cloneable.__Interface {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void pn()
        {
        }

        
        /// <summary>
        /// Zero means openConnection leaves the connection's own read timeout untouched; the
        /// connect timeout below follows the same rule.
        /// </summary>
        private int pReadTimeoutMs;
        
        private int pConnectTimeoutMs;
        
        /// <summary>
        /// Never null after construction, because setDefaultDirectory substitutes an empty
        /// directory for null; an empty directory means paths are used as given.
        /// </summary>
        private CXRsrcUriDir pDefaultDirectory;
        
        /// <summary>
        /// The sign encodes the cache policy: positive is seconds until expiry, negative never
        /// expires, zero means no cache; it is only stored and reported here, not used by reads.
        /// </summary>
        private int pCacheExpires;

        /// <summary>
        /// Passed to the text reader; the main constructors replace null with the platform default,
        /// and it stays null only when the copy constructor gets a null provider.
        /// </summary>
        private java.nio.charset.Charset pDefCharset;

        /// <summary>
        /// Set once in the static constructor; when false, rsrcRead(CXRsrc, bool) rejects a null
        /// resource with an AssertionError.
        /// </summary>
        internal static bool assertionsDisabled;

        /// <summary>
        /// Base address handed to CXRsrcUriPath.getUrlStr whenever a URL is built.
        /// </summary>
        public abstract string urlGetAddress();

        /// <summary>
        /// existsDef calls this with the path already combined with the default directory.
        /// </summary>
        protected internal abstract bool existsFulPath(CXRsrcUriPath aPath);

        /// <summary>
        /// The copy made by clone(), returned as object for the generic cloning contract.
        /// </summary>
        public virtual object __n5a29863c39811c002e3c2751()
        {
        	return clone();
        }

        public abstract CXRsrcProvider clone();

        public abstract bool isLocal();
        
        /// <summary>
        /// Goes through the full-path string, so the default directory is applied again; timestamp
        /// 0 turns off the unchanged check.
        /// </summary>
        public virtual global::com.lornetro.util.rsrc.CXRsrcText rsrcReadTxt(global::com.lornetro.util.rsrc.CXRsrcUriPath aRsrcPath) {
            return this.rsrcReadTxt(aRsrcPath.getFullPath(), 0);
        }
        
        /// <summary>
        /// Compares exact milliseconds with no rounding, and opens a connection through
        /// getTimeStamp on each call; a null resource counts as matching.
        /// </summary>
        public virtual bool checkTimeStamp(global::com.lornetro.util.rsrc.CXRsrc aRsrc) {
            if ((aRsrc == null)) {
                return true;
            }
            return (aRsrc.getTimeStampSyst() == this.getTimeStamp(aRsrc));
        }
        
        /// <summary>
        /// A null directory becomes an empty one through setDefaultDirectory.
        /// </summary>
        public CXRsrcProvider(int aReadTimeOutMs, int aConnectTimeOutMs, java.nio.charset.Charset aDefCharset) : 
                this(aReadTimeOutMs, aConnectTimeOutMs, ((CXRsrcUriDir)(null)), aDefCharset) {
        }
        
        public CXRsrcProvider(int aReadTimeOutMs, int aConnectTimeOutMs, CXRsrcUriDir aDir, java.nio.charset.Charset aDefCharset) {
            this.pDefCharset = null;
            this.pReadTimeoutMs = 0;
            this.pConnectTimeoutMs = 0;
            this.pDefaultDirectory = new CXRsrcUriDir("");
            this.pCacheExpires = 0;
            // A null charset falls back to Charset.defaultCharset().
            this.pDefCharset = ((aDefCharset != null) 
                        ? aDefCharset
                        : java.nio.charset.Charset.defaultCharset());
            this.pReadTimeoutMs = aReadTimeOutMs;
            this.pConnectTimeoutMs = aConnectTimeOutMs;
            this.setDefaultDirectory(aDir);
        }
        
        public virtual void setDefaultDirectory(CXRsrcUriDir aDir) {
            this.pDefaultDirectory = ((aDir != null) 
                        ? aDir
                        : new CXRsrcUriDir(""));
        }
        
        /// <summary>
        /// Null means unchanged, and it comes back only when aTimeStamp is positive, the server
        /// reports a positive last-modified, and both are equal; in every other case the whole
        /// content is read. aFulPath true skips the default directory.
        /// </summary>
        private global::com.lornetro.util.rsrc.CXRsrcText rsrcReadTxt(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, long aTimeStamp, bool aForceSecondes, bool aFulPath) {
            global::com.lornetro.util.rsrc.CXRsrcText result = null;
            java.net.URL url = null;
            try {
                java.net.URLConnection cnx = null;
                // Reassigned so that both the URL and the returned CXRsrcText carry the path that
                // includes the default directory.
                aPath = this.checkUriPath(aPath, aFulPath);
                bool checkTS = (0 < aTimeStamp);
                url = this.urlNew(aPath);
                cnx = this.openConnection(url);
                // getLastModified gives 0 when the value is unknown, which turns off the check
                // below so the content is always read.
                long ts = cnx.getLastModified();
                // Truncates both values to whole seconds, e.g. a server value of 12345 and a
                // stored 12000 both become 12000 and count as unchanged.
                if (aForceSecondes) {
                    ts = ((ts/1000)*1000);
                    aTimeStamp = ((aTimeStamp/1000)*1000);
                }
                checkTS = (checkTS 
                            && (0 < ts));
                if ((checkTS 
                            && (aTimeStamp == ts))) {
                    // The connection was opened but not read, so it is closed before returning
                    // null.
                    this.closeConnection(cnx);
                    return null;
                }
                global::com.lornetro.util.rsrc.CXRsrcTextReadInfo read = com.lornetro.util.rsrc.CXRsrcTextUnicodeReader.readAll(cnx, this.pDefCharset);
                // The stored timestamp is the possibly truncated server value.
                result = new com.lornetro.util.rsrc.CXRsrcText(aPath, read, ts);
            }
            catch (global::System.Exception e_9) {
                // mapException turns the .NET exception into its Java form; anything that is not a
                // java.lang.Exception is rethrown unchanged.
                global::java.lang.Exception e = global::ikvm.runtime.Util.mapException(e_9) as global::java.lang.Exception;
                if ((e == null)) {
                    throw;
                }
                // The message uses the URL once it has been built, else the path string, else
                // "null"; if an override returns instead of throwing, the method returns null.
                this.throwExcepReadText((((aPath != null) 
                                ? ((url != null) 
                                    ? url.toString()
                                    : aPath.getFullPath())
                                : "null")), e);
            }
            return result;
        }
        
        /// <summary>
        /// Same flow and the same null-when-unchanged rule as the text reader, but the content is
        /// read as raw bytes by CXRsrcByteReader.
        /// </summary>
        private global::com.lornetro.util.rsrc.CXRsrcByte rsrcReadByte(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, long aTimeStamp, bool aForceSecondes, bool aFulPath) {
            global::com.lornetro.util.rsrc.CXRsrcByte result = null;
            java.net.URL url = null;
            try {
                aPath = this.checkUriPath(aPath, aFulPath);
                bool checkTS = (0 < aTimeStamp);
                url = this.urlNew(aPath);
                java.net.URLConnection cnx = this.openConnection(url);
                long ts = cnx.getLastModified();
                if (aForceSecondes) {
                    ts = ((ts/1000)*1000);
                    aTimeStamp = ((aTimeStamp/1000)*1000);
                }
                checkTS = (checkTS 
                            && (0 < ts));
                if ((checkTS 
                            && (aTimeStamp == ts))) {
                    this.closeConnection(cnx);
                    return null;
                }
                result = new com.lornetro.util.rsrc.CXRsrcByte(aPath, com.lornetro.util.rsrc.CXRsrcByteReader.readAll(cnx), ts);
            }
            catch (global::System.Exception e_5) {
                global::java.lang.Exception e = global::ikvm.runtime.Util.mapException(e_5) as global::java.lang.Exception;
                if ((e == null)) {
                    throw;
                }
                this.throwExcepReadByte((((aPath != null) 
                                ? ((url != null) 
                                    ? url.toString()
                                    : aPath.getFullPath())
                                : "null")), e);
            }
            return result;
        }
        
        /// <summary>
        /// Timestamp-only overloads pass false, so timestamps are compared to the exact
        /// millisecond.
        /// </summary>
        public virtual global::com.lornetro.util.rsrc.CXRsrc rsrcRead(string aRsrcPath, long aTimeStampSyst) {
            return this.rsrcRead(aRsrcPath, aTimeStampSyst, false);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcText rsrcReadTxt(string aRsrcPath, long aTimeStampSyst) {
            return this.rsrcReadTxt(aRsrcPath, aTimeStampSyst, false);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcByte rsrcReadByte(string aRsrcPath, long aTimeStampSyst) {
            return this.rsrcReadByte(aRsrcPath, aTimeStampSyst, false);
        }
        
        /// <summary>
        /// The string is wrapped in a CXRsrcUriPath, and the default directory is applied later in
        /// checkUriPath.
        /// </summary>
        public virtual global::com.lornetro.util.rsrc.CXRsrc rsrcRead(string aRsrcPath, long aTimeStampSyst, bool aForceSecond) {
            return this.rsrcRead(new com.lornetro.util.rsrc.CXRsrcUriPath(aRsrcPath), aTimeStampSyst, aForceSecond);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcText rsrcReadTxt(string aRsrcPath, long aTimeStampSyst, bool aForceSecond) {
            return this.rsrcReadTxt(new com.lornetro.util.rsrc.CXRsrcUriPath(aRsrcPath), aTimeStampSyst, aForceSecond);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcByte rsrcReadByte(string aRsrcPath, long aTimeStampSyst, bool aForceSecond) {
            return this.rsrcReadByte(new com.lornetro.util.rsrc.CXRsrcUriPath(aRsrcPath), aTimeStampSyst, aForceSecond);
        }
        
        /// <summary>
        /// Public path overloads always pass aFulPath false, so the default directory is prefixed.
        /// </summary>
        public virtual global::com.lornetro.util.rsrc.CXRsrc rsrcRead(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, long aTimeStamp, bool aForceSecondes) {
            return this.rsrcRead(aPath, aTimeStamp, aForceSecondes, false);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcText rsrcReadTxt(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, long aTimeStamp, bool aForceSecondes) {
            return this.rsrcReadTxt(aPath, aTimeStamp, aForceSecondes, false);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcByte rsrcReadByte(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, long aTimeStamp, bool aForceSecondes) {
            return this.rsrcReadByte(aPath, aTimeStamp, aForceSecondes, false);
        }
        
        /// <summary>
        /// Reads as text only when the mime type is known and is text; an unknown mime type is read
        /// as bytes, and a null path throws.
        /// </summary>
        private global::com.lornetro.util.rsrc.CXRsrc rsrcRead(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, long aTimeStamp, bool aForceSecondes, bool aFulPath) {
            if ((aPath != null)) {
                global::com.lornetro.util.rsrc.CXMimeType mi = aPath.getMimeType();
                if (((mi != null) 
                            && mi.isText())) {
                    return this.rsrcReadTxt(aPath, aTimeStamp, aForceSecondes, aFulPath);
                }
                return rsrcReadByte(aPath, aTimeStamp, aForceSecondes, aFulPath);
            }
            throw new java.lang.Exception((((aPath != null) 
                                ? "empty" 
                                : CXDescrUtil.DESCR_NULL) 
                            + " resource path"));
        }
        
        /// <summary>
        /// Rejects a null or invalid path, and a path with no name part, before combining a
        /// relative path with a non-empty default directory.
        /// </summary>
        private global::com.lornetro.util.rsrc.CXRsrcUriPath checkUriPath(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath, bool aFulPath) {
            if (((aPath == null) 
                        || !aPath.isValid())) {
                throw new java.lang.Exception((((aPath != null) 
                                ? "empty" 
                                : CXDescrUtil.DESCR_NULL) 
                            + " resource path"));
            }
            if (!aPath.hasName()) {
                throw new java.lang.Exception(("Bad resource path[" 
                                + (aPath.getFullPath() + "]")));
            }
            if ((!aFulPath 
                        && !this.pDefaultDirectory.isEmpty())) {
                aPath = new CXRsrcUriPath(this.pDefaultDirectory, aPath);
            }
            return aPath;
        }
        
        /// <summary>
        /// A malformed URL string throws here; inside the readers that error is wrapped by
        /// throwExcepRead*.
        /// </summary>
        protected internal virtual java.net.URL urlNew(global::com.lornetro.util.rsrc.CXRsrcUriPath aPath) {
            return new java.net.URL(aPath.getUrlStr(this.urlGetAddress()));
        }
        
        /// <summary>
        /// Only configures the connection (input on, output off, and timeouts only when nonzero);
        /// the network contact happens on the caller's first header or content access.
        /// </summary>
        protected internal virtual java.net.URLConnection openConnection(java.net.URL aUrl) {
            java.net.URLConnection cnx = aUrl.openConnection();
            cnx.setDoInput(true);
            cnx.setDoOutput(false);
            if ((0 != this.pReadTimeoutMs)) {
                cnx.setReadTimeout(this.pReadTimeoutMs);
            }
            if ((0 != this.pConnectTimeoutMs)) {
                cnx.setConnectTimeout(this.pConnectTimeoutMs);
            }
            return cnx;
        }
        
        /// <summary>
        /// HTTP connections are disconnected, while others have their input stream closed; failures
        /// are ignored so an unchanged result can still return null.
        /// </summary>
        private void closeConnection(java.net.URLConnection aCnx) {
            try {
                if ((aCnx is java.net.HttpURLConnection)) {
                    ((java.net.HttpURLConnection)(aCnx)).disconnect();
                }
                else {
                    aCnx.getInputStream().close();
                }
            }
            catch (global::System.Exception) {
            }
        }
        
        /// <summary>
        /// The base version always throws; subclasses may override it to change the message or the
        /// exception type.
        /// </summary>
        protected internal virtual void throwExcepReadText(string aUrl, java.lang.Exception e) {
            throw new java.lang.Exception(("Error reading text resource[" 
                            + (aUrl + "]")), e);
        }
        
        protected internal virtual void throwExcepReadByte(string aUrl, java.lang.Exception e) {
            throw new java.lang.Exception(("Error reading byte resource[" 
                            + (aUrl + "]")), e);
        }
        
        /// <summary>
        /// Uses the resource's stored path directly, without the default directory, and opens and
        /// closes a connection on every call; a null resource gives 0.
        /// </summary>
        public virtual long getTimeStamp(global::com.lornetro.util.rsrc.CXRsrc aRsrc) {
            if ((aRsrc == null)) {
                return 0;
            }
            java.net.URL url = this.urlNew(aRsrc.getPath());
            java.net.URLConnection cnx = this.openConnection(url);
            long ts = cnx.getLastModified();
            this.closeConnection(cnx);
            return ts;
        }
        
        /// <summary>
        /// Zero timeouts and no default directory.
        /// </summary>
        public CXRsrcProvider(java.nio.charset.Charset aDefCharset) : 
                this(0, 0, aDefCharset) {
        }
        
        /// <summary>
        /// The directory is cloned so changes to it don't reach the source provider, while the
        /// charset reference is shared; with a null source all fields keep their defaults and the
        /// charset stays null.
        /// </summary>
        protected internal CXRsrcProvider(CXRsrcProvider aProv) {
            this.pDefCharset = null;
            this.pReadTimeoutMs = 0;
            this.pConnectTimeoutMs = 0;
            this.pDefaultDirectory = new CXRsrcUriDir("");
            this.pCacheExpires = 0;
            if ((aProv != null)) {
                this.pReadTimeoutMs = aProv.pReadTimeoutMs;
                this.pConnectTimeoutMs = aProv.pConnectTimeoutMs;
                this.pDefaultDirectory = aProv.pDefaultDirectory.clone();
                this.pCacheExpires = aProv.pCacheExpires;
                this.pDefCharset = aProv.pDefCharset;
            }
        }
        
        public virtual bool isValid() {
            return true;
        }
        
        public virtual java.nio.charset.Charset getDefCharset() {
            return this.pDefCharset;
        }
        
        public virtual int getReadTimeout() {
            return this.pReadTimeoutMs;
        }
        
        public virtual int getConnectTimeout() {
            return this.pConnectTimeoutMs;
        }
        
        /// <summary>
        /// Returns the held instance, not a copy.
        /// </summary>
        public virtual CXRsrcUriDir getDefDirectory() {
            return this.pDefaultDirectory;
        }
        
        public virtual void setReadTimeout(int aReadTimeOutMs) {
            this.pReadTimeoutMs = aReadTimeOutMs;
        }
        
        public virtual void setConnectTimeout(int aConnectTimeOutMs) {
            this.pConnectTimeoutMs = aConnectTimeOutMs;
        }
        
        public virtual void setDefaultDirectory(string aPath) {
            this.setDefaultDirectory(new CXRsrcUriDir(aPath));
        }
        
        public virtual void setCacheExpires(int aExp) {
            this.pCacheExpires = aExp;
        }
        
        public virtual int cacheGetExpiresSec() {
            return this.pCacheExpires;
        }
        
        /// <summary>
        /// For example, 3600 makes cacheExpires true, -1 makes cacheNeverExpires true, and 0 makes
        /// cacheIsNoCache true.
        /// </summary>
        public virtual bool cacheExpires() {
            return (0 < this.pCacheExpires);
        }
        
        public virtual bool cacheNeverExpires() {
            return (this.pCacheExpires < 0);
        }
        
        public virtual bool cacheIsNoCache() {
            return !(0 != this.pCacheExpires);
        }
        
        /// <summary>
        /// Always combines the path with the default directory, even when it is empty; a null path
        /// gives null.
        /// </summary>
        public virtual string getUrlStrDef(string aPath) {
            return (((aPath == null) 
                        ? null
                        : new com.lornetro.util.rsrc.CXRsrcUriPath(this.pDefaultDirectory, aPath).getUrlStr(this.urlGetAddress())));
        }
        
        /// <summary>
        /// Re-reads using the resource's own stored path as a full path, so the directory isn't
        /// prefixed twice; it picks text or bytes from isText rather than the mime type, and
        /// passing false sends timestamp 0 so the content is always read.
        /// </summary>
        public virtual global::com.lornetro.util.rsrc.CXRsrc rsrcRead(global::com.lornetro.util.rsrc.CXRsrc aRsrc, bool aCheckTimeStamp) {
            if ((!com.lornetro.util.rsrc.CXRsrcProvider.assertionsDisabled 
                        && (aRsrc == null))) {
                throw new java.lang.AssertionError(((object)("Null resource")));
            }
            if (aRsrc.isText()) {
                return this.rsrcReadTxt(aRsrc.getPath(), (aCheckTimeStamp ? aRsrc.getTimeStampSyst() : 0L), false, true);
            }
            return this.rsrcReadByte(aRsrc.getPath(), (aCheckTimeStamp ? aRsrc.getTimeStampSyst() : 0L), false, true);
        }
        
        /// <summary>
        /// Goes through the string overload with timestamp 0, so the read is never skipped.
        /// </summary>
        public virtual global::com.lornetro.util.rsrc.CXRsrc rsrcRead(global::com.lornetro.util.rsrc.CXRsrcUriPath aRsrcPath) {
            return this.rsrcRead(aRsrcPath.getFullPath(), 0);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcByte rsrcReadByte(global::com.lornetro.util.rsrc.CXRsrcUriPath aRsrcPath) {
            return this.rsrcReadByte(aRsrcPath.getFullPath(), 0);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrc rsrcRead(string aRsrcPath) {
            return this.rsrcRead(aRsrcPath, 0);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcText rsrcReadTxt(string aRsrcPath) {
            return this.rsrcReadTxt(aRsrcPath, 0);
        }
        
        public virtual global::com.lornetro.util.rsrc.CXRsrcByte rsrcReadByte(string aRsrcPath) {
            return this.rsrcReadByte(aRsrcPath, 0);
        }
        
        /// <summary>
        /// Prefixes the default directory only when it is non-empty, then delegates to the subclass
        /// check.
        /// </summary>
        public virtual bool existsDef(string aPath) {
            return this.existsFulPath((((this.pDefaultDirectory.isEmpty()) 
                            ? new CXRsrcUriPath(aPath)
                            : new CXRsrcUriPath(this.pDefaultDirectory, aPath))));
        }
        
        /// <summary>
        /// Builds a diagnostic dump of a connection; the header and request-property sections each
        /// catch Java exceptions and append an "Error" line instead of failing the whole dump.
        /// </summary>
        protected internal virtual string connectionToString(java.net.URLConnection aCnx) {
            java.lang.StringBuilder sb = new java.lang.StringBuilder();
            sb.append("URL [").append(aCnx.getURL().toString()).append("\n");
            sb.append("ModifiedSince [").append(java.lang.String.valueOf(aCnx.getIfModifiedSince())).append("]\n");
            sb.append("Expiration [").append(java.lang.String.valueOf(aCnx.getExpiration())).append("]\n");
            sb.append("LastModified [").append(java.lang.String.valueOf(aCnx.getLastModified())).append("]\n");
            sb.append("UseCache [").append(java.lang.String.valueOf(aCnx.getUseCaches())).append("]\n");
            sb.append("ReadTimeout [").append(java.lang.String.valueOf(aCnx.getReadTimeout())).append("]\n");
            sb.append("ConnectTimeout [").append(java.lang.String.valueOf(aCnx.getConnectTimeout())).append("]\n");
            sb.append("Encoding [").append(aCnx.getContentEncoding()).append("]\n");
            sb.append("ContentLength [").append(java.lang.String.valueOf(aCnx.getContentLength())).append("]\n");
            sb.append("HEADER\n");
            try {
                // For HTTP, the status line is stored under a null key, so it is printed as values
                // only.
                for (global::java.util.Iterator it = aCnx.getHeaderFields().entrySet().iterator(); it.hasNext(); ) {
                    global::java.util.Map.Entry entry = ((global::java.util.Map.Entry)(it.next()));
                    sb.append("  ");
                    if ((entry.getKey() != null)) {
                        sb.append(((string)(entry.getKey())));
                    }
                    for (global::java.util.Iterator it2 = ((global::java.util.List)(entry.getValue())).iterator(); it2.hasNext(); ) {
                        sb.append("[").append(((string)(it2.next()))).append("]");
                    }
                    sb.append("\n");
                }
            }
            catch (global::System.Exception ex) {
                global::java.lang.Exception e = global::ikvm.runtime.Util.mapException(ex) as global::java.lang.Exception;
                if ((e == null)) {
                    throw;
                }
                sb.append("Error [").append(e.getMessage()).append("]\n");
            }
            sb.append("PROPERTIES\n");
            try {
                // getRequestProperties throws IllegalStateException once the connection is
                // connected, which lands in the catch below.
                for (global::java.util.Iterator it = aCnx.getRequestProperties().entrySet().iterator(); it.hasNext(); ) {
                    global::java.util.Map.Entry entry = ((global::java.util.Map.Entry)(it.next()));
                    sb.append("  ");
                    if ((entry.getKey() != null)) {
                        sb.append(((string)(entry.getKey())));
                    }
                    for (global::java.util.Iterator it2 = ((global::java.util.List)(entry.getValue())).iterator(); it2.hasNext(); ) {
                        sb.append("[").append(((string)(it2.next()))).append("]");
                    }
                    sb.append("\n");
                }
            }
            catch (global::System.Exception ex) {
                global::java.lang.Exception e = global::ikvm.runtime.Util.mapException(ex) as global::java.lang.Exception;
                if ((e == null)) {
                    throw;
                }
                sb.append("Error [").append(e.getMessage()).append("]\n");
            }
            return sb.toString();
        }
        
        /// <summary>
        /// Creates a builder with capacity 1024 when none is given; the charset is not included.
        /// </summary>
        public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB) {
            aSB = ((aSB != null) 
                        ? aSB
                        : new java.lang.StringBuilder(1024));
            CXDescrUtil.descrAddLine(aSB, "DefaultDirectory", this.pDefaultDirectory.getPath());
            CXDescrUtil.descrAddProp(aSB, "ReadTimeout", java.lang.String.valueOf(this.pReadTimeoutMs));
            CXDescrUtil.descrAddProp(aSB, "ConnectTimeout", java.lang.String.valueOf(this.pConnectTimeoutMs));
            CXDescrUtil.descrAddLine(aSB, "CacheExpires", this.pCacheExpires);
            return aSB;
        }

        static CXRsrcProvider() {
            // Reads the class's desired assertion status once when the type is first used.
            global::com.lornetro.util.rsrc.CXRsrcProvider.assertionsDisabled = !(global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::com.lornetro.util.rsrc.CXRsrcProvider).TypeHandle).desiredAssertionStatus());
        }
    }
}
