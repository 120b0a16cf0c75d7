/*
 * Wraps one pool entries definition element from an XML configuration and exposes its child tag
 * values as typed settings. Most getters go through getOneDefValue, which reads the text of the
 * first child element with a given tag. Integer sizes are read through getIntDefValue and cached
 * in the memo fields, which update clears when a new element replaces the old one. A VIP host and
 * port set through setVipInformation take the place of the configured server host and port in
 * getAdxServer, getAdxPort and the identifier, and are also written into the element itself.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.logging.jul;
using com.lornetro.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using Exception = System.Exception;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;
using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CPoolEntriesDef : CPoolObjectBase, IDescriber, ITraceDescriber
	{
		protected internal const string ATTR_NAME = "name";

		protected internal const string ID_SEP = " / ";

		// Marks an integer memo as not yet read; the memo fields start at this value and razMemo
		// puts them back to it.
		protected internal const int MEMO_UNDEF_INT = -1;

		protected internal const string TAG_ADXFOLDER = "adxfolder";

		protected internal const string TAG_ADXSERVERHOSTNAME = "serverhostname";

		protected internal const string TAG_ADXSERVERPORT = "serverport";

		protected internal const string TAG_ALIAS = "alias";

		protected internal const string TAG_AUTOSTART = "autostart";

		protected internal const string TAG_IMPCLI = "impCli";

		protected internal const string TAG_IMPCLILOWER = "impcli";

		protected internal const string TAG_MAXUNUSE = "unusetime";

		protected internal const string TAG_RESERVED = "reserved";

		protected internal const string TAG_SIZEINIT = "initsize";

		protected internal const string TAG_SIZEMAX = "maxsize";

		protected internal const string TAG_SOLUTION = "solution";

		protected internal const string TAG_USERINIT = "userid";

		protected internal const string TAG_XTEND = "xtend";

		// The definition element that every tag lookup reads; dispose sets it to null and update
		// replaces it.
		private CLDomElement pElementDef;

		private bool pHasVipDefinition;

		// Cached "initsize" value, or -1 when not yet read; a missing or non-numeric tag also
		// leaves it at -1, so it is read again on each call.
		private int pMemoInitialNbEntries;

		private int pMemoMaxNbEntries;

		private string pVipHost;

		private string pVipPort;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void dc()
		{
		}

		// The lowercase tag is tried first and the camel-case tag is used only when the lowercase
		// one yields null, so a definition may use either spelling.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 67, 130, 109, 100, 141
		})]
		public virtual string getImpCli()
		{
			string impCli = getOneDefValue("impcli");
			if (impCli == null)
			{
				impCli = getOneDefValue("impCli");
			}
			return impCli;
		}

		// Uses the element's own id attribute as the object id and passes it to the three-argument
		// constructor.
		[LineNumberTable(new byte[]
		{
			159, 101, 130, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolEntriesDef(CPoolObjectBase aFather, CLDomElement aElementDef)
			: this(aFather, aElementDef, aElementDef.getAttributeId())
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable((ushort)413)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSolutionId()
		{
			return getOneDefValue("solution");
		}

		// Drops everything up to and including the first '@' of the full folder id. For example
		// "X3@SEED" gives "SEED". "SEED" has no '@' and is returned unchanged. "X3@" is also
		// returned unchanged, because no text follows the '@'.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 85, 130, 104, 106, 112, 139
		})]
		public virtual string getAdxFolderId()
		{
			string folderId = getAdxFolderFullId();
			int atIndex = String.instancehelper_indexOf(folderId, 64);
			if (atIndex > -1 && String.instancehelper_length(folderId) > atIndex + 1)
			{
				folderId = String.instancehelper_substring(folderId, atIndex + 1);
			}
			return folderId;
		}

		[LineNumberTable((ushort)279)]
		public virtual CLDomElement getElementDef()
		{
			return pElementDef;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)270)]
		internal virtual string getAlias()
		{
			return getOneDefValue("alias");
		}

		// Builds "solution / full folder / server / port", for example "SOL / X3@SEED / host1 /
		// 1801"; once a VIP is set, its host and port appear in place of the configured ones.
		[LineNumberTable(new byte[]
		{
			159, 70, 130, 103, 110, 109, 110, 109, 110, 109,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getIdentifier()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(getSolutionId());
			stringBuilder.append(" / ");
			stringBuilder.append(getAdxFolderFullId());
			stringBuilder.append(" / ");
			stringBuilder.append(getAdxServer());
			stringBuilder.append(" / ");
			stringBuilder.append(getAdxPort());
			return stringBuilder.toString();
		}

		// Serializes a deep copy of the "trace" child with "_" and the counter appended to its
		// name attribute. For example "trc" with counter 3 becomes "trc_3". The copy keeps the
		// stored definition unchanged across calls with different counters.
		[LineNumberTable(new byte[]
		{
			159, 44, 66, 136, 142, 108, 158, 173, 98, 38
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSerializedTraceDef(int aEntrieCounter)
		{
			CLDomElement traceDef = getTraceDef();
			traceDef = (CLDomElement)((CLDomNode)traceDef).cloneNode(true);
			string value = new StringBuilder().append(traceDef.getAttribute("name")).append('_').append(aEntrieCounter).toString();
			traceDef.setAttribute("name", value);
			return ((CLDomNode)traceDef).serialize(CLDomOutputFormat.getOutputFormatForSubTree());
		}

		[LineNumberTable(new byte[]
		{
			159, 19, 98, 103, 38
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string serialize()
		{
			return ((CLDomNode)pElementDef).serialize(CLDomOutputFormat.getOutputFormatForSubTree());
		}

		[LineNumberTable(new byte[]
		{
			159, 26, 66, 103, 45
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isAutoStart()
		{
			return CConfigBase.isTrueValue(getOneDefValue("autostart"));
		}

		// Reads "maxsize" on first use and caches it; see getInitialNbEntries for how -1 behaves.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 55, 162, 106, 146
		})]
		protected internal virtual int getMaxNbEntries()
		{
			if (pMemoMaxNbEntries < 0)
			{
				pMemoMaxNbEntries = getIntDefValue("maxsize");
			}
			return pMemoMaxNbEntries;
		}

		[LineNumberTable(new byte[]
		{
			159, 24, 130, 103, 45
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isReserved()
		{
			return CConfigBase.isTrueValue(getOneDefValue("reserved"));
		}

		[LineNumberTable((ushort)221)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAdxFolderFullId()
		{
			return getOneDefValue("adxfolder");
		}

		[LineNumberTable(new byte[]
		{
			159, 64, 130, 106, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int getInitialNbEntries()
		{
			if (pMemoInitialNbEntries < 0)
			{
				pMemoInitialNbEntries = getIntDefValue("initsize");
			}
			return pMemoInitialNbEntries;
		}

		// Static variant for reading an alias from an element before any instance exists for it.
		[LineNumberTable((ushort)116)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string readAlias(CLDomElement aElementDef)
		{
			return readOneDefValue(aElementDef, "alias");
		}

		// Clears the cached sizes before switching elements, so the next size reads come from the
		// new element and not from the old one.
		[LineNumberTable(new byte[]
		{
			159, 11, 66, 135, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void update(CLDomElement aElementDef)
		{
			razMemo();
			pElementDef = aElementDef;
		}

		// Unlike getOneDefValue, this does not check for a missing child first and does not trace.
		// Any exception recognised as a Java exception gives null, and other exceptions propagate.
		[LineNumberTable(new byte[]
		{
			159, 110, 66, 104, 63, 1, 130, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string readOneDefValue(CLDomElement aElementDef, string aTagName)
		{
			try
			{
				return ((CLDomNode)((CLDomNode)aElementDef).getFirstChildElmtByTagName(aTagName)).getTextValue();
			}
			catch (Exception e)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.NoRemapping) != null)
				{
					return null;
				}
				throw;
			}
		}

		// Sizes start at -1, so they are read lazily on first use, and the VIP fields start unset.
		[LineNumberTable(new byte[]
		{
			159, 98, 98, 235, 28, 232, 69, 232, 69, 168,
			136, 232, 87, 136, 135, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolEntriesDef(CPoolObjectBase aFather, CLDomElement aElementDef, string aId)
			: base(aFather, aId)
		{
			pHasVipDefinition = false;
			pMemoInitialNbEntries = -1;
			pMemoMaxNbEntries = -1;
			pVipHost = null;
			pVipPort = null;
			pElementDef = aElementDef;
			traceEndConstructor();
			CXJulLogger.logInfo(this, "<init>", "instanciated");
			GC.KeepAlive(this);
		}

		[HideFromJava]
		int IDescriber.getLengthOfDescr()
		{
			return getLengthOfDescr();
		}

		[LineNumberTable((ushort)455)]
		public virtual bool hasVipDefinition()
		{
			return pHasVipDefinition;
		}

		[LineNumberTable((ushort)432)]
		public virtual string getVipHost()
		{
			return pVipHost;
		}

		[LineNumberTable((ushort)441)]
		public virtual string getVipPort()
		{
			return pVipPort;
		}

		// Gives null when the tag is absent. A Java exception raised during the lookup is traced
		// and also gives null, while non-Java exceptions are rethrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 48, 66, 111, 63, 16, 130, 130, 147
		})]
		public virtual string getOneDefValue(string aTagName)
		{
			try
			{
				if (((CLDomNode)pElementDef).getFirstChildElmtByTagName(aTagName) != null)
				{
					return ((CLDomNode)((CLDomNode)pElementDef).getFirstChildElmtByTagName(aTagName)).getTextValue();
				}
				return null;
			}
			catch (Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (e == null)
				{
					throw;
				}
				pTracer.trace(this, "getOneDefValue", e);
			}
			return null;
		}

		// A VIP definition takes precedence over the "serverhostname" tag.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 78, 130, 105, 138
		})]
		public virtual string getAdxServer()
		{
			if (hasVipDefinition())
			{
				return getVipHost();
			}
			return getOneDefValue("serverhostname");
		}

		// A VIP definition takes precedence over the "serverport" tag; the result is text, not a
		// number.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 81, 98, 105, 138
		})]
		public virtual string getAdxPort()
		{
			if (hasVipDefinition())
			{
				return getVipPort();
			}
			return getOneDefValue("serverport");
		}

		// Gives -1 when the tag is missing or its text is not an integer, because parseInt fails
		// and the exception is traced. For example, "<maxsize>abc</maxsize>" gives -1.
		[LineNumberTable(new byte[]
		{
			159, 58, 66, 127, 9, 130, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getIntDefValue(string aTagName)
		{
			try
			{
				return Integer.parseInt(getOneDefValue(aTagName));
			}
			catch (Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				if (e == null)
				{
					throw;
				}
				pTracer.trace(this, "getOneDefValue", e);
			}
			return -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 37, 130, 108, 40
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CLDomElement getTraceDef()
		{
			return ((CLDomNode)pElementDef).getFirstChildElmtByTagName("trace");
		}

		[LineNumberTable(new byte[]
		{
			159, 22, 130, 104, 104
		})]
		private void razMemo()
		{
			pMemoInitialNbEntries = -1;
			pMemoMaxNbEntries = -1;
		}

		// Adds the VIP host and port to the base description only when a VIP has been set.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 94, 98, 105, 105, 114, 146
		})]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			if (hasVipDefinition())
			{
				CStringFacilities.addInStringDescr(aSB, "vipHost", getVipHost());
				CStringFacilities.addInStringDescr(aSB, "vipPort", getVipPort());
			}
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 66, 135, 136, 105
		})]
		protected internal override void dispose()
		{
			traceStartDispose();
			pElementDef = null;
			endOfDispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)326)]
		internal virtual string getInitialUserId()
		{
			return getOneDefValue("userid");
		}

		[LineNumberTable((ushort)365)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getMaxUnuseTime()
		{
			return getIntDefValue("unusetime");
		}

		[LineNumberTable((ushort)445)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getXTend()
		{
			return getOneDefValue("xtend");
		}

		// Stores the port as text so it can be returned directly by getAdxPort. It then records
		// the pair as a "vipdefinition" child with host and port attributes, so that serialize
		// includes it.
		[LineNumberTable(new byte[]
		{
			159, 16, 98, 104, 109, 136, 119, 114, 114, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setVipInformation(string aVipHost, int aVipPort)
		{
			pVipHost = aVipHost;
			pVipPort = String.valueOf(aVipPort);
			pHasVipDefinition = true;
			CLDomElement value = ((CLDomNode)pElementDef).getOwnerDocument().createElement("vipdefinition");
			value.setAttribute("host", getVipHost());
			value.setAttribute("port", getVipPort());
			pElementDef.appendChild(value);
		}

		[HideFromJava]
		string IDescriber.toStringDescr()
		{
			return toStringDescr();
		}

		[HideFromJava]
		CTraceBuffer ITraceDescriber.addDescrInTB(CTraceBuffer aTB)
		{
			return addDescrInTB(aTB);
		}

		[HideFromJava]
		static CPoolEntriesDef()
		{
			dg();
		}
	}
}
