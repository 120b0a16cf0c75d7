/*
 * Holds the pool definitions as an XML document, parsed from a string in the constructor and
 * dropped by dispose. Callers read the "entries" elements from it, get a serialized copy with
 * password text masked for display, or dump it to the tracer at level 9. The description methods
 * report whether a document is held and how many entries it has, writing a short exception text in
 * place of the count if counting fails.
 */
using System;
using IKVM.Runtime;


#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	public class CSadfsqPoolDefs : com.lornetro.x3.comm.client.sadfsq.pool.CPoolObjectBase
	{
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
		public const string TAG_ENTRIES = "entries";
		public const string TAG_POOL = "pool";
		/// <summary>
		/// Set only by the constructor and cleared by dispose, which makes hasConfigDocument return
		/// false. getPoolEntriesDefs and getShowableDefs call through it directly, so they rely on
		/// it being set.
		/// </summary>
		internal com.lornetro.util.xml.CLDomDocument pDefsDoml;
		public const string ATTR_ID = "id";

		/// <summary>
		/// The field is set to null before parsing, so whatever the parser returns becomes the held
		/// document. traceEndConstructor runs only after that step has finished.
		/// </summary>
		public CSadfsqPoolDefs(com.lornetro.x3.comm.client.sadfsq.pool.CPoolObjectBase aFather, string aId, string aXmlPoolDefs)
			: base(aFather, com.lornetro.util.CObjectBase.buildObjectBaseId(aId, ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPoolDefs>.Value))
		{
			pDefsDoml = null;
			initDefsDom(aXmlPoolDefs);
			traceEndConstructor();
		}

		/// <summary>
		/// The list comes from the held document, so it holds only elements tagged "entries".
		/// </summary>
		internal virtual com.lornetro.util.xml.CLDomNodeList getPoolEntriesDefs()
		{
			return getDefsDom().getElementsByTagName(TAG_ENTRIES);
		}

		private void initDefsDom(string aXmlPoolDefs)
		{
			// The parser is given this object's tracer, so any tracing it does goes to the same
			// output as this object.
			com.lornetro.util.xml.CLDomParser cLDomParser = new com.lornetro.util.xml.CLDomParser(getTracer());
			setDefsDom(cLDomParser.parse(aXmlPoolDefs));
		}

		internal virtual bool hasConfigDocument()
		{
			return pDefsDoml != null;
		}

		internal virtual com.lornetro.util.xml.CLDomDocument getDefsDom()
		{
			return pDefsDoml;
		}

		/// <summary>
		/// Changes aDoc in place by replacing each matching element's text with "***".
		/// getShowableDefs passes it a copy so the held document keeps its real values. Null items
		/// in the list are skipped.
		/// </summary>
		private void maskTextOfAllElmt(com.lornetro.util.xml.CLDomDocument aDoc, string aTagName)
		{
			com.lornetro.util.xml.CLDomNodeList cLDomNodeList = ((com.lornetro.util.xml.CLDomNode)aDoc).getAllSubNodesByTagName(aTagName);
			if (cLDomNodeList.getLength() > 0)
			{
				java.util.Iterator iterator = cLDomNodeList.iterator();
				while (iterator.hasNext())
				{
					com.lornetro.util.xml.CLDomElement cLDomElement = (com.lornetro.util.xml.CLDomElement)iterator.next();
					if (cLDomElement != null)
					{
						((com.lornetro.util.xml.CLDomNode)cLDomElement).setText("***");
					}
				}
			}
		}

		private void setDefsDom(com.lornetro.util.xml.CLDomDocument aConfigDocument)
		{
			pDefsDoml = aConfigDocument;
		}

		private void traceDump(com.lornetro.util.xml.CLDomDocument aDoc)
		{
			// The whole dump is built only when level 9 passes the filter. The buffer taken from
			// the tracer is handed back after tracing, so each pop is paired with a push.
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_TRACEDUMP);
				cTraceBuffer.append("\n-------------------------------------------------------------\n");
				cTraceBuffer.append(((com.lornetro.util.xml.CLDomNode)aDoc).getNodeJavaId());
				cTraceBuffer.append("\n-------------------------------------------------------------\n");
				cTraceBuffer.append(new com.lornetro.util.xml.CXmlFormater().format(((com.lornetro.util.xml.CLDomNode)aDoc).serialize()));
				cTraceBuffer.append("\n-------------------------------------------------------------\n");
				cTraceBuffer.append(aDoc.dump());
				cTraceBuffer.append("\n-------------------------------------------------------------\n");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		/// <summary>
		/// Always writes the has-config flag. The entry count is added only when a document is
		/// held.
		/// </summary>
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_HASCONFIG, hasConfigDocument());
			if (hasConfigDocument())
			{
				try
				{
					com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_NBENTRIES, getDefsDom().getElementsByTagName(TAG_ENTRIES).getLength());
				}
				catch (System.Exception aE)
				{
					// Only Java exceptions are caught and turned into a short message in place of
					// the count. Any other exception is rethrown unchanged.
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(aE, ByteCodeHelper.MapFlags.None);
					if (ex != null)
					{
						com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_NBENTRIES, com.lornetro.util.CException.eMiniInString(ex));
					}
					else
					{
						throw;
					}
				}
			}
			return aSB;
		}

		/// <summary>
		/// Writes the same two items as addDescrInSB, but into a trace buffer. There the error
		/// message is passed as a one-element string array.
		/// </summary>
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr(LIB_HASCONFIG, hasConfigDocument());
			if (hasConfigDocument())
			{
				try
				{
					aTB.appendDescr(LIB_NBENTRIES, getDefsDom().getElementsByTagName(TAG_ENTRIES).getLength());
				}
				catch (System.Exception aE)
				{
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(aE, ByteCodeHelper.MapFlags.None);
					if (ex != null)
					{
						aTB.appendDescr(LIB_NBENTRIES, new string[] { com.lornetro.util.CException.eMiniInString(ex) });
					}
					else
					{
						throw;
					}
				}
			}
			return aTB;
		}

		/// <summary>
		/// Drops the document only. The father link is not touched here.
		/// </summary>
		internal override void dispose()
		{
			pDefsDoml = null;
		}

		internal virtual com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPool getFatherPool()
		{
			// The cast throws if the father is not a CSadfsqPool.
			return (com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPool)getFatherBase();
		}

		internal virtual string getShowableDefs()
		{
			com.lornetro.util.xml.CLDomDocument cLDomDocument = new com.lornetro.util.xml.CLDomDocument(pTracer);
			// A deep import into a fresh document, so the masking below works on a copy. For
			// example, a password element holding "x" comes out as "***" while getDefsDom still
			// holds "x".
			com.lornetro.util.xml.CLDomNode aNode = cLDomDocument.importNode((com.lornetro.util.xml.CLDomNode)getDefsDom().getDocumentElement(), true);
			cLDomDocument.appendChild(aNode);
			// Only elements tagged "password" and "ospassword" are masked. Other elements keep
			// their text.
			maskTextOfAllElmt(cLDomDocument, "password");
			maskTextOfAllElmt(cLDomDocument, "ospassword");
			return ((com.lornetro.util.xml.CLDomNode)cLDomDocument).serialize(com.lornetro.util.xml.CLDomOutputFormat.getOutputFormatForSubTree());
		}

		internal virtual bool hasFatherPool()
		{
			return hasFather();
		}

		internal virtual void traceDump()
		{
			// Dumps the held document, which is the one pDefsDoml points to.
			traceDump(pDefsDoml);
		}

		public override com.lornetro.util.xml.CLDomElement addDescrInDOM(com.lornetro.util.xml.CLDomElement clde)
		{
			return base.addDescrInDOM(clde);
		}

		public override com.lornetro.util.xml.CLDomElement addDescrInDOM(com.lornetro.util.xml.CLDomElement aDescrElement, string aTagName)
		{
			return base.addDescrInDOM(aDescrElement, aTagName);
		}

		public override com.lornetro.util.xml.CLDomElement toXmlDescr()
		{
			return base.toXmlDescr();
		}

		public CSadfsqPoolDefs(com.lornetro.util.CObjectBase aFather, string aId, string aXmlPoolDefs)
			: this((com.lornetro.x3.comm.client.sadfsq.pool.CPoolObjectBase)aFather, aId, aXmlPoolDefs)
		{
		}
	}
}
