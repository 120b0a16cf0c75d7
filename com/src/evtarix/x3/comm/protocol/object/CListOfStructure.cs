/*
 * Keeps the registry of elements that one element tree shares: a list in insertion order with no
 * repeats, plus a sorted map from a "father-name-nameId" key to lists of elements.
 * createMapFromList fills the map from the list. Adding to the list later does not update the map.
 * Lookups scan the list by string id, by numeric X3 id, or against a description (isDescribe),
 * which needs matching names and a matching father. A counter hands out serial numbers starting at
 * 1.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using evtarix.x3.comm.protocol.@object.descr;

namespace evtarix.x3.comm.protocol.@object
{
	
	public class CListOfStructure : java.lang.Object
	{
		private java.util.List pListStructure;
		
		private java.util.Map pMapstructure;
		
		private int pNbCurrentStructSerialised;
		
		private bool mapInitialized;
		
		public virtual java.util.List getListStructure()
		{
			return pListStructure;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual bool hasSameFather(evtarix.x3.comm.protocol.@object.descr.IDescrStructure aDescr, evtarix.x3.comm.protocol.@object.IX3Element aElem)
		{
			return java.lang.String.instancehelper_equalsIgnoreCase(aElem.getFather().getElementName(), aDescr.getFather().getElementName());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual void addMapStructure(string aKey, evtarix.x3.comm.protocol.@object.IX3Element aStruct)
		{
			// The list for a key is created on first use. Later calls append without checking, so
			// the same element can appear twice under one key.
			if (pMapstructure.get(aKey) == null)
			{
				pMapstructure.put(aKey, new java.util.ArrayList());
			}
			((java.util.List) pMapstructure.get(aKey)).add(aStruct);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected internal virtual void addMapDescription(evtarix.x3.comm.protocol.@object.IX3Element item)
		{
			// Example: father "ORDER", element "LINE", name id "3" gives "ORDER-LINE-3"; with no
			// father and no name id the key is "-LINE".
			string key = "";
			if (item.getFather() != null && item.getFather().getElementName() != null)
			{
				key = item.getFather().getElementName();
			}
			key = new java.lang.StringBuilder().append(key).append("-").append(item.getElementName()).toString();
			if (item.getElementNameId() != null)
			{
				key = new java.lang.StringBuilder().append(key).append("-").append(item.getElementNameId()).toString();
			}
			this.addMapStructure(key, (evtarix.x3.comm.protocol.@object.IX3Element) item);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected internal virtual bool isDescribe(evtarix.x3.comm.protocol.@object.descr.IDescrStructure aDescr, evtarix.x3.comm.protocol.@object.IX3Element aElem)
		{
			if (aDescr != null && aElem != null)
			{
				string descrName = aDescr.getElementName();
				string elemName = aElem.getElementName();
				string descrNameId = aDescr.getElementNameId();
				string elemNameId = aElem.getElementNameId();
				// Three cases are tried in order. If all four names are set, both name and id must
				// be equal. Otherwise, if the description has no father, the names must be equal.
				// Otherwise, a CX3StructElem without a name id matches on its name alone. Anything
				// else leaves 0.
				int described = 0;
				if (descrName != null && elemName != null && descrNameId != null && elemNameId != null)
				{
					described = !descrName.Equals(elemName) || !descrNameId.Equals(elemNameId) ? 0 : 1;
				}
				else
				{
					if (aDescr.getFather() == null && descrName != null && elemName != null)
					{
						described = descrName.Equals(elemName) ? 1 : 0;
					}
					else
					{
						if (aElem is CX3StructElem && elemNameId == null)
						{
							described = java.lang.String.instancehelper_equals(descrName, elemName) ? 1 : 0;
						}
					}
				}
				// A name match only counts when both fathers have the same name, ignoring case, or
				// when neither side has a father. A description with a father never matches a root
				// element.
				if (aElem.getFather() != null && aDescr.getFather() != null && aElem.getFather().getElementName() != null && this.hasSameFather(aDescr, aElem))
				{
					return described != 0;
				}
				if (aElem.getFather() == null && aDescr.getFather() == null)
				{
					return described != 0;
				}
				return false;
			}
			return false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public CListOfStructure(evtarix.x3.comm.protocol.@object.CListOfStructure aListOf)
		{
			// Makes a shallow copy: the new list holds the same element objects, while the map,
			// mapInitialized and the counter start fresh rather than being copied.
			this.pNbCurrentStructSerialised = 1;
			this.mapInitialized = false;
			this.pListStructure = new java.util.ArrayList();
			for (java.util.Iterator iterator = aListOf.getListStructure().iterator(); iterator.hasNext(); )
			{
				evtarix.x3.comm.protocol.@object.IX3Element element = (evtarix.x3.comm.protocol.@object.IX3Element) iterator.next();
				this.pListStructure.add(element);
			}
			this.pMapstructure = new java.util.TreeMap();
		}
		
		public virtual void setListStructure(java.util.List pListStructure)
		{
			// Keeps the caller's list itself, so later changes on either side are shared.
			this.pListStructure = pListStructure;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public CListOfStructure()
		{
			this.pNbCurrentStructSerialised = 1;
			this.mapInitialized = false;
			this.pListStructure = new java.util.ArrayList();
			this.pMapstructure = new java.util.TreeMap();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual evtarix.x3.comm.protocol.@object.IX3Element addStructure(evtarix.x3.comm.protocol.@object.IX3Element aStruct)
		{
			// Uses the list's equals-based contains. The argument is returned so the call can be
			// chained.
			if (!this.pListStructure.contains(aStruct))
			{
				this.pListStructure.add(aStruct);
			}
			return aStruct;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		
		public virtual void createMapFromList()
		{
			// Running this twice appends every element again under its key, because
			// addMapStructure keeps duplicates.
			for (java.util.Iterator iterator = this.pListStructure.iterator(); iterator.hasNext(); )
			{
				evtarix.x3.comm.protocol.@object.IX3Element element = (evtarix.x3.comm.protocol.@object.IX3Element) iterator.next();
				this.addMapDescription(element);
			}
			mapInitialized = true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual java.util.List getStructureByNode(evtarix.x3.comm.protocol.@object.descr.IDescrStructure aDescr)
		{
			java.util.ArrayList result = new java.util.ArrayList();
			// Never returns null. With no list, or no matches, the result is an empty list.
			if (this.pListStructure != null)
			{
				for (java.util.Iterator iterator = pListStructure.iterator(); iterator.hasNext(); )
				{
					evtarix.x3.comm.protocol.@object.IX3Element element = (evtarix.x3.comm.protocol.@object.IX3Element) iterator.next();
					if (this.isDescribe(aDescr, element))
					{
						result.add(element);
					}
				}
			}
			return result;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual evtarix.x3.comm.protocol.@object.IX3Element getX3IdStructure(string aId)
		{
			bool found = false;
			evtarix.x3.comm.protocol.@object.IX3Element result = null;
			// Stops at the first match. aId must not be null. Matching compares against the
			// decimal form of the int id, so "42" finds 42 but "042" does not.
			for (int index = 0; index < this.pListStructure.size() && !found; index++)
			{
				evtarix.x3.comm.protocol.@object.IX3Element element = (evtarix.x3.comm.protocol.@object.IX3Element) this.pListStructure.get(index);
				if (element != null && aId.Equals(java.lang.Integer.toString(element.getX3Id())))
				{
					result = element;
					found = true;
				}
			}
			return result;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual evtarix.x3.comm.protocol.@object.IX3Element getStructure(string aId)
		{
			bool found = false;
			evtarix.x3.comm.protocol.@object.IX3Element result = null;
			// Same first-match scan as getX3IdStructure, but on getId(). Null entries are skipped.
			for (int index = 0; index < pListStructure.size() && !found; index++)
			{
				evtarix.x3.comm.protocol.@object.IX3Element element = (evtarix.x3.comm.protocol.@object.IX3Element) this.pListStructure.get(index);
				if (element != null && aId.Equals(element.getId()))
				{
					result = element;
					found = true;
				}
			}
			return result;
		}
		
		public virtual int getNbCurrentStructSerialised()
		{
			// Post-increment: the first call returns 1, the next 2. There is no locking here.
			int current = this.pNbCurrentStructSerialised;
			this.pNbCurrentStructSerialised = current + 1;
			return current;
		}
		
		public virtual void setNbCurrentStructSerialised(int pNbCurrentStructSerialised)
		{
			this.pNbCurrentStructSerialised = pNbCurrentStructSerialised;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual void removeMapStructure(string aKey)
		{
			// Drops the whole list stored under the key, not a single element.
			pMapstructure.remove(aKey);
		}
		
		public virtual java.util.Map getMapstructure()
		{
			return this.pMapstructure;
		}
		
		public virtual void setMapstructure(java.util.Map pMapstructure)
		{
			// Replacing the map leaves mapInitialized as it was.
			this.pMapstructure = pMapstructure;
		}
		
		public virtual bool isMapInitialized()
		{
			return this.mapInitialized;
		}
		
		public virtual void setMapInitialized(bool mapInitialized)
		{
			this.mapInitialized = mapInitialized;
		}
	}
}
