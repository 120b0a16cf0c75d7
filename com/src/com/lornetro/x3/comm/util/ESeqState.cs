/*
 * Lifecycle states for a sequence, written as a Java-style enum. Each constant carries a rank that
 * orders the lifecycle separately from its ordinal: INITIALIZED 0, STARTED 1, ENDED 2, CLEANING 3,
 * CLEANED 4, FINALIZED 5. isEnded tests for exactly ENDED, while isEndedOrMore compares ranks.
 * CSequenceDescriptor relies on isEnded both to stamp end times and to decide cleanup.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.lang;

namespace com.lornetro.x3.comm.util
{
	[Serializable]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/util/ESeqState;>;")]
	[SourceFile("CSequenceCleaner.java")]
	internal sealed class ESeqState : java.lang.Enum
	{
		/// <summary>
		/// Ordinals follow declaration order, which is alphabetical by name. The rank follows the
		/// lifecycle instead, so the two differ: ENDED has ordinal 2 and rank 2, but FINALIZED has
		/// ordinal 3 and rank 5.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158, 225, 194, 107,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(I)V")]
		private ESeqState(string aEnumName, int aOrdinal, int aRank) : base(aEnumName, aOrdinal)
		{
			this.pRank = aRank;
			GC.KeepAlive(this);
		}

		[LineNumberTable((ushort)687)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ESeqState[] values()
		{
			// Returns a copy so callers cannot reorder the shared array. The order is ordinal
			// order, CLEANED first and STARTED last, not rank order.
			return (ESeqState[])ESeqState.pValues.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)687)]
		public static ESeqState valueOf(string name)
		{
			// The name must match a constant exactly, as in "ENDED". Java's Enum.valueOf throws
			// IllegalArgumentException for an unknown name.
			return (ESeqState)java.lang.Enum.valueOf(ClassLiteral<ESeqState>.Value, name);
		}

		[LineNumberTable(707)]
		internal bool isEnded()
		{
			return this == ESeqState.ENDED;
		}

		[LineNumberTable(714)]
		internal bool isEndedOrMore()
		{
			// Example: CLEANING has rank 3, which is at least ENDED's 2, so the result is true.
			// STARTED has rank 1, so the result is false. True for ENDED, CLEANING, CLEANED and
			// FINALIZED.
			return this.getRank() >= ESeqState.ENDED.getRank();
		}

		[LineNumberTable(700)]
		private int getRank()
		{
			return this.pRank;
		}

		[LineNumberTable(new byte[]
		{
			158, 225, 130, 71,
			110, 117, 113, 117
		})]
		[HideFromJava]
		static ESeqState()
		{
			// The second argument is the ordinal and the third is the lifecycle rank. pValues must
			// be built after all six constants exist.
			ESeqState.CLEANED = new ESeqState("CLEANED", 0, 4);
			ESeqState.CLEANING = new ESeqState("CLEANING", 1, 3);
			ESeqState.ENDED = new ESeqState("ENDED", 2, 2);
			ESeqState.FINALIZED = new ESeqState("FINALIZED", 3, 5);
			ESeqState.INITIALIZED = new ESeqState("INITIALIZED", 4, 0);
			ESeqState.STARTED = new ESeqState("STARTED", 5, 1);
			ESeqState.pValues = new ESeqState[]
			{
				ESeqState.CLEANED,
				ESeqState.CLEANING,
				ESeqState.ENDED,
				ESeqState.FINALIZED,
				ESeqState.INITIALIZED,
				ESeqState.STARTED
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESeqState CLEANED;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESeqState CLEANING;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESeqState ENDED;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESeqState FINALIZED;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESeqState INITIALIZED;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESeqState STARTED;

		private int pRank;

		[Signature("[Lcom/lornetro/x3/comm/util/ESeqState;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static ESeqState[] pValues;
	}
}
