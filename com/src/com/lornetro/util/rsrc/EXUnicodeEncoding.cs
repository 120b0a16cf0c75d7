/*
 * Defines a fixed set of five Java-style enum constants for Unicode encodings, each holding a
 * byte-order-mark array, a charset name and the java.nio Charset looked up from that name. The
 * static constructor creates the constants with their ordinals and fills s_values in the same
 * order; values() copies that array and valueOf resolves a name through java.lang.Enum. The public
 * properties and the short internal properties return the same static instances, so the constants
 * can be compared by reference.
 */
using System;
using IKVM.Attributes;
using java.lang;
using java.nio.charset;
using Enum = java.lang.Enum;

namespace com.lornetro.util.rsrc
{
    [Serializable]
    [Signature("Ljava/lang/Enum<Lcom/lornetro/util/rsrc/EXUnicodeEncoding;>;Lcom/lornetro/util/rsrc/IUnicodeEncoding;")]
    [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Super | Modifiers.Enum)]
    [Implements(new string[] { "com.lornetro.util.rsrc.IUnicodeEncoding" })]
    public sealed class EXUnicodeEncoding : Enum, IUnicodeEncoding
    {
        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public | Modifiers.Enum)]
        internal static EXUnicodeEncoding s_utf16BE;

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public | Modifiers.Enum)]
        internal static EXUnicodeEncoding s_utf16LE;

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public | Modifiers.Enum)]
        internal static EXUnicodeEncoding s_utf32BE;

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public | Modifiers.Enum)]
        internal static EXUnicodeEncoding s_utf32LE;

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Public | Modifiers.Enum)]
        internal static EXUnicodeEncoding s_utf8;

        // Set once in the constructor; getBom hands back this same array, not a copy.
        private byte[] pBom;

        private string pEncoding;

        // Resolved once per constant in the constructor, so getCharset does no lookup.
        private Charset pCharset;

        [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
        private static EXUnicodeEncoding[] s_values;

        /// <!==========> Methods <==========>

        [LineNumberTable(44)]
        public byte[] getBom()
        {
            return pBom;
        }

        [LineNumberTable(32)]
        public string getEncoding()
        {
            return pEncoding;
        }

        // A null BOM counts as length 0; for the declared constants this is the array length, 2,
        // 2, 4, 4 and 3.
        [LineNumberTable(50)]
        public int getBomLen()
        {
            return pBom == null ? 0 : pBom.Length;
        }

        // str and i are the constant name and ordinal handed to java.lang.Enum; Charset.forName
        // throws for a name the runtime does not support, so the charset names must be valid for
        // the type to load.
        [LineNumberTable(new byte[]
        {
            159, 137, 162, 235,
            56, 104, 104, 232,
            71, 104, 105, 114
        })]
        [Signature("([BLjava/lang/String;)V")]
        private EXUnicodeEncoding(string str, int i, byte[] aBom, string aEncoding)
            : base(str, i)
        {
            pBom = null;
            pEncoding = null;
            pCharset = null;
            pBom = aBom;
            pEncoding = aEncoding;
            pCharset = Charset.forName(pEncoding);
            GC.KeepAlive(this);
        }

        [LineNumberTable(5)]
        public static EXUnicodeEncoding[] values()
        {
            // Returns a new array on each call, so changing it leaves s_values and later results
            // unchanged; the elements are the shared constants.
            return (EXUnicodeEncoding[])s_values.Clone();
        }

        [LineNumberTable(5)]
        public static EXUnicodeEncoding valueOf(string name)
        {
            // Matches constant names, not charset names: valueOf("UTF_8") returns s_utf8, while
            // valueOf("UTF-8") throws IllegalArgumentException.
            return (EXUnicodeEncoding)Enum.valueOf(ikvm.@internal.ClassLiteral<EXUnicodeEncoding>.Value, name);
        }

        [LineNumberTable(38)]
        public Charset getCharset()
        {
            return pCharset;
        }

        [LineNumberTable(new byte[]
        {
            159, 141, 162, 127,
            42, 127, 14, 127,
            14, 255, 12, 59
        })]
        static EXUnicodeEncoding()
        {
            // The name given here is what valueOf matches and must equal the property and __Enum
            // member names; the ordinal equals the __Enum value.
            s_utf16BE = new EXUnicodeEncoding("UTF_16BE", 0, new byte[]
            {
                254,
                byte.MaxValue
            }, "UTF-16BE");
            s_utf16LE = new EXUnicodeEncoding("UTF_16LE", 1, new byte[]
            {
                byte.MaxValue,
                254
            }, "UTF-16LE");
            s_utf32BE = new EXUnicodeEncoding("UTF_32BE", 2, new byte[]
            {
                0,
                0,
                254,
                byte.MaxValue
            }, "UTF-32BE");
            s_utf32LE = new EXUnicodeEncoding("UTF_32LE", 3, new byte[]
            {
                byte.MaxValue,
                254,
                0,
                0
            }, "UTF-32LE");
            s_utf8 = new EXUnicodeEncoding("UTF_8", 4, new byte[]
            {
                239,
                187,
                191
            }, "UTF-8");
            // Order follows the ordinals 0 to 4, which values() returns.
            s_values = new EXUnicodeEncoding[]
            {
                s_utf16BE,
                s_utf16LE,
                s_utf32BE,
                s_utf32LE,
                s_utf8
            };
        }

        /// <!==========> Getter and setter <==========>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EXUnicodeEncoding UTF_16BE
        {
            [HideFromJava]
            get { return s_utf16BE; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EXUnicodeEncoding UTF_16LE
        {
            [HideFromJava]
            get { return s_utf16LE; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EXUnicodeEncoding UTF_32BE
        {
            [HideFromJava]
            get { return s_utf32BE; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EXUnicodeEncoding UTF_32LE
        {
            [HideFromJava]
            get { return s_utf32LE; }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static EXUnicodeEncoding UTF_8
        {
            [HideFromJava]
            get { return s_utf8; }
        }

        // Short names of the constants, in declaration order.
        internal static EXUnicodeEncoding pz
        {
            get { return s_utf16BE; }
        }
        internal static EXUnicodeEncoding qa
        {
            get { return s_utf16LE; }
        }
        internal static EXUnicodeEncoding qb
        {
            get { return s_utf32BE; }
        }
        internal static EXUnicodeEncoding qc
        {
            get { return s_utf32LE; }
        }
        internal static EXUnicodeEncoding qd
        {
            get { return s_utf8; }
        }
        // Mirrors the ordinals as a .NET enum, so UTF_8 is 4 here and at index 4 of s_values.
        [Serializable]
        [HideFromJava]
        public enum __Enum : int
        {
            UTF_16BE = 0,
            UTF_16LE = 1,
            UTF_32BE = 2,
            UTF_32LE = 3,
            UTF_8 = 4
        }
    }
}
