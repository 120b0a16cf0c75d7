/*
 * Orders Map.Entry objects by their String key, where each key is an id and each value an
 * unmarshalling function definition. The untyped compare(object, object) casts both arguments and
 * forwards to the typed compare, which reads only the keys, so the values never affect the order.
 * The remaining members pass the Comparator default methods through to the library implementations
 * unchanged.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
	using IKVM.Attributes;
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Orders map entries by their String key in ascending order, for example id "ACKA" before "ACKB".
	/// </summary>
	[Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/util/Map$Entry<Ljava/lang/String;Lcom/lornetro/x3/comm/protocol/defs/CDefUnMarshFunc;>;>;"), SourceFile("CDefsUnMarshFuncs.java")]
	internal class CUnMarshFuncComparator : java.lang.Object, java.util.Comparator
	{
		/// <summary>
		/// Untyped entry point used by library sorting code. An argument that is not a Map.Entry
		/// makes the cast throw before any key is read.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			return this.compare((java.util.Map.Entry)obj1, (java.util.Map.Entry)obj2);
		}

		[MethodImpl(MethodImplOptions.NoInlining), Signature("(Ljava/util/Map$Entry<Ljava/lang/String;Lcom/lornetro/x3/comm/protocol/defs/CDefUnMarshFunc;>;Ljava/util/Map$Entry<Ljava/lang/String;Lcom/lornetro/x3/comm/protocol/defs/CDefUnMarshFunc;>;)I")]
		public virtual int compare(java.util.Map.Entry mapentry1, java.util.Map.Entry mapentry2)
		{
			// The entry values are never read, so two entries with the same id but different
			// definitions rank as equal.
			string key1 = (string)mapentry1.getKey();
			string key2 = (string)mapentry2.getKey();
			// Keys must be non-null Strings, otherwise the cast or compareTo throws. Two equal
			// ids compare as 0, so a TreeSet keeps only one of them.
			return java.lang.String.instancehelper_compareTo(key1, key2);
		}

		/// <summary>
		/// The comparator has no fields, so one instance can serve any number of sorts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CUnMarshFuncComparator()
		{
		}

		[HideFromJava]
		public virtual java.util.Comparator thenComparing(java.util.Comparator other)
		{
			// The returned comparator consults other only when two keys compare as 0, so other
			// decides the order of entries that share an id.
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
			// Gives descending id order, for example "ACKB" before "ACKA".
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
