/*
 * Reads and writes a result table laid out as a short length, a one-byte count and the results, so
 * it differs from the base layout only in the width of the count. It overrides the three-argument
 * load, which the inherited four-argument load and setArgValue both call, and keeps serialize and
 * getSerializedLength consistent with that header.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CNodeArgTblResuOld : CNodeArgTblResu, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeArgTblResuOld(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void je()
		{
		}

		// Length field, count byte and the non-null results. For example, with a two-byte length
		// field and 12 bytes of results, this is 15.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(47)]
		internal override int getSerializedLength()
		{
			return CNodeArgShort.STREAM_LENGTH + com.lornetro.util.CBytesFacilities.LEN_OF_BYTE + getSerializedContentLength();
		}

		// Same steps and return rules as the base load, except that the count is a single byte
		// after the length field, so the header is one short plus one byte.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 127, 130, 172, 239, 69, 168, 143, 136, 141,
			141, 133, 134, 132, 196, 177, 140, 159, 5, 156,
			134, 136, 140, 231, 70, 137, 137, 172, 166
		})]
		internal override int load(byte[] aStream, int aOffset, int aAvailable)
		{
			if (aAvailable >= CNodeArgShort.STREAM_LENGTH)
			{
				// With a two-byte field, a stored value of 13 gives 15 bytes in all: 3 of header
				// and 12 of results.
				int length = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset) + CNodeArgShort.STREAM_LENGTH;
				if (aAvailable >= length)
				{
					int headerLength = CNodeArgShort.STREAM_LENGTH + com.lornetro.util.CBytesFacilities.LEN_OF_BYTE;
					if (length < headerLength)
					{
						throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "not enought data to load CNodeArgTblResuOld");
					}
					int nbResus = com.lornetro.util.CBytesFacilities.oneByteToInt(aStream, aOffset + CNodeArgShort.STREAM_LENGTH);
					if (nbResus < 0)
					{
						throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "invalid number of resus in CNodeArgTblResuOld");
					}
					setNbElement(nbResus);
					pValues = new CStructResu[nbResus];
					int offset = aOffset + headerLength;
					int available = length - headerLength;
					int resuSize = 0;
					int i;
					// Slots past the point where the bytes run out stay null, and the number
					// actually read is recorded below.
					for (i = 0; i < nbResus && available > 0; i++)
					{
						resuSize = CStructResu.getStreamSize(aStream, offset, available);
						if (resuSize < 0 || resuSize > available)
						{
							throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "not enought data to load CNodeArgTblResuOld");
						}
						CStructResu.jx();
						pValues[i] = new CStructResu(pTracer, pTraceThisArgOn, aStream, offset, resuSize);
						pNbNullBytes += pValues[i].getNbNullBytes();
						offset += resuSize;
						available -= resuSize;
					}
					setLoaded();
					setNbReceivedElements(i);
					if (isTraceDebugOn())
					{
						traceLoad(null, aStream, aOffset, aAvailable, length);
					}
					aOffset += length;
				}
			}
			return aOffset;
		}

		// Mirrors load: the stored length plus the field's own width equals getSerializedLength.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 109, 66, 174, 139, 168, 171, 139 })]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			// The length counts the single count byte and the results that follow it.
			int contentLength = com.lornetro.util.CBytesFacilities.LEN_OF_BYTE + getSerializedContentLength();
			aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, contentLength);
			int nbResus = getNbElement();
			aOffset = com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, nbResus);
			aOffset = serializeContent(aStream, aOffset);
			return aOffset;
		}

		[HideFromJava]
		static CNodeArgTblResuOld()
		{
			com.lornetro.x3.comm.protocol.CNodeArgTblResu.jc();
		}
	}
}
