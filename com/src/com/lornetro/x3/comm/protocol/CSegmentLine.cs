/*
 * Decodes a text line ending in a line-feed byte. addStream searches the available bytes for byte
 * 10 and takes everything up to and including it as the segment stream. setLine then decodes that
 * stream as UTF-8 without its final byte. Until a line feed arrives, nothing is consumed and the
 * segment stays incomplete.
 */
using System;
using System.Text;

using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.protocol
{
	public class CSegmentLine : CSegment
	{
		/// <summary>
		/// Single-byte search pattern for the line feed, filled by the static constructor.
		/// </summary>
		private static byte[] CHAR_0A;

		private const string LABEL_LENGTH = "Length";

		private const string LABEL_LINE = "Line";

		private const string LABEL_NBBYTES = "NbBytes";

		internal const string LIB_LF_POS = "PosOfLF";

		internal const string LIB_LINE_LENGTH = "LineLength";
		
		private string pLine;

		public CSegmentLine(ITracer aTracer, bool aTraceThisSegmentOn)
			: base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGLINE)
		{
			pLine = null;
		}

		/// <summary>
		/// Gives the char count of the decoded line, which can differ from NbBytes for multi-byte
		/// UTF-8, or -1 when no line has been decoded.
		/// </summary>
		internal virtual int getLength()
		{
			return (hasLine() ? getLine().Length : -1);
		}

		public virtual string getLine()
		{
			return pLine;
		}
		
		public override byte[] getStream()
		{
			return pStream;
		}
		
		/// <summary>
		/// Decodes the segment stream, not the parameter. Only the last byte, the line feed, is
		/// dropped, so any other trailing byte such as a carriage return stays in the line. A
		/// one-byte stream yields "".
		/// </summary>
		private void setLine(byte[] aStream)
		{
			try
			{
				if (getStreamLength() > 1)
				{
					pLine = Encoding.UTF8.GetString(getStream(), 0, getStreamLength() - 1);
				}
				else
				{
					pLine = "";
				}
			}
			catch (Exception ex)
			{
				throw new CCommException(CCommException.CANT_READ, ex);
			}
		}

        internal virtual bool hasLine()
		{
			return (getLine() != null);
		}

		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "NbBytes", getStreamLength());
			CStringFacilities.addInStringDescr(aSB, "Length", getLength());
			CStringFacilities.addInStringDescr(aSB, "Line", getLine());
			return aSB;
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("NbBytes", getStreamLength());
			aTB.appendDescr("Length", getLength());
			aTB.appendDescr("Line", getLine());
			return aTB;
		}

		/// <summary>
		/// lineLength includes the line feed. For example, with aReadOffset 4 and the line feed at
		/// 9, six bytes are consumed and the line holds the first five.
		/// </summary>
		internal override int addStream(byte[] aStream, int aReadOffset, int aAvailableBytes)
		{
			int addedBytes = 0;
			int lfPos = CBytesFacilities.indexOf(aStream, aReadOffset, aAvailableBytes, CHAR_0A);
			// Without a line feed the method returns 0 and marks the segment incomplete.
			int isComplete = ((lfPos > -1) ? 1 : 0);
			
			if (isComplete != 0)
			{
				int lineLength = lfPos - aReadOffset + 1;

				if (pTraceThisSegmentOn && pTracer.traceLevelFilter(10))
				{
					CTraceBuffer tb = pTracer.popTraceBuffer();
					tb.appendMethodName("addStream");
					tb.appendDescr(LIB_READ_OFFSET, aReadOffset);
					tb.appendDescr(LIB_AVAILABLE, aAvailableBytes);
					tb.appendDescr("PosOfLF", lfPos);
					tb.appendDescr("LineLength", lineLength);
					pTracer.trace(this, 9, tb);
					pTracer.pushTraceBuffer(tb);
				}
				
				if (lineLength > 0)
				{
					initStream(lineLength);
					addedBytes = base.addStream(aStream, aReadOffset, lineLength);
					setLine(getStream());
				}
			}
			
			setReadyStateComplete(isComplete != 0);
			return addedBytes;
		}

		static CSegmentLine()
		{
			CHAR_0A = new byte[]
			{
				10
			};
		}
	}
}
