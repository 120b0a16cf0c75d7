/*
 * Measures the elapsed time since construction with System.nanoTime and formats it as seconds,
 * milliseconds and microseconds.
 */
using java.lang;

namespace com.lornetro.tracecli
{
    public class CTraceClock : java.lang.Object
    {
        public const char CHAR_ZERO = '0';

        private long pStartNanoTicks;

        public CTraceClock()
        {
            pStartNanoTicks = java.lang.System.nanoTime();
        }

        public virtual string getSSmmmxxx()
        {
            string micros = java.lang.String.valueOf(getMicroseconds());
            int len = java.lang.String.instancehelper_length(micros);
            // Under one second, meaning fewer than seven digits, the raw microsecond count is
            // returned unformatted. For example, 45678 gives "45678".
            if (len < 7)
                return micros;
            StringBuilder sb = new StringBuilder(32);
            // Everything above the last six digits is the seconds part. It is padded to at least
            // two digits and shown whole, so 123 seconds shows as 123.
            padNumInSB(sb, java.lang.String.instancehelper_substring(micros, 0, len - 6), len - 6 < 2 ? 2 : len - 6);
            sb.append('"');
            // For example, micros "1234567" has length 7, so this returns 01"234.567: seconds "1"
            // padded to "01", then "234", a dot, and "567".
            padNumInSB(sb, java.lang.String.instancehelper_substring(micros, len - 6, len - 3), 3);
            sb.append('.');
            padNumInSB(sb, java.lang.String.instancehelper_substring(micros, len - 3), 3);
            return sb.toString();
        }

        public virtual long getMicroseconds()
        {
            long elapsed = java.lang.System.nanoTime() - pStartNanoTicks;
            // Integer division truncates, so 1999 ns counts as 1 microsecond.
            return elapsed / 1000L;
        }

        private static StringBuilder padNumInSB(StringBuilder aSB, string aValue, int aLen)
        {
            int valueLength = java.lang.String.instancehelper_length(aValue);
            if (valueLength < aLen)
            {
                int padCount = aLen - valueLength;
                for (int index = 0; index < padCount; ++index)
                    aSB.append('0');
                aSB.append(aValue);
            }
            else
            {
                // Only values longer than aLen are cut to their first aLen characters. getSSmmmxxx
                // never passes one, because its seconds length is at least the digit count.
                if (valueLength > aLen)
                {
                    for (int index = 0; index < aLen; ++index)
                        aSB.append(java.lang.String.instancehelper_charAt(aValue, index));
                }
                else
                    aSB.append(aValue);
            }
            return aSB;
        }
    }
}
