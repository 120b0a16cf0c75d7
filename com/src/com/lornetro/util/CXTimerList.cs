/*
 * Keeps a fixed-capacity array of CXTimer objects that all measure from one shared time reference,
 * and hands the slots out one at a time. The first pNbStaticTimers slots hold timers supplied
 * through loadStaticTimers. resetStaticTimers rewinds every static timer to a new reference and
 * clears the slots after them, so the list can be reused for another run. getNew fills the next
 * free slot and starts its timer, while sortByStartAt and descrToString read the started timers
 * back in start order. Calling loadStaticTimers sets the free index back to the static count, so
 * timers handed out before it drop out of the list.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	public class CXTimerList : java.lang.Object
	{
		/// <summary>
		/// Overridable factory used by getNew and loadStaticTimers, so a subclass can return its
		/// own CXTimer type.
		/// </summary>
		[LineNumberTable(100)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CXTimer newTimer(String aName, long pTimeRef)
		{
			return new CXTimer(aName, pTimeRef);
		}

		/// <summary>
		/// With capacity 4 and four timers handed out, pFirstFreeIdx is 4, so this returns false.
		/// </summary>
		[LineNumberTable(85)]
		public virtual bool hasFreeIdx()
		{
			return this.pFirstFreeIdx < this.pTimers.Length;
		}

		/// <summary>
		/// Gives an unnamed timer to callers when the list is full; it is never stored in pTimers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(105)]
		protected internal virtual CXTimer newTimer()
		{
			return new CXTimer();
		}

		/// <summary>
		/// When the list is full, the caller gets a fresh timer from newTimer() that is neither
		/// stored nor started, so it never shows in sortByStartAt. Otherwise the named timer takes
		/// slot pFirstFreeIdx, the index moves on by one and the timer is started.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			115,
			130,
			114,
			111,
			111,
			111,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXTimer getNew(String aName, bool aStart)
		{
			CXTimer result;
			if (!this.hasFreeIdx())
			{
				result = this.newTimer();
			}
			else
			{
				CXTimer cxtimer = this.newTimer(aName, this.pTimeRef);
				this.pTimers[this.pFirstFreeIdx] = cxtimer;
				this.pFirstFreeIdx++;
				cxtimer.start();
				result = cxtimer;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			107,
			130,
			115,
			108,
			106,
			20,
			199,
			120,
			237,
			71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXTimer[] sortByStartAt()
		{
			java.util.ArrayList arrayList = new java.util.ArrayList(this.pTimers.Length);
			int idx = 0;
			// Only slots below pFirstFreeIdx are read; null slots, left by setTimer or by a short
			// static load, and timers not started are skipped.
			while (idx < this.pFirstFreeIdx)
			{
				CXTimer cxtimer = this.pTimers[idx];
				if (cxtimer != null && cxtimer.isStarted())
				{
					arrayList.add(cxtimer);
				}
				idx++;
			}
			CXTimer[] array = (CXTimer[])arrayList.toArray(new CXTimer[arrayList.size()]);
			// Sorts by ascending start time; java.util.Arrays.sort on objects is stable, so timers
			// with equal start times keep their slot order.
			java.util.Arrays.sort(array, new CXTimerList.StartAtComparator(this));
			return array;
		}

		/// <summary>
		/// aMaxTimers fixes the capacity for the life of the list; with zero, getNew always returns
		/// unstored timers.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			233,
			55,
			137,
			136,
			232,
			70,
			104,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXTimerList(int aMaxTimers, long aTimeRef) : base()
		{
			this.pTimeRef = 0L;
			this.pFirstFreeIdx = 0;
			this.pNbStaticTimers = 0;
			this.pTimeRef = aTimeRef;
			this.pTimers = new CXTimer[aMaxTimers];
		}

		/// <summary>
		/// Copies the first entries of aStaticTimer into the leading slots, resets each to pTimeRef
		/// and nulls every other slot. Example: capacity 5 and two static timers fill slots 0 and
		/// 1, null slots 2 to 4, and set the free index to 2.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			111,
			108,
			105,
			106,
			106,
			101,
			155,
			118,
			109,
			106,
			99,
			234,
			55,
			234,
			76,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void loadStaticTimers(CXTimer[] aStaticTimer)
		{
			// A null array counts as no static timers: no slot is touched, and only the free index
			// goes back to 0.
			this.pNbStaticTimers = ((aStaticTimer != null) ? aStaticTimer.Length : 0);
			if (this.pNbStaticTimers != 0)
			{
				int nbTimers = this.pTimers.Length;
				for (int i = 0; i < nbTimers; i++)
				{
					if (i < this.pNbStaticTimers)
					{
						CXTimer cxtimer = aStaticTimer[i];
						// With Java assertions on, a null entry throws AssertionError; with them
						// off, it is replaced by a placeholder timer named "BadStaticTimer".
						if (!CXTimerList.assertionsDisabled && cxtimer == null)
						{
							string message = "Load timer list - Unexpected null timer";
							throw new java.lang.AssertionError(message);
						}
						if (cxtimer == null)
						{
							cxtimer = this.newTimer("BadStaticTimer", this.pTimeRef);
						}
						// The reset makes every static timer measure from the list's own
						// reference.
						cxtimer.reset(this.pTimeRef);
						this.pTimers[i] = cxtimer;
					}
					else
					{
						this.pTimers[i] = null;
					}
				}
			}
			this.pFirstFreeIdx = this.pNbStaticTimers;
		}

		/// <summary>
		/// Moves the list to aTimeRef: static timers are reset to it, later slots are cleared and
		/// the free index returns to the static count, so the next getNew reuses the first
		/// non-static slot.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			104,
			105,
			103,
			106,
			106,
			107,
			99,
			234,
			59,
			231,
			71,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void resetStaticTimers(long aTimeRef)
		{
			this.pTimeRef = aTimeRef;
			int nbTimers = this.pTimers.Length;
			for (int i = 0; i < nbTimers; i++)
			{
				if (i < this.pNbStaticTimers)
				{
					CXTimer cxtimer = this.pTimers[i];
					if (cxtimer != null)
					{
						cxtimer.reset(aTimeRef);
					}
				}
				else
				{
					this.pTimers[i] = null;
				}
			}
			this.pFirstFreeIdx = this.pNbStaticTimers;
		}

		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getElapseMs()
		{
			// Treats pTimeRef as a System.nanoTime reading; the integer division truncates, so
			// 2,500,000 ns elapsed gives 2 ms.
			return (global::java.lang.System.nanoTime() - this.pTimeRef) / 1000000L;
		}

		[LineNumberTable(75)]
		public virtual int getMaxTimers()
		{
			return this.pTimers.Length;
		}

		[LineNumberTable(80)]
		public virtual int getFirstFreeIdx()
		{
			return this.pFirstFreeIdx;
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			120
		})]
		public virtual void setTimer(int aIdx, CXTimer aTimer)
		{
			// Out-of-range indices are ignored. The free index does not move, so a timer put at or
			// beyond it is overwritten by the next getNew and is not seen by sortByStartAt.
			if (aIdx >= 0 && aIdx < this.pTimers.Length)
			{
				this.pTimers[aIdx] = aTimer;
			}
		}

		[LineNumberTable(95)]
		public virtual CXTimer getTimer(int aIdx)
		{
			// Returns null for negative indices, indices above the free index, or indices at or
			// past capacity.
			return (aIdx < 0 || aIdx > this.pFirstFreeIdx || aIdx >= this.pTimers.Length) ? null : this.pTimers[aIdx];
		}

		[LineNumberTable(120)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXTimer startNew(String aName)
		{
			return this.getNew(aName, true);
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			98,
			104,
			103,
			100,
			104,
			101,
			105,
			110,
			238,
			60,
			231,
			72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string descrToString()
		{
			// Entries come in start order, one description per line.
			CXTimer[] array = this.sortByStartAt();
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					CXTimer cxtimer = array[i];
					if (cxtimer.isStarted())
					{
						// A newline goes before each entry after the first, so the result has no
						// trailing newline and is empty when no timer is started.
						if (i > 0)
						{
							stringBuilder.append('\n');
						}
						stringBuilder.append(cxtimer.descrToString());
					}
				}
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(9)]
		static CXTimerList()
		{
			// Reads the class's Java assertion status once; it decides whether loadStaticTimers
			// asserts on null entries.
			CXTimerList.assertionsDisabled = !ikvm.@internal.ClassLiteral<CXTimerList>.Value.desiredAssertionStatus();
		}

		private CXTimer[] pTimers;

		/// <summary>
		/// The shared reference passed to every timer created or reset here, and the base for
		/// getElapseMs.
		/// </summary>
		private long pTimeRef;

		/// <summary>
		/// The next slot getNew fills; also the upper bound of the slots that sortByStartAt reads.
		/// </summary>
		private int pFirstFreeIdx;

		/// <summary>
		/// The number of leading slots that resetStaticTimers keeps and resets instead of clearing.
		/// </summary>
		private int pNbStaticTimers;

		[Modifiers(Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
		internal static bool assertionsDisabled;

		/// <summary>
		/// Orders timers by getStartAtNano, earliest first.
		/// </summary>
		[Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/lornetro/util/CXTimer;>;")]
		[EnclosingMethod(null, "sortByStartAt", "()[Lcom.lornetro.util.CXTimer;")]
		internal class StartAtComparator : java.lang.Object, global::java.util.Comparator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(152)]
			public virtual int compare(CXTimer aFirst, CXTimer aSecond)
			{
				// Comparing boxed Long values gives the sign without subtracting the two long
				// values, which could overflow.
				global::java.lang.Long @long = new global::java.lang.Long(aFirst.getStartAtNano());
				return @long.compareTo(new global::java.lang.Long(aSecond.getStartAtNano()));
			}

			[LineNumberTable(149)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StartAtComparator(CXTimerList aOwner)
			{
				this.pOwner = aOwner;
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal CXTimerList pOwner;

			/// <summary>
			/// Untyped entry point used by Arrays.sort; it casts both arguments and forwards to the
			/// typed compare.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[LineNumberTable(149)]
			public virtual int compare(object aFirst, object aSecond)
			{
				return this.compare((CXTimer)aFirst, (CXTimer)aSecond);
			}

			/// <summary>
			/// These forward to the default methods of java.util.Comparator, with this comparator
			/// applied first.
			/// </summary>
			[HideFromJava]
			public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator other)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, other);
			}

			[HideFromJava]
			public virtual global::java.util.Comparator reversed()
			{
				return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

			[HideFromJava]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor, global::java.util.Comparator keyComparator)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor, keyComparator);
			}

			[HideFromJava]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function keyExtractor)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor);
			}

			[HideFromJava]
			public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction keyExtractor)
			{
				return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, keyExtractor);
			}

			[HideFromJava]
			public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction keyExtractor)
			{
				return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, keyExtractor);
			}

			[HideFromJava]
			public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction keyExtractor)
			{
				return global::java.util.Comparator.__nf585929e0bbd59de4c59f838(this, keyExtractor);
			}

			/// <summary>
			/// Equality is by reference identity.
			/// </summary>
			bool global::java.util.Comparator.equals(object obj)
			{
				return java.lang.Object.instancehelper_equals(this, obj);
			}
		}
	}
}
