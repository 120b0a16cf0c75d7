/*
 * Keeps an ordered list of CReplyMessage entries, each with an integer type and a text, and
 * renders it as a count-prefixed description, an XML MESSAGES element or newline-separated text.
 * Entries come in through the typed add helpers, from exceptions, as clones from another list, or
 * by parsing newline-separated typed text, and insertFirstMessage puts one in front. The lookups
 * scan from index 0 and return the first match, so list order decides which message counts as
 * first. The inherited Vector is the only store; the class keeps no other state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using java.lang;
using java.util;

namespace com.lornetro.util.reply
{
	[Implements(new string[] { "com.lornetro.util.ITraversable" })]
	[Signature("Ljava/util/Vector<Lcom/lornetro/util/reply/CReplyMessage;>;Lcom/lornetro/util/ITraversable;")]
	[Serializable]
	public class CReplyMessages : Vector, ITraversable
	{
		private const long serialVersionUID = 3257845463586518327L;

		// Attribute name that carries the message count in the MESSAGES element built by buildXml.
		private const string ATTRIB_NB = "NB";

		private const string EMPTY = "";

		// Label written with the count at the start of the descriptive output of addMessagesInSB
		// and addMessagesInTB.
		private const string LIB_NB = "NbMess";

		public const string NO_MESSAGE = "no message";

		private const string TAG_MESSAGES = "MESSAGES";

		// Appends the clone() of each entry of aReplyMessages, in its order, instead of the entry
		// object itself.
		[LineNumberTable(new byte[] { 159, 113, 130, 104, 137, 158 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessages(CReplyMessages aReplyMessages)
		{
			Enumeration enumeration = aReplyMessages.elements();
			while (enumeration.hasMoreElements())
			{
				this.addElement((CReplyMessage)((CReplyMessage)enumeration.nextElement()).clone());
			}
		}

		[LineNumberTable(new byte[] { 159, 133, 66, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReplyMessages()
		{
		}

		// Writes the NbMess count through CStringFacilities.addInStringDescr, then each entry's
		// toStringDescr(index) with its zero-based position. A non-zero aSeparator goes after the
		// count and between entries, and '\0' means no separator at all. For example, 2 entries
		// with ',' give the count, ',', entry 0, ',', entry 1. An empty list writes only the
		// count. Returns the same aSB it was given.
		[LineNumberTable(new byte[]
		{
			159, 106, 97, 67, 136, 141, 136, 100, 105,
			99, 104, 137, 121, 101, 104, 171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual java.lang.StringBuilder addMessagesInSB(java.lang.StringBuilder aSB, char aSeparator)
		{
			int separator = (int)aSeparator;
			int count = this.size();
			CStringFacilities.addInStringDescr(aSB, "NbMess", count);
			if (count > 0)
			{
				if (separator != 0)
				{
					aSB.append((char)separator);
				}
				int index = 0;
				Enumeration enumeration = this.elements();
				while (enumeration.hasMoreElements())
				{
					aSB.append(((CReplyMessage)enumeration.nextElement()).toStringDescr(index));
					index++;
					// index has already been advanced here, so index < count fails after the last
					// entry and no trailing separator is written.
					if (separator != 0 && index < count)
					{
						aSB.append((char)separator);
					}
				}
			}
			return aSB;
		}

		// Same layout as addMessagesInSB, written to a CTraceBuffer through appendDescr and
		// append; the two need to change together if the format changes.
		[LineNumberTable(new byte[]
		{
			159, 99, 65, 67, 136, 142, 136, 100, 105,
			99, 104, 137, 121, 101, 104, 171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual com.lornetro.tracecli.CTraceBuffer addMessagesInTB(com.lornetro.tracecli.CTraceBuffer aTB, char aSeparator)
		{
			int separator = (int)aSeparator;
			int count = this.size();
			aTB.appendDescr("NbMess", count);
			if (count > 0)
			{
				if (separator != 0)
				{
					aTB.append((char)separator);
				}
				int index = 0;
				Enumeration enumeration = this.elements();
				while (enumeration.hasMoreElements())
				{
					aTB.append(((CReplyMessage)enumeration.nextElement()).toStringDescr(index));
					index++;
					if (separator != 0 && index < count)
					{
						aTB.append((char)separator);
					}
				}
			}
			return aTB;
		}

		// A CException adds its own message and then every string from getListOfMessages(), all
		// with type 99. Any other exception becomes one type-99 entry made of its toString(), a
		// space and the stack summary that CException builds for it.
		[LineNumberTable(new byte[]
		{
			159, 132, 162, 137, 111, 214, 159, 19
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addException(System.Exception e)
		{
			if (e is CException)
			{
				this.addMessage(99, Throwable.instancehelper_getMessage(e));
				this.addMessages(99, ((CException)e).getListOfMessages());
				return;
			}
			this.addMessage(99, Throwable.instancehelper_toString(e) + ' ' + CException.firstLineAndFirstLornetroOfStackInString(e));
		}

		// The NB attribute holds the count, and the body is the concatenated XML of the entries
		// only when the count is positive. An empty list therefore yields a MESSAGES element with
		// NB "0" and empty content.
		[LineNumberTable(new byte[]
		{
			159, 77, 66, 104, 146, 133, 202, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string buildXml()
		{
			int nbMessages = this.getNbMessages();
			string aOneAttribute = CXmlFacilities.genXmlOneAttribFlow("NB", java.lang.String.valueOf(nbMessages));
			string aXmlOneLevel;
			if (nbMessages > 0)
			{
				aXmlOneLevel = this.buildXmlContent();
			}
			else
			{
				aXmlOneLevel = "";
			}
			return CXmlFacilities.genXmlOneTag("MESSAGES", aOneAttribute, aXmlOneLevel);
		}

		// Returns the text at aIdx. If a Java-mapped exception is thrown, such as for an
		// out-of-range index, it returns an error text instead of throwing; exceptions that do not
		// map are rethrown unchanged. Example: index 5 on a 2-entry list gives "Can't get message
		// (5) in the list of [2] messages. " followed by the exception's message.
		[LineNumberTable(new byte[]
		{
			159, 44, 130, 159, 14, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getMess(int aIdx)
		{
			string result;
			try
			{
				result = ((CReplyMessage)this.elementAt(aIdx)).getMess();
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				return "Can't get message (" + aIdx + ") in the list of [" + this.size() + "] messages. " + Throwable.instancehelper_getMessage(mapped);
			}
			return result;
		}

		// Gives "" rather than null for an empty list, unlike getFirstMessage.
		[LineNumberTable(new byte[] { 159, 59, 130, 105, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getFirstMess()
		{
			if (this.size() == 0)
			{
				return "";
			}
			return ((CReplyMessage)this.elementAt(0)).getMess();
		}

		// -1 marks a failed lookup such as an out-of-range aIdx, so callers can't tell it apart
		// from an entry whose type really is -1.
		[LineNumberTable(new byte[]
		{
			159, 29, 98, 159, 14, 130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getTypMess(int aIdx)
		{
			int result;
			try
			{
				result = ((CReplyMessage)this.elementAt(aIdx)).getTyp();
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				return -1;
			}
			return result;
		}

		// The new entry goes to index 0, and every existing entry moves up by one.
		[LineNumberTable(new byte[] { 159, 81, 66, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insertFirstMessage(int aType, string aMessage)
		{
			this.insertFirstMessage(new CReplyMessage(aType, aMessage));
		}

		[LineNumberTable(new byte[] { 159, 122, 130, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessage(int aType, string aMessage)
		{
			this.addElement(new CReplyMessage(aType, aMessage));
		}

		[LineNumberTable(new byte[] { 159, 115, 130, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessageInfo(string aMessage)
		{
			this.addMessage(2, aMessage);
		}

		[LineNumberTable(new byte[] { 159, 117, 162, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessageError(string aMessage)
		{
			this.addMessage(1, aMessage);
		}

		// Adds each element of aMessages with the same aType, in list order. Each element is cast
		// to string, so a non-string element stops the loop partway and leaves the earlier ones
		// already added.
		[Signature("(ILjava/util/List<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 110, 130, 99, 104, 133, 121, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessages(int aType, List aMessages)
		{
			int i = 0;
			int count = aMessages.size();
			while (i < count)
			{
				this.addMessage(aType, java.lang.String.instancehelper_toString((string)aMessages.get(i)));
				i++;
			}
		}

		// The whole typed text goes to the CReplyMessage(string) constructor, which decides how
		// the type and text are read from it.
		[LineNumberTable(new byte[] { 159, 89, 98, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addTypedMessage(string aTypedMessage)
		{
			this.addElement(new CReplyMessage(aTypedMessage));
		}

		[LineNumberTable(new byte[] { 159, 84, 98, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void insertFirstMessage(CReplyMessage aMessage)
		{
			this.add(0, aMessage);
		}

		[LineNumberTable(418)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNbMessages()
		{
			return this.size();
		}

		// Each entry's XML receives its zero-based position i. The 48 chars per entry only presize
		// the builder as a capacity hint.
		[LineNumberTable(new byte[]
		{
			159, 72, 66, 104, 107, 135, 26, 199
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string buildXmlContent()
		{
			int count = this.size();
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(48 * count);
			for (int i = 0; i < count; i++)
			{
				stringBuilder.append(((CReplyMessage)this.elementAt(i)).buildXml(i));
			}
			return stringBuilder.toString();
		}

		// Joins every entry's toStringDescr() with '\n' between entries and none after the last;
		// an empty list returns "".
		[LineNumberTable(new byte[]
		{
			159, 65, 98, 104, 132, 135, 107, 99, 133, 133,
			138, 121, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAllMessLess(int aMessTypeMax)
		{
			int count = this.size();
			if (count == 0)
			{
				return "";
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(count * 64);
			for (int i = 0; i < count; i++)
			{
				if (i > 0)
				{
					stringBuilder.append('\n');
				}
				stringBuilder.append(((CReplyMessage)this.elementAt(i)).toStringDescr());
			}
			return stringBuilder.toString();
		}

		// True when any entry reports isTyp(aTyp), found by the same first-match scan as
		// getFirstMessageOfTtyp.
		[LineNumberTable(new byte[] { 159, 19, 130, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasTypOfMessage(int aTyp)
		{
			CReplyMessage firstMessageOfTtyp = this.getFirstMessageOfTtyp(aTyp);
			return (firstMessageOfTtyp != null ? 1 : 0) != 0;
		}

		// Scans from index 0 and returns the earliest entry whose isTyp(aTyp) holds, or null when
		// none does or the list is empty.
		[LineNumberTable(new byte[]
		{
			159, 50, 130, 104, 99, 133, 110, 106, 99, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CReplyMessage getFirstMessageOfTtyp(int aTyp)
		{
			int count = this.size();
			for (int i = 0; i < count; i++)
			{
				CReplyMessage result = (CReplyMessage)this.get(i);
				if (result.isTyp(aTyp))
				{
					return result;
				}
			}
			return null;
		}

		// Each element is cast to System.Exception and passed to addException, so a CException
		// element can add several entries.
		[Signature("(Ljava/util/Enumeration<Ljava/lang/Throwable;>;)V")]
		[LineNumberTable(new byte[] { 159, 127, 66, 137, 148 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addExceptions(Enumeration aExceptions)
		{
			while (aExceptions.hasMoreElements())
			{
				this.addException((System.Exception)aExceptions.nextElement());
			}
		}

		[LineNumberTable(new byte[] { 159, 124, 66, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessage(CReplyMessage aMessage)
		{
			this.addElement(aMessage);
		}

		[LineNumberTable(new byte[] { 159, 120, 98, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessageAbort(string aMessage)
		{
			this.addMessage(99, aMessage);
		}

		[LineNumberTable(new byte[] { 159, 118, 66, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessageAbort(System.Exception e)
		{
			this.addMessage(99, CException.eMiniInString(e));
		}

		[LineNumberTable(new byte[] { 159, 93, 98, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessageTechnic(string aMessage)
		{
			this.addMessage(5, aMessage);
		}

		[LineNumberTable(new byte[] { 159, 91, 66, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addMessageWarning(string aMessage)
		{
			this.addMessage(3, aMessage);
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 162, 109, 137, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addTypedMessages(string aMessages)
		{
			// StringTokenizer skips empty tokens, so blank lines and a trailing '\n' add no
			// entries.
			StringTokenizer stringTokenizer = new StringTokenizer(aMessages, "\n");
			while (stringTokenizer.hasMoreElements())
			{
				this.addTypedMessage(stringTokenizer.nextToken());
			}
		}

		// Same output as getAllMessLess, which it calls with 0.
		[LineNumberTable(297)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAllMess()
		{
			return this.getAllMessLess(0);
		}

		// Returns null for an empty list, unlike getFirstMess, which returns "".
		[LineNumberTable(new byte[] { 159, 56, 130, 105, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CReplyMessage getFirstMessage()
		{
			if (this.size() == 0)
			{
				return null;
			}
			return (CReplyMessage)this.elementAt(0);
		}

		// Has no range check, so an out-of-range aIdx throws from elementAt, unlike getMess and
		// getTypMess.
		[LineNumberTable(409)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CReplyMessage getMessage(int aIdx)
		{
			return (CReplyMessage)this.elementAt(aIdx);
		}

		// Writes each entry's toTypedMess() on its own line and turns any '\n' inside an entry
		// into a space. The line count therefore equals the entry count, which matches
		// addTypedMessages splitting on '\n'.
		[LineNumberTable(new byte[]
		{
			159, 36, 162, 104, 132, 135, 139, 99, 133, 133,
			138, 115, 114, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getTypedMessages()
		{
			int count = this.size();
			if (count == 0)
			{
				return "";
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(48 * count);
			for (int i = 0; i < count; i++)
			{
				if (i > 0)
				{
					stringBuilder.append('\n');
				}
				string s = ((CReplyMessage)this.elementAt(i)).toTypedMess();
				stringBuilder.append(java.lang.String.instancehelper_replace(s, '\n', ' '));
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(466)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasErrorMessage()
		{
			return this.hasTypOfMessage(1);
		}

		[LineNumberTable(473)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasMessages()
		{
			return this.size() > 0;
		}

		// Stops at the first entry whose isStrongMess() is true and returns false for an empty
		// list.
		[LineNumberTable(new byte[] { 159, 22, 66, 104, 137, 115, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasStrongMessage()
		{
			Enumeration enumeration = this.elements();
			while (enumeration.hasMoreElements())
			{
				if (((CReplyMessage)enumeration.nextElement()).isStrongMess())
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[] { 159, 16, 66, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void razMessages()
		{
			this.removeAllElements();
		}

		// The builder is presized at 10 chars plus 48 per entry, and '\0' writes the count and
		// entries with no separator between them.
		[LineNumberTable(new byte[] { 159, 14, 162, 147, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(10 + 48 * this.size());
			stringBuilder = this.addMessagesInSB(stringBuilder, '\0');
			return stringBuilder.toString();
		}

		// Hands each entry and its zero-based index to aTraverser.doWhenTraverse and returns true
		// as soon as a call returns true. False means every entry was visited and none returned
		// true.
		[LineNumberTable(new byte[]
		{
			159, 11, 130, 104, 99, 137, 113, 99, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool traverseChilds(ITraverser aTraverser)
		{
			bool flag = true;
			Enumeration enumeration = this.elements();
			int index = 0;
			while (enumeration.hasMoreElements())
			{
				if (aTraverser.doWhenTraverse(enumeration.nextElement(), index) == flag)
				{
					return true;
				}
				index++;
			}
			return false;
		}

		// Lets .NET serialization rebuild the list through the base Vector constructor; there are
		// no fields of its own to restore.
		[HideFromJava]
		protected CReplyMessages(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
