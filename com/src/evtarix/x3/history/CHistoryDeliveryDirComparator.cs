/*
 * Orders files by their names without regard to case, comparing the lowercased names by character
 * code; the constructor flag is handed unchanged to the base comparator.
 */
using System;
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using com.lornetro.util;
using IKVM.Attributes;

namespace evtarix.x3.history
{
	[Signature("Lcom/lornetro/util/CXSortListFileAbstractComparator<Ljava/io/File;>;")]
	[SourceFile("CHistoryDelivries.java")]
	internal class CHistoryDeliveryDirComparator : CXSortListFileAbstractComparator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 105
		})]
		public CHistoryDeliveryDirComparator()
		{
		}

		public CHistoryDeliveryDirComparator(bool aSortAsc)
			: base(aSortAsc)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 109, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int compareFiles(File aFile1, File aFile2)
		{
			// For example, "B.xml" and "a.xml" become "b.xml" and "a.xml", so aFile1 sorts after
			// aFile2.
			string name1 = aFile1.getName().ToLower();
			string name2 = aFile2.getName().ToLower();
			// Zero is returned when the names differ only in case.
			return string.CompareOrdinal(name1, name2);
		}
	}
}
