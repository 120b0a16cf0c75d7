/*
 * Wraps one file extension string so that sets and sorts treat extensions by their text. Equality,
 * hashing and ordering all compare that text. The constructor records whether the text itself
 * holds a dot, which CExtensions uses to note multi-part extensions.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.util;
using java.lang;
using com.lornetro.util;
using java.io;

namespace com.lornetro.util
{	
	[Implements(new System.String[]{"java.lang.Comparable"})]
	[Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/lornetro/util/CExtension;>;")]
	[SourceFile("CXFileFilterExtension.java")]
	internal class CExtension:java.lang.Object, java.lang.Comparable
	{
		// pMultiple is true when the extension contains at least one dot: "tar.gz" gives true,
		// "txt" gives false.
		private string pExt;
		private bool pMultiple;

		
		[LineNumberTable(30)]
		internal virtual System.String getExt()
		{
			return pExt;
		}
        
        // Orders by plain string comparison of the two texts; an instance with null text compares
        // as equal to anything.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 130, 105, 131 })]
        public virtual int compareTo(CExtension aExtension)
        {
            if (pExt == null)
            {
                return 0;
            }
            return java.lang.String.instancehelper_compareTo(pExt, aExtension.getExt());
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 137, 66, 105, 104, 119})]
		internal CExtension(System.String aExtension)
		{
			pExt = aExtension;
			pMultiple = CXStringUtils.countChar(pExt, '.') > 0;
		}
		
		
		[LineNumberTable(26)]
		internal virtual bool isMultiple()
		{
			return pMultiple;
		}
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(35)]
        public override int hashCode()
        {
            // The hash comes from the extension text, so equal entries share a hash.
            if (pExt == null)
            {
                return base.hashCode();
            }
            return java.lang.String.instancehelper_hashCode(pExt);
        }

        // Only another CExtension with the same non-null text is equal. An instance with null text
        // equals nothing, not even itself, and in that case hashCode falls back to the base
        // identity hash.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 98, 105, 159, 7 })]
        public override bool equals(object obj)
        {
            if (obj is CExtension)
            {
                if (pExt != null && java.lang.String.instancehelper_equals(pExt, ((CExtension)obj).getExt()))
                {
                    return true;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(66)]
        public override string toString()
        {
            return getExt();
        }

        // Untyped overload reached through Comparable and through IComparable.CompareTo below; the
        // cast throws when the argument is not a CExtension.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [LineNumberTable(16)]
        public virtual int compareTo(object obj)
        {
            return compareTo((com.lornetro.util.CExtension)obj);
        }

        int IComparable.CompareTo(object a)
        {
            return compareTo(a);
        }
    }
}
