/*
 * Keeps a queue of CPoolAckCall objects on a java.util.Stack. addLILO inserts at the bottom, while
 * peek and pop read the top, so entries come out in the order they were added. The describer
 * methods report whether any entry is waiting, along with the current count.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.jmx;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;


#pragma warning disable CS0109

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CPoolAckCalls : CPoolObjectBase, IDescriber, ITraceDescriber
	{
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 234, 56,
			236, 74
		})]
		internal CPoolAckCalls(CPoolObjectBase aFather) : base(aFather)
		{
			CPoolAckCalls cpoolAckCalls = this;
			// Created here so that every other member can rely on a non-null stack.
			this.pAckCalls = new Stack();
			GC.KeepAlive(this);
		}

		// Index 0 is the bottom of the stack, and peek and pop take the last element. Adding A and
		// then B gives [B, A], so pop returns A first.
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 112
		})]
		internal virtual void addLILO(CPoolAckCall aAckCall)
		{
			((Vector)this.pAckCalls).insertElementAt(aAckCall, 0);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 105, 126
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// Reports "true" or "false" together with the element count; an empty stack gives
			// "false" and 0.
			CStringFacilities.addInStringDescr(aSB, "hasAckCall", java.lang.String.valueOf(this.hasAckCall()), (long)this.size());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 66, 105, 126
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("hasAckCall", java.lang.String.valueOf(this.hasAckCall()), this.size());
			return aTB;
		}

		// Empties the stack but leaves the instance usable; hasAckCall returns false afterwards.
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 110
		})]
		protected internal override void dispose()
		{
			((Vector)this.pAckCalls).removeAllElements();
		}

		// Index 0 holds the entry added most recently by addLILO. An index outside 0..size()-1
		// makes Vector.elementAt throw.
		[LineNumberTable(98)]
		internal virtual CPoolAckCall get(int aIdx)
		{
			return (CPoolAckCall)((Vector)this.pAckCalls).elementAt(aIdx);
		}

		[LineNumberTable(132)]
		internal virtual bool hasAckCall()
		{
			return !this.pAckCalls.empty();
		}

		// Returns the oldest entry added by addLILO without removing it. On an empty stack
		// java.util.Stack throws EmptyStackException, so call hasAckCall first.
		[LineNumberTable(110)]
		internal virtual CPoolAckCall peek()
		{
			return (CPoolAckCall)this.pAckCalls.peek();
		}

		// Removes and returns the oldest entry; it throws like peek when the stack is empty.
		[LineNumberTable(122)]
		internal virtual CPoolAckCall pop()
		{
			return (CPoolAckCall)this.pAckCalls.pop();
		}

		[LineNumberTable(142)]
		internal virtual int size()
		{
			return ((Vector)this.pAckCalls).size();
		}

		[HideFromJava]
		static CPoolAckCalls()
		{
			CPoolObjectBase.dg();
		}

		[Signature("Ljava/util/Stack<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolAckCall;>;")]
		internal Stack pAckCalls;

		internal const string LABEL_HASACKCALL = "hasAckCall";

		int IDescriber.getLengthOfDescr()
		{
			return this.getLengthOfDescr();
		}

		string IDescriber.toStringDescr()
		{
			return this.toStringDescr();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void triggerStaticInit()
		{
		}
	}
}
