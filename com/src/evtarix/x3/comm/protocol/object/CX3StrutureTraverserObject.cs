/*
 * Extends a structure traverser that is built from an old list of structures by adding a second,
 * new list. traverse() looks only at the first element of the new list. If that element is a node
 * structure, it is handed to the abstract traverse overload that subclasses implement, and
 * elements after it are reached only if the subclass walks to them. setNewListOfStructure can swap
 * the new list between traversals.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object
{
	public abstract class CX3StrutureTraverserObject : CX3StructureTraverser
	{
		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			104
		})]
		public virtual void setNewListOfStructure(evtarix.x3.comm.protocol.@object.CListOfStructure pListOfStructure)
		{
			pNewListOfStructure = pListOfStructure;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			138,
			104
		})]
		public CX3StrutureTraverserObject(evtarix.x3.comm.protocol.@object.CListOfStructure aOldlistOfstructure, evtarix.x3.comm.protocol.@object.CListOfStructure alistOfstructure) : base(aOldlistOfstructure)
		{
			pNewListOfStructure = alistOfstructure;
		}

		[LineNumberTable(11)]
		public virtual evtarix.x3.comm.protocol.@object.CListOfStructure getNewListOfStructure()
		{
			return pNewListOfStructure;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			123,
			120,
			105,
			175
		})]
		public override void traverse()
		{
			// A null or empty new list makes traverse do nothing, and so does a first element that
			// is not a CX3ElementNodeStructure.
			if (pNewListOfStructure != null && pNewListOfStructure.getListStructure().size() != 0)
			{
				evtarix.x3.comm.protocol.@object.IX3Element element = (evtarix.x3.comm.protocol.@object.IX3Element)pNewListOfStructure.getListStructure().get(0);
				if (element is evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure)
				{
					traverse((evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure)element);
				}
			}
		}

		public abstract void traverse(evtarix.x3.comm.protocol.@object.CX3ElementNodeStructure cxens);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(19)]
		protected internal virtual evtarix.x3.comm.protocol.@object.CListOfStructure newListOfStructure(evtarix.x3.comm.protocol.@object.CListOfStructure alistOfstructure)
		{
			// Subclasses can call this to get a new CListOfStructure object built from
			// alistOfstructure instead of reusing the list that was passed in.
			return new evtarix.x3.comm.protocol.@object.CListOfStructure(alistOfstructure);
		}

		private evtarix.x3.comm.protocol.@object.CListOfStructure pNewListOfStructure;
	}
}
