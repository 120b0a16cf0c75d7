/*
 * Hashtable whose entrySet returns a sorted copy of its entries, ordered by
 * CGenericMapEntryComparator. Iterating the entries therefore follows the comparator's order
 * rather than hash order.
 */
using ikvm.lang;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.lang;
using java.util;
using IKVM.Runtime;

namespace com.lornetro.util
{
    [Serializable, Signature("<KEY:Ljava/lang/Object;VALUE:Ljava/lang/Object;>Ljava/util/Hashtable<TKEY;TVALUE;>;")]
    public class CSortedHashtable : Hashtable
    {
        private const long serialVersionUID = 3618419306766021170L;
        [LineNumberTable(new byte[]
        {
            159, 137, 162, 105
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public CSortedHashtable()
        {
        }
        /// <summary>
        /// Builds a new TreeSet on every call, so each call sorts all the entries. Removing from
        /// the returned set leaves the table unchanged. If the comparator ranks two entries equal,
        /// the set keeps only one of them.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 135, 162, 113, 
            110
        }), MethodImpl(MethodImplOptions.NoInlining), Signature("()Ljava/util/Set<Ljava/util/Map$Entry<TKEY;TVALUE;>;>;")]
        public override Set entrySet()
        {
            TreeSet.__n3f1040d18b54b1c2cd1e4b5e();
            var sortedSet = new TreeSet(new CGenericMapEntryComparator());
            sortedSet.addAll(base.entrySet());
            return sortedSet;
        }
        [HideFromJava]
        protected CSortedHashtable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
