// Stands in for java.math.BigDecimal / java.math.BigInteger of the Java class library, over
// System.Numerics.BigInteger: an unscaled integer and a scale, with Java's text forms, exact
// double conversion and exact division.
using System;
using System.Globalization;
using System.Text;
using NBig = System.Numerics.BigInteger;

namespace java.math
{
    [Serializable]
    public class BigInteger : java.lang.Number
    {
        internal readonly NBig value;

        internal BigInteger(NBig value) { this.value = value; }

        public override int intValue() => (int)(uint)(value & uint.MaxValue);

        public override long longValue() => (long)(ulong)(value & ulong.MaxValue);

        public override float floatValue() => (float)value;

        public override double doubleValue() => (double)value;

        public override bool equals(object obj) => obj is BigInteger b && b.value.Equals(value);

        /// <summary>
        /// Hash values come from System.Numerics.BigInteger, so they differ from the ones Java
        /// computes over its int magnitude array, though equal values still hash alike.
        /// </summary>
        public override int hashCode() => value.GetHashCode();

        public override string toString() => value.ToString(CultureInfo.InvariantCulture);
    }

    [Serializable]
    public class BigDecimal : java.lang.Number
    {
        private readonly NBig unscaled;
        private readonly int scale_;

        private BigDecimal(NBig unscaled, int scale)
        {
            this.unscaled = unscaled;
            scale_ = scale;
        }

        public BigDecimal(int val) : this(new NBig(val), 0) { }

        public BigDecimal(long val) : this(new NBig(val), 0) { }

        // The exact value of the double: 0.1 gives 0.1000000000000000055511151231257827021181583404541015625.
        public BigDecimal(double val)
        {
            if (double.IsNaN(val) || double.IsInfinity(val)) throw new java.lang.NumberFormatException("Infinite or NaN");
            long bits = BitConverter.DoubleToInt64Bits(val);
            int sign = bits < 0 ? -1 : 1;
            int exponent = (int)((bits >> 52) & 0x7ffL);
            long significand = exponent == 0 ? (bits & ((1L << 52) - 1)) << 1 : (bits & ((1L << 52) - 1)) | (1L << 52);
            exponent -= 1075;
            if (significand == 0)
            {
                unscaled = NBig.Zero;
                scale_ = 0;
                return;
            }
            while ((significand & 1) == 0)
            {
                significand >>= 1;
                exponent++;
            }
            NBig m = new NBig(sign * significand);
            if (exponent >= 0)
            {
                unscaled = m * NBig.Pow(2, exponent);
                scale_ = 0;
            }
            else
            {
                unscaled = m * NBig.Pow(5, -exponent);
                scale_ = -exponent;
            }
        }

        public BigDecimal(string val)
        {
            if (val == null) throw new java.lang.NullPointerException();
            string s = val;
            int exp = 0;
            int e = s.IndexOfAny(new[] { 'e', 'E' });
            if (e >= 0)
            {
                if (!int.TryParse(s.Substring(e + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out exp)) throw bad(val);
                s = s.Substring(0, e);
            }
            bool neg = false;
            if (s.StartsWith("-") || s.StartsWith("+"))
            {
                neg = s[0] == '-';
                s = s.Substring(1);
            }
            int dot = s.IndexOf('.');
            string digits = dot < 0 ? s : s.Substring(0, dot) + s.Substring(dot + 1);
            if (digits.Length == 0 || (dot >= 0 && s.IndexOf('.', dot + 1) >= 0)) throw bad(val);
            // Only ASCII digits pass here, while Java's constructor also takes other Unicode
            // decimal digits through Character.digit.
            foreach (char c in digits) if (c < '0' || c > '9') throw bad(val);
            unscaled = NBig.Parse(digits, CultureInfo.InvariantCulture);
            if (neg) unscaled = -unscaled;
            scale_ = (dot < 0 ? 0 : s.Length - dot - 1) - exp;
        }

        /// <summary>
        /// Every malformed string gets this one message here, while Java words its
        /// NumberFormatException by the fault it finds.
        /// </summary>
        private static java.lang.NumberFormatException bad(string val) =>
            new java.lang.NumberFormatException("Character array is missing \"exponent\" mark 'e' or 'E'. [" + val + "]");

        private static NBig pow10(int n) => NBig.Pow(10, n);

        private static void align(BigDecimal a, BigDecimal b, out NBig x, out NBig y, out int scale)
        {
            scale = Math.Max(a.scale_, b.scale_);
            x = a.unscaled * pow10(scale - a.scale_);
            y = b.unscaled * pow10(scale - b.scale_);
        }

        public virtual BigDecimal add(BigDecimal augend)
        {
            align(this, augend, out NBig x, out NBig y, out int s);
            return new BigDecimal(x + y, s);
        }

        // Exact quotient at the smallest scale not below this.scale() - divisor.scale();
        // a quotient with no finite decimal form throws ArithmeticException, as in Java.
        public virtual BigDecimal divide(BigDecimal divisor)
        {
            if (divisor.unscaled.IsZero)
                throw new java.lang.ArithmeticException(unscaled.IsZero ? "Division undefined" : "Division by zero");
            int preferred = scale_ - divisor.scale_;
            if (unscaled.IsZero) return new BigDecimal(NBig.Zero, preferred);
            int limit = preferred + (int)(NBig.Abs(divisor.unscaled).ToByteArray().Length * 8 * 2) + 3;
            for (int s = preferred; s <= limit; s++)
            {
                int e = s - scale_ + divisor.scale_;
                NBig num = e >= 0 ? unscaled * pow10(e) : unscaled;
                NBig den = e >= 0 ? divisor.unscaled : divisor.unscaled * pow10(-e);
                NBig q = NBig.DivRem(num, den, out NBig r);
                if (r.IsZero) return new BigDecimal(q, s);
            }
            throw new java.lang.ArithmeticException("Non-terminating decimal expansion; no exact representable decimal result.");
        }

        public virtual int signum() => unscaled.Sign;

        public virtual int scale() => scale_;

        public virtual BigInteger unscaledValue() => new BigInteger(unscaled);

        public virtual int compareTo(BigDecimal val)
        {
            align(this, val, out NBig x, out NBig y, out int s);
            return x.CompareTo(y);
        }

        private NBig truncated() => scale_ <= 0 ? unscaled * pow10(-scale_) : NBig.Divide(unscaled, pow10(scale_));

        public override int intValue() => (int)(uint)(truncated() & uint.MaxValue);

        public override long longValue() => (long)(ulong)(truncated() & ulong.MaxValue);

        public override double doubleValue() => double.Parse(ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);

        public override float floatValue() => float.Parse(ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);

        public virtual string toPlainString()
        {
            string d = NBig.Abs(unscaled).ToString(CultureInfo.InvariantCulture);
            string sign = unscaled.Sign < 0 ? "-" : "";
            if (scale_ <= 0) return sign + (unscaled.IsZero ? "0" : d + new string('0', -scale_));
            if (d.Length <= scale_) d = new string('0', scale_ - d.Length + 1) + d;
            return sign + d.Substring(0, d.Length - scale_) + "." + d.Substring(d.Length - scale_);
        }

        public override bool equals(object obj) => obj is BigDecimal b && b.scale_ == scale_ && b.unscaled.Equals(unscaled);

        /// <summary>
        /// The formula is Java's, but it runs over the System.Numerics hash of the unscaled value,
        /// so the resulting numbers differ from Java's.
        /// </summary>
        public override int hashCode() => 31 * unscaled.GetHashCode() + scale_;

        // Java's canonical form: plain when the scale is not negative and the adjusted exponent
        // is at least -6, otherwise scientific notation.
        public override string toString()
        {
            string d = NBig.Abs(unscaled).ToString(CultureInfo.InvariantCulture);
            long adjusted = -(long)scale_ + (d.Length - 1);
            if (scale_ >= 0 && adjusted >= -6) return toPlainString();
            var sb = new StringBuilder();
            if (unscaled.Sign < 0) sb.Append('-');
            sb.Append(d[0]);
            if (d.Length > 1) sb.Append('.').Append(d, 1, d.Length - 1);
            if (adjusted != 0)
            {
                sb.Append('E');
                if (adjusted > 0) sb.Append('+');
                sb.Append(adjusted);
            }
            return sb.ToString();
        }
    }
}
