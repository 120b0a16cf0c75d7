/*
 * Holds the three definition tables of one protocol number and answers lookups against them.
 * loadDefsProp asks the shared CProtocolDefLoader to load the unmarshalling functions, the nodes
 * and the actions, in that order, passing this instance. The setters attach the tables, and
 * isLoaded is true only once all three are non-null. Until then each find method returns null for
 * its missing table instead of throwing. The overloads taking a tracer run the same lookup and add
 * a level-10 trace line with the protocol number, the searched id and whether a definition was
 * found.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol.defs2
{
	/// <summary>
	/// The definitions of one protocol number: its unmarshalling functions, nodes and actions,
	/// read by CProtocolDefLoader from the property files of that protocol.
	/// </summary>
	public class CProtocolDef : java.lang.Object
	{
		internal const string LIB_METHOD_FINDNODE = "findNode";

		internal const string LIB_METHOD_FINDACTION = "findAction";

		internal const string LIB_NODEDEF_ID = "NodeDefId";

		internal const string LIB_NODEDEF_FOUND = "NodeDefFound";

		internal const string LIB_ACTIONDEF_ID = "ActionDefId";

		internal const string LIB_ACTIONDEF_FOUND = "ActionDefFound";

		internal const string LIB_PROTOCOLNUM = "ProtocolNum";

		/// <summary>
		/// Protocol number these definitions belong to. It is written once in the constructor and
		/// afterwards only read, including by every trace line.
		/// </summary>
		private java.lang.Integer pNumProtocolDefs;

		/// <summary>
		/// Never null after construction, because a null tracer is replaced by the null-object
		/// tracer. Calls through this field therefore need no null check.
		/// </summary>
		private ITracer pTracer;

		private CXDefsUnMarshFuncs pDefsUnMarshFunc;

		private CXDefsNodes pDefsNodes;

		private CXDefsActions pDefsActions;

		public CProtocolDef(java.lang.Integer aNumProtocolDefs)
			: this(aNumProtocolDefs, CTracerNull.getInstance())
		{
		}

		public CProtocolDef(java.lang.Integer aNumProtocolDefs, ITracer aTracer)
		{
			this.pNumProtocolDefs = aNumProtocolDefs;
			this.pTracer = (aTracer == null) ? CTracerNull.getInstance() : aTracer;
		}

		public virtual java.lang.Integer getNumProtocolDefs()
		{
			return this.pNumProtocolDefs;
		}

		/// <summary>
		/// The unmarshalling functions are loaded first: node and action definitions refer to
		/// them by id.
		/// </summary>
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual void loadDefsProp()
		{
			CProtocolDefLoader protocolDefLoader = CProtocolDefLoader.getProtocolDefLoader();
			protocolDefLoader.loadDefsUnMarshFuncProp(this);
			protocolDefLoader.loadDefsNodesProp(this);
			protocolDefLoader.loadDefsActionsProp(this);
			// This trace reads size() on all three tables, so it relies on the three load calls
			// above having set each of them. A table left null would make these lines throw.
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("loadDefsProp");
				cTraceBuffer.appendDescr(LIB_PROTOCOLNUM, this.pNumProtocolDefs.intValue());
				cTraceBuffer.appendDescr("NbUnMarshFuncs", this.pDefsUnMarshFunc.size());
				cTraceBuffer.appendDescr("NbNodes", this.pDefsNodes.size());
				cTraceBuffer.appendDescr("NbActions", this.pDefsActions.size());
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		public virtual bool isLoaded()
		{
			// One null table is enough to report false, for example when functions and nodes are
			// loaded but actions are not.
			return this.pDefsUnMarshFunc != null && this.pDefsNodes != null && this.pDefsActions != null;
		}

		public virtual CXDefsUnMarshFuncs getDefsUnMarshFunc()
		{
			return this.pDefsUnMarshFunc;
		}

		public virtual void setDefsUnMarshFunc(CXDefsUnMarshFuncs aDefsUnMarshFunc)
		{
			this.pDefsUnMarshFunc = aDefsUnMarshFunc;
		}

		public virtual CXDefsNodes getDefsNodes()
		{
			return this.pDefsNodes;
		}

		public virtual void setDefsNodes(CXDefsNodes aDefsNodes)
		{
			this.pDefsNodes = aDefsNodes;
		}

		public virtual CXDefsActions getDefsActions()
		{
			return this.pDefsActions;
		}

		public virtual void setDefsActions(CXDefsActions aDefsActions)
		{
			this.pDefsActions = aDefsActions;
		}

		/// <summary>
		/// Null when the functions are not loaded or the id is unknown.
		/// </summary>
		public virtual CDefUnMarshFunc findUnMarshFunc(string aId)
		{
			if (this.pDefsUnMarshFunc == null)
			{
				return null;
			}
			return this.pDefsUnMarshFunc.findDefUnMarshFunc(aId);
		}

		public virtual CDefNode findNode(int aNodeId)
		{
			if (this.pDefsNodes == null)
			{
				return null;
			}
			return this.pDefsNodes.findNodes(aNodeId);
		}

		public virtual CDefNode findNode(ITracer aTracer, int aNodeId)
		{
			// The lookup always runs first, and tracing only records its outcome, so the result is
			// the same whatever the trace level.
			CDefNode cDefNode = this.findNode(aNodeId);
			// Unlike pTracer, this tracer may be null, and then no trace is written.
			if (aTracer != null && aTracer.traceLevelFilter(10))
			{
				// The buffer is borrowed from the tracer and handed back by pushTraceBuffer, so it
				// must not be kept after that call.
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_FINDNODE);
				cTraceBuffer.appendDescr(LIB_PROTOCOLNUM, this.pNumProtocolDefs.intValue());
				cTraceBuffer.appendDescr(LIB_NODEDEF_ID, aNodeId);
				cTraceBuffer.appendDescr(LIB_NODEDEF_FOUND, cDefNode != null);
				aTracer.trace(this, 10, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return cDefNode;
		}

		/// <summary>
		/// The id is the one carried by the segment (offset by 1024); CXDefsActions removes the
		/// offset.
		/// </summary>
		public virtual CDefAction findAction(int aActionId)
		{
			if (this.pDefsActions == null)
			{
				return null;
			}
			return this.pDefsActions.findAction(aActionId);
		}

		public virtual CDefAction findAction(ITracer aTracer, int aActionId)
		{
			// aActionId is passed on unchanged, still carrying the segment's offset, as
			// findAction(int) expects.
			CDefAction cDefAction = this.findAction(aActionId);
			if (aTracer != null && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_FINDACTION);
				cTraceBuffer.appendDescr(LIB_PROTOCOLNUM, this.pNumProtocolDefs.intValue());
				cTraceBuffer.appendDescr(LIB_ACTIONDEF_ID, aActionId);
				cTraceBuffer.appendDescr(LIB_ACTIONDEF_FOUND, cDefAction != null);
				aTracer.trace(this, 10, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return cDefAction;
		}
	}
}
