/*
 * Base class for protocol elements. It holds a father link, an optional tracer, the description
 * element it was shaped from, and the CListOfStructure registry that every element of a tree
 * shares. Each constructor registers the new element in that registry before any subclass
 * constructor body runs. Subclasses supply names, ids, index and the XML and binary forms.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using evtarix.x3.comm.protocol.@object.descr;

namespace evtarix.x3.comm.protocol.@object
{
	[Implements(new string[]{"evtarix.x3.comm.protocol.object.IX3Element"})]
	
	public abstract class CX3Element : com.lornetro.util.CXMLDumpObject, evtarix.x3.comm.protocol.@object.IX3Element
	{
		private evtarix.x3.comm.protocol.@object.IX3Element pFather;
		
		private com.lornetro.tracecli.ITracer pTracer;
		
		private evtarix.x3.comm.protocol.@object.IX3Element pDescrElement;
		
		private evtarix.x3.comm.protocol.@object.CListOfStructure pAllStructure;
		
		public abstract void setElementName(string aElementName);
		
		public abstract void setElementNameId(string aElementNameId);
		
		public abstract string getId();
		
		public abstract int getIndex();
		
		public abstract void setIndex(int aIndex);
		
		public abstract int getX3Id();
		
		public abstract string getElementName();
		
		public abstract string getElementNameId();
		
		public abstract org.w3c.dom.Element toXml(com.lornetro.util.CXDomUtils aDom);
		
		public abstract byte[] toBinary();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual evtarix.x3.comm.protocol.@object.CListOfStructure newLisfOfStructure()
		{
			// Called from the parameterless constructor, so an override runs before the subclass
			// constructor body has set its own fields.
			return new evtarix.x3.comm.protocol.@object.CListOfStructure();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public CX3Element()
		{
			// Without an outside registry the element starts a new one with itself as its first
			// entry. If an override returns null, registration is skipped.
			this.pAllStructure = this.newLisfOfStructure();
			if (this.pAllStructure != null)
			{
				this.pAllStructure.addStructure((evtarix.x3.comm.protocol.@object.IX3Element) this);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]

		public CX3Element(evtarix.x3.comm.protocol.@object.IX3Element aFather, evtarix.x3.comm.protocol.@object.CListOfStructure aListOfStructure)
		{
			// A null registry is allowed here. The father is only recorded: this element is not
			// added to the father's child list.
			this.pAllStructure = aListOfStructure;
			if (pAllStructure != null)
			{
				this.pAllStructure.addStructure((evtarix.x3.comm.protocol.@object.IX3Element) this);
			}
			this.pFather = aFather;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3Element(evtarix.x3.comm.protocol.@object.CListOfStructure aListOfStructure)
		{
			// Unlike the two-argument form, this one dereferences the registry without a check, so
			// it must not be null.
			this.pAllStructure = aListOfStructure;
			this.pAllStructure.addStructure((evtarix.x3.comm.protocol.@object.IX3Element) this);
		}
		
		public virtual evtarix.x3.comm.protocol.@object.CListOfStructure getAllStructure()
		{
			return pAllStructure;
		}
		
		public virtual void setAllStructure(evtarix.x3.comm.protocol.@object.CListOfStructure pAllStructure)
		{
			this.pAllStructure = pAllStructure;
		}
		
		public virtual evtarix.x3.comm.protocol.@object.IX3Element getFather()
		{
			return this.pFather;
		}
		
		public virtual void setFather(evtarix.x3.comm.protocol.@object.IX3Element pFather)
		{
			this.pFather = pFather;
		}
		
		public virtual evtarix.x3.comm.protocol.@object.IX3Element getDescrElement()
		{
			return this.pDescrElement;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual void setDescrElement(evtarix.x3.comm.protocol.@object.IX3Element descrElement)
		{
			// The name and name id are copied once through the abstract setters, so later changes
			// to the description are not seen. descrElement must not be null.
			this.pDescrElement = descrElement;
			this.setElementName(pDescrElement.getElementName());
			this.setElementNameId(pDescrElement.getElementNameId());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual com.lornetro.tracecli.ITracer getTracer()
		{
			// Falls back to the shared null tracer, so callers can trace without checking for
			// null.
			if (pTracer == null)
			{
				return com.lornetro.tracecli.CTracerNull.getInstance();
			}
			return pTracer;
		}
		
		public virtual void setTracer(com.lornetro.tracecli.ITracer pTracer)
		{
			this.pTracer = pTracer;
		}
	}
}
