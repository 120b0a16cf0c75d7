/*
 * Collects CExceptionMessage entries in insertion order and offers typed ways to add them and read
 * them back. addTechnicalMessage, addDetailMessage and addUserMessage each append a new entry
 * tagged with one type. The read methods scan the list from index 0 and select entries either with
 * filter over several types or with isTyp for one type. Results come back as a new
 * CExceptionMessages, a list of strings, a single string, or text appended to a builder. Every
 * entry is cast to CExceptionMessage when read, so the list must hold only that type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;

namespace com.lornetro.util
{
	
	[Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CExceptionMessage;>;Lcom/lornetro/util/IDescriber" +
		";Lcom/lornetro/tracecli/ITraceDescriber;")]
	[Implements(new System.String[]{"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	[Serializable]
	[SourceFile("CException.java")]
	public class CExceptionMessages:java.util.ArrayList, IDescriber, ITraceDescriber
	{
		private const string LABLE_SIZE = "Size";

		private const long serialVersionUID = 8088582612614427127L;

		[LineNumberTable(new byte[]{157, 251, 98, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CExceptionMessages()
		{
		}

		[LineNumberTable(new byte[]{157, 236, 130, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void  addTechnicalMessage(System.String aMessage)
		{
			add(new CExceptionMessage(EExceptionMessageTyp.TECHNICAL, aMessage));
		}
		
		[LineNumberTable(new byte[]{157, 244, 66, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void  addDetailMessage(System.String aMessage)
		{
			add(new CExceptionMessage(EExceptionMessageTyp.DETAIL, aMessage));
		}
		
		[LineNumberTable(new byte[]{157, 234, 162, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void  addUserMessage(System.String aMessage)
		{
			add(new CExceptionMessage(EExceptionMessageTyp.USER, aMessage));
		}
		
		// Returns a new list that holds the same message objects, not copies, that pass filter
		// with aTypes. The receiver is left unchanged, and when nothing matches the result is
		// empty.
		[LineNumberTable(new byte[]{157, 215, 98, 167, 104, 99, 133, 110, 138, 137, 135})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CExceptionMessages getMessages(params EExceptionMessageTyp[] aTypes)
		{
			CExceptionMessages msgs = new CExceptionMessages();
			int nb = size();
            for (int i = 0; i < nb; i++)
			{
				CExceptionMessage msg = (CExceptionMessage) get(i);
				if (msg.filter(aTypes))
				{
					msgs.add(msg);
				}
			}
			return msgs;
		}
		
		// Defaults to USER: with a DETAIL entry stored before a USER entry, the USER text is
		// returned.
		[LineNumberTable(1691)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.String getFirstMessage()
		{
			return getFirstMessage(EExceptionMessageTyp.USER);
		}
		
		// Passes ALL to the filter; which entries that admits is decided by
		// EExceptionMessageTyp.filter.
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(1725)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getListOfMessages()
		{
			return getListOfMessages(EExceptionMessageTyp.ALL);
		}
		
		// Returns the first message of the given type,
		// and an empty string when there is none.
		[LineNumberTable(new byte[]{157, 230, 66, 135, 104, 99, 133, 110, 137, 138, 135})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.String getFirstMessage(EExceptionMessageTyp aTyp)
		{
			System.String mess = "";
			int nb = size();
            // The loop returns at the earliest match in insertion order, so any later messages of
            // the same type are ignored.
            for (int i = 0; i < nb; i++)
			{
				CExceptionMessage msg = (CExceptionMessage) get(i);
				if (msg.isTyp(aTyp))
				{
					return msg.getMessage();
				}
			}
			return mess;
		}
		
		[Signature("([Lcom/lornetro/util/EExceptionMessageTyp;)Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(new byte[]{157, 221, 162, 135, 104, 99, 133, 110, 138, 142, 135})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getListOfMessages(params EExceptionMessageTyp[] aTyp)
		{
			ArrayList l = new ArrayList();
			int nb = size();
            for (int i = 0; i < nb; i++)
			{
				CExceptionMessage msg = (CExceptionMessage) get(i);
				if (msg.filter(aTyp))
				{
					l.add(msg.getMessage());
				}
			}
			return l;
		}
		
		// Appends the text of each entry whose type matches exactly (checked with isTyp), writing
		// aSeparator first whenever the builder already holds text. A builder passed in with
		// content therefore also gets a separator before the first message. With entries "a" and
		// "b" and ';', an empty builder ends as "a;b".
		[LineNumberTable(new byte[]{157, 242, 161, 67, 104, 99, 133, 110, 138, 138, 137, 142, 135})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual StringBuilder addMessagesInSB(StringBuilder aSB, EExceptionMessageTyp aTyp, char aSeparator)
		{
			int nb = size();
            for (int i = 0; i < nb; i++)
			{
				CExceptionMessage msg = (CExceptionMessage) get(i);
				if (msg.isTyp(aTyp))
				{
					if (aSB.length() > 0)
					{
						aSB.append(aSeparator);
					}
					aSB.append(msg.getMessage());
				}
			}
			return aSB;
		}
		
		// Size hint of 256 characters per entry; zero for an empty list.
		[LineNumberTable(1718)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			return 256 * size();
		}
		
		// Describes the list only by its entry count under "Size"; the message texts themselves
		// are not written.
		[LineNumberTable(new byte[]{157, 249, 130, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LABLE_SIZE, size());
			return aSB;
		}
		
		[LineNumberTable(new byte[]{157, 246, 66, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABLE_SIZE, size());
			return aTB;
		}
		
		// Starts from an empty builder, so no separator comes before the first message; when no
		// entry matches, the result is an empty string.
		[LineNumberTable(new byte[]{157, 209, 97, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual System.String getMessages(EExceptionMessageTyp aTyp, char aSeparator)
		{
			return addMessagesInSB(new StringBuilder(256 * size()), aTyp, aSeparator).ToString();
		}
		

		[LineNumberTable(1790)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual System.String toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).ToString();
		}

		[HideFromJava]
		protected CExceptionMessages(System.Runtime.Serialization.SerializationInfo a, StreamingContext b):base(a, b)
		{
		}
	}
}
