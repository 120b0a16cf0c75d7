/*
 * An ArrayList that keeps a TreeSet copy of its elements alongside the list. Elements are stored
 * in insertion order but iterated in the set's sorted order. add offers each element to the set
 * first and appends it to the list only if the set accepts it, which drops elements the set's
 * ordering treats as equal. setComparator installs a comparator, or natural ordering when there is
 * none, by building a fresh set from the list's contents. Every constructor calls it before any
 * element is added. remove, removeAll and clear act on both collections to keep them matched.
 */
using System;
using System.Collections;

namespace com.lornetro.util
{
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("<E:Ljava/lang/Object;>Ljava/util/ArrayList<TE;>;")]
	public class CXSortList : global::java.util.ArrayList
	{
		private const long serialVersionUID = 3256437014961468726L;

		/// <summary>
		/// ASCENDING and DESCENDING match the aSortAsc flag taken by the constructor and by
		/// getDefaultComparator(bool).
		/// </summary>
		public const bool ASCENDING = true;

		public const bool DESCENDING = false;

		/// <summary>
		/// Null only until the constructor's setComparator call. After that, add, remove,
		/// removeAll, clear and toString use it without a null check.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/TreeSet<TE;>;")]
		internal global::java.util.TreeSet pTreeSet;

		/// <summary>
		/// Null means the set uses natural ordering, which needs every element to be Comparable or
		/// TreeSet.add throws.
		/// </summary>
		[global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXAbstractListComparator<TE;>;")]
		private global::com.lornetro.util.CXAbstractListComparator pComparator;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void jl()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Ljava/util/Iterator<TE;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 84, 98, 105, 143 })]
		public override global::java.util.Iterator iterator()
		{
			// Once a set exists, iteration follows the set's sorted order rather than the list's
			// insertion order.
			if (getTreeSet() != null)
			{
				return getTreeSet().iterator();
			}
			return base.iterator();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(TE;)Z")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 82, 162, 111, 139 })]
		public override bool add(object o)
		{
			// TreeSet.add returns false for an element its ordering matches to one already
			// present. So adding "b" twice under natural order leaves both collections unchanged
			// the second time and returns false.
			if (getTreeSet().add(o))
			{
				return base.add(o);
			}
			return false;
		}

		[global::IKVM.Attributes.Signature("()Lcom/lornetro/util/CXAbstractListComparator<TE;>;")]
		[global::IKVM.Attributes.LineNumberTable(133)]
		protected internal virtual global::com.lornetro.util.CXAbstractListComparator getDefaultComparator()
		{
			// Subclasses override this to supply the comparator used by the constructors without a
			// comparator argument. Returning null here selects natural ordering.
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CXAbstractListComparator<TE;>;)Z")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 93, 162, 99, 100, 112, 105, 133, 131, 145, 
			132, 104, 105, 142, 151, 104, 137, 213 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		protected internal virtual bool setComparator(global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			// bResult is false only when both the new and the current comparator are null. It is
			// both the return value and, together with a missing set, the trigger for rebuilding.
			bool bResult = false;
			if (aComp == null)
			{
				bResult = (pComparator != null);
			}
			else
			{
				bResult = true;
			}
			// The set must be built at least once, so a null comparator on a fresh list (pTreeSet
			// null) still creates a natural-order set while returning false. A later null call
			// with no comparator installed returns false and changes nothing. Any non-null
			// comparator, even the one already installed, rebuilds the set.
			if (bResult || pTreeSet == null)
			{
				pComparator = aComp;
				if (pComparator == null)
				{
					pTreeSet = new global::java.util.TreeSet();
				}
				else
				{
					pTreeSet = new global::java.util.TreeSet((global::java.util.Comparator)pComparator);
				}
				// Reads through base.iterator because the overridden iterator would now walk the
				// new, still empty set being filled. The rebuilt set receives the list's elements
				// in insertion order.
				for (global::java.util.Iterator iter = base.iterator(); iter.hasNext(); pTreeSet.add(iter.next()))
				{
				}
			}
			return bResult;
		}

		[global::IKVM.Attributes.Signature("(Z)Lcom/lornetro/util/CXAbstractListComparator<TE;>;")]
		[global::IKVM.Attributes.LineNumberTable(140)]
		protected internal virtual global::com.lornetro.util.CXAbstractListComparator getDefaultComparator(bool aSortAsc)
		{
			// Returns null in this class. The constructor taking aSortAsc passes whatever an
			// override returns to setComparator.
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Iterator<TE;>;Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 130, 105, 132, 105, 144 })]
		private void init(global::java.util.Iterator aIt, global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			// setComparator must run first so the set exists before add writes to it. A null
			// iterator leaves the list empty.
			setComparator(aComp);
			if (aIt != null)
			{
				while (aIt.hasNext())
				{
					add(aIt.next());
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Enumeration<TE;>;Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 113, 162, 105, 132, 105, 144 })]
		private void init(global::java.util.Enumeration aEnum, global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			// Same order as the Iterator overload: the set is built before the enumeration's
			// elements go through add.
			setComparator(aComp);
			if (aEnum != null)
			{
				while (aEnum.hasMoreElements())
				{
					add(aEnum.nextElement());
				}
			}
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/TreeSet<TE;>;")]
		[global::IKVM.Attributes.LineNumberTable(290)]
		public virtual global::java.util.TreeSet getTreeSet()
		{
			return pTreeSet;
		}

		[global::IKVM.Attributes.Signature("()Lcom/lornetro/util/CXAbstractListComparator<TE;>;")]
		[global::IKVM.Attributes.LineNumberTable(192)]
		public virtual global::com.lornetro.util.CXAbstractListComparator getComparator()
		{
			return pComparator;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 105, 162, 105 })]
		public virtual void sort(global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			// Re-sorting only replaces the comparator and rebuilds the set; the list's own order
			// is untouched. Passing null when no comparator is installed does nothing.
			setComparator(aComp);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 233, 55, 136, 232, 72, 110 })]
		public CXSortList()
		{
			// Both fields are cleared before setComparator, so it finds no set and builds one even
			// when the default comparator is null.
			pTreeSet = null;
			pComparator = null;
			setComparator(getDefaultComparator());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 129, 67, 233, 48, 136, 232, 79, 111 })]
		public CXSortList(bool aSortAsc)
		{
			pTreeSet = null;
			pComparator = null;
			// The flag only chooses which default comparator to request. With the null this class
			// returns, the set uses natural ordering.
			setComparator(getDefaultComparator(aSortAsc));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 98, 233, 41, 136, 232, 86, 105 })]
		public CXSortList(global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			pTreeSet = null;
			pComparator = null;
			setComparator(aComp);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 66, 233, 34, 136, 232, 93, 117 })]
		public CXSortList(global::java.util.Collection aCol)
		{
			pTreeSet = null;
			pComparator = null;
			// The collection's elements go through add, so ones its ordering treats as equal are
			// kept once. aCol must not be null, since iterator() is called on it directly.
			init(aCol.iterator(), getDefaultComparator());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<TE;>;Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 162, 233, 27, 136, 232, 100, 112 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortList(global::java.util.Collection aCol, global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			pTreeSet = null;
			pComparator = null;
			init(aCol.iterator(), aComp);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Enumeration<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 130, 233, 20, 136, 232, 107, 112 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortList(global::java.util.Enumeration aEnum)
		{
			pTreeSet = null;
			pComparator = null;
			init(aEnum, getDefaultComparator());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Enumeration<TE;>;Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 98, 233, 13, 136, 232, 114, 107 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortList(global::java.util.Enumeration aEnum, global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			pTreeSet = null;
			pComparator = null;
			init(aEnum, aComp);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Iterator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 66, 233, 6, 136, 232, 121, 112 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortList(global::java.util.Iterator aIt)
		{
			pTreeSet = null;
			pComparator = null;
			init(aIt, getDefaultComparator());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Iterator<TE;>;Lcom/lornetro/util/CXAbstractListComparator<TE;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 162, 233, 159, 191, 136, 232, 160, 64, 
			107
		})]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortList(global::java.util.Iterator aIt, global::com.lornetro.util.CXAbstractListComparator aComp)
		{
			pTreeSet = null;
			pComparator = null;
			init(aIt, aComp);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 103, 98, 113, 116 })]
		public virtual void reverseSort()
		{
			// Does nothing under natural ordering. Otherwise the set is rebuilt with whatever the
			// comparator's reverseSort returns.
			if (getTreeSet() != null && getComparator() != null)
			{
				sort(getComparator().reverseSort());
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 102, 162, 105, 143 })]
		public virtual bool isAsc()
		{
			// With no comparator, both isAsc and isDesc return false, even though the
			// natural-order set sorts ascending.
			if (getComparator() != null)
			{
				return getComparator().isAsc();
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 162, 105, 143 })]
		public virtual bool isDesc()
		{
			if (getComparator() != null)
			{
				return getComparator().isDesc();
			}
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 97, 66, 108, 109, 105, 118 })]
		public virtual string toString(string aSep)
		{
			global::java.lang.StringBuilder rtnSB = new global::java.lang.StringBuilder(1024);
			// Every element, including the last, is followed by aSep: elements "a" and "b" with
			// "," give "a,b,". Elements come in the set's order, and 1024 is only the builder's
			// initial capacity.
			for (global::java.util.Iterator iter = getTreeSet().iterator(); iter.hasNext(); rtnSB.append(iter.next()).append(aSep))
			{
			}
			return rtnSB.toString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<+TE;>;)Z")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 79, 98, 132, 104, 105, 144 })]
		public override bool addAll(global::java.util.Collection c)
		{
			if (c != null)
			{
				// Each element passes through add, so duplicates are skipped. The result is still
				// true when nothing was added or when c is null.
				for (global::java.util.Iterator iter = c.iterator(); iter.hasNext(); add(iter.next()))
				{
				}
			}
			return true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 76, 130, 110 })]
		public override bool remove(object o)
		{
			// Returns the list's result; the set's own result is ignored.
			getTreeSet().remove(o);
			return base.remove(o);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<*>;)Z")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 74, 130, 110 })]
		public override bool removeAll(global::java.util.Collection aCollection)
		{
			// As with remove, both collections drop the elements, but only the list's result is
			// returned.
			getTreeSet().removeAll(aCollection);
			return base.removeAll(aCollection);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 72, 130, 108, 105 })]
		public override void clear()
		{
			// Both collections are emptied; the comparator stays installed, so later adds keep the
			// same ordering.
			getTreeSet().clear();
			base.clear();
		}

		[global::IKVM.Attributes.HideFromJava]
		protected CXSortList(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
