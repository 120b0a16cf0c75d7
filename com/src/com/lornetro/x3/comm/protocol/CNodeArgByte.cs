/*
 * Holds one byte-valued protocol argument, stored as an unsigned byte together with a hexadecimal
 * text form produced by CBytesFacilities.byte2Hexa. load reads the byte from a stream, and
 * setArgValue accepts a string or one of several numeric wrapper types. Both update the
 * hexadecimal text, which getStringValue returns unchanged. serialize writes the byte back at a
 * single position.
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

namespace com.lornetro.x3.comm.protocol
{
	
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public partial class CNodeArgByte : CNodeArg
	{
		internal CNodeArgByte(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		
		// One byte per value in the stream.
		public static int STREAM_LENGTH;
		
		private byte pValue;
		
		[LineNumberTable(23)]
		static CNodeArgByte()
		{
			STREAM_LENGTH = 1;
		}
		
		[LineNumberTable(45)]
		public virtual byte getByteValue()
		{
			// Returns the same bits as the stored byte.
			return (byte) pValue;
		}
		
		[LineNumberTable(55)]
		public virtual int getIntValue()
		{
			// Gives the value in the range 0 to 255; a stored 0xFF reads as 255.
			return 255 & pValue;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]{159, 121, 162, 137, 138, 147, 135, 137, 176, 138})]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			// With too few bytes available, nothing is read, the loaded flag is untouched, and
			// aOffset comes back unchanged.
			if (aAvailable >= STREAM_LENGTH)
			{
				pValue = (byte) aStream[aOffset];
				// Text form is set on load and refreshed by setArgValue.
				pStringValue = CBytesFacilities.byte2Hexa(pValue);
				setLoaded();
				if (isTraceDebugOn())
				{
					traceLoad(null, aStream, aOffset, aAvailable, STREAM_LENGTH);
				}
				aOffset += STREAM_LENGTH;
			}
			return aOffset;
		}
		
		[LineNumberTable(64)]
		internal override int getSerializedLength()
		{
			return STREAM_LENGTH;
		}
		
		[LineNumberTable(74)]
		public override string getStringValue()
		{
			// Returns whatever load or setArgValue last stored; it is null until one of them has
			// run.
			return pStringValue;
		}
		
		[LineNumberTable(new byte[]{159, 115, 162, 107})]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			// Writes one byte at aOffset and returns the position after it.
			aStream[aOffset] = (byte) this.pValue;
			return aOffset + STREAM_LENGTH;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[]{159, 111, 66, 105, 120, 105, 120, 105, 120, 105, 117, 105, 117, 105, 149, 255, 29, 71, 227, 60, 130, 115, 136})]
		internal override void setArgValue(object aValue)
		{
			try
			{
				if (aValue is string)
				{
					// Strings go through Java's Byte.parseByte, so only decimal text in -128 to
					// 127 is accepted. "-1" stores 0xFF, while "200" fails to parse, and the
					// exception is traced and rethrown.
					pValue = (byte)java.lang.Byte.parseByte((string)aValue);
				}
				else
				{
					if (aValue is java.lang.Byte)
					{
						// Numeric wrappers keep only their low eight bits; Integer 300 stores 44
						// (300 - 256).
						pValue = (byte)((java.lang.Byte)aValue).byteValue();
					}
					else
					{
						if (aValue is java.lang.Short)
						{
							pValue = (byte)((java.lang.Short)aValue).byteValue();
						}
						else
						{
							if (aValue is java.lang.Integer)
							{
								pValue = (byte)((java.lang.Integer)aValue).byteValue();
							}
							else
							{
								if (aValue is java.lang.Long)
								{
									pValue = (byte)((java.lang.Long)aValue).byteValue();
								}
								else
								{
									if (aValue is java.lang.Double)
									{
										// A Double is first truncated toward zero and then cut to
										// eight bits, so 300.7 also stores 44.
										pValue = (byte)((java.lang.Double)aValue).byteValue();
									}
									else
									{
										string mess;
										// Any other type raises ClassCastException, with a message
										// naming the given class and this class.
										mess = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
										throw new java.lang.ClassCastException(mess);
									}
								}
							}
						}
					}
				}
				// The text form is updated only after a successful conversion, so a failure leaves
				// both the value and its text as they were.
				pStringValue = CBytesFacilities.byte2Hexa(pValue);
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
		[LineNumberTable(151)]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			// protocolVersion is ignored; the value is always a single byte.
			return load(aStream, aOffset, aAvailable);
		}
	}
}
