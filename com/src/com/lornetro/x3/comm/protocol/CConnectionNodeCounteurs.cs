/*
 * Aggregates statistics over a stream of segments. Each call to count adds the segment's size,
 * null-byte count and build and dispatch durations to running totals, and counts its logical-error
 * and double-node flags. It also routes the segment into a per-node counter stored in the
 * inherited Hashtable under its node id. An elapsed timer starts with the first counted segment
 * and is stopped by a segment waiting for the user. raz wipes both totals and per-node entries;
 * toStringDescr and the getters read them back, with durations rendered to three decimals.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
using java.lang;
using java.text;
using java.util;

namespace com.lornetro.x3.comm.protocol
{
	[System.Serializable]
	public class CConnectionNodeCounteurs : Hashtable
	{
		private new const long serialVersionUID = 6815713122264410425L;

		internal new const string LABEL_BUILD_DURATION = "BuildDuration";

		internal new const string LABEL_DISPATCH_DURATION = "DispatchDuration";

		internal new const string LABEL_ELAPSED = "ElapsedDuration";

		internal new const string LABEL_ID = "Id";

		internal new const string LABEL_NB = "Nb";

		internal new const string LABEL_NBSEG = "NbSegments";

		internal new const string LABEL_NULL_SIZE = "NullBytes";

		internal new const string LABEL_SIZE = "Size";

		internal new const string LABEL_WAIT_BEFORE = "WaitBefore";

		internal new const string LABEL_WAIT_BETWEEN = "WaitBetween";

		private double pBuildDuration;

		private double pDispatchDuration;

		private double pElapsedDuration;

		/// <summary>
		/// Shared with each per-node counter created in count, so durations in the whole
		/// description use the same three-decimal format.
		/// </summary>
		private DecimalFormat pFormat;

		private int pNbNullBytes;

		private int pNbSegment;

		private int pSize;

		/// <summary>
		/// Measures from the first segment counted after a reset until a user-wait segment; its
		/// result reaches pElapsedDuration only when count stops it.
		/// </summary>
		private CTraceTimer pElapsedTimer;

		private ITracer pTracer;

		/// <summary>
		/// Unlike the other durations, the two wait values are never accumulated by count; only
		/// setWaitDuration assigns them, and raz zeroes them.
		/// </summary>
		private double pWaitBeforeDuration;

		private double pWaitBetweenDuration;

		private int pNbLogicalErr;

		private int pNbDoubleNode;

		internal const string LABEL_NBSEG_LERR = "NbLogicalErr";

		internal const string LABEL_NBSEG_DNODE = "NbDoubleNode";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 130, 233, 40, 232, 70, 236, 72, 136, 232, 73, 136, 108, 109, 141, 137 })]
		public CConnectionNodeCounteurs(ITracer aTracer)
		{
			this.pNbNullBytes = 0;
			// The timer and format must exist before raz runs, since raz resets the timer; raz
			// also zeroes the fields set here and empties the table.
			this.pElapsedTimer = new CTraceTimer();
			this.pNbLogicalErr = 0;
			this.pNbDoubleNode = 0;
			this.pTracer = aTracer;
			this.pFormat = new DecimalFormat();
			// Fixing both minimum and maximum at 3 digits makes 1.5 print as 1.500 and 0.12345 as
			// 0.123; grouping and decimal separators follow the default locale.
			this.pFormat.setMinimumFractionDigits(3);
			this.pFormat.setMaximumFractionDigits(3);
			this.raz();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 66, 142, 172, 111, 116, 116, 117, 181, 151, 183, 150, 108, 179, 152, 100, 159, 2, 138 })]
		internal virtual void count(CSegmentNode aSegment)
		{
			// The first segment after a reset starts the elapsed clock, so time before any segment
			// arrives is not counted.
			if (!this.pElapsedTimer.isStarted())
			{
				this.pElapsedTimer.start();
			}
			this.pNbSegment++;
			this.pSize += aSegment.getSize();
			this.pNbNullBytes += aSegment.getNbNullBytes();
			this.pBuildDuration += aSegment.getBuildDuration();
			this.pDispatchDuration += aSegment.getDispatchDuration();
			if (aSegment.hasLogicalErrFlag())
			{
				this.pNbLogicalErr++;
			}
			if (aSegment.hasDoubleNodeFlag())
			{
				this.pNbDoubleNode++;
			}
			// A segment marked as waiting for the user stops the clock and stores its duration as
			// the elapsed total; the totals above already include that segment.
			if (aSegment.isNodeWaitUser() && this.pElapsedTimer.isStarted())
			{
				this.pElapsedTimer.stop();
				this.pElapsedDuration = (double)this.pElapsedTimer.getDuration();
			}
			// Keys are boxed node ids, so segments with the same id share one entry. Example:
			// segments for nodes 3, 5, 3 yield two entries; the one for 3 is built from the first
			// segment and then updated with the third.
			CConnectionNodeCounteur connectionNodeCounteur = (CConnectionNodeCounteur)this.get(Integer.valueOf(aSegment.getNodeId()));
			if (connectionNodeCounteur == null)
			{
				this.put(Integer.valueOf(aSegment.getNodeId()), new CConnectionNodeCounteur(aSegment, this.pFormat));
			}
			else
			{
				connectionNodeCounteur.count(aSegment);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 71, 130, 118, 114, 114, 114, 114, 114, 125,
			125, 125, 125, 125, 136, 105, 109, 151
		})]
		public virtual string toStringDescr()
		{
			// Presizes the buffer at 128 chars for the totals plus 64 per node entry, e.g. 3 nodes
			// gives 320; it still grows if that is exceeded.
			StringBuilder stringBuilder = new StringBuilder(128 + 64 * this.size());
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_NBSEG, this.pNbSegment);
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_NBSEG_LERR, this.pNbLogicalErr);
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_NBSEG_DNODE, this.pNbDoubleNode);
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_SIZE, this.pSize);
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_NULL_SIZE, this.pNbNullBytes);
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_WAIT_BEFORE, this.pFormat.format(this.pWaitBeforeDuration));
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_BUILD_DURATION, this.pFormat.format(this.pBuildDuration));
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_DISPATCH_DURATION, this.pFormat.format(this.pDispatchDuration));
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_WAIT_BETWEEN, this.pFormat.format(this.pWaitBetweenDuration));
			CStringFacilities.addInStringDescr(stringBuilder, CConnectionNodeCounteurs.LABEL_ELAPSED, this.pFormat.format(this.pElapsedDuration));
			// Per-node lines follow the totals, one per line, in the order elements() yields them;
			// that enumeration does not go through the id-sorted entrySet override.
			Enumeration enumerator = this.elements();
			while (enumerator.hasMoreElements())
			{
				CConnectionNodeCounteur connectionNodeCounteur = (CConnectionNodeCounteur)enumerator.nextElement();
				stringBuilder.append('\n').append(connectionNodeCounteur.toStringDescr());
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 85, 162, 135, 136, 136, 136, 141, 141, 141,
			141, 140, 141, 136, 104
		})]
		internal virtual void raz()
		{
			// Empties the per-node table as well as the totals, so counters created before the
			// reset are dropped rather than zeroed.
			this.clear();
			this.pNbSegment = 0;
			this.pSize = 0;
			this.pNbNullBytes = 0;
			this.pWaitBeforeDuration = 0f;
			this.pBuildDuration = 0f;
			this.pDispatchDuration = 0f;
			this.pWaitBetweenDuration = 0f;
			// Resetting the timer lets the next count start a new elapsed window.
			this.pElapsedTimer.reset();
			this.pElapsedDuration = 0f;
			this.pNbLogicalErr = 0;
			this.pNbDoubleNode = 0;
		}

		[LineNumberTable(new byte[] { 159, 77, 66, 106, 106 })]
		internal virtual void setWaitDuration(double aWaitBeforeDuration, double aWaitBetweenDuration)
		{
			// Overwrites rather than adds: a second call replaces both previous wait values.
			this.pWaitBeforeDuration = (double)aWaitBeforeDuration;
			this.pWaitBetweenDuration = (double)aWaitBetweenDuration;
		}

		[LineNumberTable(82)]
		internal virtual ITracer getTracer()
		{
			return this.pTracer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(128)]
		public virtual string getBuildDuration()
		{
			// Uses the shared three-decimal format, e.g. 12.3456 gives 12.346.
			return this.pFormat.format(this.pBuildDuration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(135)]
		public virtual string getUnformatedBuildDuration()
		{
			// Passes the raw double text from String.valueOf, not the formatted value, to the
			// per-node class's limitToTwoDecimals helper.
			return CConnectionNodeCounteur.limitToTwoDecimals(String.valueOf(this.pBuildDuration));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(142)]
		public virtual string getDispatchDuration()
		{
			return this.pFormat.format(this.pDispatchDuration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(149)]
		public virtual string getUnformatedDispatchDuration()
		{
			// Same raw-text path as getUnformatedBuildDuration, applied to the dispatch total.
			return CConnectionNodeCounteur.limitToTwoDecimals(String.valueOf(this.pDispatchDuration));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(156)]
		public virtual string getElapsedDuration()
		{
			return this.pFormat.format(this.pElapsedDuration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(163)]
		public virtual string getUnformatedElapsedDuration()
		{
			// Reads the value stored when the timer last stopped, so it stays 0 until a user-wait
			// segment has been counted.
			return CConnectionNodeCounteur.limitToTwoDecimals(String.valueOf(this.pElapsedDuration));
		}

		[LineNumberTable(170)]
		public virtual int getNbNullBytes()
		{
			return this.pNbNullBytes;
		}

		[LineNumberTable(177)]
		public virtual int getNbDoubleNode()
		{
			return this.pNbDoubleNode;
		}

		[LineNumberTable(184)]
		public virtual int getNbLogicalErr()
		{
			return this.pNbLogicalErr;
		}

		[LineNumberTable(191)]
		public virtual int getNbSegment()
		{
			return this.pNbSegment;
		}

		[LineNumberTable(198)]
		public virtual int getSize()
		{
			return this.pSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(205)]
		public virtual string getWaitBeforeDuration()
		{
			return this.pFormat.format(this.pWaitBeforeDuration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(212)]
		public virtual string getUnformatedWaitBeforeDuration()
		{
			return CConnectionNodeCounteur.limitToTwoDecimals(String.valueOf(this.pWaitBeforeDuration));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(219)]
		public virtual string getWaitBetweenDuration()
		{
			return this.pFormat.format(this.pWaitBetweenDuration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(226)]
		public virtual string getUnformatedWaitBetweenDuration()
		{
			// Same raw-text path as the other unformatted getters, applied to the value last given
			// to setWaitDuration.
			return CConnectionNodeCounteur.limitToTwoDecimals(String.valueOf(this.pWaitBetweenDuration));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 74, 130, 113, 110 })]
		public override Set entrySet()
		{
			// Returns a fresh TreeSet ordered by node id, so entries with ids 5, 3, 9 come back as
			// 3, 5, 9; adding to or removing from the returned set leaves the table unchanged.
			TreeSet treeSet = new TreeSet(new CConnectionNodeCounteursComparator());
			treeSet.addAll(base.entrySet());
			return treeSet;
		}

		/// <summary>
		/// Hands the serialization data to the base Hashtable constructor.
		/// </summary>
		[HideFromJava]
		protected CConnectionNodeCounteurs(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
