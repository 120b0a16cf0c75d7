/*
 * Narrows the sub-path filter to the single substring ".svn". Constructed with aInclude false, it
 * rejects every path containing ".svn" and passes the rest to the sub filter. Its text form shows
 * the include mode and the sub filter but not the substring.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	[Implements(new string[] { "java.io.FileFilter" })]
	public class CXFileFilterSvn : CXFileFilterSubPath, java.io.FileFilter
	{
		private const string SVN_DIR_NAME = ".svn";

		public CXFileFilterSvn(java.io.FileFilter aSubFileFilter, bool aInclude)
			: base(SVN_DIR_NAME, aSubFileFilter, aInclude)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append(java.lang.String.format("CXFileFilterSvn(%s)", new object[] { includer() }));
			if (hasSubFileFilter())
			{
				stringBuilder.append(";").append(getSubFileFilter());
			}
			return stringBuilder.toString();
		}
	}
}
