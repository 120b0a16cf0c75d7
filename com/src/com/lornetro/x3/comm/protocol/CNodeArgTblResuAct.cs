/*
 * Reads and writes a result table whose header is a single count byte with no length field, so its
 * total size is known only by walking each result with CStructResu.getStreamSize. load first
 * measures the whole table with the private getStreamSize, then runs the same per-result loop as
 * the base class over exactly those bytes. serialize and getSerializedLength mirror this layout,
 * reusing the inherited serializeContent and getSerializedContentLength.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CNodeArgTblResuAct : CNodeArgTblResu, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeArgTblResuAct(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		// Table of results that travels with the data of an ist, under its own definition.
		internal CNodeArgTblResuAct(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, int protocolVersion)
			: this(aTracer, aTraceThisArgOn, instaciateDefNodeArgTblResuAct(), protocolVersion)
		{
		}

		private const string ID_RESU_TBL_ACT = "TblResuAct";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jd()
		{
		}

		// Builds the definition used by the three-argument constructor, with the id TblResuAct.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		private static com.lornetro.x3.comm.protocol.defs.CDefNodeArg instaciateDefNodeArgTblResuAct()
		{
			return com.lornetro.x3.comm.protocol.defs.CDefNodeArg.instaciateDefNodeArg("TblResuAct", 161);
		}

		// Returns the count byte plus the sizes of aNbResu consecutive results that start right
		// after it, or -1 as soon as one result cannot be sized. For example, with a one-byte
		// count and results of 5, 7 and 4 bytes, it returns 17.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 162, 103, 99, 99, 133, 108, 133, 163, 101, 102, 135 })]
		private static int getStreamSize(byte[] aStream, int aOffset, int aAvailable, int aNbResu)
		{
			int size = com.lornetro.util.CBytesFacilities.LEN_OF_BYTE;
			int resuSize = 0;
			for (int i = 0; i < aNbResu; i++)
			{
				resuSize = CStructResu.getStreamSize(aStream, aOffset + size, aAvailable);
				if (resuSize < 0)
				{
					return -1;
				}
				size += resuSize;
				aAvailable -= resuSize;
			}
			return size;
		}

		// Reads the count from the first byte and measures the whole table from it, without
		// loading anything.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 98, 137 })]
		internal static int getStreamSize(byte[] aStream, int aOffset, int aAvailable)
		{
			int nbResu = com.lornetro.util.CBytesFacilities.oneByteToInt(aStream, aOffset);
			return getStreamSize(aStream, aOffset, aAvailable, nbResu);
		}

		// Count byte plus the non-null results, with no length field in front.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(135)]
		internal override int getSerializedLength()
		{
			return com.lornetro.util.CBytesFacilities.LEN_OF_BYTE + getSerializedContentLength();
		}

		// Returns aOffset unchanged when the count byte or the whole measured table is not
		// available, and otherwise the offset just after the table. Measuring first catches a
		// short stream before any slot is allocated, and the loop then sees only this table's own
		// bytes.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 105, 162, 140, 137, 139, 133, 243, 70, 136,
			136, 141, 135, 133, 166, 132, 196, 177, 140, 159,
			5, 156, 134, 136, 140, 231, 70, 137, 137, 172,
			166
		})]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			if (aAvailable >= CNodeArgByte.STREAM_LENGTH)
			{
				int nbResus = com.lornetro.util.CBytesFacilities.oneByteToInt(aStream, aOffset);
				if (nbResus < 0)
				{
					throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "invalid number of resus in CNodeArgTblResuAct");
				}
				// A negative size means some result could not be sized within the available bytes,
				// so the table cannot be loaded.
				int streamSize = getStreamSize(aStream, aOffset, aAvailable, nbResus);
				if (streamSize < 0)
				{
					throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "not enought data to load CNodeArgTblResuAct");
				}
				if (aAvailable >= streamSize)
				{
					setNbElement(nbResus);
					pValues = new CStructResu[nbResus];
					int headerLength = com.lornetro.util.CBytesFacilities.LEN_OF_BYTE;
					int offset = aOffset + headerLength;
					// The budget for results leaves out the count byte already consumed.
					int available = streamSize - headerLength;
					int resuSize = 0;
					int i;
					// As in the base load, slots past the point where the bytes run out stay null,
					// and setNbReceivedElements records how many were read.
					for (i = 0; i < nbResus && available > 0; i++)
					{
						resuSize = CStructResu.getStreamSize(aStream, offset, available);
						if (resuSize < 0 || resuSize > available)
						{
							throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "not enought data to load CNodeArgTblResuAct");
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
						traceLoad(null, aStream, aOffset, aAvailable, streamSize);
					}
					aOffset += streamSize;
				}
			}
			return aOffset;
		}

		// Writes the element count as one byte with the results straight after it, which is the
		// layout load and getStreamSize expect.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 86, 130, 168, 171, 139 })]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			int nbResus = getNbElement();
			aOffset = com.lornetro.util.CBytesFacilities.appendByteInBuffer(aStream, aOffset, nbResus);
			aOffset = serializeContent(aStream, aOffset);
			return aOffset;
		}

		[HideFromJava]
		static CNodeArgTblResuAct()
		{
			com.lornetro.x3.comm.protocol.CNodeArgTblResu.jc();
		}
	}
}
