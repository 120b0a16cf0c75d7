/*
 * Carries one remote subprogram call of a pool request: the request, whose subprogram id it
 * reports, and the argument list passed on to the entry's client. It describes itself with the
 * base fields plus that id and the argument count, and dispose drops both references between the
 * base's start and end of dispose.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	/// <summary>
	/// One remote call (acknowledgement call) that an executor sends through its pool entry:
	/// the request it belongs to and the arguments of the subprogram call.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CPoolAckCall : CPoolObjectBase, IDescriber, ITraceDescriber
	{
		internal const string LABEL_NBARGS = "nbArgs";

		internal const string LABEL_SPGM = "spgmId";

		private CPoolRequest pPoolRequest;

		[Signature("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		private ArrayList pSpgmArgs;

		[Signature("(Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolObjectBase;Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolRequest;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
		internal CPoolAckCall(CPoolObjectBase aFather, CPoolRequest aPoolRequest, ArrayList aSpgmArgs)
			: base(aFather)
		{
			this.pPoolRequest = aPoolRequest;
			this.pSpgmArgs = aSpgmArgs;
		}

		internal virtual CPoolRequest getPoolRequest()
		{
			return this.pPoolRequest;
		}

		[Signature("()Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		internal virtual ArrayList getSpgmArgs()
		{
			return this.pSpgmArgs;
		}

		internal virtual int getNbSpgmArgs()
		{
			// -1 marks a missing list, so the description tells it apart from an empty one, which
			// gives 0.
			return (this.pSpgmArgs == null) ? -1 : this.pSpgmArgs.size();
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// Reads the subprogram id through pPoolRequest, which stays set until dispose clears
			// it.
			CStringFacilities.addInStringDescr(aSB, LABEL_SPGM, this.pPoolRequest.getSpgmId());
			CStringFacilities.addInStringDescr(aSB, LABEL_NBARGS, this.getNbSpgmArgs());
			return aSB;
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr(LABEL_SPGM, new string[] { this.pPoolRequest.getSpgmId() });
			aTB.appendDescr(LABEL_NBARGS, this.getNbSpgmArgs());
			return aTB;
		}

		protected internal override void dispose()
		{
			this.traceStartDispose();
			// Cleared between traceStartDispose and endOfDispose so the call no longer holds the
			// request and its arguments.
			this.pPoolRequest = null;
			this.pSpgmArgs = null;
			this.endOfDispose();
		}
	}
}
