/*
 * Gives identifiable definitions a natural order by comparing the string ids from getDefId
 * lexicographically. The typed compareTo does the comparison. The object overload and the explicit
 * IComparable and IXIdentifiable implementations forward to it, so instances sort the same way
 * through the Java and .NET comparison interfaces.
 */
using IKVM.Attributes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol.defs
{
    [Signature("Ljava/lang/Object;Lcom/lornetro/util/IXIdentifiable<Ljava/lang/String;>;")]
	[Implements(new string[] { "com.lornetro.util.IXIdentifiable" })]
	public abstract class CDefStringId : java.lang.Object, com.lornetro.util.IXIdentifiable, java.lang.Comparable
	{
		public abstract string getDefId();
		
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 66, 136
		})]
		public virtual int compareTo(com.lornetro.util.IXIdentifiable aDefObject)
		{
            // The cast throws when the other object is not a CDefStringId, so other IXIdentifiable
            // types cannot be compared with this one.
            com.lornetro.x3.comm.protocol.defs.CDefStringId cDefStringId = (com.lornetro.x3.comm.protocol.defs.CDefStringId)aDefObject;
			return java.lang.String.instancehelper_compareTo(getDefId(), cDefStringId.getDefId());
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(10)]
		public CDefStringId()
		: base()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(10)]
		public virtual int compareTo(object obj)
		{
			// The cast to IXIdentifiable throws for any other argument type before the comparison
			// starts.
			return compareTo((com.lornetro.util.IXIdentifiable)obj);
		}

        IComparable com.lornetro.util.IXIdentifiable.getDefId()
        {
            // Returns the string id typed as IComparable, which string already implements.
            return getDefId();
        }
		
        [LineNumberTable(10)]
        int IComparable.CompareTo(object a0)
        {
            return compareTo(a0);
        }
	}
}
