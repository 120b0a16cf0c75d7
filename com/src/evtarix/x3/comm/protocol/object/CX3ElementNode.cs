/*
 * Element that stores its own name and name id and an ordered list of children. Adding a child
 * sets that child's father to this node. A flag records whether a description has been applied.
 * Subclasses decide how child nodes, tables and sheets are created.
 */
using System.Collections;
using com.lornetro.util;
using com.lornetro.tracecli;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;

namespace evtarix.x3.comm.protocol.@object
{
	
	public abstract class CX3ElementNode : evtarix.x3.comm.protocol.@object.CX3Element
	{
		private java.util.List pListElement;
		
		private string pElementName;
		
		private string pElementNameId;
		
		private bool pHasDescr;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public CX3ElementNode()
		{
			// This constructor goes through the base parameterless one, so the node starts its own
			// new registry.
			this.pHasDescr = false;
			this.pListElement = new java.util.ArrayList();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public CX3ElementNode(evtarix.x3.comm.protocol.@object.CListOfStructure aListOfStructure):base(aListOfStructure)
		{
			this.pHasDescr = false;
			this.pListElement = new java.util.ArrayList();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public CX3ElementNode(evtarix.x3.comm.protocol.@object.IX3Element aFather, evtarix.x3.comm.protocol.@object.CListOfStructure aListOfStructure):base(aFather, aListOfStructure)
		{
			this.pHasDescr = false;
			this.pListElement = new java.util.ArrayList();
		}
		
		protected internal abstract evtarix.x3.comm.protocol.@object.IX3Element newNodeElem(evtarix.x3.comm.protocol.@object.IX3Element ixe);
		
		protected internal abstract evtarix.x3.comm.protocol.@object.IX3Element newNodeTab(evtarix.x3.comm.protocol.@object.IX3Element ixe);
		
		protected internal abstract evtarix.x3.comm.protocol.@object.IX3Element newSheet(evtarix.x3.comm.protocol.@object.IX3Element ixe);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual void addX3Element(evtarix.x3.comm.protocol.@object.IX3Element aStruct)
		{
			// A child already in the list (by equals) is neither added again nor re-parented. The
			// child is not put into the shared registry here.
			if (!this.pListElement.contains(aStruct))
			{
				this.pListElement.add(aStruct);
				aStruct.setFather((evtarix.x3.comm.protocol.@object.IX3Element) this);
			}
		}
		
		public override string getElementName()
		{
			return pElementName;
		}
		
		public override string getElementNameId()
		{
			return pElementNameId;
		}
		
		public virtual java.util.List getListElement()
		{
			return pListElement;
		}
		
		public virtual bool hasDescr()
		{
			return pHasDescr;
		}
		
		public virtual void setDescr(bool aBool)
		{
			this.pHasDescr = aBool;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public override void setDescrElement(evtarix.x3.comm.protocol.@object.IX3Element aDescr)
		{
			// The base call fills the name fields through the setters overridden below, and only
			// then is the flag raised.
			base.setDescrElement(aDescr);
			this.pHasDescr = true;
		}
		
		public override void setElementName(string pElementName)
		{
			this.pElementName = pElementName;
		}
		
		public override void setElementNameId(string pElementNameId)
		{
			this.pElementNameId = pElementNameId;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected internal virtual void setListElement(java.util.List arrayList)
		{
			// Takes the caller's list as is: elements in it keep whatever father they had, and the
			// list is not copied.
			this.pListElement = null;
			this.pListElement = arrayList;
		}
	}
}
