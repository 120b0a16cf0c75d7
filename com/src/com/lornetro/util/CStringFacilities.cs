/*
 * Formats values as text for the describers and traces, all through static methods with no shared
 * state. Descriptions are added to a java.lang.StringBuilder through addDescrBegin, and the
 * toStringDescr variants wrap the same calls around a new builder. Values become text through the
 * private valueOf, which follows Java's String.valueOf forms. Times are Java milliseconds since
 * 1970: toDateTime and formatTime turn them into local date texts, and stringTimeToLong reads such
 * texts back into milliseconds.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;

namespace com.lornetro.util
{
	/// <summary>
	/// String helpers: the descriptions " id=[value]" of the describers, padding and alignment,
	/// hexadecimal dumps and the compact date texts (AAAA year, MM month, JJ day, HH hour, MM
	/// minutes, SS seconds, mmm milliseconds) read and written by the com classes.
	/// </summary>
	public class CStringFacilities : java.lang.Object
	{
		public const char DESCR_SPACE = ' ';

		public const string DESCR_VALUE_BEGIN = "=[";

		public const char DESCR_VALUE_END = ']';

		/// <summary>
		/// Written wherever a null value, id table or buffer is shown.
		/// </summary>
		internal const string NULL_STR = "null";

		private const string HEXA_CHARS = "0123456789ABCDEF";

		/// <summary>
		/// Membership sets for isCharPonctuation and isCharSigne, checked by IndexOf.
		/// </summary>
		private const string PONCTUATION_CHARS = ".,;:!?'\"()[]{}";

		private const string SIGNE_CHARS = "+-*/=<>%&|^~#@$_\\";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CStringFacilities()
		{
		}

		// Java's String.valueOf for any value.
		private static string valueOf(object aValue)
		{
			if (aValue == null)
			{
				return NULL_STR;
			}
			if (aValue is string)
			{
				return (string)aValue;
			}
			// Checked before the general case so that a bool gives Java's "true" and not .NET's
			// "True".
			if (aValue is bool)
			{
				return ((bool)aValue) ? "true" : "false";
			}
			// Java-style objects use their own toString, which is checked before the exception and
			// fallback branches.
			if (aValue is java.lang.Object)
			{
				return ((java.lang.Object)aValue).toString();
			}
			// An exception gives its full class name, plus ": message" when there is one.
			if (aValue is System.Exception)
			{
				System.Exception ex = (System.Exception)aValue;
				return (ex.Message != null) ? (ex.GetType().FullName + ": " + ex.Message) : ex.GetType().FullName;
			}
			return aValue.ToString();
		}

		// " id=[" : the space only when the buffer holds text that does not end a line.
		private static StringBuilder addDescrBegin(StringBuilder aSB, string aId)
		{
			int length = aSB.length();
			// A space is added only when the builder already has text on the current line. An
			// empty builder with id "a" and value 5 gives "a=[5]". After "x=[1]" the same call
			// gives "x=[1] a=[5]".
			if (length > 0 && aSB.charAt(length - 1) != '\n')
			{
				aSB.append(DESCR_SPACE);
			}
			if (aId != null)
			{
				aSB.append(aId);
			}
			return aSB.append(DESCR_VALUE_BEGIN);
		}

		/// <summary>
		/// Appends " id=[v1][v2]...".
		/// </summary>
		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, params object[] aValues)
		{
			addDescrBegin(aSB, aId);
			// A null or empty array gives "id=[]". Values 1 and 2 give "id=[1][2]", each later
			// value closing the previous bracket.
			if (aValues != null)
			{
				for (int i = 0; i < aValues.Length; i++)
				{
					if (i > 0)
					{
						aSB.append(DESCR_VALUE_END).append('[');
					}
					aSB.append(valueOf(aValues[i]));
				}
			}
			return aSB.append(DESCR_VALUE_END);
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, string aValue)
		{
			// A null value shows as "null", and a null id leaves just "=[value]".
			return addDescrBegin(aSB, aId).append(aValue ?? NULL_STR).append(DESCR_VALUE_END);
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, int aValue)
		{
			// Numbers and chars use Java's String.valueOf text before reaching the string
			// overload.
			return addInStringDescr(aSB, aId, java.lang.String.valueOf(aValue));
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, long aValue)
		{
			return addInStringDescr(aSB, aId, java.lang.String.valueOf(aValue));
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, bool aValue)
		{
			return addInStringDescr(aSB, aId, aValue ? "true" : "false");
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, char aValue)
		{
			return addInStringDescr(aSB, aId, java.lang.String.valueOf(aValue));
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, double aValue)
		{
			return addInStringDescr(aSB, aId, java.lang.String.valueOf(aValue));
		}

		/// <summary>
		/// " id=[" then the description the object adds itself, then "]".
		/// </summary>
		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, IDescriber aDescriber)
		{
			addDescrBegin(aSB, aId);
			if (aDescriber == null)
			{
				aSB.append(NULL_STR);
			}
			else
			{
				// The describer writes into the same builder, so its own nested descriptions end
				// up inside these brackets.
				aDescriber.addDescrInSB(aSB);
			}
			return aSB.append(DESCR_VALUE_END);
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, System.Exception e)
		{
			return addInStringDescr(aSB, aId, (e != null) ? CException.eMiniInString(e) : NULL_STR);
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, object aValue)
		{
			// The order matters: an object that is both an IDescriber and an exception is
			// described as an IDescriber.
			if (aValue is IDescriber)
			{
				return addInStringDescr(aSB, aId, (IDescriber)aValue);
			}
			if (aValue is System.Exception)
			{
				return addInStringDescr(aSB, aId, (System.Exception)aValue);
			}
			return addInStringDescr(aSB, aId, valueOf(aValue));
		}

		/// <summary>
		/// Appends the attribute form ' name="value"'.
		/// </summary>
		public static StringBuilder addInStringAttributs(StringBuilder aSB, string aName, string aValue)
		{
			// With name "id" and value 5 this gives ' id="5"'. A null value gives ' id="null"'.
			return aSB.append(DESCR_SPACE).append(aName).append("=\"").append(aValue ?? NULL_STR).append('"');
		}

		public static StringBuilder addInStringAttributs(StringBuilder aSB, string aName, int aValue)
		{
			return addInStringAttributs(aSB, aName, java.lang.String.valueOf(aValue));
		}

		public static StringBuilder addInStringAttributs(StringBuilder aSB, string aName, long aValue)
		{
			return addInStringAttributs(aSB, aName, java.lang.String.valueOf(aValue));
		}

		public static StringBuilder addInStringAttributs(StringBuilder aSB, string aName, char aValue)
		{
			return addInStringAttributs(aSB, aName, java.lang.String.valueOf(aValue));
		}

		public static StringBuilder addInStringAttributs(StringBuilder aSB, string aName, bool aValue)
		{
			return addInStringAttributs(aSB, aName, aValue ? "true" : "false");
		}

		public static StringBuilder addInStringAttributs(StringBuilder aSB, string aName, object aValue)
		{
			return addInStringAttributs(aSB, aName, valueOf(aValue));
		}

		/// <summary>
		/// Appends the parameter form " name=value".
		/// </summary>
		public static StringBuilder addInStringParams(StringBuilder aSB, string aName, object aValue)
		{
			// Unlike the description and attribute forms, the value gets no brackets or quotes.
			return aSB.append(DESCR_SPACE).append(aName).append('=').append(valueOf(aValue));
		}

		public static string toStringDescr(string aId, string aValue)
		{
			// The 32-character capacity is only a starting size; the builder grows as needed.
			return addInStringDescr(new StringBuilder(32), aId, aValue).toString();
		}

		public static string toStringDescr(string aId, int aValue)
		{
			return addInStringDescr(new StringBuilder(32), aId, aValue).toString();
		}

		public static string toStringDescr(string aId, long aValue)
		{
			return addInStringDescr(new StringBuilder(32), aId, aValue).toString();
		}

		public static string toStringDescr(string aId, bool aValue)
		{
			return addInStringDescr(new StringBuilder(32), aId, aValue).toString();
		}

		public static string toStringDescr(string aId, object aValue)
		{
			return addInStringDescr(new StringBuilder(32), aId, aValue).toString();
		}

		public static string sprintf(string aFormat, params object[] aArgs)
		{
			return java.lang.String.format(aFormat, aArgs);
		}

		/// <summary>
		/// Simple name of the class of aObject; for a class itself, its simple name.
		/// </summary>
		public static string getClasseName(object aObject)
		{
			if (aObject == null)
			{
				return NULL_STR;
			}
			// A Java class or .NET Type gives its own name. Any other object gives the name of its
			// runtime type, which for a generic type includes the arity suffix, such as List`1.
			if (aObject is java.lang.Class)
			{
				return ((java.lang.Class)aObject).getSimpleName();
			}
			if (aObject is Type)
			{
				return ((Type)aObject).Name;
			}
			return aObject.GetType().Name;
		}

		/// <summary>
		/// Simple class name followed by '@' and the identity hash code in hexadecimal.
		/// </summary>
		public static string getClasseNameAndCode(object aObject)
		{
			if (aObject == null)
			{
				return NULL_STR;
			}
			// RuntimeHelpers.GetHashCode ignores overridden GetHashCode, so equal objects still
			// show different codes. The "x" format writes lowercase hex.
			return getClasseName(aObject) + "@" + RuntimeHelpers.GetHashCode(aObject).ToString("x");
		}

		public static StringBuilder addClasseNameInSB(StringBuilder aSB, object aObject)
		{
			return aSB.append(getClasseName(aObject));
		}

		public static string buildStringFromChar(char aChar, int aNb)
		{
			// Returns the empty string for zero or a negative count.
			return (aNb > 0) ? new string(aChar, aNb) : "";
		}

		public static string buildStringFromString(string aString, int aNb)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			// Zero or a negative count gives "". A null aString appends nothing on each turn.
			for (int i = 0; i < aNb; i++)
			{
				stringBuilder.Append(aString);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Pads aString with spaces on the right up to aLen; a longer string is cut to aLen.
		/// </summary>
		public static string alignStringToLeft(string aString, int aLen)
		{
			string value = aString ?? NULL_STR;
			if (value.Length > aLen)
			{
				// alignStringToLeft("abcdef", 4) gives "abcd". A negative length is clamped to 0,
				// giving "" instead of throwing.
				return value.Substring(0, System.Math.Max(aLen, 0));
			}
			return value.PadRight(aLen);
		}

		/// <summary>
		/// Pads aString with spaces on the left up to aLen; a longer string keeps its last aLen
		/// characters.
		/// </summary>
		public static string alignStringToRight(string aString, int aLen)
		{
			string value = aString ?? NULL_STR;
			if (value.Length > aLen)
			{
				// alignStringToRight("abcdef", 4) gives "cdef". A negative length keeps no
				// characters.
				return value.Substring(value.Length - System.Math.Max(aLen, 0));
			}
			return value.PadLeft(aLen);
		}

		public static StringBuilder addAlignStringToLeftInSB(StringBuilder aSB, string aString, int aLen)
		{
			return aSB.append(alignStringToLeft(aString, aLen));
		}

		/// <summary>
		/// Left-pads the number with zeros up to aLen digits.
		/// </summary>
		public static string padNumString(long aValue, int aLen)
		{
			return padNum2String(java.lang.String.valueOf(aValue), aLen);
		}

		public static string padNumString(int aValue, int aLen)
		{
			return padNum2String(java.lang.String.valueOf(aValue), aLen);
		}

		public static string padNum2String(string aNum, int aLen)
		{
			string number = aNum ?? "";
			if (number.StartsWith("-"))
			{
				// The sign counts in the width: padNum2String("-5", 3) pads "5" to 2 digits and
				// gives "-05".
				return "-" + padNum2String(number.Substring(1), aLen - 1);
			}
			// Numbers longer than aLen are kept whole, not cut.
			return number.PadLeft(aLen, '0');
		}

		public static int countChar(char aChar, string aString)
		{
			int count = 0;
			if (aString != null)
			{
				foreach (char ch in aString)
				{
					if (ch == aChar)
					{
						count++;
					}
				}
			}
			return count;
		}

		public static bool isCharPonctuation(char aChar)
		{
			return PONCTUATION_CHARS.IndexOf(aChar) > -1;
		}

		public static bool isCharSigne(char aChar)
		{
			return SIGNE_CHARS.IndexOf(aChar) > -1;
		}

		/// <summary>
		/// Removes the trailing white spaces and control characters.
		/// </summary>
		public static string stripRightWhiteAndControl(string aString)
		{
			if (aString == null)
			{
				return null;
			}
			int end = aString.Length;
			// Blank or control characters are removed from the end only, so an all-blank string
			// gives "".
			while (end > 0 && (char.IsWhiteSpace(aString[end - 1]) || char.IsControl(aString[end - 1])))
			{
				end--;
			}
			return aString.Substring(0, end);
		}

		/// <summary>
		/// The strings of the table separated by a comma.
		/// </summary>
		public static string stringTableToString(string[] aTable)
		{
			if (aTable == null)
			{
				return NULL_STR;
			}
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			for (int i = 0; i < aTable.Length; i++)
			{
				if (i > 0)
				{
					stringBuilder.Append(',');
				}
				stringBuilder.Append(aTable[i] ?? NULL_STR);
			}
			return stringBuilder.ToString();
		}

		public static string[] tabulizeStringVector(java.util.Vector aVector)
		{
			int count = aVector.size();
			string[] result = new string[count];
			for (int i = 0; i < count; i++)
			{
				object element = aVector.elementAt(i);
				// A null element stays null here, whereas stringTableToString writes "null" for
				// it.
				result[i] = (element != null) ? valueOf(element) : null;
			}
			return result;
		}

		public static string byteBufferBin2Hexa(byte[] aBuffer, int aOffset, int aLen)
		{
			return CBytesFacilities.byteBufferBin2Hexa(aBuffer, aOffset, aLen);
		}

		/// <summary>
		/// Each byte as two hexadecimal digits.
		/// </summary>
		public static string binCharInString2Hexa(byte[] aBuffer)
		{
			if (aBuffer == null)
			{
				return NULL_STR;
			}
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(aBuffer.Length * 2);
			foreach (byte b in aBuffer)
			{
				// High nibble first, then low: the byte 0x3C gives "3C".
				stringBuilder.Append(HEXA_CHARS[(b >> 4) & 0xF]).Append(HEXA_CHARS[b & 0xF]);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Each char of the string as hexadecimal: two digits below 256, four above.
		/// </summary>
		public static string binCharInString2Hexa(string aString)
		{
			if (aString == null)
			{
				return NULL_STR;
			}
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(aString.Length * 2);
			foreach (char c in aString)
			{
				// Each char takes two digits below 256 and four otherwise: 'A' gives "41", and
				// U+20AC gives "20AC".
				stringBuilder.Append(((int)c).ToString((c < '\u0100') ? "X2" : "X4"));
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Text then hexadecimal dump of the string, or "null".
		/// </summary>
		public static string stringBin2Hexa(string aString)
		{
			if (aString == null)
			{
				return NULL_STR;
			}
			return aString + " [" + binCharInString2Hexa(aString) + "]";
		}

		// Java time (milliseconds since 1970) to local date time.
		private static DateTime toDateTime(long aMillis)
		{
			// Uses the machine's time zone, so the same milliseconds give different texts on
			// differently configured hosts.
			return DateTimeOffset.FromUnixTimeMilliseconds(aMillis).LocalDateTime;
		}

		private static string formatTime(long aMillis, string aFormat)
		{
			// The invariant culture keeps the digits and separators independent of the current
			// culture.
			return toDateTime(aMillis).ToString(aFormat, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static long now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		public static string time2StringAAAAMMJJ(long aMillis)
		{
			return formatTime(aMillis, "yyyyMMdd");
		}

		public static string time2StringJJMMAAAA(long aMillis)
		{
			return formatTime(aMillis, "ddMMyyyy");
		}

		public static string time2StringHHMMSS(long aMillis)
		{
			return formatTime(aMillis, "HHmmss");
		}

		public static string timeToStringAAAAMMJJHHMMSS(long aMillis)
		{
			return formatTime(aMillis, "yyyyMMddHHmmss");
		}

		public static string time2StringMMSSmmm(long aMillis)
		{
			// Hours are dropped; only minutes, seconds and milliseconds remain.
			return formatTime(aMillis, "mm:ss.fff");
		}

		public static string time2StringSepAAAAMMJJ(long aMillis, char aSep)
		{
			DateTime dateTime = toDateTime(aMillis);
			// Each field is zero-padded separately, and aSep goes between year and month and
			// between month and day.
			return padNumString(dateTime.Year, 4) + aSep + padNumString(dateTime.Month, 2) + aSep + padNumString(dateTime.Day, 2);
		}

		public static string time2StringSepHHMMSSmmm(long aMillis, char aSep)
		{
			DateTime dateTime = toDateTime(aMillis);
			// aSep separates hours, minutes and seconds, while the milliseconds always follow a
			// '.'.
			return padNumString(dateTime.Hour, 2) + aSep + padNumString(dateTime.Minute, 2) + aSep + padNumString(dateTime.Second, 2) + '.' + padNumString(dateTime.Millisecond, 3);
		}

		/// <summary>
		/// A duration as days, hours, minutes, seconds and milliseconds: "JJJ HH:MM:SS.mmm".
		/// </summary>
		public static string time2StringJJJHHMMSSmmm(long aDuration)
		{
			// The sign is handled up front so that all the divisions work on a non-negative value.
			string sign = "";
			if (aDuration < 0L)
			{
				sign = "-";
				aDuration = -aDuration;
			}
			long days = aDuration / 86400000L;
			long hours = aDuration / 3600000L % 24L;
			long minutes = aDuration / 60000L % 60L;
			long seconds = aDuration / 1000L % 60L;
			long millis = aDuration % 1000L;
			// 90061001 ms is 1 day, 1 h, 1 min, 1 s and 1 ms, and gives "001 01:01:01.001". More
			// than 999 days simply adds digits.
			return sign + padNumString(days, 3) + ' ' + padNumString(hours, 2) + ':' + padNumString(minutes, 2) + ':' + padNumString(seconds, 2) + '.' + padNumString(millis, 3);
		}

		public static string getTimeStringMMSSmmm()
		{
			return time2StringMMSSmmm(now());
		}

		public static string getValueTimeStringAAAAMMJJ()
		{
			return time2StringAAAAMMJJ(now());
		}

		public static string getValueTimeStringHHMMSSmmm()
		{
			// Same fields as time2StringSepHHMMSSmmm but with no separators at all.
			return formatTime(now(), "HHmmssfff");
		}

		public static StringBuilder addTimeAAAAMMJJinSB(StringBuilder aSB, char aSep)
		{
			return aSB.append(time2StringSepAAAAMMJJ(now(), aSep));
		}

		public static StringBuilder addTimeHHMMSSmmmInSB(StringBuilder aSB, char aSep)
		{
			return aSB.append(time2StringSepHHMMSSmmm(now(), aSep));
		}

		// The digits of a date text, separators left out, read as a local time.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static long stringTimeToLong(string aTime, string aFormat)
		{
			// Only digits are kept, so a text with dashes, slashes or colons between its fields
			// reads the same as the bare digits. A null text gives "" and fails the parse below.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			if (aTime != null)
			{
				foreach (char c in aTime)
				{
					if (c >= '0' && c <= '9')
					{
						stringBuilder.Append(c);
					}
				}
			}
			DateTime dateTime;
			// TryParseExact needs exactly the digit count of aFormat, so a missing or extra field
			// throws CException. AssumeLocal reads the digits as local time.
			if (!DateTime.TryParseExact(stringBuilder.ToString(), aFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out dateTime))
			{
				throw new CException(new java.lang.StringBuilder().append("Wrong date format [").append(aTime).append("] expected [").append(aFormat).append(']').toString());
			}
			// Converts back to Java milliseconds, the inverse of toDateTime for the same time
			// zone.
			return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
		}

		public static long stringTimeAAAAmmjjToLong(string aTime)
		{
			return stringTimeToLong(aTime, "yyyyMMdd");
		}

		public static long stringTimeAAAAmmjjhhmmssToLong(string aTime)
		{
			return stringTimeToLong(aTime, "yyyyMMddHHmmss");
		}

		public static long stringTimeAAAAmmjjhhmmssmmmToLong(string aTime)
		{
			return stringTimeToLong(aTime, "yyyyMMddHHmmssfff");
		}
	}
}
