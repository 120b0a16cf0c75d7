/*
 * Declares an empty helper class with only a public no-argument constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	public class CNumericsFacilities : java.lang.Object
	{
		[LineNumberTable(7)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CNumericsFacilities()
		{
		}
	}
}
