/*
 * Formats a millisecond timestamp as date text, time text or both, using java.util.Calendar in the
 * default time zone. Every date overload funnels into time2StrDate, which picks the field order
 * and the year width from two flags. Every time overload funnels into time2StrHHMMSS. Overloads
 * without a timestamp read System.currentTimeMillis, overloads taking a char turn it into a
 * one-character string, and overloads without a separator pass null, which leaves the fields with
 * nothing between them. The combined date-and-time methods call both formatters with the same
 * timestamp and join their results.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.lornetro.util
{
    public class CXDateTime : java.lang.Object
    {

        /// <summary>
        /// Holds the same text that time2DateHour passes as its time separator; DATE_SEP likewise
        /// matches its date separator.
        /// </summary>
        private const string TIME_SEP = ":";

        private const string DATE_SEP = "/";

        [LineNumberTable(29)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAMMJJ(long aTime)
        {
            // Passing null makes time2StrDate fall back to no separator, so year, month and day
            // run together.
            return time2StrAAMMJJ(aTime, null);
        }

        [LineNumberTable(new byte[] {159, 134, 129, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAMMJJ(long aTime, char aSep)
        {
            // String.valueOf turns the char into a one-character string, so the char and string
            // forms give the same result.
            return time2StrAAMMJJ(aTime, java.lang.String.valueOf(aSep));
        }

        [LineNumberTable(39)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAMMJJ(long aTime, string aSep)
        {
            // Year first with width 2; aCentury false is what shortens the year.
            return time2StrDate(aTime, aSep, aUs: true, aCentury: false);
        }

        /// <summary>
        /// Shared date formatter. With aUs true the fields run year, month, day, and with aUs false
        /// they run day, month, year. aCentury selects a year width of 4 instead of 2. The
        /// separator sits between each pair of fields and never at either end.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 110, 97, 69, 103, 123, 118, 115, 113, 110,
            100, 159, 17 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrDate(long aTime, string aSep, bool aUs, bool aCentury)
        {
            Calendar instance = Calendar.getInstance();
            // A negative timestamp is replaced by 0, so it formats as the epoch instant in the
            // local zone and never as a date before 1970.
            instance.setTime(new Date((aTime >= 0) ? aTime : 0L));
            string year = CXStringUtils.strAdjustRight(instance.get(Calendar.YEAR), (!aCentury) ? 2 : 4);
            // Calendar.MONTH counts from 0, so March comes back as 2 and the +1 turns it into 3.
            string month = CXStringUtils.strAdjustRight((long)(instance.get(Calendar.MONTH) + 1), 2);
            string day = CXStringUtils.strAdjustRight((long)instance.get(Calendar.DAY_OF_MONTH), 2);
            // A null separator becomes empty text here, so callers can pass null to get compact
            // output.
            string separator = aSep ?? "";
            if (aUs)
                return new StringBuilder().append(year).append(separator).append(month).append(separator).append(day)
                                             .toString();
            return new StringBuilder().append(day).append(separator).append(month).append(separator).append(year)
                                         .toString();
        }

        [LineNumberTable(56)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJ(long aTime)
        {
            return time2StrAAAAMMJJ(aTime, null);
        }

        [LineNumberTable(new byte[] {159, 127, 97, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJ(long aTime, char aSep)
        {
            return time2StrAAAAMMJJ(aTime, java.lang.String.valueOf(aSep));
        }

        [LineNumberTable(66)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJ(long aTime, string aSep)
        {
            // Same order as time2StrAAMMJJ but with the four-digit year.
            return time2StrDate(aTime, aSep, aUs: true, aCentury: true);
        }

        [LineNumberTable(83)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAA(long aTime)
        {
            return time2StrJJMMAA(aTime, null);
        }

        [LineNumberTable(new byte[] {159, 120, 65, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAA(long aTime, char aSep)
        {
            return time2StrJJMMAA(aTime, java.lang.String.valueOf(aSep));
        }

        [LineNumberTable(93)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAA(long aTime, string aSep)
        {
            // Day first, then month, then the two-wide year.
            return time2StrDate(aTime, aSep, aUs: false, aCentury: false);
        }

        [LineNumberTable(110)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAAAA(long aTime)
        {
            return time2StrJJMMAAAA(aTime, null);
        }

        [LineNumberTable(new byte[] {159, 114, 161, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAAAA(long aTime, char aSep)
        {
            return time2StrJJMMAAAA(aTime, java.lang.String.valueOf(aSep));
        }

        [LineNumberTable(120)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAAAA(long aTime, string aSep)
        {
            // Day first, ending with the four-digit year.
            return time2StrDate(aTime, aSep, aUs: false, aCentury: true);
        }

        [LineNumberTable(153)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrHHMMSS(long aTime)
        {
            return time2StrHHMMSS(aTime, null);
        }

        [LineNumberTable(new byte[] {159, 103, 129, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrHHMMSS(long aTime, char aSep)
        {
            return time2StrHHMMSS(aTime, java.lang.String.valueOf(aSep));
        }

        [LineNumberTable(new byte[]
                 {159, 102, 162, 103, 137, 103, 109, 127, 7, 100,
            120, 127, 7, 100, 120, 159, 7})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrHHMMSS(long aTime, string aSep)
        {
            string time = "";
            // Unlike time2StrDate, nothing is clamped here. A timestamp of zero or below returns
            // empty text rather than the time of the epoch instant.
            if (aTime > 0)
            {
                Calendar instance = Calendar.getInstance();
                instance.setTime(new Date(aTime));
                // The 24-hour hour, the minute and the second, each two digits wide.
                time = new StringBuilder().append(time)
                                             .append(CXStringUtils.strAdjustRight(
                                                  (long)instance.get(Calendar.HOUR_OF_DAY),
                                                  2))
                                             .toString();
                // Null means no separator at all. An empty string is also appended, but it adds
                // nothing visible.
                if (aSep != null)
                    time = new StringBuilder().append(time).append(aSep).toString();
                time = new StringBuilder().append(time)
                                             .append(CXStringUtils.strAdjustRight(
                                                  (long)instance.get(Calendar.MINUTE),
                                                  2))
                                             .toString();
                if (aSep != null)
                    time = new StringBuilder().append(time).append(aSep).toString();
                time = new StringBuilder().append(time)
                                             .append(CXStringUtils.strAdjustRight(
                                                  (long)instance.get(Calendar.SECOND),
                                                  2))
                                             .toString();
            }

            return time;
        }

        [LineNumberTable(187)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJHHMMSS(long aTime)
        {
            return time2StrAAAAMMJJHHMMSS(aTime, null);
        }

        /// <summary>
        /// With a non-null aSep, the same text separates the date fields, the date from the time,
        /// and the time fields; for example "-" gives year-month-day-hour-minute-second. With null,
        /// all six fields run together.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 93, 98, 100, 159, 13 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJHHMMSS(long aTime, string aSep)
        {
            // When aTime is zero or negative, the time part is empty but the joining separator is
            // still appended, so the result is the date followed by one trailing separator.
            if (aSep != null)
                return new StringBuilder().append(time2StrAAAAMMJJ(aTime, aSep)).append(aSep)
                                             .append(time2StrHHMMSS(aTime, aSep)).toString();

            return new StringBuilder().append(time2StrAAAAMMJJ(aTime, aSep))
                                         .append(time2StrHHMMSS(aTime, aSep)).toString();
        }

        /// <summary>
        /// The argument order puts the time separator before the date separator. Null separators
        /// become empty text. A single space always sits between date and time, even when the time
        /// part is empty because aTime is not positive.
        /// </summary>
        [LineNumberTable(205)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJHHMMSS(long aTime, string aSepTime, string aSepDate)
        {
            return new StringBuilder().append(time2StrAAAAMMJJ(aTime, aSepDate ?? ""))
                                         .append(" ")
                                         .append(time2StrHHMMSS(aTime, aSepTime ?? "")).toString();
        }

        /// <summary>
        /// Every member is static, so instances carry no state.
        /// </summary>
        [LineNumberTable(9)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXDateTime()
        {
        }

        [LineNumberTable(19)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAMMJJ()
        {
            // Formats the current instant from the system clock with no separator.
            return time2StrAAMMJJ(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] {159, 136, 65, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAMMJJ(char aSep)
        {
            // The current instant with the given char between year, month and day.
            return time2StrAAMMJJ(java.lang.System.currentTimeMillis(), aSep);
        }

        [LineNumberTable(46)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJ()
        {
            return time2StrAAAAMMJJ(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] {159, 130, 161, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJ(char aSep)
        {
            // The current instant, four-digit year first, with the char between fields.
            return time2StrAAAAMMJJ(java.lang.System.currentTimeMillis(), aSep);
        }

        [LineNumberTable(73)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAA()
        {
            return time2StrJJMMAA(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] {159, 123, 129, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAA(char aSep)
        {
            return time2StrJJMMAA(java.lang.System.currentTimeMillis(), aSep);
        }

        [LineNumberTable(100)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAAAA()
        {
            return time2StrJJMMAAAA(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] {159, 116, 97, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrJJMMAAAA(char aSep)
        {
            // The current instant, day first with a four-digit year, using the char between
            // fields.
            return time2StrJJMMAAAA(java.lang.System.currentTimeMillis(), aSep);
        }

        [LineNumberTable(143)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrHHMMSS()
        {
            // The current time of day with no separator; the system clock always gives a positive
            // value here, so the result is not empty.
            return time2StrHHMMSS(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] {159, 105, 65, 67})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrHHMMSS(char aSep)
        {
            return time2StrHHMMSS(java.lang.System.currentTimeMillis(), aSep);
        }

        [LineNumberTable(182)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJHHMMSS()
        {
            // No separator reaches the two-argument overload as null, so all six fields run
            // together with nothing between them.
            return time2StrAAAAMMJJHHMMSS(java.lang.System.currentTimeMillis());
        }

        [LineNumberTable(new byte[] { 159, 94, 65, 67 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2StrAAAAMMJJHHMMSS(long aTime, char aSep)
        {
            // The char goes in as a one-character string, so it appears between every field and
            // also between the date and the time.
            return time2StrAAAAMMJJHHMMSS(aTime, java.lang.String.valueOf(aSep));
        }

        [LineNumberTable(210)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string time2DateHour(long aTime)
        {
            // Produces year/month/day with a four-digit year, then a space, then
            // hour:minute:second. For 5 March at 9:07:02, the month 3, day 5 and hour 9 are each
            // passed to strAdjustRight with width 2.
            return time2StrAAAAMMJJHHMMSS(aTime, ":", "/");
        }
    }
}
