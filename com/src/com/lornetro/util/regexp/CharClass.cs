/*
 * Implements a bracketed character-class node in the Regexp matcher chain. A class is a 256-bit
 * set held in eight ints, filled by process parsing a spec such as "[a-z\d]" through addChar,
 * addChars and merge, and paired with the flag in, which says whether a match means the character
 * is inside the set or outside it. advance tests one character and, on success, moves the state's
 * offset on and hands over to the next node. Shared whitespace, word and digit classes are built
 * once and merged in for \s, \w and \d, while cloneCharClass builds a fresh node for such a kind
 * letter and links it after prev.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.util.regexp
{
    [SourceFile("Regexp.java")]
    [Implements(new string[] { "java.lang.Cloneable" })]
    internal class CharClass : Regexp, Cloneable.__Interface
    {
        [LineNumberTable(new byte[]
		{
			158, 203, 135, 113, 113
		})]
        static CharClass()
        {
            // Built before any shared class exists; these specs hold no backslash, so process
            // never calls merge with a still-null shared class here.
            CharClass.sClass = new CharClass(null, "[ \t\n\r]");
            CharClass.wClass = new CharClass(null, "[a-zA-Z0-9_]");
            CharClass.dClass = new CharClass(null, "[0-9]");
        }

        [LineNumberTable(new byte[]
		{
			158, 192, 98, 234, 57, 205, 200, 106
		})]
        internal CharClass(Regexp prev, string spec)
            : base(prev)
        {
            this.bits = new int[8];
            this.@in = true;
            this.process(spec);
        }

        [LineNumberTable(new byte[]
		{
			158, 201, 130, 191, 22, 109, 195, 109, 195, 109,
			163, 145, 106, 104, 104, 100, 104
		})]
        internal static CharClass cloneCharClass(Regexp prev, int kind)
        {
            CharClass charClass;
            // kind is a character code; lower and upper case build the same set, and the case
            // decides negation below.
            switch (kind)
            {
                case 'D':
                case 'd':
                    // Builds a new instance each call instead of using dClass, since the node gets
                    // linked into a chain and may have in cleared.
                    charClass = new CharClass(null, "[0-9]");
                    break;
                case 'S':
                case 's':
                    charClass = new CharClass(null, "[ \t\n\r]");
                    break;
                case 'W':
                case 'w':
                    charClass = new CharClass(null, "[a-zA-Z0-9_]");
                    break;
                default:
                    // Any other kind letter is rejected.
                    throw new MalformedRegexpException("Internal exception");
            }
            if (Character.isUpperCase((char)kind))
            {
                charClass.@in = false;
            }
            // Links both ways, so prev now continues with this class.
            charClass.prev = prev;
            if (prev != null)
            {
                prev.next = charClass;
            }
            return charClass;
        }

        [LineNumberTable(new byte[]
		{
			158, 183, 98, 99, 170, 108, 101, 136, 104, 159,
			8, 191, 101, 113, 198, 113, 198, 113, 166, 100,
			163, 100, 163, 100, 163, 100, 163, 99, 227, 72,
			104, 166, 101, 159, 1, 105, 166
		})]
        internal virtual void process(string spec)
        {
            // spec includes its brackets: i starts past "[" and end stops before "]". A "^" right
            // after "[" negates the class.
            int i = 1;
            int end = java.lang.String.instancehelper_length(spec) - 1;
            if (java.lang.String.instancehelper_charAt(spec, i) == '^')
            {
                i++;
                this.@in = false;
            }
            while (i < end)
            {
                char c = java.lang.String.instancehelper_charAt(spec, i++);
                int code = (int)c;
                // For "[a-z]", 'a' is added first; at '-' i already points at 'z', so spec[i-2] is
                // 'a' and addChars adds 'a' through 'z', then i moves past 'z'.
                if (c == '-')
                {
                    // A '-' right before the closing bracket has no upper bound and falls through
                    // to be added as a literal '-'.
                    if (i < end)
                    {
                        char lo = java.lang.String.instancehelper_charAt(spec, i - 2);
                        this.addChars(lo, java.lang.String.instancehelper_charAt(spec, i++));
                        continue;
                    }
                }
                else if (c == '\\')
                {
                    // The backslash consumes the next character; \d, \s and \w merge the shared
                    // sets and their upper-case forms merge the complement.
                    char escaped = java.lang.String.instancehelper_charAt(spec, i++);
                    code = (int)escaped;
                    switch (escaped)
                    {
                        case 'd':
                        case 'D':
                            this.merge(CharClass.dClass, escaped == 'D');
                            continue;
                        case 's':
                        case 'S':
                            this.merge(CharClass.sClass, escaped == 'S');
                            continue;
                        case 'w':
                        case 'W':
                            this.merge(CharClass.wClass, escaped == 'W');
                            continue;
                        case 'b':
                            code = 8;
                            break;
                        case 'f':
                            code = 12;
                            break;
                        case 'n':
                            code = 10;
                            break;
                        case 'r':
                            code = 13;
                            break;
                        case 't':
                            code = 9;
                            break;
                    }
                }
                // Reached for plain characters, a trailing '-', and escapes other than \d, \s and
                // \w, which add the escaped character itself, e.g. "\]" adds ']'.
                this.addChar(code);
            }
        }

        [LineNumberTable(new byte[]
		{
			158, 190, 162, 124
		})]
        internal void addChar(int c)
        {
            int[] array = this.bits;
            // SHIFT picks the int and MASK the bit: 'A' (65) sets bit 1 of bits[2].
            int num = c >> SHIFT;
            array[num] |= 1 << (c & MASK);
        }

        [LineNumberTable(new byte[]
		{
			158, 186, 161, 67, 109, 138, 100, 101, 245, 59,
			231, 71
		})]
        internal void merge(CharClass other, bool invert)
        {
            for (int i = 0; i < this.bits.Length; i++)
            {
                int word = other.bits[i];
                if (invert)
                {
                    // XOR with -1 flips all 32 bits, so \D adds every code from 0 to 255 except 48
                    // to 57.
                    word ^= -1;
                }
                this.bits[i] |= word;
            }
        }

        [LineNumberTable(new byte[]
		{
			158, 188, 66, 101, 99, 100, 132, 101, 111
		})]
        internal void addChars(int c0, int c1)
        {
            // A reversed range such as "z-a" is swapped, so it gives the same set as "a-z".
            if (c0 > c1)
            {
                int swap = c0;
                c0 = c1;
                c1 = swap;
            }
            while (c0 <= c1)
            {
                int code = c0;
                c0++;
                this.addChar(code);
            }
        }

        [LineNumberTable(830)]
        internal bool charInClass(int c)
        {
            // Same word and bit layout as addChar, written with the literal shift and mask.
            return (this.bits[c >> 5] & 1 << (c & 31)) != 0;
        }

        [LineNumberTable(new byte[]
		{
			158, 163, 66, 159, 1, 103, 163, 103, 163, 103,
			163, 102, 159, 8, 174
		})]
        internal string ppChar(int c)
        {
            switch (c)
            {
                case 9:
                    return "\\t";
                case 10:
                    return "\\n";
                case 13:
                    return "\\r";
                default:
                    if (c >= 32)
                    {
                        return java.lang.String.valueOf((object)new java.lang.Character((char)c));
                    }
                    // Other control codes print in caret form, e.g. 1 as "^A".
                    return new StringBuilder().append("^").append((object)new java.lang.Character((char)(c + 64)))
                        .toString();
            }
        }

        [LineNumberTable(new byte[]
		{
			158, 166, 66, 136, 112, 111, 136
		})]
        internal override Regexp advance(State state)
        {
            int @char = state.getchar();
            // With in false the match succeeds exactly when the character is not in the set.
            if (this.charInClass(@char) == this.@in)
            {
                // A match consumes one character before control passes to the next node.
                state.offset++;
                return this.next;
            }
            // Null tells the caller this node did not match.
            return null;
        }

        [LineNumberTable(new byte[]
		{
			158, 157, 66, 140, 105, 109, 110, 141, 109, 106,
			3, 167, 101, 111, 151, 195, 170, 177, 229, 44,
			234, 87, 106
		})]
        public override string toStringThis()
        {
            StringBuilder stringBuilder = new StringBuilder("[");
            if (!this.@in)
            {
                stringBuilder.append("^");
            }
            for (int i = 0; i < 255; i++)
            {
                if (this.charInClass(i))
                {
                    int runEnd = i + 1;
                    while (runEnd < 255 && this.charInClass(runEnd))
                    {
                        runEnd++;
                    }
                    int runLength = runEnd - i;
                    stringBuilder.append(this.ppChar(i));
                    // A run of three or more prints as first-last, e.g. [0-9]; a run of two prints
                    // both characters without a dash.
                    if (runLength > 2)
                    {
                        stringBuilder.append('-');
                    }
                    if (runLength > 1)
                    {
                        stringBuilder.append(this.ppChar(runEnd - 1));
                    }
                    // Resumes after the run, since the loop's increment moves i to runEnd.
                    i = runEnd - 1;
                }
            }
            stringBuilder.append(']');
            return stringBuilder.toString();
        }

        internal static CharClass sClass;

        internal static CharClass wClass;

        internal static CharClass dClass;

        internal const int NCHARS = 256;

        internal const int SHIFT = 5;

        internal const int MASK = 31;

        // Eight ints of 32 bits cover the NCHARS codes 0 to 255.
        internal int[] bits;

        // True for a plain class, false after "^" or for an upper-case shorthand.
        internal bool @in;
    }
}
