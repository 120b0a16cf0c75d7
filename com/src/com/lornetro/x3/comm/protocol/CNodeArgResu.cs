/*
 * Holds one function-call result as a CStructResu and plugs it into the CNodeArg load, set,
 * describe and serialize methods. The result comes either from a byte stream through load, which
 * asks CStructResu for the record size first, or from an object through setArgValue. The describe,
 * XML and text methods check hasResu first, so an argument that was never loaded or set adds no
 * description text, no XML content and a null XML value.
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
	/// <summary>Structure d'un résultat unique d'un appel de fonction</summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CNodeArgResu : CNodeArg, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeArgResu(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		// Null until load succeeds or setArgValue assigns it; hasResu is exactly this null check.
		private CStructResu pResu;

		[LineNumberTable(147)]
		internal virtual bool hasResu()
		{
			return ((object)pResu == null ? 0 : 1) != 0;
		}

		// Returns the offset just past the result record when the stream holds all of it,
		// otherwise aOffset unchanged, so the caller can tell nothing was consumed. For example
		// aOffset 10, record size 6 and aAvailable 20 give 16, while aAvailable 4 gives 10 and
		// leaves pResu as it was.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 103, 130, 170, 152, 109, 109, 110, 110, 112, 205, 169, 159, 1, 146, 135, 137, 172, 134 })]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			int streamLength = CStructResu.getStreamSize(aStream, aOffset, aAvailable);
			if (pTraceThisArgOn && pTracer.traceLevelFilter(10))
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName(METHOD_LOAD_LIB);
				traceBuffer.appendDescr("wArgSize", streamLength);
				traceBuffer.appendDescr("aAvailable", aAvailable);
				pTracer.trace(this, 9, traceBuffer);
				// The buffer taken from the tracer is pushed back once the trace call is done.
				pTracer.pushTraceBuffer(traceBuffer);
			}
			// A size of -1 or less from getStreamSize, or fewer available bytes than the record
			// needs, skips loading entirely.
			if (streamLength > -1 && aAvailable >= streamLength)
			{
				pResu =  new CStructResu(pTracer, pTraceThisArgOn, aStream, aOffset, streamLength);
				pNbNullBytes = pResu.getNbNullBytes();
				setLoaded();
				if (isTraceDebugOn())
				{
					traceLoad(null, aStream, aOffset, aAvailable, streamLength);
				}
				aOffset += streamLength;
			}
			return aOffset;
		}

		// Appends " id=[...]" with the definition id and the result's own description, or nothing
		// at all when there is no result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 162, 137, 127, 5, 110, 138 })]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			if (hasResu())
			{
				aSB.append(' ').append(pNodeDefinitionArg.getId()).append("=[");
				pResu.addDescrInSB(aSB);
				aSB.append(']');
			}
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 66, 137, 127, 5, 110, 138 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			if (hasResu())
			{
				aTB.append(' ').append(pNodeDefinitionArg.getId()).append("=[");
				pResu.addDescrInTB(aTB);
				aTB.append(']');
			}
			return aTB;
		}

		// Start and end tags are always written, so a missing result gives an empty element rather
		// than no element.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 162, 137, 105, 174, 137 })]
		internal override StringBuilder addXmlViewInSB(StringBuilder aSB)
		{
			addXmlTagStartInSB(aSB);
			if (hasResu())
			{
				pResu.addXmlViewInSB(aSB);
			}
			addXmlTagEndInSB(aSB);
			return aSB;
		}

		// Size estimate for the description: a fixed 32 plus the result's own estimate, for
		// example 32 + 50 = 82, or just 32 without a result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(90)]
		public override int getLengthOfDescr()
		{
			return 32 + (!hasResu() ? 0 : pResu.getLengthOfDescr());
		}

		[LineNumberTable(98)]
		public virtual CStructResu getResu()
		{
			return pResu;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(107)]
		internal override int getSerializedLength()
		{
			return pResu.getSerializedLength();
		}

		// Builds the text from the result once and keeps it in pStringValue; later calls return
		// the cached text, and it stays null while there is no result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 66, 113, 146 })]
		public override string getStringValue()
		{
			if ((object)pStringValue == null && hasResu())
			{
				pStringValue = pResu.getValue();
			}
			return pStringValue;
		}

		// Reads only the cached field, so it reports 0 while pStringValue is still null, for
		// instance before getStringValue has run.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(129)]
		public override int getStringValueLength()
		{
			return (object)pStringValue == null ? 0 : java.lang.String.instancehelper_length(pStringValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(139)]
		public override string getXmlValue()
		{
			return !hasResu() ? null : pResu.getXmlValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(199)]
		[Obsolete]
		[DeprecatedAttribute]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			return pResu.serialize(aStream, aOffset);
		}

		// Objects that CStructResu accepts are wrapped in a new CStructResu, an existing
		// CStructResu is stored as that same instance, and anything else raises ClassCastException
		// naming both classes. Any exception is traced under LIB_METHOD_SETARGVALUE and rethrown
		// unchanged.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[] { 159, 89, 66, 137, 159, 1, 137, 207, 255, 29, 71, 227, 60, 130, 115, 136 })]
		internal override void setArgValue(object aValue)
		{
			try
			{
				if (CStructResu.isAcceptedObject(aValue))
				{
					pResu =  new CStructResu(pTracer, pTraceThisArgOn, aValue);
				}
				else if (aValue is CStructResu)
				{
					pResu = (CStructResu)aValue;
				}
				else
				{
					string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
					throw new java.lang.ClassCastException(message);
				}
			}
			catch (global::System.Exception aE)
			{
				pTracer.trace(this, LIB_METHOD_SETARGVALUE, aE);
				throw;
			}
		}

		// The protocol version is ignored; loading works the same for every version.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(235)]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			return load(aStream, aOffset, aAvailable);
		}
	}
}
