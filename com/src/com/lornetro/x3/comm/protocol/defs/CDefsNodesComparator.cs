/*
 * Orders hashtable entries by their Integer key in ascending order; CDefsNodes.entrySet uses it to
 * sort its TreeSet copy. The untyped compare casts both arguments to Map.Entry and forwards them
 * to the typed compare. The remaining methods pass on the Comparator defaults, with this
 * comparator as their base.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
	using IKVM.Attributes;
	using System;
	using System.Runtime.CompilerServices;

	[Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefNode;>;>;"), SourceFile("CDefsNodes.java")]
	internal class CDefsNodesComparator : java.lang.Object, java.util.Comparator
	{
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), LineNumberTable(222), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			// An argument that is not a Map.Entry fails this cast instead of being compared.
			return this.compare((java.util.Map.Entry)obj1, (java.util.Map.Entry)obj2);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefNode;>;Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefNode;>;)I"), LineNumberTable(new byte[]
		{
			159, 85, 130, 109, 141
		})]
		public virtual int compare(java.util.Map.Entry mapentry1, java.util.Map.Entry mapentry2)
		{
			// Keys are cast to Integer, so entries from a map with other key types fail here.
			java.lang.Integer key1 = (java.lang.Integer)mapentry1.getKey();
			java.lang.Integer key2 = (java.lang.Integer)mapentry2.getKey();
			// Integer.compareTo is negative when the first key is smaller. Entries with keys 57
			// and 20 compare as positive, so 20 sorts first. The result is zero only for equal
			// keys, and hashtable keys are unique, so a TreeSet built from one table drops no
			// entry.
			return key1.compareTo(key2);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(222)]
		internal CDefsNodesComparator()
		{
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparing(java.util.Comparator other)
		{
			return java.util.Comparator.__DefaultMethods.thenComparing(this, other);
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}

		[HideFromJava]
		public virtual java.util.Comparator reversed()
		{
			// Wraps this comparator so that entries come out in descending id order.
			return java.util.Comparator.__DefaultMethods.reversed(this);
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
		{
			return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
		{
			return java.util.Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
		{
			return java.util.Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
		{
			return java.util.Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
		{
			return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
		}
	}
}
