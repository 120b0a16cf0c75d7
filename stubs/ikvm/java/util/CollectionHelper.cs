// Stand-in support code for the java.util collections of the Java class library: Java equality, hashing,
// natural ordering and text for elements, over the java.lang helpers.
using System.Collections.Generic;

namespace java.util
{
	internal static class CollectionHelper
	{
		internal static bool eq(object a, object b)
		{
			if (a == null)
				return b == null;
			return ReferenceEquals(a, b) || java.lang.Object.instancehelper_equals(a, b);
		}

		internal static int hash(object o)
		{
			return o == null ? 0 : java.lang.Object.instancehelper_hashCode(o);
		}

		internal static string str(object o)
		{
			return o == null ? "null" : java.lang.Object.instancehelper_toString(o);
		}

		// Java natural ordering: String by UTF-16 code units, otherwise Comparable.compareTo.
		internal static int compareNatural(object a, object b)
		{
			if (a is string sa && b is string sb)
				return string.CompareOrdinal(sa, sb);
			if (a is java.lang.Comparable ca)
				return ca.compareTo(b);
			if (a is System.IComparable ia)
				return ia.CompareTo(b);
			throw new java.lang.ClassCastException(a == null ? "null" : a.GetType().FullName + " cannot be cast to java.lang.Comparable");
		}

		internal static int compare(Comparator c, object a, object b)
		{
			return c != null ? c.compare(a, b) : compareNatural(a, b);
		}

		internal static IEnumerable<object> ToEnumerable(Collection c)
		{
			Iterator it = c.iterator();
			while (it.hasNext())
				yield return it.next();
		}

		internal static void forEach(Collection c, java.util.function.Consumer a)
		{
			Iterator it = c.iterator();
			while (it.hasNext())
				a.accept(it.next());
		}

		internal static bool removeIf(Collection c, java.util.function.Predicate p)
		{
			bool removed = false;
			Iterator it = c.iterator();
			while (it.hasNext())
			{
				if (p.test(it.next()))
				{
					it.remove();
					removed = true;
				}
			}
			return removed;
		}

		internal static string toString(Collection c)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
			Iterator it = c.iterator();
			bool first = true;
			while (it.hasNext())
			{
				if (!first)
					sb.Append(", ");
				first = false;
				object o = it.next();
				sb.Append(ReferenceEquals(o, c) ? "(this Collection)" : str(o));
			}
			return sb.Append(']').ToString();
		}

		// Fills a (or a new array of a's element type when a is too small), as Collection.toArray(T[]).
		internal static object[] toArray(ICollection<object> items, object[] a)
		{
			int n = items.Count;
			object[] r = a.Length >= n ? a : (object[])System.Array.CreateInstance(a.GetType().GetElementType(), n);
			int i = 0;
			foreach (object o in items)
				r[i++] = o;
			if (r.Length > n)
				r[n] = null;
			return r;
		}

		internal static void checkIndex(int index, int size)
		{
			if (index < 0 || index >= size)
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + size);
		}
	}

	// Java equality for keys of the .NET dictionaries behind the maps and sets (null allowed).
	internal sealed class JavaEqualityComparer : IEqualityComparer<object>
	{
		internal static readonly JavaEqualityComparer Instance = new JavaEqualityComparer();

		bool IEqualityComparer<object>.Equals(object a, object b)
		{
			return CollectionHelper.eq(a, b);
		}

		public int GetHashCode(object o)
		{
			return CollectionHelper.hash(o);
		}
	}

	// Java ordering (a Comparator, or natural ordering) for the .NET sorted collections behind TreeMap/TreeSet.
	internal sealed class JavaComparer : IComparer<object>
	{
		internal readonly Comparator comparator;

		internal JavaComparer(Comparator comparator)
		{
			this.comparator = comparator;
		}

		public int Compare(object a, object b)
		{
			return CollectionHelper.compare(comparator, a, b);
		}
	}

	internal sealed class IteratorSpliterator : java.lang.Object, Spliterator
	{
		internal readonly Collection source;

		internal IteratorSpliterator(Collection source)
		{
			this.source = source;
		}
	}

	// An Iterator over a snapshot of items; remove() hands the last item to the owner's remove action.
	internal sealed class SnapshotIterator : java.lang.Object, Iterator, Enumeration
	{
		private readonly object[] items;
		private readonly System.Action<object> removeAction;
		private int pos;
		private bool canRemove;

		internal SnapshotIterator(object[] items, System.Action<object> removeAction)
		{
			this.items = items;
			this.removeAction = removeAction;
		}

		public bool hasNext()
		{
			return pos < items.Length;
		}

		public object next()
		{
			if (pos >= items.Length)
				throw new NoSuchElementException();
			canRemove = true;
			return items[pos++];
		}

		public void remove()
		{
			if (!canRemove || removeAction == null)
				throw new java.lang.IllegalStateException();
			canRemove = false;
			removeAction(items[pos - 1]);
		}

		public bool hasMoreElements()
		{
			return hasNext();
		}

		public object nextElement()
		{
			return next();
		}
	}
}
