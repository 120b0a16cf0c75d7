/*
 * Produces timing text for logs: elapsed time since a System.nanoTime() reading, shown in
 * milliseconds, and the current wall-clock time of day. Both formatters are built once in the
 * static constructor and shared by the static methods.
 */
namespace com.lornetro.x3.comm.util {
    using System.Runtime.CompilerServices;

    using global::IKVM.Attributes;

    using global::java.lang;

    using global::java.text;

    using global::java.util;

    public class CDuration : Object {
        internal const string ATTR_STAMP = "stamp";

        /// <summary>
        /// The pattern always prints three decimals and at least one integer digit, so 0.5 becomes
        /// "0.500".
        /// </summary>
        internal const string FORMAT_NANO = "######0.000";

        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static DecimalFormat sNanoFormat;

        internal const string FORMATTSTAMP = "HH:mm:ss:SSS";

        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static SimpleDateFormat sStampFormat;

        static CDuration() {
            sNanoFormat = new DecimalFormat(FORMAT_NANO);
            sStampFormat = new SimpleDateFormat(FORMATTSTAMP);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(44)]
        internal static string getStampInStr() {
            // SimpleDateFormat keeps mutable state and this instance is shared by all callers, so
            // calls are serialised on it. Output is wall-clock time such as 14:05:09:042.
            lock (sStampFormat) {
                return ((DateFormat)sStampFormat).format(new Date());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(28)]
        internal static double getNanoDuration(long aStartNano) {
            // Returns raw nanoseconds as a double, so aStartNano must itself come from
            // System.nanoTime(); a wall-clock value gives a meaningless result.
            return global::java.lang.System.nanoTime() - aStartNano;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(7)]
        public CDuration() : base() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(37)]
        internal static string getNanoDurationInStr(long aStartNano) {
            // Nanoseconds are divided by one million to give milliseconds: 2,345,678 ns becomes
            // 2.345678 and prints as "2.346".
            return ((NumberFormat)sNanoFormat).format(getNanoDuration(aStartNano) / 1000000.0);
        }
    }
}
