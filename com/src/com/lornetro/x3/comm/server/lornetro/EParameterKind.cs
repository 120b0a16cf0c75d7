/*
 * Java-style enumeration of four parameter kinds: UNKNOWN, LAUNCH, INIT and CONFIG. Each kind is a
 * single instance created in the static constructor, with ordinals 0 to 3 that match the __Enum
 * values. The properties expose those instances, and the isParameter methods test an instance
 * against one of them. values and valueOf give lookup in declaration order and by name.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.lang;


#pragma warning disable 1591

namespace com.lornetro.x3.comm.server.lornetro
{
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/server/lornetro/EParameterKind;>;")]
	[Serializable]
	public sealed class EParameterKind : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly EParameterKind pUnknown;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly EParameterKind pLaunch;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly EParameterKind pInit;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly EParameterKind pConfig;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EParameterKind[] pValues;

		[HideFromJava]
		public static EParameterKind UNKNOWN
		{
			[HideFromJava]
			get
			{
				return pUnknown;
			}
		}

		[HideFromJava]
		public static EParameterKind LAUNCH
		{
			[HideFromJava]
			get
			{
				return pLaunch;
			}
		}

		[HideFromJava]
		public static EParameterKind INIT
		{
			[HideFromJava]
			get
			{
				return pInit;
			}
		}

		[HideFromJava]
		public static EParameterKind CONFIG
		{
			[HideFromJava]
			get
			{
				return pConfig;
			}
		}

		/// <summary>
		/// These values mirror the ordinals passed in the static constructor; for example,
		/// __Enum.INIT is 2, the ordinal of pInit.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			UNKNOWN = 0,
			LAUNCH = 1,
			INIT = 2,
			CONFIG = 3
		}

		[LineNumberTable(new byte[] { 159, 140, 162, 113, 113, 113, 241, 59 })]
		static EParameterKind()
		{
			EParameterKind.pUnknown = new EParameterKind("UNKNOWN", 0);
			EParameterKind.pLaunch = new EParameterKind("LAUNCH", 1);
			EParameterKind.pInit = new EParameterKind("INIT", 2);
			EParameterKind.pConfig = new EParameterKind("CONFIG", 3);
			// The order here fixes the order that values() returns, which is the ordinal order.
			pValues = new EParameterKind[4]
			{
				pUnknown,
				pLaunch,
				pInit,
				pConfig
			};
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool isParameterConfig()
		{
			// equals on a java.lang.Enum compares identity, so this is true only for the CONFIG
			// instance.
			return base.equals(pConfig);
		}

		[LineNumberTable(30)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool isParameterInit()
		{
			return base.equals(pInit);
		}

		[LineNumberTable(39)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool isParameterLanch()
		{
			// This is true only for the LAUNCH instance; UNKNOWN, INIT and CONFIG give false.
			return base.equals(pLaunch);
		}

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		private EParameterKind(string aEnumName, int aOrdinal)
			: base(aEnumName, aOrdinal)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EParameterKind[] values()
		{
			// A copy is returned, so a caller that changes the array cannot alter the shared
			// pValues.
			return (EParameterKind[])pValues.Clone();
		}

		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EParameterKind valueOf(string name)
		{
			// The lookup uses the exact constant name, such as "INIT". An unknown name makes
			// java.lang.Enum.valueOf throw IllegalArgumentException, and a null name makes it
			// throw NullPointerException.
			return (EParameterKind)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<EParameterKind>.Value, name);
		}
	}
}
