/*
 * Runs one client link to a server on its own thread, reading and writing segments of the
 * protocol. connect opens the socket, wraps its streams in buffers and starts the thread. run then
 * asks the automate for its state on each pass: READ builds a segment from the input and hands it
 * to the automate, and WRITE sends the head of segmentToWrite. Other threads queue segments with
 * addSegmentToWrite. The segmentToWrite list is also the monitor that addSegmentToWrite, setStop
 * and the worker's timed wait use to signal each other. The socket is closed by end and again when
 * run exits.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol
{
	/// <summary>
	/// Worker thread owning one socket to the server: it alternates between reading and writing
	/// segments as the automate's state dictates, until stopped or the state reaches CLOSE or FATAL.
	/// </summary>
	[Implements(new string[]
	{
		"evtarix.x3.comm.protocol.client.IX3Connection"
	})]
	public class Connection : global::java.lang.Thread, global::evtarix.x3.comm.protocol.client.IX3Connection, global::evtarix.x3.comm.protocol.client.IConnection
	{
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void pk()
		{
		}

		// Host given to the constructor and used by newSocket together with port when connect
		// runs.
		private readonly string address;

		// Scratch list for readSegment, cleared on each pass. It gathers leftover bytes first and
		// then the new bytes, before they are turned back into one array.
		[Signature("Ljava/util/List<Ljava/lang/Byte;>;")]
		internal global::java.util.List arrayByte;

		private global::evtarix.x3.comm.protocol.Automate automate;

		private global::java.io.InputStream input;

		private global::java.io.OutputStream output;

		// Segment being read, or the last one read. run uses it to hand it to the automate and to
		// describe it in the error message.
		private global::com.lornetro.x3.comm.protocol.CSegment pcurrentSegment;

		private readonly int port;

		// Only the accessors below read or change this value; readSegment takes the protocol
		// number from the automate instead.
		private int protocolNum;

		private readonly global::com.lornetro.tracecli.ITracer pTracer;

		[Signature("Ljava/util/List<Lcom/lornetro/x3/comm/protocol/CSegment;>;")]
		private global::java.util.List segmentToWrite;

		private global::java.net.Socket socket;

		// Set to true by connect only after the thread has started.
		private bool started;

		// Checked on each loop pass in run. It is set by setStop, or by run itself when the client
		// asks to end.
		private bool stop;

		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.net.Socket newSocket()
		{
			global::java.net.Socket socket = new global::java.net.Socket(this.address, this.port);
			// Keep-alive is turned on, and a timeout of 0 makes reads block with no time limit.
			socket.setKeepAlive(true);
			socket.setSoTimeout(0);
			return socket;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setStop(bool stop)
		{
			this.stop = stop;
			lock (this.segmentToWrite)
			{
				// Wakes the worker if it is waiting in waitIo, so it sees the stop flag without
				// waiting out its timeout.
				global::java.lang.Object.instancehelper_notifyAll(this.segmentToWrite);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeSocket()
		{
			try
			{
				if (this.socket != null)
				{
					this.socket.close();
					// Cleared so that a second call, from end and then from the finally block in
					// run, does nothing.
					this.socket = null;
				}
			}
			catch (global::System.Exception ex)
			{
				// Failures while closing are printed and swallowed. Exceptions that do not map to
				// a Java exception are rethrown.
				global::java.lang.Exception mapped = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, (ByteCodeHelper.MapFlags)0);
				if (mapped == null)
				{
					throw;
				}
				global::java.lang.Throwable.instancehelper_printStackTrace(mapped);
			}
		}

		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.lornetro.x3.comm.protocol.CSegment readSegment()
		{
			if (this.pTracer != null && this.pTracer.isTraceDebugOn())
			{
				this.pTracer.trace("readSegment");
			}
			// The current state supplies the factory and the expected complete size, so the kind
			// of segment read depends on the automate's state at this moment.
			global::com.lornetro.x3.comm.protocol.ISegmentFactory segmentFactory = this.automate.getState().getSegmentFactory();
			this.pcurrentSegment = segmentFactory.newSegment(this.automate.isTraceOn(), this.automate.getProtocolNum(), this.input, this.automate.getState().getSegmentKind().getCompleteSize());
			if (this.pcurrentSegment is global::com.lornetro.x3.comm.protocol.CSegmentNode)
			{
				if (this.pTracer != null && this.pTracer.isTraceDebugOn())
				{
					this.pTracer.trace(global::java.lang.String.format("currentSegment Node=[%s] isNodeWithExtend=[%b]", new object[]
					{
						((global::com.lornetro.x3.comm.protocol.CSegmentNode)this.pcurrentSegment).getNodeIdInString(),
						global::java.lang.Boolean.valueOf(this.pcurrentSegment is global::com.lornetro.x3.comm.protocol.CSegmentNodeExtended)
					}));
				}
				// For a node segment the automate switches state by node id. Later calls to
				// getState in this method and in run therefore see the new state.
				this.automate.changeState(((global::com.lornetro.x3.comm.protocol.CSegmentNode)this.pcurrentSegment).getNodeIdInString());
			}
			int nbToRead = 1;
			int previousSize = this.pcurrentSegment.size();
			// Holds bytes already read but not yet taken by the segment. They are fed again before
			// new bytes on the next pass.
			byte[] pending = null;
			byte[] readBytes = null;
			// Stream length already traced, so the same bytes are not traced twice.
			int tracedLength = 0;
			while (!this.pcurrentSegment.isComplete())
			{
				this.arrayByte.clear();
				readBytes = null;
				previousSize = this.pcurrentSegment.getSize();
				// Reads what is available but no more than the segment still needs, minus the
				// leftovers. Example: complete size 20, size 12, 3 pending bytes and 10 available
				// give a remaining count of 5, so 5 bytes are read.
				nbToRead = this.input.available();
				int remaining = ((global::evtarix.x3.comm.protocol.ISegmentComplete)this.pcurrentSegment).getCompleteSize2() - this.pcurrentSegment.getSize();
				if (pending != null)
				{
					remaining -= pending.Length;
				}
				if (this.pcurrentSegment is global::evtarix.x3.comm.protocol.ISegmentComplete && remaining < nbToRead)
				{
					nbToRead = remaining;
				}
				if (nbToRead <= 0)
				{
					// With nothing available, or nothing left to ask for, one byte is requested so
					// the read blocks until data arrives.
					nbToRead = 1;
				}
				readBytes = global::com.lornetro.x3.comm.protocol.CSegmentFactory.readByte(this.input, nbToRead, false);
				if (this.pcurrentSegment.getStream().Length > tracedLength && this.pTracer != null && this.pTracer.isTraceDebugOn())
				{
					tracedLength = this.pcurrentSegment.getStream().Length;
					this.pTracer.trace(" bytes READ ([" + global::com.lornetro.util.CStringFacilities.byteBufferBin2Hexa(this.pcurrentSegment.getStream(), 0, this.pcurrentSegment.getStream().Length) + "]);");
					if (this.pcurrentSegment is global::com.lornetro.x3.comm.protocol.CSegmentNode)
					{
						this.pTracer.trace(global::java.lang.String.format("readSegment size=[%d], completeSize=[%s]", new object[]
						{
							global::java.lang.Integer.valueOf(this.pcurrentSegment.getSize()),
							global::java.lang.Integer.valueOf(((global::com.lornetro.x3.comm.protocol.CSegmentNode)this.pcurrentSegment).getCompleteSize())
						}));
					}
				}
				if (pending != null && pending.Length > 0)
				{
					foreach (byte value in pending)
					{
						this.arrayByte.add(global::java.lang.Byte.valueOf(value));
					}
				}
				foreach (byte value in readBytes)
				{
					this.arrayByte.add(global::java.lang.Byte.valueOf(value));
				}
				// Rebuilds pending as the old leftovers followed by the bytes just read, all of
				// which are offered to the segment together.
				pending = global::com.lornetro.util.CArrayUtils.toPrimitive((global::java.lang.Byte[])this.arrayByte.toArray(new global::java.lang.Byte[this.arrayByte.size()]));
				if (pending == null)
				{
					this.pcurrentSegment.addStream(readBytes);
				}
				else
				{
					this.pcurrentSegment.addStream(pending);
					// previousSize now holds how many bytes addStream took on this pass.
					previousSize = this.pcurrentSegment.getSize() - previousSize;
					// If the segment took some bytes but not all, the rest is kept. If it took
					// all, pending is cleared. If it took none, pending stays whole and grows on
					// the next pass.
					if (previousSize != 0 && previousSize < pending.Length)
					{
						int restLength = pending.Length - previousSize;
						byte[] rest = new byte[restLength];
						int source = pending.Length - 1;
						int target = restLength - 1;
						// Copies the tail of pending backwards into rest. Source stops at
						// previousSize, so rest holds every byte the segment did not take.
						// Example: pending 5 and 2 accepted give rest of length 3
						// holding p[2], p[3], p[4].
						while (source >= previousSize && target >= 0)
						{
							rest[target] = pending[source];
							source--;
							target--;
						}
						pending = rest;
					}
					else if (previousSize == pending.Length)
					{
						pending = null;
					}
				}
			}
			this.automate.getCommClient().getTracer().trace("read segment completed" + global::java.lang.String.valueOf((object)this.pcurrentSegment.getStream()));
			return this.pcurrentSegment;
		}

		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.lornetro.x3.comm.protocol.CSegment writeSegment(int nbLoop)
		{
			global::com.lornetro.x3.comm.protocol.CSegment cSegment = null;
			// The whole write happens under the queue monitor, so addSegmentToWrite blocks until
			// the write and flush finish. If write throws, the head stays queued.
			object monitor = this.segmentToWrite;
			global::com.lornetro.x3.comm.protocol.CSegment result;
			lock (monitor)
			{
				if (this.segmentToWrite.size() > 0)
				{
					cSegment = (global::com.lornetro.x3.comm.protocol.CSegment)this.segmentToWrite.get(0);
					if (cSegment != null)
					{
						byte[] stream = cSegment.getStream();
						this.automate.getCommClient().getTracer().trace("write segment " + global::java.lang.String.valueOf((object)stream));
						this.output.write(stream);
						this.output.flush();
						this.segmentToWrite.remove(0);
						result = cSegment;
					}
					else
					{
						this.waitIo(nbLoop);
						result = null;
					}
				}
				else
				{
					this.waitIo(nbLoop);
					result = null;
				}
			}
			return result;
		}

		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void waitIo(int nbLoop)
		{
			// Tells the client a reply may be ready, then waits on the queue for up to 500 ms per
			// loop. Both callers hold the monitor, which wait needs and releases. Example: nbLoop
			// 3 waits 1500 ms. nbLoop 0 means wait(0), which waits with no timeout until a notify.
			this.automate.getCommClient().notifyReceiveReply();
			global::java.lang.Object.instancehelper_wait(this.segmentToWrite, (long)(500 * nbLoop));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Connection(string addresse, int port, global::evtarix.x3.comm.protocol.IAutomate automate, global::com.lornetro.tracecli.ITracer aTracer)
		{
			this.arrayByte = new global::java.util.ArrayList();
			this.protocolNum = 150069;
			this.segmentToWrite = new global::java.util.ArrayList();
			this.started = false;
			this.stop = false;
			this.pTracer = aTracer;
			// Prints a line only when the system property debug.x3client equals "yes".
			if (global::java.lang.System.getProperty("debug.x3client") != null && global::java.lang.String.instancehelper_equals(global::java.lang.System.getProperty("debug.x3client"), "yes"))
			{
				global::java.lang.System.@out.println("new client ");
			}
			// Only an Automate instance is stored in the field.
			if (automate is global::evtarix.x3.comm.protocol.Automate)
			{
				this.automate = (global::evtarix.x3.comm.protocol.Automate)automate;
			}
			else
			{
				automate = null;
			}
			// The thread name is built from the client class's simple name, a suffix chosen by the
			// client type and the client's hash code.
			string suffix = "V2_kilo_";
			if (automate.getCommClient().getTypeClient() == global::evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.KILOV7)
			{
				suffix = "V2_kilo7";
			}
			base.setName(global::java.lang.Object.instancehelper_getClass(automate.getCommClient()).getSimpleName() + suffix + global::java.lang.Object.instancehelper_hashCode(automate.getCommClient()));
			this.address = addresse;
			this.port = port;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addSegmentToWrite(global::com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			object monitor = this.segmentToWrite;
			lock (monitor)
			{
				this.segmentToWrite.add(aSegment);
				// Wakes the worker if it is waiting in writeSegment, so the new segment is sent
				// without waiting out the timeout.
				global::java.lang.Object.instancehelper_notify(this.segmentToWrite);
			}
		}

		[ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void connect()
		{
			try
			{
				this.socket = this.newSocket();
				// Both streams are set before the thread starts, because run reads them at once.
				this.input = new global::java.io.BufferedInputStream(this.socket.getInputStream());
				this.output = new global::java.io.BufferedOutputStream(this.socket.getOutputStream());
				base.start();
				this.started = true;
			}
			catch (global::System.Exception ex)
			{
				// Any failure to open the socket or start the thread is rethrown as a
				// CCommException with CANT_CONNECT, carrying the cause and its text.
				global::java.lang.Exception mapped = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, (ByteCodeHelper.MapFlags)0);
				if (mapped == null)
				{
					throw;
				}
				string message = global::java.lang.Throwable.instancehelper_toString(mapped);
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_CONNECT, mapped, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void end(bool aSameThread)
		{
			// Stop is set before the socket closes. A read blocked in readSegment then fails, and
			// run reports that failure as an error and leaves its loop.
			this.setStop(true);
			this.closeSocket();
		}

		public virtual int getProtocolNum()
		{
			return this.protocolNum;
		}

		[Signature("()Ljava/util/List<Lcom/lornetro/x3/comm/protocol/CSegment;>;")]
		public virtual global::java.util.List getSegmentToWrite()
		{
			return this.segmentToWrite;
		}

		public virtual global::java.net.Socket getSocket()
		{
			return this.socket;
		}

		public virtual bool isStarted()
		{
			return this.started;
		}

		public virtual bool isStop()
		{
			return this.stop;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void run()
		{
			bool error = false;
			// Starts at 0, so a WRITE pass before any segment has moved waits with no timeout.
			int nbLoop = 0;
			try
			{
				// The loop ends on stop, on the first error, or when the state reaches CLOSE or FATAL.
				// In any other state than READ or WRITE, a pass does nothing and the loop spins.
				while (!this.stop && !error && this.automate.getState().getState() != global::evtarix.x3.comm.protocol.IState.ESTATE.CLOSE && this.automate.getState().getState() != global::evtarix.x3.comm.protocol.IState.ESTATE.FATAL)
				{
					global::evtarix.x3.comm.protocol.State state = this.automate.getState();
					if (this.pTracer != null && this.pTracer.isTraceDebugOn())
					{
						this.pTracer.trace(global::java.lang.String.format("state %s", new object[]
						{
							state.descrToString()
						}));
					}
					try
					{
						// The client's end request takes priority over reading and writing: the
						// loop stops, the line is hung up and the flag is reset.
						if (this.automate.getCommClient().isWantEnd())
						{
							this.stop = true;
							this.automate.getCommClient().closeHangUp();
							this.automate.getCommClient().setWantEnd(false);
						}
						else if (state.getState() != null && state.getState() == global::evtarix.x3.comm.protocol.IState.ESTATE.READ)
						{
							this.pcurrentSegment = this.readSegment();
							// Wakes the client early when the next state is CLOSE, because the loop
							// is about to stop.
							if (this.automate.getState().getNext() != null && this.automate.getState().getNext().getState().Equals(global::evtarix.x3.comm.protocol.IState.ESTATE.CLOSE))
							{
								this.automate.getCommClient().notifyReceiveReply();
							}
							if (this.pTracer != null && this.pTracer.isTraceDebugOn())
							{
								this.pTracer.trace(string.Concat(new string[]
								{
									"state =[",
									this.automate.getState().getName(),
									"] buffer READ([",
									global::com.lornetro.util.CStringFacilities.byteBufferBin2Hexa(this.pcurrentSegment.getStream(), 0, this.pcurrentSegment.getStream().Length),
									"]);"
								}));
							}
							// After a segment is handed to the automate, nbLoop resets to 1, so
							// the next empty write pass waits 500 ms.
							this.automate.setReadedSegment(this.pcurrentSegment);
							this.pcurrentSegment.dispose();
							nbLoop = 1;
						}
						else if (state.getState() != null && state.getState() == global::evtarix.x3.comm.protocol.IState.ESTATE.WRITE)
						{
							global::com.lornetro.x3.comm.protocol.CSegment cSegment = this.writeSegment(nbLoop);
							if (cSegment != null)
							{
								if (this.pTracer != null && this.pTracer.isTraceDebugOn())
								{
									this.pTracer.trace("WRITE([" + global::com.lornetro.util.CStringFacilities.byteBufferBin2Hexa(cSegment.getStream(), 0, cSegment.getStream().Length) + "]);");
								}
								this.automate.setWrittenSegment(cSegment);
								nbLoop = 1;
								cSegment.dispose();
							}
							else
							{
								// Each empty write pass lengthens the next wait: 500, then 1000,
								// then 1500 ms, and so on.
								nbLoop++;
							}
						}
					}
					catch (global::java.net.SocketTimeoutException timeout)
					{
						// Timeouts are printed and the loop goes on.
						global::java.lang.Throwable.instancehelper_printStackTrace(timeout);
					}
					catch (global::System.Exception ex)
					{
						// Any other failure ends the loop. The message adds the state and the
						// current segment when they exist, and the exception goes both to the
						// client's listener and to the automate.
						global::java.lang.Exception mapped = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, (ByteCodeHelper.MapFlags)0);
						if (mapped == null)
						{
							throw;
						}
						error = true;
						global::java.lang.Throwable.instancehelper_printStackTrace(mapped);
						string message = global::java.lang.Throwable.instancehelper_getMessage(mapped) + " - can't read node automate action state=";
						if (this.automate != null && this.automate.getState() != null)
						{
							message = message + this.automate.getState().getState().name() + " name state=" + this.automate.getState().getName();
						}
						if (this.pcurrentSegment != null && this.pcurrentSegment.getStream() != null)
						{
							message = message + "buffer current Node " + this.pcurrentSegment.toStringDescr() + "[" + global::java.lang.String.valueOf((object)this.pcurrentSegment.getStream()) + "]";
						}
						global::com.lornetro.x3.comm.util.CCommException commException = new global::com.lornetro.x3.comm.util.CCommException(-2, message);
						global::java.lang.Throwable.instancehelper_printStackTrace(commException);
						this.automate.getCommClient().listenException(commException);
						this.automate.addException(commException);
					}
				}
				// Wakes the client once more when the loop ends, so a caller waiting for a reply
				// is not left blocked.
				this.automate.getCommClient().notifyReceiveReply();
				this.automate = null;
			}
			finally
			{
				// Closes the socket however run ends, including when an exception escapes.
				this.closeSocket();
			}
		}

		public virtual void setProtocolNum(int protocolNum)
		{
			this.protocolNum = protocolNum;
		}

		[Signature("(Ljava/util/List<Lcom/lornetro/x3/comm/protocol/CSegment;>;)V")]
		public virtual void setSegmentToWrite(global::java.util.List segmentToWrite)
		{
			// Replaces the queue and with it the monitor used for wait and notify. Later
			// notifications go to the new list.
			this.segmentToWrite = segmentToWrite;
		}

		public virtual void setStarted(bool started)
		{
			this.started = started;
		}
	}
}
