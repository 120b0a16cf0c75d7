/*
 * Static helpers for Java-library strings: padding and truncation to a fixed width, trimming
 * against configurable character sets, cutting text around a delimiter, parsing numbers with a
 * fallback value or as a validity test, turning booleans into word pairs and back, and joining or
 * splitting string lists. The class holds no mutable state; it shares only string constants. The
 * whitespace set drives trimming, and a separate separator set drives word capitalization. Many
 * overloads only convert their arguments and delegate, so each behavior lives in one method:
 * char-delimiter versions call the string versions, and every trim goes through the three-argument
 * strFullTrim.
 */
namespace com.lornetro.util
{
    public class CXStringUtils : global::java.lang.Object
    {
        public const string EMPTY = "";
        /// <summary>
        /// The default trim set: space, tab, newline and carriage return. It is used by
        /// strFullTrim, isTrimableChar and, through that, by both isTrimable overloads.
        /// </summary>
        private const string TRIMABLE_CHARS = " \t\n\r";
        /// <summary>
        /// The same set as TRIMABLE_CHARS without the space, so strFullTrimKeepingFrefixSpaces can
        /// strip leading control characters while keeping the indentation.
        /// </summary>
        private const string TRIMABLE_CONTROL = "\t\n\r";
        /// <summary>
        /// Characters that end a word for toFirstCharUpperCase: whitespace plus the listed
        /// punctuation and symbols. A character found anywhere in this string counts as a
        /// separator.
        /// </summary>
        private const string WORD_SPARATOR_CHARS = " \t\n\r./§?,;:!%¨^$£¤*µ=+&\"#'{([-|`\\^@)]=}+°";
        public const string UNICODE_PREFIX = "\\u";
        /// <summary>
        /// These word pairs are what the boolTo* methods return, and strToBoolean accepts the
        /// true-side words of each pair.
        /// </summary>
        public const string VAL_FALSE = "false";
        public const string VAL_KO = "ko";
        public const string VAL_NO = "no";
        public const string VAL_OFF = "off";
        public const string VAL_OK = "ok";
        public const string VAL_ON = "on";
        public const string VAL_TRUE = "true";
        public const string VAL_YES = "yes";

        /// <summary>
        /// Replaces every non-overlapping occurrence of aWhat, working from the end of the string
        /// so earlier indices in the builder stay valid after each replacement. Null or empty aStr
        /// or aWhat, or a null aBy, returns aStr unchanged.
        /// </summary>
        public static string strReplaceAll(string aStr, string aWhat, string aBy)
        {
            if (aStr != null && global::java.lang.String.instancehelper_length(aStr) != 0
                && aWhat != null && global::java.lang.String.instancehelper_length(aWhat) != 0
                && aBy != null)
            {
                global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder(aStr);
                int whatLength = global::java.lang.String.instancehelper_length(aWhat);
                // Matches are always searched in the untouched aStr, never in the builder, so
                // replacement text that contains aWhat is not matched again.
                int index = global::java.lang.String.instancehelper_lastIndexOf(aStr, aWhat);
                int limit = global::java.lang.String.instancehelper_length(aStr);
                while (index != -1 && index <= limit)
                {
                    sb.replace(index, index + whatLength, aBy);
                    // The next match must start at least whatLength before this one, which rules
                    // out overlaps. For example, "a-b-c" with "-" replaced by "+": a match at 3
                    // gives limit 2, the next match is at 1, limit becomes 0, no match remains,
                    // and the result is "a+b+c". For "aaa" with "aa", the only replacement is at
                    // index 1.
                    limit = index - whatLength;
                    index = global::java.lang.String.instancehelper_lastIndexOf(aStr, aWhat, limit);
                }
                return sb.toString();
            }
            return aStr;
        }

        /// <summary>
        /// Builds a string of aLen copies of aChar, for example ('0', 3) gives "000". A zero or
        /// negative length gives the empty string.
        /// </summary>
        public static string strFromChar(char aChar, int aLen)
        {
            if (aLen < 1)
            {
                return "";
            }
            if (aLen == 1)
            {
                return global::java.lang.String.valueOf(aChar);
            }
            char[] array = new char[aLen];
            for (int i = 0; i < aLen; i++)
            {
                array[i] = aChar;
            }
            return global::java.lang.String.valueOf(array);
        }

        /// <summary>
        /// Keeps each character whose code is at or above aCharLimit (the bound is inclusive) and
        /// drops the rest, in order. Null or empty input is returned as is.
        /// </summary>
        public static string strKeepCharGreaterThan(string aStr, char aCharLimit)
        {
            int length = aStr == null ? 0 : global::java.lang.String.instancehelper_length(aStr);
            if (length < 1)
            {
                return aStr;
            }
            global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                char ch = global::java.lang.String.instancehelper_charAt(aStr, i);
                if (ch >= aCharLimit)
                {
                    sb.append(ch);
                }
            }
            return sb.toString();
        }

        /// <summary>
        /// True when every character is a digit in the sense of Character.isDigit, which also
        /// accepts non-ASCII digits. Signs, decimal points and spaces make it false. The empty
        /// string gives true because the loop never runs, and null gives false.
        /// </summary>
        public static bool isNumeric(string aStr)
        {
            if (aStr == null)
            {
                return false;
            }
            int length = global::java.lang.String.instancehelper_length(aStr);
            for (int i = 0; i < length; i++)
            {
                if (!global::java.lang.Character.isDigit(global::java.lang.String.instancehelper_charAt(aStr, i)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns -1 for null, so callers can tell a missing string from one with zero
        /// occurrences.
        /// </summary>
        public static int countChar(string aString, char aChar)
        {
            if (aString == null)
            {
                return -1;
            }
            int count = 0;
            int length = global::java.lang.String.instancehelper_length(aString);
            for (int i = 0; i < length; i++)
            {
                if (global::java.lang.String.instancehelper_charAt(aString, i) == aChar)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Left-pads the decimal form of aValue with '0' to aLen, for example (42, 5) gives
        /// "00042". Longer values keep only their last aLen digits, so (123456, 4) gives "3456".
        /// </summary>
        public static string strAdjustRight(long aValue, int aLen)
        {
            return strAdjustRight(global::java.lang.String.valueOf(aValue), aLen, '0');
        }

        public static string boolToOkKo(bool aBool)
        {
            return aBool ? VAL_OK : VAL_KO;
        }

        public static string boolToOnOff(bool aBool)
        {
            return aBool ? VAL_ON : VAL_OFF;
        }

        public static string boolToTrueFalse(bool aBool)
        {
            return aBool ? VAL_TRUE : VAL_FALSE;
        }

        public static string boolToYesNo(bool aBool)
        {
            return aBool ? VAL_YES : VAL_NO;
        }

        /// <summary>
        /// Integer.parseInt rejects surrounding spaces, decimals and values outside the int range.
        /// Any exception, including one for null input, gives aDefValue.
        /// </summary>
        public static int strToInt(string aStr, int aDefValue)
        {
            try
            {
                return global::java.lang.Integer.parseInt(aStr);
            }
            catch (global::System.Exception)
            {
                return aDefValue;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive against "yes", "on", "ok" and "true", so "TRUE" or
        /// " yes" give false. Null or any other text also gives false.
        /// </summary>
        public static bool strToBoolean(string aStr)
        {
            return aStr != null
                && (global::java.lang.String.instancehelper_equals(aStr, VAL_YES)
                    || global::java.lang.String.instancehelper_equals(aStr, VAL_ON)
                    || global::java.lang.String.instancehelper_equals(aStr, VAL_OK)
                    || global::java.lang.String.instancehelper_equals(aStr, VAL_TRUE));
        }

        /// <summary>
        /// Returns the text after the last occurrence of aDelim, for example "a.b.c" with "." gives
        /// "c". The result is empty when either argument is null, when the delimiter is absent, or
        /// when it ends the string.
        /// </summary>
        public static string strRightBack(string aStr, string aDelim)
        {
            string result = "";
            if (aStr != null && aDelim != null)
            {
                int index = global::java.lang.String.instancehelper_lastIndexOf(aStr, aDelim);
                if (index != -1 && index != global::java.lang.String.instancehelper_length(aStr) - 1)
                {
                    result = global::java.lang.String.instancehelper_substring(aStr, index + global::java.lang.String.instancehelper_length(aDelim));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the text before the last occurrence of aDelim, for example "a.b.c" with "."
        /// gives "a.b". The result is empty when the delimiter is absent or starts the string.
        /// </summary>
        public static string strLeftBack(string aStr, string aDelim)
        {
            string result = "";
            if (aStr != null && aDelim != null)
            {
                int index = global::java.lang.String.instancehelper_lastIndexOf(aStr, aDelim);
                if (index != -1 && index != 0)
                {
                    result = global::java.lang.String.instancehelper_substring(aStr, 0, index);
                }
            }
            return result;
        }

        public static string strFullTrim(string aStr)
        {
            return strFullTrim(aStr, TRIMABLE_CHARS);
        }

        /// <summary>
        /// Right-aligns aValue in exactly aLen characters. Shorter values get aLeadingChar copies
        /// on the left, for example ("7", 3, ' ') gives "  7". Longer values keep their last aLen
        /// characters.
        /// </summary>
        public static string strAdjustRight(string aValue, int aLen, char aLeadingChar)
        {
            int length = global::java.lang.String.instancehelper_length(aValue);
            if (length < aLen)
            {
                return new global::java.lang.StringBuilder().append(strFromChar(aLeadingChar, aLen - length)).append(aValue).toString();
            }
            if (length > aLen)
            {
                return global::java.lang.String.instancehelper_substring(aValue, global::java.lang.String.instancehelper_length(aValue) - aLen);
            }
            return aValue;
        }

        /// <summary>
        /// Pads on the right with aLeadingChar, for example ("ab", 4, '.') gives "ab..".
        /// Truncation, as in strAdjustRight, keeps the last aLen characters: ("abcdef", 3, ' ')
        /// gives "def".
        /// </summary>
        public static string strAdjustLeft(string aValue, int aLen, char aLeadingChar)
        {
            int length = global::java.lang.String.instancehelper_length(aValue);
            if (length < aLen)
            {
                return new global::java.lang.StringBuilder().append(aValue).append(strFromChar(aLeadingChar, aLen - length)).toString();
            }
            if (length > aLen)
            {
                return global::java.lang.String.instancehelper_substring(aValue, global::java.lang.String.instancehelper_length(aValue) - aLen);
            }
            return aValue;
        }

        /// <summary>
        /// Returns the text before the first occurrence of aDelim, for example "key=val=x" with "="
        /// gives "key". The result is empty if the delimiter is missing or at index 0.
        /// </summary>
        public static string strLeft(string aStr, string aDelim)
        {
            string result = "";
            if (aStr != null && aDelim != null)
            {
                int index = global::java.lang.String.instancehelper_indexOf(aStr, aDelim);
                if (index != -1 && index != 0)
                {
                    result = global::java.lang.String.instancehelper_substring(aStr, 0, index);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the text after the first occurrence of aDelim, for example "key=val=x" with "="
        /// gives "val=x". The result is empty if the delimiter is missing or is the last character.
        /// </summary>
        public static string strRight(string aStr, string aDelim)
        {
            string result = "";
            if (aStr != null && aDelim != null)
            {
                int index = global::java.lang.String.instancehelper_indexOf(aStr, aDelim);
                if (index != -1 && index != global::java.lang.String.instancehelper_length(aStr) - 1)
                {
                    result = global::java.lang.String.instancehelper_substring(aStr, index + global::java.lang.String.instancehelper_length(aDelim));
                }
            }
            return result;
        }

        public static string strRightBack(string aStr, char aDelim)
        {
            return strRightBack(aStr, global::java.lang.String.valueOf(aDelim));
        }

        public static string strLeftBack(string aStr, char aDelim)
        {
            return strLeftBack(aStr, global::java.lang.String.valueOf(aDelim));
        }

        /// <summary>
        /// Captures the full printed stack trace of e, including causes as printStackTrace writes
        /// them, as one multi-line string, for example for logging.
        /// </summary>
        public static string getExceptionStack(global::System.Exception e)
        {
            global::java.io.StringWriter writer = new global::java.io.StringWriter();
            global::java.lang.Throwable.instancehelper_printStackTrace(e, new global::java.io.PrintWriter(writer));
            return writer.toString();
        }

        /// <summary>
        /// True when every character in the half-open range [aOffset, aOffsetEnd) is in
        /// TRIMABLE_CHARS. An empty range gives true, and null gives false.
        /// </summary>
        public static bool isTrimable(string aValue, int aOffset, int aOffsetEnd)
        {
            if (aValue == null)
            {
                return false;
            }
            for (int i = aOffset; i < aOffsetEnd; i++)
            {
                if (!isTrimableChar(global::java.lang.String.instancehelper_charAt(aValue, i)))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool isTrimableChar(char aChar)
        {
            return global::java.lang.String.instancehelper_indexOf(TRIMABLE_CHARS, (int)aChar) != -1;
        }

        /// <summary>
        /// A null set falls back to the default whitespace set. The same set is then stripped from
        /// both ends.
        /// </summary>
        public static string strFullTrim(string aStr, string aBadChars)
        {
            if (aBadChars == null)
            {
                aBadChars = TRIMABLE_CHARS;
            }
            return strFullTrim(aStr, aBadChars, aBadChars);
        }

        /// <summary>
        /// Strips leading characters found in aBadCharsPrefix, then trailing characters found in
        /// aBadCharsSuffix. A null set leaves that side untouched, and null or empty aStr is
        /// returned unchanged.
        /// </summary>
        public static string strFullTrim(string aStr, string aBadCharsPrefix, string aBadCharsSuffix)
        {
            if (aStr != null && global::java.lang.String.instancehelper_length(aStr) != 0)
            {
                if (aBadCharsPrefix != null)
                {
                    int length = global::java.lang.String.instancehelper_length(aStr);
                    int start = 0;
                    while (start < length && global::java.lang.String.instancehelper_indexOf(aBadCharsPrefix, (int)global::java.lang.String.instancehelper_charAt(aStr, start)) != -1)
                    {
                        start++;
                    }
                    if (start > 0)
                    {
                        aStr = global::java.lang.String.instancehelper_substring(aStr, start, length);
                    }
                }
                // The length is checked again because the prefix pass may already have consumed
                // the whole string, for example "\t\n" with the default set.
                if (aBadCharsSuffix != null && global::java.lang.String.instancehelper_length(aStr) != 0)
                {
                    int length = global::java.lang.String.instancehelper_length(aStr);
                    int end = length - 1;
                    // end ends as the index of the last kept character, or -1 when every remaining
                    // character is in the suffix set, which yields "".
                    while (end >= 0 && global::java.lang.String.instancehelper_indexOf(aBadCharsSuffix, (int)global::java.lang.String.instancehelper_charAt(aStr, end)) != -1)
                    {
                        end--;
                    }
                    if (end < length - 1)
                    {
                        aStr = global::java.lang.String.instancehelper_substring(aStr, 0, end + 1);
                    }
                }
            }
            return aStr;
        }

        public static bool isWordSeparatorChar(char aChar)
        {
            return global::java.lang.String.instancehelper_indexOf(WORD_SPARATOR_CHARS, (int)aChar) != -1;
        }

        /// <summary>
        /// Joins the items in iteration order, with aSeparator placed only between items, for
        /// example [a, b, c] with ";" gives "a;b;c". A null or empty list gives "". Each element is
        /// cast to string, so non-string elements throw.
        /// </summary>
        public static string stringListToString(global::java.util.List aStringList, string aSeparator)
        {
            if (aStringList == null || aStringList.size() == 0)
            {
                return "";
            }
            global::java.lang.StringBuilder sb = new global::java.lang.StringBuilder(256);
            int count = 0;
            global::java.util.Iterator iterator = aStringList.iterator();
            while (iterator.hasNext())
            {
                string item = (string)iterator.next();
                if (count > 0)
                {
                    sb.append(aSeparator);
                }
                sb.append(item);
                count++;
            }
            return sb.toString();
        }

        /// <summary>
        /// The format uses Java String.format syntax such as %s and %d. The same builder is
        /// returned so calls can be chained.
        /// </summary>
        public static global::java.lang.StringBuilder appendInSB(global::java.lang.StringBuilder aSB, string aFormat, params object[] aArgs)
        {
            return aSB.append(global::java.lang.String.format(aFormat, aArgs));
        }

        /// <summary>
        /// True when the whole string contains only space, tab, newline or carriage return. The
        /// empty string counts as trimable, and null does not.
        /// </summary>
        public static bool isTrimable(string aValue)
        {
            string text = aValue;
            return text != null && isTrimable(aValue, 0, global::java.lang.String.instancehelper_length(aValue));
        }

        /// <summary>
        /// Only tabs and line breaks are stripped at the start, while spaces are kept; the end
        /// loses every whitespace character. For example "\t  ab \n" gives "  ab".
        /// </summary>
        public static string strFullTrimKeepingFrefixSpaces(string aStr)
        {
            string trimableControl = TRIMABLE_CONTROL;
            string trimableChars = TRIMABLE_CHARS;
            return strFullTrim(aStr, trimableControl, trimableChars);
        }

        /// <summary>
        /// Each strIs* method checks the format and the range of its type, so "40000" passes
        /// strIsInt but fails strIsShort. Null or malformed text gives false.
        /// </summary>
        public static bool strIsInt(string aStr)
        {
            try
            {
                global::java.lang.Integer.parseInt(aStr);
                return true;
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        public static bool strIsLong(string aStr)
        {
            try
            {
                global::java.lang.Long.parseLong(aStr);
                return true;
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        public static bool strIsShort(string aStr)
        {
            try
            {
                global::java.lang.Short.parseShort(aStr);
                return true;
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses 'A' as an inclusive lower bound on character codes. Letters of both cases survive,
        /// and so do codes above 'A' such as '[', '_' or '~'. Digits, spaces and most punctuation
        /// are removed.
        /// </summary>
        public static string strKeapOnlyAlpha(string aStr)
        {
            return strKeepCharGreaterThan(aStr, 'A');
        }

        public static string strLeft(string aStr, char aDelim)
        {
            return strLeft(aStr, global::java.lang.String.valueOf(aDelim));
        }

        public static string strRight(string aStr, char aDelim)
        {
            return strRight(aStr, global::java.lang.String.valueOf(aDelim));
        }

        /// <summary>
        /// Double.parseDouble ignores surrounding whitespace and accepts forms such as "1e3", "NaN"
        /// or "Infinity". Null or unparsable text gives aDefValue.
        /// </summary>
        public static double strToDouble(string aStr, double aDefValue)
        {
            try
            {
                return global::java.lang.Double.parseDouble(aStr);
            }
            catch (global::System.Exception)
            {
                return aDefValue;
            }
        }

        /// <summary>
        /// Appends, for each character, its code in lowercase hex without leading zeros, followed
        /// by "00". For example "AB" gives "41004200", and "\n" gives "a00".
        /// </summary>
        public static string strtoHexadecimal(string aStr)
        {
            string text = "";
            for (int num = 0; num < global::java.lang.String.instancehelper_length(aStr); num++)
            {
                text = new global::java.lang.StringBuilder().append(text)
                    .append(global::java.lang.Integer.toHexString((int)global::java.lang.String.instancehelper_charAt(aStr, num)))
                    .append("00").toString();
            }
            return text;
        }

        /// <summary>
        /// The separator is passed to Java's split as a regular expression, so characters such as
        /// "." or "|" must be escaped, and trailing empty fields are dropped. Null input gives an
        /// empty list, but "" gives a list holding one empty string.
        /// </summary>
        public static global::java.util.List strToList(string aSourceStr, string separateurChar)
        {
            global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
            if (aSourceStr != null)
            {
                string[] parts = global::java.lang.String.instancehelper_split(aSourceStr, separateurChar);
                foreach (string part in parts)
                {
                    arrayList.add(part);
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Follows the same fallback rule as strToInt, using the long range for parsing.
        /// </summary>
        public static long strToLong(string aStr, long aDefValue)
        {
            try
            {
                return global::java.lang.Long.parseLong(aStr);
            }
            catch (global::System.Exception)
            {
                return aDefValue;
            }
        }

        /// <summary>
        /// Values outside the short range, such as "40000", make parseShort throw, and then
        /// aDefValue is returned.
        /// </summary>
        public static short strToShort(string aStr, short aDefValue)
        {
            try
            {
                return global::java.lang.Short.parseShort(aStr);
            }
            catch (global::System.Exception)
            {
                return aDefValue;
            }
        }

        /// <summary>
        /// Upper-cases the first character of each run of non-separator characters and leaves every
        /// other character as it was, so "hello world-foo" gives "Hello World-Foo" and "mIXed"
        /// gives "MIXed". Null gives null.
        /// </summary>
        public static string toFirstCharUpperCase(string aText)
        {
            if (aText == null)
            {
                return null;
            }
            int length = global::java.lang.String.instancehelper_length(aText);
            if (length == 0)
            {
                return aText;
            }
            char[] array = global::java.lang.String.instancehelper_toCharArray(aText);
            // inWord is false at the start and after each separator, so the next non-separator
            // character is treated as the start of a word.
            bool inWord = false;
            for (int i = 0; i < length; i++)
            {
                char ch = array[i];
                if (isWordSeparatorChar(ch))
                {
                    if (inWord)
                    {
                        inWord = false;
                    }
                }
                else if (!inWord)
                {
                    array[i] = global::java.lang.Character.toUpperCase(ch);
                    inWord = true;
                }
            }
            return global::java.lang.String.newhelper(array);
        }

        /// <summary>
        /// Turns null into "" so callers never receive null. When trim is true, Java String.trim
        /// removes leading and trailing characters with codes up to and including the space.
        /// </summary>
        public static string notEmpty(string str, bool trim)
        {
            if (str == null)
            {
                return "";
            }
            if (trim)
            {
                str = global::java.lang.String.instancehelper_trim(str);
            }
            return str;
        }

        /// <summary>
        /// Uses a bare comma with no space, so [a, b] gives "a,b".
        /// </summary>
        public static string stringListToString(global::java.util.List aStringList)
        {
            return stringListToString(aStringList, ",");
        }
    }
}
