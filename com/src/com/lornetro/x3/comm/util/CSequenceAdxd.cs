/*
 * Runs a launch-server exchange over a segment sender before running a caller's order. If the
 * client is not yet connected, the sequence first sends a launch request carrying the server id,
 * the user and the crypted password, and reads back a 4-byte process id. It then continues with
 * the requested order. runSequence registers this object as segment and exception listener for the
 * length of the base sequence: each reply arrives in listenSegment, which maps it through
 * doCurrentReply to the next order, and doCurrentOrder sends that order. A process id of -1
 * switches to reading an error length and then an error message, and that path always ends by
 * throwing.
 */
using System;

namespace com.lornetro.x3.comm.util
{

    public class CSequenceAdxd : CSequence, java.lang.Runnable, com.lornetro.x3.comm.protocol.IExceptionListner, com.lornetro.x3.comm.protocol.ISegmentListner, com.lornetro.x3.comm.protocol.IListner
	{
        /// <summary>
        /// Text labels for the launch orders; order2String returns the same text for orders 100 to
        /// 102.
        /// </summary>
        protected internal const string LIB_ADXD_GET_ERROR_LEN = "ADXD_GET_ERROR_LEN";
        protected internal const string LIB_ADXD_GET_ERROR_MESS = "ADXD_GET_ERROR_MESS";
        protected internal const string LIB_ADXD_LAUNCH_SERVER = "ADXD_LAUNCH_SERVER";
        protected internal const string LIB_ADXD_STOP_SERVER = "ADXD_STOP_SERVER";
        /// <summary>
        /// Order codes 100, 101 and 102 have cases in doCurrentOrder and doCurrentReply, while 109
        /// has no case there and falls through to the base class.
        /// </summary>
        protected internal const int ORDER_ADXD_GET_ERROR_LEN = 101;
        protected internal const int ORDER_ADXD_GET_ERROR_MESS = 102;
        protected internal const int ORDER_ADXD_LAUNCH_SERVER = 100;
        protected internal const int ORDER_ADXD_STOP_SERVER = 109;
        /// <summary>
        /// The secure, Kerberos and Syracuse variants add 100, 200 and 300 to a base id, e.g. 7
        /// gives 107, 207 and 307; serverIdToLabel maps ids to text.
        /// </summary>
        public const int SERVER_LORNETRO_ID = 7;
        public const int SERVER_LORNETRO_SECURE_ID = 107;
        public const int SERVER_LORNETRO_SECURE_ID_KERBEROS = 207;
        public const int SERVER_LORNETRO_SECURE_ID_SYRACUSE = 307;
        public const int SERVER_ADXWHAT_ID = 9;
        protected internal const int SERVER_ADXWHAT_SECURE_ID = 109;
        protected internal const int SERVER_ADXWHAT_SECURE_ID_KERBEROS = 209;
        protected internal const int SERVER_ADXWHAT_SECURE_ID_SYRACUSE = 309;
        protected internal const int SERVER_DUMMY_ID = 0;
        protected internal const int SERVER_SADFSQ_ID = 6;
        protected internal const int SERVER_SADFSQ_SECURE_ID = 106;
        protected internal const int SERVER_SADFSQ_SECURE_ID_KERBEROS = 206;
        protected internal const int SERVER_SADFSQ_SECURE_ID_SYRACUSE = 306;
        protected internal const int SERVER_X3IMP_ID = 5;
        protected internal const int SERVER_X3IMP_SECURE_ID = 105;
        protected internal const int SERVER_X3IMP_SECURE_ID_KERBEROS = 205;

        /// <summary>
        /// The error number and text are decoded by readReplyGetErrorMess and only used to build
        /// the exception it throws.
        /// </summary>
        private string pErrMess;
        private int pErrNum;
        /// <summary>
        /// Byte count read by readReplyGetErrorLen; it sizes the binary read in sendGetErrorMess
        /// and bounds the decoded text.
        /// </summary>
        private int pMessLen;
        /// <summary>
        /// Order that readReplyLaunchServer hands back once a process id other than -1 arrives.
        /// </summary>
        private int pOrderAfterLaunch;
        private string pPASSWD;
        /// <summary>
        /// Process id of the launched server, -1 while none is known; isServerLaunched, getPID and
        /// the error path all test this value.
        /// </summary>
        internal int pPID;
        protected internal com.lornetro.x3.comm.protocol.ISegmentSender pSender;
        /// <summary>
        /// Sent as the first byte of the launch request and shown in the CANT_LAUNCH message.
        /// </summary>
        protected internal int pServerId;
        private string pUSER;

        // Static-initialiser trigger called by the subclasses' static constructors.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ox()
        {
        }

        /// <summary>
        /// Starts with no launched server (pid -1) and keeps the sender whose listeners and read
        /// mode the sequence drives; the server id and credentials stay unset until the
        /// five-argument runSequence sets them.
        /// </summary>
        public CSequenceAdxd(com.lornetro.tracecli.ITracer aTracer, ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout)
            : base(aTracer, aCommClient, aTimeoutSequence, aTimeout)
        {
            pOrderAfterLaunch = 0;
            pPID = -1;
            this.pSender = aSegmentSender;
        }

        //
        // Summary:
        //     For any protocoles REQUEST/REPLY with end of transmission detection for REPLY
        //     (ADXD_LAUNCH_SERVER protocole).
        //
        //     Sequence launches the server if it is not connected yet, then does the
        //     aOrderAfterLaunch order. If an exception is raised a communication exception is thrown.
        //
        // Parameters:
        //   aOrderAfterLaunch:
        //     order to do after the launch.
        //
        //   aCommReply:
        //     send back the last order of this request
        protected internal override CCommReply runSequence(int aOrderAfterLaunch, CCommReply aCommReply)
        {
            // Stored first so that readReplyLaunchServer can return it after a successful launch.
            this.pOrderAfterLaunch = aOrderAfterLaunch;

            bool lIsServerConnected = getCommClient().isServerConnected();
            if (pTracer.isTraceDebugOn())
            {
                com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
                lTB.appendMethodName("runSequence");
                lTB.appendDescr("User", new string[] { pUSER });
                lTB.appendDescr("Password", new string[] { "****" });
                lTB.appendDescr("OrderAfterLaunch", new string[] { order2String(aOrderAfterLaunch) });
                lTB.appendDescr("IsAlreadyConnected", lIsServerConnected);
                pTracer.trace(this, 1, lTB);
                pTracer.pushTraceBuffer(lTB);
            }


            // Registration must come before base.runSequence so that replies and read errors reach
            // listenSegment and listenException; the finally removes both even when the sequence
            // throws, so later use of the same sender does not call back into this object.
            com.lornetro.x3.comm.protocol.ISegmentSender lISegmentSender = pSender;
            lISegmentSender.addExceptionListner(this);
            lISegmentSender.addSegmentListner(this);

            aCommReply.setStatusOK();

            // Example: with no connection the first order is 100, whose successful reply yields
            // aOrderAfterLaunch; with a connection the launch is skipped and aOrderAfterLaunch is
            // sent directly.
            int lFirstOrder = (lIsServerConnected == false ? ORDER_ADXD_LAUNCH_SERVER : aOrderAfterLaunch);

            try
            {
                aCommReply = base.runSequence(lFirstOrder, aCommReply);
                return aCommReply;
            }
            finally
            {
                lISegmentSender.removeExceptionListner(this);
                lISegmentSender.removeSegmentListner(this);
            }
        }



        //
        // Summary:
        //     true if the server process has been launched.
        public virtual  bool isServerLaunched()
        {
            // True for any pid other than -1.
            return (pPID == -1 ? false : true);
        }



        //
        // Summary:
        //     Launch a server and run a sequence with it.
        //
        // Parameters:
        //   aX3ServiceId:
        //     service id to launch.
        //
        //   aUSER:
        //     user of the server.
        //
        //   aPASSWD:
        //     password of the user.
        //
        //   aOrderAfterLaunch:
        //     Sequence operations after the launch.
        //
        //   aCommReply:
        //     send back the last order of this request
        public virtual  CCommReply runSequence(int aX3ServiceId, string aUSER, string aPASSWD, int aOrderAfterLaunch, CCommReply aCommReply)
        {
            // These fields feed sendLaunchServer; if the user or password is null when a launch is
            // sent, it fails with CANT_SEND.
            pServerId = aX3ServiceId;
            pUSER = aUSER;
            pPASSWD = aPASSWD;

            return runSequence(aOrderAfterLaunch, aCommReply);
        }



        //
        // Summary:
        //     get the process id of the launched server.
        //
        // Returns:
        //     process id, -1 if no server is launched.
        public virtual  int getPID()
        {
            return pPID;
        }



        //
        // Summary:
        //     get the name of this listener.
        //
        // Returns:
        //     name of the receiver
        public virtual  string whichListnerAmI()
        {
            // Uses the runtime class of the object, so a subclass reports its own name.
            return com.lornetro.util.CStringFacilities.getClasseName(ikvm.runtime.Util.getClassFromObject(this));
        }


	
	    // 
	    // Summary:
	    //     a call back of the exception thrwon by executeMessage.
	    // 
	    // Parameters:
	    //   e:
	    //     cause of the exception.
	    //
	    // Returns:
	    //     ignore or reexecute execute method.
        public virtual  bool listenException(Exception e)
        {
            if (pTracer.traceLevelFilter(9))
            {
                com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
                tb.appendMethodName("listenException");
                tb.appendDescr("Throwable", e);
                this.pTracer.trace(this, 9, tb);
                pTracer.pushTraceBuffer(tb);
            }
            // Any exception becomes a CCommException, with other kinds wrapped as SEQ_ERROR, and
            // storing it also ends the wait for a reply; true is returned in every case.
            CCommException ce = null;
            if (e is CCommException)
            {
                ce = (CCommException)e;
            }
            else
            {
                ce = new CCommException(CCommException.SEQ_ERROR, e, "CSequenceAdxd.listenException");
            }

            storeRunningException(ce);

            return true;
        }
        //
        // Summary:
        //     method call if a segment has been read.
        //
        // Parameters:
        //   aSegment:
        //     segment parsed.
        //
        // Returns:
        //     true if parsing is finished.



        public virtual  bool listenSegment(com.lornetro.x3.comm.protocol.CSegment aSegment)
        {
            if (pTracer.isTraceDebugOn())
            {
                com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
                tb.appendMethodName("listenSegment");
                tb.append("Segment");
                aSegment.addDescrFullInTB(tb, pTracer.getLevel());
                this.pTracer.trace(this, 9, tb);
                pTracer.pushTraceBuffer(tb);
            }
            try
            {
                // Reading is locked before the reply is decoded, and the send step for the next
                // order unlocks it. A segment that arrives while no reply is awaited is not
                // decoded, and true is still returned.
                pSender.lockSegmentReading();
                if (isWaitingReply() == true)
                {
                    setNextOrderToSend(doCurrentReply(aSegment));
                    breakWaitingReply();
                }
            }
            catch (Exception e)
            {
                // On a decoding failure the next order is forced to 9 and the exception stored,
                // with other kinds wrapped as CANT_READ; storeRunningException also releases the
                // wait. This is the route by which the exception thrown at the end of
                // readReplyGetErrorMess reaches the sequence.
                setNextOrderToSend(9);
                if (e is CCommException)
                {
                    storeRunningException((CCommException)e);
                }
                else
                {
                    storeRunningException(new CCommException(CCommException.CANT_READ, e, "listenSegment"));
                }

                this.pTracer.trace(this, "listenSegment", getRunningException());
            }

            return true;
        }



	    //
	    // Summary:
	    //     get the connection ready to be reusing. Put it in the right waiting just after
	    //     launching the server.
	    //
	    // Returns:
	    //     next order to send.
        internal virtual int readReplyLaunchServer(com.lornetro.x3.comm.protocol.CSegment aSegment)
        {
            int lServerFound = 0;
            try
            {
                // The reply bytes are converted by bytesToInt; any conversion error is rethrown as
                // CANT_READ.
                pPID = com.lornetro.util.CBytesFacilities.bytesToInt(aSegment.getStream());
            }
            catch (Exception lException)
            {
                throw new CCommException(CCommException.CANT_READ, lException, "readReplyLaunchServer");
            }

	        lServerFound = ((pPID != -1) ? 1 : 0);

            if (pTracer.traceLevelFilter(1))
            {
                com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
                lTB.appendMethodName("readReplyLaunchServer");
                lTB.appendDescr("Launch", (lServerFound == 1));
                lTB.appendDescr("PID", pPID);
                pTracer.trace(this, 1, lTB);
                pTracer.pushTraceBuffer(lTB);
            }


            //unable to launch server
            if (lServerFound == 0)
            {
                // A pid of -1 means the launch failed, so the next order asks for the error
                // length; the binary read mode stays in place for sendGetErrorLen to resize.
                return ORDER_ADXD_GET_ERROR_LEN;
            }

            // On success the reader goes back to node-segment mode before the caller's order runs.
            pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGNODE, 0);
            return pOrderAfterLaunch;

        }

		public static  string serverIdToLabel(int aServerId)
		{
			// Example: 207 maps to "SERVER_LORNETRO_SECURE_ID_KERBEROS"; an id with no case, such
			// as 8, gives "unknown serverid".
			switch (aServerId)
			{
				case 0:
					return "SERVER_DUMMY";
				case SERVER_X3IMP_ID:
					return "SERVER_X3IMP";
				case SERVER_SADFSQ_ID:
					return "SERVER_SADFSQ";
				case SERVER_LORNETRO_ID:
					return "SERVER_LORNETRO";
				case SERVER_ADXWHAT_ID:
					return "SERVER_ADXWHAT";
				case SERVER_X3IMP_SECURE_ID:
					return "SERVER_X3IMP_SECURE";
				case SERVER_SADFSQ_SECURE_ID:
					return "SERVER_SADFSQ_SECURE";
				case SERVER_LORNETRO_SECURE_ID:
					return "SERVER_LORNETRO_SECURE";
				case SERVER_ADXWHAT_SECURE_ID:
					return "SERVER_ADXWHAT_SECURE";
				case SERVER_X3IMP_SECURE_ID_KERBEROS:
					return "SERVER_X3IMP_SECURE_ID_KERBEROS";
				case SERVER_SADFSQ_SECURE_ID_KERBEROS:
					return "SERVER_SADFSQ_SECURE_ID_KERBEROS";
				case SERVER_LORNETRO_SECURE_ID_KERBEROS:
					return "SERVER_LORNETRO_SECURE_ID_KERBEROS";
				case SERVER_ADXWHAT_SECURE_ID_KERBEROS:
					return "SERVER_ADXWHAT_SECURE_ID_KERBEROS";
				case SERVER_SADFSQ_SECURE_ID_SYRACUSE:
					return "SERVER_SADFSQ_SECURE_ID_SYRACUSE";
				case SERVER_LORNETRO_SECURE_ID_SYRACUSE:
					return "SERVER_LORNETRO_SECURE_ID_SYRACUSE";
				case SERVER_ADXWHAT_SECURE_ID_SYRACUSE:
					return "SERVER_ADXWHAT_SECURE_ID_SYRACUSE";
				default:
					return "unknown serverid";
			}
		}

		//
		// Summary:
		//     read the length of the error message.
		//
		// Parameters:
		//   aSegment:
		//     a segment read by lister.
		//
		// Returns:
		//     next order to send.
		private int readReplyGetErrorLen(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			byte[] stream = aSegment.getStream();
			// Only the first byte is used and it is cast through sbyte, so it is read as signed:
			// 0x14 gives 20, while a byte above 0x7F gives a negative length.
			pMessLen = (sbyte)stream[0];
            if (pTracer.traceLevelFilter(1))
            {
			com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
			lTB.appendMethodName("readReplyGetErrorLen");
			lTB.appendDescr("wLenMess", pMessLen);
			pTracer.trace(this, 1, lTB);
			pTracer.pushTraceBuffer(lTB);
            }
			return ORDER_ADXD_GET_ERROR_MESS;
		}

		private int readReplyGetErrorMess(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			byte[] stream = aSegment.getStream();
			// The error number comes from bytesToInt on the stream, and the text starts at byte 4
			// with length pMessLen - 5. For example, pMessLen 20 decodes bytes 4 to 18 and leaves
			// out the last byte. The decoding uses the runtime's default encoding.
			pErrNum = com.lornetro.util.CBytesFacilities.bytesToInt(stream);
			pErrMess = System.Text.Encoding.Default.GetString(stream, 4, pMessLen - 5);
            if (pTracer.traceLevelFilter(1))
            {
			com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
			lTB.appendMethodName("readReplyGetErrorMess");
			lTB.appendDescr("ErrNum", pErrNum);
			lTB.appendDescr("ErrMess", new string[] { pErrMess });
			pTracer.trace(this, 1, lTB);
			pTracer.pushTraceBuffer(lTB);
            }
			// The read mode is reset before throwing, and the method never returns normally: it
			// throws CANT_LAUNCH when no pid was obtained and SEQ_ERROR otherwise.
			pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGNODE, 0);
			if (pPID == -1)
			{
				throw new CCommException(CCommException.CANT_LAUNCH, "server=[" + serverIdToString(pServerId) + "] pid=[" + pPID + "] mess=[" + pErrMess + "] err=[" + pErrNum + "]");
			}

            throw new CCommException(CCommException.SEQ_ERROR, "mess=[" + pErrMess + "] err=[" + pErrNum + "]");
		}

		//
		// Summary:
		//     do an order.
		//
		//
		// Parameters:
		//   aSegment:
		//     reply to the order.
		//
		//
		//
		// Returns:
		//     next order to send.
		protected internal virtual  int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			// Dispatches on the order this segment answers; orders 100 to 102 parse the segment
			// here, and any other order goes to the base handler, which does not receive the
			// segment.
			int order = getOrderToSend();
			switch (order)
			{
				case 100:
					return readReplyLaunchServer(aSegment);
				case 101:
					return readReplyGetErrorLen(aSegment);
				case 102:
					return readReplyGetErrorMess(aSegment);
				default:
					{
						return base.doCurrentReply();
					}
			}
		}

		protected internal virtual  void storeRunningException(CCommException aException)
		{
			// Besides recording the exception, resets the read mode and breaks the reply wait so
			// that the running sequence stops waiting.
			setRunningException(aException);
			pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGNODE, 0);
			breakWaitingReply();
		}

		private void sendLaunchServer()
		{
			byte[] lBuffer = null;
			try
			{
				byte[] user = System.Text.Encoding.Default.GetBytes(pUSER);
				// A non-empty password is sent in its crypted prefixed form, and an empty one as
				// zero bytes.
				byte[] passwd = (pPASSWD.Length <= 0) ? new byte[0] : System.Text.Encoding.Default.GetBytes(com.lornetro.util.encoder.CCrypton.X3CryptPrefixedString(pPASSWD));
				// The layout is server id, data length, user length and user, the same user length
				// and user again, then password length and password, with each length in one byte.
				// Example: user "AB" with an empty password gives lDataLen 1+2+1+2+1+0 = 7 and a
				// 9-byte buffer.
				int lDataLen = 1 + user.Length + 1 + user.Length + 1 + passwd.Length;
				int lBufferLen = 2 + lDataLen;
				lBuffer = new byte[lBufferLen];
				int lPos = 0;
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, com.lornetro.util.CBytesFacilities.intToOneByte(pServerId));
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, com.lornetro.util.CBytesFacilities.intToOneByte(lDataLen));
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, com.lornetro.util.CBytesFacilities.intToOneByte(user.Length));
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, user);
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, com.lornetro.util.CBytesFacilities.intToOneByte(user.Length));
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, user);
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, com.lornetro.util.CBytesFacilities.intToOneByte(passwd.Length));
				lPos = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(lBuffer, lPos, passwd);
			}
			catch (Exception ex)
			{
				// Null credentials or encoding errors are reported as CANT_SEND before anything is
				// written.
				throw new CCommException(CCommException.CANT_SEND, ex, "sendLaunchServer");
			}

			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
				lTB.appendMethodName("sendLaunchServer");
				lTB.appendDescr("Buffer", new string[] { com.lornetro.util.CStringFacilities.binCharInString2Hexa(lBuffer) });
				pTracer.trace(this, 1, lTB);
				pTracer.pushTraceBuffer(lTB);
			}

			// The reply is expected as a 4-byte binary segment, which readReplyLaunchServer turns
			// into the pid. The read mode is set before writing and reading is unlocked after, so
			// the reply is read in this shape.
			pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGBIN, 4);
			pSender.writeSegment(new com.lornetro.x3.comm.protocol.CSegmentBinary(pTracer, pSender.mustTraceThisConnection(), lBuffer));
			pSender.unlockSegmentReading();
		}

		private void sendGetErrorLen()
		{
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
				lTB.appendMethodName("sendGetErrorLen");
				pTracer.trace(this, 1, lTB);
				pTracer.pushTraceBuffer(lTB);
			}

			// Nothing is written: the error length is taken as the next single binary byte of the
			// stream.
			pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGBIN, 1);
			pSender.unlockSegmentReading();
		}

		private void sendGetErrorMess()
		{
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer lTB = pTracer.popTraceBuffer();
				lTB.appendMethodName("sendGetErrorMess");
				pTracer.trace(this, 1, lTB);
				pTracer.pushTraceBuffer(lTB);
			}
			// Reads exactly pMessLen bytes, the length obtained by the previous order.
			pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGBIN, pMessLen);
			pSender.unlockSegmentReading();
		}

        protected internal override void doCurrentOrder()
		{
			// Sending counterpart of doCurrentReply; each of the three local cases sets the read
			// mode and unlocks reading, which listenSegment locked.
			switch (getOrderToSend())
			{
				case ORDER_ADXD_LAUNCH_SERVER:
					sendLaunchServer();
					break;
				case ORDER_ADXD_GET_ERROR_LEN:
					sendGetErrorLen();
					break;
				case ORDER_ADXD_GET_ERROR_MESS:
					sendGetErrorMess();
					break;
				default:
					base.doCurrentOrder();
					break;
			}
		}

		protected internal override  string order2String(int aOrder)
		{
			switch (aOrder)
			{
				// The literals equal the ORDER_ADXD_* values and return the matching LIB_ADXD_*
				// text; other orders are named by the base class.
				case 100:
					return "ADXD_LAUNCH_SERVER";
				case 101:
					return "ADXD_GET_ERROR_LEN";
				case 102:
					return "ADXD_GET_ERROR_MESS";
				default:
					return base.order2String(aOrder);
			}
		}



	    //
	    // Summary:
	    //     describe a server id with its number and its label.
	    //
	    // Parameters:
	    //   aServerId:
	    //     server number to connect.
	    //
	    // Returns:
	    //     string
		internal static  string serverIdToString(int aServerId)
		{
			// Example: 7 gives "(7),SERVER_LORNETRO".
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			sb.append('(');
			sb.append(aServerId);
			sb.append(')');
			sb.append(',');
			sb.append(serverIdToLabel(aServerId));
			return sb.toString();
		}

		protected internal override  void releaseRefs()
		{
			// The sender reference is dropped before the base releases its own references, so the
			// sequence cannot send after this call.
			pSender = null;
			base.releaseRefs();
		}
	}
}
