/*
 * Runs a kill request for one process id as a protocol sequence under the custom order 301.
 * runSequence must come first: it stores the pid, builds the kill request from it, and starts the
 * base sequence at order 301 labelled "SADFSQ_KILL". For order 301, doCurrentOrder sends the
 * stored request and doCurrentReply reads its reply; every other order goes to the base class.
 * calcNextOrder keeps repeating 301 until it completes, then moves to order 9.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;

#pragma warning disable 1634, 1691

namespace com.lornetro.x3.comm.client.sadfsq
{
  [Implements(new string[] { "java.lang.Runnable" })]
  internal class CSequenceSadfsqKill : com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsq, java.lang.Runnable
  {
    internal const int ORDER_SADFSQ_KILL = 301;

    internal const string LIB_SADFSQ_KILL = "SADFSQ_KILL";

    private com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTKUS pSadFsqRequestTKUS;

    private int pPID;

    [LineNumberTable(new byte[] { 159, 133, 98, 245, 54, 232, 75 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CSequenceSadfsqKill(ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, ISadfsqActivityListner.NO_LISTNER)
    {
      // Starts at -1, so getActivityLib shows "Kill [-1]" until runSequence supplies a pid.
      pPID = -1;
			global::System.GC.KeepAlive(this);
		}

    [LineNumberTable(new byte[] { 159, 112, 66, 137, 155 })]
    [Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, int aPid)
    {
      // The pid is stored before the request is built, because the request constructor receives
      // pPID rather than aPid.
      pPID = aPid;
      this.setSadFsqRequestTKUS(new com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTKUS(pTracer, this, pPID, 9));
      // The order and label passed here are the same values as ORDER_SADFSQ_KILL and
      // LIB_SADFSQ_KILL, which the overrides below test against.
      return base.runSequence(connectionMode, aUSER, aPASSWD, 301, "SADFSQ_KILL");
    }

    [LineNumberTable(new byte[] { 159, 110, 98, 104 })]
    protected internal virtual void setSadFsqRequestTKUS(com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTKUS aSadFsqRequestTKUS)
    {
      pSadFsqRequestTKUS = aSadFsqRequestTKUS;
    }

    [LineNumberTable(45)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override string getActivityLib()
    {
      // The text is built from pPID, for example pid 1234 gives "Kill [1234]".
      return java.lang.String.format("Kill [%d]", new object[1]
      {
        (object) java.lang.Integer.valueOf(pPID)
      });
    }

    [LineNumberTable(53)]
    internal override int getPercent()
    {
      // Always reports 100, whatever order is current.
      return 100;
    }

    [LineNumberTable(new byte[] { 159, 127, 98, 137, 139, 137, 195, 176, 132 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal override int calcNextOrder(int aCurrentOrder)
    {
      // Trace: with no logical error and order 301 complete, the result is 9; with 301 still
      // incomplete, it stays 301. Other complete orders and any logical error go to the base
      // class.
      return !hasLogicalError() ? (!isCurrentOrderComplete() ? aCurrentOrder : (aCurrentOrder != 301 ? base.calcNextOrder(aCurrentOrder) : 9)) : base.calcNextOrder(aCurrentOrder);
    }

    [LineNumberTable(new byte[] { 159, 122, 162, 213, 120, 131, 169 })]
    [Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void doCurrentOrder()
    {
      // The stored request is passed only when isNewOrderToSend is true; otherwise
      // sendSadFsqRequest receives null.
      if (this.getOrderToSend() == 301)
        this.sendSadFsqRequest((com.lornetro.x3.comm.client.sadfsq.CSadFsqRequest) (!this.isNewOrderToSend() ? (object) null : (object) this.pSadFsqRequestTKUS));
      else
        base.doCurrentOrder();
    }

    [LineNumberTable(new byte[] { 159, 118, 98, 181, 139 })]
    [Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override int doCurrentReply(CSegment aSegment)
    {
      // For order 301 the reply is parsed by readReplySadFsqRequest, and its int result is
      // returned unchanged.
      return this.getOrderToSend() != 301 ? base.doCurrentReply(aSegment) : this.readReplySadFsqRequest(aSegment);
    }

    [LineNumberTable(new byte[] { 159, 115, 66, 176, 135 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override string order2String(int aOrder)
    {
      // Gives the same label that runSequence passes to the base sequence for order 301.
      return aOrder != 301 ? base.order2String(aOrder) : "SADFSQ_KILL";
    }
  }
}
