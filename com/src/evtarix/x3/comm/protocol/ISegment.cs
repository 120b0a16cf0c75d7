/*
 * Declares an empty class with only a no-argument constructor and no state or behaviour of its
 * own.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using CharSequence = java.lang.CharSequence;
using IKVM.Attributes;
using IKVM.Runtime;
using Object = java.lang.Object;

namespace evtarix.x3.comm.protocol{
	
	public class ISegment:Object{
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISegment(){
		}
	}
}
