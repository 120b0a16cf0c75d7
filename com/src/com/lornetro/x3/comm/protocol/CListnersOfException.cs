/*
 * Holds exception listeners and hands each exception to them from the most recently added back to
 * the first, stopping at the first listener whose listenException returns true; the other members
 * only forward to the base list.
 */
using System;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
namespace com.lornetro.x3.comm.protocol
{
	[Serializable]
	public class CListnersOfException : CListners
	{
		internal CListnersOfException(ITracer aTracer) : base(aTracer)
		{
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			return base.addDescrInSB(aSB);
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer ctb)
		{
			return base.addDescrInTB(ctb);
		}

		internal virtual void dispatchException(Exception e)
		{
			// Counting i down from size to 1 and reading index i - 1 visits the entries from last
			// to first; an empty list makes no call.
			for (int i = base.size(); i > 0; i--)
			{
				if (((IExceptionListner)this.get(i - 1)).listenException(e))
				{
					break;
				}
			}
		}

		public override void clear()
		{
			base.clear();
		}

		public override string toStringDescr()
		{
			return base.toStringDescr();
		}

		public override int getLengthOfDescr()
		{
			return base.getLengthOfDescr();
		}

		protected CListnersOfException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 3545235812905400368L;
	}
}
