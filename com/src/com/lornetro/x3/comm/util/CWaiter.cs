using System;
using System.Threading;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.util
{
	/// <summary>
	/// A reply some other thread supplies: the caller arms the waiter (prepareWaiting), hands
	/// the work over, and blocks in waitReply until breakWaitingReply releases it.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public abstract class CWaiter : CObject, IDescriber, ITraceDescriber
	{
		internal const string LIB_METHOD_WAITREPLY = "waitReply";

		private readonly object pLock = new object();

		private CCommReply pReply;

		private bool pWaiting;

		protected internal CWaiter(CObject aFather, string aId)
			: base(aFather, aId)
		{
		}

		protected internal CWaiter(ITracer aTracer, string aId)
			: base(aTracer, aId)
		{
		}

		public virtual CCommReply getReply()
		{
			lock (this.pLock)
			{
				return this.pReply;
			}
		}

		public virtual void setReply(CCommReply aReply)
		{
			lock (this.pLock)
			{
				this.pReply = aReply;
			}
		}

		public virtual bool isWaiting()
		{
			lock (this.pLock)
			{
				return this.pWaiting;
			}
		}

		/// <summary>
		/// Arms the waiter before the work is handed over, so a reply given at once is not
		/// lost.
		/// </summary>
		protected internal virtual void prepareWaiting()
		{
			lock (this.pLock)
			{
				this.pWaiting = true;
			}
		}

		/// <summary>
		/// Blocks until breakWaitingReply; an interruption ends the wait with a CException.
		/// </summary>
		[Throws(new string[] { "com.lornetro.util.CException" })]
		protected internal virtual void waitReply()
		{
			lock (this.pLock)
			{
				try
				{
					while (this.pWaiting)
					{
						Monitor.Wait(this.pLock);
					}
				}
				catch (ThreadInterruptedException ex)
				{
					this.pWaiting = false;
					throw new CException(ex);
				}
			}
		}

		protected internal virtual void breakWaitingReply(CCommReply aReply)
		{
			lock (this.pLock)
			{
				this.pReply = aReply;
				this.pWaiting = false;
				Monitor.PulseAll(this.pLock);
			}
		}

		/// <summary>
		/// Releases the waiting thread with the reply already set.
		/// </summary>
		protected internal virtual void breakWaitingReply()
		{
			lock (this.pLock)
			{
				this.pWaiting = false;
				Monitor.PulseAll(this.pLock);
			}
		}
	}
}
