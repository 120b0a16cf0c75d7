/*
 * Reply to an adxwhat order that keeps the order's label and gives it as the order's text.
 */
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.adxwhat
{
	[Implements(new string[] { "com.lornetro.util.IDescriber" })]
	public class CAdxwhatReply : CCommReply, IDescriber
	{
		internal string pOrderLib;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 130, 107, 104 })]
		public CAdxwhatReply(int aOrderId, string aOrderLib)
			: base(aOrderId, 1)
		{
			this.pOrderLib = aOrderLib;
		}

		// Returns exactly the label passed to the constructor.
		[LineNumberTable(41)]
		public override string orderToString()
		{
			return this.pOrderLib;
		}
	}
}
