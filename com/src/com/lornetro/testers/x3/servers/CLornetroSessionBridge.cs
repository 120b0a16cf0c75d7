/*
 * Server session that hands call actions to CActionRunnerBridge and leaves other actions to the
 * base class. It keeps a list that exists from construction until destroy. Its description output
 * reports whether that list still exists, shown as "hasBroker".
 */
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.tracecli;
using com.lornetro.util;

namespace com.lornetro.testers.x3.servers
{
	public class CLornetroSessionBridge : CSession
	{
		internal const string LIB_HAS_BROCKER = "hasBroker";

		private java.util.ArrayList pBroker;

		private bool hasBroker()
		{
			return this.pBroker != null;
		}

		public CLornetroSessionBridge(ITracer aTracer, CLornetroSessions aLornetroSessions, java.net.Socket aSocket, CConnDeamon aDeamon)
			: base(aTracer, aLornetroSessions, aSocket, aDeamon)
		{
			this.pBroker = new java.util.ArrayList();
		}

		public override void destroy()
		{
			base.destroy();
			// After destroy, hasBroker reports false.
			this.pBroker = null;
		}

		public override CRunnerAction newActionRunner(CSegmentAction aSegmentAction)
		{
			if (aSegmentAction.isActionCall())
			{
				// Every call action gets a new runner that is tied to this session.
				return new CActionRunnerBridge(this.pTracer, this, 150067);
			}
			return base.newActionRunner(aSegmentAction);
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			// The hasBroker flag is written before the base class description.
			CStringFacilities.addInStringDescr(aSB, "hasBroker", this.hasBroker());
			base.addDescrInSB(aSB);
			return aSB;
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("hasBroker", this.hasBroker());
			base.addDescrInTB(aTB);
			return aTB;
		}
	}
}
