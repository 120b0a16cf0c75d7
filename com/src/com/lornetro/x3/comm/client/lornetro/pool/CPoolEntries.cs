/*
 * Manages one group of pool entries inside a parent pool and tracks its integer lifecycle state.
 * It holds the entries list, a supervisor, a distributor, a config, a context, a logger and an
 * optional dedicated trace client. The nested entries list wraps a vector and walks it with small
 * traverser objects that describe, dispose, mark on error, purge or query entries; a traverser
 * returns true only to stop a walk early. Administrative calls set a transitional state and hand
 * the wanted state to the supervisor. The synchronous variants then wait on a state waiter with a
 * target state and a limit.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
	{
		(byte)64,
		"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
	})]
	[global::IKVM.Attributes.ImplementsAttribute(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public partial class CPoolEntries : global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase, global::com.lornetro.util.IDescriber, global::com.lornetro.tracecli.ITraceDescriber
	{
		[global::IKVM.Attributes.ImplementsAttribute(new string[]
		{
			"com.lornetro.util.ITraversable"
		})]
		public partial class CEntries : global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase, global::com.lornetro.util.ITraversable
		{
			// Traverser that appends each entry's description under one DOM element; addDescrInDOM
			// creates it with the new listentries element, so every entry lands inside that list
			// in vector order.
			[global::IKVM.Attributes.InnerClassAttribute((string)null, default(global::IKVM.Attributes.Modifiers))]
			internal class CEntriesDescriberInDOM : global::java.lang.Object, global::com.lornetro.util.ITraverser
			{
				/// <summary>
				/// Parent element passed to every entry's addDescrInDOM; set once by the
				/// constructor.
				/// </summary>
				internal global::com.lornetro.util.xml.CLDomElement pDescrElement;
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries outer;
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					123,
					162,
					147
				})]
				public virtual bool doWhenTraverse(object aValue, int aIdx)
				{
					((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)aValue).addDescrInDOM(this.pDescrElement);
					// Returning false keeps the walk going, so every entry is described, not just
					// the first one.
					return false;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					126,
					66,
					104,
					105,
					104
				})]
				internal CEntriesDescriberInDOM(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aOuter, global::com.lornetro.util.xml.CLDomElement aDescrElement) : base()
				{
					this.outer = aOuter;
					this.pDescrElement = aDescrElement;
				}

				/// <summary>
				/// The When argument is ignored; this overload gives the same result as the
				/// two-argument one, as in the other traversers here.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(94)]
				public virtual bool doWhenTraverse(object aValue, int aIdx, global::com.lornetro.util.ITraverser.When aWhen)
				{
					return this.doWhenTraverse(aValue, aIdx);
				}
			}

			// Traverser used by CEntries.dispose to dispose each entry in turn; it leaves the
			// vector untouched, and dispose empties it afterwards with removeAllElements.
			[global::IKVM.Attributes.InnerClassAttribute((string)null, default(global::IKVM.Attributes.Modifiers))]
			internal class CEntriesDestroyer : global::java.lang.Object, global::com.lornetro.util.ITraverser
			{
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries outer;
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(102)]
				internal CEntriesDestroyer(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aOuter) : base()
				{
					this.outer = aOuter;
					return;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					115,
					162,
					140
				})]
				public virtual bool doWhenTraverse(object aValue, int aIdx)
				{
					((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)aValue).dispose();
					// Never stops early, so the walk reaches all entries counted when
					// traverseChilds started.
					return false;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(124)]
				public virtual bool doWhenTraverse(object aValue, int aIdx, global::com.lornetro.util.ITraverser.When aWhen)
				{
					return this.doWhenTraverse(aValue, aIdx);
				}
			}

			// Traverser that passes one shared exception to setOnError of every entry;
			// CEntries.setOnError runs it from the last entry to the first.
			[global::IKVM.Attributes.InnerClassAttribute((string)null, default(global::IKVM.Attributes.Modifiers))]
			internal class CEntriesOnErrorSetter : global::java.lang.Object, global::com.lornetro.util.ITraverser
			{
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
				private global::com.lornetro.x3.comm.util.CCommException pException;
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries outer;
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					104,
					66,
					112,
					104
				})]
				internal CEntriesOnErrorSetter(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aOuter, global::com.lornetro.x3.comm.util.CCommException e) : base()
				{
					this.outer = aOuter;
					this.pException = e;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					101,
					66,
					146
				})]
				public virtual bool doWhenTraverse(object aValue, int aIdx)
				{
					((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)aValue).setOnError(this.pException);
					return false;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(177)]
				public virtual bool doWhenTraverse(object aValue, int aIdx, global::com.lornetro.util.ITraverser.When aWhen)
				{
					return this.doWhenTraverse(aValue, aIdx);
				}
			}

			// Traverser that asks entries for their remote protocol number and stops at the first
			// answer other than -1.
			[global::IKVM.Attributes.InnerClassAttribute((string)null, default(global::IKVM.Attributes.Modifiers))]
			internal class CEntriesProtocolNumGetter : global::java.lang.Object, global::com.lornetro.util.ITraverser
			{
				/// <summary>
				/// Starts at -1, so when no entry answers, or the list is empty,
				/// getRemoteProtocolNum returns -1.
				/// </summary>
				internal int pRemoteProtocolNum;
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries outer;
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					95,
					66,
					112
				})]
				internal CEntriesProtocolNumGetter(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aOuter) : base()
				{
					this.outer = aOuter;
					this.pRemoteProtocolNum = -1;
				}

				[global::IKVM.Attributes.LineNumberTableAttribute(220)]
				internal virtual int getRemoteProtocolNum()
				{
					return this.pRemoteProtocolNum;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					93,
					162,
					146,
					109,
					34
				})]
				public virtual bool doWhenTraverse(object aValue, int aIdx)
				{
					// Each visit overwrites the field, and the walk stops once a number is known.
					// Walked in reverse, entries [A(-1), B(5), C(-1)] visit C, then B, so the
					// result is 5 and A is never asked.
					this.pRemoteProtocolNum = ((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)aValue).getRemoteProtocolNum();
					return this.pRemoteProtocolNum != -1;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(213)]
				public virtual bool doWhenTraverse(object aValue, int aIdx, global::com.lornetro.util.ITraverser.When aWhen)
				{
					return this.doWhenTraverse(aValue, aIdx);
				}
			}

			// Traverser that disposes and removes every entry whose isOnError is true, counting
			// the removals.
			[global::IKVM.Attributes.InnerClassAttribute((string)null, default(global::IKVM.Attributes.Modifiers))]
			internal class CEntriesPurger : global::java.lang.Object, global::com.lornetro.util.ITraverser
			{
				/// <summary>
				/// List to remove from; purgeOnErrorEntries passes the same CEntries here as for
				/// outer.
				/// </summary>
				internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries pEntries;
				/// <summary>
				/// Number of entries removed during this walk, starting at 0.
				/// </summary>
				internal int pNbPurgedEntries;
				[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
				internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries outer;
				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					83,
					130,
					240,
					59,
					232,
					70,
					104
				})]
				internal CEntriesPurger(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aOuter, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aEntries) : base()
				{
					this.outer = aOuter;
					this.pNbPurgedEntries = 0;
					this.pEntries = aEntries;
				}

				[global::IKVM.Attributes.LineNumberTableAttribute(274)]
				internal virtual int getNbPurgedEntries()
				{
					return this.pNbPurgedEntries;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
				{
					159,
					80,
					162,
					104,
					105,
					135,
					142,
					143
				})]
				public virtual bool doWhenTraverse(object aValue, int aIdx)
				{
					global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry cPoolEntry = (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)aValue;
					// The entry is disposed first, then taken out through remove, which locks the
					// vector. This walk runs in reverse: removing index i only shifts the entries
					// after it, which were already visited, so no entry is skipped.
					if (cPoolEntry.isOnError())
					{
						cPoolEntry.dispose();
						this.pEntries.remove(cPoolEntry);
						this.pNbPurgedEntries++;
					}
					// Returning false lets one walk purge all failed entries.
					return false;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTableAttribute(270)]
				public virtual bool doWhenTraverse(object aValue, int aIdx, global::com.lornetro.util.ITraverser.When aWhen)
				{
					return this.doWhenTraverse(aValue, aIdx);
				}
			}

			public const string LABEL_LIST = "list";

			public const string LABEL_SIZE = "size";

			// Backing vector of entries in insertion order. add and remove lock on it; the
			// traversals read it without that lock, apart from the index step in
			// traverseValuesStartRandom.
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
			[global::IKVM.Attributes.SignatureAttribute("Ljava/util/Vector<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolEntry;>;")]
			private global::java.util.Vector pEntries;

			// Count of every add since construction; removals never lower it, so it can exceed
			// size(). Three adds then two removes leave size 1 and total 3.
			private int pNbTotalEntries;

			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries outer;

			// The list of the entries of aOuter, empty at first.
			internal CEntries(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries aOuter, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolObjectBase aFather, string aId) : base(aFather, aId)
			{
				this.outer = aOuter;
				this.pEntries = new global::java.util.Vector();
				this.pNbTotalEntries = 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(550)]
			internal virtual int size()
			{
				return this.pEntries.size();
			}

			// Walks entries from index 0 upward, passing each with its index, and returns true
			// only if the traverser stopped the walk. The count is read once, so entries added
			// during the walk are not visited; on an empty list it returns false without calling
			// the traverser.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				158,
				253,
				98,
				163,
				109,
				131,
				101,
				142,
				106,
				101,
				131,
				167
			})]
			public virtual bool traverseChilds(global::com.lornetro.util.ITraverser aTraverser)
			{
				bool stopped = false;
				int count = this.pEntries.size();
				for (int i = 0; i < count; i++)
				{
					object value = this.pEntries.elementAt(i);
					stopped = aTraverser.doWhenTraverse(value, i);
					if (stopped)
					{
						break;
					}
				}
				return stopped;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				158,
				247,
				98,
				195,
				143,
				101,
				142,
				106,
				101,
				131,
				167
			})]
			public virtual bool traverseValuesReverse(global::com.lornetro.util.ITraverser aTraverser)
			{
				bool stopped = false;
				// Starts at the last index and goes down to 0. Size is read once before the loop,
				// so removing the entry being visited leaves the lower, unvisited indexes
				// unchanged, which the purger relies on.
				for (int i = this.pEntries.size() - 1; i > -1; i--)
				{
					object value = this.pEntries.elementAt(i);
					stopped = aTraverser.doWhenTraverse(value, i);
					if (stopped)
					{
						break;
					}
				}
				return stopped;
			}

			// Builds one trace line holding the four index values as decimal strings, using a
			// buffer taken from the tracer and handed back after tracing.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				2,
				162,
				109,
				109,
				112,
				125,
				7,
				167,
				112,
				111
			})]
			private void traceGetRotateIdx(int aStartIdx, int wMax, int aIdx, int aRotateIdx)
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("getRotateIdx");
				cTraceBuffer.appendText(" Start=[%s],Max=[%s],Idx=[%s],RotateIdx=[%s]", new object[]
				{
					global::System.Convert.ToString((long)aStartIdx),
					global::System.Convert.ToString((long)wMax),
					global::System.Convert.ToString((long)aIdx),
					global::System.Convert.ToString((long)aRotateIdx)
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(497)]
			private int getStartIdx(int wMax)
			{
				// d2i truncates the double toward zero, so a product of 3.99 gives 3.
				return global::IKVM.Runtime.ByteCodeHelper.d2i(global::java.lang.Math.random() * (double)wMax);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				26,
				98,
				101,
				101,
				165,
				110,
				171
			})]
			private int getRotateIdx(int aStartIdx, int wMax, int aIdx)
			{
				// Adds the start offset and wraps once by subtracting wMax. One subtraction is
				// enough because aIdx and aStartIdx are both below wMax, so the sum is below twice
				// wMax. With start 3, max 5 and idx 4 the sum 7 wraps to 2.
				int idx = aIdx + aStartIdx;
				if (idx >= wMax)
				{
					idx -= wMax;
				}
				// Tracing is called only when the trace buffer is on, so the string conversions
				// are skipped otherwise.
				if (this.pTracer.isTraceBufferOn())
				{
					this.traceGetRotateIdx(aStartIdx, wMax, aIdx, idx);
				}
				return idx;
			}

			// Appends an entry and returns the new size. The method is synchronized on this
			// CEntries and also locks the vector, the lock remove takes, so the counter update,
			// append and size read happen together relative to remove. Duplicates are not checked,
			// so the same entry can be added twice.
			[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				65,
				162,
				99,
				110,
				111,
				109,
				109,
				112
			})]
			internal virtual int add(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry aPoolEntry)
			{
				global::java.util.Vector pEntries;
				global::System.Threading.Monitor.Enter(pEntries = this.pEntries);
				int result;
				int nbEntries;
				try
				{
					this.pNbTotalEntries++;
					this.pEntries.addElement(aPoolEntry);
					nbEntries = this.pEntries.size();
				}
				finally
				{
					global::System.Threading.Monitor.Exit(pEntries);
				}
				result = nbEntries;
				return result;
			}

			// Creates a listentries child under aDescrElement, records the current size on it,
			// then lets CEntriesDescriberInDOM add one child description per entry in index order.
			// Returns the new child element, not aDescrElement.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				60,
				98,
				142,
				146,
				143
			})]
			public override global::com.lornetro.util.xml.CLDomElement addDescrInDOM(global::com.lornetro.util.xml.CLDomElement aDescrElement)
			{
				global::com.lornetro.util.xml.CLDomElement cLDomElement = base.addDescrInDOM(aDescrElement, "listentries");
				cLDomElement.setAttribute("size", this.size());
				this.traverseChilds(new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesDescriberInDOM(this, cLDomElement));
				return cLDomElement;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				56,
				162,
				114
			})]
			public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
			{
				// Only the size is written in the string and trace forms; the entries themselves
				// appear only in the DOM form.
				global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "size", this.size());
				return aSB;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				52,
				130,
				115
			})]
			public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
			{
				aTB.appendDescr("size", this.size());
				return aTB;
			}

			// Disposes every entry in index order, then empties the vector in one call and ends
			// with endOfDispose; entries are not removed one by one during the walk.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				49,
				98,
				135,
				142,
				140,
				105
			})]
			protected internal override void dispose()
			{
				this.traceStartDispose();
				this.traverseChilds(new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesDestroyer(this));
				this.pEntries.removeAllElements();
				this.endOfDispose();
			}

			// Disposes the given entry, then removes its first occurrence from the vector without
			// taking the lock that remove uses. An entry not in the list is still disposed.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				44,
				66,
				103,
				110
			})]
			internal virtual void disposeOneEntry(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry aEntry)
			{
				aEntry.dispose();
				this.pEntries.removeElement(aEntry);
			}

			// Asks every entry to end itself when unused longer than aMaxUnUse. The loop re-reads
			// size() on each pass, so its bound follows the list if it changes while running.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				42,
				98,
				113,
				115,
				8,
				199
			})]
			internal virtual void doSuicideUnUseEntry(long aMaxUnUse)
			{
				for (int i = 0; i < this.pEntries.size(); i++)
				{
					global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry cPoolEntry = (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)this.pEntries.get(i);
					cPoolEntry.doSuicideifUnuse(aMaxUnUse);
				}
			}

			// No bounds check here; an index outside the vector fails in elementAt.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(414)]
			internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry get(int aIndex)
			{
				return (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)this.pEntries.elementAt(aIndex);
			}

			[global::IKVM.Attributes.LineNumberTableAttribute(420)]
			public virtual int getNbTotalEntries()
			{
				return this.pNbTotalEntries;
			}

			// Returns the live vector, not a copy, so callers see and can change the same list
			// that add and remove use.
			[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Vector<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolEntry;>;")]
			[global::IKVM.Attributes.LineNumberTableAttribute(425)]
			public virtual global::java.util.Vector getPoolEntryList()
			{
				return this.pEntries;
			}

			// Walks newest to oldest and returns the first protocol number other than -1, or -1
			// when no entry reports one.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				34,
				130,
				136,
				137
			})]
			internal virtual int getRemoteProtocolNum()
			{
				global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesProtocolNumGetter cEntriesProtocolNumGetter = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesProtocolNumGetter(this);
				this.traverseValuesReverse(cEntriesProtocolNumGetter);
				return cEntriesProtocolNumGetter.getRemoteProtocolNum();
			}

			// Returns how many entries were removed; 0 on an empty list or when no entry is on
			// error.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				16,
				162,
				137,
				137
			})]
			internal virtual int purgeOnErrorEntries()
			{
				global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesPurger cEntriesPurger = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesPurger(this, this);
				this.traverseValuesReverse(cEntriesPurger);
				return cEntriesPurger.getNbPurgedEntries();
			}

			// Removes the first occurrence under the vector lock and returns the size after
			// removal. If the entry is absent nothing changes and the current size is returned.
			// pNbTotalEntries is not lowered.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				12,
				130,
				99,
				110,
				142,
				109,
				112
			})]
			internal virtual int remove(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry aPoolEntry)
			{
				global::java.util.Vector pEntries;
				global::System.Threading.Monitor.Enter(pEntries = this.pEntries);
				int result;
				int nbEntries;
				try
				{
					this.pEntries.removeElement(aPoolEntry);
					nbEntries = this.pEntries.size();
				}
				finally
				{
					global::System.Threading.Monitor.Exit(pEntries);
				}
				result = nbEntries;
				return result;
			}

			// The walk goes from the last entry to the first and the traverser never stops it, so
			// every entry receives e.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				159,
				8,
				162,
				137,
				105
			})]
			public virtual void setOnError(global::com.lornetro.x3.comm.util.CCommException e)
			{
				global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesOnErrorSetter t = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.CEntriesOnErrorSetter(this, e);
				this.traverseValuesReverse(t);
			}

			// Visits each entry once, starting at a random index and wrapping around, so repeated
			// calls vary which entry is offered first. Returns true if the traverser stopped on
			// some entry. The traverser receives the rotated index, not the loop counter.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
			{
				158,
				238,
				130,
				195,
				141,
				105,
				163,
				104,
				111,
				108,
				113,
				112,
				108,
				101,
				131,
				170
			})]
			public virtual bool traverseValuesStartRandom(global::com.lornetro.util.ITraverser aTraverser)
			{
				bool stopped = false;
				int count = this.pEntries.size();
				// The start index is in [0, count). Math.random() is below 1.0, so the truncated
				// product never reaches count. For example, with count 5 and a random value of 0.93
				// the start index is 4. With count 0 it is 0 and the loop below never runs.
				int startIdx = this.getStartIdx(count);
				for (int i = 0; i < count; i++)
				{
					int idx;
					global::java.util.Vector pEntries;
					// Only the index computation is done under the vector lock; the element read
					// and the traverser call follow outside it.
					global::System.Threading.Monitor.Enter(pEntries = this.pEntries);
					try
					{
						idx = this.getRotateIdx(startIdx, count, i);
					}
					finally
					{
						global::System.Threading.Monitor.Exit(pEntries);
					}
					// Element access uses the rotated index, so every slot from 0 to count-1 is
					// visited exactly once, wrapping at the end.
					object value = this.pEntries.get(idx);
					stopped = aTraverser.doWhenTraverse(value, idx);
					if (stopped)
					{
						break;
					}
				}
				return stopped;
			}

			// Static accessor to the private vector of a CEntries, used by
			// getTotalCurrentNbRequest in the outer class.
			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTableAttribute(46)]
			internal static global::java.util.Vector getEntriesVector(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries aEntries)
			{
				return aEntries.pEntries;
			}
		}

		// Name of the channel getLornetroClientTracer looks up in the dedicated trace client.
		internal const string CHANEL_CNX = "POOLCN";

		// isAllPoolEntriesId tests an id's first character against this one; ID_ALL_POOLENTRIES
		// holds the same character as a string, set in the static constructor.
		internal const char CHAR_ALL_POOLENTRIES = '*';

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		internal static string ID_ALL_POOLENTRIES;

		private const string ISAUTOSTART = "isAutoStart";

		internal const string LABEL_HASTRACECLI = "hasTraceCli";

		// Static count of constructed instances, raised in every constructor before
		// initPoolEntries, so buildTraceCli receives the count including this instance. updateDef
		// rebuilds the trace client with the counter's current value, which is higher if other
		// instances were built since.
		private static int sEntriesCounter;

		// State codes stored in pState. The constructor sets 11, start sets 1, stopAlways sets 3,
		// lock sets 21 and unlock sets 23, while the synchronous methods wait for 2, 4 or 22.
		internal const int STATE_CONTINUING = 7;

		internal const int STATE_CREATED = 11;

		internal const int STATE_DELETED = 13;

		internal const int STATE_INITED = 0;

		internal const int STATE_LOCKED = 22;

		internal const int STATE_LOCKING = 21;

		internal const int STATE_PAUSED = 6;

		internal const int STATE_PAUSING = 5;

		internal const int STATE_STARTED = 2;

		internal const int STATE_STARTING = 1;

		internal const int STATE_STOPING = 3;

		internal const int STATE_STOPPED = 4;

		internal const int STATE_UNAVAILABLE = 31;

		internal const int STATE_UNLOCKED = 24;

		internal const int STATE_UNLOCKING = 23;

		internal const int STATE_UPDATED = 12;

		internal const string TAG_LISTENTRIES = "listentries";

		internal const string TAG_POOLENTRIES = "poolentries";

		// Wait limit for administrative actions; lockSynchrone, unlockSynchrone and stopSynchrone
		// pass the same value as the literal 60000L.
		internal const long TIMEOUT_ADM_ACTIONS = 60000L;

		// States that end the wait in startSynchrone: started (2) or stopped (4), set in the
		// static constructor.
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		internal static int[] WANTED_STATES_START;

		// Receives every accepted request in sendActionCallRemote; created in initPoolEntries
		// after the supervisor and nulled by dispose.
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor pDistributor;

		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries pEntries;

		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesConfig pEntriesConfig;

		// Rebuilt from the serialized definition and pEntriesConfig by initPoolEntriesContext, at
		// construction and after every updateDef.
		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesContext pEntriesContext;

		private global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesDef pEntriesDef;

		// Attached to each request before dispatch. dispose disposes it only when it is a
		// CPoolEntriesLogger, the type initPoolEntriesLogger creates, so a logger supplied by an
		// override of that method is left alone.
		protected internal global::com.lornetro.x3.comm.client.lornetro.pool.IPoolEntriesLogger pEntriesLogger;

		// Once set by setUnPublished it is never cleared here; it makes startSynchrone throw and
		// stateToString return the unpublished label whatever pState holds.
		private bool pIsUnpublished;

		// Raised by every start(), including the auto start during construction.
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		private int pNbStart;

		// Raised by stop unless a forced stop finds the group already stopped.
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		private int pNbStop;

		// Created in the constructor before initPoolEntries, so it exists if auto start runs;
		// dispose does not touch it.
		internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadExecutorPool pPoolExecutor;

		// Read through the synchronized getState and written through the synchronized setState.
		private int pState;

		// Receives the wanted state on start, stop, lock and unlock; several readers check it for
		// null because dispose clears it.
		internal global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadSupervisor pSupervisor;

		// Optional dedicated trace client. When it has a default channel, that channel replaces
		// the tracer, and disposeTraceCli restores the father pool's tracer.
		private global::com.lornetro.tracecli.CTraceCli pTraceCli;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1050)]
		public virtual string getAlias()
		{
			return this.getEntriesDef().getAlias();
		}

		// Only the first character matters: "*" and "*x" both return true, while null and ""
		// return false.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			206,
			130,
			111,
			46
		})]
		internal static bool isAllPoolEntriesId(string aPoolEntriesId)
		{
			bool isAll;
			if (aPoolEntriesId != null && aPoolEntriesId.Length > 0 && aPoolEntriesId[0] == '*')
			{
				isAll = true;
			}
			else
			{
				isAll = false;
			}
			return isAll;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1208)]
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		public virtual int getState()
		{
			return this.pState;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1088)]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesDef getEntriesDef()
		{
			return this.pEntriesDef;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1217)]
		internal virtual string getStateInString()
		{
			return this.stateToString(this.pState);
		}

		// Starts in the created state (11) and raises the static counter before initPoolEntries,
		// so the trace definition gets the updated count. The executor pool is built first, so it
		// already exists if initPoolEntries auto starts the group. A CException from building the
		// trace client or the context propagates out of the constructor.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			185,
			130,
			240,
			0,
			232,
			72,
			200,
			232,
			70,
			232,
			72,
			233,
			73,
			232,
			94,
			136,
			205,
			152,
			138,
			103
		})]
		public CPoolEntries(global::com.lornetro.x3.comm.client.lornetro.pool.CLornetroPool aPool, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesDef aEntriesDef, global::com.lornetro.util.logging.IActivityConfig actCfg, global::evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient aType) : base(aPool, aEntriesDef.getId())
		{
			this.pIsUnpublished = false;
			this.pNbStart = 0;
			this.pNbStop = 0;
			this.pPoolExecutor = null;
			this.pState = 11;
			this.pTraceCli = null;
			this.pEntriesDef = aEntriesDef;
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.sEntriesCounter++;
			this.pPoolExecutor = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadExecutorPool(this, this.pTracer);
			this.initPoolEntries(actCfg, aType);
			base.traceEndConstructor();
			global::System.GC.KeepAlive(this);
		}

		// The group is first stopped synchronously and forcibly, with failures only printed, then
		// the distributor, supervisor and entries are disposed before the state becomes deleted
		// (13). The trace client goes next, restoring the father pool's tracer, and the references
		// are nulled last, so methods that dereference them, such as getAlias or
		// getNbCurrentEntries, cannot be used afterwards.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			156,
			162,
			231,
			69,
			135,
			140,
			140,
			236,
			69,
			110,
			177,
			231,
			70,
			135,
			104,
			104,
			136,
			104,
			104,
			136,
			105
		})]
		protected internal override void dispose()
		{
			this.traceStartDispose();
			this.stopBeforeDispose();
			this.pDistributor.dispose();
			this.pSupervisor.dispose();
			this.pEntries.dispose();
			if (this.pEntriesLogger is global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesLogger)
			{
				((global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesLogger)this.pEntriesLogger).dispose();
			}
			this.setStateDeleted();
			this.disposeTraceCli();
			this.pSupervisor = null;
			this.pDistributor = null;
			this.pEntries = null;
			this.pEntriesContext = null;
			this.pEntriesConfig = null;
			this.pEntriesDef = null;
			this.endOfDispose();
		}

		// Locks and then waits for the locked state (22) with a limit of 60000; lock throws first
		// unless the state is started. Returns true on every path that does not throw, and the
		// wait duration is traced only when the trace filter passes.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			35,
			130,
			112,
			109,
			109,
			124,
			112,
			205,
			136,
			176,
			167,
			112,
			109,
			109,
			115,
			112,
			205
		})]
		internal virtual bool lockSynchrone()
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("lockSynchrone");
				cTraceBuffer.appendDescr(ATTR_STATE, new string[]
				{
					this.getStateInString()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			this.@lock();
			global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter cStateWaiter = new global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter(this, 22, 60000L);
			cStateWaiter.execWaiting();
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("lockSynchrone");
				cTraceBuffer.appendDescr("duration", cStateWaiter.getDuration());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return true;
		}

		// Mirror of lockSynchrone: unlock requires the locked state, and the wait then targets
		// started (2), not unlocked (24).
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			172,
			66,
			112,
			109,
			109,
			124,
			112,
			205,
			136,
			175,
			167,
			112,
			109,
			109,
			115,
			112,
			205
		})]
		internal virtual bool unlockSynchrone()
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("unlockSynchrone");
				cTraceBuffer.appendDescr(ATTR_STATE, new string[]
				{
					this.getStateInString()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			this.unlock();
			global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter cStateWaiter = new global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter(this, 2, 60000L);
			cStateWaiter.execWaiting();
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("unlockSynchrone");
				cTraceBuffer.appendDescr("duration", cStateWaiter.getDuration());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return true;
		}

		// Waits only when stop returns true: a forced stop of an already stopped group returns
		// false and skips the wait, while a non-forced call always stops and waits for stopped
		// (4). The result is always true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			187,
			129,
			67,
			110,
			109,
			109,
			124,
			112,
			205,
			105,
			103,
			143,
			135,
			110,
			110,
			110,
			116,
			113,
			206
		})]
		public virtual bool stopSynchrone(bool aForce)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("stopSynchrone");
				cTraceBuffer.appendDescr(ATTR_STATE, new string[]
				{
					this.getStateInString()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (this.stop(aForce))
			{
				global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter cStateWaiter = new global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter(this, 4, 60000L);
				cStateWaiter.execWaiting();
				if (this.pTracer.isTraceDebugOn())
				{
					global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("stopSynchrone");
					cTraceBuffer.appendDescr("duration", cStateWaiter.getDuration());
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			return true;
		}

		// Allowed only from stopped (4) or locked (22), and only when not unpublished; otherwise a
		// CCommException with ERR_CONFIG is thrown before anything changes. The wait limit grows
		// with the initial number of entries: 3 entries with a sequence timeout of 20000 give
		// 60000.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			231,
			162,
			112,
			109,
			109,
			124,
			112,
			205,
			244,
			69,
			117,
			39,
			135,
			207,
			105,
			148,
			28,
			167,
			175,
			136,
			141,
			142,
			232,
			69,
			176,
			168,
			115,
			110,
			110,
			117,
			112,
			112,
			111,
			113,
			206
		})]
		internal virtual bool startSynchrone()
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("startSynchrone");
				cTraceBuffer.appendDescr(ATTR_STATE, new string[]
				{
					this.getStateInString()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (!this.isState(4) && !this.isState(22))
			{
				string poolResources = this.getPoolResources().getMessage("error.adm.cant.start", new object[]
				{
					this.getAliasSecure()
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, poolResources);
			}
			if (this.isUnPublished())
			{
				string message = this.getPoolResources().getMessage("error.adm.not.unpublished", new object[]
				{
					global::System.Object.ReferenceEquals(this.getEntriesDef(), null) ? "Unknown" : this.getEntriesDef().getAdxFolderFullId()
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, message);
			}
			this.start();
			long poolSequenceTimeOut = this.getConfig().getPoolSequenceTimeOut();
			int initialNbEntries = this.getEntriesDef().getInitialNbEntries();
			// The count is widened to long before multiplying, so a large count times a large
			// timeout does not wrap at int range.
			long timeOut = (long)initialNbEntries * poolSequenceTimeOut;
			// The wait ends on either started or stopped, per WANTED_STATES_START.
			global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter cStateWaiter = new global::com.lornetro.x3.comm.client.lornetro.pool.CStateWaiter(this, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.WANTED_STATES_START, timeOut);
			cStateWaiter.execWaiting();
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("startSynchrone");
				cTraceBuffer.appendDescr("duration", cStateWaiter.getDuration());
				cTraceBuffer.appendDescr("timeOut", timeOut);
				cTraceBuffer.appendDescr("initialNbEntries", initialNbEntries);
				cTraceBuffer.appendDescr("SequenceTimeOut", poolSequenceTimeOut);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return true;
		}

		// Clears the supervisor's retry delay when a supervisor exists; after dispose it does
		// nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			43,
			66,
			105,
			142
		})]
		public virtual void killStartPending()
		{
			if (!global::System.Object.ReferenceEquals(this.pSupervisor, null))
			{
				this.pSupervisor.razStartDelayBeforeRetryOpen();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1178)]
		protected internal virtual int getRemoteProtocolNum()
		{
			return this.getEntries().getRemoteProtocolNum();
		}

		// True only for auto-start groups whose supervisor has a retry delay set; a group without
		// auto start never reports a pending start.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1265)]
		public virtual bool hasStartPending()
		{
			return this.isAutoStart() && this.hasStartDelayBeforeRetryOpen();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1384)]
		internal virtual bool isStarted()
		{
			return this.isState(2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1400)]
		internal virtual bool isStopped()
		{
			return this.isState(4);
		}

		// Three checks run in order, each throwing CANT_LAUNCH: the state must be started, the
		// group must not be empty with a maximum of 0 entries, and a reserved group refuses
		// anonymous requests. An empty group with a maximum of 5 passes the second check. The
		// entries logger is then attached and the reply comes from waitReplyFrom with the
		// distributor.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			18,
			130,
			105,
			117,
			115,
			26,
			199,
			239,
			70,
			123,
			117,
			106,
			115,
			17,
			199,
			239,
			70,
			201,
			110,
			117,
			39,
			135,
			239,
			74,
			141
		})]
		internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CLornetroPoolReply sendActionCallRemote(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolRequest aRequest)
		{
			if (!this.isAvailable())
			{
				string poolResources = this.getPoolResources().getMessage("error.pool.entries.unavailable", new object[]
				{
					aRequest.getSpgmId(),
					this.getAlias(),
					this.getStateInString(),
					global::System.Convert.ToString((long)this.getEntries().size())
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_LAUNCH, poolResources);
			}
			if (this.getEntries().size() == 0 && this.getEntriesDef().getMaxNbEntries() == 0)
			{
				string message = this.getPoolResources().getMessage("error.pool.entries.noentries", new object[]
				{
					aRequest.getSpgmId(),
					this.getAlias(),
					this.getStateInString(),
					global::System.Convert.ToString((long)this.getEntriesDef().getMaxNbEntries())
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_LAUNCH, message);
			}
			if (aRequest.isAnonymousResquest() && this.getEntriesDef().isReserved())
			{
				string message = this.getPoolResources().getMessage("error.pool.no.anonymous.request", new object[]
				{
					this.getAlias()
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.CANT_LAUNCH, message);
			}
			aRequest.setLogger(this.getEntriesLogger());
			return aRequest.waitReplyFrom(this.pDistributor);
		}

		// Applies a new definition element. The trace client is dropped before the definition
		// changes and rebuilt after, since buildTraceCli reads it from the definition, and the
		// context is rebuilt too. The group restarts only if it was started before and the new
		// definition is auto start.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			163,
			66,
			168,
			112,
			109,
			109,
			115,
			112,
			205,
			115,
			233,
			71,
			104,
			244,
			70,
			135,
			141,
			100,
			238,
			71,
			231,
			70,
			167,
			115,
			110,
			110,
			111,
			111,
			116,
			113,
			206,
			108,
			136
		})]
		public virtual void updateDef(global::com.lornetro.util.xml.CLDomElement aElementDef)
		{
			// Captured before the stop below, because afterwards the state is no longer started.
			bool wasStarted = this.isStarted();
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("updateDef");
				cTraceBuffer.appendDescr("isStopped", this.isStopped());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// A group that is stopped or still in the created state is left as is; any other state
			// is stopped without force.
			if (!this.isStopped() && !this.isState(11))
			{
				this.stopSynchrone(false);
			}
			string oldAlias = this.getAlias();
			// The alias change is detected before update by reading the alias from the element; a
			// null alias there counts as changed.
			bool newAlias = !oldAlias.Equals((object)global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesDef.readAlias(aElementDef));
			this.disposeTraceCli();
			this.pEntriesDef.update(aElementDef);
			if (newAlias)
			{
				// The father pool is told, with the old alias, only when the alias changed.
				this.getFatherPool().updateOnePoolEntriesAlias(this, oldAlias);
			}
			this.initTraceCli();
			this.initPoolEntriesContext();
			if (this.pTracer.traceLevelFilter(9))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("updateDef");
				cTraceBuffer.appendDescr("NewAlias", newAlias);
				cTraceBuffer.appendDescr("isStarted", wasStarted);
				cTraceBuffer.appendDescr("isAutoStart()", this.isAutoStart());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (wasStarted && this.isAutoStart())
			{
				this.startSynchrone();
			}
		}

		// The trace client comes first, so later steps use its tracer, then the config, the
		// context built from that config, the logger, the entries list, the supervisor and the
		// distributor. Auto start comes last because start() calls the supervisor.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			78,
			162,
			135,
			112,
			38,
			235,
			69,
			167,
			136,
			153,
			153,
			184,
			135,
			105,
			136
		})]
		private void initPoolEntries(global::com.lornetro.util.logging.IActivityConfig actCfg, global::evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient aType)
		{
			this.initTraceCli();
			this.pEntriesConfig = this.newPoolEntriesConfig(this, this.getId(), this.getFatherPool().getPoolConfig());
			this.initPoolEntriesContext();
			this.initPoolEntriesLogger(actCfg);
			this.pEntries = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries(this, this, this.getId());
			this.pSupervisor = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadSupervisor(this, this.getId(), aType);
			this.pDistributor = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadDistributor(this, this.getId());
			this.logPoolEntriesNew();
			if (this.isAutoStart())
			{
				this.start();
			}
		}

		// Returns NODELAY once the supervisor is gone, as after dispose.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			99,
			98,
			118,
			38
		})]
		public virtual long getStartPendingDelay()
		{
			long result;
			if (global::System.Object.ReferenceEquals(this.pSupervisor, null))
			{
				result = global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadSupervisor.NODELAY;
			}
			else
			{
				result = this.pSupervisor.getStartPendingDelay();
			}
			return result;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1273)]
		internal virtual bool hasTraceCli()
		{
			return !global::System.Object.ReferenceEquals(this.pTraceCli, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1351)]
		internal virtual bool isAutoStart()
		{
			return this.pEntriesDef.isAutoStart();
		}

		// Forced stop that keeps dispose going: a mapped Java exception is printed to standard
		// output instead of propagating, and when the mapping yields null the original exception
		// is rethrown.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			191,
			66,
			191,
			1,
			3,
			98,
			145
		})]
		private void stopBeforeDispose()
		{
			try
			{
				this.stopSynchrone(true);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				global::java.lang.System.@out.print(global::com.lornetro.util.CException.eInString(e));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			254,
			130,
			107
		})]
		internal virtual void setStateDeleted()
		{
			this.setState(13);
		}

		// Does nothing without a trace client; otherwise destroys all its channels and points the
		// tracer back to the father pool's tracer, so tracing continues through the parent.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			142,
			66,
			105,
			108,
			104,
			148
		})]
		private void disposeTraceCli()
		{
			if (this.hasTraceCli())
			{
				this.pTraceCli.destroyAllChanels();
				this.pTraceCli = null;
				this.setTracer(this.getFatherPool().getTracer());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1114)]
		protected internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CLornetroPool getFatherPool()
		{
			return (global::com.lornetro.x3.comm.client.lornetro.pool.CLornetroPool)this.getFatherBase();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1236)]
		internal virtual bool hasEntriesDef()
		{
			return !global::System.Object.ReferenceEquals(this.getEntriesDef(), null);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1074)]
		internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesContext getContext()
		{
			return this.pEntriesContext;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1081)]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries getEntries()
		{
			return this.pEntries;
		}

		// The unpublished flag wins over any state. Codes without a case give the number plus
		// "_???", so 99 gives "99_???".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			214,
			130,
			105,
			180,
			191,
			109,
			148,
			148,
			180,
			148,
			180,
			148,
			148,
			180,
			148,
			148,
			148,
			148,
			180
		})]
		internal virtual string stateToString(int aState)
		{
			if (this.isUnPublished())
			{
				return this.getPoolResources().getLabel("state.unpublished");
			}
			switch (aState)
			{
			case 0:
				return this.getPoolResources().getLabel("state.inited");
			case 1:
				return this.getPoolResources().getLabel("state.starting");
			case 2:
				return this.getPoolResources().getLabel("state.started");
			case 3:
				return this.getPoolResources().getLabel("state.stoping");
			case 4:
				return this.getPoolResources().getLabel("state.stopped");
			case 11:
				return this.getPoolResources().getLabel("state.created");
			case 12:
				return this.getPoolResources().getLabel("state.updated");
			case 13:
				return this.getPoolResources().getLabel("state.deleted");
			case 21:
				return this.getPoolResources().getLabel("state.locking");
			case 22:
				return this.getPoolResources().getLabel("state.locked");
			case 23:
				return this.getPoolResources().getLabel("state.unlocking");
			case 24:
				return this.getPoolResources().getLabel("state.unlocked");
			case 31:
				return this.getPoolResources().getLabel("state.unavailable");
			default:
				return aState.ToString() + "_???";
			}
		}

		// False when the supervisor is null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1255)]
		internal virtual bool hasStartDelayBeforeRetryOpen()
		{
			return !global::System.Object.ReferenceEquals(this.pSupervisor, null) && this.pSupervisor.hasStartDelayBeforeRetryOpen();
		}

		// The client may be absent, which hasTraceCli checks; the tracer is replaced only when a
		// client exists and has a default channel, otherwise the current tracer stays.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			64,
			66,
			248,
			70,
			118,
			148
		})]
		private void initTraceCli()
		{
			this.pTraceCli = this.buildTraceCli(this.pEntriesDef, global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.sEntriesCounter);
			if (this.hasTraceCli() && this.pTraceCli.hasDefaultChanel())
			{
				this.setTracer(this.pTraceCli.getDefaultChanel());
			}
		}

		// Builds a config from this group's id and the father pool's config.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			23,
			66,
			126
		})]
		protected internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesConfig newPoolEntriesConfig(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries aPoolEntries, string aId, global::com.lornetro.util.CConfigBase aPoolConfig)
		{
			return new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesConfig(this, this.getId(), this.getFatherPool().getPoolConfig());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			69,
			66,
			191,
			0
		})]
		private void initPoolEntriesContext()
		{
			// Built from the definition serialized at this moment, so it has to be rebuilt
			// whenever the definition changes, as updateDef does.
			this.pEntriesContext = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesContext(this, this.getId(), this.getSerializedDef(), this.pEntriesConfig);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			67,
			130,
			110
		})]
		protected internal virtual void initPoolEntriesLogger(global::com.lornetro.util.logging.IActivityConfig actCfg)
		{
			this.pEntriesLogger = new global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesLogger(this, actCfg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			27,
			162,
			117,
			39,
			135,
			143
		})]
		private void logPoolEntriesNew()
		{
			string message = this.getPoolResources().getLabel("log.pool.entries.new", new object[]
			{
				this.getAlias()
			});
			this.getFatherPool().logPoolAction(message);
		}

		// Sets starting (1) and asks the supervisor for started with no state check, unlike
		// startSynchrone; the start counter grows on every call.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			234,
			66,
			135,
			140,
			111
		})]
		internal virtual bool start()
		{
			this.setStateStarting();
			this.pSupervisor.setStateStarted();
			this.pNbStart++;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1187)]
		internal virtual string getSerializedDef()
		{
			return this.pEntriesDef.serialize();
		}

		// Passes the counter into the serialized trace definition and wraps any mapped Java
		// exception in a CException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			159,
			98,
			99,
			38,
			159,
			2,
			98
		})]
		private global::com.lornetro.tracecli.CTraceCli buildTraceCli(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesDef aEntriesDef, int aEntriesCounter)
		{
			global::com.lornetro.tracecli.CTraceCli result;
			try
			{
				result = global::com.lornetro.tracecli.CTraceCliFactory.buildTraceCli(aEntriesDef.getSerializedTraceDef(aEntriesCounter));
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				throw new global::com.lornetro.util.CException(e);
			}
			return result;
		}

		// Goes through the synchronized getState, so each check reads the current value.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1391)]
		internal virtual bool isState(int aState)
		{
			return this.getState() == aState;
		}

		// Falls back to the id when the definition is null, as after dispose, so error messages
		// can still name the group.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1060)]
		internal virtual string getAliasSecure()
		{
			if (this.hasEntriesDef())
			{
				return this.getEntriesDef().getAlias();
			}
			return this.getId();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			250,
			130,
			107
		})]
		internal virtual void setStateLocking()
		{
			this.setState(21);
		}

		// Only from started (2); otherwise throws ERR_CONFIG. Sets locking (21) and asks the
		// supervisor for locked.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			41,
			130,
			234,
			69,
			117,
			39,
			135,
			175,
			135,
			140
		})]
		internal virtual bool @lock()
		{
			if (!this.isState(2))
			{
				string poolResources = this.getPoolResources().getMessage("error.adm.cant.lock", new object[]
				{
					this.getAliasSecure()
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, poolResources);
			}
			this.setStateLocking();
			this.pSupervisor.setStateLocked();
			return true;
		}

		// Same test as isStarted: only the started state accepts requests.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1361)]
		internal virtual bool isAvailable()
		{
			return this.isState(2);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1107)]
		internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.IPoolEntriesLogger getEntriesLogger()
		{
			return this.pEntriesLogger;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			0,
			130,
			104
		})]
		internal virtual void setState(int aState)
		{
			this.pState = aState;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			248,
			130,
			106
		})]
		internal virtual void setStateStarting()
		{
			this.setState(1);
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1412)]
		public virtual bool isUnPublished()
		{
			return this.pIsUnpublished;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1067)]
		internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesConfig getConfig()
		{
			return this.pEntriesConfig;
		}

		// Skips every check: sets stopping (3) and asks the supervisor for stopped, from any
		// state.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			195,
			162,
			135,
			140
		})]
		internal virtual bool stopAlways()
		{
			this.setStateStoping();
			this.pSupervisor.setStateStopped();
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			246,
			130,
			106
		})]
		internal virtual void setStateStoping()
		{
			this.setState(3);
		}

		// Only a forced stop checks the state: stop(true) on a stopped group returns false and
		// counts nothing, while stop(false) on the same group still counts and goes through
		// stopAlways.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			198,
			129,
			67,
			109,
			131,
			111
		})]
		public virtual bool stop(bool aForce)
		{
			if (aForce)
			{
				if (this.isState(4))
				{
					return false;
				}
			}
			this.pNbStop++;
			return this.stopAlways();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			238,
			130,
			107
		})]
		internal virtual void setStateUnlocking()
		{
			this.setState(23);
		}

		// Only from locked (22); otherwise throws ERR_CONFIG. Sets unlocking (23) and asks the
		// supervisor to unlock.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			178,
			66,
			235,
			69,
			117,
			39,
			135,
			175,
			135,
			140
		})]
		internal virtual bool unlock()
		{
			if (!this.isState(22))
			{
				string poolResources = this.getPoolResources().getMessage("error.adm.cant.unlock", new object[]
				{
					this.getAliasSecure()
				});
				throw new global::com.lornetro.x3.comm.util.CCommException(global::com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, poolResources);
			}
			this.setStateUnlocking();
			this.pSupervisor.setStateUnlocked();
			return true;
		}

		// Writes alias, numeric state and its label, and the start-pending flag; the delay
		// attribute appears only when a start is pending. The entries list is then nested under
		// this element as a listentries child.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			179,
			130,
			206,
			114,
			114,
			242,
			69,
			104,
			109,
			100,
			104,
			38,
			198,
			110
		})]
		public override global::com.lornetro.util.xml.CLDomElement addDescrInDOM(global::com.lornetro.util.xml.CLDomElement aDescrElement)
		{
			global::com.lornetro.util.xml.CLDomElement cLDomElement = base.addDescrInDOM(aDescrElement, "poolentries");
			cLDomElement.setAttribute(ATTR_ALIAS, this.getAlias());
			cLDomElement.setAttribute(ATTR_STATE, this.getState());
			cLDomElement.setAttribute(ATTR_STATELIB, this.getStateInString());
			bool startPending = this.hasStartPending();
			cLDomElement.setAttribute(ATTR_STARTPENDING, startPending);
			if (startPending)
			{
				cLDomElement.setAttribute(ATTR_STARTPENDING_DELAY, this.getStartPendingDelay());
			}
			this.pEntries.addDescrInDOM(cLDomElement);
			return cLDomElement;
		}

		// Adds the trace client and auto start flags, then the start-pending flag with the delay
		// only when pending, then the entries size.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			172,
			162,
			105,
			146,
			114,
			104,
			104,
			102,
			100,
			104,
			38,
			166,
			110
		})]
		public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "hasTraceCli", this.hasTraceCli());
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "isAutoStart", this.isAutoStart());
			bool startPending = this.hasStartPending();
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, ATTR_STARTPENDING, startPending);
			if (startPending)
			{
				global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, ATTR_STARTPENDING_DELAY, this.getStartPendingDelay());
			}
			this.pEntries.addDescrInSB(aSB);
			return aSB;
		}

		// Same content as the string form, with the state label in place of the auto start flag.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			166,
			162,
			105,
			243,
			69,
			124,
			104,
			110,
			100,
			147,
			110
		})]
		public override global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr("hasTraceCli", this.hasTraceCli());
			aTB.appendDescr(ATTR_STATELIB, new string[]
			{
				this.getStateInString()
			});
			bool startPending = this.hasStartPending();
			aTB.appendDescr(ATTR_STARTPENDING, startPending);
			if (startPending)
			{
				aTB.appendDescr(ATTR_STARTPENDING_DELAY, this.getStartPendingDelay());
			}
			this.pEntries.addDescrInTB(aTB);
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			144,
			66,
			111
		})]
		internal virtual void disposeOneEntry(global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry aEntry)
		{
			this.pEntries.disposeOneEntry(aEntry);
		}

		// Uses the POOLCN channel of the dedicated trace client when present, otherwise the null
		// tracer instance.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			139,
			98,
			123,
			148
		})]
		internal virtual global::com.lornetro.tracecli.ITracer getLornetroClientTracer()
		{
			global::com.lornetro.tracecli.ITracer result;
			if (this.hasTraceCli() && this.pTraceCli.hasChanel("POOLCN"))
			{
				result = this.pTraceCli.getChanel("POOLCN");
			}
			else
			{
				result = global::com.lornetro.tracecli.CTracerNull.getInstance();
			}
			return result;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1097)]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesContext getEntriesContext()
		{
			return this.pEntriesContext;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1126)]
		public override int getLengthOfDescr()
		{
			return base.getLengthOfDescr() + 32;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1131)]
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		public virtual int getNbCurrentEntries()
		{
			return this.pEntries.size();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1138)]
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		public virtual int getNbStart()
		{
			return this.pNbStart;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1143)]
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		public virtual int getNbStop()
		{
			return this.pNbStop;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1148)]
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		public virtual int getNbTotalEntries()
		{
			return this.pEntries.getNbTotalEntries();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1157)]
		internal virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntriesContext getOneCopyOfContext()
		{
			return this.getContext().getOneCopy();
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(1169)]
		public virtual global::com.lornetro.x3.comm.client.lornetro.pool.CPoolThreadExecutorPool getPoolExecutor()
		{
			return this.pPoolExecutor;
		}

		// Sums getTotalNbRequest over the entries by iterating the vector directly, without the
		// vector lock; an empty list gives 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			93,
			130,
			99,
			127,
			7,
			106,
			99
		})]
		[global::com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute(new object[]
		{
			(byte)64,
			"Lcom/lornetro/x3/comm/util/jmx/JmxGenerate;"
		})]
		public virtual int getTotalCurrentNbRequest()
		{
			int total = 0;
			global::java.util.Iterator iterator = global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.CEntries.getEntriesVector(this.pEntries).iterator();
			while (iterator.hasNext())
			{
				global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry cPoolEntry = (global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntry)iterator.next();
				total += cPoolEntry.getTotalNbRequest();
			}
			return total;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1245)]
		internal virtual bool hasFatherPool()
		{
			return this.hasFather();
		}

		// True in the started or starting state.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1370)]
		internal virtual bool isGoingToStart()
		{
			return this.isStarted() || this.isState(1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1377)]
		internal virtual bool isLocked()
		{
			return this.isState(22);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(1407)]
		internal virtual bool isUnAvailable()
		{
			return this.isState(31);
		}

		// Traces the entry count when debug tracing is on, then marks every entry with e;
		// purgeOnErrorEntries can later remove those entries.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			4,
			98,
			110,
			109,
			109,
			120,
			112,
			173,
			111
		})]
		internal virtual void setOnError(global::com.lornetro.x3.comm.util.CCommException e)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("setOnError");
				cTraceBuffer.appendDescr("nbEntries", this.getEntries().size());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			this.getEntries().setOnError(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			252,
			130,
			107
		})]
		internal virtual void setStateLocked()
		{
			this.setState(22);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			244,
			130,
			106
		})]
		internal virtual void setStateStopped()
		{
			this.setState(4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			242,
			130,
			107
		})]
		internal virtual void setStateUnavailable()
		{
			this.setState(31);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			240,
			130,
			107
		})]
		internal virtual void setStateUnlocked()
		{
			this.setState(24);
		}

		// One-way: nothing in this class resets the flag.
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			237,
			162,
			104
		})]
		public virtual void setUnPublished()
		{
			this.pIsUnpublished = true;
		}

		// Maps a state code to an action label: 2 gives the adm.stop label, 4 gives adm.start, 22
		// gives adm.lock and 24 gives adm.unlock; any other code gives an empty string.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			157,
			146,
			162,
			159,
			4,
			148,
			148,
			148,
			148
		})]
		internal virtual string wantedStateToActionLabel(int aState)
		{
			if (aState != 2)
			{
				if (aState != 4)
				{
					if (aState == 22)
					{
						return this.getPoolResources().getLabel("adm.lock");
					}
					if (aState == 24)
					{
						return this.getPoolResources().getLabel("adm.unlock");
					}
				}
				else
				{
					return this.getPoolResources().getLabel("adm.start");
				}
			}
			else
			{
				return this.getPoolResources().getLabel("adm.stop");
			}
			return "";
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]
		{
			158,
			230,
			167,
			237,
			73,
			231,
			160,
			76
		})]
		static CPoolEntries()
		{
			// ID_ALL_POOLENTRIES becomes the one-character string "*".
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.ID_ALL_POOLENTRIES = global::java.lang.String.valueOf('*');
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.sEntriesCounter = 0;
			global::com.lornetro.x3.comm.client.lornetro.pool.CPoolEntries.WANTED_STATES_START = new int[]
			{
				2,
				4
			};
		}

		// Explicit interface member that forwards to this.toStringDescr().
		string global::com.lornetro.util.IDescriber.toStringDescr()
		{
			return this.toStringDescr();
		}
	}
}
