/*
 * Gives the base list comparator string-specific equality and ordering, chosen by two flags fixed
 * at construction. Equality is either reference identity or a text match with or without case, and
 * ordering compares the text either directly or after lowercasing both sides.
 */
namespace com.lornetro.util
{
    [global::IKVM.Attributes.SourceFile("CXSortListStrings.java")]
    [global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXAbstractListComparator<Ljava/lang/String;>;")]
    internal class CStringListComparator : com.lornetro.util.CXAbstractListComparator
    {
        /// <summary>
        /// When true, equality is reference identity, so separate string instances with the same
        /// text never count as equal.
        /// </summary>
        private bool pAcceptDoublons;

        private bool pCaseSensitive;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 128, 161, 69, 233, 59, 232, 70,
            104, 104
        })]
        public CStringListComparator(bool aAcceptDoublons, bool aCaseSensitive)
        {
            pAcceptDoublons = true;
            pAcceptDoublons = aAcceptDoublons;
            pCaseSensitive = aCaseSensitive;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 123, 162, 105, 102, 105, 144
        })]
        protected internal override bool equalsObjects(object a, object b)
        {
            // On object operands, == compares identity rather than text and ignores the case flag.
            if (pAcceptDoublons)
            {
                return a == b;
            }
            if (pCaseSensitive)
            {
                return global::java.lang.String.instancehelper_equals((string)a, (object)b);
            }
            // Text match ignoring case, so "Abc" and "aBC" are equal.
            return global::java.lang.String.instancehelper_equalsIgnoreCase((string)a, (string)b);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 119, 66, 105, 149
        })]
        protected internal override int compareObjects(object a, object b)
        {
            // Ordering ignores pAcceptDoublons, so two distinct equal strings can compare as 0 yet
            // not be equal.
            if (pCaseSensitive)
            {
                return global::java.lang.String.instancehelper_compareTo((string)a, (string)b);
            }
            // Case-sensitive, "apple" versus "Banana" gives 'a'(97) minus 'B'(66) = 31, so apple
            // sorts after Banana. Lowercased, it gives 'a' minus 'b' = -1, so apple sorts first.
            return global::java.lang.String.instancehelper_compareTo(global::java.lang.String.instancehelper_toLowerCase((string)a), global::java.lang.String.instancehelper_toLowerCase((string)b));
        }
    }
}
