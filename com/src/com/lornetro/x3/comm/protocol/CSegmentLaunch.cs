/*
 * Decodes a launch segment made of a signed server-number byte and a signed byte giving how many
 * bytes follow. Those bytes hold three UTF-8 strings, each preceded by a one-byte length: local
 * user id, remote user id and local password. addStream waits until the whole segment is available
 * and passes those bytes to the base segment. It then parses the fields through setServerKind and
 * the two private readers. The trace and string descriptions show every parsed field, but give the
 * password only as "****" or null.
 */
using System;
using System.Text;

using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentLaunch : CSegment
	{
		private const string LABEL_LAUNCH_SECURED = "LaunchSecured";

		private const string LABEL_SERVER_KIND = "ServerKind";

		private const string LABEL_USER_LOCAL_ID = "UserLocalId";

		private const string LABEL_USER_LOCAL_PASS = "UserLocalPass";

		private const string LABEL_USER_REMOTE_ID = "UserRemoteId";

		internal const string LIB_USEDBYTES = "NbUsedBytes";

		/// <summary>
		/// Becomes true when the server-number byte is above 100; see setServerKind.
		/// </summary>
		private bool pLaunchSecured;

		private EServerKind pServerKind;

		private string pUserLocalId;

		private string pUserLocalPass;

		private string pUserRemoteId;

		public CSegmentLaunch(ITracer aTracer, bool aTraceThisSegmentOn)
			: base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGLAUNCH)
		{
			pLaunchSecured = false;
			pServerKind = null;
			pUserLocalId = null;
			pUserLocalPass = null;
			pUserRemoteId = null;
		}

        public virtual EServerKind getServerKind()
		{
			return pServerKind;
		}

       public virtual string getUserLocalId()
		{
			return pUserLocalId;
		}

       public virtual string getUserLocalPass()
		{
			return pUserLocalPass;
		}

       public virtual string getUserRemoteId()
		{
			return pUserRemoteId;
		}

		
		/// <summary>
		/// A number above 100 marks a secured launch, and the kind is that number minus 100. For
		/// example, 102 gives secured kind 2, while 2 gives unsecured kind 2. The caller passes a
		/// signed byte, so values arriving here lie between -128 and 127.
		/// </summary>
		private void setServerKind(int aServerNum)
		{
			int server = ((aServerNum > 100) ? 1 : 0);
			
			if (server != 0)
            {
				aServerNum += -100;
			}
			
			setLaunchSecured((server != 0));
			pServerKind = EServerKind.getServerKind(aServerNum);
		}
		
		/// <summary>
		/// Any decoding exception is wrapped in a CCommException with CANT_READ.
		/// </summary>
		private string readStringOfSegLaunch(byte[] aStream, int aOffset, int aStrLen)
		{
			try
			{
				return Encoding.UTF8.GetString(aStream, aOffset, aStrLen);
			}
			catch (Exception ex)
			{
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}

		/// <summary>
		/// Reads the one-byte length in front of a string and checks that the string ends before
		/// aSegEnd. With aIdx 5 and aSegEnd 10, the length may be 0 to 4, covering bytes 6 to 9. A
		/// negative byte, a larger value or an index already at the end throws CANT_READ.
		/// </summary>
		private int readLengthOfSegLaunch(byte[] aStream, int aIdx, int aSegEnd)
		{
			if (aIdx >= aSegEnd)
			{
				throw new CCommException(CCommException.CANT_READ, new ArgumentOutOfRangeException("aIdx"));
			}

			int strLen = (sbyte)aStream[aIdx];

			if (strLen < 0 || strLen > aSegEnd - aIdx - 1)
			{
				throw new CCommException(CCommException.CANT_READ, new ArgumentOutOfRangeException("strLen"));
			}

			return strLen;
		}

		private void setUserLocalId(string aUserLocalId)
		{
			pUserLocalId = aUserLocalId;
		}

		private void setUserRemoteId(string aUserRemoteId)
		{
			pUserRemoteId = aUserRemoteId;
		}

		private void setUserLocalPass(string aUserLocalPass)
		{
			pUserLocalPass = aUserLocalPass;
		}

		private void setLaunchSecured(bool aServerSecure)
		{
			pLaunchSecured = aServerSecure;
		}
		
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("ServerKind", getServerKind().ToString());
			aTB.appendDescr("LaunchSecured", getLaunchSecured());
			aTB.appendDescr("UserLocalId", getUserLocalId());
			// Only whether a password is set reaches the trace, never its text.
			aTB.appendDescr("UserLocalPass", (getUserLocalPass() == null) ? null : "****");
			aTB.appendDescr("UserRemoteId", getUserRemoteId());
			return aTB;
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "ServerKind", getServerKind().ToString());
			CStringFacilities.addInStringDescr(aSB, "LaunchSecured", getLaunchSecured());
			CStringFacilities.addInStringDescr(aSB, "UserLocalId", getUserLocalId());
			CStringFacilities.addInStringDescr(aSB, "UserLocalPass", (getUserLocalPass() == null) ? null : "****");
			CStringFacilities.addInStringDescr(aSB, "UserRemoteId", getUserRemoteId());
			return aSB;
		}
		
		/// <summary>
		/// Returns the bytes consumed. When the segment is not yet complete, it returns 0, parses
		/// nothing and leaves the ready state incomplete.
		/// </summary>
		internal override int addStream(byte[] aStream, int aReadOffset, int aAvailableBytes)
		{
			int addedBytes = 0;
			int isComplete = 0;
			
			if (aAvailableBytes >= 2)
			{
				// The second byte counts the bytes after the two-byte header. It is read as
				// signed, so a body holds at most 127 bytes, and a negative count is rejected.
				int nbBytesSeg = (sbyte)aStream[aReadOffset + 1];

				if (nbBytesSeg < 0)
				{
					throw new CCommException(CCommException.CANT_READ, new ArgumentOutOfRangeException("nbBytesSeg"));
				}
				
				// Example: a body count of 9 needs 11 available bytes; with only 10 the method
				// returns 0.
				if (aAvailableBytes >= nbBytesSeg + 2)
				{
					isComplete = 1;
					int usedBytes = 2 + nbBytesSeg;
					initStream(usedBytes);
					addedBytes = base.addStream(aStream, aReadOffset, usedBytes);

					if (pTraceThisSegmentOn && pTracer.traceLevelFilter(10))
					{
						CTraceBuffer tb = pTracer.popTraceBuffer();
						tb.appendMethodName("addStream");
						tb.appendDescr("NbUsedBytes", addedBytes);
						tb.appendDescr(LABEL_COMPLETE, isComplete != 0);
						pTracer.trace(this, 9, tb);
						pTracer.pushTraceBuffer(tb);
					}
					
					// Fields are parsed from the caller's buffer, and segEnd bounds every length
					// check to this segment.
					int idxRead = aReadOffset;
					int segEnd = aReadOffset + usedBytes;
					setServerKind((sbyte)aStream[idxRead]);
					idxRead++;
					// The first increment skips the server byte and the second skips the
					// body-count byte.
					idxRead++;
					// Strings follow in a fixed order: local id, remote id, then password, each
					// read after its own length byte.
					int strLen = readLengthOfSegLaunch(aStream, idxRead, segEnd);
					idxRead++;
					setUserLocalId(readStringOfSegLaunch(aStream, idxRead, strLen));
					idxRead += strLen;
					strLen = readLengthOfSegLaunch(aStream, idxRead, segEnd);
					idxRead++;
					setUserRemoteId(readStringOfSegLaunch(aStream, idxRead, strLen));
					idxRead += strLen;
					strLen = readLengthOfSegLaunch(aStream, idxRead, segEnd);
					idxRead++;
					setUserLocalPass(readStringOfSegLaunch(aStream, idxRead, strLen));
					idxRead += strLen;
				}
			}
			
			setReadyStateComplete(isComplete != 0);
			return addedBytes;
		}

        internal virtual bool getLaunchSecured()
		{
			return pLaunchSecured;
		}

        public override byte[] getStream()
		{
			return pStream;
		}
	}
}
