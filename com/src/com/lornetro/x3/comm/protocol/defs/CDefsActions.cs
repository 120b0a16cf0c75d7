/*
 * Maps integer ids to CDefAction definitions, and one instance is shared process-wide through a
 * static field. prepareDefs builds that shared table on first use with
 * CDefsActionsFactory.makeDefs, and the static findAction removes the 1024 offset from an incoming
 * action id before the lookup. Definitions are added with addActionDefinition under their own id.
 * entrySet hands back a copy sorted by key, and toXml lists the definitions, optionally filtered
 * by kind. Lookups and additions write trace entries when the tracer lets level 10 through.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol.defs;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using Debug = System.Diagnostics.Debug;

namespace com.lornetro.x3.comm.protocol.defs
{
	[Serializable]
	[Obsolete]
	[Signature("Ljava/util/Hashtable<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefAction;>;Lcom/lornetro/x3/comm/protocol/defs/IDefsActions;")]
	[Implements(new string[] {"com.lornetro.x3.comm.protocol.defs.IDefsActions"})]
	public class CDefsActions : Hashtable, IDefsActions
	{
		// Trace labels used by the static findAction.
		internal const string LIB_METHOD_FIND = "ActionDefId";

		internal const string LIB_ACTIONDEF_ID = "ActionDefId";

		internal const string LIB_ACTIONDEF_FOUND = "ActionDefFound";

		// Action ids seen from outside are stored without this offset; for example, an action id
		// of 1030 is looked up under key 6.
		internal const int ACTIONID_OFFSET = 1024;

		private const long serialVersionUID = 6071003445962022104L;

		// The shared table. It is null until prepareDefs runs or a constructor assigns it.
		private static CDefsActions sActionsDefs;

		// The tracer captured at construction, which addActionDefinition uses for its trace
		// entries.
		protected internal ITracer pTracer;

		internal const string LIB_METHOD_ADD_DEF = "addActionDefinition";

		internal const string LIB_ID = "Id";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			135,
			105,
			141,
			139,
			104,
			109,
			110,
			116,
			111,
			168
		})]
		public static CDefAction findAction(ITracer aTracer, int aActionId)
		{
			// Makes sure the shared table exists before the lookup.
			prepareDefs(aTracer);
			int defId = aActionId - 1024;
			CDefAction cDefAction = sActionsDefs.findAction(defId);
			// The trace buffer taken from the tracer is pushed back after tracing, so each pop is
			// paired with a push.
			if (aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("ActionDefId");
				cTraceBuffer.appendDescr("ActionDefId", defId);
				cTraceBuffer.appendDescr("ActionDefFound", cDefAction != null);
				aTracer.trace((object)ClassLiteral<CFactoryOfSegment>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return cDefAction;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			115
		})]
		public static void prepareDefs(ITracer aTracer)
		{
			// Only the tracer passed on the first call reaches the factory, and later calls reuse
			// the table.
			if (sActionsDefs == null)
			{
				sActionsDefs = CDefsActionsFactory.makeDefs(aTracer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(207)]
		public virtual CDefAction findAction(int id)
		{
			// Keys are boxed Integer ids without the offset; Hashtable.get returns null when no
			// definition has that key.
			return (CDefAction)sActionsDefs.get(Integer.valueOf(id));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			98,
			129,
			67,
			140,
			109,
			155,
			127,
			3,
			136,
			99,
			108,
			142,
			112,
			101,
			110,
			125,
			207,
			127,
			3
		})]
		internal virtual string toXml(char aActionKind)
		{
			// The kind '?' (63) disables filtering, and the no-argument toXml passes exactly that
			// value.
			int actionActionKind = (int)aActionKind;
			StringBuilder sb = new StringBuilder(4096);
			sb.append("<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\" ?> ");
			sb.append('<').append("defactionss").append('>');
			// This comment records the total entry count, not the number that pass the kind
			// filter.
			sb.append("<!-- ").append(size()).append(" -->");
			// Values are enumerated with elements(), not through the key-sorted entrySet override.
			Enumeration enumeration = elements();
			// j counts only the definitions actually written, and it drives both the numbered
			// comments and the newline placed between entries.
			for (int j = 0; enumeration.hasMoreElements();)
			{
				CDefAction cDefAction = (CDefAction)enumeration.nextElement();
				if (actionActionKind != 63 && !cDefAction.isKind((char)actionActionKind))
				{
					continue;
				}
				j++;
				if (j > 1)
				{
					sb.append('\n');
				}
				sb.append("<!-- ").append(j).append(" -->");
				cDefAction.addXmlViewInBuffer(sb);
			}
			sb.append('<').append('/').append("defactionss").append('>');
			return sb.toString();
		}

		[LineNumberTable(70)]
		internal static CDefsActions getDefs()
		{
			return sActionsDefs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			130,
			103
		})]
		public static CDefsActions getDefs(ITracer aTracer)
		{
			prepareDefs(aTracer);
			return sActionsDefs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(86)]
		internal static int getNbDefs()
		{
			// -1 marks a table that has not been built, as distinct from an empty one (0).
			return (sActionsDefs != null) ? sActionsDefs.size() : -1;
		}

		[LineNumberTable(93)]
		public static bool isLoaded()
		{
			return sActionsDefs != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			130,
			105,
			103,
			168,
			106,
			104,
			104,
			106,
			202
		})]
		internal CDefsActions(ITracer aTracer)
		{
			// Every construction replaces the shared table, so the static lookups use the most
			// recently built instance.
			sActionsDefs = this;
			pTracer = aTracer;
			if (aTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				aTracer.trace(this, 1, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			107,
			66,
			104,
			144,
			109,
			109,
			110,
			124,
			112,
			173,
			148
		})]
		public virtual void addActionDefinition(CDefAction aActionDefinition)
		{
			// The definition's own id is the key, so adding a second definition with the same id
			// replaces the first through Hashtable.put.
			int id = aActionDefinition.getId();
			if (pTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("addActionDefinition");
				cTraceBuffer.appendDescr("Id", id);
				cTraceBuffer.appendDescr("Id", new string[]
				{
					aActionDefinition.getLib()
				});
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			put(Integer.valueOf(aActionDefinition.getId()), aActionDefinition);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(159)]
		public virtual string toXml()
		{
			return toXml('?');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefAction;>;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			101,
			162,
			113,
			110
		})]
		public override Set entrySet()
		{
			// Builds a new TreeSet ordered by ascending Integer key, so callers iterate in id
			// order. Adding to or removing from the returned set does not change the table.
			TreeSet treeSet = new TreeSet((Comparator)new CDefsActionsComparator());
			treeSet.addAll(base.entrySet());
			return treeSet;
		}

		// Serialization constructor that hands the stored state to the Hashtable base.
		[HideFromJava]
		protected CDefsActions(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
