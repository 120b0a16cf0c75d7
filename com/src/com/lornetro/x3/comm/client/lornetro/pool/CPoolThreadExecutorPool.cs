/*
 * Pools CPoolThreadExecutor objects through a CPoolThreadExecutorStack, which creates executors
 * when needed. getThreadExecutor hands out the next element of that stack.
 */
using System;

using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
	public class CPoolThreadExecutorPool : com.lornetro.x3.comm.util.pool.CPoolCore
	{
		[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
		
		private int pNbPop;

		[LineNumberTable(32)]
		[com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[] { (byte)64, "Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;" })]
		public virtual int getNbPop()
		{
			return pNbPop;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 234, 69, 232, 60, 109
		})]
		public CPoolThreadExecutorPool(CPoolObjectBase aFather, com.lornetro.tracecli.ITracer aTracer) : base(aFather)
		{
			this.pNbPop = 0;
			// The stack is installed here, so every element it creates belongs to this pool.
			setPoolStack(new CPoolThreadExecutorStack(this));
			GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 66, 109, 105, 136
		})]
		[ThrowsAttribute(typeof(com.lornetro.x3.comm.util.CCommException))]
		public virtual CPoolThreadExecutor getThreadExecutor()
		{
			CPoolObjectBase cpoolObjectBase = getStack().getElem();
			// A null element or one of another type fails the type test and raises a
			// CCommException with code -1.
			if (cpoolObjectBase is CPoolThreadExecutor)
			{
				return (CPoolThreadExecutor)cpoolObjectBase;
			}
			throw new com.lornetro.x3.comm.util.CCommException(-1, "No thread in the pool");
		}
	}
}
