/*
 * Runs one daemon thread per socket that reads incoming bytes into a shared connection buffer and
 * builds segments from them. The segment factory used comes from a stack of read kinds. Each
 * complete segment is numbered and handed to the subclass through dispatchSegment. The constructor
 * wires config, sleepers, buffer, socket and initial read kind, then startConn launches run, which
 * loops until end or a failure clears the continue flag. Outgoing segments go through
 * writeSegment, which first probes the socket with a one-byte read. That probe and the read loop
 * both use the input stream and the connection buffer, so they run under pReadLock. Any failure in
 * the loop is passed to dispatchException, after which run closes the socket and drops its buffer
 * reference.
 */
using System;
using System.Runtime.CompilerServices;

using com.lornetro.x3.comm.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using java.io;
namespace com.lornetro.x3.comm.protocol
{
    public abstract class CConnection : java.lang.Thread, IDescriber, ITraceDescriber
	{
		public CConnection(ITracer aTracer, ESegmentKind aKindOfReadSeg, IConnConfig aConnConfig, java.net.Socket aSocket, String aConnectionUsage)
		{
            // Daemon status must be set before start() is called, so it is done here rather than
            // in startConn. A daemon thread does not keep the process alive once the other threads
            // end.
            base.setDaemon(true);
            setName(buildThreadName(aConnectionUsage));

            // Takes the protocol number from the config when a config object is given; with a null
            // config the field keeps its declared initial value. The check runs on the caller's
            // config before NULLCONFIG is swapped for the default below.
            pRemoteProtocolNum = (aConnConfig != null) && !(("") == aConnConfig.getConfigProtocolNum().ToString()) ? aConnConfig.getConfigProtocolNum() : pRemoteProtocolNum;
            pTracer = aTracer;
            // NULLCONFIG is replaced by the shared default config, so every later pConnConfig call
            // has a real object to read the sleep durations and limits from.
            pConnConfig = aConnConfig == IConnConfig.NULLCONFIG ? CConnConfigDefault.getInstance() : aConnConfig;
            pWaitTimer = new CTraceTimer();
            pConnSleeperMini = new CConnSleeper(java.lang.Float.valueOf(pConnConfig.getSleepDurationMini()), "Mini");
            pConnSleeperNoSeg = new CConnSleeper(java.lang.Float.valueOf(pConnConfig.getSleepDurationNoSeg()), "NoSeg");
            pConnSleeperOnErr = new CConnSleeper(java.lang.Float.valueOf(pConnConfig.getSleepDurationOnErr()), "OnErr");
            pReadSegDurationMax = pConnConfig.getReadSegDuration();
            pMaxCycleAcceptedLengthErr = pConnConfig.getMaxCycleAcceptedLengthErr();
            pNbToleratedLenghtErr = pConnConfig.getNbToleratedLengthErr();
            // The reader stack and the connection buffer must exist before setSocket and
            // setKindOfReadSeg run below. setKindOfReadSeg pushes onto the stack, and later
            // tracing toggles reach into the buffer.
            pSegmentReaderStack = new CConnSegReaderStack(aTracer);
            pConnectionBuffer = new CConnectionBuffer(pTracer);
            pConnectionUsage = aConnectionUsage;
            // setSocket opens the buffered streams and sets the 500 ms read timeout, which
            // readBytes relies on to turn a silent peer into retryable IOExceptions.
            setSocket(aSocket);
            setKindOfReadSeg(aKindOfReadSeg);
            if (pTracer.isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                traceBuffer.appendMethodName("<init>");
                addDescrInTB(traceBuffer, "\n");
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

        /// <summary>
        /// Delegates with NULLCONFIG, so the connection runs on the default config singleton.
        /// </summary>
        [Obsolete]
		public CConnection(ITracer aTracer, ESegmentKind aKindOfReadSeg, java.net.Socket aSocket, String aConnectionUsage)
            : this(aTracer, aKindOfReadSeg, IConnConfig.NULLCONFIG, aSocket, aConnectionUsage)
		{
        }

		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
            return addDescrInSB(aSB, null);
        }

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
            return addDescrInTB(aTB, null);
        }

		/// <summary>
		/// Writes the given bytes straight to the output stream and flushes. A null buffer counts
		/// as success without writing anything. It returns false when there is no socket or stream,
		/// or when the write or flush throws.
		/// </summary>
		public virtual bool checkSocket(byte[] aBuffer)
		{
            if (aBuffer == null)
            {
                return true;
            }
            if ((hasSocket()) && (pBufferedOutputStream != null))
            {
                try
                {
                    ((FilterOutputStream)pBufferedOutputStream).write(aBuffer);
                    pBufferedOutputStream.flush();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

		/// <summary>
		/// Only stops a running connection; a second call after the flag is cleared does nothing.
		/// It assumes the caller is not the connection thread itself.
		/// </summary>
		public virtual void end()
		{
            if (getContinue())
            {
                end(false);
            }
        }

		/// <summary>
		/// Clears the continue flag so run exits after its current cycle. When called from another
		/// thread it then waits up to 5000 ms for the connection thread to end. Passing true skips
		/// the join, which is needed when the connection thread calls this itself, since a thread
		/// joining itself would only wait out the full timeout.
		/// </summary>
		public virtual void end(bool aSameThread)
		{
            int i = aSameThread ? 1 : 0;
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("end");
                traceBuffer.append(" Begin to kill the connection thread.");
                traceBuffer.appendDescr("SameThread", i != 0);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            setContinueToFalse();
            if ((i == 0) && (isConnectionThreadAlive()))
            {
                joinConnectionThread(5000L);
                if (pTracer.traceLevelFilter(9))
                {
                    CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                    traceBuffer.appendMethodName("end");
                    traceBuffer.append(" After join connection thread");
                    pTracer.trace(this, 9, traceBuffer);
                    pTracer.pushTraceBuffer(traceBuffer);
                }
            }

            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("end");
                traceBuffer.append(" After the killing of the connection thread.");

                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

		/// <summary>
		/// Sets the thread priority to 4 before start, because the priority must be in place when
		/// the thread begins running; then start() invokes run on the new thread.
		/// </summary>
		public virtual void startConn()
		{
            if (isTraceCallsOn())
            {
                traceStartConn(" Begin_method");
            }
            base.setPriority(4);
            if (isTraceCallsOn())
            {
                traceStartConn(" Before_start " + base.getPriority());
            }
            start();
            if (isTraceCallsOn())
            {
                traceStartConn(" After_start");
            }
        }

		/// <summary>
		/// Builds a readable description of socket, close policy, config, the three sleepers and
		/// read limits. When aSeparator is non-null it is inserted between most entries;
		/// toStringDescr(null) yields them run together.
		/// </summary>
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, String aSeparator)
		{
            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }

            CStringFacilities.addInStringDescr(aSB, "socket", pSocket == null ? "undefined socket" : "" + pSocket);

            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }

            CStringFacilities.addInStringDescr(aSB, "musCloseSocket", mustCloseSocket());
            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }
            ((com.lornetro.util.IDescriber)pConnConfig).addDescrInSB(aSB);

            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }

            pConnSleeperMini.addDescrInSB(aSB);

            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }

            pConnSleeperNoSeg.addDescrInSB(aSB);

            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }

            pConnSleeperOnErr.addDescrInSB(aSB);

            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }
            CStringFacilities.addInStringDescr(aSB, "ReadSegDurationMax", pReadSegDurationMax);
            if (aSeparator != null)
            {
                aSB.append(aSeparator);
            }
            CStringFacilities.addInStringDescr(aSB, "NbToleratedLenghtErr", pNbToleratedLenghtErr);
            CStringFacilities.addInStringDescr(aSB, "MaxCycleAcceptedLengthErr", pMaxCycleAcceptedLengthErr);

            return aSB;
        }

		public virtual bool hasSocket()
		{
            return (pSocket) == null ? false : true;
        }

		/// <summary>
		/// Each trace check requires both the per-connection flag and the tracer's own level.
		/// setTraceThisConnectionOff therefore silences this connection even when the tracer is
		/// verbose.
		/// </summary>
		public virtual bool isTraceCallsOn()
		{
            return (isTraceConnectionOn()) && (pTracer.isTraceCallsOn()) ? true : false;
        }

		public virtual bool isTraceDebugOn()
		{
            return ((isTraceConnectionOn())) && ((pTracer.isTraceDebugOn())) ? true : false;
        }

		public virtual bool isTraceBufferOn()
		{
            return (isTraceConnectionOn()) && (pTracer.isTraceBufferOn()) ? true : false;
        }

		public virtual bool isTraceConnectionOn()
		{
            return pTraceThisConnection;
        }

        [Obsolete]
		public virtual bool mustTraceThisConnection()
		{
            return pTraceThisConnection;
        }

		/// <summary>
		/// Wraps Thread.isAlive with a level-9 trace; end uses it to decide whether a join is worth
		/// attempting.
		/// </summary>
		public virtual bool isConnectionThreadAlive()
		{
            bool i = base.isAlive();
            if (pTracer.traceLevelFilter(9))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("isConnectionThreadAlive");
                traceBuffer.append(" Test the live of the connection thread.");
                traceBuffer.appendDescr("isAlive", i);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            return i;
        }

		/// <summary>
		/// Waits at most aTimeOut milliseconds for the thread to die. An interruption is only
		/// traced, so the caller continues as if the wait had ended.
		/// </summary>
		public virtual void joinConnectionThread(long aTimeOut)
		{
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("joinConnectionThread");
                traceBuffer.append(" wait the death of the tread");
                traceBuffer.appendDescr("TimeOut", aTimeOut);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            try
            {
                base.join(aTimeOut);
            }
            catch (java.lang.InterruptedException localInterruptedException)
            {
                pTracer.trace(this, "joinConnectionThread", localInterruptedException);
            }
        }

		/// <summary>
		/// -1 is passed as the complete size when the caller gives none.
		/// </summary>
		public virtual void setKindOfReadSeg(ESegmentKind aKindOfReadSeg)
		{
            setKindOfReadSeg(aKindOfReadSeg, -1);
        }

		public virtual void pushKindOfReadSeg(ESegmentKind aKindOfReadSeg)
		{
            pushKindOfReadSeg(aKindOfReadSeg, -1);
        }

		/// <summary>
		/// Replaces the kind of read on the stack. The push variant stacks a new kind on top, so
		/// getSegmenReader, which peeks the top, reads with it until it is popped.
		/// </summary>
		public virtual void setKindOfReadSeg(ESegmentKind aKindOfReadSeg, int aCompleteSize)
		{
            pSegmentReaderStack.setKindOfReadSeg(pTraceThisConnection, aKindOfReadSeg, aCompleteSize);
        }

		public virtual void pushKindOfReadSeg(ESegmentKind aKindOfReadSeg, int aCompleteSize)
		{
            pSegmentReaderStack.pushKindOfReadSeg(pTraceThisConnection, aKindOfReadSeg, aCompleteSize);
        }

		internal virtual bool popKindOfReadSeg()
		{
            return pSegmentReaderStack.popKindOfReadSeg();
        }

		/// <summary>
		/// Called by run after each complete segment. If the top read kind is marked popable it is
		/// removed, so the next segment is read with the kind underneath. Example: push a binary
		/// kind for one reply, and after that reply completes the previous kind is back in force.
		/// </summary>
		public virtual void removePopableKindOfReadSeg()
		{
            if (getKindOfRead().isPopable())
            {
                popKindOfReadSeg();
            }
        }

		public virtual int getCompleteSize()
		{
            return getSegmenReader().getCompleteSize();
        }

		/// <summary>
		/// Wraps the socket's streams in buffered streams. On IOException the failure is only
		/// traced and the stream fields keep their previous values, which are null for a new
		/// connection.
		/// </summary>
		public virtual void initBuffers()
		{
            try
            {
                pBufferedInputStream = new java.io.BufferedInputStream(pSocket.getInputStream());

                pBufferedOutputStream = new java.io.BufferedOutputStream(pSocket.getOutputStream());
            }
            catch (IOException localIOException)
            {
                pTracer.trace(this, "initBuffers", localIOException);
            }
        }

		public virtual void initLogicalWait()
		{
            setLogicalWait(java.lang.System.currentTimeMillis());
        }

		/// <summary>
		/// 500 ms bounds every blocking read, so readBytes wakes often enough to see end() and
		/// count stalled attempts.
		/// </summary>
		private void initSocketTimeOut()
		{
            setSocketTimeOut(500);
        }

		public virtual bool isConnectionRunning()
		{
            return getContinue();
        }


		public virtual bool isKindOfReadSeg(ESegmentKind aKindOfReadSeg)
		{
            return (getKindOfRead()) == aKindOfReadSeg ? true : false;
        }

		public virtual bool isReadSegAction()
		{
            return getKindOfRead().isSegmentAction();
        }

		public virtual bool isReadSegBinary()
		{
            return getKindOfRead().isSegmentBinary();
        }

		public virtual bool isReadSegNode()
		{
            return getKindOfRead().isSegmentNode();
        }

        /// <summary>
        /// Synchronized with unlockSegmentReading and isReadSegLocked so the flag change made by
        /// another thread is seen by run. While it is set, run skips reading and only sleeps the
        /// mini duration each cycle.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void lockSegmentReading()
		{
            plockReadSeg = true;
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("lockSegmentReading");
                traceBuffer.appendDescr("lockReadSeg", plockReadSeg);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

		/// <summary>
		/// Restarts the wait timer and zeroes both accumulated wait durations so readSegment's
		/// before/between accounting begins afresh.
		/// </summary>
		protected internal virtual void razWaitDuration()
		{
            pWaitTimer.reset();
            pWaitTimer.start();
            pWaitBetweenDuration = 0f;
            pWaitBeforeDuration = 0f;
        }

		/// <summary>
		/// Reads on the caller's thread instead of through run. Each pass creates a segment if none
		/// is pending, then drains every byte the input stream currently reports as available into
		/// it. It loops until the segment reports complete and returns it with pCurrentSegment
		/// still set; razCurrentSegment clears it. Any failure is wrapped as CANT_READ.
		/// </summary>
		public virtual CSegment readSegmentBlocked()
		{
            try
            {
                do
                {
                    if (pCurrentSegment == null)
                    {
                        pCurrentSegment = getSegmentFactory().newSegment(mustTraceThisConnection(), pRemoteProtocolNum, pConnectionBuffer, getCompleteSize(), pNumLastSegment);
                    }
                    if (pCurrentSegment != null)
                    {
                        int i = pBufferedInputStream.available();

                        pCurrentSegment.addStream(CSegmentFactory.readByte(pBufferedInputStream, i));
                    }
                }
                while (!(pCurrentSegment.isComplete()));

                return pCurrentSegment;
            }
            catch (Exception localException)
            {
                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, localException);
            }
        }

		public virtual void runBlocked()
		{
        }

		/// <summary>
		/// The activity tracer, when set, is told about every written buffer and every write
		/// failure in writeSegment.
		/// </summary>
		public virtual void setConnActivityTracer(IConnActivityTracer aConnActivityTracer)
		{
            pConnActivityTracer = aConnActivityTracer;
        }

		/// <summary>
		/// Ignored when no socket is attached yet.
		/// </summary>
		public virtual void setLinger(bool aLingerOn, int aLingerTimeout)
		{
            if (pSocket != null)
            {
                pSocket.setSoLinger(aLingerOn, aLingerTimeout);
            }
        }

		public virtual void setLogicalErrorListner(ILogicalErrorListner aLogicalErrorListner)
		{
            pLogicalErrorListner = aLogicalErrorListner;
        }

		/// <summary>
		/// Segments created after this call are built with the new number, since readSegment passes
		/// pRemoteProtocolNum to the factory for each new segment.
		/// </summary>
		public virtual void setRemoteProtocolNum(int aProtocolNum)
		{
            pRemoteProtocolNum = aProtocolNum;
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("setRemoteProtocolNum");
                traceBuffer.appendDescr("ProtocolNum", aProtocolNum);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

		/// <summary>
		/// A null tracer is ignored so pTracer is never cleared; the many unguarded pTracer calls
		/// depend on that.
		/// </summary>
		public virtual void setTracer(ITracer aTracer)
		{
            if (aTracer != null)
            {
                pTracer = aTracer;
            }
        }

        public virtual void setTraceThisConnectionOff()
        {
            setTraceThisConnection(false);
        }

		public virtual void setTraceThisConnectionOn()
		{
            setTraceThisConnection(true);
        }

		public override string toString()
		{
            return toStringDescr();
        }

		public virtual string toStringDescr()
		{
            return toStringDescr(null);
        }

		public virtual string toStringDescr(string aSeparator)
		{
            // getLengthOfDescr only sizes the builder's initial capacity; the builder grows past
            // 32 as needed.
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr()), aSeparator).toString();
        }

		public virtual int getLengthOfDescr()
		{
            return 32;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void unlockSegmentReading()
		{
            plockReadSeg = false;
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("unlockSegmentReading");
                traceBuffer.appendDescr("lockReadSeg", plockReadSeg);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

		/// <summary>
		/// Does nothing when there is no socket, so writes after close are silently dropped. Before
		/// writing it probes the socket so a peer that has closed surfaces as
		/// WHY_ERR_REMOTE_SOCKET_CLOSE.
		/// </summary>
		public virtual void writeSegment(CSegment aSegment)
		{
            if (hasSocket())
            {
                if ((java.lang.System.getProperty("debug.x3client") != null)
                    && ("yes").Equals(java.lang.System.getProperty("debug.x3client"))
                    && ( pCurrentSegment is CSegmentNode))
                    java.lang.System.@out.println("Node write");
                // Runs the one-byte read probe under pReadLock; a byte it picks up is kept in the
                // connection buffer, not lost.
                testSocketWrite();
                try
                {
                    // The whole segment stream is written then flushed, so the peer receives it
                    // without waiting for the buffer to fill.
                    byte[] arrayOfByte = aSegment.getStream();

                    pBufferedOutputStream.write(arrayOfByte);
                    pBufferedOutputStream.flush();
                    if (isTraceDebugOn())
                    {
                        CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
                        traceBuffer.append("**WRITE ");
                        traceBuffer.append(traceWriteBuffer(arrayOfByte));

                        pTracer.trace(this, 9, traceBuffer);
                        pTracer.pushTraceBuffer(traceBuffer);
                    }

                    if (hasConnActivityTracer())
                    {
                        getConnActivityTracer().traceConnActivity(this, pSocket, arrayOfByte);
                    }
                }
                catch (Exception localException)
                {
                    pTracer.trace(this, "writeSegment", localException);
                    if (hasConnActivityTracer())
                    {
                        getConnActivityTracer().traceConnActivity(this, pSocket, localException);
                    }
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.SOCKET_ERR, localException);
                }
            }
        }

        /// <summary>
        /// Mirrors addDescrInSB for trace buffers, using the same labels and order so both
        /// descriptions read alike.
        /// </summary>
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB, string aSeparator)
		{
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            aTB.appendDescr("socket", new string[] { pSocket == null ? "undefined socket" : pSocket.ToString() });
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            aTB.appendDescr("musCloseSocket", mustCloseSocket());
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            ((ITraceDescriber)pConnConfig).addDescrInTB(aTB);
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            pConnSleeperMini.addDescrInTB(aTB);
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            pConnSleeperNoSeg.addDescrInTB(aTB);
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            pConnSleeperOnErr.addDescrInTB(aTB);
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            aTB.appendDescr("ReadSegDurationMax", pReadSegDurationMax);
            if (aSeparator != null)
            {
                aTB.append(aSeparator);
            }
            aTB.appendDescr("NbToleratedLenghtErr", pNbToleratedLenghtErr);
            aTB.appendDescr("MaxCycleAcceptedLengthErr", pMaxCycleAcceptedLengthErr);
            return aTB;
        }

		internal abstract void dispatchException(Exception aException);

		internal abstract void dispatchSegment(CSegment aSegment);

        /// <summary>
        /// Synchronized with setContinue so the flag written by end() on another thread is visible
        /// to the run loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual bool getContinue()
		{
            return pContinue;
        }

		/// <summary>
		/// Time waited before the first bytes arrived since the last razWaitDuration; the between
		/// value sums later waits.
		/// </summary>
		protected internal virtual double getWaitBeforeDuration()
		{
            return pWaitBeforeDuration;
        }

		protected internal virtual double getWaitBetweenDuration()
		{
            return pWaitBetweenDuration;
        }

		public virtual bool hasLogicalErrorListner()
		{
            return (pLogicalErrorListner) == null ? false : true;
        }

		internal virtual void initLinger()
		{
        }

		/// <summary>
		/// Main loop of the connection thread. Each cycle reads what is available, checks socket
		/// health at most every 5000 ms, and enforces the per-segment time limit. Complete segments
		/// are dispatched. Any exception ends the loop after being dispatched. After the loop the
		/// socket is closed and the buffer reference dropped.
		/// </summary>
		public override void run()
		{
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("run");
                traceBuffer.append(" CONNECTION THREAD BEGIN");
                traceBuffer.appendDescr("KindOfReadSeg", getKindOfReadSegInString());
                pTracer.trace(this, 5, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            
            // Clears any partial segment and cycle start left from readSegmentBlocked or an
            // earlier state before looping.
            pCyleTimeStart = 0L;
            pCurrentSegment = null;
            while (getContinue())
            {
                try
                {
                    if (!(isReadSegLocked()))
                    {
                        // Holding pReadLock keeps testSocketWrite's probe on another thread from
                        // reading the stream or changing the timeout mid-read.
                        lock (pReadLock)
                        {
                            readSegment();
                        }
                    }
                    else
                    {
                        sleepMini();
                    }
                    // Throttled internally, so it does real work only once per 5000 ms; it throws
                    // when the socket looks dead.
                    testSocketState();
                    if (pCurrentSegment == null)
                        continue;
                    // The cycle clock starts at the first loop where a segment exists and is
                    // cleared by razCurrentSegment, so it measures how long one segment has been
                    // in progress.
                    if (pCyleTimeStart == 0L)
                    {
                        pCyleTimeStart = java.lang.System.currentTimeMillis();
                    }
                    if (!(pCurrentSegment.isComplete()))
                    {
                        if (pCyleTimeStart == 0L)
                            continue;
                        // Example: pReadSegDurationMax of 30000 and a segment begun at t=1000
                        // still incomplete at t=31500 gives 30500 waited, which exceeds the limit
                        // and ends the connection with the exception below.
                        long waitedMillis = java.lang.System.currentTimeMillis() - pCyleTimeStart;
                        if (waitedMillis <= pReadSegDurationMax)
                            continue;
                        java.lang.StringBuilder localStringBuilder = new java.lang.StringBuilder(256);
                        localStringBuilder.append("Communication protocol error. Can't complete current segment.");
                        localStringBuilder.append(" ");
                        localStringBuilder.append(CStringFacilities.sprintf("No byte in the socket since [%s] millisecs", java.lang.String.valueOf(waitedMillis)));
                        localStringBuilder.append(" ");
                        if (pCurrentSegment != null)
                        {
                            localStringBuilder.append("Current Segment description: ");
                            pCurrentSegment.addDescrInSB(localStringBuilder);
                        }
                        else
                        {
                            localStringBuilder.append("No current Segment available.");
                        }
                        if (isTraceConnectionOn())
                        {
                            pTracer.trace(this, 0, localStringBuilder);
                        }
                        string localString = localStringBuilder.toString();
                        throw new com.lornetro.x3.comm.util.CCommException(200, localString);
                    }
                    // The popable kind is removed before dispatch, so the subclass handling the
                    // segment already sees the restored read kind.
                    removePopableKindOfReadSeg();
                    // Segment numbers start at 1 and are never reset; the previous number is also
                    // handed to the factory when a new segment is created.
                    pNumLastSegment += 1;
                    pCurrentSegment.setSegNum(pNumLastSegment);
                    pCurrentSegment.storeCreateDuration();
                    if ((java.lang.System.getProperty("debug.x3client") != null)
                           && ("yes").Equals(java.lang.System.getProperty("debug.x3client"))
                           && (pCurrentSegment is CSegmentNode))
                        java.lang.System.@out.println(("Node readed :"
                              + (((CSegmentNode)pCurrentSegment).getNodeIdInString())));
                    dispatchSegment(pCurrentSegment);
                    // Clearing the segment and its cycle clock lets the next loop start a fresh
                    // segment from whatever bytes remain in the buffer.
                    razCurrentSegment();
                }
                catch (com.lornetro.x3.comm.util.CCommException localCCommException)
                {
                    // Too-long read stalls are expected on idle peers and are not traced, but they
                    // still end the connection like any other CCommException.
                    if (localCCommException.getWhy() != CCommException.WHY_ERR_CONN_TOO_LONG)
                    {
                        pTracer.trace(this, "run\t CATCH CCOMMEXCEPTION\n", localCCommException);
                    }
                    dispatchException(localCCommException);
                    setContinueToFalse();
                }
                catch (Exception localException)
                {
                    pTracer.trace(this, "run", localException);
                    if (pCurrentSegment != null)
                    {
                        pTracer.trace(this, 0, pCurrentSegment.toStringDescr());
                    }
                    dispatchException(localException);
                    setContinueToFalse();
                }
                finally
                {
                    // Runs after every cycle, including failing ones. It sleeps only when there is
                    // no partial segment and no buffered byte, so pending data is processed
                    // without delay.
                    sleepWhenNoSegment();
                    if (!(getContinue()))
                    {
                        traceWantStop();
                    }
                }
            }
            // close must come before releaseRefs. Trace code in close does not need the buffer,
            // but anything after releaseRefs must not touch pConnectionBuffer.
            close();
            traceConnectionStoped();
            releaseRefs();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
		private void setContinue(bool aContinue)
		{
            pContinue = aContinue;
        }

		/// <summary>
		/// The trace reads the flag back through the synchronized getter, showing the value run
		/// will actually see.
		/// </summary>
		private void setContinueToFalse()
		{
            setContinue(false);
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("setContinue");
                traceBuffer.appendDescr("Continue", getContinue());
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

		/// <summary>
		/// Lets a subclass keep the socket open when the connection stops; close then only drops
		/// its own references.
		/// </summary>
		protected internal virtual void setDontCloseSocket()
		{
            pMustCloseSocket = false;
        }

		internal virtual ILogicalErrorListner getLogicalErrorListner()
		{
            return pLogicalErrorListner;
        }

		internal virtual long getLogicalWait()
		{
            return pLogicalWait;
        }

		public virtual int getRemoteProtocolNum()
		{
            return pRemoteProtocolNum;
        }

        /// <summary>
        /// The factory depends on the reader at the top of the stack, so pushing a read kind
        /// changes which factory builds the next segment.
        /// </summary>
        internal virtual ISegmentFactory getSegmentFactory()
        {
            return getSegmenReader().getSegmentFactory();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal virtual bool isReadSegLocked()
        {
            return plockReadSeg;
        }

        public virtual java.net.Socket getSocket()
		{
            return pSocket;
        }

		public virtual ITracer getTracer()
		{
            return pTracer;
        }

		public virtual ESegmentKind getKindOfRead()
		{
            return getSegmenReader().getSegmentKind();
        }

        public virtual string getKindOfReadSegInString()
        {
            return getSegmenReader().getKindOfReadSeg();
        }

        public virtual String getConnectionUsage()
        {
            return pConnectionUsage;
        }

        public virtual java.net.InetAddress getInetAddress()
        {
            return pSocket == null ? null : pSocket.getInetAddress();
        }

        public virtual java.net.InetAddress getLocalSocketAddress()
        {
            return pSocket == null ? null : pSocket.getLocalAddress();
        }

        public virtual void setProtocolNum(int aProtocolNum)
        {
            pRemoteProtocolNum = aProtocolNum;
        }

        /// <summary>
        /// Closes the socket only when this connection owns it. The socket and stream fields are
        /// always nulled, so hasSocket is false afterwards and writeSegment becomes a no-op. A
        /// close failure is traced and not rethrown.
        /// </summary>
        internal virtual void close()
        {
            if (isTraceCallsOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("close");

                if (mustCloseSocket())
                {
                    traceBuffer.append(" socket_close_begin");
                }

                traceBuffer.appendDescr("musCloseSocket", mustCloseSocket());

                pTracer.trace(this, 1, traceBuffer);

                pTracer.pushTraceBuffer(traceBuffer);
            }

            try
            {
                if ((pSocket != null) && (mustCloseSocket()))
                {
                    pSocket.close();
                }
            }
            catch (Exception localException)
            {
                pTracer.trace(this, "close", localException);
            }

            pSocket = null;

            pBufferedInputStream = null;

            pBufferedOutputStream = null;

            if (!(isTraceCallsOn()))
            {
                return;
            }
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("close");
                if (mustCloseSocket())
                {
                    traceBuffer.append(" socket_close_end");
                }

                pTracer.trace(this, 1, traceBuffer);

                pTracer.pushTraceBuffer(traceBuffer);
            }
        }
        		
		/// <summary>
		/// Called once at the very end of run, after the loop can no longer reach the buffer.
		/// </summary>
		internal virtual void releaseRefs()
		{
            pConnectionBuffer = null;
        }

		internal virtual void setLogicalWait(long aStartWait)
		{
            pLogicalWait = aStartWait;
        }

		/// <summary>
		/// A null socket leaves the streams and timeout untouched. A non-null socket gets fresh
		/// buffered streams and the 500 ms read timeout, in that order.
		/// </summary>
		internal virtual void setSocket(java.net.Socket aSocket)
		{
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("setSocket");
                traceBuffer.appendDescr("socket", new string[] { aSocket == null ? "null" : "" + aSocket });
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            pSocket = aSocket;
            if (pSocket != null)
            {
                initBuffers();
                initSocketTimeOut();
            }
        }

		/// <summary>
		/// Example: class CFoo with usage "Main" yields "X3_CFooV1_Main_" followed by the current
		/// nanoTime, which keeps names of connections created in a row distinct.
		/// </summary>
		private string buildThreadName(string aConnectionUsage)
		{
            java.lang.StringBuilder localStringBuilder = new java.lang.StringBuilder();
            localStringBuilder.append("X3_");
            localStringBuilder.append(java.lang.Object.instancehelper_getClass(this).getSimpleName());
            localStringBuilder.append("V1_");
            if (aConnectionUsage != null)
            {
                localStringBuilder.append(aConnectionUsage);
                localStringBuilder.append('_');
            }
            localStringBuilder.append(java.lang.System.nanoTime());
            return localStringBuilder.toString();
        }

		private void sleepMini()
		{
            pConnSleeperMini.sleep();
        }

		private void sleepOnLengthErr()
		{
            pConnSleeperOnErr.sleep();
        }

		/// <summary>
		/// Avoids a busy loop when idle. If a segment is in progress or bytes wait in the buffer,
		/// run loops again at once.
		/// </summary>
		private void sleepWhenNoSegment()
		{
            if ((pCurrentSegment == null) && (!(pConnectionBuffer.hasAvailableBytes())))
            {
                pConnSleeperNoSeg.sleep();
            }
        }

		/// <summary>
		/// The top of the stack drives the current kind of read, complete size and segment factory.
		/// </summary>
		private CConnSegReader getSegmenReader()
		{
            return (CConnSegReader)(object)pSegmentReaderStack.peek();
        }

		/// <summary>
		/// pTraceBuff exists only between traceReadInit and traceReadKill, and only when debug
		/// tracing was on at the start of readSegment.
		/// </summary>
		private bool isTraceReadOn()
		{
            return (pTraceBuff) == null ? false : true;
        }

		private bool mustCloseSocket()
		{
            return pMustCloseSocket;
        }

        /// <summary>
        /// Performs one read cycle and returns without blocking when nothing is available.
        /// Available bytes are appended to the connection buffer, and then as much of it as
        /// possible is fed into the current segment. Length errors are counted and slept on rather
        /// than ending the connection. Other CCommExceptions propagate; other failures are wrapped.
        /// An IOException only returns false.
        /// </summary>
        [Obsolete]
		private bool readSegment()
		{
            traceReadInit();
            pReadSegmentCycleNum += 1L;

            try
            {
                int i = pBufferedInputStream.available();
                // Zero available bytes starts the wait timer, if it is not already running, to
                // measure the idle gap until data arrives.
                if (i == 0)
                {
                    if (!(pWaitTimer.isStarted()))
                    {
                        pWaitTimer.start();
                        if (isTraceDebugOn())
                        {
                            CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                            traceBuffer.appendMethodName("readSegment");
                            traceBuffer.appendDescr("StartWait", new string[] { CStringFacilities.padNumString(java.lang.System.currentTimeMillis(), 5) });
                            traceBuffer.appendDescr("ReadSegmentCycleNum", pReadSegmentCycleNum);
                            pTracer.trace(this, 9, traceBuffer);
                            pTracer.pushTraceBuffer(traceBuffer);
                        }
                    }
                    // Even with nothing new on the socket, bytes left in the buffer from a
                    // previous cycle still go to the segment.
                    if (!(pConnectionBuffer.hasAvailableBytes()))
                    {
                        return false;
                    }
                }
                else
                {
                    if (isTraceBufferOn())
                    {
                        CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                        traceBuffer.appendMethodName("readSegment");
                        traceBuffer.appendDescr("NbAvailableBytes", i);
                        pTracer.trace(this, 9, traceBuffer);
                        pTracer.pushTraceBuffer(traceBuffer);
                    }
                    if (pWaitTimer.isStarted())
                    {
                        pWaitTimer.stop();
                        // The first gap since razWaitDuration is stored as the wait before data;
                        // every later gap is added to the between total. Example: gaps of 40, 10
                        // and 5 give before 40 and between 15.
                        if (pWaitBeforeDuration == 0f)
                        {
                            pWaitBeforeDuration = pWaitTimer.getDuration();
                        }
                        else
                        {
                            pWaitBetweenDuration = pWaitBetweenDuration + pWaitTimer.getDuration();
                        }
                        if (isTraceBufferOn())
                        {
                            CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                            traceBuffer.appendMethodName("readSegment");
                            traceBuffer.appendDescr("WaitDuration", new string[] { java.lang.String.valueOf(pWaitBetweenDuration) });
                            traceBuffer.appendDescr("ReadSegmentCycleNum", pReadSegmentCycleNum);
                            pTracer.trace(this, 9, traceBuffer);
                            pTracer.pushTraceBuffer(traceBuffer);
                        }
                        pWaitTimer.reset();
                    }
                    // The buffer is grown to fit i more bytes before readBytes writes at its write
                    // offset; addBytes then advances that offset by i.
                    pConnectionBuffer.prepareToAddBytes(i);
                    readBytes(pConnectionBuffer.getBuffer(), pConnectionBuffer.getWriteOffset(), i);
                    traceReadFlush();
                    pConnectionBuffer.addBytes(i);
                }
                if (pConnectionBuffer.hasAvailableBytes())
                {
                    // The factory may return null, for example when it needs more bytes, so the
                    // segment is only fed when one was created.
                    if (pCurrentSegment == null)
                    {
                        pCurrentSegment = getSegmentFactory().newSegment(mustTraceThisConnection(), pRemoteProtocolNum, pConnectionBuffer, getCompleteSize(), pNumLastSegment);
                    }
                    if (pCurrentSegment != null)
                    {
                        // Both counters are cleared before each addStream attempt. They can only
                        // grow across cycles when a length error is raised before this point, such
                        // as from newSegment.
                        pNbLengthError = 0;
                        pNbLengthTotalError = 0;
                        // addStream returns how many buffer bytes it consumed; a positive count is
                        // released from the buffer so the remainder starts the next segment.
                        int j = pCurrentSegment.addStream(pConnectionBuffer);
                        if (j > 0)
                        {
                            pConnectionBuffer.unvalidUsedBytes(j);
                        }
                    }
                }
            }
            catch (com.lornetro.x3.comm.util.CCommException localCCommException)
            {
                if (localCCommException.getWhy() == CCommException.LENGTH_ERROR)
                {
                    // Once the per-run count passes the tolerated number, it rolls into the total
                    // and restarts. Example: with a tolerance of 2, the fourth consecutive error
                    // finds 3, bumps the total to 1 and leaves the count at 1.
                    if (pNbLengthError > pNbToleratedLenghtErr)
                    {
                        pNbLengthTotalError += 1;
                        pNbLengthError = 0;
                    }
                    pNbLengthError += 1;
                    if (isTraceDebugOn())
                    {
                        CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                        traceBuffer.appendMethodName("readSegment");
                        traceBuffer.appendDescr("Length Error Detected. Num", pNbLengthError);
                        pTracer.trace(this, 9, traceBuffer);
                        pTracer.pushTraceBuffer(traceBuffer);
                    }
                    // Sleeping the error duration gives the peer time to send the rest before the
                    // next attempt.
                    sleepOnLengthErr();
                }
                else
                {
                    pTracer.trace(this, "readSegment", localCCommException);
                    // Other CCommExceptions, such as remote close from readBytes, go up to run,
                    // which ends the connection.
                    throw;
                }
            }
            catch (IOException localIOException)
            {
                pTracer.trace(this, "readSegment", localIOException);
                return false;
            }
            catch (Exception localException)
            {
                pTracer.trace(this, "readSegment", localException);
                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_CONN_CANT_READ, localException, "readSegment");
            }
            finally
            {
                // Flushes any read dump not yet flushed; after the earlier flush pTraceBuff is
                // null, so this call does nothing then.
                traceReadFlush();
            }
            return true;
        }

		/// <summary>
		/// Also resets the cycle clock so the next segment's time limit is measured from its own
		/// first cycle.
		/// </summary>
		internal virtual void razCurrentSegment()
		{
            pCurrentSegment = null;
            pCyleTimeStart = 0L;
        }

        private void setSocketTimeOut(int aTimeOut)
        {
            try
            {
                if (pSocket != null)
                {
                    pSocket.setSoTimeout(aTimeOut);
                }
            }
            catch (java.net.SocketException localSocketException)
            {
                pTracer.trace(this, ".setTimeOut", localSocketException);
            }
        }

        private void setSocketTimeOutMini()
        {
            setSocketTimeOut(1);
        }

        /// <summary>
        /// Propagated to the connection buffer so its own trace output follows this connection's
        /// flag.
        /// </summary>
        public virtual void setTraceThisConnection(bool aFlag)
        {
            if (pTracer.traceLevelFilter(1))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("setTraceThisConnection");
                traceBuffer.appendDescr("traceOn", aFlag);
                pTracer.trace(this, 1, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            pTraceThisConnection = aFlag;
            pConnectionBuffer.setTraceThisBufferOn(aFlag);
        }

        /// <summary>
        /// Probes the peer with a one-millisecond read timeout and returns null when nothing looks
        /// wrong, or a reason string. When the stream already has data nothing is read and null is
        /// returned. A byte obtained by the probe is written into the connection buffer so the read
        /// loop still sees it. The 500 ms timeout is restored whatever the outcome, so callers must
        /// hold pReadLock.
        /// </summary>
        private string testSocketRead()
        {
            setSocketTimeOutMini();
            string localString = null;
            int i = 0;
            try
            {
                byte[] arrayOfByte = new byte[1];
                if (pBufferedInputStream.available() == 0)
                {
                    i = pBufferedInputStream.read(arrayOfByte, 0, 1);
                }
                // read returning -1 is end of stream, meaning the peer closed its side.
                if (i == -1)
                {
                    localString = "Socket closed by peer";
                }
                if (i > 0)
                {
                    traceTestSocketRead("NbReadChar", "" + i);
                    pConnectionBuffer.writeBytes(arrayOfByte);

                }
            }
            catch (java.net.SocketTimeoutException)
            {
            }
            catch (java.io.InterruptedIOException)
            {
            }
            catch (Exception localException)
            {
                localString = CException.eMiniInString(localException);
            }
            initSocketTimeOut();

            return localString;
        }

        /// <summary>
        /// Loops until exactly aLen bytes are in aBuffer from aOffset, advancing offset and
        /// remaining length after each partial read. Example: aLen 100 with reads of 60 then 40
        /// moves the offset by 60, asks for 40, and returns 100. End of stream throws remote close;
        /// read timeouts are retried until stop is requested or the try limit is exceeded.
        /// </summary>
        private int readBytes(byte[] aBuffer, int aOffset, int aLen)
        {
            if ((isTraceReadOn()) && (pTracer.isTraceBufferOn()))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("readBytes");
                traceBuffer.appendDescr("Buffer.length", aBuffer.Length);
                traceBuffer.appendDescr("Offset", aOffset);
                traceBuffer.appendDescr("Length", aLen);
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
            int reading = 1;
            int nbRead = 0;
            int nbTries = 0;
            int len = aLen;

            int lenToRead = len;
            int offsetToRead = aOffset;

            int lenRead = 0;
            while (reading != 0)
            {
                try
                {
                    nbTries++;
                    nbRead = pBufferedInputStream.read(aBuffer, offsetToRead, lenToRead);

                    lenRead += nbRead;
                    traceRead(aBuffer, offsetToRead, nbRead, lenRead, lenToRead);
                    if (nbRead == -1)
                    {
                        if (isTraceDebugOn())
                        {
                            CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                            traceBuffer.appendMethodName("readBytes");
                            traceBuffer.append("REMOTE CLOSE");
                            pTracer.trace(this, 9, traceBuffer);
                            pTracer.pushTraceBuffer(traceBuffer);
                        }
                        throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE, "readBytes (NbChar == -1)");
                    }
                    if (lenRead == aLen)
                    {
                        reading = 0;

                    }
                    else
                    {

                        offsetToRead += nbRead;
                        lenToRead = aLen - lenRead;
                        if ((isTraceBufferOn()))
                        {
                            CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                            traceBuffer.appendMethodName("readBytes");
                            traceBuffer.appendDescr("LengthRead", lenRead);
                            traceBuffer.appendDescr("OffsetToRead", offsetToRead);
                            traceBuffer.appendDescr("LengthToRead", lenToRead);
                            pTracer.trace(this, 9, traceBuffer);
                            pTracer.pushTraceBuffer(traceBuffer);
                        }
                    }

                }
                catch (IOException)
                {
                    if (!(getContinue()))
                    {
                        throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_LOCAL_SOCKET_CLOSE);
                    }
                    // nbTries counts every attempt, successful ones included. With a 500 ms timeout this
                    // allows roughly 30 s of stalled reads.
                    if (nbTries > 60)
                    {

                        throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_CONN_TOO_LONG);
                    }
                }
                catch (com.lornetro.x3.comm.util.CCommException localCCommException)
                {
                    throw localCCommException;
                }
                catch (Exception localException)
                {

                    // Wraps any other failure with the buffer size, offset, remaining length and
                    // the exception's class, message and stack so the read state appears in the
                    // message.
                    java.lang.StringBuilder localStringBuilder = new java.lang.StringBuilder(128)
                        .append('.').append("readBytes").append('\t');
                    CStringFacilities.addInStringDescr(localStringBuilder, "buffsize", aBuffer.Length);
                    CStringFacilities.addInStringDescr(localStringBuilder, "offset", offsetToRead);
                    CStringFacilities.addInStringDescr(localStringBuilder, "long", lenToRead);
                    CStringFacilities.addInStringDescr(localStringBuilder,
                        "Throwable", CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(localException)));
                    CStringFacilities.addInStringDescr(localStringBuilder, "Throwable.message", java.lang.Throwable.instancehelper_getMessage(localException));

                    CStringFacilities.addInStringDescr(localStringBuilder, "Throwable.stack", CException.eStackInString(localException));

                    string localString = localStringBuilder.toString();
                    throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_CONN_CANT_READ, localString);
                }
            }
            return lenRead;
        }

        /// <summary>
        /// Records, in the read dump, the cumulative count and requested length when they differ,
        /// then the bytes of this chunk.
        /// </summary>
        private void traceRead(byte[] aBuffer, int aOffset, int aNbChar, int aLenRed, int aLenRead)
        {
            if (isTraceReadOn())
            {
                if (aLenRed != aLenRead)
                {
                    pTraceBuff.append('[').append(aLenRed).append(']');
                    pTraceBuff.append('[').append(aLenRead).append(']');
                }
                traceBufferBuild(pTraceBuff, aBuffer, aOffset, aNbChar);
            }
        }

        /// <summary>
        /// Emits the dump only when something follows the "**READ  " prefix. Dumps over 8192
        /// characters are cut and marked as truncated. The buffer is then discarded.
        /// </summary>
        private void traceReadFlush()
        {
            if (isTraceReadOn())
            {

                if (pTraceBuff.length() > SIZEOF_LIB_READ)
                {
                    if (pTraceBuff.length() > 8192)
                    {
                        pTraceBuff.setLength(8192);
                        traceTruncate(pTraceBuff, 8192);
                    }
                    pTracer.trace(this, 9, pTraceBuff.toString());
                }
                traceReadKill();
            }
        }

        /// <summary>
        /// Checks socket health at most once per 5000 ms; pTimeLastTestSocket starts at 0, so the
        /// first call always checks. The first failing state check wins. If all pass, a connected
        /// socket is probed with a one-byte read. Any reason found is thrown as remote close with
        /// the source in the message.
        /// </summary>
        private void testSocketState()
        {
            long now = java.lang.System.currentTimeMillis();
            if (now - pTimeLastTestSocket <= 5000L) return;

            pTimeLastTestSocket = now;

            string localString = null;
            if (pSocket == null)
            {
                localString = "Null socket";

            }
            else if (pSocket.isClosed())
            {
                localString = "Closed";

            }
            else if (!(pSocket.isConnected()))
            {
                localString = "Not connected";

            }
            else if (pSocket.isInputShutdown())
            {
                localString = "InputShutdown";

            }
            else if (pSocket.isOutputShutdown())
            {
                localString = "OutputShutdown";

            }
            else if (!(pSocket.isBound()))
            {
                localString = "Not bound";

            }
            if (localString == null)
            {

                localString = (pSocket != null) && (pSocket.getInetAddress() == null) ? "no inetaddress available" : null;

            }
            string where = "testSocketState";

            if ((localString == null) && (pSocket != null)
                && (pSocket.isConnected()))
            {
                // Locking is reentrant, so taking pReadLock here is harmless even if the caller
                // already holds it.
                lock (pReadLock)
                {
                    localString = testSocketRead();
                }

                if (localString != null)
                {
                    where = where + "(testSocketRead)";
                }
            }

            traceTestSocket(localString);
            if (localString != null)
            {

                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE, where + ':' + localString);

            }
        }

        /// <summary>
        /// Unlike testSocketState this probe is not throttled, so it runs before every write.
        /// </summary>
        private void testSocketWrite()
        {
            string localString;
            lock (pReadLock)
            {
                localString = testSocketRead();
            }

            if (localString != null)
            {
                traceTestSocketWrite("why", localString);

                throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE, "testSocketWrite:" + localString);
            }
        }

        /// <summary>
        /// Writes "(len)[" plus up to aDumpSize bytes in hex and "]", with a truncation note when
        /// aDumpSize is less than aLen. Example: a 10000-byte write dumped at 8192 gives "(10000)["
        /// then 8192 hex bytes and the truncated note.
        /// </summary>
        private java.lang.StringBuilder traceBufferBuild(java.lang.StringBuilder aSB, byte[] aBuffer, int aOffset, int aLen, int aDumpSize)
        {
            if ((mustTraceThisConnection()) && (pTracer.traceLevelFilter(1)))
            {
                aSB.append('(').append(aLen).append(')');
                aSB.append('[');
                if (aDumpSize > 0)
                {
                    traceBufferConvertBin(aSB, aBuffer, aOffset, aDumpSize);
                }
                if (aDumpSize < aLen)
                {
                    traceTruncate(aSB, aDumpSize);
                }
                aSB.append(']');
            }
            return aSB;
        }

        private java.lang.StringBuilder traceBufferBuild(java.lang.StringBuilder aSB, byte[] aBuffer, int aOffset, int aLen)
        {
            return traceBufferBuild(aSB, aBuffer, aOffset, aLen, aLen);
        }

        /// <summary>
        /// Clamps the range to the buffer. An offset past the end restarts at 0, and the end is
        /// capped at the buffer length. Example: buffer length 10, offset 8, length 5 dumps bytes 8
        /// and 9 only.
        /// </summary>
        private java.lang.StringBuilder traceBufferConvertBin(java.lang.StringBuilder aSB, byte[] aBuffer, int aOffset, int aLen)
        {
            if ((mustTraceThisConnection()) && (pTracer.traceLevelFilter(2)))
            {
                int i = aOffset;
                if (i > aBuffer.Length)
                {
                    i = 0;
                }
                int j = aOffset + aLen;

                if (j > aBuffer.Length)
                {
                    j = aBuffer.Length;
                }
                while (i < j)
                {
                    aSB = CBytesFacilities.addByte2HexaInSB(aSB, aBuffer[i]);

                    i++;
                }
            }

            return aSB;
        }

        private java.lang.StringBuilder traceTruncate(java.lang.StringBuilder aSB, int aTruncateSize)
        {
            return aSB.append("... truncated at [").append(aTruncateSize).append("] bytes !");
        }

        /// <summary>
        /// The buffer is created only when debug tracing is on, so readBytes, traceRead and
        /// traceReadFlush skip all dump work otherwise.
        /// </summary>
        private void traceReadInit()
        {
            if (isTraceDebugOn())
            {
                pTraceBuff = new java.lang.StringBuilder(1024);
                pTraceBuff.append("**READ  ");
            }
        }

        private void traceReadKill()
        {
            pTraceBuff = null;

        }

        private void traceOneInfo(string aMethodId, string aId, string aValue)
        {
            if ((isTraceCallsOn()))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName(aMethodId);
                traceBuffer.appendDescr(aId, new string[] { aValue });
                pTracer.trace(this, 1, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

        private void traceStartConn(string aInfo)
        {
            CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

            traceBuffer.appendMethodName("startConn");
            traceBuffer.append(aInfo);
            pTracer.trace(this, 1, traceBuffer);
            pTracer.pushTraceBuffer(traceBuffer);
        }

        private void traceTestSocketRead(string aId, string aValue)
        {
            traceOneInfo("testSocketRead", aId, aValue);
        }

        private void traceTestSocketWrite(string aId, string aValue)
        {
            traceOneInfo("testSocketWrite", aId, aValue);
        }

        private void traceTestSocket(string aWhy)
        {
            if ((isTraceBufferOn()))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("testSocketState");
                if (aWhy != null)
                {
                    traceBuffer.appendDescr("why", new string[] { aWhy });
                }
                else
                {
                    traceBuffer.append(" Socket state not modified.");
                }
                traceBuffer.append(pConnectionBuffer.toStringDescr());
                traceBuffer.append(pCurrentSegment == null ? " No segment available" : pCurrentSegment.getDescr());
                pTracer.trace(this, 9, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

        private void traceConnectionStoped()
        {
            if (isTraceDebugOn())
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("run");
                traceBuffer.append(" CONNECTION THREAD STOPED");
                pTracer.trace(this, 5, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

        private void traceWantStop()
		{
            if ((isTraceDebugOn()))
            {
                CTraceBuffer traceBuffer = pTracer.popTraceBuffer();

                traceBuffer.appendMethodName("run");
                traceBuffer.append(" CONNECTION THREAD WANT STOP");
                pTracer.trace(this, 5, traceBuffer);
                pTracer.pushTraceBuffer(traceBuffer);
            }
        }

		/// <summary>
		/// Dumps at most 8192 bytes of a written buffer. The capacity of 4 plus four per byte is
		/// only an initial size; the builder grows when needed.
		/// </summary>
		private string traceWriteBuffer(byte[] aBuffer)
		{
            int i = aBuffer.Length;
            int j = i <= 8192 ? 0 : 1;
            int k = j == 0 ? i : 8192;

            int l = 4 + i * 4;

            java.lang.StringBuilder localStringBuilder = new java.lang.StringBuilder(l);

            return traceBufferBuild(localStringBuilder, aBuffer, 0, i, k).toString();
        }

		private bool hasConnActivityTracer()
		{
            return (pConnActivityTracer) == null ? false : true;
        }

		private IConnActivityTracer getConnActivityTracer()
		{
            return pConnActivityTracer;
        }

		/// <summary>
		/// Length of the read-dump prefix; traceReadFlush compares against it to tell whether any
		/// bytes were recorded.
		/// </summary>
		private static int SIZEOF_LIB_READ = java.lang.String.instancehelper_length("**READ  ");
		internal const int CONN_NB_MAX_READ = 60;
		internal const int CONN_TIMEOUT = 1000;
		private const long DELAY_TESTSOCKET = 5000L;
		private const string LABEL_WHY_NO_INETADDRESS = "no inetaddress available";
		internal const string LIB_AFTER_JOIN = " After join connection thread";
		internal const string LIB_AFTER_KILL = " After the killing of the connection thread.";
		internal const string LIB_BEGIN_KILL = " Begin to kill the connection thread.";
		private const string LIB_BUFFER_LENGTH = "Buffer.length";
		internal const string LIB_COMMEXCEPTION_CATCHED = " CATCH CCOMMEXCEPTION\n";
		private const string LIB_CONNECTION_BEGIN = " CONNECTION THREAD BEGIN";
		private const string LIB_CONNECTION_STOPED = " CONNECTION THREAD STOPED";
		private const string LIB_CONNECTION_WANT_STOP = " CONNECTION THREAD WANT STOP";
		internal const string LIB_CONTINUE = "Continue";
		private const string LIB_CYCLENUM = "ReadSegmentCycleNum";
		private const string LIB_LENGTH = "Length";
		private const string LIB_LENGTH_ERROR_DETECTED = "Length Error Detected. Num";
		private const string LIB_LENGTH_READ = "LengthRead";
		private const string LIB_LENGTH_TO_READ = "LengthToRead";
		internal const string LIB_LOCKREAD = "lockReadSeg";
		private const string LIB_METHOD_CLOSE = "close";
		private const string LIB_METHOD_END = "end";
		internal const string LIB_METHOD_ICTA = "isConnectionThreadAlive";
		internal const string LIB_METHOD_LSR = "lockSegmentReading";
		private const string LIB_METHOD_READBYTES = "readBytes";
		private const string LIB_METHOD_READSEG = "readSegment";
		private const string LIB_METHOD_RUN = "run";
		internal const string LIB_METHOD_SET_RPN = "setRemoteProtocolNum";
		internal const string LIB_METHOD_SETCONTINUE = "setContinue";
		private const string LIB_METHOD_SETSOKET = "setSocket";
		private const string LIB_METHOD_SETTRACE = "setTraceThisConnection";
		private const string LIB_METHOD_STARTCONN = "startConn";
		private const string LIB_METHOD_TESTSOCKET = "testSocketState";
		private const string LIB_METHOD_TESTSOCKET_WRITE = "testSocketWrite";
		internal const string LIB_METHOD_TSR = "testSocketRead";
		internal const string LIB_METHOD_TSW = "testSocketWrite";
		internal const string LIB_METHOD_USR = "unlockSegmentReading";
		private const string LIB_METHOD_WRITESEG = "writeSegment";
		private const string LIB_MUSTCLOSESOCKET = "musCloseSocket";
		private const string LIB_NB_AVAILABLE_BYTES = "NbAvailableBytes";
		internal const string LIB_NB_READ_CHAR = "NbReadChar";
		internal const string LIB_NBCHARS_NEGATIV = " (NbChar == -1)";
		private const string LIB_NO_SEG_AVAILABLE = " No segment available";
		private const string LIB_NO_STATE_MODIFIED = " Socket state not modified.";
		private const string LIB_NULL = "null";
		private const string LIB_OFFSET = "Offset";
		private const string LIB_OFFSET_TO_READ = "OffsetToRead";
		internal const string LIB_PROTOCOLNUM = "ProtocolNum";
		private const string LIB_READ = "**READ  ";
		private const string LIB_READING_KIND = "KindOfReadSeg";
		private const string LIB_SAMETHREAD = "SameThread";
		private const string LIB_SOCKET = "socket";
		private const string LIB_SOCKET_CLOSE_BEGIN = " socket_close_begin";
		private const string LIB_SOCKET_CLOSE_END = " socket_close_end";
		private const string LIB_SOCKET_UNDEF = "undefined socket";
		private const string LIB_START_WAIT = "StartWait";
		private const string LIB_STARTCONN_AFTER = " After_start";
		private const string LIB_STARTCONN_BEFORE = " Before_start";
		private const string LIB_STARTCONN_BEGIN = " Begin_method";
		internal const string LIB_TEST_LIVE = " Test the live of the connection thread.";
		private const string LIB_TRACEON = "traceOn";
		private const string LIB_WAIT_DURATION = "WaitDuration";
		private const string LIB_WHY = "why";
		private const string LIB_WRITE = "**WRITE ";
		internal const string MESS_CANT_COMPLETE = "Communication protocol error. Can't complete current segment.";
		internal const string MESS_NO_SEGMENT = "No current Segment available.";
		internal const string MESS_NOBYTES_INSOCKET = "No byte in the socket since [%s] millisecs";
		internal const string MESS_SEGMENT_DESCR = "Current Segment description: ";
		private const string THREAD_NAME_PREFIXE = "X3_";
		private const int TRUNCATED_SIZE = 8192;
		private const int TRUNCATED_WRITE_SIZE = 8192;
		internal const int VAL_TIMEOUT_SOCKET = 500;
		private BufferedInputStream pBufferedInputStream;
		private BufferedOutputStream pBufferedOutputStream;
		private IConnActivityTracer pConnActivityTracer;
		private IConnConfig pConnConfig;
		private CConnectionBuffer pConnectionBuffer;
		private string pConnectionUsage;
		private CConnSleeper pConnSleeperMini;
		private CConnSleeper pConnSleeperNoSeg;
		private CConnSleeper pConnSleeperOnErr;
		/// <summary>
		/// Starts true so run loops as soon as the thread starts; only setContinueToFalse clears
		/// it.
		/// </summary>
		private bool pContinue = true;
		/// <summary>
		/// Partial segment carried across cycles until complete; null when no segment is in
		/// progress.
		/// </summary>
		private CSegment pCurrentSegment;
		/// <summary>
		/// Time the current segment was first seen; 0 means no segment is being timed.
		/// </summary>
		private long pCyleTimeStart;
		private bool plockReadSeg;
		private ILogicalErrorListner pLogicalErrorListner;
		/// <summary>
		/// Set at construction and by initLogicalWait to the current time in milliseconds.
		/// </summary>
		private long pLogicalWait = java.lang.System.currentTimeMillis();
		private int pMaxCycleAcceptedLengthErr;
		/// <summary>
		/// True by default so close shuts the socket; setDontCloseSocket clears it.
		/// </summary>
		private bool pMustCloseSocket = true;
		/// <summary>
		/// Length errors counted by readSegment since the last roll-over into pNbLengthTotalError.
		/// </summary>
		private int pNbLengthError;
		private int pNbLengthTotalError;
		private int pNbToleratedLenghtErr;
		/// <summary>
		/// Number of the last dispatched segment; incremented before each dispatch.
		/// </summary>
		private long pNumLastSegment;
		private long pReadSegDurationMax;
		private long pReadSegmentCycleNum;
		private int pRemoteProtocolNum = 150068;
		private CConnSegReaderStack pSegmentReaderStack;
		protected internal java.net.Socket pSocket;
		/// <summary>
		/// Time of the last socket health check; compared against 5000 ms in testSocketState.
		/// </summary>
		private long pTimeLastTestSocket;
		/// <summary>
		/// Read dump for the current readSegment call; null whenever read tracing is off.
		/// </summary>
		private java.lang.StringBuilder pTraceBuff;
		protected internal ITracer pTracer;
		/// <summary>
		/// Per-connection trace switch; true by default, so tracing follows the tracer's levels
		/// until turned off.
		/// </summary>
		private bool pTraceThisConnection = true;
		/// <summary>
		/// Wait before first data since the last reset; 0 means not yet measured, which readSegment
		/// uses to choose between the two totals.
		/// </summary>
		private double pWaitBeforeDuration;
		private double pWaitBetweenDuration;
		private CTraceTimer pWaitTimer;
		/// <summary>
		/// Guards reads of the socket, the shared buffer and the timeout changes made by the probe.
		/// </summary>
		private readonly object pReadLock = new object();
	}
}
