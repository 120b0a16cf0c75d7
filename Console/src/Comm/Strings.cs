/*
 * String helpers with VB-style names. LCase, UCase, LTrim and Trim return null for null input and
 * Len returns 0, while InStr, Right and Left need a non-null string.
 */
namespace BeldeLix.Console.Comm
{
    public static class Strings
    {
        public static string LCase(string str)
        {
            if (str == null) return null;
            return str.ToLower();
        }

        public static string UCase(string str)
        {
            if (str == null) return null;
            return str.ToUpper();
        }

        public static string LTrim(string str)
        {
            if (str == null) return null;
            return str.TrimStart();
        }

        public static int InStr(string str, string occurence)
        {
            // Gives a 1-based position, or -1 when absent: InStr("abc", "c") is 3.
            if (str.IndexOf(occurence) < 0) return -1;
            return str.IndexOf(occurence) + 1;
        }

        public static int Len(string str)
        {
            if (str == null) return 0;
            return str.Length;
        }

        public static string Right(string str, int num)
        {
            // Right("abcdef", 2) is "ef". A count longer than the string returns the string whole,
            // as Left does too.
            if (str.Length < num) return str;
            return str.Substring(str.Length - (num));
        }
        public static string Left(string str, int num)
        {
            if (str.Length < num) return str;
            return str.Substring(0, num);
        }
        public static string Trim(string str)
        {
            if (str == null) return null;
            return str.Trim();
        }
    }
}
