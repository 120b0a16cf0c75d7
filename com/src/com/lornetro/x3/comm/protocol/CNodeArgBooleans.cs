/*
 * Holds eight boolean flags packed into a single byte, with index 0 as the most significant bit.
 * load reads the byte from a stream, and setArgValue builds it from a string of characters.
 * serialize writes it back as one byte. getStringValue renders the eight flags as text joined by
 * ';' and caches the result in pStringValue, and addXmlViewInSB writes each flag as its own
 * argelem element inside the arg tag.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;
using IKVM.Runtime;
using Array = System.Array;
using Object = System.Object;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.x3.comm.protocol
{
	
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public partial class CNodeArgBooleans : CNodeArg
	{
		internal CNodeArgBooleans(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		
		// Each value takes exactly one byte in the stream; set in the static constructor.
		public static int STREAM_LENGTH;
		
		// Packed flags: bit 7 is index 0 and bit 0 is index 7.
		private byte pValue;
		
		[LineNumberTable(23)]
		static CNodeArgBooleans()
		{
			STREAM_LENGTH = 1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(130)]
		public virtual string getStringValue(int aIdx)
		{
			return java.lang.String.valueOf(getBooleanValue(aIdx));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(139)]
		public virtual string getXmlValue(int aIdx)
		{
			return com.lornetro.util.xml.CXmlFacilities.stringToXmlValue(getStringValue(aIdx));
		}
		
		[LineNumberTable(96)]
		public virtual bool getBooleanValue(int aIdx)
		{
			// The mask 1 << (7 - aIdx) selects the bit. For pValue 0xA0 (10100000), indexes 0 and
			// 2 give true and index 1 gives false. Indexes 0 to 7 map onto the byte.
			return ((1 << 7 - aIdx) & pValue) != 0 ? true : false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 132, 98, 99, 101, 101, 138, 111, 135})]
		internal virtual StringBuilder addValueInSB(StringBuilder aSB)
		{
			int idx;
			idx = 0;
			// Writes all eight flags every time; 0xA0 gives
			// "true;false;true;false;false;false;false;false".
			while (idx < 8)
			{
				if (idx > 0)
				{
					aSB.append(';');
				}
				aSB.append(getStringValue(idx));
				idx++;
			}
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]{159, 103, 66, 137, 138, 135, 137, 176, 138})]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			// With too few bytes available, nothing is read, the loaded flag is left as it is, and
			// the offset comes back unchanged, so the caller can see that nothing was consumed.
			if (aAvailable >= STREAM_LENGTH)
			{
				pValue = (byte) aStream[aOffset];
				setLoaded();
				if (isTraceDebugOn())
				{
					traceLoad(null, aStream, aOffset, aAvailable, STREAM_LENGTH);
				}
				// Returns the offset just past the consumed byte.
				aOffset += STREAM_LENGTH;
			}
			return aOffset;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 128, 130, 137, 99, 101, 123, 111, 127, 3, 167, 137})]
		internal override StringBuilder addXmlViewInSB(StringBuilder aSB)
		{
			addXmlTagStartInSB(aSB);
			int idx;
			idx = 0;
			while (idx < 8)
			{
				// Each flag becomes <argelem>true</argelem> or <argelem>false</argelem>, eight in
				// all, between the arg tags.
				aSB.append('<').append("argelem").append('>');
				aSB.append(getXmlValue(idx));
				aSB.append('<').append('/').append("argelem").append('>');
				idx++;
			}
			addXmlTagEndInSB(aSB);
			return aSB;
		}
		
		[LineNumberTable(80)]
		internal override bool canHaveMultipleValues()
		{
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(88)]
		public virtual bool getBooleanValue()
		{
			// The single-value view is the top bit, index 0.
			return getBooleanValue(0);
		}
		
		[LineNumberTable(107)]
		internal override int getSerializedLength()
		{
			return STREAM_LENGTH;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 113, 98, 105, 105, 105, 141})]
		public override string getStringValue()
		{
			StringBuilder sb;
			// The text is built on the first call and kept; later calls return the cached string.
			if (this.pStringValue == null)
			{
				sb = new StringBuilder(64);
				addValueInSB(sb);
				pStringValue = sb.toString();
			}
			return pStringValue;
		}
		
		[LineNumberTable(148)]
		internal override bool isLoaded()
		{
			return pLoaded;
		}
		
		[LineNumberTable(new byte[]{159, 98, 130, 107})]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			aStream[aOffset] = (byte) this.pValue;
			return aOffset + STREAM_LENGTH;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[]{159, 94, 98, 136, 104, 132, 104, 101, 131, 99, 133, 140, 255, 11, 73, 227, 60, 131, 116, 137})]
		internal override void setArgValue(object aValue)
		{
			string bits;
			int count;
			int idx;
			try
			{
				// A value that is not a string fails this cast; the handler below traces the
				// exception and rethrows it.
				bits = (string)aValue;
				// Starts from zero so that positions not given are false; a null value leaves all
				// eight flags false.
				pValue = (byte)0;
				if (aValue != null)
				{
					count = java.lang.String.instancehelper_length(bits);
					// Characters after the eighth are ignored.
					if (count > 8)
					{
						count = 8;
					}
					idx = 0;
					while (idx < count)
					{
						// Any character other than '0' sets the flag. "101" adds 128 for index 0
						// and 32 for index 2, giving 160 (0xA0); "1x1" gives the same result.
						if (java.lang.String.instancehelper_charAt(bits, idx) != '0')
						{
							pValue = (byte) ((sbyte) pValue + (1 << 7 - idx));
						}
						idx++;
					}
				}
			}
			catch (Exception t)
			{
				// Failures are traced under the method name, then rethrown unchanged.
				pTracer.trace(this, "setArgValue", t);
				throw;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(222)]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			// protocolVersion plays no part; the value is one byte in every version.
			return load(aStream, aOffset, aAvailable);
		}
	}
}
