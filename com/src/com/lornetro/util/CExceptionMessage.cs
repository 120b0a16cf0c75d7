/*
 * Pairs one message text with an EExceptionMessageTyp and renders the pair either as plain text or
 * as a labelled description. toString and getMessage give the bare text. getMessageFull,
 * toStringDescr and addDescrInSB write the text under "Mess" and the type under "Typ" through
 * CStringFacilities, and addDescrInTB writes the same pair into a CTraceBuffer. The stored type
 * answers the type questions filter, isTyp, isTechnical and isUser.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.lornetro.util
{
	
	[SourceFile("CException.java")]
	[Implements(new System.String[]{"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	internal class CExceptionMessage:java.lang.Object, IDescriber, ITraceDescriber
	{
		private const string LABLE_MESS = "Mess";
		
		private const string LABLE_TYP = "Typ";
		
		// Both fields are assigned only in the constructor and are not changed afterwards in this
		// class.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private System.String pMessage;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private EExceptionMessageTyp pTyp;
		
		[LineNumberTable(1583)]
		public override System.String toString()
		{
			return pMessage;
		}
		
		[LineNumberTable(1534)]
		internal virtual System.String getMessage()
		{
			return pMessage;
		}
		
		[LineNumberTable(1550)]
		internal virtual EExceptionMessageTyp getType()
		{
			return pTyp;
		}
		
		[LineNumberTable(1593)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual System.String toStringDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).ToString();
		}
		
		// Fixed size hint used as the starting capacity of the builder in toStringDescr; a longer
		// description still fits because the builder grows.
		[LineNumberTable(1526)]
		public virtual int getLengthOfDescr()
		{
			return 256;
		}
		
		[LineNumberTable(new byte[]{158, 25, 98, 114, 119})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Mess", getMessage());
			CStringFacilities.addInStringDescr(aSB, "Typ", pTyp.ToString());
			return aSB;
		}
		
		[LineNumberTable(new byte[]{158, 28, 98, 105, 104, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CExceptionMessage(EExceptionMessageTyp aTyp, System.String aMessage)
		{
			this.pTyp = aTyp;
			pMessage = aMessage;
		}
		
		[LineNumberTable(new byte[]{158, 22, 98, 124, 127, 2})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABLE_MESS, new System.String[]{getMessage()});
			aTB.appendDescr(LABLE_TYP, new System.String[]{pTyp.ToString()});
			return aTB;
		}
		
		// Hands the given types to the stored type's own filter; CExceptionMessages relies on this
		// when it selects entries by several types.
		[LineNumberTable(1516)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool filter(params EExceptionMessageTyp[] aTypes)
		{
			return pTyp.filter(aTypes);
		}
		
		// Same result as toStringDescr, so it returns the labelled Mess/Typ description rather
		// than only the message text.
		[LineNumberTable(1542)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.String getMessageFull()
		{
			return toStringDescr();
		}
		
		[LineNumberTable(1558)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isTechnical()
		{
			return pTyp.isTechnical();
		}
		
		[LineNumberTable(1567)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isTyp(EExceptionMessageTyp aTyp)
		{
			return pTyp.isTyp(aTyp);
		}
		
		[LineNumberTable(1575)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isUser()
		{
			return pTyp.isUser();
		}
	}
}
