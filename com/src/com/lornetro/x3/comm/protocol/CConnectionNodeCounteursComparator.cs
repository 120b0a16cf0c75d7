/*
 * Orders map entries by their Integer keys, ascending; CConnectionNodeCounteurs.entrySet gives it
 * to a TreeSet to sort per-node counters by node id. The typed compare does the work, the object
 * overload casts and forwards to it, and the remaining members hand off to the Comparator default
 * implementations.
 */
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.function;

namespace com.lornetro.x3.comm.protocol
{
	[SourceFile("CConnectionNodeCounteurs.java")]
	internal class CConnectionNodeCounteursComparator : Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(312)]
		internal CConnectionNodeCounteursComparator()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 62, 66, 109, 141 })]
		public virtual int compare(Map.Entry mapentry1, Map.Entry mapentry2)
		{
			// Keys must be Integer, as the node table stores them; any other key type throws
			// ClassCastException here. Equal ids return 0, which a TreeSet treats as duplicates,
			// but table keys are unique so no entry is lost.
			Integer key1 = (Integer)mapentry1.getKey();
			Integer key2 = (Integer)mapentry2.getKey();
			return key1.compareTo(key2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[LineNumberTable(312)]
		public virtual int compare(object obj1, object obj2)
		{
			// Called by TreeSet with untyped arguments; a non-entry argument throws
			// ClassCastException.
			return this.compare((Map.Entry)obj1, (Map.Entry)obj2);
		}

		[HideFromJava]
		public virtual Comparator thenComparing(Comparator a)
		{
			return Comparator.__DefaultMethods.thenComparing(this, a);
		}

		[HideFromJava]
		public virtual Comparator reversed()
		{
			return Comparator.__DefaultMethods.reversed(this);
		}

		[HideFromJava]
		public virtual Comparator thenComparing(Function a, Comparator b)
		{
			return Comparator.__DefaultMethods.thenComparing(this, a, b);
		}

		[HideFromJava]
		public virtual Comparator thenComparing(Function a)
		{
			return Comparator.__DefaultMethods.thenComparing(this, a);
		}

		[HideFromJava]
		public virtual Comparator thenComparingInt(ToIntFunction a)
		{
			return Comparator.__DefaultMethods.thenComparingInt(this, a);
		}

		[HideFromJava]
		public virtual Comparator thenComparingLong(ToLongFunction a)
		{
			return Comparator.__DefaultMethods.thenComparingLong(this, a);
		}

		[HideFromJava]
		public virtual Comparator thenComparingDouble(ToDoubleFunction a)
		{
			return Comparator.__DefaultMethods.thenComparingDouble(this, a);
		}

		[HideFromJava]
		bool Comparator.equals(object aObject)
		{
			// Uses Object equality, so a comparator equals only itself.
			return Object.instancehelper_equals(this, aObject);
		}
	}
}
