/*
 * Holds a short-sized numeric argument as an int and converts it between the byte stream, Java
 * number objects and text. load reads STREAM_LENGTH bytes with CBytesFacilities when enough are
 * available, and serialize writes the value back through the same helper class. setArgValue
 * accepts a string or a Short, Integer, Long or Double. STREAM_LENGTH is filled from
 * CBytesFacilities.LEN_OF_SHORT when the class is first used, and getSerializedLength reports it.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using java.lang;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>Description d'un arg d'entre/sortie de type shor, int, long ou double</summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CNodeArgShort : CNodeArg, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeArgShort(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		// Public and writable; every read, write and length check in this class uses it as the
		// byte size of one value.
		public static int STREAM_LENGTH;

		private int pValue;

		[LineNumberTable(46)]
		public virtual int getIntValue()
		{
			return pValue;
		}

		// Returns aOffset advanced by STREAM_LENGTH after reading one value, or aOffset unchanged,
		// with nothing loaded, when fewer than STREAM_LENGTH bytes are available.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 123, 130, 137, 142, 146, 135, 137, 176, 170 })]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			if (aAvailable >= STREAM_LENGTH)
			{
				pValue = CBytesFacilities.bytesToShort(aStream, aOffset);
				// The text form is refreshed on load and setArgValue; setValue leaves it as it was.
				pStringValue = java.lang.String.valueOf(pValue);
				setLoaded();
				if (isTraceDebugOn())
				{
					traceLoad(null, aStream, aOffset, aAvailable, STREAM_LENGTH);
				}
				aOffset += STREAM_LENGTH;
			}
			return aOffset;
		}

		[LineNumberTable(55)]
		internal override int getSerializedLength()
		{
			return STREAM_LENGTH;
		}

		// Returns the cached text as last refreshed by load or setArgValue, without deriving it
		// from pValue.
		[LineNumberTable(65)]
		public override string getStringValue()
		{
			return pStringValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(103)]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			return CBytesFacilities.appendShortInBuffer(aStream, aOffset, pValue);
		}

		[LineNumberTable(new byte[] { 159, 115, 130, 104 })]
		public virtual void setValue(int aValue)
		{
			pValue = aValue;
		}

		// Integer, Long and Double go through shortValue, which keeps only the low 16 bits:
		// Integer 70000 becomes 4464 and Double 3.9 becomes 3. An unparsable string or an
		// unsupported type throws, and every exception is traced under LIB_METHOD_SETARGVALUE and
		// rethrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[] { 159, 112, 130, 105, 119, 105, 119, 105, 116, 105, 116, 105, 148, 255, 29, 72, 227, 60, 130, 115, 136 })]
		internal override void setArgValue(object aValue)
		{
			try
			{
				if (aValue is string)
				{
					pValue = java.lang.Integer.parseInt((string)aValue);
				}
				else if (aValue is java.lang.Short)
				{
					pValue = ((java.lang.Short)aValue).shortValue();
				}
				else if (aValue is java.lang.Integer)
				{
					pValue = ((java.lang.Integer)aValue).shortValue();
				}
				else if (aValue is java.lang.Long)
				{
					pValue = ((java.lang.Long)aValue).shortValue();
				}
				else if (aValue is java.lang.Double)
				{
					pValue = ((java.lang.Double)aValue).shortValue();
				}
				else
				{
					string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
					throw new java.lang.ClassCastException(message);
				}
				// Reached only after a successful conversion, so a failure leaves both pValue and
				// pStringValue as they were.
				pStringValue = java.lang.String.valueOf(pValue);
			}
			catch (global::System.Exception aE)
			{
				pTracer.trace(this, LIB_METHOD_SETARGVALUE, aE);
				throw;
			}
		}

		// Ignores protocolVersion and delegates to the three-argument load.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(148)]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			return load(aStream, aOffset, aAvailable);
		}

		[LineNumberTable(25)]
		static CNodeArgShort()
		{
			STREAM_LENGTH = CBytesFacilities.LEN_OF_SHORT;
		}
	}
}
