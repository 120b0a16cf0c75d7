/*
 * Exception for XML errors that adds a source position to the reason code held by the base class.
 * Both positions stay 0 unless the four-argument constructor sets them, and the getters return
 * them as text. whyToString names reason 1 itself and hands other codes to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

namespace com.lornetro.util.xml {
    [Serializable]
    public class CXmlException : CException {
        /// <summary>
        /// Reason code that whyToString turns back into its name.
        /// </summary>
        public const int PARAMS_WRONG = 1;

        private const string SYSTEMID = "com.lornetro.trace.CXmlParser";

        private const long serialVersionUID = 3256443599045537848L;

        /// <summary>
        /// Zero when the constructor used was given no position.
        /// </summary>
        private int pLineNumber;

        private int pColumnNumber;

        [LineNumberTable(44)]
        public virtual string getSystemId() {
            // The same fixed text for every instance, whatever the error.
            return "com.lornetro.trace.CXmlParser";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(49)]
        public virtual string getLineNumber() {
            // Returned as text, so a line of 12 gives "12" and an unset line gives "0".
            return global::java.lang.String.valueOf(pLineNumber);
        }

        [LineNumberTable(54)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getColumnNumber() {
            return global::java.lang.String.valueOf(pColumnNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 127, 66, 108, 103
        })]
        public override string whyToString(int aWhy) {
            // whyToString(1) gives "PARAMS_WRONG"; any other code keeps the name the base class
            // gives it.
            switch (aWhy) {
                case 1: return "PARAMS_WRONG";
                default: {
                        return base.whyToString(aWhy);
                    }
            }

        }

        [LineNumberTable(new byte[]
        {
            159, 135, 98, 234, 58, 104,
            232, 70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXmlException(int aWhy)
        : base(aWhy) {
            pLineNumber = 0;
            pColumnNumber = 0;
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 130, 235, 53, 104,
            232, 75
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXmlException(int aWhy, string s)
        : base(aWhy, s) {
            pLineNumber = 0;
            pColumnNumber = 0;
        }

        [LineNumberTable(new byte[]
        {
            159, 133, 162, 235, 48, 104,
            232, 80
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXmlException(int aWhy, string s, int aLineNumber, int aColumnNumber)
        : base(aWhy, s) {
            // Stored as given, with no range check, so callers decide what counts as the first
            // line or column.
            pLineNumber = aLineNumber;
            pColumnNumber = aColumnNumber;
        }

        [HideFromJava]
        protected CXmlException(SerializationInfo info, StreamingContext context)
        : base(info, context) {
        }
    }
}
