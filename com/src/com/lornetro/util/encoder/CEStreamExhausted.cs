/*
 * Declares a serializable IOException subtype with no message. The protected constructor supports
 * .NET deserialization.
 */
using IKVM.Attributes;
using System;
using java.io;

namespace com.lornetro.util.encoder
{
    [Serializable]
    [SourceFile("CEStreamExhausted.java")]
    public class CEStreamExhausted : IOException
    {
        /// <summary>
        /// Calls the base IOException constructor with no arguments, so the exception has no detail
        /// message.
        /// </summary>
        [LineNumberTable(24)]
        public CEStreamExhausted()
        {
        }

        [HideFromJava]
        protected CEStreamExhausted(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        private const long serialVersionUID = 3258416127267648312L;
    }
}
