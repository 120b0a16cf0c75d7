/*
 * Java-style enumeration of four message kinds, ALL, TECHNICAL, DETAIL and USER, with helpers that
 * test which kind an instance is. filter lets callers pass a set of wanted kinds; an empty set, or
 * ALL in first place, accepts every kind.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	[Signature("Ljava/lang/Enum<Lcom/lornetro/util/EExceptionMessageTyp;>;")]
	[SourceFile("CException.java")]
	[Modifiers(Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Serializable]
	public sealed class EExceptionMessageTyp : java.lang.Enum
	{
		/// <summary>
		/// Example: DETAIL.filter(USER, DETAIL) is true, while USER.filter(TECHNICAL, ALL) is false
		/// because ALL only counts in first place. Anywhere else, ALL matches only the ALL instance
		/// itself.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			203,
			66,
			111,
			163,
			100,
			99,
			133,
			108,
			131,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool filter(params EExceptionMessageTyp[] aTypes)
		{
			bool result;
			if (aTypes.Length == 0 || EExceptionMessageTyp.ALL == aTypes[0])
			{
				result = true;
			}
			else
			{
				int nbTypes = aTypes.Length;
				for (int i = 0; i < nbTypes; i++)
				{
					if (this.isTyp(aTypes[i]))
					{
						return true;
					}
				}
				result = false;
			}
			return result;
		}

		[LineNumberTable(1831)]
		internal bool isTechnical()
		{
			return EExceptionMessageTyp.TECHNICAL == this;
		}

		[LineNumberTable(1840)]
		internal bool isTyp(EExceptionMessageTyp aTyp)
		{
			// Reference comparison works because only the four static instances exist.
			return this == aTyp;
		}

		[LineNumberTable(1847)]
		internal bool isUser()
		{
			return EExceptionMessageTyp.USER == this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		[LineNumberTable(1794)]
		private EExceptionMessageTyp(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a copy so callers cannot change the shared pValues array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1794)]
		public static EExceptionMessageTyp[] values()
		{
			return (EExceptionMessageTyp[])EExceptionMessageTyp.pValues.Clone();
		}

		/// <summary>
		/// java.lang.Enum.valueOf throws IllegalArgumentException for a name that matches no
		/// constant.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1794)]
		public static EExceptionMessageTyp valueOf(string name)
		{
			return (EExceptionMessageTyp)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<EExceptionMessageTyp>.Value, name);
		}

		[LineNumberTable(1824)]
		internal bool isDetail()
		{
			return EExceptionMessageTyp.DETAIL == this;
		}

		[LineNumberTable(new byte[]
		{
			157,
			205,
			66,
			31,
			34
		})]
		static EExceptionMessageTyp()
		{
			// The ordinals 0 to 3 given here must match the order of pValues.
			EExceptionMessageTyp.ALL = new EExceptionMessageTyp("ALL", 0);
			EExceptionMessageTyp.TECHNICAL = new EExceptionMessageTyp("TECHNICAL", 1);
			EExceptionMessageTyp.DETAIL = new EExceptionMessageTyp("DETAIL", 2);
			EExceptionMessageTyp.USER = new EExceptionMessageTyp("USER", 3);
			EExceptionMessageTyp.pValues = new EExceptionMessageTyp[]
			{
				EExceptionMessageTyp.ALL,
				EExceptionMessageTyp.TECHNICAL,
				EExceptionMessageTyp.DETAIL,
				EExceptionMessageTyp.USER
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EExceptionMessageTyp ALL;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EExceptionMessageTyp TECHNICAL;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EExceptionMessageTyp DETAIL;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EExceptionMessageTyp USER;

		/// <summary>
		/// Backing array for values(), in ordinal order.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EExceptionMessageTyp[] pValues;
	}
}
