/*
 * Supplies a placeholder structure that carries only a name and an empty element list, as returned
 * by CX3Structure.getStructureNull.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace evtarix.x3.comm.protocol.@object
{
	public class CX3StructureNull : CX3StructureImpl
	{
		[LineNumberTable(new byte[]
		{
			159, 141, 162, 105, 104, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureNull(string aName)
		{
			setElementName(aName);
			setListElement((List)new ArrayList());
		}
	}
}
