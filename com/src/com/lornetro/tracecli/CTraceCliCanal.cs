/*
 * Kept as an obsolete alias of CTraceCliChanel: both constructors forward their arguments
 * unchanged, and the short form fills in viewer "VIEW" and buffer size 0.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.tracecli
{
	[Obsolete]
	public class CTraceCliCanal : CTraceCliChanel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public CTraceCliCanal(CTraceCli aTraceCli, string aCanalName, int aLevel, string aViewer, int aBufferSize) : base(aTraceCli, aCanalName, aLevel, aViewer, aBufferSize)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public CTraceCliCanal(CTraceCli aTraceCli, string aCanalName, int aLevel) : this(aTraceCli, aCanalName, aLevel, "VIEW", 0)
		{
		}
	}
}
