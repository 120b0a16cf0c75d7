// Stand-in for the java.util map and set classes of the Java class library (AbstractMap, HashMap,
// LinkedHashMap, TreeMap, Hashtable, Properties' base, EnumMap, AbstractSet, HashSet, TreeSet), kept in
// System.Collections.Generic dictionaries with Java key equality / ordering.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.util
{
	// A live map entry: setValue writes into the map.
	internal sealed class MapEntry : java.lang.Object, Map.Entry
	{
		internal readonly object key;
		internal object value;

		internal MapEntry(object key, object value)
		{
			this.key = key;
			this.value = value;
		}

		public object getKey()
		{
			return key;
		}

		public object getValue()
		{
			return value;
		}

		public object setValue(object v)
		{
			object old = value;
			value = v;
			return old;
		}

		public override bool equals(object o)
		{
			Map.Entry e = o as Map.Entry;
			return e != null && CollectionHelper.eq(key, e.getKey()) && CollectionHelper.eq(value, e.getValue());
		}

		public override int hashCode()
		{
			return CollectionHelper.hash(key) ^ CollectionHelper.hash(value);
		}

		public override string toString()
		{
			return CollectionHelper.str(key) + "=" + CollectionHelper.str(value);
		}
	}

	// Keeps entries in insertion order, found by Java key equality; null keys are allowed.
	internal sealed class HashStore
	{
		private static readonly object NullKey = new object();
		private readonly Dictionary<object, LinkedListNode<MapEntry>> index = new Dictionary<object, LinkedListNode<MapEntry>>(JavaEqualityComparer.Instance);
		private readonly LinkedList<MapEntry> order = new LinkedList<MapEntry>();

		internal int Count => order.Count;

		internal MapEntry find(object key)
		{
			LinkedListNode<MapEntry> n;
			return index.TryGetValue(key ?? NullKey, out n) ? n.Value : null;
		}

		internal MapEntry put(object key, object value, out object old)
		{
			LinkedListNode<MapEntry> n;
			if (index.TryGetValue(key ?? NullKey, out n))
			{
				old = n.Value.value;
				n.Value.value = value;
				return n.Value;
			}
			old = null;
			MapEntry e = new MapEntry(key, value);
			index[key ?? NullKey] = order.AddLast(e);
			return e;
		}

		internal MapEntry remove(object key)
		{
			LinkedListNode<MapEntry> n;
			if (!index.TryGetValue(key ?? NullKey, out n))
				return null;
			index.Remove(key ?? NullKey);
			order.Remove(n);
			return n.Value;
		}

		internal void clear()
		{
			index.Clear();
			order.Clear();
		}

		internal MapEntry[] entries()
		{
			MapEntry[] a = new MapEntry[order.Count];
			order.CopyTo(a, 0);
			return a;
		}
	}

	public abstract class AbstractMap : java.lang.Object, Map
	{
		internal abstract MapEntry findEntry(object key);
		internal abstract object putEntry(object key, object value);
		internal abstract MapEntry removeEntry(object key);
		internal abstract MapEntry[] entryArray();

		public abstract int size();

		public virtual bool isEmpty()
		{
			return size() == 0;
		}

		public virtual bool containsKey(object key)
		{
			return findEntry(key) != null;
		}

		public virtual bool containsValue(object value)
		{
			foreach (MapEntry e in entryArray())
				if (CollectionHelper.eq(value, e.value))
					return true;
			return false;
		}

		public virtual object get(object key)
		{
			MapEntry e = findEntry(key);
			return e == null ? null : e.value;
		}

		public virtual object put(object key, object value)
		{
			return putEntry(key, value);
		}

		public virtual object remove(object key)
		{
			MapEntry e = removeEntry(key);
			return e == null ? null : e.value;
		}

		public virtual void putAll(Map m)
		{
			Iterator it = m.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry e = (Map.Entry)it.next();
				put(e.getKey(), e.getValue());
			}
		}

		public abstract void clear();

		public virtual Set keySet()
		{
			return new MapView(this, 0);
		}

		public virtual Collection values()
		{
			return new MapView(this, 1);
		}

		public virtual Set entrySet()
		{
			return new MapView(this, 2);
		}

		public override bool equals(object o)
		{
			if (ReferenceEquals(o, this))
				return true;
			Map m = o as Map;
			if (m == null || m.size() != size())
				return false;
			foreach (MapEntry e in entryArray())
			{
				if (e.value == null ? !(m.get(e.key) == null && m.containsKey(e.key)) : !CollectionHelper.eq(e.value, m.get(e.key)))
					return false;
			}
			return true;
		}

		public override int hashCode()
		{
			int h = 0;
			foreach (MapEntry e in entryArray())
				h += e.hashCode();
			return h;
		}

		public override string toString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("{");
			bool first = true;
			foreach (MapEntry e in entryArray())
			{
				if (!first)
					sb.Append(", ");
				first = false;
				sb.Append(ReferenceEquals(e.key, this) ? "(this Map)" : CollectionHelper.str(e.key)).Append('=')
					.Append(ReferenceEquals(e.value, this) ? "(this Map)" : CollectionHelper.str(e.value));
			}
			return sb.Append('}').ToString();
		}

		// keySet (0), values (1) or entrySet (2) of a map: iterates a snapshot, removes go to the map.
		internal sealed class MapView : AbstractCollection, Set
		{
			private readonly AbstractMap map;
			private readonly int kind;

			internal MapView(AbstractMap map, int kind)
			{
				this.map = map;
				this.kind = kind;
			}

			private object item(MapEntry e)
			{
				return kind == 0 ? e.key : kind == 1 ? e.value : (object)e;
			}

			public override Iterator iterator()
			{
				// Unlike Java's views, which walk the live map and fail fast on concurrent change,
				// this iterates a copy taken now; for values(), remove deletes the first entry
				// holding an equal value, not necessarily the one just returned.
				MapEntry[] entries = map.entryArray();
				object[] items = new object[entries.Length];
				for (int i = 0; i < entries.Length; i++)
					items[i] = item(entries[i]);
				return new SnapshotIterator(items, o => map.removeEntry(kind == 0 ? o : kind == 2 ? ((MapEntry)o).key : keyOfValue(o)));
			}

			private object keyOfValue(object v)
			{
				foreach (MapEntry e in map.entryArray())
					if (CollectionHelper.eq(v, e.value))
						return e.key;
				return null;
			}

			public override int size()
			{
				return map.size();
			}

			public override bool contains(object o)
			{
				if (kind == 0)
					return map.containsKey(o);
				if (kind == 1)
					return map.containsValue(o);
				Map.Entry e = o as Map.Entry;
				if (e == null)
					return false;
				MapEntry m = map.findEntry(e.getKey());
				return m != null && CollectionHelper.eq(m.value, e.getValue());
			}

			public override bool remove(object o)
			{
				if (kind == 0)
					return map.removeEntry(o) != null;
				return base.remove(o);
			}

			public override void clear()
			{
				map.clear();
			}

			public override bool equals(object o)
			{
				return kind == 1 ? ReferenceEquals(this, o) : AbstractSet.setEquals(this, o);
			}

			public override int hashCode()
			{
				return kind == 1 ? System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this) : AbstractSet.setHash(this);
			}
		}
	}

	public class HashMap : AbstractMap
	{
		/// <summary>
		/// Entries iterate in insertion order here, whereas Java's HashMap guarantees no order.
		/// </summary>
		internal readonly HashStore store = new HashStore();

		public HashMap()
		{
		}

		/// <summary>
		/// The capacity and load factor are ignored, whereas Java's HashMap throws
		/// IllegalArgumentException for a negative capacity or a non-positive load factor.
		/// </summary>
		public HashMap(int initialCapacity)
		{
		}

		public HashMap(int initialCapacity, float loadFactor)
		{
		}

		public HashMap(Map m)
		{
			putAll(m);
		}

		internal override MapEntry findEntry(object key)
		{
			return store.find(key);
		}

		internal override object putEntry(object key, object value)
		{
			object old;
			store.put(key, value, out old);
			return old;
		}

		internal override MapEntry removeEntry(object key)
		{
			return store.remove(key);
		}

		internal override MapEntry[] entryArray()
		{
			return store.entries();
		}

		public override int size()
		{
			return store.Count;
		}

		public override void clear()
		{
			store.clear();
		}
	}

	public class LinkedHashMap : HashMap
	{
		public LinkedHashMap()
		{
		}

		public LinkedHashMap(int initialCapacity) : base(initialCapacity)
		{
		}

		public LinkedHashMap(Map m) : base(m)
		{
		}
	}

	public class TreeMap : AbstractMap, SortedMap
	{
		private readonly Comparator cmp;
		private readonly SortedDictionary<object, MapEntry> tree;

		public TreeMap() : this((Comparator)null)
		{
		}

		public TreeMap(Comparator comparator)
		{
			cmp = comparator;
			tree = new SortedDictionary<object, MapEntry>(new JavaComparer(comparator));
		}

		public TreeMap(Map m) : this((Comparator)null)
		{
			putAll(m);
		}

		internal override MapEntry findEntry(object key)
		{
			if (key == null && cmp == null)
				throw new java.lang.NullPointerException();
			MapEntry e;
			return tree.TryGetValue(key, out e) ? e : null;
		}

		internal override object putEntry(object key, object value)
		{
			MapEntry e = findEntry(key);
			if (e != null)
				return e.setValue(value);
			tree[key] = new MapEntry(key, value);
			return null;
		}

		internal override MapEntry removeEntry(object key)
		{
			MapEntry e = findEntry(key);
			if (e != null)
				tree.Remove(key);
			return e;
		}

		internal override MapEntry[] entryArray()
		{
			MapEntry[] a = new MapEntry[tree.Count];
			tree.Values.CopyTo(a, 0);
			return a;
		}

		public override int size()
		{
			return tree.Count;
		}

		public override void clear()
		{
			tree.Clear();
		}

	}

	// Synchronized map with insertion-order enumeration; neither keys nor values may be null.
	public class Hashtable : AbstractMap
	{
		internal HashStore store = new HashStore();

		public Hashtable()
		{
		}

		public Hashtable(int initialCapacity)
		{
		}

		public Hashtable(int initialCapacity, float loadFactor)
		{
		}

		public Hashtable(Map m)
		{
			putAll(m);
		}

		// Deserialization constructor IKVM gives serializable classes; the table starts empty.
		protected Hashtable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override MapEntry findEntry(object key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			return store.find(key);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override object putEntry(object key, object value)
		{
			if (key == null || value == null)
				throw new java.lang.NullPointerException();
			object old;
			store.put(key, value, out old);
			return old;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override MapEntry removeEntry(object key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			return store.remove(key);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override MapEntry[] entryArray()
		{
			return store.entries();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override int size()
		{
			return store.Count;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void clear()
		{
			store.clear();
		}

		/// <summary>
		/// Java's Hashtable also rejects a null value in containsValue; here only this method
		/// checks, and the inherited containsValue(null) returns false.
		/// </summary>
		public virtual bool contains(object value)
		{
			if (value == null)
				throw new java.lang.NullPointerException();
			return containsValue(value);
		}

		public virtual Enumeration keys()
		{
			// Java's Hashtable enumerates its live table in hash order; this returns a snapshot in
			// insertion order, and the same holds for elements().
			MapEntry[] a = entryArray();
			object[] k = new object[a.Length];
			for (int i = 0; i < a.Length; i++)
				k[i] = a[i].key;
			return new SnapshotIterator(k, null);
		}

		public virtual Enumeration elements()
		{
			MapEntry[] a = entryArray();
			object[] v = new object[a.Length];
			for (int i = 0; i < a.Length; i++)
				v[i] = a[i].value;
			return new SnapshotIterator(v, null);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override object clone()
		{
			Hashtable copy = (Hashtable)MemberwiseClone();
			copy.store = new HashStore();
			foreach (MapEntry e in store.entries())
				copy.store.put(e.key, e.value, out _);
			return copy;
		}
	}

	// Map keyed by the constants of one enum type, iterated in ordinal order.
	public class EnumMap : AbstractMap
	{
		private readonly SortedDictionary<object, MapEntry> tree = new SortedDictionary<object, MapEntry>(
			Comparer<object>.Create((a, b) => ((java.lang.Enum)a).ordinal().CompareTo(((java.lang.Enum)b).ordinal())));

		/// <summary>
		/// The key type is ignored, so keys are not checked against it as Java does; constants of
		/// two enum types with the same ordinal compare equal here and share one entry.
		/// </summary>
		public EnumMap(java.lang.Class keyType)
		{
		}

		internal override MapEntry findEntry(object key)
		{
			MapEntry e;
			return key is java.lang.Enum && tree.TryGetValue(key, out e) ? e : null;
		}

		internal override object putEntry(object key, object value)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			MapEntry e = findEntry(key);
			if (e != null)
				return e.setValue(value);
			tree[key] = new MapEntry(key, value);
			return null;
		}

		internal override MapEntry removeEntry(object key)
		{
			MapEntry e = findEntry(key);
			if (e != null)
				tree.Remove(key);
			return e;
		}

		internal override MapEntry[] entryArray()
		{
			MapEntry[] a = new MapEntry[tree.Count];
			tree.Values.CopyTo(a, 0);
			return a;
		}

		public override int size()
		{
			return tree.Count;
		}

		public override void clear()
		{
			tree.Clear();
		}
	}

	public abstract class AbstractSet : AbstractCollection, Set
	{
		public override bool equals(object o)
		{
			return setEquals(this, o);
		}

		public override int hashCode()
		{
			return setHash(this);
		}

		internal static bool setEquals(Collection self, object o)
		{
			if (ReferenceEquals(o, self))
				return true;
			Set s = o as Set;
			return s != null && s.size() == self.size() && self.containsAll(s);
		}

		internal static int setHash(Collection self)
		{
			int h = 0;
			Iterator it = self.iterator();
			while (it.hasNext())
				h += CollectionHelper.hash(it.next());
			return h;
		}
	}

	public class HashSet : AbstractSet
	{
		internal readonly HashStore store = new HashStore();

		public HashSet()
		{
		}

		public HashSet(int initialCapacity)
		{
		}

		public HashSet(Collection c)
		{
			addAll(c);
		}

		// Deserialization constructor IKVM gives serializable classes; the set starts empty.
		protected HashSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		/// <summary>
		/// Unlike Java's HashSet, whose order is unspecified and whose iterator fails fast, this
		/// iterates a snapshot in insertion order.
		/// </summary>
		public override Iterator iterator()
		{
			MapEntry[] a = store.entries();
			object[] k = new object[a.Length];
			for (int i = 0; i < a.Length; i++)
				k[i] = a[i].key;
			return new SnapshotIterator(k, o => store.remove(o));
		}

		public override int size()
		{
			return store.Count;
		}

		public override bool contains(object o)
		{
			return store.find(o) != null;
		}

		public override bool add(object e)
		{
			if (store.find(e) != null)
				return false;
			store.put(e, null, out _);
			return true;
		}

		public override bool remove(object o)
		{
			return store.remove(o) != null;
		}

		public override void clear()
		{
			store.clear();
		}
	}

	public class LinkedHashSet : HashSet
	{
		public LinkedHashSet()
		{
		}

		public LinkedHashSet(Collection c) : base(c)
		{
		}
	}

	public class TreeSet : AbstractSet, SortedSet
	{
		private readonly Comparator cmp;
		private readonly SortedSet<object> tree;

		// Class initialisation hook IKVM calls from subclasses' static constructors.
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		public TreeSet() : this((Comparator)null)
		{
		}

		public TreeSet(Comparator comparator)
		{
			cmp = comparator;
			tree = new SortedSet<object>(new JavaComparer(comparator));
		}

		public TreeSet(Collection c) : this((Comparator)null)
		{
			addAll(c);
		}

		public override Iterator iterator()
		{
			object[] a = new object[tree.Count];
			tree.CopyTo(a);
			return new SnapshotIterator(a, o => tree.Remove(o));
		}

		public override int size()
		{
			return tree.Count;
		}

		public override bool contains(object o)
		{
			return tree.Contains(o);
		}

		public override bool add(object e)
		{
			if (e == null && cmp == null)
				throw new java.lang.NullPointerException();
			return tree.Add(e);
		}

		public override bool remove(object o)
		{
			return tree.Remove(o);
		}

		public override void clear()
		{
			tree.Clear();
		}

	}
}
