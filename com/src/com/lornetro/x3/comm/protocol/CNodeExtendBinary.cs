/*
 * Binary extendable node whose value is a byte array read from a stream as a four-byte length
 * followed by that many bytes. load parses the length, reports the whole extend size to a
 * CSegmentNodeExtended parent, and copies the bytes only when the full extend fits in the bytes
 * available, otherwise returning the offset unchanged and leaving the node unloaded. serialize
 * writes back only the raw bytes without the length, and setExtendValue accepts only byte arrays.
 * Descriptions and traces append the value as hexadecimal to what CNodeExtend produces.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// Classe pour les noeuds extendables binaires.
	/// La taille de l'extendable est spécifiée dans les 4 bytes qui les précèdent.
	/// </summary>
	[Implements(new string[] 
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CNodeExtendBinary : CNodeExtend, IDescriber, ITraceDescriber
	{
		internal CNodeExtendBinary(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			105,
			163
		})]
		internal override string getValue()
		{
			// Hex text of the stored bytes, or null when no value is set.
			if (!hasValue())
				return null;
			else
				return CBytesFacilities.byteBufferBin2Hexa((byte[])pValue);
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			98,
			105,
			163
		})]
		internal override int getLength()
		{
			// -1 signals no value, while an empty array gives 0.
			if (!hasValue())
				return -1;
			else
				return ((byte[])pValue).Length;
		}

		[LineNumberTable(123)]
		internal virtual byte[] getValueBin()
		{
			// Returns the stored array itself, not a copy, or null when no value is set.
			return (byte[])pValue;
		}

		[LineNumberTable(88)]
		public override int getLengthOfDescr()
		{
			return 32 + getLength() * 3;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			105,
			104,
			38,
			134
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// The hex value is appended after the len and typ entries from the base class.
			CStringFacilities.addInStringDescr(aSB, "val", getValue());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			162,
			105,
			124
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			string[] s = {
				getValue()
			};
			aTB.appendDescr("val", s);
			return aTB;
		}

		[LineNumberTable(100)]
		internal override int getSerializedLength()
		{
			// Equals the value length alone, matching serialize, which writes no length prefix.
			return getLength();
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			162,
			136,
			137,
			101,
			110,
			109,
			230,
			70,
			101,
			105,
			172,
			141,
			101,
			210,
			135,
			230,
			69
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			// With fewer than four bytes available nothing is read and aOffset comes back
			// unchanged.
			if (aAvailable >= 4)
			{
				int valueLength = CBytesFacilities.bytesToInt(aStream, aOffset);
				// Negative lengths, and lengths whose size with the prefix would overflow int, are
				// rejected by returning aOffset unchanged; int.MaxValue - 3, for example, is
				// refused.
				if (valueLength < 0 || valueLength > int.MaxValue - 4)
					return aOffset;
				int extendSize = valueLength + 4;
				// The parent learns the full size even when the extend does not yet fit in the
				// available bytes.
				if (getParentSegmentArgs() is CSegmentNodeExtended)
				{
					((CSegmentNodeExtended)getParentSegmentArgs()).setSizeExtends(extendSize);
				}
				// Example: a length of 6 gives extendSize 10; with aAvailable 8 the node stays
				// unloaded and aOffset is returned, and with 10 or more six bytes are copied from
				// aOffset + 4 and the result is aOffset + 10.
				if (aAvailable >= extendSize)
				{
					if (isTraceCallsOn())
						traceLoad(null, aStream, aOffset, aAvailable, extendSize);
					pValue = new byte[valueLength];
					// A zero length stores an empty array, which still counts as a value.
					if (valueLength > 0)
						java.lang.System.arraycopy(aStream, aOffset + 4, pValue, 0, valueLength);
					setLoaded();
					aOffset += extendSize;
				}
			}
			return aOffset;
		}

		[LineNumberTable(new byte[]
		{
			159,
			98,
			162,
			136,
			132,
			139
		})]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			// Only the value bytes are written; aStream must have room for getSerializedLength
			// bytes from aOffset.
			byte[] value = getValueBin();
			int length = value.Length;
			java.lang.System.arraycopy(value, 0, aStream, aOffset, length);
			return aOffset + length;
		}

		[LineNumberTable(new byte[]
		{
			159,
			93,
			162,
			105,
			103,
			108,
			11,
			241,
			69,
			218,
			3,
			98,
			147
		})]
		internal override void setExtendValue(object aValue, int protocolVersion)
		{
			try
			{
				// A value that is not a byte array raises a ClassCastException that the catch
				// below only traces, so pValue keeps its previous contents and the caller sees no
				// exception.
				if (!(aValue is byte[]))
				{
					string message = com.lornetro.util.CStringFacilities.sprintf("[%s] is not a valid class to set a [%s] argument.", java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
					throw new java.lang.ClassCastException(message);
				}
				pValue = aValue;
			}
			catch (System.Exception e)
			{
				// The caught exception is mapped to its Java form before it is traced under the
				// method label.
				System.Exception exception = IKVM.Runtime.ByteCodeHelper.MapException<System.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				pTracer.trace(this, "setExtendValue", exception);
			}
		}

		[LineNumberTable(220)]
		public override string toStringDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
	}
}
