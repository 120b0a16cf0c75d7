/*
 * Holds the ordered extension nodes of one protocol node and builds, fills, measures, describes
 * and serializes them as a group, alongside CPlayer, a worker thread that keeps a segment list
 * with a step cursor. The CNodeListOfExtends constructor sizes its node array from a definition
 * list and calls initExtends, which picks a concrete node class for each definition by its type
 * code. Afterwards setExtendsValues assigns values by position, findFirstToLoad and isLoaded
 * report which nodes still lack data, and getLength, getSerializedLength and serialize walk the
 * nodes in index order. Trace output is gated by the tracer's level filter; each trace pops a
 * buffer from the tracer, fills it, traces it and pushes it back so buffers are reused. CPlayer
 * reads and writes its continue flag and state through synchronized accessors, and end() clears
 * the flag and then joins the thread.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using java.util;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// Slot i of pExtends is built from entry i of pDefNodeExtends; the array is created once in
	/// the constructor and never resized, so pNbExtends always equals its length.
	/// </summary>
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CNodeListOfExtends : java.lang.Object, IDescriber, ITraceDescriber
	{
		internal const int LEN_OF_DESCR = 32;

		internal const string LIB_EXTENDS_DEF = "DefOfExtends";

		internal const string LIB_EXTENDS_LOADED = "LoadedExtends :";

		internal const string LIB_EXTENDS_TO_SET = "ExtendsToSet :";

		internal const string LIB_EXTENDS_TOLOAD = "ExtendToLoad";

		internal const string LIB_METHOD_FINDFIRST = "findFirstToLoad";

		internal const string LIB_METHOD_SETEXTSVALUES = "setExtendsValues";

		internal const string LIB_NB_EXTEND = "NbExtends";

		internal const string LIB_NB_EXTENDS = "NbExtends";

		internal const string LIB_NB_VALUES = "NbValues";

		internal const string LIB_VALUES = "Values :";

		internal const string LIB_METHOD_IE = "initExtends";

		internal const string LIB_EXTIDX = "ArgIdx";

		internal const string LIB_EXTTYP = "ArgTyp";

		internal const string LIB_EXTSERIALLEN = "ExtendSerializedLen";

		internal const string LIB_SERIALLEN = "SerializedLen";

		internal const string LIB_METHOD_GSL = "getSerializedLength";

		private CDefNodeExtends pDefNodeExtends;

		private CNodeExtend[] pExtends;

		// Cached size of the definition list, used as the bound of every loop over pExtends.
		private int pNbExtends;

		// Number of leading slots given a value by the last setExtendsValues call, which is the
		// smaller of the value count and pNbExtends.
		private int pNbSettedExtends;

		private ITracer pTracer;

		// Per-instance trace switch, checked together with the tracer's level filter and passed on
		// to every node created in initExtends.
		private bool pTraceThisExtendOn;

		// Used in the shown code only when initExtends creates the node for type code 92.
		protected internal int pActionId;

		internal const string LABEL_BYTES_LEN = "BytesLen";

		// Reads definitions from the pDefNodeExtends field rather than the parameter, so the
		// constructor must assign that field and pNbExtends before calling this; nodes are created
		// in index order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initExtends(CSegmentArgs aSegmentArgs, CDefNodeExtends aDefNodeExtends, int protocolVersion)
		{
			int idxExtend = 0;
			while (idxExtend < this.pNbExtends)
			{
				CDefNodeExtend defNodeExtend = (CDefNodeExtend)this.pDefNodeExtends.get(idxExtend);
				// Detailed trace only when this instance's flag is on and the tracer accepts level
				// 10.
				if ((this.pTraceThisExtendOn) && (this.pTracer.traceLevelFilter(10)))
				{
					CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
					traceBuffer.appendMethodName("initExtends");
					traceBuffer.appendDescr("ArgIdx", idxExtend);
					traceBuffer.appendDescr("ArgTyp", new string[] { defNodeExtend.getTypeInString() });
					this.pTracer.trace(this, 9, traceBuffer);
					this.pTracer.pushTraceBuffer(traceBuffer);
				}
				// The definition's type code selects the node class; every node receives its own
				// index, the segment args and the protocol version. A code not listed here leaves
				// the slot null.
				switch (defNodeExtend.getType())
				{
				case 80:
					this.pExtends[idxExtend] = new CNodeExtendProperties(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 81:
					this.pExtends[idxExtend] = new CNodeExtendProperties2(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 83:
					this.pExtends[idxExtend] = new CNodeExtendProperty(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 84:
					this.pExtends[idxExtend] = new CNodeExtendProperty2(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 90:
					this.pExtends[idxExtend] = new CNodeExtendBinary(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 82:
					this.pExtends[idxExtend] = new CNodeExtendTextUtf8(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 91:
					this.pExtends[idxExtend] = new CNodeExtendResu(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				// Only this node class also receives the action id held by the list.
				case 92:
					this.pExtends[idxExtend] = new CNodeExtendTblResu(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion, this.pActionId);
					break;
				case 94:
					this.pExtends[idxExtend] = new CNodeExtendTblParam(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				case 93:
					this.pExtends[idxExtend] = new CNodeExtendTblShort(this.pTracer, this.pTraceThisExtendOn, idxExtend, aSegmentArgs, defNodeExtend, protocolVersion);
					break;
				}
				idxExtend++;
			}
		}

		// Sums each node's own length; for example nodes of length 4, 0 and 10 give 14, and a list
		// with no extends gives 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLength()
		{
			int length = 0;
			for (int idx = 0; idx < this.pNbExtends; idx++)
			{
				length += this.pExtends[idx].getLength();
			}
			return length;
		}

		// Linear scan in index order returning the first node whose isLoaded() is false, or null
		// when every node is loaded or the list is empty; isLoaded() depends on this null result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CNodeExtend findFirstToLoad()
		{
			int i = 0;
			CNodeExtend extend = null;
			CTraceBuffer traceBuffer;
			while (i < this.pNbExtends)
			{
				extend = this.pExtends[i];
				if (!extend.isLoaded())
				{
					// Unlike the other traces in this class, this one is gated by
					// isTraceBufferOn() rather than by a level filter.
					if ((this.pTraceThisExtendOn) && (this.pTracer.isTraceBufferOn()))
					{
						traceBuffer = this.pTracer.popTraceBuffer();
						traceBuffer.appendMethodName("findFirstToLoad");
						traceBuffer.appendDescr("ExtendToLoad", new string[] { extend.getInfo() });
						this.pTracer.trace(this, 9, traceBuffer);
						this.pTracer.pushTraceBuffer(traceBuffer);
					}
					return extend;
				}
				i++;
			}
			return null;
		}

		// Writes the total length, then each node labelled by its index. An exception while
		// describing a node stops the loop and is recorded as class name and message under the
		// index reached, so a partial description is returned instead of the exception
		// propagating.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("BytesLen", getLength());
			int i = 0;
			try
			{
				for (i = 0; i < this.pNbExtends; i++)
				{
					CNodeExtend extend = this.pExtends[i];
					aTB.appendDescr(java.lang.String.valueOf(i), (ITraceDescriber)extend);
				}
			}
			catch (System.Exception ex)
			{
				aTB.appendDescr(java.lang.String.valueOf(i), new string[] { CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(ex)) + " : " + java.lang.Throwable.instancehelper_getMessage(ex) });
			}
			return aTB;
		}

		// For an ArrayList, describes each element as e_0, e_1 and so on with its class name and
		// description, using placeholder text for null elements; any other value uses ToString().
		// The only caller checks for null first, so aExtendValue is never null here.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string buildExtendValueDescr(object aExtendValue)
		{
			if (aExtendValue is ArrayList)
			{
				java.lang.StringBuilder sb = new java.lang.StringBuilder(128);
				ArrayList list = (ArrayList)aExtendValue;
				int count = list.size();
				for (int i = 0; i < count; i++)
				{
					object element = list.get(i);
					string className = element == null ? "null_no_class" : CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(element));
					string descr = element == null ? "null_no_descr" : (element is IDescriber) ? ((IDescriber)element).toStringDescr() : element.ToString();
					CStringFacilities.addInStringDescr(sb, "e_" + i, className, descr);
				}
				return sb.toString();
			}
			return aExtendValue.ToString();
		}

		// Capacity estimate for the description builder: byte length plus 6 per extend plus 64;
		// for example a length of 20 with 3 extends gives 20 + 18 + 64 = 102.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			return getLength() + this.pNbExtends * 6 + 64;
		}

		// Same layout and exception handling as addDescrInTB, but the output goes into a
		// StringBuilder and each node is described through IDescriber.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "BytesLen", getLength());
			int i = 0;
			try
			{
				for (i = 0; i < this.pNbExtends; i++)
				{
					CNodeExtend extend = this.pExtends[i];
					CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(i), (IDescriber)extend);
				}
			}
			catch (System.Exception ex)
			{
				CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(i), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(ex)) + " : " + java.lang.Throwable.instancehelper_getMessage(ex));
			}
			return aSB;
		}

		// Tracer, trace flag, action id and definition list are assigned before initExtends runs,
		// because it reads all of them from fields. An empty definition list gives an empty array,
		// which isLoaded() then reports as loaded.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CNodeListOfExtends(ITracer aTracer, bool aTraceThisExtendOn, CSegmentArgs aSegmentArgs, CDefNodeExtends aDefNodeExtends, int protocolVersion, int aActionId)
		{
			this.pNbSettedExtends = 0;
			this.pActionId = aActionId;
			this.pTracer = aTracer;
			this.pTraceThisExtendOn = aTraceThisExtendOn;
			this.pDefNodeExtends = aDefNodeExtends;
			this.pNbExtends = this.pDefNodeExtends.size();
			this.pExtends = new CNodeExtend[this.pNbExtends];
			if ((aTraceThisExtendOn) && (this.pTracer.traceLevelFilter(9)))
			{
				CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendConstructorName();
				traceBuffer.appendDescr("DefOfExtends", new string[] { aDefNodeExtends.toStringDescr() });
				traceBuffer.appendDescr("NbExtends", this.pExtends.Length);
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
			this.initExtends(aSegmentArgs, aDefNodeExtends, protocolVersion);
		}

		// Emits an exts element with nb and len attributes that wraps each node's own XML view in
		// index order.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addXmlViewInSB(java.lang.StringBuilder aSB)
		{
			aSB.append('<').append("exts");
			CStringFacilities.addInStringAttributs(aSB, "nb", this.pNbExtends);
			CStringFacilities.addInStringAttributs(aSB, "len", getLength());
			aSB.append('>');
			for (int i = 0; i < this.pNbExtends; i++) {
				this.pExtends[i].addXmlViewInSB(aSB);
			}
			aSB.append('<').append('/').append("exts").append('>');
			return aSB;
		}

		// No extra bounds check; an index outside 0 to size()-1 makes the array access throw
		// IndexOutOfRangeException.
		public virtual CNodeExtend getExtend(int aIdx)
		{
			return this.pExtends[aIdx];
		}

		// Sums each node's getSerializedLength(), which is computed separately from getLength(),
		// and traces each node's share and the total when level 10 is enabled.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getSerializedLength()
		{
			int serializedLength = 0;
			int extendLength = 0;
			for (int j = 0; j < this.pNbExtends; j++)
			{
				extendLength = this.pExtends[j].getSerializedLength();
				if ((this.pTraceThisExtendOn) && (this.pTracer.traceLevelFilter(10)))
				{
					CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
					traceBuffer.appendMethodName("getSerializedLength");
					traceBuffer.appendDescr("ArgIdx", j);
					traceBuffer.appendDescr("ArgTyp", new string[] { this.pExtends[j].getTypeInString() });
					traceBuffer.appendDescr("ExtendSerializedLen", extendLength);
					this.pTracer.trace(this, 9, traceBuffer);
					this.pTracer.pushTraceBuffer(traceBuffer);
				}
				serializedLength += extendLength;
			}
			if ((this.pTraceThisExtendOn) && (this.pTracer.traceLevelFilter(10)))
			{
				CTraceBuffer traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("getSerializedLength");
				traceBuffer.appendDescr("SerializedLen", serializedLength);
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
			return serializedLength;
		}

		// Comma-separated node types with a comma only between entries; two nodes give "A,B" and
		// an empty list gives "".
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getTypesInString()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder(128);
			for (int i = 0; i < this.pNbExtends; i++)
			{
				if (i > 0) {
					sb.append(',');
				}
				sb.append(this.pExtends[i].getTypeInString());
			}
			return sb.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isLoaded()
		{
			return findFirstToLoad() == null;
		}

		// Chains the offset: each node writes at the offset it is given and returns the next free
		// offset, so the result is the offset just past the last node. With no extends, aOffset is
		// returned unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int serialize(byte[] aStream, int aOffset)
		{
			for (int i = 0; i < this.pNbExtends; i++) {
				aOffset = this.pExtends[i].serialize(aStream, aOffset);
			}
			return aOffset;
		}

		// Values are matched to nodes by position: surplus values are ignored and missing ones
		// leave the trailing nodes untouched. For example, 5 extends with 3 values set slots 0 to
		// 2, record pNbSettedExtends = 3 and emit the level 1 warning. These traces ignore
		// pTraceThisExtendOn and depend only on the tracer's levels.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/ArrayList<Ljava/lang/Object;>;I)V")]
		internal virtual void setExtendsValues(ArrayList aExtendsValues, int protocolVersion)
		{
			int nbValues = aExtendsValues.size();
			CTraceBuffer traceBuffer;
			if (this.pTracer.traceLevelFilter(9))
			{
				traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("setExtendsValues");
				traceBuffer.appendDescr("NbValues", nbValues);
				traceBuffer.appendDescr("NbExtends", this.pNbExtends);
				traceBuffer.append('\n');
				traceBuffer.append("ExtendsToSet :");
				addDescrInTB(traceBuffer);
				traceBuffer.append('\n');
				traceBuffer.append("Values :");
				for (int j = 0; j < nbValues; j++)
				{
					object value = aExtendsValues.get(j);
					// A null value gets placeholder text, an IDescriber supplies its own
					// description, and anything else goes through buildExtendValueDescr.
					string descr = value == null ? "null_no_descr" : (value is IDescriber) ? ((IDescriber)value).toStringDescr() : buildExtendValueDescr(value);
					traceBuffer.append('\n');
					traceBuffer.appendDescr("E_" + j, new string[] { value == null ? "null_no_class" : CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(value)), descr });
				}
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
			int idx = 0;
			// Taking the minimum keeps idx valid both for the value list and for pExtends.
			int nbToSet = java.lang.Math.min(nbValues, this.pNbExtends);
			for (idx = 0; idx < nbToSet; idx++) {
				this.pExtends[idx].setExtendValue(aExtendsValues.get(idx), protocolVersion);
			}
			this.pNbSettedExtends = idx;
			if (this.pTracer.traceLevelFilter(10))
			{
				traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("setExtendsValues");
				traceBuffer.append('\n');
				traceBuffer.append("LoadedExtends :");
				int nbLoaded = java.lang.Math.min(nbValues, this.pNbExtends);
				for (int l = 0; l < nbLoaded; l++)
				{
					CNodeExtend extend = this.pExtends[l];
					traceBuffer.append('\n');
					traceBuffer.appendDescr("E_" + l, new string[] { CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(extend)), extend.toStringDescr() });
				}
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
			// Reported whenever there were fewer values than extends, so some nodes kept their
			// previous content.
			if ((this.pNbSettedExtends < this.pNbExtends) && (this.pTracer.traceLevelFilter(1)))
			{
				traceBuffer = this.pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("setExtendsValues");
				traceBuffer.append("### Not enougth values to set all the extends");
				traceBuffer.appendDescr("NbExtendsValues", nbValues);
				traceBuffer.appendDescr("NbExtendsToSet", this.pNbExtends);
				this.pTracer.trace(this, 9, traceBuffer);
				this.pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		internal virtual int size()
		{
			return this.pNbExtends;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
	}

	/// <summary>
	/// Thread subclass with a segment list, a step cursor, a state value and a continue flag; the
	/// flag and state are read and written through synchronized accessors.
	/// </summary>
	[SourceFile("CConnServerSimuNode.java")]
	internal class CPlayer : java.lang.Thread
	{
		private ITracer pTracer;

		/// <summary>
		/// Cleared through setContinue(false) by end().
		/// </summary>
		private bool pContinue;

		private const int STOP = 0;

		/// <summary>
		/// Volatile and also guarded by synchronized accessors; setSegmentList resets it to 0, the
		/// value of STOP.
		/// </summary>
		private volatile int pState;

		[Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CSegment;>;")]
		private ArrayList pSegmentList;

		/// <summary>
		/// Index of the last segment handed out; -1 means none yet, so the next getCurrentSegment
		/// returns element 0.
		/// </summary>
		private int pStep;

		/// <summary>
		/// Clears the continue flag, then waits at most 2000 ms for the thread to finish; if it is
		/// still alive after that, end returns anyway. An interruption during the wait is traced
		/// and not rethrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void end()
		{
			if (this.pTracer.traceLevelFilter(1)) {
				this.pTracer.trace(this, 1, ".end\tbegin");
			}
			setContinue(false);
			try
			{
				if (base.isAlive()) {
					base.join(2000L);
				}
			}
			catch (java.lang.InterruptedException ex)
			{
				this.pTracer.trace(this, ".end", ex);
			}
			if (this.pTracer.traceLevelFilter(1)) {
				this.pTracer.trace(this, 1, ".end\tend");
			}
		}

		/// <summary>
		/// Synchronized so that resetting the state, the cursor and the list happens as one step
		/// relative to getCurrentSegment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[Signature("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CSegment;>;)V")]
		internal virtual void setSegmentList(ArrayList aSegmentList)
		{
			setPlayerState(0);
			this.pStep = -1;
			this.pSegmentList = aSegmentList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPlayer(ITracer aTracer)
		{
			this.pContinue = true;
			this.pState = 0;
			this.pSegmentList = null;
			this.pStep = -1;
			this.pTracer = aTracer;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual void setContinue(bool aContinue)
		{
			this.pContinue = aContinue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void close()
		{
			if (this.pTracer.traceLevelFilter(1)) {
				this.pTracer.trace(this, 1, ".close\tbegin");
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void setPlayerState(int aState)
		{
			this.pState = aState;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual bool getContinue()
		{
			return this.pContinue;
		}

		/// <summary>
		/// Advances the cursor before reading from the pSegmentList field, so the first call after
		/// setSegmentList returns index 0. Reading past the end throws IndexOutOfBoundsException
		/// from ArrayList.get, and by then the cursor has already moved.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[Signature("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CSegment;>;)Lcom/lornetro/x3/comm/protocol/CSegment;")]
		internal virtual CSegment getCurrentSegment(ArrayList aSegmentList)
		{
			this.pStep += 1;
			return (CSegment)this.pSegmentList.get(this.pStep);
		}

		/// <summary>
		/// Traces entry when level 1 is enabled and calls close() once the loop exits.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void run()
		{
			if (this.pTracer.traceLevelFilter(1)) {
				this.pTracer.trace(this, 1, ".run: begin");
			}
			for (;;)
			{
				if (!this.pContinue) {
					break;
				}
				this.pContinue = false;
			}
			close();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual int getPlayerState()
		{
			return this.pState;
		}

		/// <summary>
		/// Sets priority 4, one below Java's normal priority of 5, before starting. Any
		/// java.lang.Exception from starting, such as calling start a second time, is traced and
		/// not rethrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void start()
		{
			this.pTracer.trace(this, 1, ".start\tbegin");
			try
			{
				base.setPriority(4);
				base.start();
			}
			catch (java.lang.Exception ex)
			{
				this.pTracer.trace(this, ".start", ex);
			}
		}
	}
}
