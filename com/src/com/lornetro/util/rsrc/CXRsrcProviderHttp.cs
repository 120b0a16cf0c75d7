namespace com.lornetro.util.rsrc
{
    public partial class CXRsrcProviderHttp : com.lornetro.util.rsrc.CXRsrcProvider
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void pp()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 136, 162, 109
         })]
        public CXRsrcProviderHttp(string aHostName, int aPort, java.nio.charset.Charset aDefCharset)
            : this(aHostName, aPort, false, aDefCharset)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 133, 97, 67, 110, 118, 117, 124
         })]
        public CXRsrcProviderHttp(string aHostName, int aPort, bool aSecured, java.nio.charset.Charset aDefCharset)
            : this((com.lornetro.util.rsrc.CXRsrcUrlAddress)null, (com.lornetro.util.rsrc.CXHttpProxy)null, (com.lornetro.util.rsrc.CXHttpAuthentication)null, aDefCharset)
        {
            // Port 443 forces HTTPS, and port 80 forces HTTP even when aSecured is true. For
            // example, (true, 80) gives http on 80, (false, 443) gives https on 443, and (true,
            // 8443) gives https on 8443.
            int secured = ((aSecured && aPort != 80 || aPort == 443) ? 1 : 0);
            // Zero or a negative port falls back to the scheme default: (true, 0) gives https on
            // 443 and (false, 0) gives http on 80.
            int port = ((aPort > 0) ? aPort : ((secured != 0) ? 443 : 80));
            com.lornetro.util.rsrc.CXRsrcUrlAddress cXRsrcUrlAddress = ((secured == 0) ? new com.lornetro.util.rsrc.CXHttpAddress(aHostName, port) : new com.lornetro.util.rsrc.CXHttpsAddress(aHostName, port));
            // The address is stored without cloning, replacing the null that the chained
            // four-argument constructor set.
            setAddress(cXRsrcUrlAddress);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 131, 98, 235, 33, 104, 104, 232, 94, 115,
            115, 115
         })]
        public CXRsrcProviderHttp(com.lornetro.util.rsrc.CXRsrcUrlAddress aAddress, com.lornetro.util.rsrc.CXHttpProxy aProxy, com.lornetro.util.rsrc.CXHttpAuthentication aAuthentication, java.nio.charset.Charset aDefCharset)
            : base(aDefCharset)
        {
            pAddress = null;
            pAuthentication = null;
            pHttpProxy = null;
            // Each argument is cloned, so later changes to the caller's objects do not reach this
            // provider; a null argument stays null.
            pAddress = ((object)aAddress == null) ? null : aAddress.clone();
            pAuthentication = ((object)aAuthentication == null) ? null : aAuthentication.clone();
            pHttpProxy = ((object)aProxy == null) ? null : aProxy.clone();
        }

        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 120, 130, 104
         })]
        public virtual void setAddress(com.lornetro.util.rsrc.CXRsrcUrlAddress aAddress)
        {
            // Stores the reference as given, so the caller and this provider share the same
            // address object.
            pAddress = aAddress;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 129, 98, 234, 25, 104, 104, 232, 102, 100,
            125, 125, 157
         })]
        protected internal CXRsrcProviderHttp(com.lornetro.util.rsrc.CXRsrcProviderHttp aProv)
            : base(aProv)
        {
            pAddress = null;
            pAuthentication = null;
            pHttpProxy = null;
            if ((object)aProv != null)
            {
                // Deep copy: each non-null part is cloned so the two providers can be changed
                // independently.
                pAddress = ((object)aProv.pAddress == null) ? null : aProv.pAddress.clone();
                pAuthentication = ((object)aProv.pAuthentication == null) ? null : aProv.pAuthentication.clone();
                pHttpProxy = ((object)aProv.pHttpProxy == null) ? null : aProv.pHttpProxy.clone();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(105)]
        public virtual bool hasProxy()
        {
            // A proxy counts only if it reports itself valid. An invalid proxy is treated as no
            // proxy, which makes openConnection clear the proxy properties.
            if ((object)pHttpProxy != null && pHttpProxy.isValid())
            {
                return true;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(120)]
        public virtual bool hasAuthentication()
        {
            // An invalid authentication object is treated as absent, so no Authorization header is
            // sent.
            if ((object)pAuthentication != null && pAuthentication.isValid())
            {
                return true;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.io.IOException))]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 108, 66, 105, 103, 105, 120, 120, 159, 7,
            114, 146, 127, 0
         })]
        protected internal override java.net.URLConnection openConnection(java.net.URL aUrl)
        {
            // The connection object is created first, and the headers below are added to it before
            // it is returned for use.
            java.net.URLConnection uRLConnection = base.openConnection(aUrl);
            // These are the JVM's global system properties, so the values written here apply to
            // every HTTP connection in the process that reads them, not only this one.
            java.util.Properties properties = java.lang.System.getProperties();
            // Without a valid proxy, both properties are set to empty strings, clearing any values
            // an earlier provider left there.
            if (hasProxy())
            {
                ((java.util.Hashtable)properties).put((object)"http.proxyHost", (object)pHttpProxy.getHostName());
                ((java.util.Hashtable)properties).put((object)"http.proxyPort", (object)pHttpProxy.getTcpPortStr());
                if (pHttpProxy.hasAuthentication())
                {
                    // Proxy credentials are sent as a Proxy-Authorization header on this
                    // connection only, in the form the proxy object encodes them.
                    uRLConnection.setRequestProperty("Proxy-Authorization", pHttpProxy.getEncodedAuthorization());
                }
            }
            else
            {
                ((java.util.Hashtable)properties).put((object)"http.proxyHost", (object)"");
                ((java.util.Hashtable)properties).put((object)"http.proxyPort", (object)"");
            }
            // Server credentials do not depend on the proxy and are added whichever branch ran
            // above.
            if (hasAuthentication())
            {
                uRLConnection.setRequestProperty("Authorization", pAuthentication.getEncodedAuthorization());
            }
            return uRLConnection;
        }

        [IKVM.Attributes.LineNumberTableAttribute(130)]
        public virtual com.lornetro.util.rsrc.CXHttpAuthentication getAuthentication()
        {
            return pAuthentication;
        }

        [IKVM.Attributes.LineNumberTableAttribute(110)]
        public virtual com.lornetro.util.rsrc.CXHttpProxy getProxy()
        {
            return pHttpProxy;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(100)]
        public override bool isValid()
        {
            // Requires a non-null address that is itself valid, on top of the base provider's
            // checks. newHttpServerFromUrl relies on this to reject the addresses it builds.
            if (base.isValid() && (object)pAddress != null && pAddress.isValid())
            {
                return true;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(63)]
        public override com.lornetro.util.rsrc.CXRsrcProvider clone()
        {
            // Goes through the copy constructor, so the clone owns its own copies of address,
            // proxy and authentication.
            return new com.lornetro.util.rsrc.CXRsrcProviderHttp(this);
        }

        /// <summary>
        /// Uses port 80 with aSecured false, which always yields a plain HTTP address.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 137, 130, 109
         })]
        public CXRsrcProviderHttp(string aHostName, java.nio.charset.Charset aDefCharset)
            : this(aHostName, 80, aDefCharset)
        {
        }

        [IKVM.Attributes.LineNumberTableAttribute(72)]
        public override bool isLocal()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(78)]
        public override string urlGetAddress()
        {
            // Null when no address is set; otherwise the address object's own string form.
            return ((object)pAddress != null) ? pAddress.getAddress() : null;
        }

        [IKVM.Attributes.LineNumberTableAttribute(85)]
        public virtual com.lornetro.util.rsrc.CXRsrcUrlAddress getAddress()
        {
            return pAddress;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(95)]
        public virtual bool isSecured()
        {
            if ((object)pAddress != null)
            {
                // Decided by the address type, so a provider built for port 443 reports itself
                // secured even if aSecured was false.
                return pAddress.isSecured();
            }
            return false;
        }

        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 114, 162, 104
         })]
        public virtual void setProxy(com.lornetro.util.rsrc.CXHttpProxy aHttpProxy)
        {
            // Stored without cloning, as in setAddress; passing null removes the proxy.
            pHttpProxy = aHttpProxy;
        }

        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 111, 98, 104
         })]
        public virtual void setAuthentication(com.lornetro.util.rsrc.CXHttpAuthentication aAuthentication)
        {
            // Stored without cloning; passing null removes the credentials.
            pAuthentication = aAuthentication;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 104, 130, 111, 127, 19, 98
         })]
        protected internal override bool existsFulPath(com.lornetro.util.rsrc.CXRsrcUriPath aPath)
        {
            try
            {
                // The cast assumes an http or https URL. A failed cast, connection or status read
                // all end in the catch below.
                java.net.HttpURLConnection httpURLConnection = (java.net.HttpURLConnection)(object)openConnection(urlNew(aPath));
                // Only status 200 counts as present; any other code, such as 204 or 404, returns
                // false.
                return httpURLConnection.getResponseCode() == 200;
            }
            catch (System.Exception ex)
            {
                // Exceptions that map to java.lang.Exception become false; anything else is
                // rethrown.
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
            159, 101, 130, 103, 127, 8, 105, 127, 2, 127,
            1, 127, 2, 123
         })]
        public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
        {
            // Lines are collected in a separate builder and handed over together with aSB at the
            // end.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            // A missing address is shown as an empty string rather than left out.
            com.lornetro.util.CXDescrUtil.descrAddLine(stringBuilder, "Address", ((object)pAddress != null) ? pAddress.getAddress() : "");
            base.descrToBuilder(stringBuilder);
            // The yes/no line always appears, and the credentials' own text follows it only when
            // they are valid.
            com.lornetro.util.CXDescrUtil.descrAddLine(stringBuilder, "Authentication", hasAuthentication() ? "yes" : "no");
            if (hasAuthentication())
            {
                com.lornetro.util.CXDescrUtil.descrAddLine(stringBuilder, "Authentication", getAuthentication().toString());
            }
            com.lornetro.util.CXDescrUtil.descrAddLine(stringBuilder, "Proxy", hasProxy() ? "yes" : "no");
            if (hasProxy())
            {
                // The proxy's text is added as a line without a label.
                com.lornetro.util.CXDescrUtil.descrAddLine(stringBuilder, getProxy().toString());
            }
            return com.lornetro.util.CXDescrUtil.descrAddLine(aSB, stringBuilder);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.Exception))]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 97, 98, 99, 103, 99, 99, 99, 100, 110,
            100, 111, 110, 100, 141, 114, 110, 105, 107, 103,
            110, 107, 156, 191, 3, 3, 99, 159, 17, 131,
            107, 211, 143, 127, 28
         })]
        public static com.lornetro.util.rsrc.CXRsrcProviderHttp newHttpServerFromUrl(string aFullAddress, java.nio.charset.Charset aDefCharset)
        {
            // Stays null for a null address or an unrecognised scheme, which then ends in the
            // bad-server-address exception below.
            com.lornetro.util.rsrc.CXRsrcProviderHttp cXRsrcProviderHttp = null;
            if ((object)aFullAddress != null)
            {
                string hostName = null;
                int port = 0;
                string hostAndPath = null;
                int secured = 0;
                if (java.lang.String.instancehelper_startsWith(aFullAddress, "http://"))
                {
                    secured = 0;
                    hostAndPath = java.lang.String.instancehelper_substring(aFullAddress, com.lornetro.util.rsrc.CXHttpAddress.og);
                }
                else if (java.lang.String.instancehelper_startsWith(aFullAddress, "https://"))
                {
                    secured = 1;
                    // Cuts the prefix off by the length of CXHttpsAddress.PROTOCOL_URL.
                    hostAndPath = java.lang.String.instancehelper_substring(aFullAddress, com.lornetro.util.rsrc.CXHttpsAddress.oo);
                }
                if ((object)hostAndPath != null && java.lang.String.instancehelper_length(hostAndPath) != 0)
                {
                    // The first colon separates host from port. For example, in "host:8443/a" the
                    // colon is at 4, so hostName is "host" and the port text runs from 5 up to the
                    // slash at 9, giving 8443.
                    int colonPos = java.lang.String.instancehelper_indexOf(hostAndPath, ":");
                    if (colonPos != -1)
                    {
                        hostName = java.lang.String.instancehelper_substring(hostAndPath, 0, colonPos);
                        colonPos++;
                        // A colon with nothing after it, as in "host:", keeps port 0, which the
                        // constructor turns into 80 or 443.
                        if (colonPos < java.lang.String.instancehelper_length(hostAndPath))
                        {
                            int slashPos = java.lang.String.instancehelper_indexOf(hostAndPath, 47);
                            // Without a slash, the rest of the string is the port text, so
                            // "host:8080" gives 8080.
                            string portText = ((slashPos != -1) ? java.lang.String.instancehelper_substring(hostAndPath, colonPos, slashPos) : java.lang.String.instancehelper_substring(hostAndPath, colonPos));
                            try
                            {
                                port = java.lang.Integer.parseInt(portText);
                            }
                            catch (System.Exception ex)
                            {
                                java.lang.Exception mappedEx = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                                if (mappedEx == null)
                                {
                                    throw;
                                }
                                // A non-numeric port is reported with the whole original address;
                                // the parse error itself is not attached.
                                string message = new java.lang.StringBuilder().append("Bad tcp port number [").append(aFullAddress).append("]")
                                    .toString();
                                java.lang.Throwable.__n350b49d78442d68bfb57f494();
                                throw new java.lang.Exception(message);
                            }
                        }
                    }
                    else
                    {
                        // With no colon, the host runs up to the first slash, so "host/a/b" gives
                        // "host" and the port stays 0.
                        int slashPos = java.lang.String.instancehelper_indexOf(hostAndPath, 47);
                        hostName = ((slashPos != -1) ? java.lang.String.instancehelper_substring(hostAndPath, 0, slashPos) : hostAndPath);
                    }
                }
                if ((object)hostName != null)
                {
                    cXRsrcProviderHttp = new com.lornetro.util.rsrc.CXRsrcProviderHttp(hostName, port, secured != 0, aDefCharset);
                }
            }
            if ((object)cXRsrcProviderHttp == null || !cXRsrcProviderHttp.isValid())
            {
                string message = new java.lang.StringBuilder().append("Bad server address [").append(aFullAddress).append("]")
                    .toString();
                java.lang.Throwable.__n350b49d78442d68bfb57f494();
                throw new java.lang.Exception(message);
            }
            return cXRsrcProviderHttp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.CloneNotSupportedException))]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IKVM.Attributes.LineNumberTableAttribute(12)]
        public override object __n5a29863c39811c002e3c2751()
        {
            return clone();
        }

        /// <summary>
        /// Null until set by a constructor or setAddress; isValid, urlGetAddress, isSecured and
        /// descrToBuilder each check for null.
        /// </summary>
        private com.lornetro.util.rsrc.CXRsrcUrlAddress pAddress;

        /// <summary>
        /// Optional; it is used only while its own isValid returns true.
        /// </summary>
        private com.lornetro.util.rsrc.CXHttpAuthentication pAuthentication;

        /// <summary>
        /// Optional; it is used only while its own isValid returns true, otherwise openConnection
        /// clears the proxy properties.
        /// </summary>
        private com.lornetro.util.rsrc.CXHttpProxy pHttpProxy;

        [IKVM.Attributes.HideFromJava]
        static CXRsrcProviderHttp()
        {
            com.lornetro.util.rsrc.CXRsrcProvider.pn();
        }
    }
}
