/*
 * Records how long a pooled request's reply spent in each phase and which server status came back,
 * on top of the base reply's order id and label. A single CTraceTimer starts when the reply is
 * built, and is stopped and restarted at each phase boundary, so the wait, distribution and
 * execution durations are measured back to back. Each duration starts at -1, and each timer phase
 * method records only while its field is still negative, so those methods are meant to be called
 * in the order wait, distribution, execution.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	using IKVM.Attributes;

	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CCommReply = com.lornetro.x3.comm.util.CCommReply;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using ITracer = com.lornetro.tracecli.ITracer;

	public class CSadfsqPoolReply : CSadfsqReply
	{
		/// <summary>
		/// Statuses 0 and 1 are what isServerStatusNormal accepts, and 6 to 9 is the range
		/// isServerStatusAbnormal accepts. Those methods and the status checks below compare
		/// literal numbers, so changing a value here alone changes no behaviour.
		/// </summary>
		internal const int OK_0 = 0;
		internal const int OK_1 = 1;
		internal const int OK_7 = 7;
		internal const int OK_6 = 6;
		internal const int OK_8 = 8;
		internal const int OK_9 = 9;
		internal const int CONNECT = 1;
		internal const int DECONNECT = 1075;

		internal const string LIB_DISTRIB_DURATION = "distribDuration";

		internal const string LIB_EXEC_DURATION = "execDuration";

		internal const string LIB_POOL_ENTRY_IDX = "poolEntryIdx";

		internal const string LIB_REQUEST_DURATION = "requestDuration";

		internal const string LIB_ROW_DISTRIB_STACK = "rowInDistribStack";

		internal const string LIB_NB_DISTRIB_CYCLE = "NbDistributionCycle";

		internal const string LIB_WAIT_DURATION = "waitDuration";

		internal int pNbDistributionCycle;

		private double pPoolDistribDuration;

		/// <summary>
		/// Unlike the cycle count and the durations, which start at -1, this field and
		/// pRowInDistribStack keep the default 0 until their setters run. A 0 therefore cannot be
		/// told apart from unset.
		/// </summary>
		private int pPoolEntryIdx;

		private double pPoolExecDuration;

		private double pPoolRequestDuration;

		private double pPoolWaitDuration;

		private int pRowInDistribStack;

		/// <summary>
		/// One timer serves every phase, and each boundary stops it, reads it and resets it. At any
		/// moment it therefore measures only the current phase.
		/// </summary>
		protected internal CTraceTimer pTraceTimer;

		/// <summary>
		/// -1 means no status has been received, which is exactly what hasServerStatus tests.
		/// </summary>
		private int pServerStatus;

		internal ITracer pTracer;

		/// <summary>
		/// Uses order id 109 with the label SADFSQ_STOP_SERVER. The timer starts at creation, as
		/// for any reply.
		/// </summary>
		internal static CSadfsqPoolReply newDeconnectReply(ITracer aTracer)
		{
			return new CSadfsqPoolReply(aTracer, 109, "SADFSQ_STOP_SERVER");
		}

		internal static CSadfsqPoolReply newConnectReply(ITracer aTracer)
		{
			return new CSadfsqPoolReply(aTracer, 100, "SADFSQ_LAUNCH_SERVER");
		}

		internal CSadfsqPoolReply(ITracer aTracer) 
			: this(aTracer, 0, (string) null)
		{
		}

		internal virtual void setRowInDistribStack(int aRowInDistribStack)
		{
			this.pRowInDistribStack = aRowInDistribStack;
		}

		internal virtual void setPoolEntryIdx(int aPoolEntryIdx)
		{
			this.pPoolEntryIdx = aPoolEntryIdx;
		}

		internal virtual void setNbDistributionCycle(int aNbDistributionCycle)
		{
			this.pNbDistributionCycle = aNbDistributionCycle;
		}

		/// <summary>
		/// Closes the wait phase: on the first call, the time since construction becomes the wait
		/// duration and the timer restarts. For example, a reply built and handed on 40 timer units
		/// later records a wait of 40. A second call finds 40 not negative and does nothing.
		/// </summary>
		internal virtual void timerStartDistribDuration()
		{
			if ((double) this.pPoolWaitDuration < (double) 0f)
			{
				this.setPoolWaitDuration(this.timerDuration());
				this.timerStart();
			}
		}

		/// <summary>
		/// Follows the same pattern for the distribution phase. If timerStartDistribDuration was
		/// never called, this value also covers the wait, because the timer was never restarted.
		/// </summary>
		internal virtual void timerStartExecDuration()
		{
			if ((double) this.pPoolDistribDuration < (double) 0f)
			{
				this.setPoolDistribDuration(this.timerDuration());
				this.timerStart();
			}
		}

		public virtual bool hasServerStatus()
		{
			return this.pServerStatus != -1;
		}

		internal virtual void setServerStatus(int aServerStatus)
		{
			this.pServerStatus = aServerStatus;
		}


		internal static bool isServerStatusAbnormal(int aStatus)
		{
			return aStatus >= 6 && aStatus <= 9;
		}

		internal CSadfsqPoolReply(ITracer aTracer, int aOrderId, string aOrderLib) 
			: base(aOrderId, aOrderLib)
		{
			this.pNbDistributionCycle = -1;
			this.pPoolDistribDuration = (double) -1f;
			this.pPoolExecDuration = (double) -1f;
			this.pPoolRequestDuration = (double) -1f;
			this.pPoolWaitDuration = (double) -1f;
			this.pTraceTimer = new CTraceTimer();
			this.pServerStatus = -1;
			this.pTracer = aTracer;
			this.timerStartWaitDuration();
		}

		internal virtual void timerStartWaitDuration()
		{
			this.timerStart();
		}

		public virtual string getPoolWaitDurationMMMnnn()
		{
			return ((java.text.NumberFormat) CCommReply.sDurationFormatter).format(this.getPoolWaitDuration());
		}

		public virtual string getPoolDistribDurationMMMnnn()
		{
			return ((java.text.NumberFormat) CCommReply.sDurationFormatter).format(this.getPoolDistribDuration());
		}

		public virtual string getPoolExecDurationMMMnnn()
		{
			return ((java.text.NumberFormat) CCommReply.sDurationFormatter).format(this.getPoolExecDuration());
		}

		public virtual string getPoolRequestDurationMMMnnn()
		{
			return ((java.text.NumberFormat) CCommReply.sDurationFormatter).format(this.getPoolRequestDuration());
		}

		public virtual int getPoolEntryIdx()
		{
			return this.pPoolEntryIdx;
		}

		public virtual int getRowInDistribStack()
		{
			return this.pRowInDistribStack;
		}

		public virtual int getNbDistributionCycle()
		{
			return this.pNbDistributionCycle;
		}

		public virtual double getPoolDistribDuration()
		{
			return this.pPoolDistribDuration;
		}

		public virtual double getPoolExecDuration()
		{
			return this.pPoolExecDuration;
		}

		public virtual double getPoolRequestDuration()
		{
			return this.pPoolRequestDuration;
		}

		public virtual double getPoolWaitDuration()
		{
			return this.pPoolWaitDuration;
		}

		internal static bool isServerStatusNormal(int aServerStatus)
		{
			return aServerStatus == 1 || aServerStatus == 0;
		}


		/// <summary>
		/// A status is valid only if it is 0, 1 or 6 to 9. For example, 3 or the unset -1 is
		/// neither normal nor abnormal, and so is invalid.
		/// </summary>
		internal static bool isServerStatusValid(int aStatus)
		{
			return isServerStatusNormal(aStatus) || isServerStatusAbnormal(aStatus);
		}

		internal virtual bool isServerStatus(int aServerStatus)
		{
			return this.pServerStatus == aServerStatus;
		}

		/// <summary>
		/// Ends the execution phase once. Later calls, including the one made by
		/// setPoolRequestDuration, are ignored after a value is stored.
		/// </summary>
		internal virtual void timerEndExecDuration()
		{
			if ((double) this.pPoolExecDuration < (double) 0f)
			{
				this.setPoolExecDuration(this.timerDuration());
				this.timerStart();
			}
		}

		/// <summary>
		/// Stops the timer without restarting it, so callers that keep measuring must call
		/// timerStart afterwards, as the phase methods do.
		/// </summary>
		protected internal virtual double timerDuration()
		{
			this.pTraceTimer.stop();
			return this.pTraceTimer.getDuration();
		}

		internal virtual void setPoolExecDuration(double aDuration)
		{
			this.pPoolExecDuration = aDuration;
		}

		internal virtual void timerStart()
		{
			this.pTraceTimer.reset();
			this.pTraceTimer.start();
		}

		internal virtual void setPoolWaitDuration(double aDuration)
		{
			this.pPoolWaitDuration = aDuration;
		}

		internal virtual void setPoolDistribDuration(double aDuration)
		{
			this.pPoolDistribDuration = aDuration;
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, bool aWithContent, string aEncoding)
		{
			// The base description comes first, then the pool fields in a fixed order. A duration
			// not yet recorded is formatted from -1.
			base.addDescrInSB(aSB, aWithContent, aEncoding);
			CStringFacilities.addInStringDescr(aSB, "waitDuration", this.getPoolWaitDurationMMMnnn());
			CStringFacilities.addInStringDescr(aSB, "distribDuration", this.getPoolDistribDurationMMMnnn());
			CStringFacilities.addInStringDescr(aSB, "execDuration", this.getPoolExecDurationMMMnnn());
			CStringFacilities.addInStringDescr(aSB, "requestDuration", this.getPoolRequestDurationMMMnnn());
			CStringFacilities.addInStringDescr(aSB, "poolEntryIdx", this.getPoolEntryIdx());
			CStringFacilities.addInStringDescr(aSB, "rowInDistribStack", this.getRowInDistribStack());
			CStringFacilities.addInStringDescr(aSB, "NbDistributionCycle", this.getNbDistributionCycle());
			return aSB;
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB, bool aWithContent, string aEncoding)
		{
			// Mirrors addDescrInSB field for field, so text and trace output list the same values
			// in the same order.
			base.addDescrInTB(aTB, aWithContent, aEncoding);
			aTB.appendDescr("waitDuration", new string[] { this.getPoolWaitDurationMMMnnn() });
			aTB.appendDescr("distribDuration", new string[] { this.getPoolDistribDurationMMMnnn() });
			aTB.appendDescr("execDuration", new string[] { this.getPoolExecDurationMMMnnn() });
			aTB.appendDescr("requestDuration", new string[] { this.getPoolRequestDurationMMMnnn() });
			aTB.appendDescr("poolEntryIdx", this.getPoolEntryIdx());
			aTB.appendDescr("rowInDistribStack", this.getRowInDistribStack());
			aTB.appendDescr("NbDistributionCycle", this.getNbDistributionCycle());
			return aTB;
		}


		public virtual int getServerStatus()
		{
			return this.pServerStatus;
		}

		internal virtual bool isServerStatusNormal()
		{
			return isServerStatusNormal(this.pServerStatus);
		}

		internal virtual bool isServerStatusValid()
		{
			return isServerStatusValid(this.pServerStatus);
		}

		public virtual bool isServerStatusAbnormal()
		{
			return isServerStatusAbnormal(this.pServerStatus);
		}

		/// <summary>
		/// 6 and 9 are the bounds of the abnormal range, so both of these statuses also count as
		/// abnormal.
		/// </summary>
		public virtual bool isServerStatusDbClosed()
		{
			return this.isServerStatus(6);
		}

		public virtual bool isServerStatusBadDescription()
		{
			return this.isServerStatus(9);
		}

		/// <summary>
		/// Closes the execution phase before storing the request duration, so a reply that skipped
		/// timerEndExecDuration still gets an execution time. The request duration itself comes
		/// from the caller, not the timer.
		/// </summary>
		internal virtual void setPoolRequestDuration(double aDuration)
		{
			this.timerEndExecDuration();
			this.pPoolRequestDuration = aDuration;
		}

		/// <summary>
		/// Unlike timerEndExecDuration, this overwrites any stored execution time and leaves the
		/// timer stopped.
		/// </summary>
		internal virtual void timerSetExecDuration()
		{
			this.setPoolExecDuration(this.timerDuration());
		}
	}
}
