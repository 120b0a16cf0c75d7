/*
 * Defines an exception that carries a numeric "why" code, a cause why taken from wrapped
 * exceptions, and an ordered list of typed messages (user, detail, technical). Every constructor
 * except the serialization one ends in init, which records the why, stores the optional user
 * message and always appends a detail line built from the stack. addComplement then merges a
 * wrapped exception into the same message list. The static helpers render any exception, not only
 * this type, as full or short text, as a cause-chain summary, or as XML elements. All of them take
 * their stack text from getCleanedStackOfThrowable.
 */
using System;
using com.lornetro.util.xml;

namespace com.lornetro.util
{
	[Serializable]
	public class CException : global::java.lang.Exception, IDescriber
	{
		/// <summary>
		/// Matched with Contains anywhere in the frame's class name by getFirstLornetroLineOfStack;
		/// the text-based stack helpers search for the same literal but ignore the evtarix. prefix.
		/// </summary>
		private const string LORNETRO_CLASSES_PREFIX = "com.lornetro.";
		private const string SAGE_CLASSES_PREFIX = "evtarix.";
		private const char CHAR_OD = '\r';
		private const string EMPTY = "";
		private const string MESS_CANT_CLEAN = "Can't clean";
		private const string MESS_CANT_GET = "Can't get";
		private const string MESS_LINES_OF_STACK = "the lines of stack of the Throwable ";
		private const string MESS_NO_STACK = "No stack available";
		private const bool MESS_WHITH_STACK = true;
		private const string MESSAGE_SEPARATOR = " , ";
		private const string PART_SEPARATOR = " ; ";
		private const string MESS_DETAIL_PREFIX = "| ";
		private const char MESSAGES_SEPARATOR = '\r';
		private const string PREFIX_CLASS = "class";
		private const string PREFIX_MESS = "mess";
		private const string MESS_INDEX = "idx";
		private const string MESS_TYP = "typ";
		private const string PREFIX_STACK = "stack";
		private const string PREFIX_WHY = "why";
		public const char SEPARATOR_COMA = ',';
		public const char SEPARATOR_LINE = '\n';
		private const long serialVersionUID = 3257852086359437881L;
		private const string TAG_EXCEPTION = "exception";
		/// <summary>
		/// Why codes: -1 and -2 both fail isValidWhy, and -2 also suppresses every why section in
		/// the text and XML renderings.
		/// </summary>
		public const int WHY_UNKNOWN = -1;
		public const string WHY_UNKNOWN_MESS = "Unknown 'Why'";
		public const int WHY_UNSPECIFIED = -2;

		/// <summary>
		/// Why inherited from a wrapped CException by addComplement; setWhy resets it to the own
		/// why.
		/// </summary>
		private int pCauseWhy;
		/// <summary>
		/// Ordered store shared by every renderer; index order is insertion order.
		/// </summary>
		private readonly CExceptionMessages pMessages;
		private int pWhy;

		public CException(int aWhy, string aMessage)
		{
			// Placeholder until init runs; setWhy overwrites both fields.
			pWhy = -2;
			pCauseWhy = -2;
			pMessages = new CExceptionMessages();
			init(aWhy, aMessage);
		}

		/// <summary>
		/// Passing aComplement to base makes it the Throwable cause, which match walks later. init
		/// runs before addComplement, so this exception's own messages come before the merged ones.
		/// </summary>
		public CException(int aWhy, global::System.Exception aComplement, string aMessage)
			: base(aMessage, aComplement)
		{
			pWhy = -2;
			pCauseWhy = -2;
			pMessages = new CExceptionMessages();
			init(aWhy, aMessage);
			addComplement(aComplement);
		}

		/// <summary>
		/// Formats with Java String.format, so aFormat uses Java specifiers such as %s.
		/// </summary>
		public CException(int aWhy, string aFormat, params object[] aArgs)
			: this(aWhy, global::java.lang.String.format(aFormat, aArgs))
		{
		}

		public CException(int aWhy)
		{
			pWhy = -2;
			pCauseWhy = -2;
			pMessages = new CExceptionMessages();
			init(aWhy, null);
		}

		/// <summary>
		/// The message is the complement's getMessage; for a wrapped CException that is its first
		/// stored message.
		/// </summary>
		public CException(int aWhy, global::System.Exception aComplement)
			: this(aWhy, aComplement, global::java.lang.Throwable.instancehelper_getMessage(aComplement))
		{
		}

		public CException(int aWhy, global::System.Exception aComplement, string aFormat, params object[] aArgs)
			: this(aWhy, aComplement, global::java.lang.String.format(aFormat, aArgs))
		{
		}

		public CException(string aMessage)
			: this(-2, aMessage)
		{
		}

		public CException(string aFormat, params object[] aArgs)
			: this(-2, global::java.lang.String.format(aFormat, aArgs))
		{
		}

		public CException(global::System.Exception aComplement)
			: this(-2, aComplement, global::java.lang.Throwable.instancehelper_getMessage(aComplement))
		{
		}

		/// <summary>
		/// Only delegates to the base deserializer; no init runs and the fields are not set here.
		/// </summary>
		protected CException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		private void init(int aWhy, string aMessage)
		{
			// Sets the cause why too, so a fresh exception reports its own why as cause why until
			// a complement is added.
			setWhy(aWhy);
			// With a null message no user message is stored and the detail line becomes the only
			// message.
			if (aMessage != null)
			{
				pMessages.addUserMessage(aMessage);
			}
			// The detail reads "| ClassName ; why ; stack excerpt", where the excerpt is the first
			// stack frame, plus the first com.lornetro. frame when they differ.
			pMessages.addDetailMessage(throwableComplementToString(this));
		}

		public static string eInString(global::System.Exception e)
		{
			// A '\n' separator makes addEDescrFullInSB start with a newline and keeps the stack
			// frames on separate lines.
			return eInString(e, '\n');
		}

		public static string eInString(global::System.Exception e, char aSeparator)
		{
			return addEDescrFullInSB(new global::java.lang.StringBuilder(512), e, aSeparator).toString();
		}

		public virtual string eInString()
		{
			return eInString(this);
		}

		public static string eMiniInString(global::System.Exception e)
		{
			// Gives "message ; ClassName ; " and, for a CException, "whyString,why ; " after it.
			return addEDescrMiniInSB(new global::java.lang.StringBuilder(128), e).toString();
		}

		public virtual string eMiniInString()
		{
			return eMiniInString((global::System.Exception)this);
		}

		/// <summary>
		/// Null is ignored; other text is stored as a TECHNICAL message.
		/// </summary>
		public virtual void addComplement(string aComplement)
		{
			if (aComplement != null)
			{
				pMessages.addTechnicalMessage(aComplement);
			}
		}

		/// <summary>
		/// A null complement adds nothing.
		/// </summary>
		public virtual void addComplement(global::System.Exception aComplement)
		{
			if (aComplement == null)
			{
				return;
			}
			if (aComplement is CException)
			{
				CException cException = (CException)aComplement;
				// Only USER and DETAIL messages are copied; the complement's TECHNICAL messages
				// are dropped.
				pMessages.addAll((global::java.util.Collection)cException.getExceptionMessages(EExceptionMessageTyp.USER, EExceptionMessageTyp.DETAIL));
				// Takes the complement's cause why when valid, else its why. Example: inner why 7
				// with cause why 3 gives 3; inner why 7 whose cause why is still 7 gives 7. pWhy
				// is left unchanged.
				setCauseWhy((!cException.hasCauseWhy()) ? cException.getWhy() : cException.getCauseWhy());
				pMessages.addDetailMessage(throwableComplementToString(aComplement));
			}
			else
			{
				// A foreign exception becomes one user message "SimpleName:localizedMessage" plus
				// a detail line with its stack excerpt.
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				stringBuilder.append(global::java.lang.Object.instancehelper_getClass(aComplement).getSimpleName());
				stringBuilder.append(':');
				stringBuilder.append(global::java.lang.Throwable.instancehelper_getLocalizedMessage(aComplement));
				pMessages.addUserMessage(stringBuilder.toString());
				pMessages.addDetailMessage(throwableComplementToString(aComplement));
			}
		}

		public virtual string toStringDescr()
		{
			// Uses the overridable capacity hint and the default ',' separator.
			return addDescrFullInSB(new global::java.lang.StringBuilder(getLengthOfDescr())).toString();
		}

		public virtual string toStringDescr(char aSeparator)
		{
			return addDescrFullInSB(new global::java.lang.StringBuilder(getLengthOfDescr()), aSeparator).toString();
		}

		[Obsolete]
		public virtual string toStringDescrFull()
		{
			return addDescrFullInSB(new global::java.lang.StringBuilder(512)).toString();
		}

		public virtual string toStringDescrMini()
		{
			return addDescrMiniInSB(new global::java.lang.StringBuilder(512)).toString();
		}

		/// <summary>
		/// So string conversion yields the full description, stack included.
		/// </summary>
		public override string toString()
		{
			return toStringDescr();
		}

		public virtual string eInXml()
		{
			// A fresh document holds one exception element, serialized with the subtree output
			// format.
			CLDomDocument cLDomDocument = new CLDomDocument();
			appendExceptionInXml(cLDomDocument, this);
			return cLDomDocument.serialize(CLDomOutputFormat.getOutputFormatForSubTree());
		}

		public static string eInXml(global::System.Exception e)
		{
			CLDomDocument cLDomDocument = new CLDomDocument();
			appendExceptionInXml(cLDomDocument, e);
			return cLDomDocument.serialize(CLDomOutputFormat.getOutputFormatForSubTree());
		}

		public static void appendExceptionInXml(CLDomNode aParentNode, global::System.Exception e)
		{
			// With no owner document the parent is taken to be the document itself; any other node
			// type then fails the cast.
			CLDomDocument cLDomDocument = aParentNode.getOwnerDocument();
			if (cLDomDocument == null)
			{
				cLDomDocument = (CLDomDocument)aParentNode;
			}
			CLDomElement cLDomElement = cLDomDocument.createElement(TAG_EXCEPTION);
			addEDescrFullInXml(cLDomElement, e);
			aParentNode.appendChild(cLDomElement);
		}

		/// <summary>
		/// Child order: class, why (only for a CException whose why is not -2), one mess per
		/// message, stack.
		/// </summary>
		public static void addEDescrFullInXml(CLDomElement aExceptionElmt, global::System.Exception e)
		{
			addEClassInXml(aExceptionElmt, e);
			if (e is CException)
			{
				addEWhyInXml(aExceptionElmt, (CException)e);
			}
			addEMessInXml(aExceptionElmt, e);
			addEStackInXml(aExceptionElmt, e);
		}

		private static void addEClassInXml(CLDomElement aExceptionElmt, global::System.Exception e)
		{
			CLDomElement cLDomElement = aExceptionElmt.getOwnerDocument().createElement(PREFIX_CLASS);
			cLDomElement.setText(global::java.lang.Object.instancehelper_getClass(e).getName());
			aExceptionElmt.appendChild(cLDomElement);
		}

		private static void addEWhyInXml(CLDomElement aExceptionElmt, CException e)
		{
			if (e != null && !e.isWhy(-2))
			{
				CLDomElement cLDomElement = aExceptionElmt.getOwnerDocument().createElement(PREFIX_WHY);
				cLDomElement.setText(e.getWhyString());
				// The text holds whyToString's form, and the id attribute holds the raw number.
				cLDomElement.setAttribute("id", global::java.lang.String.valueOf(e.getWhy()));
				aExceptionElmt.appendChild(cLDomElement);
			}
		}

		private static void addEMessInXml(CLDomElement aExceptionElmt, global::System.Exception e)
		{
			// A CException lists its stored messages with zero-based idx and their own type. Any
			// other exception walks its cause chain, writing each cause's short description typed
			// TECHNICAL.
			if (e is CException)
			{
				CException cException = (CException)e;
				CExceptionMessages exceptionMessages = cException.getExceptionMessages();
				int size = exceptionMessages.size();
				int index = 0;
				while (index < size)
				{
					CExceptionMessage cExceptionMessage = (CExceptionMessage)exceptionMessages.get(index);
					CLDomElement cLDomElement = adddMessElmt(aExceptionElmt, cExceptionMessage.getMessage());
					cLDomElement.setAttribute(MESS_INDEX, global::java.lang.String.valueOf(index));
					cLDomElement.setAttribute(MESS_TYP, cExceptionMessage.getType().toString());
					index++;
				}
			}
			else
			{
				global::System.Exception exception = e;
				int index = 0;
				while (exception != null)
				{
					CLDomElement cLDomElement2 = adddMessElmt(aExceptionElmt, eMiniInString(exception));
					cLDomElement2.setAttribute(MESS_INDEX, global::java.lang.String.valueOf(index));
					cLDomElement2.setAttribute(MESS_TYP, EExceptionMessageTyp.TECHNICAL.toString());
					index++;
					exception = global::java.lang.Throwable.instancehelper_getCause(exception);
				}
			}
		}

		private static void addEStackInXml(CLDomElement aExceptionElmt, global::System.Exception e)
		{
			CLDomElement cLDomElement = aExceptionElmt.getOwnerDocument().createElement(PREFIX_STACK);
			// Frames are comma-separated in XML whatever separator the text forms use.
			cLDomElement.setText(getCleanedStackOfThrowable(e, ','));
			aExceptionElmt.appendChild(cLDomElement);
		}

		private static CLDomElement adddMessElmt(CLDomElement aExceptionElmt, string aMess)
		{
			CLDomElement cLDomElement = aExceptionElmt.getOwnerDocument().createElement(PREFIX_MESS);
			cLDomElement.setText(aMess);
			aExceptionElmt.appendChild(cLDomElement);
			return cLDomElement;
		}

		public static global::java.lang.StringBuilder addEDescrFullInSB(global::java.lang.StringBuilder aSB, global::System.Exception e)
		{
			return addEDescrFullInSB(aSB, e, ',');
		}

		/// <summary>
		/// Each section is always closed by '\n', while aSeparator only joins the messages and
		/// stack frames. Example with ',':
		/// "class=[a.B]\nwhy=[...]\nmess(1)=[x],mess(2)=[y]\nstack=[a.B(run:4),c.D(go:9)]\n".
		/// </summary>
		public static global::java.lang.StringBuilder addEDescrFullInSB(global::java.lang.StringBuilder aSB, global::System.Exception e, char aSeparator)
		{
			if (aSeparator == '\n')
			{
				aSB.append(aSeparator);
			}
			addEClassInSB(aSB, e).append('\n');
			if (e is CException)
			{
				// For why -2 the section is empty but its newline is still written, leaving a
				// blank line.
				addEWhyInSB(aSB, (CException)e).append('\n');
			}
			addEMessInSB(aSB, e, aSeparator).append('\n');
			addEStackInSB(aSB, e, aSeparator).append('\n');
			return aSB;
		}

		private static global::java.lang.StringBuilder addEClassInSB(global::java.lang.StringBuilder aSB, global::System.Exception e)
		{
			return aSB.append(PREFIX_CLASS).append('=').append('[').append(global::java.lang.Object.instancehelper_getClass(e).getName()).append(']');
		}

		private static global::java.lang.StringBuilder addEWhyInSB(global::java.lang.StringBuilder aSB, CException e)
		{
			if (e != null && !e.isWhy(-2))
			{
				aSB.append(PREFIX_WHY);
				aSB.append('=');
				aSB.append('[');
				addWhyStrAndNumInSB(aSB, e);
				aSB.append(']');
			}
			return aSB;
		}

		/// <summary>
		/// Numbering here is one-based, unlike the zero-based idx in the XML form.
		/// </summary>
		private static global::java.lang.StringBuilder addEMessInSB(global::java.lang.StringBuilder aSB, global::System.Exception e, char aSeparator)
		{
			if (e is CException)
			{
				CException cException = (CException)e;
				CExceptionMessages exceptionMessages = cException.getExceptionMessages();
				int index = 0;
				int size = exceptionMessages.size();
				while (index < size)
				{
					if (index > 0)
					{
						aSB.append(aSeparator);
					}
					aSB.append(PREFIX_MESS);
					aSB.append('(').append(index + 1).append(')');
					aSB.append('=').append('[');
					aSB.append(((CExceptionMessage)exceptionMessages.get(index)).toString());
					aSB.append(']');
					index++;
				}
			}
			else
			{
				// For other exceptions every cause in the chain gets its own numbered entry with
				// its short description.
				global::System.Exception exception = e;
				int rank = 1;
				while (exception != null)
				{
					if (rank > 1)
					{
						aSB.append(aSeparator);
					}
					aSB.append(PREFIX_MESS);
					aSB.append('(').append(rank).append(')');
					aSB.append('=').append('[');
					addEDescrMiniInSB(aSB, exception);
					aSB.append(']');
					rank++;
					exception = global::java.lang.Throwable.instancehelper_getCause(exception);
				}
			}
			return aSB;
		}

		private static global::java.lang.StringBuilder addEStackInSB(global::java.lang.StringBuilder aSB, global::System.Exception e, char aSeparator)
		{
			return aSB.append(PREFIX_STACK).append('=').append('[').append(getCleanedStackOfThrowable(e, aSeparator)).append(']');
		}

		public static global::java.lang.StringBuilder addEClassAndMessInSB(global::java.lang.StringBuilder wSB, global::System.Exception aThrowable)
		{
			// A null or empty message leaves only the class name, without the " ; ".
			string message = global::java.lang.Throwable.instancehelper_getMessage(aThrowable);
			if (message != null && global::java.lang.String.instancehelper_length(message) > 0)
			{
				wSB.append(message).append(" ; ");
			}
			CStringFacilities.addClasseNameInSB(wSB, global::java.lang.Object.instancehelper_getClass(aThrowable));
			return wSB;
		}

		private static global::java.lang.StringBuilder addWhyStrAndNumInSB(global::java.lang.StringBuilder aSB, CException e)
		{
			// Writes nothing for -2, although addEDescrMiniInSB still appends its " ; " after it.
			if (e != null && !e.isWhy(-2))
			{
				aSB.append(e.getWhyString());
				aSB.append(',');
				aSB.append(e.getWhy());
			}
			return aSB;
		}

		public static global::java.lang.StringBuilder addEDescrMiniInSB(global::java.lang.StringBuilder aSB, global::System.Exception e)
		{
			addEClassAndMessInSB(aSB, e);
			aSB.append(" ; ");
			if (e is CException)
			{
				addWhyStrAndNumInSB(aSB, (CException)e).append(" ; ");
			}
			return aSB;
		}

		/// <summary>
		/// Walks the cause chain. Example: outer "Load failed" caused by IOException "disk" gives
		/// "(1) Load failed , (2) IOException:disk". A cause without a message shows its full class
		/// name, and a null start gives an empty result.
		/// </summary>
		public static global::java.lang.StringBuilder addECauseMessagesInSB(global::java.lang.StringBuilder wSB, global::System.Exception aThrowable)
		{
			int rank = 1;
			while (aThrowable != null)
			{
				if (rank > 1)
				{
					wSB.append(" , ");
				}
				wSB.append('(');
				wSB.append(rank);
				wSB.append(')');
				wSB.append(' ');
				string message = global::java.lang.Throwable.instancehelper_getLocalizedMessage(aThrowable);
				if (message != null && global::java.lang.String.instancehelper_length(message) > 0)
				{
					if (rank > 1)
					{
						wSB.append(global::java.lang.Object.instancehelper_getClass(aThrowable).getSimpleName()).append(':');
					}
					wSB.append(message);
				}
				else
				{
					wSB.append(global::java.lang.Object.instancehelper_getClass(aThrowable).getName());
				}
				rank++;
				aThrowable = global::java.lang.Throwable.instancehelper_getCause(aThrowable);
			}
			return wSB;
		}

		/// <summary>
		/// User messages are joined by one space. A non-CException falls back to message and class,
		/// and null adds nothing.
		/// </summary>
		public static global::java.lang.StringBuilder addUserMessagesInSB(global::java.lang.StringBuilder wSB, global::System.Exception aThrowable)
		{
			if (aThrowable != null)
			{
				if (aThrowable is CException)
				{
					CExceptionMessages exceptionMessages = ((CException)aThrowable).getExceptionMessages(EExceptionMessageTyp.USER);
					int size = exceptionMessages.size();
					int i = 0;
					while (i < size)
					{
						CExceptionMessage message = (CExceptionMessage)exceptionMessages.get(i);
						if (i > 0)
						{
							wSB.append(' ');
						}
						wSB.append(message.getMessage());
						i++;
					}
				}
				else
				{
					addEClassAndMessInSB(wSB, aThrowable);
				}
			}
			return wSB;
		}

		public static string eCauseMessagesInString(global::System.Exception aThrowable)
		{
			return addECauseMessagesInSB(new global::java.lang.StringBuilder(128), aThrowable).toString();
		}

		public static string eClassAndMessInString(global::System.Exception aThrowable)
		{
			return addEClassAndMessInSB(new global::java.lang.StringBuilder(128), aThrowable).toString();
		}

		public static string eUserMessagesInString(global::System.Exception aThrowable)
		{
			return addUserMessagesInSB(new global::java.lang.StringBuilder(128), aThrowable).toString();
		}

		public static string eStackInString(global::System.Exception e)
		{
			return eStackInString(e, ',');
		}

		public static string eStackInString(global::System.Exception e, char aSeparator)
		{
			return getCleanedStackOfThrowable(e, aSeparator);
		}

		/// <summary>
		/// Raw newline-separated frames without separator replacement; failures are still caught
		/// inside putStackInString.
		/// </summary>
		public static string getStackInString(global::System.Exception e)
		{
			return getStackOfThrowable(e);
		}

		/// <summary>
		/// Never throws. On failure the error is printed to standard output with its stack, and
		/// whatever text was obtained so far, possibly empty, is returned.
		/// </summary>
		private static string getCleanedStackOfThrowable(global::System.Exception aThrowable, char aSeparator)
		{
			string stack = "";
			try
			{
				stack = getStackOfThrowable(aThrowable);
				if (global::java.lang.String.instancehelper_length(stack) > 0 && aSeparator != '\n')
				{
					// A '\n' separator leaves the frames untouched.
					stack = global::java.lang.String.instancehelper_replace(stack, '\n', aSeparator);
				}
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.System.@out.println(buildStackExceptionMessage(MESS_CANT_CLEAN, ex, MESS_WHITH_STACK));
			}
			return stack;
		}

		private static string getStackOfThrowable(global::System.Exception aThrowable)
		{
			return putStackInString(aThrowable);
		}

		private static string putStackInString(global::System.Exception aThrowable)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(1024);
			try
			{
				putStackOfThrowableInSB(stringBuilder, aThrowable);
			}
			catch (global::System.Exception ex)
			{
				// Printed without the failing exception's stack, unlike the print in
				// getCleanedStackOfThrowable.
				global::java.lang.System.@out.println(buildStackExceptionMessage(MESS_CANT_GET, ex, false));
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// One frame per line as "className(methodName:line)"; an empty trace yields "No stack
		/// available", which later parsers treat as a single frame.
		/// </summary>
		private static global::java.lang.StringBuilder putStackOfThrowableInSB(global::java.lang.StringBuilder aSB, global::System.Exception e)
		{
			global::java.lang.StackTraceElement[] stackTrace = global::java.lang.Throwable.instancehelper_getStackTrace(e);
			int length = stackTrace.Length;
			if (length == 0)
			{
				aSB.append(MESS_NO_STACK);
			}
			else
			{
				int index = 0;
				while (index < length)
				{
					global::java.lang.StackTraceElement element = stackTrace[index];
					if (index > 0)
					{
						aSB.append('\n');
					}
					aSB.append(element.getClassName());
					aSB.append('(');
					aSB.append(element.getMethodName());
					aSB.append(':');
					aSB.append(element.getLineNumber());
					aSB.append(')');
					index++;
				}
			}
			return aSB;
		}

		private static string buildStackExceptionMessage(string aContext, global::System.Exception e, bool aWithStack)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256);
			stringBuilder.append(aContext);
			stringBuilder.append(' ');
			// The literal duplicates MESS_LINES_OF_STACK. The result reads "Can't get the lines of
			// stack of the Throwable . [Class]. [message]." with the frames appended directly
			// after the last period.
			stringBuilder.append("the lines of stack of the Throwable ");
			stringBuilder.append('.');
			stringBuilder.append(' ');
			stringBuilder.append('[');
			stringBuilder.append(CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(e)));
			stringBuilder.append(']');
			stringBuilder.append('.');
			if (global::java.lang.Throwable.instancehelper_getMessage(e) != null)
			{
				stringBuilder.append(' ');
				stringBuilder.append('[');
				stringBuilder.append(global::java.lang.Throwable.instancehelper_getMessage(e));
				stringBuilder.append(']');
				stringBuilder.append('.');
			}
			if (aWithStack)
			{
				putStackOfThrowableInSB(stringBuilder, e);
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Expects a comma-separated stack. 44 is the char code of ','. The cut keeps the text from
		/// the first com.lornetro. match up to the next comma. With no match, the whole stack is
		/// returned unchanged.
		/// </summary>
		private static string extractFirstLornetroLineOfStack(string aStack)
		{
			int pos = global::java.lang.String.instancehelper_indexOf(aStack, "com.lornetro.");
			if (pos > -1)
			{
				aStack = global::java.lang.String.instancehelper_substring(aStack, pos);
				pos = global::java.lang.String.instancehelper_indexOf(aStack, 44);
				if (pos > -1)
				{
					aStack = global::java.lang.String.instancehelper_substring(aStack, 0, pos);
				}
			}
			return aStack;
		}

		/// <summary>
		/// Stack lines start with the class name, so a match at index 0 to 4 means the first frame
		/// already belongs to com.lornetro.
		/// </summary>
		private static bool isFisrtLineIsLornetroLine(string aStack)
		{
			int pos = global::java.lang.String.instancehelper_indexOf(aStack, "com.lornetro.");
			return pos > -1 && pos < 5;
		}

		private static string extractFirstLineOfStack(string aStack, char aSeparator)
		{
			// Returns the text before the first separator, or the whole string when there is none,
			// as with a single frame.
			int pos = global::java.lang.String.instancehelper_indexOf(aStack, aSeparator);
			if (pos > -1)
			{
				aStack = global::java.lang.String.instancehelper_substring(aStack, 0, pos);
			}
			return aStack;
		}

		/// <summary>
		/// Stops at the first frame whose class contains com.lornetro. or evtarix. When no frame
		/// matches, the last frame is returned. Null is returned only for an empty trace.
		/// </summary>
		private static global::java.lang.StackTraceElement getFirstLornetroLineOfStack(global::System.Exception aThrowable)
		{
			global::java.lang.StackTraceElement[] stackTrace = global::java.lang.Throwable.instancehelper_getStackTrace(aThrowable);
			global::java.lang.StackTraceElement result = null;
			int depth = stackTrace.Length;
			if (depth != 0)
			{
				int i = 0;
				while (i < depth)
				{
					result = stackTrace[i];
					// Contains matches the prefix anywhere in the class name, not only at its
					// start.
					if (result.getClassName().Contains(LORNETRO_CLASSES_PREFIX))
					{
						break;
					}
					if (result.getClassName().Contains(SAGE_CLASSES_PREFIX))
					{
						break;
					}
					i++;
				}
			}
			return result;
		}

		public static int numLineOfFirstLornetroLineOfStack(global::System.Exception aThrowable)
		{
			// -1 only for an empty trace. Otherwise this is the line of the first com.lornetro. or
			// evtarix. frame, or of the last frame when none matches, so a number here does not
			// prove such a frame exists.
			global::java.lang.StackTraceElement element = getFirstLornetroLineOfStack(aThrowable);
			if (element != null)
			{
				return element.getLineNumber();
			}
			return -1;
		}

		/// <summary>
		/// When the first frame is already a com.lornetro. frame, it is returned alone. Otherwise
		/// the result is "firstFrame/firstLornetroFrame", or the first frame followed by the whole
		/// remaining stack when no such frame exists.
		/// </summary>
		public static string firstLineAndFirstLornetroOfStackInString(global::System.Exception e)
		{
			string stack = getCleanedStackOfThrowable(e, ',');
			// Empty only when the stack could not be read at all.
			if (global::java.lang.String.instancehelper_length(stack) == 0)
			{
				return stack;
			}
			if (isFisrtLineIsLornetroLine(stack))
			{
				return extractFirstLineOfStack(stack, ',');
			}
			// Example: "java.util.X(a:1),com.lornetro.p.Q(b:2),..." gives
			// "java.util.X(a:1)/com.lornetro.p.Q(b:2)". "No stack available" has no comma and no
			// match, so it comes back as "No stack available/No stack available".
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256);
			stringBuilder.append(extractFirstLineOfStack(stack, ','));
			stringBuilder.append('/');
			stringBuilder.append(extractFirstLornetroLineOfStack(stack));
			return stringBuilder.toString();
		}

		public static string firstLornetroLineOfStackInString(global::System.Exception e)
		{
			// Searches only the com.lornetro. literal, so evtarix. frames are never picked here.
			string stack = getCleanedStackOfThrowable(e, ',');
			if (global::java.lang.String.instancehelper_length(stack) == 0)
			{
				return stack;
			}
			return extractFirstLornetroLineOfStack(stack);
		}

		public static string firstLineOfStackInString(global::System.Exception e)
		{
			string stack = getCleanedStackOfThrowable(e, ',');
			if (global::java.lang.String.instancehelper_length(stack) == 0)
			{
				return stack;
			}
			return extractFirstLineOfStack(stack, ',');
		}

		/// <summary>
		/// Returns the instance's own store, so messages added through it change this exception.
		/// </summary>
		public virtual CExceptionMessages getExceptionMessages()
		{
			return pMessages;
		}

		public virtual CExceptionMessages getExceptionMessages(params EExceptionMessageTyp[] aType)
		{
			return pMessages.getMessages(aType);
		}

		/// <summary>
		/// Excludes DETAIL messages, leaving user text and technical complements.
		/// </summary>
		public virtual CExceptionMessages getComplementMessages()
		{
			return pMessages.getMessages(EExceptionMessageTyp.TECHNICAL, EExceptionMessageTyp.USER);
		}

		public virtual global::java.util.List getListOfMessages()
		{
			return pMessages.getListOfMessages();
		}

		public virtual string getMessages(char aSeparator)
		{
			// The capacity is only a guess of 32 chars per message; no messages gives "".
			return addMessagesInSB(new global::java.lang.StringBuilder(32 * pMessages.size()), aSeparator).toString();
		}

		private string getFirstMessage()
		{
			return pMessages.getFirstMessage();
		}

		/// <summary>
		/// Returns the first stored message, not the message passed to the base constructor.
		/// </summary>
		public override string getMessage()
		{
			return getFirstMessage();
		}

		private string getName()
		{
			return CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this));
		}

		public virtual bool isWhy(int aWhy)
		{
			return pWhy == aWhy;
		}

		public virtual string getWhyString()
		{
			return whyToString(pWhy);
		}

		public virtual int getWhy()
		{
			return pWhy;
		}

		public virtual bool hasCauseWhy()
		{
			// Valid means zero or more, so both -1 and -2 count as no cause why.
			return isValidWhy(pCauseWhy);
		}

		public virtual int getCauseWhy()
		{
			return pCauseWhy;
		}

		private void setCauseWhy(int aCauseWhy)
		{
			pCauseWhy = aCauseWhy;
		}

		private void setWhy(int aWhy)
		{
			pWhy = aWhy;
			setCauseWhy(aWhy);
		}

		public virtual string whyToString(int aWhy)
		{
			// -2 renders as empty text; every other value, -1 included, goes through padNumString
			// with width 5. Overridable for subclasses.
			if (aWhy == -2)
			{
				return "";
			}
			return CStringFacilities.padNumString(aWhy, 5);
		}

		public static bool isValidWhy(int aWhy)
		{
			return aWhy > -1;
		}

		/// <summary>
		/// init always adds a detail line, so an exception built with a message already holds two
		/// entries and reports true; one built from a why alone reports false until something is
		/// added.
		/// </summary>
		public virtual bool hasComplement()
		{
			return pMessages.size() > 1;
		}

		/// <summary>
		/// Matches the full class name or a numeric why, then follows the cause. A CException cause
		/// is checked recursively; the first non-CException cause is compared by class name only,
		/// and its own causes are not visited.
		/// </summary>
		public virtual bool match(string aWhy)
		{
			if (global::java.lang.Object.instancehelper_getClass(this).getName() == aWhy)
			{
				return true;
			}
			if (CXStringUtils.isNumeric(aWhy) && getWhy() == global::java.lang.Integer.parseInt(aWhy))
			{
				return true;
			}
			if (getCause() != null && getCause() is CException)
			{
				return ((CException)getCause()).match(aWhy);
			}
			if (getCause() != null)
			{
				return global::java.lang.Object.instancehelper_getClass(getCause()).getName() == aWhy;
			}
			return false;
		}

		private string throwableComplementToString(global::System.Exception aThrowable)
		{
			return addThrowableComplementInSB(new global::java.lang.StringBuilder(256), aThrowable).toString();
		}

		private global::java.lang.StringBuilder addThrowableComplementInSB(global::java.lang.StringBuilder wSB, global::System.Exception aThrowable)
		{
			// Without a why part for non-CException throwables, giving "| Name ; excerpt".
			wSB.append("| ");
			wSB.append(CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(aThrowable)));
			if (aThrowable is CException)
			{
				wSB.append(" ; ").append(((CException)aThrowable).getWhyString());
			}
			wSB.append(" ; ");
			wSB.append(firstLineAndFirstLornetroOfStackInString(aThrowable));
			return wSB;
		}

		/// <summary>
		/// Only an initial StringBuilder capacity for toStringDescr; it does not limit the length.
		/// </summary>
		public virtual int getLengthOfDescr()
		{
			return 512;
		}

		public virtual global::java.lang.StringBuilder addDescrFullInSB(global::java.lang.StringBuilder aSB)
		{
			return addEDescrFullInSB(aSB, this);
		}

		public virtual global::java.lang.StringBuilder addDescrFullInSB(global::java.lang.StringBuilder aSB, char aSeparator)
		{
			return addEDescrFullInSB(aSB, this, aSeparator);
		}

		public virtual global::java.lang.StringBuilder addDescrMiniInSB(global::java.lang.StringBuilder aSB)
		{
			return addEDescrMiniInSB(aSB, this);
		}

		/// <summary>
		/// Gives "{Name , firstMessage}". When there is more than one message, all of them, the
		/// first again included, follow on '\r'-separated lines.
		/// </summary>
		public virtual global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			aSB.append('{');
			aSB.append(getName());
			aSB.append(" , ");
			aSB.append(getMessage());
			aSB.append('}');
			if (hasComplement())
			{
				aSB.append('\r');
				addMessagesInSB(aSB, '\r');
			}
			return aSB;
		}

		public virtual global::java.lang.StringBuilder addMessagesInSB(global::java.lang.StringBuilder aSB, char aSeparator)
		{
			int index = 0;
			int size = pMessages.size();
			while (index < size)
			{
				if (index > 0)
				{
					aSB.append(aSeparator);
				}
				// Appends each message through its toString.
				aSB.append(pMessages.get(index));
				index++;
			}
			return aSB;
		}

		public virtual global::java.lang.StringBuilder addFormatedMessagesInSB(global::java.lang.StringBuilder aSB, string aFormat)
		{
			int index = 0;
			int size = pMessages.size();
			while (index < size)
			{
				// Each message is formatted with aFormat and appended with no separator, so
				// aFormat must supply its own line ending.
				aSB.append(CStringFacilities.sprintf(aFormat, ((CExceptionMessage)pMessages.get(index)).toString()));
				index++;
			}
			return aSB;
		}
	}
}
