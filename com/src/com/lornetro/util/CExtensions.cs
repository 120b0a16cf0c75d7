/*
 * Holds a set of extensions parsed from one delimited string and tests file names against them.
 * The constructor loads the set only when both the extension list and the separator are non-null.
 * load splits the string with StringTokenizer, wraps each token in a CExtension, and sets a flag
 * once any token contains a dot. Duplicate tokens collapse because CExtension compares by text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using java.util;
using java.lang;
using com.lornetro.util;
using java.io;

namespace com.lornetro.util
{
	[SourceFile("CXFileFilterExtension.java")]
	[Signature("Ljava/util/HashSet<Lcom/lornetro/util/CExtension;>;")]
	[Serializable]
	internal class CExtensions:java.util.HashSet
	{
		/// <summary>
		/// Once load sets this to true it stays true, because later tokens are tested only while it
		/// is false.
		/// </summary>
		private bool pHasMultiple;
		
		private const long serialVersionUID = 3085394256462223179L;

        [LineNumberTable(new byte[]{159, 118, 66, 137, 105, 109, 105, 105, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void  load(System.String aExtensions, System.String aSep)
		{
			// Every character of aSep acts as a delimiter and empty tokens are skipped, so
			// "txt;;pdf" with ";" yields "txt" and "pdf".
			java.util.StringTokenizer tkn = new java.util.StringTokenizer(aExtensions, aSep);
			
            while (true)
			{
				if (!tkn.hasMoreTokens())
				{
					break;
				}
				CExtension ext = new CExtension(tkn.nextToken());
				add(ext);
				if (!pHasMultiple)
				{
					pHasMultiple = ext.isMultiple();
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 121, 130, 233, 56, 232, 73, 103, 107})]
		internal CExtensions(System.String aExtensions, System.String aSep)
		{
            pHasMultiple = false;			
			if (aExtensions != null && aSep != null)
			{
				load(aExtensions, aSep);
			}
		}
		
		[LineNumberTable(107)]
		internal virtual bool hasMultipleExtension()
		{
			return pHasMultiple;
		}
		
		/// <summary>
		/// Exact, case-sensitive text comparison against every entry; null or empty input gives
		/// false without scanning.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 114, 130, 108, 99, 104, 105, 121, 131})]
		internal virtual bool contains(System.String aExt)
		{
			if (aExt == null || java.lang.String.instancehelper_length(aExt) == 0)
			{
				return false;
			}
			java.util.Iterator it = iterator();
            while (it.hasNext())
			{
				if (java.lang.String.instancehelper_equals(aExt, ((CExtension) it.next()).getExt()))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Requires a name of at least two characters that contains a dot (char code 46). It then
		/// tests whether the name ends with any extension text, so "notes.txt" matches "txt" and
		/// "a.tar.gz" matches "tar.gz".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 111, 98, 120, 99, 104, 105, 121, 131})]
		internal virtual bool match(System.String aFilename)
		{
			if (aFilename == null || java.lang.String.instancehelper_length(aFilename) < 2 || java.lang.String.instancehelper_indexOf(aFilename, 46) == - 1)
			{
				return false;
			}
			java.util.Iterator it = iterator();
            while (it.hasNext())
			{
				if (java.lang.String.instancehelper_endsWith(aFilename, ((CExtension) it.next()).getExt()))
				{
					return true;
				}
			}
			return false;
		}

		[HideFromJava]
		protected CExtensions(System.Runtime.Serialization.SerializationInfo a, StreamingContext b):base(a, b)
		{
		}
	}
}
