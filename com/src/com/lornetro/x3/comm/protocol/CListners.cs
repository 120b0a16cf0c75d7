/*
 * Keeps an ordered list of listener objects on top of java.util.ArrayList and reports changes to
 * it through a shared ITracer. Adding, removing and clearing each take a buffer from the tracer
 * with popTraceBuffer, fill it, pass it to trace and hand it back with pushTraceBuffer, but only
 * when the list's own flag and the tracer's debug setting are both on. The describe methods write
 * the listener count, then one line per listener keyed by its index, into either a StringBuilder
 * or a trace buffer. Subclasses walk the list from its end to dispatch events.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
namespace com.lornetro.x3.comm.protocol
{
	[Serializable]
	public class CListners : java.util.ArrayList, IDescriber, ITraceDescriber
	{
		/// <summary>
		/// Tracing of list changes starts enabled, and the tracer given here is used by every later
		/// traced operation, so those operations dereference it.
		/// </summary>
		internal CListners(ITracer aTracer)
		{
			this.pTraceThisListner = true;
			this.pTracer = aTracer;
		}

		/// <summary>
		/// Appends the count, then for each listener a newline and a pair named by getLibListner
		/// holding that listener's whichListnerAmI text; with two listeners this gives the count
		/// line followed by NbListner[0] and NbListner[1] lines.
		/// </summary>
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			int nbListners;
			CStringFacilities.addInStringDescr(aSB, "NbListners", nbListners = this.size());
			for (int i = 0; i < nbListners; i++)
			{
				aSB.append('\n');
				CStringFacilities.addInStringDescr(aSB, this.getLibListner(i), ((IListner)this.get(i)).whichListnerAmI());
			}
			return aSB;
		}

		/// <summary>
		/// Same layout as addDescrInSB, written into a trace buffer instead of a StringBuilder.
		/// </summary>
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			int nbListners;
			aTB.appendDescr("NbListners", nbListners = this.size());
			for (int i = 0; i < nbListners; i++)
			{
				aTB.append('\n');
				aTB.appendDescr(this.getLibListner(i), new string[]
				{
					((IListner)this.get(i)).whichListnerAmI()
				});
			}
			return aTB;
		}

		/// <summary>
		/// Duplicates are accepted because ArrayList.add appends unconditionally; the add happens
		/// under the instance lock before any tracing.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void addListner(object aListner)
		{
			bool added = base.add(aListner);
			if (this.mustTraceThisListner() && this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("addListner");
				ctraceBuffer.appendDescr("Added", added);
				ctraceBuffer.appendDescr("Listner", new string[]
				{
					CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(aListner))
				});
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual void removeListner(object aListner)
		{
			// indexOf matches by equals, so only the first equal entry is removed; a listener that
			// is not in the list leaves it untouched and writes no trace.
			int idx = this.indexOf(aListner);
			if (idx > -1)
			{
				object removed = base.remove(idx);
				if (this.mustTraceThisListner() && this.pTracer.isTraceDebugOn())
				{
					CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName("removeListner");
					ctraceBuffer.appendDescr("Removed", removed != null);
					ctraceBuffer.appendDescr("Listner", new string[]
					{
						CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(aListner)),
						aListner.GetHashCode().ToString()
					});
					ctraceBuffer.append(aListner.ToString());
					this.pTracer.trace(this, 9, ctraceBuffer);
					this.pTracer.pushTraceBuffer(ctraceBuffer);
				}
			}
		}

		/// <summary>
		/// Removes and returns the last entry; on an empty list the index is -1 and
		/// ArrayList.remove throws.
		/// </summary>
		internal virtual object popListner()
		{
			return base.remove(this.size() - 1);
		}

		/// <summary>
		/// The trace records the size before base.clear empties the list, so the reported count is
		/// the number of listeners removed.
		/// </summary>
		public override void clear()
		{
			if (this.mustTraceThisListner() && this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("clear");
				ctraceBuffer.appendDescr("nbListnersCleared", this.size());
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			base.clear();
		}

		/// <summary>
		/// base.clear skips the traced clear override, so replacing the contents traces only the
		/// add of the new listener.
		/// </summary>
		internal virtual void setListner(object aListner)
		{
			base.clear();
			this.addListner(aListner);
		}

		/// <summary>
		/// This call is traced whenever the tracer's call tracing is on, whatever the current flag
		/// is, and the trace shows the new value before it is stored.
		/// </summary>
		internal virtual void setTraceThisListner(bool aFlag)
		{
			if (this.pTracer.isTraceCallsOn())
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("setTraceThisListner");
				ctraceBuffer.appendDescr("traceOn", aFlag);
				this.pTracer.trace(this, 1, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			this.pTraceThisListner = aFlag;
		}

		private string getLibListner(int aIdx)
		{
			return java.lang.String.format("NbListner[%d]", new object[]
			{
				java.lang.Integer.valueOf(aIdx)
			});
		}

		internal virtual bool mustTraceThisListner()
		{
			return this.pTraceThisListner;
		}

		public virtual int getLengthOfDescr()
		{
			return 256;
		}

		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).ToString();
		}

		internal const string LIB_ADDED = "Added";

		internal const string LIB_LISTNER = "Listner";

		internal const string LIB_METHOD_ADD = "addListner";

		internal const string LIB_METHOD_CLEAR = "clear";

		internal const string LIB_METHOD_REMOVE = "removeListner";

		internal const string LIB_METHOD_SETTRACE = "setTraceThisListner";

		internal const string LIB_NBCLEARED = "nbListnersCleared";

		internal const string LIB_REMOVED = "Removed";

		internal const string LIB_TRACEON = "traceOn";

		internal const string LIB_NBLISTNERS = "NbListners";

		internal const string LIB_LISTNERIDX = "NbListner[%d]";

		private const long serialVersionUID = 3832907671492638000L;

		protected CListners(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		internal ITracer pTracer;

		internal bool pTraceThisListner;
	}
}
