/*
 * Holds one string property as the value of a protocol node extension, wrapped in a
 * CStructProperty2 stored in the inherited pValue field. Text comes in through setProperty2 or
 * setExtendValue, or through load, which parses a frame from a received buffer: one leading byte,
 * a four-byte content length and the UTF-8 content. While no value is held, the getters return
 * null or -1, and the description methods build their text from getValue.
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
	public class CNodeExtendProperty2 : CNodeExtendProperty, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeExtendProperty2(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			87,
			66,
			121
		})]
		public virtual void setProperty2(string aStringedProperty)
		{
			// Replaces any previous value and passes the text as given, so, unlike load, no
			// trailing line feed is dropped here.
			this.pValue = new CStructProperty2(this.pTracer, this.pTraceThisExtendOn, aStringedProperty);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			105,
			163
		})]
		internal override string getValue()
		{
			// With no value held, this returns null without touching pValue.
			if (!this.hasValue())
			{
				return null;
			}
			return ((CStructProperty)this.pValue).getSerializedString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			162,
			105,
			163
		})]
		internal override int getLength()
		{
			if (!this.hasValue())
			{
				return -1;
			}
			return this.getProperty2().getLength();
		}
		
		[LineNumberTable(128)]
		internal virtual CStructProperty2 getProperty2()
		{
			return (CStructProperty2)this.pValue;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(93)]
		public override int getLengthOfDescr()
		{
			// Sizes the builder for toStringDescr: a fixed 32 characters plus three per unit of
			// length. A length of 10 gives 62, and an absent value (-1) gives 29; the builder
			// still grows if the text is longer.
			return 32 + this.getLength() * 3;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			105,
			114
		})]
		public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "val", this.getValue());
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			162,
			105,
			124
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("val", new string[]
			{
				this.getValue()
			});
			return aTB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			162,
			105,
			163
		})]
		internal override int getSerializedLength()
		{
			if (!this.hasValue())
			{
				return -1;
			}
			return ((CStructProperty2)this.pValue).getSerializedLength();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			98,
			232,
			69,
			139,
			229,
			69,
			136,
			137,
			236,
			70,
			99,
			140,
			165,
			255,
			6,
			69,
			227,
			61,
			131,
			191,
			3,
			153,
			135,
			230,
			69
		})]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			// Five bytes, the value of STREAM_LENGTH_MINI, form the fixed head, and the content
			// length is read from aOffset + 1. With fewer bytes the node stays unloaded and
			// aOffset comes back unchanged, which shows the caller that nothing was consumed.
			if (aAvailable >= 5)
			{
				int contentLength = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset + 1);
				// Example: a content length of 3 gives an 8-byte frame, with the content at
				// aOffset + 5 through aOffset + 7.
				int totalLength = contentLength + 5;
				// A partial frame is not consumed; the node is loaded only once the whole frame is
				// available.
				if (aAvailable >= totalLength)
				{
					if (this.isTraceCallsOn())
					{
						this.traceLoad(null, aStream, aOffset, aAvailable, totalLength);
					}
					string propertyText;
					try
					{
						int len = contentLength;
						// Checks the last byte of the content; if it is a line feed (10), that
						// trailing byte is dropped from the text taken from the content.
						if (len > 0 && (sbyte)aStream[aOffset + 4 + len] == 10)
						{
							len--;
						}
						propertyText = global::java.lang.String.newhelper(aStream, aOffset + 5, len, "UTF-8");
					}
					catch (global::java.io.UnsupportedEncodingException ex)
					{
						// An encoding failure does not abort the load; the exception text becomes
						// the stored value instead.
						propertyText = "Exception=" + com.lornetro.util.CException.eMiniInString(ex);
					}
					this.pValue = new CStructProperty2(this.pTracer, this.pTraceThisExtendOn, propertyText);
					this.setLoaded();
					// Advances past the whole frame, including any dropped line feed, so the next
					// node is read right after this one.
					aOffset += totalLength;
				}
			}
			return aOffset;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			95,
			162,
			144
		})]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			// The held CStructProperty2 writes its own bytes and returns the offset after them.
			aOffset = this.getProperty2().serialize(aStream, aOffset);
			return aOffset;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			92,
			162,
			105,
			191,
			13,
			byte.MaxValue,
			0,
			70,
			227,
			61,
			130,
			147
		})]
		internal virtual void setExtendValue(object aValue)
		{
			try
			{
				// Only a string is accepted; anything else raises a ClassCastException whose
				// message names both classes.
				if (!(aValue is string))
				{
					string message = com.lornetro.util.CStringFacilities.sprintf(CNodeExtend.MESS_CLASS_NOT_VALID, global::java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this)));
					throw new global::java.lang.ClassCastException(message);
				}
				this.setProperty2((string)aValue);
			}
			catch (global::System.Exception ex)
			{
				// Every exception in the block, including the type mismatch, is traced here and
				// not rethrown, so a rejected value leaves pValue as it was.
				this.pTracer.trace(this, CNodeExtend.LIB_METHOD_SETEXTVALUE, ex);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(230)]
		public override string toStringDescr()
		{
			return this.addDescrInSB(new global::java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}
		
		private const int STREAM_LENGTH_MINI = 5;
	}
}
