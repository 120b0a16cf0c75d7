/*
 * Manages a named pool of groups of file-query clients, with one group per entry definition found
 * in XML pool definitions, each stored in a hashtable keyed by its id. The constructor parses the
 * definitions, builds every group and logs the pool's creation. Size and stamp queries pick a
 * group by id, wrap the file in a pool request and turn any Java-level failure into a NOT OK reply
 * instead of throwing. Admin calls such as start, stop, definition and info lookups first check
 * that the id exists, and unknown ids end in a CCommException whose message lists the known ids.
 * reinitAllPoolEntries and dispose both dispose every group under the map's lock.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using Enumeration = java.util.Enumeration;
using Hashtable = java.util.Hashtable;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CSadfsqPool : CPoolObjectBase, IDescriber, ITraceDescriber
	{
		// Hashtable from group id to CPoolEntries, with its id checks, listings and client count.
		// Its lookups go through the owning pool's map, and its failures are raised by the owner
		// so they get the pool's messages and tracing.
		[Serializable]
		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/x3/comm/client/sadfsq/pool/CPoolEntries;>;")]
		internal class CPoolEntriesMap : Hashtable
		{
			/// <summary>
			/// Java serialization version tag of this map type.
			/// </summary>
			private const long serialVersionUID = 5010946682256939494L;

			internal CSadfsqPool pPool;

			internal ITracer pTracer;

			/// <summary>
			/// Set by the only shown constructor to the same pool as pPool, so both point at the
			/// pool that built the map.
			/// </summary>
			internal CSadfsqPool pOwner;

			/// <summary>
			/// Deserialization constructor, which only passes the stored data to the hashtable base
			/// and leaves pOwner, pPool and pTracer unset.
			/// </summary>
			[HideFromJava]
			protected CPoolEntriesMap(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}

			[LineNumberTable(new byte[]
				{
					159, 93, 162, 136, 148,
					149
				})]
			[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
			internal virtual void validPoolEntriesIdExists(string aPoolEntriesId)
			{
				// A null id is reported as "id null" by the null check before any lookup, so
				// containsKey is never handed null.
				validPoolEntriesIdNotNull(aPoolEntriesId);
				// Uses the owner's map, which the pool's constructor sets to this very instance.
				if (!pOwner.pPoolEntriesMap.containsEntries(aPoolEntriesId))
				{
					pOwner.throwUnknownPoolEntriesId("validPoolEntriesIdExists", aPoolEntriesId, null);
				}
			}

			[LineNumberTable(new byte[]
				{
					159, 89, 98, 132, 153
				})]
			[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
			internal virtual void validPoolEntriesIdNotNull(string aPoolEntriesId)
			{
				// Raises an unknown-id CCommException through the owner, with the literal "id
				// null" standing in the place of the id.
				if (aPoolEntriesId == null)
				{
					pOwner.throwUnknownPoolEntriesId("validPoolEntriesIdNotNull", "id null", null);
				}
			}

			[LineNumberTable(84)]
			internal virtual bool containsEntries(string aPoolEntriesId)
			{
				return containsKey(aPoolEntriesId);
			}

			/// <summary>
			/// Caches the pool's tracer when the map is built, so later tracer changes on the pool
			/// are not seen here.
			/// </summary>
			[LineNumberTable(new byte[]
				{
					159, 127, 162, 112, 104,
					109
				})]
			internal CPoolEntriesMap(CSadfsqPool aOwner, CSadfsqPool aPool)
			{
				pOwner = aOwner;
				pPool = aPool;
				pTracer = aPool.getTracer();
			}

			[LineNumberTable(new byte[]
				{
					159, 124, 162, 105
				})]
			public override void clear()
			{
				base.clear();
			}

			/// <summary>
			/// Joins every group id with commas, e.g. groups A, B and C give "A,B,C", and an empty
			/// map gives "". The order is the hashtable's enumeration order, not the order of
			/// insertion.
			/// </summary>
			[LineNumberTable(new byte[]
				{
					159, 119, 66, 135, 138,
					131, 104, 137, 109, 101,
					106, 110, 167
				})]
			internal virtual string getAllEntriesIds()
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (size() > 0)
				{
					int nbWritten = 0;
					Enumeration enumeration = elements();
					while (enumeration.hasMoreElements())
					{
						CPoolEntries cPoolEntries = (CPoolEntries)enumeration.nextElement();
						// The comma goes before every id except the first, so the string has no
						// trailing comma.
						if (nbWritten > 0)
						{
							stringBuilder.append(',');
						}
						stringBuilder.append(cPoolEntries.getId());
						nbWritten++;
					}
				}
				return stringBuilder.toString();
			}

			/// <summary>
			/// The array is sized from the owner's group count and then filled in the map's
			/// enumeration order, so an empty pool gives an empty array, not null.
			/// </summary>
			[LineNumberTable(new byte[]
				{
					159, 113, 66, 146, 134,
					131, 114, 137, 109, 106,
					167
				})]
			internal virtual string[] getEntriesIds()
			{
				string[] ids = new string[pOwner.getNbEntries()];
				if (ids.Length > 0)
				{
					int idx = 0;
					Enumeration enumeration = pOwner.pPoolEntriesMap.elements();
					while (enumeration.hasMoreElements())
					{
						CPoolEntries cPoolEntries = (CPoolEntries)enumeration.nextElement();
						ids[idx] = cPoolEntries.getId();
						idx++;
					}
				}
				return ids;
			}

			/// <summary>
			/// Adds up size() over all groups, e.g. groups of 3 and 2 clients give 5, and an empty
			/// map gives 0.
			/// </summary>
			[LineNumberTable(new byte[]
				{
					159, 108, 130, 99, 170,
					104, 137, 141, 172
				})]
			internal virtual int getNbSadfsqClient()
			{
				int total = 0;
				if (size() > 0)
				{
					Enumeration enumeration = elements();
					while (enumeration.hasMoreElements())
					{
						CPoolEntries cPoolEntries = (CPoolEntries)enumeration.nextElement();
						total += cPoolEntries.size();
					}
				}
				return total;
			}

			[LineNumberTable(159)]
			[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
			internal virtual CPoolEntries getPoolEntries(string aPoolEntriesId)
			{
				// Returns null for an id with no group, so callers either validate first or check
				// for null.
				return (CPoolEntries)get(aPoolEntriesId);
			}

			/// <summary>
			/// Keys the group by its own id, so a second group with the same id replaces the first
			/// one in the map.
			/// </summary>
			[LineNumberTable(new byte[]
				{
					159, 101, 162, 111
				})]
			internal virtual CPoolEntries putPoolEntries(CPoolEntries aPoolEntries)
			{
				put(aPoolEntries.getId(), aPoolEntries);
				return aPoolEntries;
			}

			[LineNumberTable(new byte[]
				{
					159, 98, 98, 110
				})]
			internal virtual CPoolEntries removePoolEntries(string aPoolEntriesId)
			{
				return (CPoolEntries)remove(aPoolEntriesId);
			}

			/// <summary>
			/// The id that CPoolEntries treats as meaning all groups is let through without lookup;
			/// any other id must be non-null and present.
			/// </summary>
			[LineNumberTable(new byte[]
				{
					159, 96, 162, 137, 138
				})]
			[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
			internal virtual void validPoolEntriesIdAvailable(string aPoolEntriesId)
			{
				if (!CPoolEntries.isAllPoolEntriesId(aPoolEntriesId))
				{
					validPoolEntriesIdExists(aPoolEntriesId);
				}
			}
		}

		// Numeric codes of the administration requests, paired with the request names below.
		public const int ADM_ID_REQUEST_DELDEF = 11;

		public const int ADM_ID_REQUEST_GETDEF = 12;

		public const int ADM_ID_REQUEST_GETINFOS = 13;

		public const int ADM_ID_REQUEST_GETSTATE = 14;

		public const int ADM_ID_REQUEST_GETVERS = 21;

		public const int ADM_ID_REQUEST_LOCK = 15;

		public const int ADM_ID_REQUEST_NEWDEF = 16;

		public const int ADM_ID_REQUEST_SETDEF = 17;

		public const int ADM_ID_REQUEST_START = 18;

		public const int ADM_ID_REQUEST_STOP = 19;

		public const int ADM_ID_REQUEST_UNLOCK = 20;

		// Request names of the administration operations; StartPool and StopPool are passed to
		// buildAdmMess by startEntries and stopEntries.
		internal const string ADM_REQUEST_DELDEF = "DelPoolDef";

		internal const string ADM_REQUEST_GETDEF = "GetPoolDef";

		internal const string ADM_REQUEST_GETINFOS = "GetPoolInfos";

		internal const string ADM_REQUEST_GETSTATE = "GetPoolState";

		internal const string ADM_REQUEST_GETVERS = "poolgetvers";

		internal const string ADM_REQUEST_LOCK = "LockPool";

		internal const string ADM_REQUEST_SETDEF = "SetPoolDef";

		internal const string ADM_REQUEST_START = "StartPool";

		internal const string ADM_REQUEST_STOP = "StopPool";

		internal const string ADM_REQUEST_UNLOCK = "UnlockPool";

		internal const string ATTR_REQUESTID = "request";

		internal const string LABEL_ID = "Id";

		internal const string LABEL_ID_NULL = "id null";

		internal const string LABEL_LANG = "Lang";

		internal const string LABEL_RESLANG = "ResourcesLang";

		internal const string LIB_SIZE = "size";

		internal const string LIB_ENTRIES_ID = "entriesId";

		internal const string LIB_METHOD_ASKGETSIZE = "askGetSize";

		internal const string LIB_METHOD_ASKGETSTAMP = "askGetStamp";

		internal const string LIB_METHOD_CADPE = "createAllDefinedPoolEntries";

		internal const string LIB_METHOD_DAPE = "disposeAllPoolEntries";

		internal const string LIB_METHOD_GETENTRY = "getEntry";

		internal const string LIB_METHOD_LOGADMACTION = "logAdmAction";

		internal const string LIB_METHOD_LOGPOOLACTION = "logPoolAction";

		internal const string LIB_METHOD_REMOVE_ONE = "removeOnePoolEntries";

		internal const string LIB_METHOD_SENDCALL = "sendActionCallRemote";

		internal const string LIB_METHOD_UPDATE_ONE = "updateOnePoolEntries";

		internal const string LIB_METHOD_VALIDEXISTS = "validPoolEntriesIdExists";

		internal const string LIB_METHOD_VALIDNOTNULL = "validPoolEntriesIdNotNull";

		internal const string TAG_ADMREPLY = "admreply";

		internal const string TAG_ENTRIES = "entries";

		// Hides the base type's ATTR_ID with the same value, and is kept out of Java reflection
		// and stack traces.
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public new const string ATTR_ID = "id";

		// Language given at construction, used for the pool resources and shown in descriptions
		// next to the language the resources actually use.
		internal string pLang;

		internal CSadfsqConfig pPoolConfig;

		// Parsed pool definitions; their entry-definition nodes are the source of every group made
		// by createAllDefinedPoolEntries, at construction and on reinit.
		internal CSadfsqPoolDefs pPoolDefs;

		// Live groups keyed by id, and the lock object used while disposing them.
		private CPoolEntriesMap pPoolEntriesMap;

		[LineNumberTable(new byte[]
			{
				159, 55, 66, 140, 137,
				142, 137, 144, 142, 135,
				135, 105
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CException" })]
		public CSadfsqPool(ITracer aTracer, IFormatedLog aLogger, string aId, string aLang, string aXmlPoolDefs, CSadfsqConfig aPoolConfig)
			: base(aTracer, aLogger, aId)
		{
			// Resources are set before the definitions are parsed and before anything is logged,
			// as the log and error messages read their labels from them.
			pLang = aLang;
			setResources(new CPoolResources(aLang));
			pPoolConfig = aPoolConfig;
			pPoolDefs = new CSadfsqPoolDefs(this, aId, aXmlPoolDefs);
			// The map has to exist before createAllDefinedPoolEntries fills it, and the
			// definitions have to be parsed before that call reads them.
			pPoolEntriesMap = new CPoolEntriesMap(this, this);
			logPoolNew();
			createAllDefinedPoolEntries();
			traceEndConstructor();
		}

		[LineNumberTable(696)]
		public virtual int getNbEntries()
		{
			// Counts groups, not clients; getNbSadfsqClient gives the client total.
			return pPoolEntriesMap.size();
		}

		[LineNumberTable(new byte[]
			{
				158, 242, 98, 135, 135,
				135, 105
			})]
		internal override void dispose()
		{
			// Traces and logs the disposal first, then disposes and removes every group, then
			// calls the base end-of-disposal step.
			traceStartDispose();
			logPoolDispose();
			disposeAllPoolEntries();
			endOfDispose();
		}

		[LineNumberTable(new byte[]
			{
				159, 30, 162, 143, 109,
				109, 105, 111, 237, 71,
				142, 132, 174, 138, byte.MaxValue,
				3, 71, 227, 60, 131,
				124, 201, 143, 110, 110,
				111, 112, 174
			})]
		public virtual CSadfsqPoolReply askGetSize(CSadFsqFile aSadFsqFile, string aPoolEntriesId)
		{
			// Trace buffers are borrowed from the tracer and pushed back after each trace, and
			// only when level 1 is enabled.
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetSize");
				cTraceBuffer.appendDescr(aSadFsqFile);
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CSadfsqPoolReply result;
			try
			{
				CPoolEntries cPoolEntries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
				// An unknown id raises a CCommException tagged with the name sendActionCallRemote
				// rather than askGetSize.
				if (cPoolEntries == null)
				{
					throwUnknownPoolEntriesId("sendActionCallRemote", aPoolEntriesId, aSadFsqFile);
				}
				// Request kind 2 for a size query; askGetStamp sends the same request with kind 1.
				CPoolRequest request = new CPoolRequest(this, 2, aSadFsqFile);
				result = cPoolEntries.askSadfsq(request);
			}
			catch (Exception ex)
			{
				// Failures that map to a java.lang.Exception become a NOT OK reply with code 320
				// carrying the exception; anything else is rethrown unchanged.
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				result = new CSadfsqPoolReply(pTracer, 320, "SADFSQ_TPRM");
				result.setStatusNOTOK(mappedEx);
			}
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetSize");
				cTraceBuffer.append(result.toStringDescr());
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return result;
		}

		[LineNumberTable(new byte[]
			{
				159, 16, 66, 143, 109,
				109, 105, 111, 237, 72,
				142, 132, 174, 138, byte.MaxValue,
				3, 71, 227, 60, 131,
				124, 201, 143, 110, 110,
				106, 112, 174
			})]
		public virtual CSadfsqPoolReply askGetStamp(CSadFsqFile aSadFsqFile, string aPoolEntriesId)
		{
			// Same steps as askGetSize, but with request kind 1, failure code 330, and the closing
			// trace written by the reply's own addDescrInTB.
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetStamp");
				cTraceBuffer.appendDescr(aSadFsqFile);
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CSadfsqPoolReply result;
			try
			{
				CPoolEntries cPoolEntries = pPoolEntriesMap.getPoolEntries(aPoolEntriesId);
				if (cPoolEntries == null)
				{
					throwUnknownPoolEntriesId("sendActionCallRemote", aPoolEntriesId, aSadFsqFile);
				}
				CPoolRequest request = new CPoolRequest(this, 1, aSadFsqFile);
				result = cPoolEntries.askSadfsq(request);
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				result = new CSadfsqPoolReply(pTracer, 330, "SADFSQ_TPRM");
				result.setStatusNOTOK(mappedEx);
			}
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetStamp");
				result.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return result;
		}

		[LineNumberTable(721)]
		internal virtual CSadfsqConfig getPoolConfig()
		{
			return pPoolConfig;
		}

		// Builds the localized message from the bad id and the comma-joined list of known ids,
		// e.g. "X" against groups A and B, then always throws through throwUnknownPoolEntries.
		[LineNumberTable(new byte[]
			{
				158, 144, 162, 159, 6,
				108
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		private void throwUnknownPoolEntriesId(string aMethodName, string aPoolEntriesId, ITraceDescriber aTraceDescriber)
		{
			string message = getPoolResources().getMessage("error.pool.unknown.poolid", new object[2] { aPoolEntriesId, getAllEntriesIds() });
			throwUnknownPoolEntries(aMethodName, message, aTraceDescriber);
		}

		[LineNumberTable(new byte[]
			{
				158, 167, 162, 110
			})]
		private void logPoolNew()
		{
			logPoolAction("log.pool.new");
		}

		// Creates one group per entry-definition node: the node's id attribute becomes both the
		// map key and the group id, and the node backs its CPoolEntriesDef. Nodes with repeated
		// ids leave only the last one in the map.
		[LineNumberTable(new byte[]
			{
				158, 249, 98, 109, 136,
				183, 163, 133, 110, 105,
				108, 119, 135
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CException" })]
		private void createAllDefinedPoolEntries()
		{
			CLDomNodeList poolEntriesDefs = pPoolDefs.getPoolEntriesDefs();
			int length = poolEntriesDefs.getLength();
			traceOneInfo("createAllDefinedPoolEntries", "size", java.lang.String.valueOf(length));
			for (int i = 0; i < length; i++)
			{
				CLDomElement cLDomElement = (CLDomElement)poolEntriesDefs.item(i);
				string attributeId = cLDomElement.getAttributeId();
				CPoolEntriesDef poolEntriesDef = new CPoolEntriesDef(this, attributeId, cLDomElement);
				pPoolEntriesMap.putPoolEntries(new CPoolEntries(this, attributeId, poolEntriesDef));
			}
		}

		// Traces one name/value pair for the given method, only when trace level 1 is on.
		[LineNumberTable(new byte[]
			{
				158, 233, 130, 143, 109,
				105, 115, 111, 143
			})]
		private void traceOneInfo(string aMethodId, string aId, string aValue)
		{
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodId);
				cTraceBuffer.appendDescr(aId, aValue);
				pTracer.trace(this, 1, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
			{
				158, 169, 130, 110
			})]
		private void logPoolDispose()
		{
			logPoolAction("log.pool.dispose");
		}

		// The size is traced before the lock is taken. Holding the map's monitor keeps other code
		// that locks the map out while each group is disposed and the map is cleared.
		[LineNumberTable(new byte[]
			{
				158, 238, 66, 159, 2,
				174, 109, 137, 109, 137,
				108, 112
			})]
		private void disposeAllPoolEntries()
		{
			traceOneInfo("disposeAllPoolEntries", "size", java.lang.String.valueOf(pPoolEntriesMap.size()));
			CPoolEntriesMap cPoolEntriesMap;
			Monitor.Enter((object)(cPoolEntriesMap = pPoolEntriesMap));
			try
			{
				Enumeration enumeration = pPoolEntriesMap.elements();
				while (enumeration.hasMoreElements())
				{
					CPoolEntries cPoolEntries = (CPoolEntries)enumeration.nextElement();
					cPoolEntries.dispose();
				}
				// Clearing after disposal leaves an empty map, so getNbEntries returns 0 until
				// createAllDefinedPoolEntries runs again.
				pPoolEntriesMap.clear();
			}
			finally
			{
				Monitor.Exit(cPoolEntriesMap);
			}
		}

		// Formats the localized result.adm message from the operation name and the label looked up
		// for the action key.
		[LineNumberTable(new byte[]
			{
				158, 171, 66, 110
			})]
		private string buildAdmMess(string aAdmOperation, string aPoolEntriesId, string aPoolActionKey)
		{
			string label = getPoolResources().getLabel(aPoolActionKey);
			return getPoolResources().getMessage("result.adm", new object[2] { aAdmOperation, label });
		}

		// At trace level 9 writes the title, the pool description and any complement on separate
		// lines. Every call writes one log line of title, '§' and description, and then the
		// complement as extra text only when it is non-null and non-empty.
		[LineNumberTable(new byte[]
			{
				158, 188, 98, 147, 109,
				109, 106, 127, 5, 106,
				105, 141, 106, 137, 112,
				205, 153, 141, 143
			})]
		private void logPoolAction(string aKeyLog, string aComplement)
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("logPoolAction");
				cTraceBuffer.append(' ');
				StringBuilder stringBuilder = new StringBuilder();
				cTraceBuffer.append(java.lang.CharSequence.Cast(buildlogPoolActionTitleInSB(stringBuilder, aKeyLog)));
				cTraceBuffer.append('\n');
				addDescrInTB(cTraceBuffer);
				if (aComplement != null && aComplement.Length > 0)
				{
					cTraceBuffer.append('\n');
					cTraceBuffer.append(aComplement);
				}
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			pLogger.logLine(this, buildlogPoolAction(aKeyLog).toString());
			if (aComplement != null && aComplement.Length > 0)
			{
				pLogger.logText(aComplement);
			}
		}

		// Appends the label for the log key, a space and the pool id in double quotes, e.g. label
		// L and id P1 give L "P1".
		[LineNumberTable(new byte[]
			{
				158, 175, 98, 116, 106,
				106, 110, 106
			})]
		private StringBuilder buildlogPoolActionTitleInSB(StringBuilder aSB, string aKeyLog)
		{
			aSB.append(getPoolResources().getLabel(aKeyLog));
			aSB.append(' ');
			aSB.append('"');
			aSB.append(getId());
			aSB.append('"');
			return aSB;
		}

		// Traces the base description followed by the requested language and the language the
		// resources currently use.
		[LineNumberTable(new byte[]
			{
				159, 41, 98, 105, 124,
				159, 2
			})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("Lang", pLang);
			aTB.appendDescr("ResourcesLang", getPoolResources().getCurrentAdonxiLang());
			return aTB;
		}

		[LineNumberTable(872)]
		private StringBuilder buildlogPoolAction(string aKeyLog)
		{
			return buildlogPoolActionInSB(new StringBuilder(), aKeyLog);
		}

		// A log line is the title, a '§' separator, then the full toStringDescr text.
		[LineNumberTable(new byte[]
			{
				158, 178, 98, 106, 109,
				110
			})]
		private StringBuilder buildlogPoolActionInSB(StringBuilder aSB, string aKeyLog)
		{
			buildlogPoolActionTitleInSB(aSB, aKeyLog);
			aSB.append('§');
			aSB.append(toStringDescr());
			return aSB;
		}

		[LineNumberTable(1031)]
		public override string toStringDescr()
		{
			// Starts the builder at getLengthOfDescr, 256 characters, as its initial capacity,
			// then fills it through addDescrInSB.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		[LineNumberTable(new byte[]
			{
				158, 191, 130, 107
			})]
		private void logPoolAction(string aKeyLog)
		{
			logPoolAction(aKeyLog, null);
		}

		[LineNumberTable(674)]
		private string getAllEntriesIds()
		{
			return pPoolEntriesMap.getAllEntriesIds();
		}

		// Traces the message and the optional describer at level 9, then always throws a
		// CCommException with the UNKNOWN_POOLID code and the same message; it never returns.
		[LineNumberTable(new byte[]
			{
				158, 151, 162, 144, 109,
				105, 105, 132, 137, 112,
				205
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		private void throwUnknownPoolEntries(string aMethodName, string aMess, ITraceDescriber aTraceDescriber)
		{
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				cTraceBuffer.append(aMess);
				if (aTraceDescriber != null)
				{
					aTraceDescriber.addDescrInTB(cTraceBuffer);
				}
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			string message = aMess;
			throw new CCommException(CCommException.UNKNOWN_POOLID, message);
		}

		[LineNumberTable(686)]
		public override int getLengthOfDescr()
		{
			return 256;
		}

		// String form of addDescrInTB: the base description plus Lang and ResourcesLang entries.
		[LineNumberTable(new byte[]
			{
				159, 45, 98, 105, 114,
				119
			})]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "Lang", pLang);
			CStringFacilities.addInStringDescr(aSB, "ResourcesLang", getPoolResources().getCurrentAdonxiLang());
			return aSB;
		}

		// Builds the file from a single path; a failure while building it, or one that escapes the
		// inner call, gives a NOT OK reply with code 330.
		[LineNumberTable(new byte[]
			{
				159, 37, 66, 159, 10,
				130, 124, 104
			})]
		public virtual CSadfsqPoolReply askGetSize(string aFilePath, string aPoolEntriesId)
		{
			try
			{
				return askGetSize(new CSadFsqFile(aFilePath), aPoolEntriesId);
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				CSadfsqPoolReply result = new CSadfsqPoolReply(pTracer, 330, "SADFSQ_TPRM");
				result.setStatusNOTOK(mappedEx);
				return result;
			}
		}

		// Builds the file from folder, path, name and extension, with no catch here, and returns
		// the reply typed as CCommReply.
		[LineNumberTable(440)]
		public virtual CCommReply askGetSize(string aX3Folder, string aFilePath, string aFileName, string aFileExt, string aPoolEntriesId)
		{
			return askGetSize(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt), aPoolEntriesId);
		}

		// Same wrapping as the single-path askGetSize, with the same 330 failure code.
		[LineNumberTable(new byte[]
			{
				159, 3, 130, 159, 10,
				130, 124, 104
			})]
		public virtual CSadfsqPoolReply askGetStamp(string aFilePath, string aPoolEntriesId)
		{
			try
			{
				return askGetStamp(new CSadFsqFile(aFilePath), aPoolEntriesId);
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				CSadfsqPoolReply result = new CSadfsqPoolReply(pTracer, 330, "SADFSQ_TPRM");
				result.setStatusNOTOK(mappedEx);
				return result;
			}
		}

		[LineNumberTable(578)]
		public virtual CCommReply askGetStamp(string aX3Folder, string aFilePath, string aFileName, string aFileExt, string aPoolEntriesId)
		{
			return askGetStamp(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt), aPoolEntriesId);
		}

		[LineNumberTable(704)]
		public virtual string[] getEntriesIds()
		{
			return pPoolEntriesMap.getEntriesIds();
		}

		[LineNumberTable(712)]
		public virtual int getNbSadfsqClient()
		{
			return pPoolEntriesMap.getNbSadfsqClient();
		}

		// The existence check throws CCommException for a null or unknown id, so the lookup below
		// never returns null.
		[LineNumberTable(new byte[]
			{
				158, 216, 162, 141
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual CLDomDocument getEntriesDefDom(string aPoolEntriesId)
		{
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).getDefDom();
		}

		[LineNumberTable(new byte[]
			{
				158, 213, 162, 141
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual CLDomDocument getEntriesInfosDom(string aPoolEntriesId)
		{
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).getInfosDom();
		}

		// Throws CCommException for a null or unknown id instead of returning false.
		[LineNumberTable(new byte[]
			{
				158, 209, 66, 141
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual bool isEntriesStarted(string aPoolEntriesId)
		{
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).isStarted();
		}

		[LineNumberTable(new byte[]
			{
				158, 206, 130, 141
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual bool isEntriesStopped(string aPoolEntriesId)
		{
			pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
			return pPoolEntriesMap.getPoolEntries(aPoolEntriesId).isStopped();
		}

		// Reports the outcome as a message string: the localized result on success, or on any
		// failure that maps to java.lang.Exception, including an unknown id, a localized error
		// naming this pool followed by the exception's short text.
		[LineNumberTable(new byte[]
			{
				158, 202, 130, 141, 147,
				159, 14, 130, 127, 2
			})]
		public virtual string startEntries(string aPoolEntriesId)
		{
			try
			{
				pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
				// Waits for the group to start before the success message is built.
				pPoolEntriesMap.getPoolEntries(aPoolEntriesId).startSynchrone();
				return buildAdmMess("StartPool", aPoolEntriesId, "adm.start");
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				CPoolResources poolResources = getPoolResources();
				string message = poolResources.getMessage("error.adm.cant.start", new object[1] { getId() });
				return new StringBuilder().append(message).append(' ').append(CException.eMiniInString(mappedEx)).toString();
			}
		}

		// Same pattern as startEntries: checks the id, stops the group synchronously, and on
		// failure returns the error message with this pool's id and the exception's short text.
		[LineNumberTable(new byte[]
			{
				158, 196, 66, 141, 147,
				159, 14, 130, 127, 2
			})]
		public virtual string stopEntries(string aPoolEntriesId)
		{
			try
			{
				pPoolEntriesMap.validPoolEntriesIdExists(aPoolEntriesId);
				pPoolEntriesMap.getPoolEntries(aPoolEntriesId).stopSynchrone();
				return buildAdmMess("StopPool", aPoolEntriesId, "adm.stop");
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				CPoolResources poolResources = getPoolResources();
				string message = poolResources.getMessage("error.adm.cant.start", new object[1] { getId() });
				return new StringBuilder().append(message).append(' ').append(CException.eMiniInString(mappedEx)).toString();
			}
		}

		// Rebuilds every group from the definitions parsed at construction: logs and disposes all
		// groups, then logs a new pool and creates the groups again. The definition XML is not
		// read again here.
		[LineNumberTable(new byte[]
			{
				158, 164, 66, 135, 135,
				135, 105
			})]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CException" })]
		public virtual void reinitAllPoolEntries()
		{
			logPoolDispose();
			disposeAllPoolEntries();
			logPoolNew();
			createAllDefinedPoolEntries();
		}
	}
}
