// Stand-in for the java.util collection interfaces of the Java class library, in the shape IKVM gives
// them (non-generic, default methods declared on the interface with static helpers beside them).
namespace java.util
{
	public interface Iterator
	{
		bool hasNext();
		object next();
		void remove();
	}

	public interface ListIterator : Iterator
	{
		bool hasPrevious();
		object previous();
		int nextIndex();
		int previousIndex();
		void set(object e);
		void add(object e);
	}

	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	public interface RandomAccess
	{
	}

	public interface EventListener
	{
	}

	public interface Spliterator
	{
	}

	public interface Collection : java.lang.Iterable
	{
		int size();
		bool isEmpty();
		bool contains(object o);
		object[] toArray();
		object[] toArray(object[] a);
		bool add(object e);
		bool remove(object o);
		bool containsAll(Collection c);
		bool addAll(Collection c);
		bool removeAll(Collection c);
		bool retainAll(Collection c);
		void clear();
		bool equals(object o);
		int hashCode();
		bool removeIf(java.util.function.Predicate filter);
		java.util.stream.Stream stream();
		java.util.stream.Stream parallelStream();
		Spliterator spliterator();
		void forEach(java.util.function.Consumer action);
	}

	public interface List : Collection
	{
		bool addAll(int index, Collection c);
		object get(int index);
		object set(int index, object element);
		void add(int index, object element);
		object remove(int index);
		int indexOf(object o);
		int lastIndexOf(object o);
		ListIterator listIterator();
		ListIterator listIterator(int index);
		List subList(int fromIndex, int toIndex);
		new bool equals(object o);
		new int hashCode();
		void replaceAll(java.util.function.UnaryOperator op);
		void sort(Comparator c);

		// Bodies of the List default methods, called by classes that implement List themselves.
		public static class _default
		{
			public static void forEach(List l, java.util.function.Consumer a) { CollectionHelper.forEach(l, a); }
			/// <summary>
			/// The spliterator only holds the list and supports no traversal or splitting, where
			/// Java's can walk and split the list.
			/// </summary>
			public static Spliterator spliterator(List l) { return new IteratorSpliterator(l); }
			public static bool removeIf(List l, java.util.function.Predicate a) { return CollectionHelper.removeIf(l, a); }
			public static java.util.stream.Stream stream(List l) { return new java.util.stream.EnumerableStream(CollectionHelper.ToEnumerable(l)); }
			/// <summary>
			/// This gives the same sequential stream as stream(), whereas Java's parallelStream may
			/// return a parallel stream.
			/// </summary>
			public static java.util.stream.Stream parallelStream(List l) { return stream(l); }
			public static void replaceAll(List l, java.util.function.UnaryOperator op)
			{
				ListIterator it = l.listIterator();
				while (it.hasNext())
					it.set(op.apply(it.next()));
			}
			public static void sort(List l, Comparator c)
			{
				object[] a = l.toArray();
				Arrays.sort(a, c);
				ListIterator it = l.listIterator();
				foreach (object o in a)
				{
					it.next();
					it.set(o);
				}
			}
		}
	}

	public interface Set : Collection
	{
	}

	public interface SortedSet : Set
	{
	}

	public interface Map
	{
		int size();
		bool isEmpty();
		bool containsKey(object key);
		bool containsValue(object value);
		object get(object key);
		object put(object key, object value);
		object remove(object key);
		void putAll(Map m);
		void clear();
		Set keySet();
		Collection values();
		Set entrySet();
		bool equals(object o);
		int hashCode();

		public interface Entry
		{
			object getKey();
			object getValue();
			object setValue(object value);
			bool equals(object o);
			int hashCode();
		}
	}

	public interface SortedMap : Map
	{
	}
}
