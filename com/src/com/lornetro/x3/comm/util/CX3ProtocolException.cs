/*
 * Protocol exception that adds one integer, lengthErrorWaitSize, to CCommException. Every public
 * constructor forwards its arguments unchanged to the matching base constructor and then sets that
 * integer to -1. A caller can overwrite it afterwards through setLengthErrorWaitSize.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.runtime;

namespace com.lornetro.x3.comm.util
{
	[Serializable]
	public class CX3ProtocolException : CCommException
	{
		/// <summary>
		/// -1 is what getLengthErrorWaitSize returns until setLengthErrorWaitSize is called; the
		/// other public constructors follow the same pattern.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 139, 99, 234,
			60, 232, 69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ProtocolException(int aWhy) : base(aWhy)
		{
			this.lengthErrorWaitSize = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 131, 235,
			55, 232, 74
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ProtocolException(int aWhy, string aMessage) : base(aWhy, aMessage)
		{
			this.lengthErrorWaitSize = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 163, 236,
			50, 232, 79
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ProtocolException(int aWhy, string aFormat, params object[] aArgs) : base(aWhy, aFormat, aArgs)
		{
			this.lengthErrorWaitSize = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 163, 235,
			46, 232, 83
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ProtocolException(int aWhy, Exception e) : base(aWhy, e)
		{
			this.lengthErrorWaitSize = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 67, 236,
			41, 232, 88
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ProtocolException(int aWhy, Exception e, string aMessage) : base(aWhy, e, aMessage)
		{
			this.lengthErrorWaitSize = -1;
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 99, 238,
			36, 232, 93
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ProtocolException(int aWhy, Exception e, string aFormat, params object[] aArgs) : base(aWhy, e, aFormat, aArgs)
		{
			this.lengthErrorWaitSize = -1;
		}

		/// <summary>
		/// Used when .NET serialization rebuilds the exception. The body is empty, so whatever it
		/// restores comes from the base constructor.
		/// </summary>
		[HideFromJava]
		protected CX3ProtocolException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(41)]
		public virtual int getLengthErrorWaitSize()
		{
			return this.lengthErrorWaitSize;
		}

		/// <summary>
		/// Any int is accepted, including negatives, with no check.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 131, 99, 104
		})]
		public virtual void setLengthErrorWaitSize(int lengthErrorWaitSize)
		{
			this.lengthErrorWaitSize = lengthErrorWaitSize;
		}

		private const long serialVersionUID = 1L;

		private int lengthErrorWaitSize;
	}
}
