/*
 * Pool object that holds one CPoolStack, which is set through setPoolStack and read back through
 * getStack. Both constructors leave the stack null and set pTracer to the shared null tracer from
 * CTracerNull. dispose does nothing here.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.util;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.client.lornetro.pool;
using ikvm.lang;

namespace com.lornetro.x3.comm.util.pool
{
	public class CPoolCore : CPoolObjectBase
	{
		/// <summary>
		/// Passes aTracer to the base with two nulls. pTracer in this class is still set to the
		/// null tracer.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 138, 130, 236,
			57, 136, 236, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CPoolCore(ITracer aTracer) : base(aTracer, null, null)
		{
			this.pElemStack = null;
			this.pTracer = CTracerNull.getInstance();
			GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 234,
			50, 136, 236, 77
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolCore(CPoolObjectBase aFather) : base(aFather)
		{
			this.pElemStack = null;
			this.pTracer = CTracerNull.getInstance();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns null until setPoolStack has been called.
		/// </summary>
		[LineNumberTable(41)]
		protected internal virtual CPoolStack getStack()
		{
			return this.pElemStack;
		}

		/// <summary>
		/// Deliberately empty, so disposing a CPoolCore releases nothing held here.
		/// </summary>
		[LineNumberTable(48)]
		protected internal override void dispose()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 135, 99, 104
		})]
		public virtual void setPoolStack(CPoolStack aStack)
		{
			this.pElemStack = aStack;
		}

		private CPoolStack pElemStack;

		protected internal ITracer pTracer;
	}
}
