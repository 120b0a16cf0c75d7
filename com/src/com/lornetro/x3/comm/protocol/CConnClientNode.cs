/*
 * Sends node segments through the base client connection and, only when counters are asked for at
 * construction, keeps node counters and a dispatch timer. With counters on, dispatchSegment counts
 * wait-user node segments straight away. It times the base dispatch of every other node segment,
 * stores that duration on the segment, then counts it. getCountersInString and razCounters share
 * the same counter object and the wait durations held by the base connection.
 */
using IKVM.Attributes;

using System;
using System.Runtime.CompilerServices;

using com.lornetro.tracecli;
using com.lornetro.util;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "evtarix.x3.comm.protocol.client.IConnClientNode" })]
	public class CConnClientNode : com.lornetro.x3.comm.protocol.CConnClient, evtarix.x3.comm.protocol.client.IConnClientNode
	{
		private CConnectionNodeCounteurs pConnectionNodeCounteur;
		private CTraceTimer pDispatchTimer;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool pWithCounters;
		
		// A client connection reading node segments; the node counters and the dispatch timer
		// exist only when counters are asked for.
		public CConnClientNode(ITracer aTracer, IConnConfig aConnConfig, string aHost, int aPort, bool aWithCounters, string aConnectionUsage)
			: base(aTracer, ESegmentKind.SEGNODE, aConnConfig, aHost, aPort, aConnectionUsage)
		{
			pWithCounters = aWithCounters;
			if (aWithCounters)
			{
				pConnectionNodeCounteur = new CConnectionNodeCounteurs(aTracer);
				pDispatchTimer = new CTraceTimer();
			}
		}

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ih()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCountersWaitDuration()
		{
			if (pWithCounters)
			{
				// Copies the base connection's current wait-before and wait-between durations into
				// the counters.
				pConnectionNodeCounteur.setWaitDuration(getWaitBeforeDuration(), getWaitBetweenDuration());
			}
		}
		
		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void dispatchSegment(CSegment aSegment)
		{
			// Wait-user segments are counted before dispatch and never timed; every other node
			// segment starts the shared timer here.
			if (pWithCounters && aSegment.isSegmentNode())
			{
				if (((CSegmentNode)aSegment).isNodeWaitUser())
				{
					pConnectionNodeCounteur.count((CSegmentNode)aSegment);
				}
				else
				{
					pDispatchTimer.start();
				}
			}
			base.dispatchSegment(aSegment);
			// Same test as before dispatch, so only a timer started above is stopped; reset clears
			// it for the next segment.
			if (pWithCounters && aSegment.isSegmentNode() && !((CSegmentNode)aSegment).isNodeWaitUser())
			{
				pDispatchTimer.stop();
				((CSegmentNode)aSegment).setDispatchDuration(pDispatchTimer.getDuration());
				pDispatchTimer.reset();
				pConnectionNodeCounteur.count((CSegmentNode)aSegment);
			}
		}
		
		public virtual CConnectionNodeCounteurs getCounters()
		{
			// Null when the instance was built without counters.
			return pConnectionNodeCounteur;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCountersInString()
		{
			if (pWithCounters)
			{
				// Refreshes the wait durations first so the text shows current waits; without
				// counters the result is null.
				setCountersWaitDuration();
				return pConnectionNodeCounteur.toStringDescr();
			}
			return null;
		}
		
		internal virtual bool hasNodeCounteur()
		{
			return pWithCounters;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void razCounters()
		{
			if (pWithCounters)
			{
				pConnectionNodeCounteur.raz();
			}
			// Wait durations are reset even when counters are off.
			razWaitDuration();
		}
		
		[HideFromJava]
		static CConnClientNode()
		{
			CConnClient.ib();
		}
	}
}
