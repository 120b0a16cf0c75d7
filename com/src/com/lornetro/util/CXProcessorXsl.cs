using System;

namespace com.lornetro.util {
    /// <summary>
    /// Compiles one XSL stylesheet once and reuses it for many transforms; it is its own
    /// ErrorListener, so transformer messages are collected in a log.
    /// </summary>
    public class CXProcessorXsl : javax.xml.transform.ErrorListener {
        /// <summary>
        /// One shared factory for all instances; TransformerFactory is not documented as
        /// thread-safe, so concurrent construction shares it.
        /// </summary>
        private static javax.xml.transform.TransformerFactory sTransformerFactory = javax.xml.transform.TransformerFactory.newInstance();
        
        private java.lang.StringBuilder pLog;

        private javax.xml.transform.Transformer pTransformer;

        private javax.xml.transform.stream.StreamSource pXslSource;
        
        /// <summary>
        /// cp xsl en StreamSource
        /// </summary>
        /// <param name="aFile"> Fichier XSL
        /// @exception xxx si pb
        /// @return source</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static javax.xml.transform.stream.StreamSource newSource(java.io.File aFile) {
            // The FileInputStream is handed to the source; the caller closes it where needed.
            return new javax.xml.transform.stream.StreamSource(new java.io.FileInputStream(aFile));
        }

        private void setXslSource(javax.xml.transform.stream.StreamSource aXslSource) {
            pXslSource = aXslSource;
        }
        
        /// <returns> le fichier XSL
        /// </returns>
        private javax.xml.transform.stream.StreamSource getXslSource() {
            return pXslSource;
        }
        
        /// <returns> xsl
        /// </returns>
        private javax.xml.transform.Transformer getTransformer() {
            return pTransformer;
        }
        
        /// <summary>
        /// concatène log
        /// </summary>
        /// <param name="aText"> texte à ajouter</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addLog(string aText) {
            if ((pLog == null)) {
                pLog = new java.lang.StringBuilder();
            }
            // Every entry is prefixed with a newline, so the log text begins with '\n'.
            pLog.append('\n').append(aText);
        }
        
        /// <summary>
        /// raz log
        /// </summary>
        private void razLog() {
            // The log is dropped rather than emptied, so getLog returns null until the next
            // message.
            pLog = null;
        }
        
        /// <returns> un résultat de type StreamResult (en mémoire)
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static javax.xml.transform.stream.StreamResult newResultStr() {
            return new javax.xml.transform.stream.StreamResult(new java.io.StringWriter());
        }
        
        /// <summary>
        /// Enlève les erreurs et les paramètres
        /// </summary>
        /// <exception cref="java.lang.Exception">Si pb
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void raz() {
            // Called before every transform so parameters and messages from the previous run do
            // not leak into the next.
            getTransformer().clearParameters();
            razLog();
        }
        
        /// <summary>
        /// Charge le XSL
        /// </summary>
        /// <param name="aXslFile"> XSL à charger
        /// </param>
        /// <exception cref="javax.xml.transform.TransformerConfigurationException">Si pb Transformer
        /// </exception>
        /// <exception cref="java.lang.Exception">Si pb
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CXProcessorXsl(java.io.File aXslFile) {
            this.setXslSource(CXProcessorXsl.newSource(aXslFile));
            // Compiling here means a bad stylesheet fails at construction; compile messages go to
            // the factory's listener, since this instance is attached only afterwards.
            this.pTransformer = CXProcessorXsl.sTransformerFactory.newTransformer(getXslSource());
            getTransformer().setErrorListener(this);
        }
        
        /// <param name="exception">TransformerException
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public void error(javax.xml.transform.TransformerException exception) {
            // The message is logged and then rethrown, so an error aborts the transform; callers
            // can still read it through getLog.
            this.addLog(new java.lang.StringBuilder().append("XSL transform ERROR: ").append(com.lornetro.util.CException.eMiniInString(exception)).toString());
            throw exception;
        }
        
        /// <param name="exception">TransformerException
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public void fatalError(javax.xml.transform.TransformerException exception) {
            this.addLog(new java.lang.StringBuilder().append("XSL transform FATAL: ").append(com.lornetro.util.CException.eMiniInString(exception)).toString());
            throw exception;
        }
        
        /// <returns> log
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public string getLog() {
            // Null when nothing was logged since the last reset, not an empty string.
            return (pLog == null) ? null : pLog.ToString();
        }
        
        /// <returns> true si un log
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public bool hasLog() {
            return ((pLog != null) && (pLog.length() > 0)) != false;
        }
        
        /// <summary>
        /// transformer à partir d'un xsl en StreamSource
        /// </summary>
        /// <param name="aXmlFile"> XML en entrée
        /// </param>
        /// <param name="aParams"> params
        /// @exception java.lang.Exception si pb

        /// @return résultat de la transformation
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public string transformToStr(java.io.File aXmlFile, java.util.Properties aParams) {
            javax.xml.transform.stream.StreamResult sr = CXProcessorXsl.newResultStr();
            raz();
            // Keys and values are cast to string, so non-string entries in the Properties throw; a
            // null aParams throws as well.
            for (java.util.Iterator it = aParams.entrySet().iterator(); it.hasNext(); ) {
                java.util.Map.Entry me = (java.util.Map.Entry)it.next();
                getTransformer().setParameter(((string)(me.getKey())), ((string)(me.getValue())));
            }
            // The XML is read into an in-memory StringWriter, so the whole result is held in
            // memory.
            javax.xml.transform.stream.StreamSource xmlSource = CXProcessorXsl.newSource(aXmlFile);
            try {
                getTransformer().transform(xmlSource, sr);
            } finally {
                xmlSource.getInputStream().close();
            }
            return ((java.io.StringWriter)(sr.getWriter())).ToString();
        }
        
        /// <summary>
        /// transformer XML en chaîne
        /// </summary>
        /// <param name="aStream"> XML en entrée
        /// @exception java.lang.Exception si pb
        /// @return résultat de la transformation
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public string transformToStr(java.io.InputStream aStream) {
            javax.xml.transform.stream.StreamResult sr = CXProcessorXsl.newResultStr();
            raz();
            // The caller owns aStream and must close it.
            getTransformer().transform(new javax.xml.transform.stream.StreamSource(aStream), sr);
            return ((java.io.StringWriter)(sr.getWriter())).ToString();
        }
        
        /// <param name="exception">TransformerException
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        virtual public void warning(javax.xml.transform.TransformerException exception) {
            // Warnings are logged only, not thrown, so the transform continues.
            this.addLog(new java.lang.StringBuilder().append("XSL transform WARNING: ").append(com.lornetro.util.CException.eMiniInString(exception)).toString());
        }
    }
}
