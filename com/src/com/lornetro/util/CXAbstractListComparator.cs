using System.Runtime.CompilerServices;

namespace com.lornetro.util
{
	/// <summary>
	/// Comparator of the sorted lists: subclasses tell when two items are equal and how two items
	/// compare; this base keeps the sort order, ascending by default, and turns it around with
	/// reverseSort.
	/// </summary>
	public abstract class CXAbstractListComparator : java.lang.Object, java.util.Comparator
	{
		private bool pSortAsc;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXAbstractListComparator()
			: this(true)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXAbstractListComparator(bool aSortAsc)
		{
			pSortAsc = aSortAsc;
		}

		/// <summary>
		/// By default only the same instance is equal; subclasses add their own rule.
		/// </summary>
		protected internal virtual bool equalsObjects(object a, object b)
		{
			return a == b;
		}

		protected internal abstract int compareObjects(object a, object b);

		/// <summary>
		/// 0 for equal items; otherwise the order of compareObjects, turned around when the sort is
		/// descending.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object a, object b)
		{
			if (equalsObjects(a, b))
			{
				return 0;
			}
			int comparison = compareObjects(a, b);
			return pSortAsc ? comparison : (-comparison);
		}

		public virtual bool isAsc()
		{
			return pSortAsc;
		}

		public virtual bool isDesc()
		{
			return !pSortAsc;
		}

		/// <summary>
		/// Turns the sort order around and returns this comparator.
		/// </summary>
		public virtual CXAbstractListComparator reverseSort()
		{
			pSortAsc = !pSortAsc;
			return this;
		}
	}
}
