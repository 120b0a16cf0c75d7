/*
 * Keeps File items in a CXSortList and makes a path comparer the default by overriding both
 * virtual getDefaultComparator hooks, which the base constructors call. Each sortBy method hands a
 * new comparer to sort, and sort rebuilds the TreeSet from the list. Iteration follows that set,
 * while the list underneath keeps insertion order. All constructors only forward to the base, so a
 * null collection throws there.
 */
using System;

namespace com.lornetro.util
{
	/// <summary>
	/// Sorted list of files; the default order is by path through the path comparer.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Lcom/lornetro/util/CXSortList<Ljava/io/File;>;")]
	public class CXSortListFiles : global::com.lornetro.util.CXSortList
	{
		/// <summary>
		/// Serialization version tag for this list type.
		/// </summary>
		private const long serialVersionUID = 3978703982749364787L;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void jm()
		{
		}

		/// <summary>
		/// The base constructor calls the overridden getDefaultComparator, so this list starts
		/// sorted by path.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 105 })]
		public CXSortListFiles()
		{
		}

		/// <summary>
		/// Sorted by path, ascending or descending.
		/// </summary>
		public CXSortListFiles(bool aSortAsc)
			: base(aSortAsc)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 130, 110 })]
		public virtual void sortByDateAsc()
		{
			// Each sortBy method rebuilds the set with a new comparer; files equal under it show
			// only once in iteration.
			sort(new global::com.lornetro.util.CAdminFileDateComparator());
		}

		/// <summary>
		/// The parameter type admits only comparers built on the file base, whose compareObjects
		/// casts both items to File.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/util/CXSortListFileAbstractComparator<Ljava/io/File;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 98, 106 })]
		public CXSortListFiles(global::com.lornetro.util.CXSortListFileAbstractComparator aComp)
			: base(aComp)
		{
		}

		/// <summary>
		/// Uses the path comparer from getDefaultComparator. Each file goes through add, so a file
		/// equal to one already held is dropped from both the set and the list.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<Ljava/io/File;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 106 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortListFiles(global::java.util.Collection c)
			: base(c)
		{
		}

		/// <summary>
		/// Same as the collection form, but aComp replaces the path comparer. A null aComp makes a
		/// TreeSet with natural ordering, which for File compares path names.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<Ljava/io/File;>;Lcom/lornetro/util/CXSortListFileAbstractComparator<Ljava/io/File;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 66, 107 })]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public CXSortListFiles(global::java.util.Collection c, global::com.lornetro.util.CXSortListFileAbstractComparator aComp)
			: base(c, aComp)
		{
		}

		/// <summary>
		/// This runs from the base constructor before any constructor body of this class, so it
		/// must not rely on instance state; this class has none.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Lcom/lornetro/util/CXAbstractListComparator<Ljava/io/File;>;")]
		[global::IKVM.Attributes.LineNumberTable(64)]
		protected internal override global::com.lornetro.util.CXAbstractListComparator getDefaultComparator()
		{
			// Called by base constructors that take no comparer, including the collection one.
			return new global::com.lornetro.util.CAdminFilePathComparator();
		}

		/// <summary>
		/// Reached only through the bool constructor, which passes its flag down to here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Z)Lcom/lornetro/util/CXAbstractListComparator<Ljava/io/File;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 129, 67 })]
		protected internal override global::com.lornetro.util.CXAbstractListComparator getDefaultComparator(bool aSortAsc)
		{
			// aSortAsc is passed straight to the path comparer to choose its direction.
			return new global::com.lornetro.util.CAdminFilePathComparator(aSortAsc);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 130, 111 })]
		public virtual void sortByDateDesc()
		{
			// Passing false selects the descending form of the same comparer.
			sort(new global::com.lornetro.util.CAdminFileDateComparator(false));
		}

		/// <summary>
		/// Gives the same order as the no-argument default, but still builds a new comparer and a
		/// new set.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 130, 110 })]
		public virtual void sortByPathAsc()
		{
			// A non-null comparer makes setComparator rebuild every time, so each call refills the
			// set from all n list items.
			sort(new global::com.lornetro.util.CAdminFilePathComparator());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 116, 130, 111 })]
		public virtual void sortByPathDesc()
		{
			sort(new global::com.lornetro.util.CAdminFilePathComparator(false));
		}

		/// <summary>
		/// Only the set is rebuilt here. Indexed access and size come from the inherited list, so
		/// they still cover every added file in insertion order.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 130, 110 })]
		public virtual void sortBySizeAsc()
		{
			sort(new global::com.lornetro.util.CAdminFileSizeComparator());
		}

		/// <summary>
		/// Passing false asks the size comparer for its descending form, as the date and path
		/// variants do.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 130, 111 })]
		public virtual void sortBySizeDesc()
		{
			sort(new global::com.lornetro.util.CAdminFileSizeComparator(false));
		}

		[global::IKVM.Attributes.HideFromJava]
		static CXSortListFiles()
		{
			// Runs the base class's static hook before this class is used.
			global::com.lornetro.util.CXSortList.jl();
		}

		/// <summary>
		/// Forwards deserialization to the base; this class adds no state to restore.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected CXSortListFiles(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
