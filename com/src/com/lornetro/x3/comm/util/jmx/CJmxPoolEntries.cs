/*
 * Holds no state; it has only a no-argument constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.util;
using ikvm.lang;
using java.lang;

namespace com.lornetro.x3.comm.util.jmx
{
	public class CJmxPoolEntries : java.lang.Object
	{
		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CJmxPoolEntries()
		{
		}
	}
}
