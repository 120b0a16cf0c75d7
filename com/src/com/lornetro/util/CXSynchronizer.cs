/*
 * Walks two ascending sequences in step, like a merge, and reports each element as present only in
 * the first list, only in the second, or in both. It reports through three virtual hooks that
 * subclasses override; the base hooks only trace. exec resets iterators and flags with
 * initStartSync. Each pass then advances the side or sides the flags select, compares the current
 * items, calls at most one hook, and recomputes the flags in calculateListConfiguration, until
 * both iterators are exhausted. The lists must be set before exec runs, and their iterators must
 * yield items in ascending compareTo order for the matching to hold.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.tracecli;
using java.util;
namespace com.lornetro.util
{
	[Signature("<E::Ljava/lang/Comparable<TE;>;>Ljava/lang/Object;")]
	public abstract class CXSynchronizer : java.lang.Object
	{
		/// <summary>
		/// Leaves both lists null and uses the null tracer, so initSortedLists must be called
		/// before exec, because initStartSync calls iterator() on each list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CXSynchronizer() : this(CTracerNull.getInstance(), null, null)
		{
		}

		[Signature("(Lcom/lornetro/util/CXSortList<TE;>;Lcom/lornetro/util/CXSortList<TE;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXSynchronizer(CXSortList aListA, CXSortList aListB) : this(CTracerNull.getInstance(), aListA, aListB)
		{
		}

		[Signature("(Lcom/lornetro/tracecli/ITracer;Lcom/lornetro/util/CXSortList<TE;>;Lcom/lornetro/util/CXSortList<TE;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXSynchronizer(ITracer aTracer, CXSortList aListA, CXSortList aListB)
		{
			this.pTracer = aTracer;
			this.initSortedLists(aListA, aListB);
		}

		[Signature("(Lcom/lornetro/util/CXSortList<TE;>;Lcom/lornetro/util/CXSortList<TE;>;)V")]
		protected internal virtual void initSortedLists(CXSortList aListA, CXSortList aListB)
		{
			this.pListA = aListA;
			this.pListB = aListB;
		}

		/// <summary>
		/// Runs at the start of every exec, so one instance can be run again over the same lists.
		/// Both conf flags start true so that the first pass reads one item from each side.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void initStartSync()
		{
			this.pIteratorA = this.pListA.iterator();
			this.pEofA = false;
			this.pConfA = true;
			this.pIteratorB = this.pListB.iterator();
			this.pEofB = false;
			this.pConfB = true;
			this.pCurrentItemA = null;
			this.pCurrentItemB = null;
		}

		/// <summary>
		/// Hook for an item held only by the second list: the current B item when A is exhausted or
		/// A's current item is greater. The base version only traces it.
		/// </summary>
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(TE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void inBnotInA(IComparable aEB)
		{
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceIn("inB_Not_inA", null, aEB);
			}
		}

		/// <summary>
		/// Hook for equal items, one from each list; both sides then advance, because
		/// calculateListConfiguration sets both flags. With duplicates each equal pair matches
		/// once: A=[1,1], B=[1] gives inAandInB(1,1) and then inAnotInB(1).
		/// </summary>
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(TE;TE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void inAandInB(IComparable aEA, IComparable aEB)
		{
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceIn("inAandInB", aEA, aEB);
			}
		}

		/// <summary>
		/// Debug-level trace of a configuration flag with the item it came from; like the other
		/// trace helpers, it borrows a buffer from the tracer and hands it back after writing.
		/// </summary>
		[Signature("(Ljava/lang/String;ZTE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceConf(string aMethodName, bool aConf, IComparable aE)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				cTraceBuffer.appendDescr("Conf", aConf);
				this.appendInTB(cTraceBuffer, aE);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Signature("(Ljava/lang/String;TE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceNext(string aMethodName, IComparable aE)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				this.appendInTB(cTraceBuffer, aE);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceRead(string aMethodName, bool aEof)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				cTraceBuffer.appendDescr("Eof", aEof);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		/// <summary>
		/// Sets pEofA before reading, so the flag turns true only on the read that finds nothing
		/// more; that read returns null, which exec treats as A exhausted. With A=[1], the first
		/// call returns 1 with pEofA false and the second returns null with pEofA true.
		/// </summary>
		[Signature("()TE;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IComparable readA()
		{
			this.pEofA = !this.pIteratorA.hasNext();
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceRead("readA", this.pEofA);
			}
			return this.pEofA ? null : ((IComparable)this.pIteratorA.next());
		}

		[Signature("()TE;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IComparable readB()
		{
			this.pEofB = !this.pIteratorB.hasNext();
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceRead("readB", this.pEofB);
			}
			return this.pEofB ? null : ((IComparable)this.pIteratorB.next());
		}

		/// <summary>
		/// Replaces the current B item with the next one, or with null at the end; readB traces at
		/// call level, this at debug level.
		/// </summary>
		[Signature("()TE;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IComparable nextB()
		{
			this.pCurrentItemB = this.readB();
			this.traceNext("nextB", this.pCurrentItemB);
			return this.pCurrentItemB;
		}

		[Signature("()TE;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IComparable nextA()
		{
			this.pCurrentItemA = this.readA();
			this.traceNext("nextA", this.pCurrentItemA);
			return this.pCurrentItemA;
		}

		/// <summary>
		/// Hook for an item held only by the first list, called when B is exhausted or B's current
		/// item is greater; the base version only traces it.
		/// </summary>
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(TE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void inAnotInB(IComparable aEA)
		{
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceIn("inA_Not_inB", aEA, null);
			}
		}

		/// <summary>
		/// Decides which side the next pass advances. A side advances when its current item is not
		/// greater than the other's (compareTo &lt; 1 means at most zero) or the other item is
		/// null; a null current item never advances. With A=3 and B=5 only A advances; with A=5 and
		/// B=5 both do, so equal items are consumed together.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void calculateListConfiguration()
		{
			if (this.pCurrentItemA == null)
			{
				this.pConfA = false;
			}
			else
			{
				if (this.pCurrentItemB == null)
				{
					this.pConfA = true;
				}
				else
				{
					this.pConfA = (java.lang.Comparable.__Helper.compareTo(this.pCurrentItemA, this.pCurrentItemB) < 1);
				}
			}
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceConf("calcConfA", this.pConfA, this.pCurrentItemA);
			}
			if (this.pCurrentItemB == null)
			{
				this.pConfB = false;
			}
			else
			{
				if (this.pCurrentItemA == null)
				{
					this.pConfB = true;
				}
				else
				{
					this.pConfB = (java.lang.Comparable.__Helper.compareTo(this.pCurrentItemB, this.pCurrentItemA) < 1);
				}
			}
			if (this.pTracer.isTraceCallsOn())
			{
				this.traceConf("calcConfB", this.pConfB, this.pCurrentItemB);
			}
		}

		/// <summary>
		/// Returns true once the loop ends; exceptions from the hooks propagate. Each side needs
		/// one extra read after its last item before the loop stops: with A=[1] and B=[2], pass 1
		/// reports 1 only in A, pass 2 hits the end of A and reports 2 only in B, and pass 3 hits
		/// the end of B and reports nothing.
		/// </summary>
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool exec()
		{
			int num = 1;
			int i = 1;
			this.initStartSync();
			while (i != 0)
			{
				// A side is read only when its flag asks for it and it has not ended; otherwise
				// its current item carries over into this pass.
				if (!this.pEofA && this.pConfA)
				{
					this.nextA();
				}
				if (!this.pEofB && this.pConfB)
				{
					this.nextB();
				}
				// When A has run out, pCurrentItemA is null and this test is false. When B has run
				// out, a remaining A item is reported as only in A without calling compareTo.
				if (this.pCurrentItemA != null && (this.pCurrentItemB == null || java.lang.Comparable.__Helper.compareTo(this.pCurrentItemA, this.pCurrentItemB) < 0))
				{
					this.inAnotInB(this.pCurrentItemA);
				}
				else
				{
					if (this.pCurrentItemB != null && (this.pCurrentItemA == null || java.lang.Comparable.__Helper.compareTo(this.pCurrentItemB, this.pCurrentItemA) < 0))
					{
						this.inBnotInA(this.pCurrentItemB);
					}
					else
					{
						// Reached when both items are null or compare equal; the null checks keep
						// the final pass, after both ends, from calling a hook.
						if (this.pCurrentItemA != null && this.pCurrentItemB != null && java.lang.Comparable.__Helper.compareTo(this.pCurrentItemA, this.pCurrentItemB) == 0)
						{
							this.inAandInB(this.pCurrentItemA, this.pCurrentItemB);
						}
					}
				}
				this.calculateListConfiguration();
				i = ((!this.pEofA || !this.pEofB) ? 1 : 0);
			}
			if (this.pTracer.isTraceCallsOn())
			{
				this.trace("exec", "Finished=[%b]", new object[]
				{
					java.lang.Boolean.valueOf(num != 0)
				});
			}
			return num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void trace(string aMethodName, string aFormat, params object[] aArgs)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				cTraceBuffer.appendText(aFormat, aArgs);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		/// <summary>
		/// Labels the value with the item's simple class name and its toString text; a null item is
		/// written under the label Current.
		/// </summary>
		[Signature("(Lcom/lornetro/tracecli/CTraceBuffer;TE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void appendInTB(CTraceBuffer wTB, IComparable aE)
		{
			if (aE != null)
			{
				wTB.appendDescr(java.lang.Object.instancehelper_getClass(aE).getSimpleName(), new string[]
				{
					java.lang.Object.instancehelper_toString(aE)
				});
			}
			else
			{
				wTB.appendDescr("Current", new string[]
				{
					"null"
				});
			}
		}

		/// <summary>
		/// Parameter-level trace used by the three hooks, which first check isTraceCallsOn, so both
		/// settings must be on for output; a null side is left out.
		/// </summary>
		[Signature("(Ljava/lang/String;TE;TE;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceIn(string aMethodName, IComparable aEA, IComparable aEB)
		{
			if (this.pTracer.isTraceParametersOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(aMethodName);
				if (aEA != null)
				{
					this.appendInTB(cTraceBuffer, aEA);
				}
				if (aEB != null)
				{
					this.appendInTB(cTraceBuffer, aEB);
				}
				this.pTracer.trace(this, 5, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Signature("Lcom/lornetro/util/CXSortList<TE;>;")]
		private CXSortList pListA;

		[Signature("Lcom/lornetro/util/CXSortList<TE;>;")]
		private CXSortList pListB;

		[Signature("Ljava/util/Iterator<TE;>;")]
		private Iterator pIteratorA;

		[Signature("Ljava/util/Iterator<TE;>;")]
		private Iterator pIteratorB;

		private ITracer pTracer;

		[Signature("TE;")]
		private IComparable pCurrentItemA;

		[Signature("TE;")]
		private IComparable pCurrentItemB;

		private bool pConfA;

		private bool pConfB;

		private bool pEofA;

		private bool pEofB;
	}
}
