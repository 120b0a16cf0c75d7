/*
 * Holds node definitions in a Hashtable keyed by Integer id, with one shared instance kept in
 * sNodesDefs. prepareDefs builds that instance through CDefsNodesFactory while it is still null.
 * findNode and getDefs(aTracer) call prepareDefs first, so their lookups run against a built
 * table. Each constructor call replaces the shared instance and loads the unmarshalling functions.
 * The table renders as XML, whole or filtered by node kind, and entrySet is overridden to return
 * entries sorted by id.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
	using com.lornetro.tracecli;
	using com.lornetro.util.xml;
	using IKVM.Attributes;
	using java.lang;
	using java.util;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;

	[Serializable, Signature("Ljava/util/Hashtable<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefNode;>;Lcom/lornetro/x3/comm/protocol/defs/IDefsNodes;"), Implements(new string[] { "com.lornetro.x3.comm.protocol.defs.IDefsNodes" })]
	[Obsolete]
	public class CDefsNodes : Hashtable, IDefsNodes
	{
		// Tracer passed to the constructor; addNodeDefinition traces through it.
		protected internal ITracer pTracer;

		private static CDefsNodes sNodesDefs;

		private CDefsUnMarshFuncs pDefsNodeUnMarshFuncs;

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 108, 162, 115
		})]
		public static void prepareDefs(ITracer aTracer)
		{
			if (CDefsNodes.sNodesDefs == null)
			{
				CDefsNodes.sNodesDefs = CDefsNodesFactory.makeDefs(aTracer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 117, 66, 103
		})]
		public static CDefNode findNode(ITracer aTracer, int aNodeId)
		{
			CDefsNodes.prepareDefs(aTracer);
			return CDefsNodes.sNodesDefs.findNodes(aNodeId);
		}

		[LineNumberTable(130)]
		public static bool isLoaded()
		{
			return CDefsNodes.sNodesDefs != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 105, 103, 168, 106, 104, 104, 106,
			232, 73, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CDefsNodes(ITracer aTracer)
		{
			// The shared instance is set before anything else, so constructing any CDefsNodes
			// replaces what findNode and getDefs return.
			CDefsNodes.sNodesDefs = this;
			this.pTracer = aTracer;
			if (aTracer.traceLevelFilter(1))
			{
				CTraceBuffer ctraceBuffer = aTracer.popTraceBuffer();
				ctraceBuffer.appendConstructorName();
				aTracer.trace(this, 1, ctraceBuffer);
				aTracer.pushTraceBuffer(ctraceBuffer);
			}
			this.pDefsNodeUnMarshFuncs = CDefsUnMarshFuncsFactory.makeDefs(aTracer);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(214)]
		public virtual CDefNode findNodes(int aid)
		{
			// Reads the shared instance rather than this, so calling it on another CDefsNodes
			// still queries sNodesDefs. An unknown id yields null from get.
			return (CDefNode)CDefsNodes.sNodesDefs.get(Integer.valueOf(aid));
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 161, 67, 140, 109, 155, 127, 3, 136,
			99, 140, 142, 112, 101, 110, 125, 175, 127, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string toXml(char aNodeKind)
		{
			StringBuilder stringBuilder = new StringBuilder(4096);
			stringBuilder.append("<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\" ?> ");
			stringBuilder.append('<').append("defnodes").append('>');
			// The first comment holds the total size of the table, while each later one numbers
			// only the nodes actually written. With 5 entries of which 2 are of kind 'I',
			// toXml('I') writes <!-- 5 --> and then <!-- 1 --> and <!-- 2 -->.
			stringBuilder.append("<!-- ").append(this.size()).append(" -->");
			// Values come from elements(), not from the sorted entrySet override, so the output
			// follows the hashtable's own order.
			Enumeration enumeration = this.elements();
			int nbWritten = 0;
			while (enumeration.hasMoreElements())
			{
				CDefNode cdefNode = (CDefNode)enumeration.nextElement();
				// 63 is '?', the wildcard passed by toXml(), which writes every node. Any other
				// character keeps only the nodes whose isKind accepts it.
				if (aNodeKind != 63 && !cdefNode.isKind(aNodeKind))
				{
					continue;
				}
				nbWritten++;
				// Nodes are separated by a newline, so no newline comes before the first one.
				if (nbWritten > 1)
				{
					stringBuilder.append('\n');
				}
				stringBuilder.append("<!-- ").append(nbWritten).append(" -->");
				cdefNode.addXmlViewInBuffer(stringBuilder);
			}
			stringBuilder.append('<').append('/').append("defnodes").append('>');
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(146)]
		public virtual string toXml()
		{
			return this.toXml('?');
		}

		[LineNumberTable(73)]
		internal virtual CDefsUnMarshFuncs getDefsNodeUnMarshFuncs()
		{
			return this.pDefsNodeUnMarshFuncs;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 122, 98, 104, 143, 142, 109, 109, 110, 115,
			112, 143
		})]
		public virtual void addNodeDefinition(CDefNode aNodeDefinition)
		{
			int id = aNodeDefinition.getId();
			// put replaces any earlier node that has the same id, leaving the count unchanged.
			base.put(Integer.valueOf(id), aNodeDefinition);
			// Tracing here is gated by isTraceBufferOn rather than a level filter, and the entry
			// is still traced at level 9.
			if (this.pTracer.isTraceBufferOn())
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("addNodeDef");
				ctraceBuffer.appendDescr("Id", id);
				ctraceBuffer.appendDescr("Nb", this.size());
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(108)]
		internal static CDefsNodes getDefs()
		{
			return CDefsNodes.sNodesDefs;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 114, 162, 103
		})]
		public static CDefsNodes getDefs(ITracer aTracer)
		{
			CDefsNodes.prepareDefs(aTracer);
			return CDefsNodes.sNodesDefs;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(123)]
		internal static int getNbDefs()
		{
			// -1 marks a table that has not been built yet, distinct from 0 for a built but empty
			// table.
			return (CDefsNodes.sNodesDefs == null) ? -1 : CDefsNodes.sNodesDefs.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 104, 162, 113, 110
		})]
		[return: Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefNode;>;>;")]
		public override Set entrySet()
		{
			// Returns a new TreeSet sorted by ascending id, so removing from it leaves the table
			// untouched.
			TreeSet treeSet = new TreeSet(new CDefsNodesComparator());
			treeSet.addAll(base.entrySet());
			return treeSet;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 93, 66, 135
		})]
		public virtual string toXmlFormated()
		{
			return new CXmlFormater().format(this.toXml());
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 91, 130, 135
		})]
		public virtual string nodesInteractToXmlFormated()
		{
			return new CXmlFormater().format(this.toXml('I'));
		}

		[HideFromJava]
		protected CDefsNodes(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = -1258452438284089911L;
	}
}
