// Stands in for java.text.Format / NumberFormat / DecimalFormat / ParseException of the Java
// class library: DecimalFormat patterns ('0', '#', ',', '.') applied with half-even rounding and
// the default locale's separators, as Java does.
using System;
using System.Globalization;
using System.Text;

namespace java.text
{
    public abstract class Format : java.lang.Object
    {
        public string format(object obj) => formatObject(obj);

        internal abstract string formatObject(object obj);
    }

    public class ParseException : java.lang.Exception
    {
        private readonly int errorOffset;

        /// <summary>
        /// No getErrorOffset is offered, unlike Java's ParseException, so the stored offset cannot
        /// be read.
        /// </summary>
        public ParseException(string s, int errorOffset) : base(s) { this.errorOffset = errorOffset; }

    }

    public abstract class NumberFormat : Format
    {
        protected internal int minInt = 1, maxFrac = 3, minFrac;
        protected internal bool grouping = true;

        public static NumberFormat getInstance() => new DecimalFormat();

        public abstract string format(double number);

        public abstract string format(long number);

        internal override string formatObject(object obj)
        {
            switch (obj)
            {
                case double d: return format(d);
                case float f: return format((double)f);
                case long l: return format(l);
                case int i: return format((long)i);
                case short s: return format((long)s);
                case byte b: return format((long)b);
                // A BigDecimal goes through double, and any other Number except Double and Float
                // goes through long, so precision beyond those types is lost, whereas Java's
                // DecimalFormat formats BigDecimal and BigInteger exactly.
                case java.math.BigDecimal bd: return format(bd.doubleValue());
                case java.lang.Number n: return n is java.lang.Double || n is java.lang.Float ? format(n.doubleValue()) : format(n.longValue());
                default: throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
            }
        }

        public virtual void setMinimumFractionDigits(int newValue)
        {
            minFrac = Math.Max(0, newValue);
            if (maxFrac < minFrac) maxFrac = minFrac;
        }

        public virtual void setMaximumFractionDigits(int newValue)
        {
            maxFrac = Math.Max(0, newValue);
            if (minFrac > maxFrac) minFrac = maxFrac;
        }

    }

    public class DecimalFormat : NumberFormat
    {
        private int groupingSize = 3;
        private string positivePrefix = "", positiveSuffix = "";
        private string pattern;

        public DecimalFormat() : this("#,##0.###") { }

        public DecimalFormat(string pattern) { applyPattern(pattern); }

        public virtual void applyPattern(string pattern)
        {
            this.pattern = pattern;
            string p = pattern;
            // A negative subpattern after ';' is dropped, and '%' and other special characters
            // only become literal prefix or suffix text, so '%' does not multiply the value by 100
            // as it does in Java.
            int semi = p.IndexOf(';');
            if (semi >= 0) p = p.Substring(0, semi);
            int start = p.IndexOfAny("#0,.".ToCharArray());
            if (start < 0) throw new java.lang.IllegalArgumentException("Malformed pattern \"" + pattern + "\"");
            int end = start;
            while (end < p.Length && "#0,.".IndexOf(p[end]) >= 0) end++;
            positivePrefix = p.Substring(0, start).Replace("'", "");
            positiveSuffix = p.Substring(end).Replace("'", "");
            string num = p.Substring(start, end - start);
            int dot = num.IndexOf('.');
            string ip = dot < 0 ? num : num.Substring(0, dot);
            string fp = dot < 0 ? "" : num.Substring(dot + 1);
            int comma = ip.LastIndexOf(',');
            grouping = comma >= 0 && comma < ip.Length - 1;
            if (grouping) groupingSize = ip.Length - comma - 1;
            minInt = 0;
            foreach (char c in ip) if (c == '0') minInt++;
            minFrac = 0;
            maxFrac = 0;
            foreach (char c in fp)
            {
                if (c == '0') minFrac++;
                if (c == '0' || c == '#') maxFrac++;
            }
        }

        public override string format(double number)
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            if (double.IsNaN(number)) return "\uFFFD";
            bool negative = number < 0 || (number == 0 && 1 / number < 0);
            if (double.IsInfinity(number)) return (negative ? nfi.NegativeSign : "") + positivePrefix + "\u221E" + positiveSuffix;
            string digits;
            if (Math.Abs(number) < 7.9e27)
            {
                decimal m = Math.Round(Math.Abs((decimal)number), Math.Min(maxFrac, 28), MidpointRounding.ToEven);
                digits = m.ToString("F" + Math.Min(maxFrac, 28), CultureInfo.InvariantCulture);
            }
            else digits = Math.Abs(number).ToString("F" + Math.Min(maxFrac, 15), CultureInfo.InvariantCulture);
            return build(negative, digits, nfi);
        }

        public override string format(long number)
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string digits = number < 0 ? ((decimal)number).ToString(CultureInfo.InvariantCulture).Substring(1) : number.ToString(CultureInfo.InvariantCulture);
            return build(number < 0, digits, nfi);
        }

        private string build(bool negative, string digits, NumberFormatInfo nfi)
        {
            int dot = digits.IndexOf('.');
            string ip = dot < 0 ? digits : digits.Substring(0, dot);
            string fp = dot < 0 ? "" : digits.Substring(dot + 1);
            ip = ip.TrimStart('0');
            if (ip.Length < minInt) ip = new string('0', minInt - ip.Length) + ip;
            int keep = fp.Length;
            while (keep > minFrac && fp[keep - 1] == '0') keep--;
            fp = fp.Substring(0, keep);
            if (fp.Length < minFrac) fp = fp + new string('0', minFrac - fp.Length);
            var sb = new StringBuilder();
            if (negative) sb.Append(nfi.NegativeSign);
            sb.Append(positivePrefix);
            if (ip.Length == 0 && fp.Length == 0) ip = "0";
            if (grouping && groupingSize > 0)
            {
                for (int i = 0; i < ip.Length; i++)
                {
                    if (i > 0 && (ip.Length - i) % groupingSize == 0) sb.Append(nfi.NumberGroupSeparator);
                    sb.Append(ip[i]);
                }
            }
            else sb.Append(ip);
            if (fp.Length > 0) sb.Append(nfi.NumberDecimalSeparator).Append(fp);
            sb.Append(positiveSuffix);
            return sb.ToString();
        }
    }
}
