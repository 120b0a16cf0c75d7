/*
 * A Java-style enum whose three constants are built once in the static constructor, in ordinal
 * order: NONE 0, EDIT 1, ROUGH 2. values hands out a copy of allValues so callers cannot reorder
 * the shared array. valueOf resolves a constant name through java.lang.Enum, so "EDIT" gives EDIT
 * and an unknown name throws.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// How the value of an ist data result is formatted: not at all, edited (with the display
	/// format of its type) or rough. The XML "format" attribute holds the constant name.
	/// </summary>
	[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/protocol/EFormatKind;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class EFormatKind : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EFormatKind NONE;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EFormatKind EDIT;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EFormatKind ROUGH;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EFormatKind[] allValues;

		[Signature("()V")]
		private EFormatKind(string aEnumName, int aOrdinal)
			: base(aEnumName, aOrdinal)
		{
			GC.KeepAlive(this);
		}

		public static EFormatKind[] values()
		{
			return (EFormatKind[])allValues.Clone();
		}

		public static EFormatKind valueOf(string name)
		{
			return (EFormatKind)global::java.lang.Enum.valueOf(ClassLiteral<EFormatKind>.Value, name);
		}

		/// <summary>
		/// The comparison is by reference, which holds because the constructor is private and only
		/// the three static instances exist.
		/// </summary>
		public bool isEdit()
		{
			return EDIT == this;
		}

		public bool isRough()
		{
			return ROUGH == this;
		}

		static EFormatKind()
		{
			NONE = new EFormatKind("NONE", 0);
			EDIT = new EFormatKind("EDIT", 1);
			ROUGH = new EFormatKind("ROUGH", 2);
			allValues = new EFormatKind[] { NONE, EDIT, ROUGH };
		}

		/// <summary>
		/// Mirrors the same names in the same order for .NET callers.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			NONE,
			EDIT,
			ROUGH
		}
	}
}
