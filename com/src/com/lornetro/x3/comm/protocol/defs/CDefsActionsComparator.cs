/*
 * Orders the action table's map entries by their Integer key in ascending order;
 * CDefsActions.entrySet uses it to build its sorted TreeSet. A TreeSet treats a result of zero as
 * a duplicate, but Hashtable keys are unique, so no entries are lost.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using Debug = System.Diagnostics.Debug;

namespace com.lornetro.x3.comm.protocol.defs
{
	[Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefAction;>;>;")]
	[SourceFile("CDefsActions.java")]
	internal class CDefsActionsComparator : java.lang.Object, Comparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(216)]
		internal CDefsActionsComparator()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefAction;>;Ljava/util/Map$Entry<Ljava/lang/Integer;Lcom/lornetro/x3/comm/protocol/defs/CDefAction;>;)I")]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			66,
			109,
			141
		})]
		public virtual int compare(Map.Entry mapentry1, Map.Entry mapentry2)
		{
			// Both keys are cast to Integer and compared by value. Keys 3 and 7 give a negative
			// result, so the entry with key 3 comes first.
			Integer key1 = (Integer)mapentry1.getKey();
			Integer key2 = (Integer)mapentry2.getKey();
			return key1.compareTo(key2);
		}

		/// <summary>
		/// The untyped overload casts both arguments to Map.Entry and forwards them to the typed
		/// compare.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[LineNumberTable(216)]
		public virtual int compare(object obj1, object obj2)
		{
			return compare((Map.Entry)obj1, (Map.Entry)obj2);
		}

		/// <summary>
		/// Comparator equality falls back to java.lang.Object.equals, which is reference identity.
		/// </summary>
		bool Comparator.equals(object aObject) => java.lang.Object.instancehelper_equals(this, aObject);
	}
}
