// Stands in for java.text.DateFormat / SimpleDateFormat of the Java class library: Java date
// patterns (y M d H h k K m s S E a z Z and quoted text) applied to java.util.Date in the local
// time zone and the default locale's names; parsing is lenient, as Java's is by default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace java.text
{
    public abstract class DateFormat : Format
    {
        public const int FULL = 0;
        public const int LONG = 1;
        public const int MEDIUM = 2;
        public const int SHORT = 3;
        public const int DEFAULT = MEDIUM;

        internal static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public abstract string format(java.util.Date date);

        public abstract java.util.Date parse(string source);

        internal override string formatObject(object obj)
        {
            if (obj is java.util.Date d) return format(d);
            if (obj is java.lang.Number n) return format(new java.util.Date(n.longValue()));
            if (obj is long l) return format(new java.util.Date(l));
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
        }

        internal static DateTime toLocal(java.util.Date date) => epoch.AddMilliseconds(date.getTime()).ToLocalTime();

        internal static java.util.Date fromLocal(DateTime local) =>
            new java.util.Date((long)(DateTime.SpecifyKind(local, DateTimeKind.Local).ToUniversalTime() - epoch).TotalMilliseconds);

        public static DateFormat getDateInstance() => getDateInstance(DEFAULT);

        public static DateFormat getDateInstance(int style)
        {
            DateTimeFormatInfo dtf = CultureInfo.CurrentCulture.DateTimeFormat;
            // The style patterns come from the .NET culture, not from Java's locale data, so
            // output differs from Java: for US English, MEDIUM gives a numeric date with a
            // four-digit year, where Java gives a form like Jan 12, 1952.
            switch (style)
            {
                case SHORT: return new NetDateFormat(dtf.ShortDatePattern);
                case MEDIUM: return new NetDateFormat(dtf.ShortDatePattern.Replace("yyyy", "yy").Replace("yy", "yyyy"));
                case LONG: return new NetDateFormat(dtf.LongDatePattern.Replace("dddd, ", "").Replace("dddd ", ""));
                case FULL: return new NetDateFormat(dtf.LongDatePattern);
                default: throw new java.lang.IllegalArgumentException("Illegal date style " + style);
            }
        }

        // A date style of the default locale, written with the .NET pattern of that style.
        private sealed class NetDateFormat : DateFormat
        {
            private readonly string netPattern;

            internal NetDateFormat(string netPattern) { this.netPattern = netPattern; }

            public override string format(java.util.Date date) => toLocal(date).ToString(netPattern, CultureInfo.CurrentCulture);

            public override java.util.Date parse(string source)
            {
                // Parsing must match the .NET pattern exactly, which is stricter than Java's
                // lenient default.
                if (DateTime.TryParseExact(source, netPattern, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime d))
                    return fromLocal(d);
                throw new ParseException("Unparseable date: \"" + source + "\"", 0);
            }
        }
    }

    public class SimpleDateFormat : DateFormat
    {
        private readonly string pattern;
        private readonly List<KeyValuePair<char, string>> tokens = new List<KeyValuePair<char, string>>();
        private readonly CultureInfo culture;

        public SimpleDateFormat(string pattern) : this(pattern, CultureInfo.CurrentCulture) { }

        public SimpleDateFormat(string pattern, java.util.Locale locale) : this(pattern, cultureOf(locale)) { }

        private SimpleDateFormat(string pattern, CultureInfo culture)
        {
            if (pattern == null) throw new java.lang.NullPointerException();
            this.pattern = pattern;
            this.culture = culture;
            compile();
        }

        private static CultureInfo cultureOf(java.util.Locale locale)
        {
            try { return CultureInfo.GetCultureInfo(locale.toString().Replace('_', '-')); }
            catch (Exception) { return CultureInfo.InvariantCulture; }
        }

        // Splits the pattern into runs of one letter (key = letter) and literal text (key = '\0').
        private void compile()
        {
            int i = 0;
            var lit = new StringBuilder();
            while (i < pattern.Length)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'')
                    {
                        lit.Append('\'');
                        i += 2;
                        continue;
                    }
                    int j = i + 1;
                    while (j < pattern.Length)
                    {
                        if (pattern[j] == '\'')
                        {
                            if (j + 1 < pattern.Length && pattern[j + 1] == '\'')
                            {
                                lit.Append('\'');
                                j += 2;
                                continue;
                            }
                            break;
                        }
                        lit.Append(pattern[j]);
                        j++;
                    }
                    if (j >= pattern.Length) throw new java.lang.IllegalArgumentException("Unterminated quote");
                    i = j + 1;
                    continue;
                }
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                {
                    if ("GyYMLwWDdFEuaHkKhmsSzZX".IndexOf(c) < 0) throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
                    if (lit.Length > 0)
                    {
                        tokens.Add(new KeyValuePair<char, string>('\0', lit.ToString()));
                        lit.Clear();
                    }
                    int j = i;
                    while (j < pattern.Length && pattern[j] == c) j++;
                    tokens.Add(new KeyValuePair<char, string>(c, pattern.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                lit.Append(c);
                i++;
            }
            if (lit.Length > 0) tokens.Add(new KeyValuePair<char, string>('\0', lit.ToString()));
        }

        private static string pad(long v, int n) => v.ToString(CultureInfo.InvariantCulture).PadLeft(n, '0');

        public override string format(java.util.Date date)
        {
            // Dates are always formatted in the machine's local time zone, because there is no
            // setTimeZone as in Java's SimpleDateFormat.
            DateTime t = toLocal(date);
            DateTimeFormatInfo f = culture.DateTimeFormat;
            var sb = new StringBuilder();
            foreach (var tok in tokens)
            {
                int n = tok.Value.Length;
                switch (tok.Key)
                {
                    case '\0': sb.Append(tok.Value); break;
                    case 'G': sb.Append(t.Year > 0 ? "AD" : "BC"); break;
                    case 'y':
                    // 'Y' is written as the calendar year, while in Java it is the week year,
                    // which can differ from the calendar year around the turn of the year.
                    case 'Y': sb.Append(n == 2 ? pad(t.Year % 100, 2) : pad(t.Year, n)); break;
                    case 'M':
                    case 'L':
                        if (n >= 4) sb.Append(f.GetMonthName(t.Month));
                        else if (n == 3) sb.Append(f.GetAbbreviatedMonthName(t.Month));
                        else sb.Append(pad(t.Month, n));
                        break;
                    case 'd': sb.Append(pad(t.Day, n)); break;
                    case 'D': sb.Append(pad(t.DayOfYear, n)); break;
                    // This uses the .NET week rule, so near the year's end it can differ from
                    // Java: for US English, the last days of December can give 53 where Java gives
                    // 1.
                    case 'w': sb.Append(pad(f.Calendar.GetWeekOfYear(t, f.CalendarWeekRule, f.FirstDayOfWeek), n)); break;
                    case 'W': sb.Append(pad((t.Day + (int)new DateTime(t.Year, t.Month, 1).DayOfWeek - 1) / 7 + 1, n)); break;
                    case 'F': sb.Append(pad((t.Day - 1) / 7 + 1, n)); break;
                    case 'E': sb.Append(n >= 4 ? f.GetDayName(t.DayOfWeek) : f.GetAbbreviatedDayName(t.DayOfWeek)); break;
                    case 'u': sb.Append(pad(t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek, n)); break;
                    case 'a': sb.Append(t.Hour < 12 ? (f.AMDesignator.Length > 0 ? f.AMDesignator : "AM") : (f.PMDesignator.Length > 0 ? f.PMDesignator : "PM")); break;
                    case 'H': sb.Append(pad(t.Hour, n)); break;
                    case 'k': sb.Append(pad(t.Hour == 0 ? 24 : t.Hour, n)); break;
                    case 'K': sb.Append(pad(t.Hour % 12, n)); break;
                    case 'h': sb.Append(pad(t.Hour % 12 == 0 ? 12 : t.Hour % 12, n)); break;
                    case 'm': sb.Append(pad(t.Minute, n)); break;
                    case 's': sb.Append(pad(t.Second, n)); break;
                    case 'S': sb.Append(pad(t.Millisecond, n)); break;
                    case 'z':
                        TimeZoneInfo tz = TimeZoneInfo.Local;
                        // With fewer than four letters, Java writes a short zone name such as PST,
                        // but here a GMT offset such as GMT-08:00 is written instead.
                        sb.Append(n >= 4 ? (tz.IsDaylightSavingTime(t) ? tz.DaylightName : tz.StandardName) : offset(t, false, "GMT"));
                        break;
                    case 'Z': sb.Append(offset(t, false, "")); break;
                    case 'X':
                        TimeSpan o = TimeZoneInfo.Local.GetUtcOffset(t);
                        if (o == TimeSpan.Zero) sb.Append('Z');
                        else sb.Append(n == 1 ? offset(t, false, "").Substring(0, 3) : offset(t, n >= 3, ""));
                        break;
                }
            }
            return sb.ToString();
        }

        private static string offset(DateTime t, bool colon, string prefix)
        {
            TimeSpan o = TimeZoneInfo.Local.GetUtcOffset(t);
            string sign = o < TimeSpan.Zero ? "-" : "+";
            o = o.Duration();
            return prefix + sign + pad(o.Hours, 2) + (colon || prefix.Length > 0 ? ":" : "") + pad(o.Minutes, 2);
        }

        private static bool numeric(KeyValuePair<char, string> tok) =>
            tok.Key != '\0' && "yYdDwWFuHkKhmsS".IndexOf(tok.Key) >= 0 || (tok.Key == 'M' || tok.Key == 'L') && tok.Value.Length <= 2;

        public override java.util.Date parse(string source)
        {
            int pos = 0;
            int year = 1970, month = 1, day = 1, hour = 0, minute = 0, second = 0, milli = 0;
            int ampm = -1, hour12 = -1;
            bool twoDigitYear = false;
            DateTimeFormatInfo f = culture.DateTimeFormat;
            for (int ti = 0; ti < tokens.Count; ti++)
            {
                var tok = tokens[ti];
                if (tok.Key == '\0')
                {
                    foreach (char c in tok.Value)
                    {
                        if (pos < source.Length && source[pos] == c) pos++;
                        else if (char.IsWhiteSpace(c)) { }
                        else throw new ParseException("Unparseable date: \"" + source + "\"", pos);
                    }
                    continue;
                }
                if (numeric(tok))
                {
                    bool adjacent = ti + 1 < tokens.Count && numeric(tokens[ti + 1]);
                    int start = pos;
                    bool neg = false;
                    if (pos < source.Length && (source[pos] == '-' || source[pos] == '+') && tok.Key == 'y')
                    {
                        neg = source[pos] == '-';
                        pos++;
                    }
                    int limit = adjacent ? Math.Min(source.Length, pos + tok.Value.Length) : source.Length;
                    int digitsStart = pos;
                    while (pos < limit && source[pos] >= '0' && source[pos] <= '9') pos++;
                    if (pos == digitsStart) throw new ParseException("Unparseable date: \"" + source + "\"", start);
                    int v = int.Parse(source.Substring(digitsStart, pos - digitsStart), CultureInfo.InvariantCulture);
                    if (neg) v = -v;
                    // Values read for D, w, W, F and u leave the date unchanged, whereas Java can
                    // use them to set the date.
                    switch (tok.Key)
                    {
                        case 'y':
                        case 'Y':
                            year = v;
                            twoDigitYear = tok.Value.Length <= 2 && pos - digitsStart == 2;
                            break;
                        case 'M': case 'L': month = v; break;
                        case 'd': day = v; break;
                        case 'H': hour = v; break;
                        case 'k': hour = v == 24 ? 0 : v; break;
                        case 'K': hour12 = v; break;
                        case 'h': hour12 = v == 12 ? 0 : v; break;
                        case 'm': minute = v; break;
                        case 's': second = v; break;
                        case 'S': milli = v; break;
                    }
                    continue;
                }
                switch (tok.Key)
                {
                    case 'M':
                    case 'L':
                        month = matchName(source, ref pos, tok.Value.Length >= 4 ? f.MonthNames : f.AbbreviatedMonthNames, f.MonthNames, f.AbbreviatedMonthNames) + 1;
                        break;
                    case 'E':
                        matchName(source, ref pos, f.DayNames, f.AbbreviatedDayNames, f.DayNames);
                        break;
                    case 'a':
                        ampm = matchName(source, ref pos, new[] { f.AMDesignator.Length > 0 ? f.AMDesignator : "AM", f.PMDesignator.Length > 0 ? f.PMDesignator : "PM" }, new[] { "AM", "PM" }, new[] { "AM", "PM" });
                        break;
                    case 'G':
                        matchName(source, ref pos, new[] { "AD", "BC" }, new[] { "AD", "BC" }, new[] { "AD", "BC" });
                        break;
                    // Zone fields (z, Z, X) are skipped up to the next whitespace and then
                    // ignored, so the text is always read as local time, whereas Java applies the
                    // parsed offset.
                    default:
                        while (pos < source.Length && !char.IsWhiteSpace(source[pos])) pos++;
                        break;
                }
            }
            if (hour12 >= 0) hour = hour12 + (ampm == 1 ? 12 : 0);
            else if (ampm == 1 && hour < 12) hour += 12;
            if (twoDigitYear)
            {
                int now = DateTime.Now.Year - 80;
                year += now / 100 * 100;
                if (year < now) year += 100;
            }
            try
            {
                // Years outside 1 to 9999 are clamped into that range, whereas Java keeps them as
                // parsed.
                DateTime t = new DateTime(Math.Max(1, Math.Min(9999, year)), 1, 1, 0, 0, 0, DateTimeKind.Local)
                    .AddMonths(month - 1).AddDays(day - 1).AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(milli);
                return fromLocal(t);
            }
            catch (ArgumentOutOfRangeException) { throw new ParseException("Unparseable date: \"" + source + "\"", 0); }
        }

        private static int matchName(string source, ref int pos, string[] names, string[] alt1, string[] alt2)
        {
            foreach (string[] set in new[] { names, alt1, alt2 })
            {
                int best = -1, bestLen = 0;
                for (int i = 0; i < set.Length; i++)
                {
                    string n = set[i];
                    if (n.Length > bestLen && string.Compare(source, pos, n, 0, n.Length, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        best = i;
                        bestLen = n.Length;
                    }
                }
                if (best >= 0)
                {
                    pos += bestLen;
                    return best;
                }
            }
            throw new ParseException("Unparseable date: \"" + source + "\"", pos);
        }
    }
}
