/*
 * Builds a readable dump of JVM system properties, chosen by group bits. appendJavaContextInSB
 * walks the Java, OS, user and path groups, reads each named property through
 * java.lang.System.getProperty, and hands it to addDescrAlignInSB. That method writes "id=[value]"
 * with the id padded to a fixed width. Long values are split into chunks that calcValueSize ends
 * at a chosen character, and the follow-on lines are indented. The getJavaContext overloads only
 * add a fresh StringBuilder and defaults, and SEP_NUL means "no character" throughout.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.lornetro.util
{
    public class CXJvmUtils : Object
    {
        
        /// <summary>
        /// Group bits tested in appendJavaContextInSB, combined with OR: 1|2|4|8 = 15
        /// (VECTOR_FULL_INFOS) and 1|2|4 = 7 (VECTOR_INFOS_LESS_PATHS, everything but the path
        /// group).
        /// </summary>
        public const int MASK_INFOS_JAVA = 1;
        
        public const int MASK_INFOS_OS = 2;
        
        public const int MASK_INFOS_PATHS = 8;
        
        public const int MASK_INFOS_USER = 4;
        
        /// <summary>
        /// Sentinel for "none": addSeparatorInSB writes nothing for it, and calcValueSize then cuts
        /// values only at the fixed chunk width.
        /// </summary>
        public const char SEP_NUL = 'ÿ';
        
        public const bool VALUE_MULTI_LINE = true;
        
        public const bool VALUE_ONE_LINE = false;
        
        public const int VECTOR_FULL_INFOS = 15;
        
        public const int VECTOR_INFOS_LESS_PATHS = 7;
        
        [LineNumberTable(148)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StringBuilder appendJavaContextInSB(StringBuilder aSB)
        {
            return CXJvmUtils.appendJavaContextInSB(aSB, '\n', VECTOR_FULL_INFOS, true);
        }
        
        /// <summary>
        /// Returns the length of the chunk starting at aPos. The chunk runs up to and including the
        /// next aEndLine after aPos, capped at aDefaultSize, or is aDefaultSize when no aEndLine
        /// follows. Example with ':' and 100 on "ab:cd:ef": at pos 0, ':' is at 2, giving size 2
        /// and a return of 3 ("ab:"). Pos 3 likewise returns 3 ("cd:"). At pos 6, indexOf gives -1,
        /// the size turns negative and 100 comes back, so the caller takes the rest, "ef".
        /// </summary>
        [LineNumberTable(new byte[] { 159, 78, 97, 67, 105, 131, 99, 140, 174, 101, 131 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int calcValueSize(string aValue, int aPos, char aEndLine, int aDefaultSize)
        {
            if (aEndLine == 'ÿ')
            {
                return aDefaultSize;
            }
            int size = aDefaultSize;
            if (aPos + 1 < String.instancehelper_length(aValue))
            {
                size = String.instancehelper_indexOf(aValue, aEndLine, aPos + 1) - aPos;
            }
            if (size < 0)
            {
                return aDefaultSize;
            }
            return Math.min(size + 1, aDefaultSize);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StringBuilder addJavaInfoDescrInSB(StringBuilder aSB, string aId, string aValue, char aEndLine)
        {
            return CXJvmUtils.addDescrAlignInSB(aSB, aId, 20, aValue, 100, aEndLine);
        }
        
        /// <summary>
        /// Values no longer than aValueSize go in whole, and so does null, which StringBuilder
        /// writes as "null". Longer values are written chunk by chunk, and every chunk after the
        /// first goes on a new line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StringBuilder addDescrAlignInSB(StringBuilder aSB, string aId, int aIdSize, string aValue, int aValueSize, char aEndLine)
        {
            aSB.append(CXStringUtils.strAdjustRight(aId, aIdSize, ' '));
            aSB.append('=');
            aSB.append('[');
            if (aValue == null || String.instancehelper_length(aValue) <= aValueSize)
            {
                aSB.append(aValue);
            }
            else
            {
                int length = String.instancehelper_length(aValue);
                int pos = 0;
                while (pos < length)
                {
                    if (pos > 0)
                    {
                        // The indent of aIdSize + 2 puts continuation lines under the first value
                        // character, past the adjusted id plus "=[", when strAdjustRight yields
                        // aIdSize characters.
                        aSB.append('\n').append(CXStringUtils.strFromChar(' ', aIdSize + 2));
                    }
                    int size = CXJvmUtils.calcValueSize(aValue, pos, aEndLine, aValueSize);
                    // The last chunk can be shorter than size, so the remainder is taken instead
                    // of a substring that would run past the end.
                    if (pos + size < length)
                    {
                        aSB.append(String.instancehelper_substring(aValue, pos, pos + size));
                    }
                    else
                    {
                        aSB.append(String.instancehelper_substring(aValue, pos));
                    }
                    pos += size;
                }
            }
            aSB.append(']');
            return aSB;
        }
        
        [LineNumberTable(new byte[] { 159, 109, 161, 67, 105, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StringBuilder addSeparatorInSB(StringBuilder aSB, char aSep)
        {
            if (aSep != 'ÿ')
            {
                aSB.append(aSep);
            }
            return aSB;
        }
        
        /// <summary>
        /// Writes the groups whose bits are set in the fixed order Java, OS, user, paths, joining
        /// entries with aSeparator. Only the path group lets values break at a character; the
        /// others pass SEP_NUL.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 102, 65, 69, 138, 109, 105, 109, 105, 109, 105, 109, 105, 109, 105, 109, 105, 109, 105, 109, 105, 141, 135, 106, 105, 109, 105, 109, 105, 141, 138, 106, 105, 109, 105, 109, 105, 109, 105, 109, 105, 109, 105, 141, 138, 106, 137, 124, 137, 124, 137, 159, 5 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StringBuilder appendJavaContextInSB(StringBuilder aSB, char aSeparator, int aInfosVector, bool aValueMultiLine)
        {
            if ((aInfosVector & 1) > 0)
            {
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.class.version");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.runtime.name");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.runtime.version");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.specification.version");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.home");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.vendor");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.vendor.url");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.version");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.home");
            }
            if ((aInfosVector & 2) > 0)
            {
                // A leading separator is added only when the builder already holds text. So with
                // bits 2|4 = 6 the output starts directly at os.arch.
                if (aSB.length() > 0)
                {
                    CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                }
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "os.arch");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "os.name");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "os.version");
            }
            if ((aInfosVector & 4) > 0)
            {
                if (aSB.length() > 0)
                {
                    CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                }
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "user.dir");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "user.home");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "user.language");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "user.name");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "user.region");
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "user.timezone");
            }
            if ((aInfosVector & 8) > 0)
            {
                if (aSB.length() > 0)
                {
                    CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                }
                // In multi-line mode a path longer than 100 characters breaks after each platform
                // path separator, giving one element per line. Elements longer than 100 are cut
                // further.
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.class.path", aValueMultiLine ? java.io.File.pathSeparatorChar : 'ÿ');
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "java.library.path", aValueMultiLine ? java.io.File.pathSeparatorChar : 'ÿ');
                CXJvmUtils.addSeparatorInSB(aSB, aSeparator);
                // The encodings list is reshaped so that ';' ends each row, and ';' is then the
                // break character. In one-line mode the raw comma list is cut only by width.
                CXJvmUtils.addJavaInfoDescrInSB(aSB, "supported.encodings", formatEncodings(aValueMultiLine, CXOSUtils.dumpSupportedEncodings()), aValueMultiLine ? ';' : 'ÿ');
            }
            return aSB;
        }
        
        /// <summary>
        /// A property that is not set comes back as null and shows as "null" inside the brackets.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 114, 65, 67 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StringBuilder addJavaInfoDescrInSB(StringBuilder aSB, string aId, char aEndLine)
        {
            return CXJvmUtils.addJavaInfoDescrInSB(aSB, aId, java.lang.System.getProperty(aId), aEndLine);
        }
        
        /// <summary>
        /// Turns the comma-separated list into rows of five names, each left-adjusted to 19
        /// characters, with ';' closing each full row. When each field is 19 wide, a row is 5 × 19
        /// + 1 = 96 characters, under the 100 chunk width, so lines break exactly at each ';'. With
        /// 12 names, ';' follows the 5th and 10th, and the last two form a short row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string formatEncodings(bool aValueMultiLine, string aDumpSupportedEncodings)
        {
            if (!aValueMultiLine)
            {
                return aDumpSupportedEncodings;
            }
            StringTokenizer tokenizer = new StringTokenizer(aDumpSupportedEncodings, ",");
            StringBuilder sb = new StringBuilder(tokenizer.countTokens() * 20);
            int count = 0;
            while (tokenizer.hasMoreTokens())
            {
                sb.append(CXStringUtils.strAdjustLeft(tokenizer.nextToken(), 19, ' '));
                count++;
                if (count == 5)
                {
                    sb.append(';');
                    count = 0;
                }
            }
            return sb.toString();
        }
        
        [LineNumberTable(12)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXJvmUtils()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getJavaContext()
        {
            // 15 is VECTOR_FULL_INFOS: all groups, a newline between entries, and multi-line
            // values.
            return CXJvmUtils.getJavaContext('\n', 15, true);
        }
        
        [LineNumberTable(107)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static StringBuilder addJavaInfoDescrInSB(StringBuilder aSB, string aId)
        {
            return CXJvmUtils.addJavaInfoDescrInSB(aSB, aId, java.lang.System.getProperty(aId), 'ÿ');
        }
        
        [LineNumberTable(new byte[] { 159, 71, 161, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getJavaContext(char aSeparator, int aVectorInfos, bool aValueMultiLineLine)
        {
            return CXJvmUtils.appendJavaContextInSB(new StringBuilder(512), aSeparator, aVectorInfos, aValueMultiLineLine).toString();
        }
        
        [LineNumberTable(new byte[] { 159, 68, 65, 67 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getJavaContext(int aVectorInfos, bool aValueMultiLineLine)
        {
            return CXJvmUtils.getJavaContext('\n', aVectorInfos, aValueMultiLineLine);
        }
    }
}
