/*
 * Holds one reply message as an integer type code and a text, and renders it in four ways: the
 * typed one-line form built by toTypedMess and parsed back by the string constructor, a labelled
 * description for a StringBuilder, the same labels for a trace buffer, and an XML element that
 * also carries the message's index in its list. The type is not checked against the TYP_
 * constants, so any integer survives the round trip and is printed as TYP followed by the number.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using java.lang;

namespace com.lornetro.util.reply
{
	/// <summary>
	/// One message of a reply: a type (error, info, warning ...) and a text. The typed form
	/// "type:text" is the one-line text read back by the CReplyMessage(string) constructor.
	/// </summary>
	public class CReplyMessage : java.lang.Object, IDescriber, ITraceDescriber
	{
		public const int TYP_ERROR = 1;

		public const int TYP_INFO = 2;

		public const int TYP_WARNING = 3;

		public const int TYP_STOP = 4;

		public const int TYP_TECHNIC = 5;

		public const int TYP_WEBSERVER = 98;

		public const int TYP_ABORT = 99;

		public const char TYPED_SEPARATOR = ':';

		internal const string LIB_TYP = "Typ";

		internal const string LIB_MESS = "Mess";

		private const string TAG_MESSAGE = "MESSAGE";

		private const string ATTRIB_IDX = "IDX";

		private const string ATTRIB_TYP = "TYP";

		/// <summary>
		/// Any integer is kept, including ones no TYP_ constant names; getTypeInString and the
		/// typed form both cope with that.
		/// </summary>
		private int pTyp;

		private string pMess;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReplyMessage(int aTyp, string aMess)
		{
			pTyp = aTyp;
			pMess = aMess;
		}

		/// <summary>
		/// Reads the typed form "type:text"; a text without a numeric type before ':' is an info
		/// message holding the whole text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReplyMessage(string aTypedMessage)
		{
			pTyp = TYP_INFO;
			pMess = aTypedMessage;
			if (aTypedMessage != null)
			{
				// Only the first ':' counts, so in "1:a:b" the type is 1 and the text is "a:b";
				// sepPos must be above 0, so ":x" stays a whole info text.
				int sepPos = aTypedMessage.IndexOf(TYPED_SEPARATOR);
				int typ;
				// The type part is trimmed before parsing but the text after the separator is kept
				// as is: " 3 : Disk" gives type 3 and text " Disk". A non-numeric prefix such as
				// "x:y" leaves the defaults set above.
				if (sepPos > 0 && int.TryParse(aTypedMessage.Substring(0, sepPos).Trim(), out typ))
				{
					pTyp = typ;
					pMess = aTypedMessage.Substring(sepPos + 1);
				}
			}
		}

		public virtual object clone()
		{
			// Both fields are an int and an immutable string, so the shallow copy shares nothing
			// that could change.
			return MemberwiseClone();
		}

		public virtual int getTyp()
		{
			return pTyp;
		}

		public virtual string getMess()
		{
			return pMess;
		}

		public virtual bool isTyp(int aTyp)
		{
			return pTyp == aTyp;
		}

		public virtual bool isErrorMessage()
		{
			return isTyp(TYP_ERROR);
		}

		public virtual bool isAbortMessage()
		{
			return isTyp(TYP_ABORT);
		}

		public virtual bool isWebServerMessage()
		{
			return isTyp(TYP_WEBSERVER);
		}

		/// <summary>
		/// An error or an abort message.
		/// </summary>
		public virtual bool isStrongMess()
		{
			return isErrorMessage() || isAbortMessage();
		}

		public virtual string getTypeInString()
		{
			switch (pTyp)
			{
			case TYP_ERROR:
				return "ERROR";
			case TYP_INFO:
				return "INFO";
			case TYP_WARNING:
				return "WARNING";
			case TYP_STOP:
				return "STOP";
			case TYP_TECHNIC:
				return "TECHNIC";
			case TYP_WEBSERVER:
				return "WEBSERVER";
			case TYP_ABORT:
				return "ABORT";
			default:
				// Unnamed codes print as "TYP" and the number, e.g. 42 gives "TYP42".
				return new java.lang.StringBuilder().append("TYP").append(pTyp).toString();
			}
		}

		public virtual string toTypedMess()
		{
			return new java.lang.StringBuilder().append(pTyp).append(TYPED_SEPARATOR).append(pMess).toString();
		}

		public virtual int getLengthOfDescr()
		{
			// Capacity hint only: 32 characters for labels and type name plus the text length, 0
			// for a null text.
			return 32 + ((pMess != null) ? pMess.Length : 0);
		}

		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_TYP, getTypeInString());
			CStringFacilities.addInStringDescr(aSB, LIB_MESS, pMess);
			return aSB;
		}

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LIB_TYP, new string[] { getTypeInString() });
			aTB.appendDescr(LIB_MESS, new string[] { pMess });
			return aTB;
		}

		public virtual string toStringDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}

		/// <summary>
		/// The description preceded by the index of the message in its list: "[idx] ...".
		/// </summary>
		public virtual string toStringDescr(int aIdx)
		{
			// The 8 extra characters leave room for the "[idx]" prefix.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(8 + getLengthOfDescr());
			stringBuilder.append('[').append(aIdx).append(']');
			return addDescrInSB(stringBuilder).toString();
		}

		public override string toString()
		{
			return toStringDescr();
		}

		/// <summary>
		/// &lt;MESSAGE IDX="i" TYP="t"&gt;text&lt;/MESSAGE&gt;
		/// </summary>
		public virtual string buildXml(int aIdx)
		{
			string aListAttributs = CXmlFacilities.genXmlOneAttribFlow(ATTRIB_IDX, java.lang.String.valueOf(aIdx)) + CXmlFacilities.genXmlOneAttribFlow(ATTRIB_TYP, java.lang.String.valueOf(pTyp));
			return CXmlFacilities.genXmlOneTagFlow(TAG_MESSAGE, aListAttributs, pMess);
		}
	}
}
