/*
 * Builds the T_KUS request, which asks the server to signal a process and carries the option and
 * process id given at construction; it then reads a one-byte result. getWaitedLength advances
 * pNumReply to 0 to request one byte, and readReply treats that byte as the result code. A result
 * with the high bit clear is stored, traced with the pid and reported as OK on the sequence's comm
 * reply. A result with the high bit set only marks a logical error.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.sadfsq
{

	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CCommException = com.lornetro.x3.comm.util.CCommException;

	/// <summary>
	/// 
	/// <ul>
	/// <ul>
	///   <li>
	///     Ligne <strong>0</strong> : EXA->SAD </br>
	///     <ul>
	///       <li>
	///         <strong>Pres - Abs -> Off-line OR Server process.</strong>
	///       </li>
	///     </ul>
	///   </li>
	///   <li>
	///     Ligne <strong>1</strong> : SAD->EXA </br>
	///     <ul>
	///       <li>
	///         <strong>UTF-8 -> UTF-16 (->X3).</strong>
	///       </li>
	///     </ul>
	///   </li>
	/// </ul>
	/// </ul>
	/// 
	/// <ul>
	/// <ul>
	///   <li>
	///     <strong>Request</strong></br>
	///     1) Longueur a suivre  (2 bytes) </br>
	///     2) T_KUS              (1 byte)  </br>
	///     3) 1 byte : kill SigNum           </br>
	///     4) PID                (4 bytes) </br>
	///   </li>
	///   <li>
	///     <strong>Reply</strong></br>
	///     1) code reponse ( -1 nok, 0 ok)
	///   </li>
	/// </ul>
	/// </ul>
	/// 
	/// </summary>
	internal class CSadFsqRequestTKUS : CSadFsqRequest
	{

		internal const int HUP = 9;
		/// <summary>
		/// Process id, written as an int after the option byte.
		/// </summary>
		private readonly int pPid;
		/// <summary>
		/// Sent as a single byte right after the type code, in the position the request format
		/// names as the kill signal number.
		/// </summary>
		private readonly int pOption;
		internal override string toStringDescr()
		{
			// Adds the pid and option to the base description.
			java.lang.StringBuilder lStringBuilder = (new java.lang.StringBuilder(32)).append(base.toStringDescr());
			CStringFacilities.addInStringDescr(lStringBuilder, "PID", pPid);
			CStringFacilities.addInStringDescr(lStringBuilder, "Option", pOption);
			return lStringBuilder.ToString();
		}

		internal CSadFsqRequestTKUS(ITracer aTracer, CSequenceSadfsq aSeq, int aPid, int aOption) : base(aTracer, aSeq, T_KUS)
		{
			pPid = aPid;
			pOption = aOption;
		}

		internal override byte[] buildBuffer140B()
		{
			// The message is the type byte, the option byte and the int pid, so LGInt plus 2. The
			// 140B buffer adds 3 bytes: the leading zero and the two-byte length. With the
			// format's 4-byte pid that gives 6 and 9.
			int lMessLength = 2 + LGInt;
			int lLength = 3 + lMessLength;
			byte[] lBuffer = new byte[lLength];
			int lOffset = 0;

			lBuffer[lOffset] = (byte)0x00;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendShortInBuffer(lBuffer, lOffset, lMessLength);
			lBuffer[lOffset] = (byte)T_KUS;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendByteInBuffer(lBuffer, lOffset, pOption);
			lOffset = CBytesFacilities.appendIntInBuffer(lBuffer, lOffset, pPid);
			if (pTracer.traceLevelFilter(TRACE_BUILD_BUFFER))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("buildBuffer140B");
				lTraceBuffer.appendDescr("Req[0]:0", SAD_NULL);
				lTraceBuffer.appendDescr("Req[1]+1:Longueur a suivre", lMessLength);
				lTraceBuffer.appendDescr("Req[3]:T_KUS", T_KUS);
				lTraceBuffer.appendDescr("Req[4]:option du kill", pOption);
				lTraceBuffer.appendDescr("Req[5]+:PID", pPid);
				pTracer.trace(this, TRACE_BUILD_BUFFER, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			return lBuffer;
		}

		internal override byte[] buildBuffer130()
		{
			int lMessLength = 2 + LGInt;
			// Here the buffer adds 2 bytes to the message, the leading zero and the length field
			// written through intToOneByte.
			int lLength = 2 + lMessLength;
			byte[] lBuffer = new byte[lLength];
			int lOffset = 0;

			lBuffer[lOffset] = (byte)0x00;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendBytesInBuffer(lBuffer, lOffset, CBytesFacilities.intToOneByte(lMessLength));
			lBuffer[lOffset] = (byte)T_KUS;
			lOffset = lOffset + 1;
			lOffset = CBytesFacilities.appendBytesInBuffer(lBuffer, lOffset, CBytesFacilities.intToOneByte(pOption));
			lOffset = CBytesFacilities.appendIntInBuffer(lBuffer, lOffset, pPid);
			if (pTracer.traceLevelFilter(TRACE_BUILD_BUFFER))
			{
				CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();
				lTraceBuffer.appendMethodName("buildBuffer130");
				lTraceBuffer.appendDescr("Req[0]:0", SAD_NULL);
				lTraceBuffer.appendDescr("Req[1]:Longueur a suivre", lMessLength);
				lTraceBuffer.appendDescr("Req[2]:T_KUS", T_KUS);
				lTraceBuffer.appendDescr("Req[3]:option du kill", pOption);
				lTraceBuffer.appendDescr("Req+4:PID", pPid);
				pTracer.trace(this, TRACE_BUILD_BUFFER, lTraceBuffer);
				pTracer.pushTraceBuffer(lTraceBuffer);
			}
			return lBuffer;
		}

		internal override int getWaitedLength()
		{
			// readReply does not check this counter, so the counter must reach 0 here for the one
			// result byte to be requested.
			pNumReply++;
			if (pNumReply == 0)
			{
				return 1;
			}
			return base.getWaitedLength();
		}
		internal override int readReply(byte[] aBuffer)
		{
			// A set high bit means a negative code, such as the -1 failure. Only a logical error
			// is recorded, with no message or status.
			if ((aBuffer[0] & 128) != 0)
			{
				setLogicalError();
			}
			else
			{
				// Codes 0 to 127 are stored as the result; the trace below also logs the pid.
				setResult(aBuffer[0]);
				if (pTracer.traceLevelFilter(TRACE_READ_REP))
				{
					CTraceBuffer lTraceBuffer = pTracer.popTraceBuffer();

					lTraceBuffer.appendMethodName("readReplyA");
					lTraceBuffer.appendDescr("Result", getResult());
					lTraceBuffer.appendDescr("KilledProcess", pPid);
					pTracer.trace(this, TRACE_READ_REP, lTraceBuffer);
					pTracer.pushTraceBuffer(lTraceBuffer);
				}
				// Reports success on the comm reply, putting the pid and the result in the
				// technical message.
				pSeq.getCommReply().getMessages().addMessageTechnic(CStringFacilities.sprintf("T_KUS (%s) request OK. result (%s)", pPid.ToString(), getResult().ToString()));
				pSeq.getCommReply().setStatusOK();
				setComplete();
			}
			return getStatus();
		}

		[Obsolete]
		public override string ToString()
		{
			return toStringDescr();
		}
	}

}
