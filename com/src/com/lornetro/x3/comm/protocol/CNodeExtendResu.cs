/*
 * Carries a result structure (CStructResu) as a binary node extension, framed as a four-byte
 * content length followed by the structure's own bytes. load parses that frame from a received
 * buffer and reports the frame size to the parent segment. serialize writes the same layout back,
 * and the length methods derive the frame size from the held value.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 109


namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CNodeExtendResu : CNodeExtendBinary, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeExtendResu(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

		
		[LineNumberTable(91)]
		public virtual CStructResu getValueResu()
		{
			return (CStructResu)this.pValue;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(69)]
		internal override int getSerializedLength()
		{
			// Four bytes of length prefix plus the content; with no value this is 4, matching the
			// zero-length frame that serialize writes.
			return 4 + this.getContentLength();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			98,
			105,
			163
		})]
		internal virtual int getContentLength()
		{
			if (!this.hasValue())
			{
				return 0;
			}
			// The content length is the structure's own serialized length, or 0 when nothing is
			// held.
			return ((CStructResu)this.pValue).getSerializedLength();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(59)]
		internal override int getLength()
		{
			return this.getSerializedLength();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			66,
			105,
			163
		})]
		internal override string getValue()
		{
			if (!this.hasValue())
			{
				return null;
			}
			return ((CStructResu)this.pValue).getValue();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			130,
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
			101,
			223,
			7,
			216,
			135,
			166
		})]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			if (aAvailable >= 4)
			{
				int contentLength = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset);
				int totalLength = contentLength + 4;
				// The parent extended segment is told the full frame size before availability is
				// checked, so it learns the size even when the frame is incomplete. For example, a
				// content length of 12 reports 16 here even if only 10 bytes are available.
				if (this.getParentSegmentArgs() is CSegmentNodeExtended)
				{
					((CSegmentNodeExtended)this.getParentSegmentArgs()).setSizeExtends(totalLength);
				}
				if (aAvailable >= totalLength)
				{
					if (this.isTraceCallsOn())
					{
						this.traceLoad(null, aStream, aOffset, aAvailable, totalLength);
					}
					// A zero content length yields the result from getResuNull instead of parsing
					// anything.
					if (contentLength > 0)
					{
						CStructResu.jx();
						// Parsing starts after the four-byte prefix, and the structure is handed
						// every remaining available byte, not only contentLength of them.
						this.pValue = new CStructResu(this.pTracer, this.pTraceThisExtendOn, aStream, aOffset + 4, aAvailable - 4);
					}
					else
					{
						this.pValue = CStructResu.getResuNull(this.pTracer, this.pTraceThisExtendOn);
					}
					this.setLoaded();
					aOffset += totalLength;
				}
			}
			return aOffset;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			136,
			171,
			149
		})]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			int contentLength;
			checked
			{
				contentLength = this.getContentLength();
				// The length prefix is written before the content, the layout load expects; with
				// no value, only a zero prefix is written.
				aOffset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, contentLength);
				if (this.hasValue())
				{
					aOffset = ((CStructResu)this.pValue).serialize(aStream, aOffset);
				}
			}
			return aOffset;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			101,
			66,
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
				if (!(aValue is CStructResu))
				{
					string message = com.lornetro.util.CStringFacilities.sprintf(CNodeExtend.MESS_CLASS_NOT_VALID, global::java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this)));
					throw new global::java.lang.ClassCastException(message);
				}
				// Only CStructResu instances are accepted, and they are stored as given. A
				// mismatch is thrown and then traced by the catch below, which leaves pValue
				// unchanged.
				this.pValue = aValue;
			}
			catch (global::System.Exception ex)
			{
				this.pTracer.trace(this, CNodeExtend.LIB_METHOD_SETEXTVALUE, ex);
			}
		}
	}
}
