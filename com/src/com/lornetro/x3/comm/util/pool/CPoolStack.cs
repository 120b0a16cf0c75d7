/*
 * Keeps a stack of reusable pool elements under a parent pool object, handing them out with
 * getElem and taking them back with push. getElem pops an idle element when there is one;
 * otherwise it asks the subclass to build a fresh one through newActionElem. It also counts how
 * often a pop leaves the stack empty, so callers can see how often the pool runs dry. push and
 * getElem lock on the stack object itself. After dispose there is no stack, so none of the stack
 * methods may be called.
 */
namespace com.lornetro.x3.comm.util.pool
{
	public abstract class CPoolStack : __WorkaroundBaseClass__.com.lornetro.x3.comm.util.pool.CPoolStack
	{
		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Stack<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolObjectBase;>;")]
		private global::java.util.Stack pStack;

		/// <summary>
		/// Counter behind getNexElemIdx; it starts at 0 and neither push nor getElem changes it.
		/// </summary>
		private int pNbElem;

		/// <summary>
		/// Number of getElem calls whose pop emptied the stack; getNbEmptyWhenPop reads it and
		/// razNbEmptyWhenPop sets it back to 0.
		/// </summary>
		private int pNbEmptyWhenPop;

		static CPoolStack()
		{
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase.dg();
		}

		/// <summary>
		/// Builds the element getElem returns when the stack is empty; it runs while the stack lock
		/// is held, and a CCommException it throws passes straight out of getElem.
		/// </summary>
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		protected internal abstract global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase newActionElem();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		protected internal static void pf()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 127, 162, 110, 110, 112 })]
		public virtual void push(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase aPoolElem)
		{
			global::java.util.Stack stackLock;
			global::System.Threading.Monitor.Enter(stackLock = pStack);
			try
			{
				// The element is not checked, so a pushed element is the next one getElem returns
				// (last in, first out).
				pStack.push(aPoolElem);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(stackLock);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 123, 130, 110, 111, 114, 110, 137, 136, 112 })]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase getElem()
		{
			global::java.util.Stack stackLock;
			// Taking the lock before the size test keeps the test and the pop together, so another
			// thread's getElem can't empty the stack in between.
			global::System.Threading.Monitor.Enter(stackLock = pStack);
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase elem;
			try
			{
				if (((global::java.util.Vector)pStack).size() > 0)
				{
					elem = (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase)(object)pStack.pop();
					// Example: with one idle element, the pop leaves size 0 and the counter goes
					// from 0 to 1; the next getElem finds the stack empty and builds a new element
					// without counting again.
					if (((global::java.util.Vector)pStack).size() == 0)
					{
						addOneEmptyWhenPop();
					}
				}
				else
				{
					// A newly built element is not put on the stack here; it joins the pool only
					// when a caller pushes it back.
					elem = newActionElem();
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(stackLock);
			}
			return elem;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 119, 130, 111 })]
		private void addOneEmptyWhenPop()
		{
			pNbEmptyWhenPop++;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 136, 66, 234, 57, 136, 136, 200, 104, 140 })]
		public CPoolStack(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase aFather, global::com.lornetro.tracecli.ITracer aTracer)
			: base(aFather)
		{
			pStack = null;
			pNbElem = 0;
			pNbEmptyWhenPop = 0;
			// pTracer is inherited from the base class; only this constructor sets it, the
			// single-argument one leaves it as the base class left it.
			pTracer = aTracer;
			pStack = new global::java.util.Stack();
			global::System.GC.KeepAlive(this);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(31)]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase getPool()
		{
			// Returns the parent object passed to the constructor, cast to the pool element type.
			return (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase)(object)this.getFather();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 134, 162, 234, 46, 136, 136, 232, 79, 140 })]
		public CPoolStack(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase aFather)
			: base(aFather)
		{
			pStack = null;
			pNbElem = 0;
			pNbEmptyWhenPop = 0;
			pStack = new global::java.util.Stack();
			global::System.GC.KeepAlive(this);
		}

		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Stack<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolObjectBase;>;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(41)]
		protected internal virtual global::java.util.Stack getStack()
		{
			// Gives out the live stack, not a copy, so changes made through it affect push and
			// getElem directly.
			return pStack;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(52)]
		public virtual int getNbEmptyWhenPop()
		{
			return pNbEmptyWhenPop;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 128, 162, 104 })]
		protected internal virtual void razNbEmptyWhenPop()
		{
			// Only this counter is reset; the stack contents and pNbElem stay as they are.
			pNbEmptyWhenPop = 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(69)]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase pop()
		{
			// Unlike getElem, this takes no lock, builds nothing and counts nothing; on an empty
			// stack java.util.Stack.pop throws EmptyStackException.
			return (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase)(object)pStack.pop();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 117, 130, 104, 111 })]
		protected internal virtual int getNexElemIdx()
		{
			// Returns the value before the increment, so successive calls give 0, 1, 2 and so on.
			int idx = pNbElem;
			pNbElem++;
			return idx;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 114, 66, 108, 136 })]
		protected internal override void dispose()
		{
			((global::java.util.Vector)pStack).clear();
			// After this, push, getElem, pop and getStack have no stack to work on.
			pStack = null;
		}
	}
}
