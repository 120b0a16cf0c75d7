/*
 * Adapts the client for use inside a pool. connect, deconnect and sendActionCallRemote each record
 * the reply being filled and whether a disconnect is expected, call the base implementation, and
 * clear the reply in a finally block. When the server sends its end-of-connection node,
 * listenNodeND_CLT uses the expect-disconnect flag to decide whether the close is an error. An
 * unexpected close adds an error message to the active reply, or becomes a close exception when no
 * call is running. closeClient then hands any close exception to the owning pool entry through
 * setOnError.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.jmx;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using evtarix.x3.comm.protocol.client;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolClient : CLornetroClient
	{
		[LineNumberTable(new byte[]
		{
			159, 132, 130, 237, 45,
			232, 75, 232, 73, 136,
			143, 109, 104, 117, 112,
			141, 110
		})]
		public CPoolClient(ITracer aTracer, CLornetroConfig aLornetroConfig, CPoolEntry aPoolEntry, ILornetroClient.ETypeClient aType) : base(aTracer, aLornetroConfig, aType)
		{
			CPoolClient cpoolClient = this;
			this.pCurrentReply = null;
			this.pWantDeconnect = false;
			this.poolEntry = aPoolEntry;
			// The constructor trace is checked at level 1 but emitted at level 9. The buffer is
			// borrowed from the tracer and pushed back after use.
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendConstructorName();
				ctraceBuffer.appendDescr("IsTraceBuffer", aTracer.traceLevelFilter(9));
				this.pTracer.trace(this, 9, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// Each client is registered with the MBean server as it is built.
			CMBeanLoader.getMBeanServer().addMBean(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 137, 143
		})]
		protected internal virtual void addErrMess(string aMess)
		{
			// With no call running there is no reply to carry the message, so it is dropped;
			// listenNodeND_CLT covers that case with an exception instead.
			if (this.hasCurrentReply())
			{
				this.getCurrentReply().addMessage(3, aMess);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 97, 67, 137,
			105, 148
		})]
		protected internal override void closeClient(bool aFromSameThread, CCommException aCloseException)
		{
			base.closeClient(aFromSameThread, aCloseException);
			// The close exception is read after the base close has run, and only a non-null one
			// marks the pool entry as failed.
			if (this.hasCloseException())
			{
				this.poolEntry.setOnError(this.getCloseException());
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 162, 104, 103,
			174, 103, 36, 227, 61
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override CLornetroReply connect(CLornetroContext aLornetroContext, CLornetroReply aLornetroReply)
		{
			CLornetroReply result;
			try
			{
				// The reply is set first so that errors raised during the base call reach it. The
				// flag is cleared because a connect expects the link to stay up.
				this.setCurrentReply(aLornetroReply);
				this.setDoestWantDeconnect();
				result = base.connect(aLornetroContext, aLornetroReply);
			}
			finally
			{
				// Cleared even when the base call throws, so that a later server close between
				// calls is not written into a reply that is already finished.
				this.razCurrentReply();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 162, 104, 103,
			173, 103, 36, 227, 61
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override CLornetroReply deconnect(CLornetroReply aLornetroReply)
		{
			CLornetroReply result;
			try
			{
				this.setCurrentReply(aLornetroReply);
				// Marks the coming server close as expected, so that listenNodeND_CLT and
				// listenCCommException do not treat it as an error.
				this.setWantDeconnect();
				result = base.deconnect(aLornetroReply);
			}
			finally
			{
				this.razCurrentReply();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 162, 147, 131
		})]
		protected internal override bool listenCCommException(CCommException e)
		{
			// During a requested disconnect, a remote socket close counts as handled without
			// consulting the base. Any other exception, or any exception outside a disconnect,
			// goes to the base handler.
			return (this.hasWantDeconnect() && e.getWhy() == CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE) || base.listenCCommException(e);
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 98, 195, 140,
			183, 144, 109, 109, 119,
			112, 173, 136, 137, 201,
			137
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		public override bool listenNodeND_CLT(CSegmentNode aSegmentNode)
		{
			CCommException closeException = null;
			// If the disconnect was requested, closeException stays null, so closeClient does not
			// mark the pool entry as failed.
			if (!this.hasWantDeconnect())
			{
				string message = this.poolEntry.getResources().getMessage("error.deconnect.by.server");
				if (this.pTracer.traceLevelFilter(9))
				{
					CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
					ctraceBuffer.appendMethodName(LIB_METHOD_LISTEN_ND_CLT);
					ctraceBuffer.appendDescr("Error", new string[]
					{
						message
					});
					this.pTracer.trace(this, 9, ctraceBuffer);
					this.pTracer.pushTraceBuffer(ctraceBuffer);
				}
				this.addErrMess(message);
				// When a call is running, the error travels in its reply. Otherwise, for example
				// when the server closes between calls, it becomes a REMOTE_CLOSE exception that
				// closeClient passes to the pool entry.
				if (!this.hasCurrentReply())
				{
					closeException = new CCommException(CCommException.REMOTE_CLOSE, message);
				}
			}
			// Closes from the current thread and returns true on every path.
			this.closeClient(true, closeException);
			return true;
		}

		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 90, 162, 104, 103,
			206, 103, 36, 227, 60
		})]
		[Signature("(Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;Ljava/util/ArrayList<Ljava/lang/Object;>;)Lcom/lornetro/x3/comm/client/lornetro/CLornetroReply;")]
		public override CLornetroReply sendActionCallRemote(CLornetroReply aLornetroReply, ArrayList aAdxSpgmArgs)
		{
			CLornetroReply result;
			try
			{
				this.setCurrentReply(aLornetroReply);
				// Like connect, a remote call expects the link to stay open, so a server close
				// during it counts as an error.
				this.setDoestWantDeconnect();
				result = base.sendActionCallRemote(aLornetroReply, aAdxSpgmArgs);
			}
			finally
			{
				this.razCurrentReply();
			}
			return result;
		}

		[LineNumberTable(127)]
		private bool hasCurrentReply()
		{
			return this.pCurrentReply != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 86, 130, 104
		})]
		private void setCurrentReply(CLornetroReply aCurrentReply)
		{
			this.pCurrentReply = aCurrentReply;
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 129, 67, 104
		})]
		private void setWantDeconnect(bool WantDeconnect)
		{
			this.pWantDeconnect = WantDeconnect;
		}

		[LineNumberTable(117)]
		private CLornetroReply getCurrentReply()
		{
			return this.pCurrentReply;
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 98, 106
		})]
		private void razCurrentReply()
		{
			this.setCurrentReply(null);
		}

		[LineNumberTable(new byte[]
		{
			159, 82, 130, 106
		})]
		private void setWantDeconnect()
		{
			this.setWantDeconnect(true);
		}

		[LineNumberTable(new byte[]
		{
			159, 84, 130, 106
		})]
		private void setDoestWantDeconnect()
		{
			this.setWantDeconnect(false);
		}

		[LineNumberTable(135)]
		private bool hasWantDeconnect()
		{
			return this.pWantDeconnect;
		}

		/// <summary>
		/// Gives read access to the owning pool entry; only this class can set it.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Protected)]
		protected internal CPoolEntry pPoolEntry
		{
			[HideFromJava]
			get
			{
				return this.poolEntry;
			}
			[HideFromJava]
			private set
			{
				this.poolEntry = value;
			}
		}

		/// <summary>
		/// Non-null only while connect, deconnect or sendActionCallRemote is running.
		/// </summary>
		private CLornetroReply pCurrentReply;

		internal CPoolEntry poolEntry;

		/// <summary>
		/// Set only by deconnect; connect and sendActionCallRemote reset it to false.
		/// </summary>
		private bool pWantDeconnect;

		internal const string LIB_ERROR = "Error";
	}
}
