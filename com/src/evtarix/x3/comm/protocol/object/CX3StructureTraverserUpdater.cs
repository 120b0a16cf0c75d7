/*
 * Merges a newer structure tree into the structures held by getlistOfstructure(). traverse finds
 * each new node's existing counterpart by id, copies the values of its leaf elements into it and
 * adds the leaves the counterpart lacks. A node with no counterpart is attached whole under its
 * father's counterpart through addMissingSon, and the walk then recurses into the new node's child
 * nodes.
 */
using evtarix.x3.comm.protocol.@object;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace evtarix.x3.comm.protocol.@object
{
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
			// A structure father is found by its X3Id written as a decimal string, a tab father by
			// its derived "tab_" id; the plain id lookup is tried first, then the X3Id lookup.
			if (aFather is CX3Structure)
			{
				id = Integer.toString(aFather.getX3Id());
			}
			else
			{
				if (aFather is CX3StructureTab)
				{
					id = aFather.getId();
				}
			}
			CX3ElementNodeStructure fatherNode = (CX3ElementNodeStructure)getlistOfstructure().getStructure(id);
			if (fatherNode == null)
			{
				fatherNode = (CX3ElementNodeStructure)getlistOfstructure().getX3IdStructure(id);
			}
			// When the father has no counterpart, the new node is not attached anywhere.
			if (fatherNode != null)
			{
				fatherNode.addX3Element(aNewStruct);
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
			// A tab is looked up by its derived id, such as "tab_12"; any other node by its X3Id,
			// e.g. 42 becomes "42".
			if (aCurrentNewValue is CX3StructureTab)
			{
				id = aCurrentNewValue.getId();
			}
			else
			{
				id = Integer.toString(aCurrentNewValue.getX3Id());
			}
			if (id != null)
			{
				IX3Element existing = getlistOfstructure().getStructure(id);
				if (existing == null)
				{
					existing = getlistOfstructure().getX3IdStructure(id);
				}
				if (existing != null)
				{
					// Values are merged only when the counterpart is a node with the same X3Id;
					// otherwise nothing is copied, but the children are still visited below.
					if (existing is CX3ElementNodeStructure && existing.getX3Id() == aCurrentNewValue.getX3Id())
					{
						Iterator iterator = aCurrentNewValue.getListElement().iterator();
						while (iterator.hasNext())
						{
							IX3Element newElem = (IX3Element)iterator.next();
							if (newElem is CX3StructElem)
							{
								IX3Element elementFromName = ((CX3ElementNodeStructure)existing).getElementFromName(newElem);
								// A leaf missing by name is added as it is; since elementFromName
								// stays null, no value is set for it below.
								if (elementFromName == null)
								{
									((CX3ElementNodeStructure)existing).addX3Element(newElem);
								}
								if (elementFromName is CX3StructElem)
								{
									if (elementFromName.getFather() is CX3StructureTab)
									{
										// Under a tab, the value is copied only when the found
										// element's index equals the new node's index; elsewhere
										// it is always copied.
										if (elementFromName.getIndex() == aCurrentNewValue.getIndex())
										{
											((CX3StructElem)elementFromName).setValue(((CX3StructElem)newElem).getValue());
										}
									}
									else
									{
										((CX3StructElem)elementFromName).setValue(((CX3StructElem)newElem).getValue());
									}
								}
							}
						}
					}
				}
				else
				{
					if (aCurrentNewValue.getFather() != null)
					{
						addMissingSon(aCurrentNewValue.getFather(), aCurrentNewValue);
					}
				}
				// Children are visited after the merge whatever happened above, so each nested
				// node is matched by its own id.
				Iterator childIterator = aCurrentNewValue.getListElement().iterator();
				while (childIterator.hasNext())
				{
					IX3Element child = (IX3Element)childIterator.next();
					if (child is CX3ElementNodeStructure)
					{
						traverse((CX3ElementNodeStructure)child);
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
