/*
 * Holds one element of a call parameter: a CStructResu and a flag that says whether the element
 * counts as changed. The two-argument constructor wraps a received value as unmodified. The
 * tracer-only constructor creates a RESU_NULL placeholder that is already marked modified.
 * setValue builds a new CStructResu from the given object and swaps it in through modifyResu,
 * which also sets the flag.
 */
using IKVM.Attributes;
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.server.lornetro
{
	[SourceFile("CAckCallParameterValues.java")]
	internal class CAckCallParameterValue : java.lang.Object
	{
		private bool pModified;

		private com.lornetro.x3.comm.protocol.CStructResu pStructResu;

		private com.lornetro.tracecli.ITracer pTracer;

		[LineNumberTable(new byte[] { 159, 133, 130, 233, 45, 232, 84, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CAckCallParameterValue(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.protocol.CStructResu aStructResu)
		{
			pModified = false;
			pTracer = aTracer;
			pStructResu = aStructResu;
		}

		[LineNumberTable(new byte[] { 159, 126, 66, 104, 104 })]
		internal virtual void modifyResu(com.lornetro.x3.comm.protocol.CStructResu aStructResu)
		{
			pStructResu = aStructResu;
			pModified = true;
		}

		[LineNumberTable(new byte[] { 159, 135, 130, 111, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CAckCallParameterValue(com.lornetro.tracecli.ITracer aTracer) : this(aTracer, com.lornetro.x3.comm.protocol.CStructResu.RESU_NULL)
		{
			// Placeholders count as changes, so padded entries are also reported by
			// addModifiedParamsInTbl.
			pModified = true;
		}

		[LineNumberTable(48)]
		internal virtual com.lornetro.x3.comm.protocol.CStructResu getResu()
		{
			return pStructResu;
		}

		[LineNumberTable(56)]
		internal virtual bool isModified()
		{
			return pModified;
		}

		[LineNumberTable(new byte[] { 159, 124, 98, 122 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setValue(object aValue)
		{
			modifyResu(new com.lornetro.x3.comm.protocol.CStructResu(pTracer, aValue));
		}
	}
}
