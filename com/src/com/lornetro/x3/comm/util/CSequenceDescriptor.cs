/*
 * Describes one named sequence for output and for cleanup checks. A descriptor records its
 * creation time and state. Its end time is stamped only when setSeqState receives exactly ENDED.
 * mustBeFinalized and mustBeCleaned read that stamp together with the current ESeqState.
 * addXmlInfos and addDescrInSB write the same four values under shared attribute names: name,
 * state, time since end and creation time.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using ikvm.lang;
using com.lornetro.util;
using org.w3c.dom;

namespace com.lornetro.x3.comm.util
{
	[SourceFile("CSequenceCleaner.java")]
	internal class CSequenceDescriptor : java.lang.Object
	{
		/// <summary>
		/// The start time is taken from the wall clock. The end time starts at -1, meaning it has
		/// not been stamped yet. Passing ENDED here does not stamp it; only setSeqState does that.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			156, 224, 194, 104,
			115, 107, 136, 104,
			107, 100, 104, 127,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CSequenceDescriptor(string aName, ESeqState aSeqState)
		{
			this.pName = aName;
			this.pStartTime = java.lang.System.currentTimeMillis();
			this.pEndTime = -1L;
			this.pSeqState = aSeqState;
		}

		[LineNumberTable(647)]
		internal virtual string getName()
		{
			return this.pName;
		}

		[LineNumberTable(654)]
		internal virtual ESeqState getSeqState()
		{
			return this.pSeqState;
		}

		/// <summary>
		/// True only when an end time exists and the current state is exactly ENDED. After the
		/// state moves on to CLEANING, CLEANED or FINALIZED, this returns false while
		/// mustBeFinalized stays true.
		/// </summary>
		[LineNumberTable(661)]
		internal virtual bool mustBeCleaned()
		{
			return this.mustBeFinalized() && this.getSeqState().isEnded();
		}

		/// <summary>
		/// No shown code ever resets pEndTime, so once this becomes true it stays true.
		/// </summary>
		[LineNumberTable(668)]
		internal virtual bool mustBeFinalized()
		{
			return this.pEndTime > 0L;
		}

		/// <summary>
		/// The "endedsince" attribute holds milliseconds since the end stamp, or -1 if the sequence
		/// never ended. The create time is formatted as hours, minutes, seconds and milliseconds
		/// separated by ':'.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158, 242, 135, 107,
			115, 107, 124, 107,
			124, 107, 127
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addXmlInfos(Element aSequenceElmt)
		{
			aSequenceElmt.setAttribute(CSequenceDescriptor.ATTR_NAME, this.pName);
			aSequenceElmt.setAttribute(CSequenceDescriptor.ATTR_STATE, this.getSeqState().name());
			aSequenceElmt.setAttribute(CSequenceDescriptor.ATTR_SINCE, java.lang.String.valueOf(this.getEndedSince()));
			aSequenceElmt.setAttribute(CSequenceDescriptor.ATTR_CREATETIME, CStringFacilities.time2StringSepHHMMSSmmm(this.pStartTime, ':'));
		}

		/// <summary>
		/// Appends the same four values as addXmlInfos. It returns the builder it was given, so
		/// calls can be chained.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158, 245, 119, 99,
			108, 99, 108, 97,
			131, 160, 91
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, CSequenceDescriptor.ATTR_NAME, this.pName);
			CStringFacilities.addInStringDescr(aSB, CSequenceDescriptor.ATTR_STATE, this.getSeqState().name());
			CStringFacilities.addInStringDescr(aSB, CSequenceDescriptor.ATTR_SINCE, this.getEndedSince());
			CStringFacilities.addInStringDescr(aSB, CSequenceDescriptor.ATTR_CREATETIME, CStringFacilities.time2StringSepHHMMSSmmm(this.pStartTime, ':'));
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			158, 232, 173, 251,
			75
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setSeqState(ESeqState aSeqState)
		{
			this.pSeqState = aSeqState;
			// Only ENDED stamps the time. Setting ENDED again restamps it, so "endedsince"
			// restarts from zero. Any other state keeps the earlier stamp.
			if (aSeqState.isEnded())
			{
				this.pEndTime = java.lang.System.currentTimeMillis();
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 233, 97, 115,
			103, 99, 127, 0,
			123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long getEndedSince()
		{
			// Example: ended at 10000 ms with the clock now at 10750 returns 750. An unstamped
			// descriptor returns -1.
			return (this.pEndTime <= 0L) ? (-1L) : (java.lang.System.currentTimeMillis() - this.pEndTime);
		}

		internal const string ATTR_NAME = "name";

		internal const string ATTR_STATE = "state";

		internal const string ATTR_SINCE = "endedsince";

		internal const string ATTR_CREATETIME = "createtime";

		/// <summary>
		/// Stays at -1 until setSeqState first receives ENDED, then holds that millisecond
		/// timestamp.
		/// </summary>
		private long pEndTime;

		private string pName;

		private ESeqState pSeqState;

		private long pStartTime;
	}
}
