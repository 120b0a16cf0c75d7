// Stand-in for java.util.Comparator of the Java class library, with the static helpers IKVM emits for
// its default methods (thenComparing, reversed, ...), both under their mangled names and in __DefaultMethods.
namespace java.util
{
	public interface Comparator
	{
		int compare(object o1, object o2);
		bool equals(object obj);

		// thenComparing(Comparator)
		public static Comparator __n992a14a2cb15bee3f22bad92(Comparator c, Comparator other) { return __DefaultMethods.thenComparing(c, other); }
		// thenComparing(Function, Comparator)
		public static Comparator __n992a14a2cb15bee3f22bad92(Comparator c, java.util.function.Function key, Comparator keyCmp) { return __DefaultMethods.thenComparing(c, key, keyCmp); }
		// thenComparing(Function)
		public static Comparator __n992a14a2cb15bee3f22bad92(Comparator c, java.util.function.Function key) { return __DefaultMethods.thenComparing(c, key); }
		// reversed()
		public static Comparator __n0fc25931f46fc65a052dbe47(Comparator c) { return __DefaultMethods.reversed(c); }
		// thenComparingInt(ToIntFunction)
		public static Comparator __nb04b953c84fde04b7646fdaf(Comparator c, java.util.function.ToIntFunction key) { return __DefaultMethods.thenComparingInt(c, key); }
		// thenComparingLong(ToLongFunction)
		public static Comparator __na9863834c1fecd6e3862a9ac(Comparator c, java.util.function.ToLongFunction key) { return __DefaultMethods.thenComparingLong(c, key); }
		// thenComparingDouble(ToDoubleFunction)
		public static Comparator __nf585929e0bbd59de4c59f838(Comparator c, java.util.function.ToDoubleFunction key) { return __DefaultMethods.thenComparingDouble(c, key); }

		public static class __DefaultMethods
		{
			public static Comparator thenComparing(Comparator c, Comparator other)
			{
				// Java's thenComparing rejects a null other at once with NullPointerException;
				// here a null other fails only later, when two elements compare equal under c.
				return new FuncComparator((a, b) => { int r = c.compare(a, b); return r != 0 ? r : other.compare(a, b); });
			}

			public static Comparator thenComparing(Comparator c, java.util.function.Function key, Comparator keyCmp)
			{
				return thenComparing(c, new FuncComparator((a, b) => keyCmp.compare(key.apply(a), key.apply(b))));
			}

			public static Comparator thenComparing(Comparator c, java.util.function.Function key)
			{
				return thenComparing(c, new FuncComparator((a, b) => CollectionHelper.compareNatural(key.apply(a), key.apply(b))));
			}

			public static Comparator reversed(Comparator c)
			{
				return new FuncComparator((a, b) => c.compare(b, a));
			}

			public static Comparator thenComparingInt(Comparator c, java.util.function.ToIntFunction key)
			{
				return thenComparing(c, new FuncComparator((a, b) => key.applyAsInt(a).CompareTo(key.applyAsInt(b))));
			}

			public static Comparator thenComparingLong(Comparator c, java.util.function.ToLongFunction key)
			{
				return thenComparing(c, new FuncComparator((a, b) => key.applyAsLong(a).CompareTo(key.applyAsLong(b))));
			}

			public static Comparator thenComparingDouble(Comparator c, java.util.function.ToDoubleFunction key)
			{
				// double.CompareTo puts NaN below every number and treats -0.0 as equal to 0.0,
				// whereas Java's Double.compare puts NaN above positive infinity and -0.0 below
				// 0.0.
				return thenComparing(c, new FuncComparator((a, b) => key.applyAsDouble(a).CompareTo(key.applyAsDouble(b))));
			}
		}
	}

	// A Comparator over a delegate, for the comparators the library builds itself.
	internal sealed class FuncComparator : java.lang.Object, Comparator
	{
		private readonly System.Func<object, object, int> f;

		internal FuncComparator(System.Func<object, object, int> f)
		{
			this.f = f;
		}

		public int compare(object o1, object o2)
		{
			return f(o1, o2);
		}
	}
}
