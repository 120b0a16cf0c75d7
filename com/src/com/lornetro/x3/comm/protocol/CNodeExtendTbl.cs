/*
 * Base for node extensions whose value is a table of elements. It tracks two counts: pNbElement,
 * the declared count, set directly or by loadNbElements from a two-byte unsigned field; and
 * pNbReceivedElement, the count actually received, which isComplete compares against it.
 * Subclasses supply the per-element strings and the serialized content. From these, this class
 * builds the semicolon-joined value text, the string and trace descriptions, and an XML view with
 * one argelem element per declared element.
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
	public abstract class CNodeExtendTbl : CNodeExtend, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeExtendTbl(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}

		/// <summary>
		/// Counts the slots of a table that hold a value; a short load leaves the others null.
		/// </summary>
		internal static int countNonNull(object[] aValues)
		{
			int count = 0;
			for (int i = 0; i < aValues.Length; i++)
			{
				if (aValues[i] != null)
				{
					count++;
				}
			}
			return count;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(254)]
		public virtual string getTruncatedPrintableValue(int aIdx)
		{
			// Returns the full element text; this method is virtual, and the value, description
			// and XML methods print elements through it.
			return this.getStringValue(aIdx);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			98,
			148,
			106,
			109,
			106,
			106,
			115,
			138,
			106,
			109,
			106,
			106,
			115,
			138,
			106,
			109,
			106,
			106,
			110,
			138,
			106
		})]
		internal override global::java.lang.StringBuilder addXmlTagStartInSB(global::java.lang.StringBuilder aSB)
		{
			// Writes an opening tag of the form <arg inf="..." typ="..." sz="N">, where sz is the
			// declared element count, not the received one.
			aSB.append('<').append("arg");
			aSB.append(' ');
			aSB.append("inf");
			aSB.append('=');
			aSB.append('"');
			aSB.append(this.pNodeDefinitionExtend.getInfo());
			aSB.append('"');
			aSB.append(' ');
			aSB.append("typ");
			aSB.append('=');
			aSB.append('"');
			aSB.append(this.pNodeDefinitionExtend.getTypeInString());
			aSB.append('"');
			aSB.append(' ');
			aSB.append("sz");
			aSB.append('=');
			aSB.append('"');
			aSB.append(this.pNbElement);
			aSB.append('"');
			aSB.append('>');
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(262)]
		public virtual string getXmlValue(int aIdx)
		{
			// The element text goes through CXmlFacilities.stringToXmlValue before it is placed
			// inside an argelem element.
			return com.lornetro.util.xml.CXmlFacilities.stringToXmlValue(this.getStringValue(aIdx));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			111,
			98,
			99,
			138,
			101,
			138,
			111,
			135
		})]
		internal virtual global::java.lang.StringBuilder addValueInSB(global::java.lang.StringBuilder aSB)
		{
			// Elements are joined by ';' with no trailing separator: three elements a, b and c
			// give "a;b;c", and zero elements add nothing.
			for (int i = 0; i < this.pNbElement; i++)
			{
				if (i > 0)
				{
					aSB.append(';');
				}
				aSB.append(this.getTruncatedPrintableValue(i));
			}
			return aSB;
		}
		
		[LineNumberTable(280)]
		internal virtual int getNbElement()
		{
			return this.pNbElement;
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			68,
			66,
			104
		})]
		internal virtual void setNbElement(int aNbElement)
		{
			this.pNbElement = aNbElement;
		}
		
		[LineNumberTable(273)]
		public virtual bool isComplete()
		{
			// True when the received count equals the declared count, so two counts of 0 also
			// count as complete.
			return this.pNbReceivedElement == this.pNbElement;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			98,
			127,
			5,
			146,
			138,
			99,
			138,
			133,
			138,
			111,
			199,
			106
		})]
		public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			// Produces text such as " info=[", then the nbValues attribute, the ';'-joined
			// elements and a closing "]".
			aSB.append(' ').append(this.pNodeDefinitionExtend.getInfo()).append("=[");
			com.lornetro.util.CStringFacilities.addInStringAttributs(aSB, "nbValues", this.pNbElement);
			if (this.pNbElement > 0)
			{
				for (int i = 0; i < this.pNbElement; i++)
				{
					if (i > 0)
					{
						aSB.append(';');
					}
					aSB.append(this.getTruncatedPrintableValue(i));
				}
			}
			aSB.append(']');
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			118,
			98,
			159,
			5,
			147,
			138,
			99,
			138,
			133,
			138,
			111,
			167,
			106
		})]
		public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.append(' ').append(this.pNodeDefinitionExtend.getInfo()).append("=[");
			aTB.appendDescr("nbValues", this.pNbElement);
			if (this.pNbElement > 0)
			{
				for (int i = 0; i < this.pNbElement; i++)
				{
					if (i > 0)
					{
						aTB.append(';');
					}
					aTB.append(this.getTruncatedPrintableValue(i));
				}
			}
			aTB.append(']');
			return aTB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			97,
			66,
			137,
			99,
			138,
			123,
			111,
			127,
			3,
			167,
			137
		})]
		internal override global::java.lang.StringBuilder addXmlViewInSB(global::java.lang.StringBuilder aSB)
		{
			// Loops over the declared count, so getXmlValue is called for every index below
			// pNbElement, even when fewer elements were received.
			this.addXmlTagStartInSB(aSB);
			for (int i = 0; i < this.pNbElement; i++)
			{
				aSB.append('<').append("argelem").append('>');
				aSB.append(this.getXmlValue(i));
				aSB.append('<').append('/').append("argelem").append('>');
			}
			this.addXmlTagEndInSB(aSB);
			return aSB;
		}
		
		[LineNumberTable(202)]
		internal virtual bool canHaveMultipleValues()
		{
			return true;
		}
		
		[LineNumberTable(209)]
		public virtual int getNbReceivedElements()
		{
			return this.pNbReceivedElement;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			162,
			109,
			106
		})]
		internal virtual byte[] getSerializedContent()
		{
			// The array is sized by getSerializedContentLength and filled from offset 0 by
			// serializeContent, so those two methods must agree on the byte count.
			byte[] stream = new byte[this.getSerializedContentLength()];
			this.serializeContent(stream, 0);
			return stream;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(237)]
		public virtual string getStringValue()
		{
			// 1024 is only the starting capacity of the builder; longer values still fit.
			return this.addValueInSB(new global::java.lang.StringBuilder(1024)).toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(289)]
		internal virtual bool hasElement()
		{
			return this.getNbElement() != 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			66,
			66,
			112
		})]
		internal virtual void loadNbElements(byte[] aStream, int aOffset)
		{
			// The count is read as an unsigned short, so it ranges from 0 to 65535.
			this.setNbElement(com.lornetro.util.CBytesFacilities.bytesToUnsignedShort(aStream, aOffset));
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			65,
			162,
			104
		})]
		internal virtual void razNbElements()
		{
			// Clears only the declared count; the received count is left as it was.
			this.pNbElement = 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			61,
			130,
			104,
			137,
			127,
			3,
			145
		})]
		public virtual void setNbReceivedElements(int aNb)
		{
			// The received count is stored even when it does not match. A mismatch is only
			// reported, as a level-1 trace giving the expected and received counts.
			this.pNbReceivedElement = aNb;
			if (!this.isComplete())
			{
				string mess = com.lornetro.util.CStringFacilities.sprintf(CNodeExtendTbl.MESS_NOT_COMPLETE, global::java.lang.String.valueOf(this.pNbElement), global::java.lang.String.valueOf(this.pNbReceivedElement));
				this.pTracer.trace(this, 1, mess);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			57,
			98,
			152,
			109,
			109,
			115,
			112,
			205,
			137
		})]
		internal override void setLoaded()
		{
			// Runs only when tracing is on for this extension and level 9 passes the filter; the
			// trace buffer is borrowed from the tracer and pushed back after use.
			if (this.pTraceThisExtendOn && this.pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(CNodeExtend.METHOD_SETLOADED_LIB);
				cTraceBuffer.appendDescr("nbElemnt", this.pNbElement);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// The parent's loaded handling runs after the trace, whatever the trace setting.
			base.setLoaded();
		}
		
		[LineNumberTable(360)]
		public virtual int size()
		{
			return this.pNbElement;
		}
		
		[ModifiersAttribute(Modifiers.Abstract)]
		public abstract string getStringValue(int aIdx);
		
		[ModifiersAttribute(Modifiers.Abstract)]
		internal abstract int getSerializedContentLength();
		
		[ModifiersAttribute(Modifiers.Abstract)]
		internal abstract int serializeContent(byte[] aStream, int aOffset);
		
		[ModifiersAttribute(Modifiers.Abstract)]
		internal abstract bool hasValues();
		
		internal const string LIB_NB_PARAMS = "nbElemnt";
		
		internal const string LIB_NB_VALUES = "nbValues";
		
		// In this message, the first %s is the declared count and the second the received count.
		internal const string MESS_NOT_COMPLETE = "### NodeExtendTbl not complete : waiting for [%s] elements, but receive [%s] elements.";
		
		// The declared element count, which bounds every loop that prints or views elements.
		[AccessFlags(1)]
		protected internal int pNbElement;
		
		private int pNbReceivedElement;
		
		[AccessFlags(0)]
		internal int pSerializedContentLength;
	}
}
