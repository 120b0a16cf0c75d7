/*
 * Runs a two-step query over a comm sequence. It sends one binary request carrying an optional
 * info string, reads a length from the reply, then reads a value segment of that length and stores
 * it as a string on the reply. runSequence records the info in pInfo, maps the security mode to a
 * server id and hands off to the base sequence with the ASK order. After that, doCurrentOrder and
 * doCurrentReply dispatch on getOrderToSend(): the ASK and GET_VAL orders are handled here and
 * every other order goes to the base class. SecurityModeSwitchMap supplies the enum-ordinal table
 * that convertConnectionMode switches on.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.x3.comm.client.adxwhat
{
	[Implements(new string[] { "java.lang.Runnable" })]
	internal class CSequenceAdxwhat : com.lornetro.x3.comm.util.CSequenceAdxd, Runnable
	{
		[HideFromJava]
		static CSequenceAdxwhat()
		{
			com.lornetro.x3.comm.util.CSequenceAdxd.ox();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureLoaded()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, (byte)128, 130, 240, 53, 232, 76
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSequenceAdxwhat(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout)
			: base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout)
		{
			this.pInfo = null;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 93, 162, 105, 169, 115, 109, 141,
			124, 124, 111, 173, 174
		})]
		public virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, string aInfo)
		{
			// Stored before the base sequence starts so that doCurrentOrder can send it when the
			// ASK order comes up; a null info yields a request made of a single zero length byte.
			this.pInfo = aInfo;
			int serverId = this.convertConnectionMode(connectionMode);
			if (this.pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("runSequence");
				ctraceBuffer.appendDescr("SecureConnection", new string[]
				{
					com.lornetro.x3.comm.util.CSequenceAdxd.serverIdToLabel(serverId)
				});
				ctraceBuffer.appendDescr("Info", new string[] { this.pInfo });
				this.pTracer.trace(this, 1, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// The reply is created with the ASK order and its label, and is passed along with
			// ORDER_ADXWHAT_ASK to the base sequence.
			com.lornetro.x3.comm.util.CCommReply aCommReply = new CAdxwhatReply(CSequenceAdxwhat.ORDER_ADXWHAT_ASK, CSequenceAdxwhat.LIB_ADXWHAT_ASK);
			return base.runSequence(serverId, aUSER, aPASSWD, CSequenceAdxwhat.ORDER_ADXWHAT_ASK, aCommReply);
		}

		// Builds the request as one length byte, followed, when there is info, by the info bytes
		// and a zero byte; the length byte counts the info plus that zero. For "PATH", infoLength
		// is 5 and the request is the 6 bytes 5, P, A, T, H, 0; for null it is the single byte 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 99, 132, 138, 101, 104,
			131, 143, 133, 111, 175, 146, 110, 110,
			120, 125, 112, 238, 69, 146, 159, 6
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		private void sendAdxWhatReq(string aInfoId)
		{
			int infoLength = 0;
			if (aInfoId != null)
			{
				infoLength = java.lang.String.instancehelper_length(aInfoId) + 1;
			}
			// The extra byte holds the length prefix itself.
			int requestLength = 1 + infoLength;
			byte[] request = new byte[requestLength];
			int offset = 0;
			offset = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(request, offset, com.lornetro.util.CBytesFacilities.intToOneByte(infoLength));
			if (infoLength > 0)
			{
				offset = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(request, offset, java.lang.String.instancehelper_getBytes(aInfoId));
				offset = com.lornetro.util.CBytesFacilities.appendBytesInBuffer(request, offset, com.lornetro.util.CBytesFacilities.intToOneByte(0));
			}
			// Traced at level 1 with a hex dump of the exact bytes about to be written.
			if (this.pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("sendAdxWhatReq");
				ctraceBuffer.appendDescr("InfoId", new string[] { aInfoId });
				ctraceBuffer.appendDescr("Buffer", new string[]
				{
					com.lornetro.util.CStringFacilities.binCharInString2Hexa(request)
				});
				this.pTracer.trace(this, 1, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			// The reader is set to expect a 4-byte binary segment before the write, so the reply
			// to this request arrives as the length that readReplyAdxWhat decodes.
			this.pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGBIN, 4);
			com.lornetro.x3.comm.protocol.CSegmentBinary cSegmentBinary = new com.lornetro.x3.comm.protocol.CSegmentBinary(this.pTracer, this.pSender.mustTraceThisConnection(), request);
			this.pSender.writeSegment(cSegmentBinary);
		}

		// Decodes the first reply as a data length. A positive length arms the reader for a binary
		// segment of exactly that size and returns ORDER_ADXWHAT_GET_VAL. Zero or a negative
		// length returns 9, the same value readReplyAdxVal returns after storing a value, so no
		// value is set on the reply here.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 109, 98, 136, 168, 143, 109, 109,
			110, 111, 205, 133, 114, 196
		})]
		protected virtual internal int readReplyAdxWhat(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			byte[] stream = aSegment.getStream();
			int lengthOfData = com.lornetro.util.CBytesFacilities.bytesToInt(stream);
			if (this.pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("readReplyAdxWhat");
				ctraceBuffer.appendDescr("lengthOfdata", lengthOfData);
				this.pTracer.trace(this, 1, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			if (lengthOfData > 0)
			{
				this.pSender.setKindOfReadSeg(com.lornetro.x3.comm.protocol.ISegmentSender.SEGBIN, lengthOfData);
				return CSequenceAdxwhat.ORDER_ADXWHAT_GET_VAL;
			}
			return 9;
		}

		// Builds the string from every byte but the last, so a 4-byte stream S, Q, L, 0 gives
		// "SQL". It then sets that value on pCommReply and marks it OK, the only place in this
		// class that sets the OK status.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 102, 130, 104, 173, 146, 109, 109,
			119, 124, 111, 205, 109, 140
		})]
		protected virtual internal int readReplyAdxVal(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			byte[] stream = aSegment.getStream();
			string value = java.lang.String.newhelper(stream, 0, stream.Length - 1);
			if (this.pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("readReplyAdxVal");
				ctraceBuffer.appendDescr("stringValue", new string[] { value });
				ctraceBuffer.appendDescr("binValue", new string[]
				{
					com.lornetro.util.CStringFacilities.binCharInString2Hexa(stream)
				});
				this.pTracer.trace(this, 1, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
			this.pCommReply.setValue(value);
			this.pCommReply.setStatusOK();
			return 9;
		}

		// Maps the security mode through modeOrdinals: table value 1 gives 109, 2 gives 209, 3
		// gives an inherited server-id constant, and anything else gives 9, including any mode
		// left at 0 in the table.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 87, 66, 100, 159, 7, 100, 131,
			103, 131, 103, 163, 164
		})]
		private int convertConnectionMode(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode)
		{
			int result = 9;
			switch (CSequenceAdxwhat.SecurityModeSwitchMap.modeOrdinals[connectionMode.ordinal()])
			{
			case 1:
				result = 109;
				break;
			case 2:
				result = 209;
				break;
			case 3:
				result = CSequenceAdxwhat.SERVER_ADXWHAT_SECURE_ID_SYRACUSE;
				break;
			default:
				result = 9;
				break;
			}
			return result;
		}

		// Only ASK writes a request. GET_VAL writes nothing, since readReplyAdxWhat has already
		// armed the reader for the value segment. Segment reading is unlocked after every branch,
		// the base-class branch included.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 218, 109, 131, 131, 167,
			110
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		protected internal override void doCurrentOrder()
		{
			int orderToSend = this.getOrderToSend();
			if (orderToSend == CSequenceAdxwhat.ORDER_ADXWHAT_ASK)
			{
				this.sendAdxWhatReq(this.pInfo);
			}
			else if (orderToSend != CSequenceAdxwhat.ORDER_ADXWHAT_GET_VAL)
			{
				base.doCurrentOrder();
			}
			this.pSender.unlockSegmentReading();
		}

		// Routes the segment to the reader that matches the current order and returns whatever
		// that reader returns.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 122, 66, 218, 139, 139
		})]
		protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			int orderToSend = this.getOrderToSend();
			if (orderToSend == CSequenceAdxwhat.ORDER_ADXWHAT_ASK)
			{
				return this.readReplyAdxWhat(aSegment);
			}
			if (orderToSend == CSequenceAdxwhat.ORDER_ADXWHAT_GET_VAL)
			{
				return this.readReplyAdxVal(aSegment);
			}
			return base.doCurrentReply(aSegment);
		}

		// Supplies trace labels for the two orders defined here and defers to the base class for
		// the rest.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 96, 98, 181, 135, 135
		})]
		protected internal override string order2String(int aOrder)
		{
			if (aOrder == CSequenceAdxwhat.ORDER_ADXWHAT_ASK)
			{
				return CSequenceAdxwhat.LIB_ADXWHAT_ASK;
			}
			if (aOrder == CSequenceAdxwhat.ORDER_ADXWHAT_GET_VAL)
			{
				return CSequenceAdxwhat.LIB_ADXWHAT_GET_VAL;
			}
			return base.order2String(aOrder);
		}

		public const string VAR_DBTYP = "DBTYP";

		public const string VAR_ADXDIR = "ADXDIR";

		public const string VAR_PATH = "PATH";

		public const string VAR_TMPDIR = "TMPDIR";

		public const string VAR_ADXTERM = "ADXTERM";

		public const string VAR_ADXORAOPT = "ADXORAOPT";

		public const string VAR_ORACLE_HOME = "ORACLE_HOME";

		public const string VAR_ORACLE_SID = "ORACLE_SID";

		public const string VAR_NLS_SORT = "NLS_SORT";

		public const string VAR_NLS_LANG = "NLS_LANG";

		// Order codes for the two steps, each paired with the label that order2String returns.
		internal const int ORDER_ADXWHAT_ASK = 110;

		internal const string LIB_ADXWHAT_ASK = "ADXWHAT_ASK";

		internal const int ORDER_ADXWHAT_GET_VAL = 111;

		internal const string LIB_ADXWHAT_GET_VAL = "ADXWHAT_GET_VAL";

		// Info sent with the ASK request; it is null from construction until runSequence sets it.
		private string pInfo;

		// Table from SECURITY_MODE ordinal to a small case number, so that convertConnectionMode
		// can switch on plain ints.
		[SpecialName]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class SecurityModeSwitchMap : object
		{
			[LineNumberTable(221)]
			static SecurityModeSwitchMap()
			{
				// Sized to the number of enum values, so every slot starts at 0 and any mode not
				// assigned below falls to the default case.
				SecurityModeSwitchMap.modeOrdinals = new int[com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.values().Length];
				// Each assignment is guarded on its own: a NoSuchFieldError leaves only that mode
				// at 0 while the remaining mappings are still filled, and any other exception is
				// rethrown.
				try
				{
					SecurityModeSwitchMap.modeOrdinals[com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.oo.ordinal()] = 1;
				}
				catch (System.Exception e)
				{
					NoSuchFieldError ex = ByteCodeHelper.MapException<NoSuchFieldError>(e, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
				}
				try
				{
					SecurityModeSwitchMap.modeOrdinals[com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.op.ordinal()] = 2;
				}
				catch (System.Exception ex)
				{
					NoSuchFieldError e = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
				}
				try
				{
					SecurityModeSwitchMap.modeOrdinals[com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.oq.ordinal()] = 3;
				}
				catch (System.Exception ex)
				{
					NoSuchFieldError e = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
				}
				try
				{
					// Mode om gets 4, which convertConnectionMode has no case for, so it ends in
					// the default result 9.
					SecurityModeSwitchMap.modeOrdinals[com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE.om.ordinal()] = 4;
				}
				catch (System.Exception ex)
				{
					NoSuchFieldError e = ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void ensureLoaded()
			{
			}

			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			internal static int[] modeOrdinals;
		}
	}
}
