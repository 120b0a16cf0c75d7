/*
 * Declares a serializable IOException subtype that carries only a message. The protected
 * constructor lets .NET serialization rebuild an instance.
 */
using System;
using IKVM.Attributes;
using java.io;

namespace com.lornetro.util.encoder
{
    [Serializable]
    [SourceFile("CEFormatException.java")]
    public class CEFormatException : IOException
    {
        [LineNumberTable(new byte[] { 159, 135, 162, 106 })]
        public CEFormatException(string s) : base(s)
        {
        }

        [HideFromJava]
        protected CEFormatException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Java serialization version identifier; changing it makes previously serialized instances
        /// incompatible.
        /// </summary>
        private const long serialVersionUID = 3544387002662531378L;
    }
}
