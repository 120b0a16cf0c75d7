/*
 * Stack that builds a new CPoolThreadExecutor whenever the pool needs another element, numbering
 * it with the next element index.
 */
using System;

using IKVM.Attributes;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolThreadExecutorStack : com.lornetro.x3.comm.util.pool.CPoolStack
	{
		[LineNumberTable(new byte[]
		{
			159, 140, 130, 104
		})]
		public CPoolThreadExecutorStack(CPoolObjectBase aFather) : base(aFather)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 162, 136, 217, 103
		})]
		[ThrowsAttribute(typeof(com.lornetro.x3.comm.util.CCommException))]
		protected internal override CPoolObjectBase newActionElem()
		{
			int nexElemIdx = getNexElemIdx();
			// Passing this stack to the executor ties the new executor to the stack that created
			// it.
			CPoolThreadExecutor executor = new CPoolThreadExecutor(getPool(), nexElemIdx, this);
			razNbEmptyWhenPop();
			return executor;
		}
	}
}
