/*
 * Keeps one pool's configuration as an XML document whose root is a pool element holding one
 * entries element per definition, and mirrors that document in a file on disk. The constructor
 * picks the file and calls initialiseConfig, which either parses the file or creates an empty
 * document and writes it. From then on every add, remove or update changes the in-memory document
 * and then rewrites the whole file through commit and saveConfig. Trace output and the showable
 * form work on a copy in which password and ospassword texts are replaced by asterisks, leaving
 * the live document unchanged.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using java.@lang;
using java.io;
using java.util;
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
    public class CLornetroPoolDefs : CPoolObjectBase
    {
        /// <summary>
        /// Prefix and suffix joined around the pool id by buildConfigFileName: id "p1" gives
        /// "adxpoolconfig_p1.xml".
        /// </summary>
        internal const string FILE_NAME_PREFIX = "adxpoolconfig_";

        internal const string FILE_NAME_SUFFIX = ".xml";

        internal const string LABEL_PATH = "fileconfigpath";

        internal const string LIB_ENTRIESID = "entriesId";

        internal const string LIB_HASCONFIG = "hasConfigDoc";

        internal const string LIB_METHOD_ADD = "addOnePoolEntriesDef";

        internal const string LIB_METHOD_INITCONF = "initialiseConfig";

        internal const string LIB_METHOD_REMOVE = "removeOnePoolEntriesDef";

        internal const string LIB_METHOD_SAVECONF = "saveConfig";

        internal const string LIB_METHOD_TRACEDUMP = "traceDump";

        internal const string LIB_METHOD_UPDATE = "updatePoolEntriesDef";

        internal const string LIB_NBENTRIES = "nbEntries";

        /// <summary>
        /// Name of the system property whose value, when set, is used as a subfolder of the
        /// constructor's path for a preferred config file.
        /// </summary>
        internal const string USER_DIR_CONF = "all.host.custom.config.subpath";

        internal const string TAG_ENTRIES = "entries";

        internal const string TAG_POOL = "pool";

        /// <summary>
        /// Live configuration document; set during construction and cleared by dispose, so
        /// hasConfigDocument is false only after dispose.
        /// </summary>
        internal CLDomDocument pConfigDocument;

        /// <summary>
        /// File the document is read from and saved to; fixed once in the constructor.
        /// </summary>
        internal File pFileConfig;

        /// <summary>
        /// Value of the custom-config system property at construction, or null when it is not set.
        /// </summary>
        private string pDevDirConf;

        [LineNumberTable(282)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CLDomNodeList getPoolEntriesDefs()
        {
            // Searches the whole document by tag name, so it returns every entries element, in
            // document order.
            return getConfigDocument().getElementsByTagName("entries");
        }

        [LineNumberTable(new byte[] { 159, 67, 66, 135, 148, 137, 109, 141 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual string getShowableSerializedDef()
        {
            // Works on a deep copy of the root so masking cannot alter the live configuration.
            CLDomDocument showableDoc = new CLDomDocument();
            CLDomNode rootCopy = showableDoc.importNode((CLDomNode)getConfigDocument().getDocumentElement(), true);
            showableDoc.appendChild(rootCopy);
            // Both masks run on the copy before it is serialized, so the returned text never shows
            // those element texts.
            maskTextOfAllElmt(showableDoc, "password");
            maskTextOfAllElmt(showableDoc, "ospassword");
            return ((CLDomNode)showableDoc).serialize(CLDomOutputFormat.getOutputFormatForSubTree());
        }

        [LineNumberTable(new byte[] { 159, 105, 130, 105, 115, 201, 255, 26, 69, 227, 61, 130, 188, 127, 2 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // Adds the document flag, the entries count and the absolute file path to the base
            // description.
            base.addDescrInTB(aTB);
            aTB.appendDescr("hasConfigDoc", hasConfigDocument());
            if (hasConfigDocument())
            {
                // A failure while counting entries is written into the description as text instead
                // of ending the trace.
                try
                {
                    aTB.appendDescr("nbEntries", getConfigDocument().getElementsByTagName("entries").getLength());
                }
                catch (java.lang.Exception aE)
                {
                    aTB.appendDescr("nbEntries", new string[1] { CException.eMiniInString(aE) });
                }
            }
            aTB.appendDescr("fileconfigpath", new string[1] { pFileConfig.getAbsolutePath() });
            return aTB;
        }

        [LineNumberTable(new byte[] { 159, 37, 162, 144, 109, 109, 119, 112, 205, 152, 249, 69, 227, 61, 130, 159, 10 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        internal virtual void removeOnePoolEntriesDef(string aPoolEntriesId)
        {
            // At trace level 9 a buffer is taken, filled and traced, then handed back with
            // pushTraceBuffer; the same pattern appears in each traced method.
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("removeOnePoolEntriesDef");
                traceBuffer.appendDescr("entriesId", new string[1] { aPoolEntriesId });
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            try
            {
                // Only the first entries element with this id is removed; if an id was added
                // twice, the later copy stays.
                CLDomNode entriesNode = (CLDomNode)getConfigDocument().getFirstElementByTagNameAndId("entries", aPoolEntriesId);
                entriesNode.detachMe();
                // The change is written to disk at once, before the method returns.
                commit();
            }
            catch (CException e)
            {
                // Any CException from the lookup, detach or save is wrapped as a configuration
                // error carrying the id.
                throw new CCommException(CCommException.ERR_CONFIG, e, "can't remove def " + aPoolEntriesId);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 118, 98, 245, 47, 232, 69, 168, 232, 74, 145, 105, 155, 168, 118, 185, 136, 103 })]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        public CLornetroPoolDefs(CPoolObjectBase aFather, string aId, File aPath)
            : base(aFather, CObjectBase.buildObjectBaseId(aId, ClassLiteral<CLornetroPoolDefs>.Value))
        {
            pConfigDocument = null;
            pFileConfig = null;
            pDevDirConf = null;
            // Read once here; later changes to the property do not affect this instance.
            pDevDirConf = java.lang.System.getProperty("all.host.custom.config.subpath");
            if (pDevDirConf != null)
            {
                // With the property set to "dev" and id "p1", this names
                // aPath/dev/adxpoolconfig_p1.xml.
                pFileConfig = new File(aPath, buildConfigFileNameUser(aId));
            }
            else
            {
                pFileConfig = null;
            }
            // Falls back to aPath/adxpoolconfig_<id>.xml when no property is set or the preferred
            // file does not exist.
            if (pFileConfig == null || !pFileConfig.exists())
            {
                pFileConfig = new File(aPath, buildConfigFileName(aId));
            }
            // After this call a document is loaded and the file exists, since a missing file is
            // created with an empty pool root.
            initialiseConfig();
            traceEndConstructor();
        }

        [Throws(new string[] { "com.lornetro.util.CException" })]
        [LineNumberTable(new byte[] { 159, 12, 130, 104, 144, 109, 109, 119, 112, 141, 104, 106 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void updatePoolEntriesDef(CLDomElement aElementDef)
        {
            // The id is read from the new definition, so it must match the id of the definition
            // being replaced.
            string attributeId = aElementDef.getAttributeId();
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("updatePoolEntriesDef");
                traceBuffer.appendDescr("entriesId", new string[1] { attributeId });
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            // Remove and add each commit, so the file is written twice and the removal is already
            // on disk before the add runs.
            removeOnePoolEntriesDef(attributeId);
            addOnePoolEntriesDef(aElementDef);
        }

        [LineNumberTable(new byte[] { 159, 98, 66, 136, 144, 109, 109, 119, 112, 237, 70, 206, 211, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        public virtual void addOnePoolEntriesDef(CLDomElement aElementDef)
        {
            // No check for an existing id; adding the same id twice leaves two entries elements in
            // the file.
            string attributeId = aElementDef.getAttributeId();
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("addOnePoolEntriesDef");
                traceBuffer.appendDescr("entriesId", new string[1] { attributeId });
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            // The element is imported into the config document, which the append on the next line
            // needs, and is appended as the last child of the pool root.
            CLDomNode importedNode = getConfigDocument().importNode((CLDomNode)aElementDef);
            getConfigDocument().getDocumentElement().appendChild(importedNode);
            commit();
        }

        [LineNumberTable(new byte[] { 159, 88, 162, 105, 159, 16 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string buildConfigFileNameUser(string aId)
        {
            // Returns a path relative to the constructor's folder, or null, which the constructor
            // treats as no preferred file.
            if (pDevDirConf != null)
            {
                return pDevDirConf + File.separatorChar + buildConfigFileName(aId);
            }
            return null;
        }

        [LineNumberTable(new byte[] { 159, 90, 130, 105, 109, 105, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string buildConfigFileName(string aId)
        {
            // Builds prefix, id and suffix; a null id gives the text "null" in the name.
            StringBuilder fileName = new StringBuilder(64);
            fileName.append("adxpoolconfig_");
            fileName.append(aId);
            fileName.append(".xml");
            return fileName.toString();
        }

        [LineNumberTable(new byte[] { 159, 52, 130, 145, 144, 109, 109, 127, 2, 112, 173, 141, 201, 173 })]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CLDomDocument initialiseConfig()
        {
            // A missing file is not an error: an empty document with only a pool root is created
            // and written, so the file exists afterwards.
            if (!pFileConfig.exists())
            {
                if (pTracer.traceLevelFilter(9))
                {
                    CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                    traceBuffer.appendMethodName("initialiseConfig");
                    traceBuffer.appendDescr("fileconfigpathdoesn't exist", new string[1] { pFileConfig.getAbsolutePath() });
                    pTracer.trace(this, 9, traceBuffer);
                    pTracer.pushTraceBuffer(traceBuffer);
                }
                setConfigDocument(createEmptyConfigDoc());
                saveConfig();
            }
            else
            {
                // Parsing failures surface as a CCommException from readConfig and stop
                // construction.
                pConfigDocument = readConfig();
            }
            // The constructor ignores this return value; callers use getConfigDocument.
            return pConfigDocument;
        }

        [LineNumberTable(343)]
        internal virtual bool hasConfigDocument()
        {
            return pConfigDocument != null;
        }

        [LineNumberTable(289)]
        internal virtual CLDomDocument getConfigDocument()
        {
            return pConfigDocument;
        }

        [LineNumberTable(new byte[] { 159, 85, 130, 105 })]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void commit()
        {
            // Every change persists the whole document; there is no partial write or batching.
            saveConfig();
        }

        [LineNumberTable(new byte[] { 159, 28, 66, 147, 109, 109, 127, 31, 127, 2, 112, 237, 69, 141, 141, 255, 5, 69, 227, 61, 130, 154 })]
        [Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void saveConfig()
        {
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("saveConfig");
                // The second value is the document's description, or an empty string when no
                // document is loaded.
                traceBuffer.appendDescr("hasConfigDoc", new string[2] { java.lang.String.valueOf(hasConfigDocument()), !hasConfigDocument() ? "" : ((CLDomNode)pConfigDocument).toStringDescr() });
                traceBuffer.appendDescr("fileconfigpath", new string[1] { pFileConfig.getAbsolutePath() });
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            try
            {
                // The document is serialized, reformatted by CXmlFormater and written over the
                // file in one call.
                string configXml = ((CLDomNode)getConfigDocument()).serialize();
                configXml = new CXmlFormater().format(configXml);
                CFileFacilities.putFileData(pFileConfig, configXml);
            }
            catch (java.lang.Exception e)
            {
                // Any failure in those steps is rethrown as CANT_WRITE_FILE with the absolute
                // path.
                throw new CCommException(CCommException.CANT_WRITE_FILE, e, pFileConfig.getAbsolutePath());
            }
        }

        [LineNumberTable(new byte[] { 159, 83, 98, 114, 115 })]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CLDomDocument createEmptyConfigDoc()
        {
            // The new document is given the tracer, unlike the copies built for masking.
            CLDomDocument configDoc = new CLDomDocument(pTracer);
            CLDomNode poolNode = (CLDomNode)configDoc.createElement("pool");
            configDoc.appendChild(poolNode);
            return configDoc;
        }

        [LineNumberTable(new byte[] { 159, 21, 66, 104 })]
        private void setConfigDocument(CLDomDocument aConfigDocument)
        {
            pConfigDocument = aConfigDocument;
        }

        [LineNumberTable(new byte[] { 159, 44, 66, 114, 159, 20, 130 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        private CLDomDocument readConfig()
        {
            try
            {
                CLDomParser parser = new CLDomParser(pTracer);
                // The whole file is read into a string first, then parsed from a StringReader.
                return parser.parse(pTracer, (Reader)new StringReader(readConfigXml()));
            }
            catch (java.lang.Exception e)
            {
                // Errors are reported with the absolute path of the file being read.
                string absolutePath = pFileConfig.getAbsolutePath();
                throw new CCommException(CCommException.ERR_CONFIG, e, absolutePath);
            }
        }

        [LineNumberTable(new byte[] { 159, 40, 98, 159, 8, 130 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "com.lornetro.util.CException" })]
        private string readConfigXml()
        {
            try
            {
                // Read errors are rethrown as CANT_READ_FILE with the file's absolute path.
                return CFileFacilities.getFileDataString(pFileConfig);
            }
            catch (java.lang.Exception e)
            {
                string absolutePath = pFileConfig.getAbsolutePath();
                throw new CCommException(CCommException.CANT_READ_FILE, e, absolutePath);
            }
        }

        [LineNumberTable(new byte[] { 159, 62, 66, 169, 138, 136, 137, 109, 132, 206 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void maskTextOfAllElmt(CLDomDocument aDoc, string aTagName)
        {
            CLDomNodeList allSubNodesByTagName = ((CLDomNode)aDoc).getAllSubNodesByTagName(aTagName);
            // Returns at once when no element has this tag.
            if (allSubNodesByTagName.getLength() <= 0)
            {
                return;
            }
            Iterator iterator = allSubNodesByTagName.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                CLDomElement element = (CLDomElement)iterator.next();
                // Null list items are skipped; each found element's text becomes "***" whatever it
                // held.
                if (element != null)
                {
                    ((CLDomNode)element).setText("***");
                }
            }
        }

        [LineNumberTable(new byte[] { 159, 18, 162, 147, 109, 109, 109, 110, 109, 120, 109, 110, 109, 112, 175 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceDump(CLDomDocument aDoc)
        {
            if (pTracer.traceLevelFilter(9))
            {
                // Builds a masked copy; a document without a root yields an empty copy, which
                // still serializes.
                CLDomDocument maskedDoc = new CLDomDocument();
                CLDomNode rootNode = (CLDomNode)aDoc.getDocumentElement();
                if (rootNode != null)
                {
                    maskedDoc.appendChild(maskedDoc.importNode(rootNode, true));
                }
                maskTextOfAllElmt(maskedDoc, "password");
                maskTextOfAllElmt(maskedDoc, "ospassword");
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("traceDump");
                traceBuffer.append("\n-------------------------------------------------------------\n");
                // The node id printed is that of the live document, while the XML and dump below
                // come from the masked copy.
                traceBuffer.append(((CLDomNode)aDoc).getNodeJavaId());
                traceBuffer.append("\n-------------------------------------------------------------\n");
                traceBuffer.append(new CXmlFormater().format(((CLDomNode)maskedDoc).serialize()));
                traceBuffer.append("\n-------------------------------------------------------------\n");
                traceBuffer.append(maskedDoc.dump());
                traceBuffer.append("\n-------------------------------------------------------------\n");
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 111, 66, 105, 114, 201, 255, 25, 69, 227, 61, 130, 178, 119 })]
        public override StringBuilder addDescrInSB(StringBuilder aSB)
        {
            // Same content as addDescrInTB, written into a StringBuilder instead of a trace
            // buffer.
            base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, "hasConfigDoc", hasConfigDocument());
            if (hasConfigDocument())
            {
                try
                {
                    CStringFacilities.addInStringDescr(aSB, "nbEntries", getConfigDocument().getElementsByTagName("entries").getLength());
                }
                catch (java.lang.Exception aE)
                {
                    CStringFacilities.addInStringDescr(aSB, "nbEntries", CException.eMiniInString(aE));
                }
            }
            CStringFacilities.addInStringDescr(aSB, "fileconfigpath", pFileConfig.getAbsolutePath());
            return aSB;
        }

        [LineNumberTable(new byte[] { 159, 80, 130, 104, 104 })]
        protected internal override void dispose()
        {
            // Drops the document and file; later calls that need them fail, while the descriptions
            // skip the document part.
            pConfigDocument = null;
            pFileConfig = null;
        }

        [LineNumberTable(261)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual CLornetroPool getFatherPool()
        {
            // The cast assumes the father passed to the constructor is a CLornetroPool.
            return (CLornetroPool)getFatherBase();
        }

        [LineNumberTable(351)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool hasFatherPool()
        {
            // Delegates to the base check, without testing whether the father is a CLornetroPool.
            return hasFather();
        }

        [LineNumberTable(new byte[] { 159, 20, 162, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void traceDump()
        {
            // Dumps the live document; nothing is written when the trace level filter rejects
            // level 9.
            traceDump(pConfigDocument);
        }
    }
}
