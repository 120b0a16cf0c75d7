#if !DO_NOT_USE_CUSTOM_ATTRIBUTES
#pragma warning disable 1591
using global::com.lornetro.tracecli;
using global::com.lornetro.util;
using global::com.lornetro.util.xml;
using global::ikvm.@internal;
using global::java.lang;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using global::IKVM.Attributes;
using global::System;
#nullable enable

namespace com.lornetro.x3.comm.protocol
{

	[Implements(new string[] {
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"})]
	public abstract class CNodeArgTbl : CNodeArg, IDescriber, ITraceDescriber
	{
		internal CNodeArgTbl(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		private int pNbElement;

		private int pNbReceivedElement;

		internal const string LIB_NB_VALUES = "nbValues";

		[LineNumberTable(273)]
		public virtual bool isComplete()
		{
			return pNbReceivedElement == pNbElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 109, 130, 148, 106, 109, 106, 106, 115, 138, 106, 109, 106, 106, 115, 138, 106, 109, 106, 106, 110, 138, 106 })]
		internal override StringBuilder addXmlTagStartInSB([In][Out] StringBuilder aSB)
		{
			aSB.append('<').append("arg");
			aSB.append(' ');
			aSB.append("id");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pNodeDefinitionArg.getId());
			aSB.append('"');
			aSB.append(' ');
			aSB.append("typ");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pNodeDefinitionArg.getTypeInString());
			aSB.append('"');
			aSB.append(' ');
			aSB.append("sz");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pNbElement);
			aSB.append('"');
			aSB.append('>');
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(238)]
		public virtual string getXmlValue(int aIdx)
		{
			return CXmlFacilities.stringToXmlValue(getStringValue(aIdx));
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 118, 66, 99, 106, 101, 138, 111, 135 })]
		internal virtual StringBuilder addValueInSB([In][Out] StringBuilder aSB)
		{
			int idx = 0;
			for (; idx < pNbElement; idx++)
			{
				if (idx > 0)
				{
					aSB.append(';');
				}
				aSB.append(getStringValue(idx));
			}
			return aSB;
		}

		public abstract string getStringValue(int aIdx);

		[LineNumberTable(new byte[] { 159, 94, 162, 104 })]
		internal virtual void setNbElement(int aNbelement)
		{
			pNbElement = aNbelement;
		}

		[Modifiers(Modifiers.Abstract)]
		internal abstract override int getSerializedContentLength();

		[Modifiers(Modifiers.Abstract)]
		internal abstract int serializeContent([In][Out] byte[] aStream, int aOffset);

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 130, 66, 127, 5, 146, 106, 99, 106, 101, 138, 111, 199, 106 })]
		public override StringBuilder addDescrInSB([In][Out] StringBuilder aSB)
		{
			aSB.append(' ').append(pNodeDefinitionArg.getId()).append("=[");
			CStringFacilities.addInStringAttributs(aSB, "nbValues", pNbElement);
			if (pNbElement > 0)
			{
				for (int i = 0; i < pNbElement; i++)
				{
					if (i > 0)
					{
						aSB.append(';');
					}
					aSB.append(getStringValue(i));
				}
			}
			aSB.append(']');
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 124, 98, 127, 5, 147, 106, 99, 106, 101, 138, 111, 167, 106 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.append(' ').append(pNodeDefinitionArg.getId()).append("=[");
			aTB.appendDescr("nbValues", pNbElement);
			if (pNbElement > 0)
			{
				for (int i = 0; i < pNbElement; i++)
				{
					if (i > 0)
					{
						aTB.append(';');
					}
					aTB.append(getStringValue(i));
				}
			}
			aTB.append(']');
			return aTB;
		}

		[LineNumberTable(new byte[] {
				159, 114, 98, 137, 99, 106, 123, 111, 127, 3, 
				167, 137
			}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override StringBuilder addXmlViewInSB([In][Out] StringBuilder aSB)
		{
			addXmlTagStartInSB(aSB);
			int idx;
			for (idx = 0; idx < pNbElement; idx++)
			{
				aSB.append('<').append("argelem").append('>');
				aSB.append(getXmlValue(idx));
				aSB.append('<').append('/').append("argelem").append('>');
			}
			addXmlTagEndInSB(aSB);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 100, 66, 137, 156 })]
		public override string getStringValue()
		{
			if (pStringValue == null)
			{
				pStringValue = addValueInSB(new StringBuilder(512)).toString();
			}
			return pStringValue;
		}

		[LineNumberTable(180)]
		internal virtual int getNbElement()
		{
			return pNbElement;
		}

		[LineNumberTable(187)]
		internal virtual bool hasElement()
		{
			return pNbElement > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 92, 162, 106 })]
		internal virtual void razNbElement()
		{
			setNbElement(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 89, 130, 109, 106 })]
		internal override byte[] getSerializedContent()
		{
			byte[] stream = new byte[getSerializedContentLength()];
			serializeContent(stream, 0);
			return stream;
		}

		[LineNumberTable(248)]
		internal override bool canHaveMultipleValues()
		{
			return true;
		}

		[LineNumberTable(255)]
		public virtual int getNbReceivedElements()
		{
			return pNbReceivedElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 77, 130, 104, 137, 149 })]
		public virtual void setNbReceivedElements(int aNb)
		{
			pNbReceivedElement = aNb;
			if (!isComplete())
			{
				pTracer.trace(this, 1, "### NodeArgTbl not complete !");
			}
		}

		[LineNumberTable(289)]
		public virtual int size()
		{
			return pNbElement;
		}
	}


}
#pragma warning restore 1591
#endif
