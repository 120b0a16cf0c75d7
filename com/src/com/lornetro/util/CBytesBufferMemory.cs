/*
 * Holds the byte sequence in memory by passing its operations to a CBlocBufferList built from the
 * tracer, the requested size and the default block size. Adding, deleting, reading, allocating,
 * measuring and the UTF-8 check are all answered by that list. This type adds tracing around adds
 * and deletes and describes the list's block count and default block size. close has nothing to
 * release.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.lang;


namespace com.lornetro.util
{
	[Implements(new string[]{"com.lornetro.util.IBytesBuffer"})]
	public class CBytesBufferMemory : CBytesBuffer, IBytesBuffer, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 42, 98, 106, 111})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CBytesBufferMemory(com.lornetro.tracecli.ITracer aTracer, long aBufferSize, int aDefaultBlocSize)
			: base(aTracer)
		{
			pBufferList = new CBlocBufferList(aTracer, aBufferSize, aDefaultBlocSize);
		}

		[LineNumberTable(492)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long getLength()
		{
			return pBufferList.getLength();
		}

		[LineNumberTable(new byte[]{159, 40, 162, 100, 106, 144})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long addBytes(byte[] aBuffer, int aOffset, int aLen)
		{
			// A null aBuffer is ignored without tracing, and the call still returns the current
			// length. The return value is the total length, not aLen.
			if (aBuffer != null)
			{
				traceAddBytes(aBuffer, aOffset, aLen);
				pBufferList.addBytes(aBuffer, aOffset, aLen);
			}
			return getLength();
		}

		[LineNumberTable(new byte[]{159, 37, 162, 105, 151, 119})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// Describes the list's block count under NbBloc and its default block size under
			// defBlocSize, after the base class description.
			CStringFacilities.addInStringDescr(aSB, LABEL_NBBLOCS, pBufferList.size());
			CStringFacilities.addInStringDescr(aSB, LABEL_DEFBLOCSIZE, pBufferList.getDefaultBlocSize());
			return aSB;
		}

		[LineNumberTable(new byte[]{159, 34, 162, 105, 120, 120})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr(LABEL_NBBLOCS, pBufferList.size());
			aTB.appendDescr(LABEL_DEFBLOCSIZE, pBufferList.getDefaultBlocSize());
			return aTB;
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 31, 130, 111})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void allocate(long aBufferSize)
		{
			// Forwarded to the list, which decides what to reserve or check.
			pBufferList.allocate(aBufferSize);
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(455)]
		public override void close()
		{
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 27, 162, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long delete()
		{
			traceDelete();
			// The result is whatever the list's delete returns.
			return pBufferList.delete();
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 24, 98, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long delete(long aOffset, long aLen)
		{
			traceDelete(aOffset, aLen);
			// Range checks on aOffset and aLen are left to the list.
			return pBufferList.delete(aOffset, aLen);
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(483)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] getBytes()
		{
			return pBufferList.getBytes();
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(502)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long insertBytes(long aPos, byte[] aBuffer, int aOffset, int aSize)
		{
			return getLength();
		}

		[LineNumberTable(510)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isUTF8()
		{
			// Answered by the list from the bytes it holds.
			return pBufferList.isUTF8();
		}

		private const string LABEL_NBBLOCS = "NbBloc";

		private const string LABEL_DEFBLOCSIZE = "defBlocSize";

		// Created once in the constructor and never replaced.
		private CBlocBufferList pBufferList;
	}
}
