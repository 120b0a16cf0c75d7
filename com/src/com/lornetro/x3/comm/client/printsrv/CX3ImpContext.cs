/*
 * A context type that adds no state or behaviour to its CCommContext base and also implements
 * IDescriber.
 */
namespace com.lornetro.x3.comm.client.printsrv
{
	public class CX3ImpContext : com.lornetro.x3.comm.util.CCommContext, com.lornetro.util.IDescriber
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 66, 105 })]
		public CX3ImpContext()
		{
		}
	}
}
