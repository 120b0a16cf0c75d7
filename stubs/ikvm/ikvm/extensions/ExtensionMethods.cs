// Stand-in for ikvm.extensions.ExtensionMethods: the Java methods of java.lang.Object, String and
// Throwable as extension methods on any .NET object, string and exception.
using System;

namespace ikvm.extensions
{
	public static class ExtensionMethods
	{
		public static java.lang.Class getClass(this object obj) => java.lang.Object.instancehelper_getClass(obj);

		public static string toString(this object obj) => java.lang.Object.instancehelper_toString(obj);

		public static bool equals(this object obj, object other) => java.lang.Object.instancehelper_equals(obj, other);

		public static int hashCode(this object obj) => java.lang.Object.instancehelper_hashCode(obj);

		public static void notify(this object obj) => java.lang.Object.instancehelper_notify(obj);

		public static void notifyAll(this object obj) => java.lang.Object.instancehelper_notifyAll(obj);

		public static void wait(this object obj) => java.lang.Object.instancehelper_wait(obj);

		public static void wait(this object obj, long timeout) => java.lang.Object.instancehelper_wait(obj, timeout);

		public static string getMessage(this Exception e) => java.lang.Throwable.instancehelper_getMessage(e);

		public static string getLocalizedMessage(this Exception e) => java.lang.Throwable.instancehelper_getLocalizedMessage(e);

		public static java.lang.Throwable getCause(this Exception e) => java.lang.Throwable.instancehelper_getCause(e);

		public static void printStackTrace(this Exception e) => java.lang.Throwable.instancehelper_printStackTrace(e);

		public static java.lang.StackTraceElement[] getStackTrace(this Exception e) => java.lang.Throwable.instancehelper_getStackTrace(e);

		public static java.lang.Throwable initCause(this Exception e, Exception cause) => java.lang.Throwable.instancehelper_initCause(e, cause);

		public static void addSuppressed(this Exception e, Exception exception) => java.lang.Throwable.instancehelper_addSuppressed(e, exception);

		public static int length(this string s) => java.lang.String.instancehelper_length(s);

		public static bool isEmpty(this string s) => java.lang.String.instancehelper_isEmpty(s);

		public static char charAt(this string s, int index) => java.lang.String.instancehelper_charAt(s, index);

		public static string substring(this string s, int begin) => java.lang.String.instancehelper_substring(s, begin);

		public static string substring(this string s, int begin, int end) => java.lang.String.instancehelper_substring(s, begin, end);

		public static int indexOf(this string s, int ch) => java.lang.String.instancehelper_indexOf(s, ch);

		public static int indexOf(this string s, int ch, int from) => java.lang.String.instancehelper_indexOf(s, ch, from);

		public static int indexOf(this string s, string str) => java.lang.String.instancehelper_indexOf(s, str);

		public static int indexOf(this string s, string str, int from) => java.lang.String.instancehelper_indexOf(s, str, from);

		public static int lastIndexOf(this string s, int ch) => java.lang.String.instancehelper_lastIndexOf(s, ch);

		public static int lastIndexOf(this string s, string str) => java.lang.String.instancehelper_lastIndexOf(s, str);

		public static string trim(this string s) => java.lang.String.instancehelper_trim(s);

		public static bool startsWith(this string s, string prefix) => java.lang.String.instancehelper_startsWith(s, prefix);

		public static bool endsWith(this string s, string suffix) => java.lang.String.instancehelper_endsWith(s, suffix);

		public static bool equalsIgnoreCase(this string s, string other) => java.lang.String.instancehelper_equalsIgnoreCase(s, other);

		public static string toLowerCase(this string s) => java.lang.String.instancehelper_toLowerCase(s);

		public static string toUpperCase(this string s) => java.lang.String.instancehelper_toUpperCase(s);

		public static byte[] getBytes(this string s) => java.lang.String.instancehelper_getBytes(s);

		public static byte[] getBytes(this string s, string charsetName) => java.lang.String.instancehelper_getBytes(s, charsetName);

		public static string replace(this string s, char oldChar, char newChar) => java.lang.String.instancehelper_replace(s, oldChar, newChar);

		public static string replace(this string s, java.lang.CharSequence target, java.lang.CharSequence replacement) => java.lang.String.instancehelper_replace(s, target, replacement);

		public static string[] split(this string s, string regex) => java.lang.String.instancehelper_split(s, regex);

		public static string replaceAll(this string s, string regex, string replacement) => java.lang.String.instancehelper_replaceAll(s, regex, replacement);

		public static bool contains(this string s, java.lang.CharSequence cs) => java.lang.String.instancehelper_contains(s, cs);

		public static int compareTo(this string s, string other) => java.lang.String.instancehelper_compareTo(s, other);
	}
}
