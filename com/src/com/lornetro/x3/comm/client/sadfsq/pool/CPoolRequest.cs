/*
 * A request sent to the pool for one file, with a reply object attached from construction.
 * waitReplyFrom traces the call, prepares the waiter, and hands the request either to a
 * distributor queue or straight to a pool entry. It then blocks until the reply arrives and stamps
 * the reply with the distributor row, the entry index and the number of distribution cycles. That
 * entry index, the cycle count and the assigned entry are mutable fields that other pool code sets
 * through setters while the caller waits.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool;
using java.lang;


using java.io;
using java.util;
using ikvm.extensions;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

public class CPoolRequest : CWaiter, IDescriber, ITraceDescriber
{
	/// <summary>
	/// A request for the stamp (ORDER_GETSTAMP) or the size (ORDER_GETSIZE) of one file; its
	/// reply is created here and carries the order.
	/// </summary>
	internal CPoolRequest(CPoolObjectBase aFather, int aOrderId, CSadFsqFile aSadFsqFile) : base(aFather, aFather.getId())
	{
		pFather = aFather;
		pOrderId = aOrderId;
		pSadFsqFile = aSadFsqFile;
		// -1 marks that no entry index has been assigned; a reply completed before setPoolEntryIdx
		// is called reports -1.
		pPoolEntryIdx = -1;
		pTraceTimer = new CTraceTimer();
		pTraceTimer.start();
		setReply(new CSadfsqPoolReply(aFather.getTracer(), aOrderId, getOrderLib()));
	}

	internal virtual string getOrderLib()
	{
		// Only order id 330 gets a label; every other id, including 1 and 2, yields "???".
		if (pOrderId == 330)
		{
			return "SADFSQ_TPRM";
		}
		return "???";
	}

	/// <summary>
	/// Distributor-only form: passes no entry.
	/// </summary>
	internal virtual CSadfsqPoolReply waitReplyFrom(CPoolThreadDistributor aDistributor)
	{
		return waitReplyFrom(aDistributor, null);
	}

	internal virtual CSadfsqPoolReply getSadfsqPoolReply()
	{
		return (CSadfsqPoolReply)getReply();
	}

	internal virtual bool isOrderGetStamp()
	{
		return getOrderId() == 1;
	}

	internal virtual CSadFsqFile getSadFsqFile()
	{
		return pSadFsqFile;
	}

	internal virtual int validReply()
	{
		return 1;
	}

	internal virtual int getOrderId()
	{
		return pOrderId;
	}

	/// <summary>
	/// When both arguments are given, the distributor wins and the entry is used only for tracing.
	/// The order is: trace, prepare the waiter, hand off the request, then wait.
	/// </summary>
	internal virtual CSadfsqPoolReply waitReplyFrom(CPoolThreadDistributor aDistributor, CPoolEntry aEntry)
	{
		if (pTracer.traceLevelFilter(9))
		{
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_WAITREPLYFROM);
			tb.appendDescr(LIB_KINDWAIT, new string[] { kindOfWaitToString(aDistributor, aEntry) });
			if (aDistributor != null)
			{
				aDistributor.addDescrInTB(tb);
			}
			if (aEntry != null)
			{
				aEntry.addDescrInTB(tb);
			}
			pTracer.trace(this, 9, tb);
			pTracer.pushTraceBuffer(tb);
		}
		prepareWaiting();
		// Stays 0 on the direct-entry path; otherwise it holds the row returned by the
		// distributor's addRequest.
		int rowInDistrib = 0;
		if (aDistributor != null)
		{
			rowInDistrib = aDistributor.addRequest(this);
		}
		else
		{
			aEntry.launchRequest(0, this);
		}
		try
		{
			waitReply();
		}
		catch (CException ce)
		{
			throw new CCommException(CCommException.INTERRUPTED, ce);
		}
		// The reply is completed only after the wait returns, so it picks up the entry index and
		// cycle count set during distribution.
		return getPoolReplyComplete(rowInDistrib);
	}

	/// <summary>
	/// Used only for the trace line: the class name of the distributor if present, else of the
	/// entry, else "???".
	/// </summary>
	private static string kindOfWaitToString(CPoolThreadDistributor aDistributor, CPoolEntry aEntry)
	{
		if (aDistributor != null)
		{
			return CStringFacilities.getClasseName(aDistributor.getClass());
		}
		if (aEntry != null)
		{
			return CStringFacilities.getClasseName(aEntry.getClass());
		}
		return "???";
	}

	private CSadfsqPoolReply getPoolReplyComplete(int aRowInDistribStack)
	{
		CSadfsqPoolReply ret = getSadfsqPoolReply();
		ret.setRowInDistribStack(aRowInDistribStack);
		ret.setPoolEntryIdx(getPoolEntryIdx());
		ret.setNbDistributionCycle(getNbDistributionCycle());
		return ret;
	}

	internal virtual int getPoolEntryIdx()
	{
		return pPoolEntryIdx;
	}

	internal virtual int getNbDistributionCycle()
	{
		return pNbDistributionCycle;
	}

	/// <summary>
	/// Each call adds one cycle; the total is copied into the reply by getPoolReplyComplete.
	/// </summary>
	internal virtual void addOneDistributionCycle()
	{
		pNbDistributionCycle++;
	}

	internal virtual CPoolEntry getEntry()
	{
		return pEntry;
	}

	internal virtual bool isOrderGetSize()
	{
		return getOrderId() == 2;
	}

	/// <summary>
	/// The trace describes the new entry before pEntry is replaced.
	/// </summary>
	internal virtual void setEntry(CPoolEntry aEntry)
	{
		if (pTracer.traceLevelFilter(9))
		{
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName("setEntry");
			aEntry.addDescrInTB(tb);
			pTracer.trace(this, 9, tb);
			pTracer.pushTraceBuffer(tb);
		}
		pEntry = aEntry;
	}

	int IDescriber.getLengthOfDescr()
	{
        return getLengthOfDescr();
    }

	/// <summary>
	/// Adds nothing and returns the same builder; the same holds for addDescrInTB below.
	/// </summary>
	override public StringBuilder addDescrInSB(StringBuilder aSB)
	{
		return aSB;
	}

	string IDescriber.toStringDescr()
	{
        return toStringDescr();
    }

	override public CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		return aTB;
	}

	internal virtual void setPoolEntryIdx(int aPoolEntryIdx)
	{
		pPoolEntryIdx = aPoolEntryIdx;
	}

	internal CPoolObjectBase pFather;

	internal int pOrderId;

	internal CSadFsqFile pSadFsqFile;

	internal CTraceTimer pTraceTimer;

	internal const int ORDER_GETSTAMP = 1;

	internal const int ORDER_GETSIZE = 2;

	internal const string LIB_METHOD_WAITREPLYFROM = "waitReplyFrom";

	internal const string LIB_KINDWAIT = "waitFrom";

	internal int pNbDistributionCycle;

	internal int pPoolEntryIdx;

	private CPoolEntry pEntry;
}
