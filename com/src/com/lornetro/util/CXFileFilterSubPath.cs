/*
 * Accepts or rejects files by whether the absolute path contains any substring from a set, and can
 * pass accepted files on to a chained sub filter. The include flag reverses the test. When
 * including, a path passes only if some substring occurs in it. When excluding, a path passes only
 * if none occur. A path that passes is then handed to the sub filter, if one is set, and that
 * filter's answer is final.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	[Implements(new string[] { "java.io.FileFilter" })]
	public partial class CXFileFilterSubPath : CXFileFilter, java.io.FileFilter
	{
		// Substrings to look for in absolute paths; as a set, it collapses duplicates, and its
		// order is not fixed.
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private java.util.HashSet pListSubPath;

		public CXFileFilterSubPath(string aListSubPath, java.io.FileFilter aSubFileFilter, bool aInclude)
			: base(aSubFileFilter, aInclude)
		{
			pListSubPath = new java.util.HashSet();
			// Fills the set from aListSubPath using the inherited SEPARATOR, so one string can
			// carry several substrings.
			CXListUtils.loadStrCollection(pListSubPath, aListSubPath, SEPARATOR);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string[] array = (string[])((java.util.AbstractCollection)pListSubPath).toArray((object[])new string[0]);
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append(java.lang.String.format("FilterSubPath(%s)=[%s]", new object[] { includer(), CStringFacilities.stringTableToString(array) }));
			if (hasSubFileFilter())
			{
				stringBuilder.append(";").append(getSubFileFilter());
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 130, 108 })]
		public CXFileFilterSubPath(string aListSubPath)
			: this(aListSubPath, (java.io.FileFilter)null, true)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 110, 104, 141, 105, 205,
			124, 104, 163, 108, 110
		})]
		public virtual bool accept(java.io.File pathname)
		{
			// Starts with the answer for a path that matches no substring: 0 (reject) when
			// including, 1 (accept) when excluding.
			int num = (include() ? 0 : 1);
			string absolutePath = pathname.getAbsolutePath();
			java.util.Iterator iterator = pListSubPath.iterator();
			while (iterator.hasNext())
			{
				string subPath = (string)iterator.next();
				// This is a plain text containment test, not a path-segment match, so ".svn"
				// matches "/w/.svn/x" and also "/w/a.svnx".
				if (java.lang.String.instancehelper_contains(absolutePath, java.lang.CharSequence.Cast(subPath)))
				{
					num = (include() ? 1 : 0);
					break;
				}
			}
			// The sub filter is consulted only when this filter accepts, so a path this filter
			// rejects never reaches it.
			if (num != 0 && hasSubFileFilter())
			{
				num = (getSubFileFilter().accept(pathname) ? 1 : 0);
			}
			return num != 0;
		}
	}
}
