/*
 * Wraps one pool-entries definition XML element and reads its host, port and entry count lazily
 * from child elements, caching each value after its first read. The constructor sets null or -1 as
 * the markers that the getters treat as not yet read. Reads go through getStrValue, which takes
 * the text of the first child with the given tag, and getIntValue, which parses that text. Any
 * Java exception along the way is traced and rethrown as a CCommException carrying ERR_CONFIG. The
 * element can also be copied into a new document, or pretty-printed into descriptions.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	public class CPoolEntriesDef : CPoolObjectBase
	{
		[LineNumberTable(new byte[]
		{
			159, 116, 98, 137, 146
		})]
		internal virtual string getHost()
		{
			// A failed read throws before assignment and leaves pHost null, so the next call tries
			// again.
			if (pHost == null)
			{
				pHost = getStrValue("host");
			}
			return pHost;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 138, 146
		})]
		internal virtual int getNbEntries()
		{
			// -1 means not read. A definition whose nbentries text is literally -1 is therefore
			// parsed again on every call, giving the same -1 each time.
			if (this.pNbEntries == -1)
			{
				this.pNbEntries = getIntValue("nbentries");
			}
			return this.pNbEntries;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 105, 66, 138, 146
		})]
		internal virtual int getPort()
		{
			if (this.pPort == -1)
			{
				this.pPort = getIntValue("port");
			}
			return this.pPort;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 114, 117
		})]
		internal virtual CLDomDocument getDom()
		{
			// Importing with true copies the whole subtree into a new document, so the caller gets
			// a standalone copy of the definition.
			CLDomDocument clddoc = new CLDomDocument(pTracer);
			clddoc.appendChild(clddoc.importNode(pElementDef, true));
			return clddoc;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 137, 135, 109, 103
		})]
		private string dumpElementDef()
		{
			// Lets a description of an object without a definition element return a marker text
			// instead of failing.
			if (pElementDef == null)
			{
				return "pElementDef is null";
			}
			string text = pElementDef.serialize();
			CXmlFormater cxmlFormater = new CXmlFormater();
			return cxmlFormater.format(text);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 102, 162, 159, 14, 130, 127, 
			19
		})]
		private string getStrValue(string aTagName)
		{
			try
			{
				return pElementDef.getFirstChildElmtByTagName(aTagName).getTextValue();
			}
			catch (global::System.Exception ex)
			{
				// Java exceptions, for example one raised while finding the child or reading its
				// text, are traced with the tag name and wrapped. An exception that does not map
				// to a Java exception is rethrown unchanged.
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				pTracer.trace(this, "getStrValue" + CStringFacilities.toStringDescr("TagName", aTagName), e);
				throw new CCommException(CCommException.ERR_CONFIG, e);
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 109, 98, 159, 9, 130, 127, 19
		})]
		private int getIntValue(string aTagName)
		{
			try
			{
				// Text such as "abc" makes parseInt throw; that exception is traced with the tag
				// name and rethrown as a configuration CCommException.
				return Integer.parseInt(getStrValue(aTagName));
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				pTracer.trace(this, "getIntValue" + CStringFacilities.toStringDescr("TagName", aTagName), e);
				throw new CCommException(CCommException.ERR_CONFIG, e);
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 235, 51, 136, 136, 
			232, 74, 136, 105
		})]
		internal CPoolEntriesDef(CSadfsqPool aPool, string aId, CLDomElement aElementDef) : base(aPool, aId)
		{
			// These markers are what the getters check, so they must stay null and -1 for lazy
			// loading to work.
			this.pHost = null;
			this.pNbEntries = -1;
			this.pPort = -1;
			this.pElementDef = aElementDef;
			// Runs after every field is set, so the end-of-constructor trace can include the
			// formatted element.
			this.traceEndConstructor();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 126, 98, 105, 117
		})]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// The formatted XML goes on its own line after the base description.
			aSB.append('\n').append(dumpElementDef());
			return aSB;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 123, 98, 105, 117
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.append('\n').append(dumpElementDef());
			return aTB;
		}
		
		/// <summary>
		/// Holds nothing to release, so disposing does nothing.
		/// </summary>
		[LineNumberTable(89)]
		internal override void dispose()
		{
		}
		
		[HideFromJava]
		public const string ATTR_ID = "id";

		
		/// <summary>
		/// Child tag names for the getters, which pass equal string literals instead of these
		/// constants.
		/// </summary>
		public const string TAG_HOST = "host";

		
		public const string TAG_NBENTRIES = "nbentries";

		
		public const string TAG_PORT = "port";

		
		internal CLDomElement pElementDef;

		
		internal string pHost;

		
		internal int pNbEntries;

		
		internal int pPort;
	}
}
