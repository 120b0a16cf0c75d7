/*
 * Defines an abstract client connection that hands its address, port, automate and tracer to the
 * base Connection and answers the client interface with fixed results. Query methods return null,
 * zero or false, and the listener, locking, opening and setting methods have empty bodies.
 * Stopping goes from end() to end(bool), which only calls setStop(true). The remote protocol
 * number is read and written through the base class's own protocol-number methods. Writing a
 * segment always throws, and a static constructor calls Connection.pk before the class is first
 * used.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.x3.comm.protocol;
namespace evtarix.x3.comm.protocol
{
	/// <summary>
	/// Abstract, so only subclasses such as ConnClientNode are created.
	/// </summary>
	public abstract class ConnClient : Connection, evtarix.x3.comm.protocol.client.IConnClient
	{
		//ctor
		[LineNumberTable(new byte[] {159, 137, 162, 142})]
		public ConnClient(string address, int port, IAutomate auto, com.lornetro.tracecli.ITracer aTracer) : base(address, port, auto, aTracer)
		{
		}

		[LineNumberTable((ushort) 30)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			// Returns null rather than the builder passed in, so a caller that chains on the
			// result gets null.
			return null;
		}  
		 
		[LineNumberTable((ushort) 36)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, string aSeparator)
		{
			return null;
		}

		[LineNumberTable((ushort) 43)]
		public virtual void addExceptionListner(IExceptionListner aExceptionListener)
		{
		}

		[LineNumberTable((ushort) 49)]
		public virtual void addSegmentListner(ISegmentListner aSegmentListner)
		{
		}

		[LineNumberTable(new byte[] {159, 129, 98, 106})]
		public virtual void end()
		{
			// Shorthand for end(true), so both forms of end reach the same stop step.
			end(true);
		}

		[LineNumberTable(new byte[] {159, 128, 130, 106})]

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override void end(bool aSameThread)
		{
			// aSameThread is not read, so true and false behave the same way.
			setStop(true);
		}

		[LineNumberTable((ushort) 64)]
		public virtual string getCliHostname()
		{
			return null;
		}

		[LineNumberTable((ushort) 70)]
		public virtual string getHostHostname()
		{
			return null;
		}

		[LineNumberTable((ushort) 76)]
		public virtual java.net.InetAddress getHostInetAddresss()
		{
			return null;
		}

		[LineNumberTable((ushort) 82)]
		public virtual int getLengthOfDescr()
		{
			// Returns 0 no matter what addDescrInSB would have added.
			return 0;
		}

		[LineNumberTable((ushort) 88)]
		public virtual int getNbExceptionListners()
		{
			return 0;
		}

		[LineNumberTable((ushort) 94)]
		public virtual int getNbSegmentListners()
		{
			return 0;
		}

		[LineNumberTable((ushort) 100)]
		public virtual int getPort()
		{
			// Returns 0 even though a port was given to the constructor, because that port is only
			// passed on to the base class.
			return 0;
		}

		/// <summary>
		/// No separate remote value is kept here; the result is whatever getProtocolNum of the base
		/// class gives.
		/// </summary>
		[LineNumberTable((ushort) 106)]

        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getRemoteProtocolNum() { return getProtocolNum(); }

		[LineNumberTable((ushort) 112)]
		public virtual bool hasSocket()
		{
			// Reports false whether or not open or end has been called.
			return false;
		}

		[LineNumberTable((ushort) 119)]
		public virtual void initLogicalWait()
		{
					}

		[LineNumberTable((ushort) 124)]
		public virtual bool isConnectionRunning()
		{
			return false;
		}

		[LineNumberTable((ushort) 130)]
		public virtual bool listenSegment(CSegment aSegment)
		{
			// Returns false for any segment, null included, without reading it.
			return false;
		}

		[LineNumberTable((ushort) 137)]
		public virtual void lockSegmentReading()
		{
					}

		[LineNumberTable((ushort) 142)]
		public virtual bool mustTraceThisConnection()
		{
			return false;
		}

		[LineNumberTable((ushort) 149)]
		public virtual void open()
		{
					}

		[LineNumberTable((ushort) 154)]
		public virtual ISegmentListner popSegmentListner()
		{
			return null;
		}

		[LineNumberTable((ushort) 161)]
		public virtual void pushExceptionListner(IExceptionListner aExceptionListner)
		{
					}

		[LineNumberTable((ushort) 167)]
		public virtual void pushSegmentListner(ISegmentListner aSegmentListner)
		{
					}

		[LineNumberTable((ushort) 173)]
		public virtual void razExceptionListeners()
		{
					}

		[LineNumberTable((ushort) 179)]
		public virtual void razSegmentListeners()
		{
					}

		[LineNumberTable((ushort) 185)]
		public virtual void removeExceptionListner(IExceptionListner aSegmentListner)
		{
					}

		[LineNumberTable((ushort) 191)]
		public virtual void removeSegmentListner(ISegmentListner aSegmentListner)
		{
					}

		[LineNumberTable((ushort) 197)]
		public virtual void setConnActivityTracer(IConnActivityTracer aConnActivityTracer)
		{
					}

		[LineNumberTable((ushort) 203)]
		public virtual void setExceptionListner(IExceptionListner aExceptionListner)
		{
					}

		[LineNumberTable((ushort) 209)]
		public virtual void setKindOfReadSeg(ESegmentKind aKindOfReadSeg)
		{
					}

		[LineNumberTable((ushort) 215)]
		public virtual void setKindOfReadSeg(ESegmentKind aKindOfReadSeg, int aCompleteSize)
		{
					}

		[LineNumberTable((ushort) 221)]
		public virtual void setLogicalErrorListner(ILogicalErrorListner aLogicalErrorListner)
		{
					}

		/// <summary>
		/// Passes versNum straight to setProtocolNum, with no range check here.
		/// </summary>
		[LineNumberTable(new byte[] {159, 86, 130, 106})]

        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setRemoteProtocolNum(int versNum) { setProtocolNum(versNum); }

		[LineNumberTable((ushort) 233)]
		public virtual void setTraceThisConnection(bool @bool)
		{
					}

		[LineNumberTable((ushort) 239)]
		public virtual void unlockSegmentReading()
		{
					}

		[LineNumberTable((ushort) 244)]
		public virtual string whichListnerAmI()
		{
			return null;
		}

		[LineNumberTable((ushort) 250)]

        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void writeSegment(CSegment aSegment)
		{
			
			// Every call throws, so code that sends a segment through this class must catch
			// CCommException; the code 62 and the message are passed as they stand.
			throw new com.lornetro.x3.comm.util.CCommException(62, "not available in kilo implementation");
		}

		[HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
		static ConnClient()
		{
			// C# runs this once, before any ConnClient member is first used, so Connection.pk is
			// called ahead of them.
			Connection.pk();
		}

        /// <summary>
        /// Empty, but a call from another class makes C# run this class's static constructor first,
        /// which is how ConnClientNode makes sure Connection.pk has been called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected static internal void pi()
		{
		}
	}
}
