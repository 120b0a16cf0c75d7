/*
 * Records one attempt at serving a pool request: its sequence number, the hash code of the pool
 * entry that served it, the reply obtained, a state, and the error pattern behind a failed
 * attempt. Each instance creates its own trace timer, and toString shows that timer's duration.
 * The nested ETryState supplies the two states a controller assigns after examining the reply. The
 * state stays null until setTryState is called. Equality is decided by entry hash code alone.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestTry : java.lang.Object
	{
		/// <summary>
		/// Created in the constructor and never replaced, so toString can read its duration on any
		/// constructed instance.
		/// </summary>
		private com.lornetro.tracecli.CTraceTimer pTraceTimer;

		/// <summary>
		/// Identifies the pool entry used; it is the only field that equals compares.
		/// </summary>
		private int pEntryHashCode;

		private com.lornetro.util.reply.CReply pReply;

		/// <summary>
		/// Attempt number as given by the caller; 0 until setNumber is called.
		/// </summary>
		private int pNumber;

		/// <summary>
		/// Error pattern that matched a failed reply; null until setWhy is called.
		/// </summary>
		private string pWhy;

		/// <summary>
		/// Null until setTryState is called, so toString and callers of getTryState must allow for
		/// a null state.
		/// </summary>
		private CPoolRequestTry.ETryState pState;

		[LineNumberTable(new byte[]
		{
			159,
			112,
			66,
			103,
			118,
			159,
			61,
			159,
			59
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string descr = "";
			if (this.getTryState() == null || this.getTryState() == CPoolRequestTry.ETryState.SUCCESSRETRY)
			{
				// Example: number 2, entry hash 77 and a timer duration of 15 give " Try 2: Entry
				// hashcode={77] - Time=[15]"; the null test comes first, so a try with no state is
				// formatted without error.
				descr = new java.lang.StringBuilder().append(" Try ").append(this.pNumber).append(": Entry hashcode={").append(this.getEntryHashCode()).append("] - Time=[").append(this.pTraceTimer.getDuration()).append("]").toString();
			}
			else
			{
				descr = new java.lang.StringBuilder().append(" Try ").append(this.pNumber).append(": Entry hashcode={").append(this.getEntryHashCode()).append("] - Time=[").append(this.pTraceTimer.getDuration()).append("]").toString();
			}
			return descr;
		}

		[LineNumberTable(113)]
		public virtual string getWhy()
		{
			return this.pWhy;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			233,
			33,
			232,
			71,
			136,
			168,
			200,
			232,
			80,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolRequestTry()
		{
			// The fields are reset to their defaults first, and the timer is created last, so
			// every instance owns a fresh timer.
			this.pTraceTimer = null;
			this.pReply = null;
			this.pNumber = 0;
			this.pWhy = null;
			this.pState = null;
			this.pTraceTimer = new com.lornetro.tracecli.CTraceTimer();
		}

		[LineNumberTable(68)]
		public virtual com.lornetro.tracecli.CTraceTimer getTraceTimer()
		{
			return this.pTraceTimer;
		}

		[LineNumberTable(new byte[]
		{
			159,
			119,
			98,
			104
		})]
		public virtual void setReply(com.lornetro.util.reply.CReply aReply)
		{
			this.pReply = aReply;
		}

		[LineNumberTable(89)]
		public virtual com.lornetro.util.reply.CReply getReply()
		{
			return this.pReply;
		}

		[LineNumberTable(76)]
		public virtual int getEntryHashCode()
		{
			return this.pEntryHashCode;
		}

		[LineNumberTable(101)]
		public virtual CPoolRequestTry.ETryState getTryState()
		{
			return this.pState;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			104
		})]
		public virtual void setNumber(int wNumber)
		{
			this.pNumber = wNumber;
		}

		[LineNumberTable(55)]
		public virtual int getNumber()
		{
			return this.pNumber;
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			162,
			104
		})]
		public virtual void setEntryHashCode(int aHashcode)
		{
			this.pEntryHashCode = aHashcode;
		}

		/// <summary>
		/// Compares entry hash codes only, so two tries on the same entry are equal whatever their
		/// number, reply or state. This overload takes CPoolRequestTry rather than overriding
		/// equals(Object), so it is chosen only when the argument's static type is CPoolRequestTry.
		/// A null argument throws a NullReferenceException.
		/// </summary>
		[LineNumberTable(85)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool equals(CPoolRequestTry aTry)
		{
			return aTry.getEntryHashCode() == this.getEntryHashCode();
		}

		/// <summary>
		/// Overwrites any earlier state; passing null returns the try to the unset state that
		/// toString also handles.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			104
		})]
		public virtual void setTryState(CPoolRequestTry.ETryState aFail)
		{
			this.pState = aFail;
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			98,
			104
		})]
		public virtual void setWhy(string name)
		{
			this.pWhy = name;
		}

		/// <summary>
		/// A Java-style enumeration with exactly two instances, each with an ordinal and a
		/// lower-case display name. States are compared by identity (==), as the controller and
		/// toString do.
		/// </summary>
		[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/client/lornetro/pool/CPoolRequestTry$ETryState;>;")]
		[Modifiers(Modifiers.Final | Modifiers.Enum | Modifiers.Public | Modifiers.Static)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Enum | Modifiers.Final)]
		[Serializable]
		public sealed class ETryState : java.lang.Enum
		{
			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Enum | Modifiers.Public)]
			internal static CPoolRequestTry.ETryState failRetry;

			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Enum | Modifiers.Public)]
			internal static CPoolRequestTry.ETryState successRetry;

			internal string name;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
			private static CPoolRequestTry.ETryState[] allValues;

			/// <summary>
			/// Mirrors the ordinals given in the static constructor: FAILRETRY is 0 and
			/// SUCCESSRETRY is 1.
			/// </summary>
			[HideFromJava]
			[Serializable]
			public enum __Enum : int
			{
				FAILRETRY,
				SUCCESSRETRY
			}

			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Enum | Modifiers.Public)]
			public static CPoolRequestTry.ETryState FAILRETRY
			{
				[HideFromJava]
				get
				{
					return failRetry;
				}
			}

			[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Enum | Modifiers.Public)]
			public static CPoolRequestTry.ETryState SUCCESSRETRY
			{
				[HideFromJava]
				get
				{
					return successRetry;
				}
			}

			[LineNumberTable(new byte[]
			{
				159,
				133,
				98,
				107,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Ljava/lang/String;)V")]
			private ETryState(string aEnumName, int aOrdinal, string name) : base(aEnumName, aOrdinal)
			{
				// aEnumName and aOrdinal go to java.lang.Enum, which reports them through name()
				// and ordinal(); the display name is kept separately for toString.
				this.name = name;
				GC.KeepAlive(this);
			}

			[LineNumberTable(33)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static CPoolRequestTry.ETryState[] values()
			{
				// Returns a copy, so callers cannot reorder or replace entries in the shared
				// array.
				return allValues.Clone() as CPoolRequestTry.ETryState[];
			}

			[LineNumberTable(33)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static CPoolRequestTry.ETryState valueOf(string name)
			{
				// Looks up by constant name such as "FAILRETRY", not by display name such as
				// "failed"; java.lang.Enum.valueOf throws IllegalArgumentException for an unknown
				// name.
				return (CPoolRequestTry.ETryState)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CPoolRequestTry.ETryState>.Value, name);
			}

			[LineNumberTable(41)]
			public override string toString()
			{
				// Gives the display name, so FAILRETRY prints as "failed" and SUCCESSRETRY prints
				// as "success".
				return this.name;
			}

			[LineNumberTable(new byte[]
			{
				159,
				134,
				130,
				118,
				22
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			static ETryState()
			{
				// Runs once, before the type is first used. allValues is built after both
				// instances exist, so it never holds a null.
				failRetry = new CPoolRequestTry.ETryState("FAILRETRY", 0, "failed");
				successRetry = new CPoolRequestTry.ETryState("SUCCESSRETRY", 1, "success");
				allValues = new CPoolRequestTry.ETryState[] { failRetry, successRetry };
			}
		}
	}
}
