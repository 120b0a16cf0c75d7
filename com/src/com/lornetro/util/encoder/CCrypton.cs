/*
 * Provides a reversible block cipher, a self-inverse alphabet substitution, a one-way password
 * tag, and helpers for the text prefixes that mark their output. X3Crypt cuts a value into blocks
 * of up to 25 characters and turns each character into two or three output characters, using three
 * 25-character tables and the key length. X3Decrypt reverses this: it strips an optional "CRYPT:"
 * prefix and splits the value on '.'. JsCrypt shifts each character's position in the CHARS
 * alphabet against a key repeated to the text's length, and it is its own inverse, so JsDecrypt
 * simply calls it. X3CyptPass reduces a password to "CRYX3:" plus six characters that cannot be
 * reversed. The static constructor must set CHARS_LEN before jsToolSymbol runs.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.util;
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.util.encoder
{
    [SourceFile("CCrypton.java")]
    public class CCrypton : java.lang.Object
    {
        /// <summary>
        /// Computes a one-way tag from two running checksums: one over the even-index characters,
        /// kept below NB2, and one over the odd-index characters, kept below NB4. Each sum becomes
        /// three characters. Input that already starts with "CRYX3:" is returned unchanged, so
        /// repeated calls are harmless. aPass must not be null.
        /// </summary>
        [LineNumberTable(new byte[] {
            158, 229, 162, 110, 131, 104, 104, 99, 99, 133,
            127, 6, 135, 120, 123, 123, 99, 99, 133, 127,
            6, 135, 120, 123, 123
        })]
        public static string X3CyptPass(string aPass)
        {
            if (aPass.StartsWith("CRYX3:", StringComparison.Ordinal))
            {
                return aPass;
            }
            char[] array = new char[6];
            int num = aPass.Length;
            int num2 = 1;
            for (int i = 0; i < num; i += 2)
            {
                // Taking the sum modulo NB2 keeps num2 in 0..940, so the products stay far from
                // int overflow.
                num2 = (num2 + NB1 * CCharFacilities.char2CodeASCII(aPass[i])) % NB2;
            }
            // Three digits come from one sum. For num2 = 500 they are 500 % 26 = 6, 500 / 26 % 26
            // = 19 and 500 / 97 % 26 = 5, each offset from 'A' by int2Char.
            array[0] = CCharFacilities.int2Char('A', num2 % 26);
            array[1] = CCharFacilities.int2Char('A', num2 / 26 % 26);
            array[2] = CCharFacilities.int2Char('A', num2 / 97 % 26);
            // Restarting from 1 makes the odd-index sum independent of the even-index one. An
            // empty password leaves both sums at 1.
            num2 = 1;
            for (int i = 1; i < num; i += 2)
            {
                num2 = (num2 + NB3 * CCharFacilities.char2CodeASCII(aPass[i])) % NB4;
            }
            array[3] = CCharFacilities.int2Char('A', num2 % 26);
            array[4] = CCharFacilities.int2Char('A', num2 / 26 % 26);
            array[5] = CCharFacilities.int2Char('A', num2 / 97 % 26);
            return "CRYX3:" + new string(array);
        }

        /// <summary>
        /// Uses the class's built-in key constant; the one-argument forms of JsDecrypt, X3Decrypt,
        /// X3DecryptPrefixedString and X3Crypt do the same.
        /// </summary>
        [LineNumberTable(332)]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string JsCrypt(string aValue)
        {
            return JsCrypt(aValue, "placeholder key");
        }

        /// <summary>
        /// Takes each text character's index t in CHARS and the matching key character's index k,
        /// and writes CHARS[(k - t) mod CHARS_LEN] via jsToolSymbol. Because k - (k - t) = t,
        /// running it again with the same key restores the text. Output length equals input length,
        /// and every output character lies in CHARS, so a second pass never hits the
        /// unsupported-character errors.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 42, 162, 137, 147, 137, 147, 104, 132, 163,
            136, 202, 99, 168, 115, 133, 147, 116, 134, 211,
            144, 170
        })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string JsCrypt(string aText, string aKey)
        {
            if (!validArg(aText))
            {
                throw new CFacilitiesException(111, "value null.");
            }
            // The key must be non-empty before jsToolPassLin runs, because that method divides by
            // the key's length.
            if (!validArgString(aKey))
            {
                throw new CFacilitiesException(111, "key null or empty.");
            }
            int num = aText.Length;
            // Empty text is returned as is, which skips key expansion.
            if (num == 0)
            {
                return aText;
            }
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(num);
            // The expanded key has exactly the text's length, so aKey[i] below is always in range.
            aKey = jsToolPassLin(aText, aKey);
            for (int i = 0; i < num; i++)
            {
                // Any character outside CHARS, such as a line break, ends the whole call with an
                // exception, and no partial result is returned.
                int num2 = ("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 &~\"#'{([-|`_\\ç^@)°]=+}¨£$¤%µ*,?;.:/!§").IndexOf(aText[i]);
                if (num2 == -1)
                {
                    throw new CFacilitiesException(111, "unsuported character in text.");
                }
                int num3 = ("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 &~\"#'{([-|`_\\ç^@)°]=+}¨£$¤%µ*,?;.:/!§").IndexOf(aKey[i]);
                if (num3 == -1)
                {
                    throw new CFacilitiesException(111, "unsuported character in key.");
                }
                // Example: text 'A' (index 0) with key 'B' (index 1) gives 'B'. Decrypting 'B'
                // with key 'B' uses indices 1 and 1, which gives 'A'.
                stringBuilder.append(jsToolSymbol(num3, num2));
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(474)]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string JsDecrypt(string aValue)
        {
            return JsDecrypt(aValue, "placeholder key");
        }

        /// <summary>
        /// JsCrypt's mapping is its own inverse, so decryption is the same call with the same key.
        /// </summary>
        [LineNumberTable(485)]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string JsDecrypt(string aCrypedValue, string aKey)
        {
            return JsCrypt(aCrypedValue, aKey);
        }

        [LineNumberTable(714)]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3Decrypt(string aValue)
        {
            return X3Decrypt(aValue, "placeholder key");
        }

        [LineNumberTable(785)]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3DecryptPrefixedString(string aCrypedValue)
        {
            return X3DecryptPrefixedString(aCrypedValue, "placeholder key");
        }

        [LineNumberTable(577)]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3Crypt(string aValue)
        {
            return X3Crypt(aValue, "placeholder key");
        }

        /// <summary>
        /// A value that already carries "CRYPT:" is returned unchanged, so it is never encrypted
        /// twice. A null value goes on to X3Crypt and raises CFacilitiesException.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 242, 130, 105, 131 })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3CryptPrefixedString(string aValue)
        {
            if (isCryptedPrefixedString(aValue))
            {
                return aValue;
            }
            return "CRYPT:" + X3Crypt(aValue, "placeholder key");
        }

        [LineNumberTable(303)]
        public static bool isCryptedPrefixedString(string aValue)
        {
            return aValue != null && aValue.StartsWith("CRYPT:", StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns 1 for a "CRYPT:" prefix, 2 for "CRYX3:", and 0 otherwise, including for null.
        /// The two prefixes cannot both match, so the order of the tests does not change the
        /// result.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 70, 66, 105, 99, 105, 99
        })]
        public static int getKindOfCryptedPrefixedString(string aValue)
        {
            if (isCryptedPrefixedString(aValue))
            {
                return 1;
            }
            if (isPassCryptedPrefixedString(aValue))
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Labels the codes from getKindOfCryptedPrefixedString. Any code other than 1 or 2 reads
        /// as not prefixed.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 3, 130, 179, 135, 135
        })]
        public static string kindOfCryptedPrefixToString(int aKind)
        {
            switch (aKind)
            {
                case 1:
                    return "Prefix CRYPT";
                case 2:
                    return "Prefix CRYX3";
                default:
                    return "Not Prefixed";
            }
        }

        [LineNumberTable(323)]
        public static bool isPassCryptedPrefixedString(string aValue)
        {
            return aValue != null && aValue.StartsWith("CRYX3:", StringComparison.Ordinal);
        }

        [LineNumberTable(454)]
        private static bool validArg(object aArg)
        {
            return aArg != null;
        }

        [LineNumberTable(464)]
        private static bool validArgString(string aArg)
        {
            return validArg(aArg) && aArg.Length > 0;
        }

        /// <summary>
        /// Repeats aKey whole as many times as it fits into aText's length, then appends the
        /// leading part of the key that fills the rest. For example, text length 7 and key "abc"
        /// give "abcabca". Callers must pass a non-empty key.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 15, 66, 104, 136, 99, 159, 8, 133, 105,
            135, 109, 145
        })]
        private static string jsToolPassLin(string aText, string aKey)
        {
            int num = aText.Length;
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(num);
            int i = 0;
            // num / aKey.Length is already integer division, so Floor leaves the count unchanged.
            double num2 = System.Math.Floor((double)(num / aKey.Length));
            while (i < num2)
            {
                stringBuilder.append(aKey);
                i++;
            }
            string value = aKey.Substring(0, num - (int)num2 * aKey.Length);
            stringBuilder.append(value);
            return stringBuilder.toString();
        }

        /// <summary>
        /// Rotates CHARS to start at position CHARS_LEN - cy and then picks index cx, which equals
        /// CHARS[(cx - cy) mod CHARS_LEN]. With cy = 0 the rotation is empty and the result is
        /// CHARS[cx].
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 6, 98, 159, 31
        })]
        private static char jsToolSymbol(int cx, int cy)
        {
            string str = CHARS.Substring(CHARS_LEN - cy) + CHARS.Substring(0, CHARS_LEN - cy);
            return str[cx];
        }

        /// <summary>
        /// Values of up to 25 characters are encrypted in one piece. Longer values are cut into
        /// BLOC_LENGTH blocks whose results are joined with '.'; for example, 60 characters give
        /// blocks 0-24, 25-49 and 50-59 with two dots. The block size matches the 25-character
        /// tables that execX3Crypt indexes by position, so no block runs past them.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 251, 98, 100, 115, 100, 147, 104, 102, 139,
            106, 131, 133, 101, 106, 102, 101, 99, 139, 144,
            136
        })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3Crypt(string aValue, string aKey)
        {
            if (aValue == null)
            {
                throw new CFacilitiesException(111, "The value to be crypted or decrypted is null.");
            }
            if (aKey == null)
            {
                throw new CFacilitiesException(111, "private key null.");
            }
            int num = aValue.Length;
            if (num <= 25)
            {
                return execX3Crypt(aValue, aKey);
            }
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(num * 3);
            for (int i = 0; i < num; i += CCrypton.BLOC_LENGTH)
            {
                if (i > 0)
                {
                    stringBuilder.append('.');
                }
                // The last block is clipped at the end of the value and may be shorter.
                int num2 = i + CCrypton.BLOC_LENGTH;
                if (num2 > num)
                {
                    num2 = num;
                }
                string aValue2 = aValue.Substring(i, num2 - i);
                stringBuilder.append(execX3Crypt(aValue2, aKey));
            }
            return stringBuilder.toString();
        }

        /// <summary>
        /// For character i it keeps only the low 8 bits b and splits b into q = b / keyLength and r
        /// = b % keyLength. It then writes KEY_DIVISER[i] minus q (wrapped to 8 bits), then
        /// KEY_INTERNE[r], then KEY_ENTRE[r] when r is even. Example with a 10-character key: 'A'
        /// is 65, so q = 6 and r = 5, and two characters are written. The key must be non-empty and
        /// at most 25 long, because r indexes 25-character tables. Characters above 255 lose their
        /// high bits.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 115, 130, 104, 104, 234, 74, 138, 106, 171,
            111, 144, 142, 110, 172, 138, 111, 138, 112, 133,
            111, 234, 40, 234, 92
        })]
        private static string execX3Crypt(string aValue, string aKey)
        {
            int num = aKey.Length;
            int num2 = aValue.Length;
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(num2 * 2);
            for (int i = 0; i < num2; i++)
            {
                int num3 = aValue[i];
                int num4 = 255 & num3;
                int num6 = num4 / num;
                int num8 = num4 % num;
                int num9 = "zxWyZxzvwYzxZXxxZWWyWxYXz"[i];
                int num10 = (255 & num9) - num6;
                // Masking with 255 wraps a negative difference; for example, a table byte of 90
                // minus q = 100 gives 246.
                int num11 = (ushort)(num10 & 255);
                stringBuilder.append((char)num11);
                num11 = "cromanwqxfzpgedkvstjhyilu"[num8];
                stringBuilder.append((char)num11);
                // Only even remainders add a third character, which execX3Decrypt checks and
                // skips.
                if (num8 % 2 == 0)
                {
                    num11 = "cf2tln3yuVkDr7oPaQ8bsSd4x"[num8];
                    stringBuilder.append((char)num11);
                }
            }
            return stringBuilder.toString();
        }

        /// <summary>
        /// Strips an optional "CRYPT:" prefix, decodes each '.'-separated segment with
        /// execX3Decrypt, and joins the results. A value with no '.' is decoded in one piece, and
        /// an exact "CRYPT:" yields the empty string.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 216, 66, 100, 147, 100, 179, 114, 147, 174,
            106, 135, 170, 138, 133, 235, 69, 104, 141, 99,
            133, 139, 144, 101, 139, 101, 133
        })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3Decrypt(string aCrypedValue, string aKey)
        {
            if (aCrypedValue == null)
            {
                throw new CFacilitiesException(111, "The value to be crypted or decrypted is null.");
            }
            if (aKey == null)
            {
                throw new CFacilitiesException(111, "private key null.");
            }
            // This rejects any value that begins with an uppercase letter and is shorter than
            // PREFIX_LENGTH, not only truncated prefixes.
            if (isPrefixedCrypedValue(aCrypedValue) && aCrypedValue.Length < 6)
            {
                throw new CFacilitiesException(111, "CryptedPrefixedString not enought long.");
            }
            if (aCrypedValue.StartsWith("CRYPT:", StringComparison.Ordinal))
            {
                if (aCrypedValue.Length == 6)
                {
                    return "";
                }
                aCrypedValue = aCrypedValue.Substring(6);
            }
            int num = aCrypedValue.IndexOf('.');
            if (num == -1)
            {
                return execX3Decrypt(aCrypedValue, aKey);
            }
            int length = aCrypedValue.Length;
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(aCrypedValue.Length);
            int i = 0;
            while (i < length)
            {
                // Each segment runs from i up to the next dot. For "ab.cd" the first pass takes
                // "ab"; then i = 3, no further dot is found so num = 5, and "cd" is taken.
                string aValue = aCrypedValue.Substring(i, num - i);
                stringBuilder.append(execX3Decrypt(aValue, aKey));
                i = num + 1;
                // Min keeps the start index inside the string when a dot is the last character. In
                // that case no dot is found, num becomes length, and the loop ends.
                num = aCrypedValue.IndexOf('.', System.Math.Min(i, length));
                if (num == -1)
                {
                    num = length;
                }
            }
            return stringBuilder.toString();
        }

        /// <summary>
        /// True for any non-empty value whose first character is uppercase by Java's rules, whether
        /// prefixed or not.
        /// </summary>
        [LineNumberTable(314)]
        private static bool isPrefixedCrypedValue(string aCrypedValue)
        {
            return aCrypedValue != null && aCrypedValue.Length > 0 && java.lang.Character.isUpperCase(aCrypedValue[0]);
        }

        /// <summary>
        /// Reverses execX3Crypt one character at a time. i walks the input by two or three
        /// characters, while num3 counts decoded characters and indexes KEY_DIVISER, so one segment
        /// can decode to at most 25 characters. The first character gives q as the table byte minus
        /// that character, and the second gives r as its position in KEY_INTERNE. The output
        /// character is q * keyLength + r, kept to 8 bits.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 88, 130, 110, 138, 104, 104, 234, 75, 131,
            140, 107, 139, 142, 144, 100, 109, 145, 104, 127,
            9, 137, 104, 113, 118, 133, 121, 127, 9, 135,
            229, 38, 236, 92
        })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        private static string execX3Decrypt(string aCrypedValue, string aKey)
        {
            if (aCrypedValue.StartsWith("CRYPT:", StringComparison.Ordinal))
            {
                aCrypedValue = aCrypedValue.Substring(6);
            }
            int num = aKey.Length;
            int num2 = aCrypedValue.Length;
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(num2 / 2);
            int num3 = 0;
            for (int i = 0; i < num2; i += 2)
            {
                int num4 = aCrypedValue[i];
                int num5 = 255 & num4;
                int num6 = "zxWyZxzvwYzxZXxxZWWyWxYXz"[num3];
                // Continuing the encrypt example: table byte d minus input d - 6 gives 6, and 6
                // times key length 10 is 60.
                int num7 = ((255 & num6) - num5) * num;
                int num8 = 0;
                int num9 = aCrypedValue[i + 1];
                while (num9 != "cromanwqxfzpgedkvstjhyilu"[num8])
                {
                    // The search raises CFacilitiesException once it runs past the key length,
                    // since an encoded remainder is always below it.
                    if (num8 + 1 > num)
                    {
                        throw new CFacilitiesException(111, new java.lang.StringBuilder().append("crypted value : ").append(aCrypedValue).toString());
                    }
                    num8++;
                }
                // Adding r = 5 gives 65, which is 'A'.
                num7 += num8;
                stringBuilder.append((char)(num7 & 255));
                if (num8 % 2 == 0)
                {
                    // For even remainders the encoder wrote a third character. It must equal
                    // KEY_ENTRE[r] or CFacilitiesException is raised, and i++ skips it so the next
                    // pair starts at the right place.
                    if (aCrypedValue[i + 2] != "cf2tln3yuVkDr7oPaQ8bsSd4x"[num8])
                    {
                        throw new CFacilitiesException(111, new java.lang.StringBuilder().append("crypted value : ").append(aCrypedValue).toString());
                    }
                    i++;
                }
                num3++;
            }
            return stringBuilder.toString();
        }

        /// <summary>
        /// Returns any value without the "CRYPT:" prefix unchanged, so plain and encrypted values
        /// can be read the same way. Only prefixed values are decrypted, and a bare prefix gives
        /// the empty string.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 199, 130, 100, 115, 100, 115, 110, 99, 106,
            135
        })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3DecryptPrefixedString(string aCrypedValue, string aKey)
        {
            if (aCrypedValue == null)
            {
                throw new CFacilitiesException(111, "The value to be crypted or decrypted is null.");
            }
            if (aKey == null)
            {
                throw new CFacilitiesException(111, "private key null.");
            }
            if (!aCrypedValue.StartsWith("CRYPT:", StringComparison.Ordinal))
            {
                return aCrypedValue;
            }
            if (aCrypedValue.Length == 6)
            {
                return "";
            }
            return X3Decrypt(aCrypedValue, aKey);
        }

        [LineNumberTable(12)]
        public CCrypton()
        {
        }

        /// <summary>
        /// Describes a value by whether it is non-null and which prefix kind it carries, formatted
        /// by CStringFacilities.addInStringDescr.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 74, 162, 105, 115, 119
        })]
        public static string getCryptedPrefixedStringInfos(string aValue)
        {
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(64);
            CStringFacilities.addInStringDescr(stringBuilder, "available", aValue != null);
            CStringFacilities.addInStringDescr(stringBuilder, "KindOfPrefix", kindOfCryptedPrefixToString(getKindOfCryptedPrefixedString(aValue)));
            return stringBuilder.toString();
        }

        /// <summary>
        /// Does the same idempotent prefixing as the one-argument form, but with a key supplied by
        /// the caller.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 238, 66, 105, 131
        })]
        [Throws(new string[] { "com.lornetro.util.CFacilitiesException" })]
        public static string X3CryptPrefixedString(string aValue, string aKey)
        {
            if (isCryptedPrefixedString(aValue))
            {
                return aValue;
            }
            return "CRYPT:" + X3Crypt(aValue, aKey);
        }

        private const string ERR_BAD_CAHARCTER_IN_KEY = "unsuported character in key.";

        private const string ERR_BAD_CAHARCTER_IN_VALUE = "unsuported character in text.";

        private const string NULL_VALUE = "value null.";

        private const string NULL_KEY_OR_EMPTY = "key null or empty.";

        /// <summary>
        /// Equal to the length of each 25-character table, which execX3Crypt indexes by position
        /// within a block.
        /// </summary>
        private const int BLOC_LENGTH = 25;

        private const char BLOC_SEPARATOR = '.';

        /// <summary>
        /// The alphabet used by JsCrypt. JsCrypt repeats this literal inline for its lookups while
        /// jsToolSymbol uses CHARS, so the two must stay identical.
        /// </summary>
        private const string CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789 &~\"#'{([-|`_\\ç^@)°]=+}¨£$¤%µ*,?;.:/!§";

        /// <summary>
        /// Set once in the static constructor from CHARS.Length and used by jsToolSymbol for its
        /// rotation.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
        private static int CHARS_LEN;

        private const string ERR_KEY_NULL = "private key null.";

        private const string ERR_VALUE_LENGTH = "CryptedPrefixedString not enought long.";

        private const string ERR_VALUE_NULL = "The value to be crypted or decrypted is null.";

        private const string KEY_LORNETRO = "placeholder key";

        private const string KEY_DIVISER = "zxWyZxzvwYzxZXxxZWWyWxYXz";

        private const string KEY_ENTRE = "cf2tln3yuVkDr7oPaQ8bsSd4x";

        private const string KEY_INTERNE = "cromanwqxfzpgedkvstjhyilu";

        /// <summary>
        /// These match the codes returned by getKindOfCryptedPrefixedString.
        /// </summary>
        private const int KIND_NO_PREFIX = 0;

        private const int KIND_PREFIX_CRYPT = 1;

        private const int KIND_PREFIX_CRYX3 = 2;

        private const string LIB_NO_PREFIX = "Not Prefixed";

        private const string LIB_PREFIX_CRYPT = "Prefix CRYPT";

        private const string LIB_PREFIX_CRYX3 = "Prefix CRYX3";

        /// <summary>
        /// NB1 to NB4 are the multiplier and modulus pairs for the two checksums in X3CyptPass.
        /// </summary>
        private const int NB1 = 937;

        private const int NB2 = 941;

        private const int NB3 = 991;

        private const int NB4 = 997;

        private const string PREFIX_CRYPT = "CRYPT:";

        private const string PREFIX_CRYX3 = "CRYX3:";

        /// <summary>
        /// The length of both "CRYPT:" and "CRYX3:". The literal 6 used in Substring calls and
        /// length checks elsewhere equals this value.
        /// </summary>
        private const int PREFIX_LENGTH = 6;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ls()
        {
        }

        [LineNumberTable(29)]
        static CCrypton()
        {
            CHARS_LEN = CHARS.Length;
        }
    }
}
