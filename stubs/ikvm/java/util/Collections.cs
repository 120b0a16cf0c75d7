// Stand-in for java.util.Collections and java.util.Arrays of the Java class library (stable sorts,
// array copies and list views), over System.Linq / System.Array.
using System.Linq;

namespace java.util
{
	public class Collections : java.lang.Object
	{
		public static void sort(List list)
		{
			sort(list, null);
		}

		public static void sort(List list, Comparator c)
		{
			list.sort(c);
		}

		public static ArrayList list(Enumeration e)
		{
			ArrayList l = new ArrayList();
			while (e.hasMoreElements())
				l.add(e.nextElement());
			return l;
		}

		public static Enumeration enumeration(Collection c)
		{
			return new SnapshotIterator(c.toArray(), null);
		}

		public static List unmodifiableList(List list)
		{
			return new UnmodifiableList(list);
		}

		// Read-only view of a list: reads go to the list, writes throw UnsupportedOperationException.
		private sealed class UnmodifiableList : AbstractList, RandomAccess
		{
			private readonly List list;

			internal UnmodifiableList(List list)
			{
				this.list = list;
			}

			public override object get(int index)
			{
				return list.get(index);
			}

			public override int size()
			{
				return list.size();
			}

			public override bool remove(object o)
			{
				throw new java.lang.UnsupportedOperationException();
			}

			public override void clear()
			{
				throw new java.lang.UnsupportedOperationException();
			}

			public override bool equals(object o)
			{
				return ReferenceEquals(o, this) || list.equals(o);
			}

			public override int hashCode()
			{
				return list.hashCode();
			}
		}
	}

	public class Arrays : java.lang.Object
	{
		public static void sort(object[] a)
		{
			sort(a, null);
		}

		// Stable, as Java's object sort is: OrderBy keeps equal elements in their order.
		public static void sort(object[] a, Comparator c)
		{
			object[] sorted = a.OrderBy(o => o, new JavaComparer(c)).ToArray();
			System.Array.Copy(sorted, a, a.Length);
		}

		public static object[] copyOf(object[] original, int newLength)
		{
			object[] copy = (object[])System.Array.CreateInstance(original.GetType().GetElementType(), newLength);
			System.Array.Copy(original, copy, System.Math.Min(original.Length, newLength));
			return copy;
		}
	}
}
