using evtarix.x3.comm.protocol.@object;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace evtarix.x3.comm.protocol.@object
{
	/// <summary>
	/// Merges a newly received structure tree into the existing one, matching nodes by id.
	/// </summary>
	public class CX3StructureTraverserUpdater : CX3StrutureTraverserObject
	{
		[LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			99,
			105,
			111,
			105,
			168,
			115,
			100,
			179,
			100,
			138
		})]
		private void addMissingSon(IX3Element aFather, CX3ElementNodeStructure aNewStruct)
		{
			string id = null;
			bool flag = aFather is CX3Structure;
			if (flag)
			{
				// Plain structures are found by their numeric id, tabs by their "tab_" id; any
				// other father leaves the id null.
				id = Integer.toString(aFather.getX3Id());
			}
			else
			{
				bool flag2 = aFather is CX3StructureTab;
				if (flag2)
				{
					id = aFather.getId();
				}
			}
			CX3ElementNodeStructure cx3ElementNodeStructure = (CX3ElementNodeStructure)getlistOfstructure().getStructure(id);
			bool flag3 = cx3ElementNodeStructure == null;
			if (flag3)
			{
				// Falls back to the numeric-id lookup when the direct lookup finds nothing.
				cx3ElementNodeStructure = (CX3ElementNodeStructure)getlistOfstructure().getX3IdStructure(id);
			}
			bool flag4 = cx3ElementNodeStructure != null;
			if (flag4)
			{
				cx3ElementNodeStructure.addX3Element(aNewStruct);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			99,
			105,
			138,
			173,
			103,
			110,
			100,
			110,
			132,
			108,
			179,
			108,
			146,
			127,
			5,
			108,
			111,
			101,
			141,
			106,
			111,
			112,
			186,
			248,
			69,
			230,
			69,
			127,
			6,
			106,
			142,
			131
		})]
		public override void traverse(CX3ElementNodeStructure aCurrentNewValue)
		{
			string id = null;
			bool flag = aCurrentNewValue is CX3StructureTab;
			if (flag)
			{
				id = aCurrentNewValue.getId();
			}
			else
			{
				id = Integer.toString(aCurrentNewValue.getX3Id());
			}
			bool flag2 = id != null;
			if (flag2)
			{
				IX3Element ix3Element = getlistOfstructure().getStructure(id);
				bool flag3 = ix3Element == null;
				if (flag3)
				{
					ix3Element = getlistOfstructure().getX3IdStructure(id);
				}
				bool flag4 = ix3Element != null;
				if (flag4)
				{
					// Values are merged only when the numeric ids also agree, not only the lookup
					// key.
					bool flag5 = ix3Element is CX3ElementNodeStructure && ix3Element.getX3Id() == aCurrentNewValue.getX3Id();
					if (flag5)
					{
						Iterator iterator = aCurrentNewValue.getListElement().iterator();
						while (iterator.hasNext())
						{
							IX3Element ix3Element2 = (IX3Element)iterator.next();
							bool flag6 = ix3Element2 is CX3StructElem;
							if (flag6)
							{
								IX3Element elementFromName = ((CX3ElementNodeStructure)ix3Element).getElementFromName(ix3Element2);
								bool flag7 = elementFromName == null;
								// A new leaf is added but not given a value here, since the
								// following checks see the earlier null.
								if (flag7)
								{
									((CX3ElementNodeStructure)ix3Element).addX3Element(ix3Element2);
								}
								bool flag8 = elementFromName is CX3StructElem;
								if (flag8)
								{
									bool flag9 = elementFromName.getFather() is CX3StructureTab;
									if (flag9)
									{
										// Inside a tab only the row with the same 1-based index
										// takes the value; otherwise every row with that name
										// would be overwritten.
										bool flag10 = elementFromName.getIndex() == aCurrentNewValue.getIndex();
										if (flag10)
										{
											((CX3StructElem)elementFromName).setValue(((CX3StructElem)ix3Element2).getValue());
										}
									}
									else
									{
										((CX3StructElem)elementFromName).setValue(((CX3StructElem)ix3Element2).getValue());
									}
								}
							}
						}
					}
				}
				else
				{
					bool flag11 = aCurrentNewValue.getFather() != null;
					if (flag11)
					{
						// An unknown node is attached under its father found in the existing tree.
						// If the father is not found, the node is dropped.
						addMissingSon(aCurrentNewValue.getFather(), aCurrentNewValue);
					}
				}
				// Children are always visited, even after a node was added or its match was
				// skipped, so deeper new nodes are merged as well.
				Iterator iterator2 = aCurrentNewValue.getListElement().iterator();
				while (iterator2.hasNext())
				{
					IX3Element ix3Element3 = (IX3Element)iterator2.next();
					bool flag12 = ix3Element3 is CX3ElementNodeStructure;
					if (flag12)
					{
						traverse((CX3ElementNodeStructure)ix3Element3);
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			66,
			139
		})]
		public CX3StructureTraverserUpdater(CListOfStructure aOldlistOfstructure, CListOfStructure alistOfstructure) : base(aOldlistOfstructure, alistOfstructure)
		{
		}
	}
}
