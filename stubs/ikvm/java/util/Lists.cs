// Stand-in for the java.util list classes of the Java class library (AbstractCollection, AbstractList,
// ArrayList, Vector, Stack, LinkedList), kept in a System.Collections.Generic.List.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.util
{
	public abstract class AbstractCollection : java.lang.Object, Collection, System.Collections.IEnumerable
	{
		public abstract Iterator iterator();
		public abstract int size();

		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		public virtual bool contains(object o)
		{
			Iterator it = iterator();
			while (it.hasNext())
				if (CollectionHelper.eq(o, it.next()))
					return true;
			return false;
		}

		public virtual object[] toArray()
		{
			return new List<object>(CollectionHelper.ToEnumerable(this)).ToArray();
		}

		public virtual object[] toArray(object[] a)
		{
			return CollectionHelper.toArray(new List<object>(CollectionHelper.ToEnumerable(this)), a);
		}

		public virtual bool add(object e)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual bool remove(object o)
		{
			Iterator it = iterator();
			while (it.hasNext())
			{
				if (CollectionHelper.eq(o, it.next()))
				{
					it.remove();
					return true;
				}
			}
			return false;
		}

		public virtual bool containsAll(Collection c)
		{
			Iterator it = c.iterator();
			while (it.hasNext())
				if (!contains(it.next()))
					return false;
			return true;
		}

		public virtual bool addAll(Collection c)
		{
			bool changed = false;
			foreach (object o in c.toArray())
				if (add(o))
					changed = true;
			return changed;
		}

		public virtual bool removeAll(Collection c)
		{
			// A null c throws only when an element is tested, so removeAll(null) on an empty
			// collection returns false, whereas Java checks c first and throws
			// NullPointerException at once; retainAll below behaves the same way.
			return CollectionHelper.removeIf(this, new PredicateOf(o => c.contains(o)));
		}

		public virtual bool retainAll(Collection c)
		{
			return CollectionHelper.removeIf(this, new PredicateOf(o => !c.contains(o)));
		}

		public virtual void clear()
		{
			Iterator it = iterator();
			while (it.hasNext())
			{
				it.next();
				it.remove();
			}
		}

		public override string toString()
		{
			return CollectionHelper.toString(this);
		}

		public virtual bool removeIf(java.util.function.Predicate filter)
		{
			return CollectionHelper.removeIf(this, filter);
		}

		public virtual java.util.stream.Stream stream()
		{
			return new java.util.stream.EnumerableStream(CollectionHelper.ToEnumerable(this));
		}

		public virtual java.util.stream.Stream parallelStream()
		{
			return stream();
		}

		public virtual Spliterator spliterator()
		{
			return new IteratorSpliterator(this);
		}

		public virtual void forEach(java.util.function.Consumer action)
		{
			CollectionHelper.forEach(this, action);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return CollectionHelper.ToEnumerable(this).GetEnumerator();
		}
	}

	internal sealed class PredicateOf : java.lang.Object, java.util.function.Predicate
	{
		private readonly System.Func<object, bool> f;

		internal PredicateOf(System.Func<object, bool> f)
		{
			this.f = f;
		}

		public bool test(object t)
		{
			return f(t);
		}
	}

	public abstract class AbstractList : AbstractCollection, List
	{
		public abstract object get(int index);

		public override bool add(object e)
		{
			add(size(), e);
			return true;
		}

		public virtual object set(int index, object element)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual void add(int index, object element)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual object remove(int index)
		{
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual int indexOf(object o)
		{
			int n = size();
			for (int i = 0; i < n; i++)
				if (CollectionHelper.eq(o, get(i)))
					return i;
			return -1;
		}

		public virtual int lastIndexOf(object o)
		{
			for (int i = size() - 1; i >= 0; i--)
				if (CollectionHelper.eq(o, get(i)))
					return i;
			return -1;
		}

		public override bool remove(object o)
		{
			int i = indexOf(o);
			if (i < 0)
				return false;
			remove(i);
			return true;
		}

		public override bool contains(object o)
		{
			return indexOf(o) >= 0;
		}

		public virtual bool addAll(int index, Collection c)
		{
			object[] a = c.toArray();
			foreach (object o in a)
				add(index++, o);
			return a.Length != 0;
		}

		public override Iterator iterator()
		{
			return new ListItr(this, 0);
		}

		public virtual ListIterator listIterator()
		{
			return new ListItr(this, 0);
		}

		public virtual ListIterator listIterator(int index)
		{
			if (index < 0 || index > size())
				throw new java.lang.IndexOutOfBoundsException("Index: " + index);
			return new ListItr(this, index);
		}

		public virtual List subList(int fromIndex, int toIndex)
		{
			// fromIndex greater than toIndex throws IndexOutOfBoundsException here, whereas Java
			// throws IllegalArgumentException for that case.
			if (fromIndex < 0 || toIndex > size() || fromIndex > toIndex)
				throw new java.lang.IndexOutOfBoundsException("fromIndex: " + fromIndex + ", toIndex: " + toIndex);
			return new SubList(this, fromIndex, toIndex);
		}

		public virtual void replaceAll(java.util.function.UnaryOperator op)
		{
			List._default.replaceAll(this, op);
		}

		public virtual void sort(Comparator c)
		{
			List._default.sort(this, c);
		}

		public override bool equals(object o)
		{
			if (ReferenceEquals(o, this))
				return true;
			List other = o as List;
			if (other == null || other.size() != size())
				return false;
			Iterator a = iterator(), b = other.iterator();
			while (a.hasNext())
				if (!CollectionHelper.eq(a.next(), b.next()))
					return false;
			return true;
		}

		public override int hashCode()
		{
			int h = 1;
			Iterator it = iterator();
			while (it.hasNext())
				h = 31 * h + CollectionHelper.hash(it.next());
			return h;
		}

		/// <summary>
		/// Nothing here notices changes made to the list outside this iterator: Java's list
		/// iterators throw ConcurrentModificationException, while this one carries on by index, so
		/// an element removed elsewhere makes it skip the element that moved into its place.
		/// </summary>
		internal sealed class ListItr : java.lang.Object, ListIterator
		{
			private readonly AbstractList list;
			private int cursor;
			private int last = -1;

			internal ListItr(AbstractList list, int index)
			{
				this.list = list;
				cursor = index;
			}

			public bool hasNext()
			{
				return cursor < list.size();
			}

			public object next()
			{
				if (cursor >= list.size())
					throw new NoSuchElementException();
				last = cursor;
				return list.get(cursor++);
			}

			public bool hasPrevious()
			{
				return cursor > 0;
			}

			public object previous()
			{
				if (cursor <= 0)
					throw new NoSuchElementException();
				last = --cursor;
				return list.get(cursor);
			}

			public int nextIndex()
			{
				return cursor;
			}

			public int previousIndex()
			{
				return cursor - 1;
			}

			public void remove()
			{
				if (last < 0)
					throw new java.lang.IllegalStateException();
				list.remove(last);
				cursor = last;
				last = -1;
			}

			public void set(object e)
			{
				if (last < 0)
					throw new java.lang.IllegalStateException();
				list.set(last, e);
			}

			public void add(object e)
			{
				list.add(cursor++, e);
				last = -1;
			}
		}

		// A view of part of a list; reads and writes go to the backing list.
		internal sealed class SubList : AbstractList
		{
			private readonly AbstractList parent;
			private readonly int offset;
			/// <summary>
			/// count is kept here, so adding to or removing from the parent other than through this
			/// view leaves it stale, whereas Java's sublists throw ConcurrentModificationException
			/// on their next use.
			/// </summary>
			private int count;

			internal SubList(AbstractList parent, int from, int to)
			{
				this.parent = parent;
				offset = from;
				count = to - from;
			}

			public override int size()
			{
				return count;
			}

			public override object get(int index)
			{
				CollectionHelper.checkIndex(index, count);
				return parent.get(offset + index);
			}

			public override object set(int index, object element)
			{
				CollectionHelper.checkIndex(index, count);
				return parent.set(offset + index, element);
			}

			public override void add(int index, object element)
			{
				if (index < 0 || index > count)
					throw new java.lang.IndexOutOfBoundsException("Index: " + index);
				parent.add(offset + index, element);
				count++;
			}

			public override object remove(int index)
			{
				CollectionHelper.checkIndex(index, count);
				count--;
				return parent.remove(offset + index);
			}
		}
	}

	public class ArrayList : AbstractList, RandomAccess
	{
		internal List<object> items;

		// Class initialisation hook IKVM calls from subclasses' static constructors.
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		public ArrayList()
		{
			items = new List<object>();
		}

		public ArrayList(int initialCapacity)
		{
			if (initialCapacity < 0)
				throw new java.lang.IllegalArgumentException("Illegal Capacity: " + initialCapacity);
			items = new List<object>(initialCapacity);
		}

		public ArrayList(Collection c)
		{
			items = new List<object>(c.toArray());
		}

		// Deserialization constructor IKVM gives serializable classes; the list starts empty.
		protected ArrayList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			items = new List<object>();
		}

		public override int size()
		{
			return items.Count;
		}

		public override bool isEmpty()
		{
			return items.Count == 0;
		}

		public override object get(int index)
		{
			CollectionHelper.checkIndex(index, items.Count);
			return items[index];
		}

		public override object set(int index, object element)
		{
			CollectionHelper.checkIndex(index, items.Count);
			object old = items[index];
			items[index] = element;
			return old;
		}

		public override bool add(object e)
		{
			items.Add(e);
			return true;
		}

		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count)
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			items.Insert(index, element);
		}

		public override object remove(int index)
		{
			CollectionHelper.checkIndex(index, items.Count);
			object old = items[index];
			items.RemoveAt(index);
			return old;
		}

		public override bool addAll(Collection c)
		{
			object[] a = c.toArray();
			items.AddRange(a);
			return a.Length != 0;
		}

		public override bool addAll(int index, Collection c)
		{
			if (index < 0 || index > items.Count)
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			object[] a = c.toArray();
			items.InsertRange(index, a);
			return a.Length != 0;
		}

		public override void clear()
		{
			items.Clear();
		}

		public override object[] toArray()
		{
			return items.ToArray();
		}

		public override object[] toArray(object[] a)
		{
			return CollectionHelper.toArray(items, a);
		}

		public override object clone()
		{
			ArrayList copy = (ArrayList)MemberwiseClone();
			copy.items = new List<object>(items);
			return copy;
		}
	}

	public class Vector : AbstractList, RandomAccess
	{
		internal List<object> items;

		public Vector()
		{
			items = new List<object>();
		}

		public Vector(int initialCapacity)
		{
			// A negative capacity throws the .NET ArgumentOutOfRangeException from List<object>
			// here, whereas Java's Vector throws IllegalArgumentException.
			items = new List<object>(initialCapacity);
		}

		public Vector(Collection c)
		{
			items = new List<object>(c.toArray());
		}

		// Deserialization constructor IKVM gives serializable classes; the list starts empty.
		protected Vector(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			items = new List<object>();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override int size()
		{
			return items.Count;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override bool isEmpty()
		{
			return items.Count == 0;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object get(int index)
		{
			// get, set and remove(int) throw IndexOutOfBoundsException through checkIndex, whereas
			// Java's Vector throws its subclass ArrayIndexOutOfBoundsException, so a catch of that
			// subclass does not see these.
			CollectionHelper.checkIndex(index, items.Count);
			return items[index];
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object set(int index, object element)
		{
			CollectionHelper.checkIndex(index, items.Count);
			object old = items[index];
			items[index] = element;
			return old;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override bool add(object e)
		{
			items.Add(e);
			return true;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count)
				throw new java.lang.ArrayIndexOutOfBoundsException(index + " > " + items.Count);
			items.Insert(index, element);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object remove(int index)
		{
			CollectionHelper.checkIndex(index, items.Count);
			object old = items[index];
			items.RemoveAt(index);
			return old;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void clear()
		{
			items.Clear();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object[] toArray()
		{
			return items.ToArray();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object[] toArray(object[] a)
		{
			return CollectionHelper.toArray(items, a);
		}

		/// <summary>
		/// Unlike Java's Vector, lastIndexOf, equals, hashCode and toString come from the base
		/// classes without the lock, and removeElement locks twice, once to find and once to
		/// remove, so another thread can change the vector in between.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override int indexOf(object o)
		{
			return base.indexOf(o);
		}

		public virtual void addElement(object obj)
		{
			add(obj);
		}

		public virtual void insertElementAt(object obj, int index)
		{
			add(index, obj);
		}

		public virtual bool removeElement(object obj)
		{
			return remove(obj);
		}

		public virtual void removeElementAt(int index)
		{
			remove(index);
		}

		public virtual void removeAllElements()
		{
			clear();
		}

		public virtual object elementAt(int index)
		{
			return get(index);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual object firstElement()
		{
			if (items.Count == 0)
				throw new NoSuchElementException();
			return items[0];
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual Enumeration elements()
		{
			// The elements are copied now, so later changes to the vector are not seen, whereas
			// Java's enumeration reads the live vector as it goes.
			return new SnapshotIterator(items.ToArray(), null);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object clone()
		{
			Vector copy = (Vector)MemberwiseClone();
			copy.items = new List<object>(items);
			return copy;
		}
	}

	public class Stack : Vector
	{
		public Stack()
		{
		}

		protected Stack(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public virtual object push(object item)
		{
			addElement(item);
			return item;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual object pop()
		{
			object o = peek();
			removeElementAt(size() - 1);
			return o;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual object peek()
		{
			if (size() == 0)
				throw new EmptyStackException();
			return elementAt(size() - 1);
		}

		public virtual bool empty()
		{
			return size() == 0;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual int search(object o)
		{
			int i = lastIndexOf(o);
			return i >= 0 ? size() - i : -1;
		}
	}

	/// <summary>
	/// Backed by an array list, so addFirst, removeFirst, push and pop shift every element and take
	/// time in proportion to the size, where Java's linked nodes make them constant time.
	/// </summary>
	public class LinkedList : AbstractList
	{
		internal List<object> items;

		public LinkedList()
		{
			items = new List<object>();
		}

		public LinkedList(Collection c)
		{
			items = new List<object>(c.toArray());
		}

		// Deserialization constructor IKVM gives serializable classes; the list starts empty.
		protected LinkedList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			items = new List<object>();
		}

		public override int size()
		{
			return items.Count;
		}

		public override object get(int index)
		{
			CollectionHelper.checkIndex(index, items.Count);
			return items[index];
		}

		public override object set(int index, object element)
		{
			CollectionHelper.checkIndex(index, items.Count);
			object old = items[index];
			items[index] = element;
			return old;
		}

		public override void add(int index, object element)
		{
			if (index < 0 || index > items.Count)
				throw new java.lang.IndexOutOfBoundsException("Index: " + index + ", Size: " + items.Count);
			items.Insert(index, element);
		}

		public override object remove(int index)
		{
			CollectionHelper.checkIndex(index, items.Count);
			object old = items[index];
			items.RemoveAt(index);
			return old;
		}

		public override void clear()
		{
			items.Clear();
		}

		public virtual void addFirst(object e)
		{
			add(0, e);
		}

		public virtual void addLast(object e)
		{
			add(items.Count, e);
		}

		public virtual object getFirst()
		{
			if (items.Count == 0)
				throw new NoSuchElementException();
			return items[0];
		}

		public virtual object getLast()
		{
			if (items.Count == 0)
				throw new NoSuchElementException();
			return items[items.Count - 1];
		}

		public virtual object removeFirst()
		{
			if (items.Count == 0)
				throw new NoSuchElementException();
			return remove(0);
		}

		public virtual object removeLast()
		{
			if (items.Count == 0)
				throw new NoSuchElementException();
			return remove(items.Count - 1);
		}

		public virtual object peek()
		{
			return items.Count == 0 ? null : items[0];
		}

		public virtual void push(object e)
		{
			addFirst(e);
		}

		public virtual object pop()
		{
			return removeFirst();
		}
	}
}
