using System;
using com.lornetro.tracecli;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// Property of a properties2 extend: same text and header as CStructProperty, and the text
	/// is written with a trailing line feed, which the reader drops.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CStructProperty2 : CStructProperty
	{
		internal const byte LINE_FEED = 10;

		public CStructProperty2(ITracer aTracer, bool aTraceOn, string aStringedProperty)
			: base(aTracer, aTraceOn, aStringedProperty)
		{
		}

		protected internal override byte[] getSerializedBytes()
		{
			byte[] serializedBytes = base.getSerializedBytes();
			byte[] bytes = new byte[serializedBytes.Length + 1];
			java.lang.System.arraycopy(serializedBytes, 0, bytes, 0, serializedBytes.Length);
			bytes[serializedBytes.Length] = LINE_FEED;
			return bytes;
		}
	}
}
