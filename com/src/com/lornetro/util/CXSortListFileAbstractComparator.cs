/*
 * Base for comparators over java.io.File elements, usable wherever a CXAbstractListComparator is
 * taken, such as by CXSortList. compareObjects casts both arguments to File and defers to the
 * subclass's compareFiles. Equality is judged separately, by path string.
 */
using System;

namespace com.lornetro.util
{
	[global::IKVM.Attributes.Signature("<E:Ljava/lang/Object;>Lcom/lornetro/util/CXAbstractListComparator<TE;>;")]
	public abstract class CXSortListFileAbstractComparator : global::com.lornetro.util.CXAbstractListComparator
	{
		/// <summary>
		/// Subclasses define the file ordering here, returning negative, zero or positive.
		/// </summary>
		protected internal abstract int compareFiles(global::java.io.File f1, global::java.io.File f2);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 66, 105 })]
		public CXSortListFileAbstractComparator()
		{
		}

		public CXSortListFileAbstractComparator(bool aSortAsc)
			: base(aSortAsc)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(45)]
		protected internal override int compareObjects(object a, object b)
		{
			// A non-File argument fails these casts instead of being compared.
			global::java.io.File f = (global::java.io.File)a;
			global::java.io.File f2 = (global::java.io.File)b;
			return compareFiles(f, f2);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 162, 109, 109 })]
		protected internal override bool equalsObjects(object a, object b)
		{
			// An exact, case-sensitive comparison of getPath strings, so "a/../b" and "b" count as
			// different even if they name the same file.
			return global::java.lang.String.instancehelper_equals(((global::java.io.File)a).getPath(), ((global::java.io.File)b).getPath());
		}
	}
}
