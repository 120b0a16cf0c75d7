namespace com.lornetro.x3.comm.client.lornetro.pool
{
	using IKVM.Attributes;

	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CCommReply = com.lornetro.x3.comm.util.CCommReply;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using ITracer = com.lornetro.tracecli.ITracer;

	/// <summary>
	/// Reply to a request sent through the pool. One timer is reused for successive phases: it
	/// starts in the constructor, and each phase end stores the elapsed time and restarts it, so
	/// the wait, distribution and execution durations are consecutive slices. The reply also
	/// carries the server status and the context changes the request needed.
	/// </summary>
	public class CLornetroPoolReply : CLornetroReply
	{
		internal const string LIB_AUTORIZED = "autorized";

		internal const string LIB_DISTRIB_DURATION = "distribDuration";

		internal const string LIB_EXEC_DURATION = "execDuration";

		internal const string LIB_FLUSH_ADX = "flushAdx";

		internal const string LIB_HORDAT = "horDat";

		internal const string LIB_MUST_CHANGE_EMAIL = "mustChangeEmail";

		internal const string LIB_MUST_CHANGE_LANGUAGE = "mustChangeLanguage";

		internal const string LIB_MUST_CHANGE_USERID = "mustChangeUserId";

		internal const string LIB_NB_DISTRIB_CYCLE = "NbDistributionCycle";

		internal const string LIB_POOL_ENTRY_IDX = "poolEntryIdx";

		internal const string LIB_REQUEST_DURATION = "requestDuration";

		internal const string LIB_ROW_DISTRIB_STACK = "rowInDistribStack";

		internal const string LIB_SERVER_STATUS = "serverStatus";

		internal const string LIB_WAIT_DURATION = "waitDuration";

		private bool pAutorized;

		private bool pFlushAdx;

		private string pHorDat;

		private bool pMustChangeEmail;

		private bool pMustChangeLanguage;

		private bool pMustChangeUserId;

		internal int pNbDistributionCycle;

		private double pPoolDistribDuration;

		private int pPoolEntryIdx;

		private double pPoolExecDuration;

		private double pPoolRequestDuration;

		private double pPoolWaitDuration;

		private int pRowInDistribStack;

		private int pServerStatus;

		protected internal CTraceTimer pTraceTimer;

		public CLornetroPoolReply(ITracer aTracer)
			: base(aTracer, com.lornetro.util.reply.CReply.STATUS_OK)
		{
			// Every duration and counter starts at -1 so that "not measured yet" differs from a
			// real zero; the timerStart methods rely on the negative value to record each phase
			// once.
			this.pNbDistributionCycle = -1;
			this.pPoolDistribDuration = (double) -1f;
			this.pPoolEntryIdx = -1;
			this.pPoolExecDuration = (double) -1f;
			this.pPoolRequestDuration = (double) -1f;
			this.pPoolWaitDuration = (double) -1f;
			this.pRowInDistribStack = -1;
			this.pServerStatus = -1;
			this.pHorDat = null;
			this.pTraceTimer = new CTraceTimer();
			// Must stay last: the wait phase is measured from the moment the reply object exists.
			this.timerStart();
		}

		internal static bool isServerStatusNormal(int aServerStatus)
		{
			// Only 0 and 1 are normal; -1 (no status) is neither normal nor abnormal.
			return aServerStatus == 1 || aServerStatus == 0;
		}

		internal static bool isServerStatusAbnormal(int aStatus)
		{
			return aStatus >= 6 && aStatus <= 9;
		}

		internal static bool isServerStatusValid(int aStatus)
		{
			return isServerStatusNormal(aStatus) || isServerStatusAbnormal(aStatus);
		}

		public virtual bool hasServerStatus()
		{
			return this.pServerStatus != -1;
		}

		public virtual int getServerStatus()
		{
			return this.pServerStatus;
		}

		internal virtual void setServerStatus(int aServerStatus)
		{
			this.pServerStatus = aServerStatus;
		}

		internal virtual void setAutorized(bool aAutorized)
		{
			this.pAutorized = aAutorized;
		}

		internal virtual void setFlushAdx(bool aFlushAdx)
		{
			this.pFlushAdx = aFlushAdx;
		}

		internal virtual void setHorDat(string aHorDat)
		{
			this.pHorDat = aHorDat;
		}

		internal virtual void setMustChangeEmail(bool aMustChange)
		{
			this.pMustChangeEmail = aMustChange;
		}

		internal virtual void setMustChangeLanguage(bool aMustChange)
		{
			this.pMustChangeLanguage = aMustChange;
		}

		internal virtual void setMustChangeUserId(bool aMustChange)
		{
			this.pMustChangeUserId = aMustChange;
		}

		internal virtual void setNbDistributionCycle(int aNbDistributionCycle)
		{
			this.pNbDistributionCycle = aNbDistributionCycle;
		}

		internal virtual void setPoolEntryIdx(int aPoolEntryIdx)
		{
			this.pPoolEntryIdx = aPoolEntryIdx;
		}

		internal virtual void setRowInDistribStack(int aRowInDistribStack)
		{
			this.pRowInDistribStack = aRowInDistribStack;
		}

		internal virtual void setPoolRequestDuration(double aDuration)
		{
			// The execution phase is closed first, so a request duration set without an explicit
			// end still leaves an execution time.
			this.timerEndExecDuration();
			this.pPoolRequestDuration = aDuration;
		}

		internal virtual void timerStartDistribDuration()
		{
			// Closes the wait phase once only; a repeated call neither overwrites the first
			// measure nor restarts the timer.
			if (this.pPoolWaitDuration < 0.0)
			{
				this.pPoolWaitDuration = this.timerDuration();
				this.timerStart();
			}
		}

		internal virtual void timerStartExecDuration()
		{
			// Closes the distribution phase once only.
			if (this.pPoolDistribDuration < 0.0)
			{
				this.pPoolDistribDuration = this.timerDuration();
				this.timerStart();
			}
		}

		internal virtual void timerEndExecDuration()
		{
			if (this.pPoolExecDuration < 0.0)
			{
				this.pPoolExecDuration = this.timerDuration();
				this.timerStart();
			}
		}

		protected internal virtual double timerDuration()
		{
			this.pTraceTimer.stop();
			return this.pTraceTimer.getDuration();
		}

		internal virtual void timerStart()
		{
			this.pTraceTimer.reset();
			this.pTraceTimer.start();
		}

		private string formatDuration(double aDuration)
		{
			return ((java.text.NumberFormat) CCommReply.sDurationFormatter).format(aDuration);
		}

		/// <summary>
		/// Appends the status and pool figures of this reply, each one preceded by the separator
		/// except the first, for one line of the entries log.
		/// </summary>
		public virtual java.lang.StringBuilder addLogInfosInSB(java.lang.StringBuilder aSB, char aSep)
		{
			aSB.append(this.isOk());
			aSB.append(aSep);
			aSB.append(this.pServerStatus);
			aSB.append(aSep);
			aSB.append(this.formatDuration(this.pPoolWaitDuration));
			aSB.append(aSep);
			aSB.append(this.formatDuration(this.pPoolDistribDuration));
			aSB.append(aSep);
			aSB.append(this.formatDuration(this.pPoolExecDuration));
			aSB.append(aSep);
			aSB.append(this.pPoolEntryIdx);
			aSB.append(aSep);
			aSB.append(this.pRowInDistribStack);
			aSB.append(aSep);
			aSB.append(this.pNbDistributionCycle);
			return aSB;
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, bool aWithContent, string aEncoding)
		{
			base.addDescrInSB(aSB, aWithContent, aEncoding);
			CStringFacilities.addInStringDescr(aSB, LIB_SERVER_STATUS, this.pServerStatus);
			CStringFacilities.addInStringDescr(aSB, LIB_WAIT_DURATION, this.formatDuration(this.pPoolWaitDuration));
			CStringFacilities.addInStringDescr(aSB, LIB_DISTRIB_DURATION, this.formatDuration(this.pPoolDistribDuration));
			CStringFacilities.addInStringDescr(aSB, LIB_EXEC_DURATION, this.formatDuration(this.pPoolExecDuration));
			CStringFacilities.addInStringDescr(aSB, LIB_REQUEST_DURATION, this.formatDuration(this.pPoolRequestDuration));
			CStringFacilities.addInStringDescr(aSB, LIB_POOL_ENTRY_IDX, this.pPoolEntryIdx);
			CStringFacilities.addInStringDescr(aSB, LIB_ROW_DISTRIB_STACK, this.pRowInDistribStack);
			CStringFacilities.addInStringDescr(aSB, LIB_NB_DISTRIB_CYCLE, this.pNbDistributionCycle);
			CStringFacilities.addInStringDescr(aSB, LIB_MUST_CHANGE_USERID, this.pMustChangeUserId);
			CStringFacilities.addInStringDescr(aSB, LIB_MUST_CHANGE_LANGUAGE, this.pMustChangeLanguage);
			CStringFacilities.addInStringDescr(aSB, LIB_MUST_CHANGE_EMAIL, this.pMustChangeEmail);
			CStringFacilities.addInStringDescr(aSB, LIB_FLUSH_ADX, this.pFlushAdx);
			CStringFacilities.addInStringDescr(aSB, LIB_AUTORIZED, this.pAutorized);
			if (this.pHorDat != null)
			{
				CStringFacilities.addInStringDescr(aSB, LIB_HORDAT, this.pHorDat);
			}
			return aSB;
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB, bool aWithContent, string aEncoding)
		{
			base.addDescrInTB(aTB, aWithContent, aEncoding);
			aTB.appendDescr(LIB_SERVER_STATUS, this.pServerStatus);
			aTB.appendDescr(LIB_WAIT_DURATION, new string[] { this.formatDuration(this.pPoolWaitDuration) });
			aTB.appendDescr(LIB_DISTRIB_DURATION, new string[] { this.formatDuration(this.pPoolDistribDuration) });
			aTB.appendDescr(LIB_EXEC_DURATION, new string[] { this.formatDuration(this.pPoolExecDuration) });
			aTB.appendDescr(LIB_REQUEST_DURATION, new string[] { this.formatDuration(this.pPoolRequestDuration) });
			aTB.appendDescr(LIB_POOL_ENTRY_IDX, this.pPoolEntryIdx);
			aTB.appendDescr(LIB_ROW_DISTRIB_STACK, this.pRowInDistribStack);
			aTB.appendDescr(LIB_NB_DISTRIB_CYCLE, this.pNbDistributionCycle);
			aTB.appendDescr(LIB_MUST_CHANGE_USERID, this.pMustChangeUserId);
			aTB.appendDescr(LIB_MUST_CHANGE_LANGUAGE, this.pMustChangeLanguage);
			aTB.appendDescr(LIB_MUST_CHANGE_EMAIL, this.pMustChangeEmail);
			aTB.appendDescr(LIB_FLUSH_ADX, this.pFlushAdx);
			aTB.appendDescr(LIB_AUTORIZED, this.pAutorized);
			if (this.pHorDat != null)
			{
				aTB.appendDescr(LIB_HORDAT, new string[] { this.pHorDat });
			}
			return aTB;
		}
	}
}
