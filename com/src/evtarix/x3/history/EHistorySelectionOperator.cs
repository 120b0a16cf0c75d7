/*
 * Turns operator text into one of seven fixed comparison-operator instances, each built once in
 * the static constructor with a constant name, an ordinal and a symbol label. getSelectionOperator
 * walks a copy of valuesArray from values() and tests the input against both name() and getLib().
 * Lookup therefore depends on the array order and on the labels set at construction. valueOf takes
 * a narrower route through the base Enum lookup, accepting exact constant names only. The
 * uppercase properties hand out the same instances held in the lowercase internal fields, so
 * reference comparison between them holds.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.extensions;

namespace evtarix.x3.history
{
	/// <summary>
	/// Java-style enum of comparison operators; each constant's label is its symbol, and UNDEFINED
	/// uses "?".
	/// </summary>
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/sage/x3/history/EHistorySelectionOperator;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class EHistorySelectionOperator : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator equal;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator notEqual;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator greaterOrEqual;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator greaterThan;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator lessOrEqual;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator lessThan;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistorySelectionOperator undefined;

		/// <summary>
		/// Symbol label, set once by the constructor and read through getLib. Because
		/// getSelectionOperator compares it case-insensitively against input, each label must
		/// differ from every other label and every constant name; otherwise the earlier constant
		/// would shadow the later one.
		/// </summary>
		private string pLib;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EHistorySelectionOperator[] valuesArray;

		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			31,
			117
		})]
		static EHistorySelectionOperator()
		{
			// Each call passes the Java constant name, the ordinal and the symbol; for example
			// EQUAL gets ordinal 0 and label "=".
			EHistorySelectionOperator.equal = new EHistorySelectionOperator("EQUAL", 0, "=");
			EHistorySelectionOperator.notEqual = new EHistorySelectionOperator("NOT_EQUAL", 1, "!=");
			EHistorySelectionOperator.greaterOrEqual = new EHistorySelectionOperator("GREATER_OR_EQUAL", 2, ">=");
			EHistorySelectionOperator.greaterThan = new EHistorySelectionOperator("GREATER_THAN", 3, ">");
			EHistorySelectionOperator.lessOrEqual = new EHistorySelectionOperator("LESS_OR_EQUAL", 4, "<=");
			EHistorySelectionOperator.lessThan = new EHistorySelectionOperator("LESS_THAN", 5, "<");
			// UNDEFINED takes ordinal 6, the last position, which matches its place as the seventh
			// member of __Enum.
			EHistorySelectionOperator.undefined = new EHistorySelectionOperator("UNDEFINED", 6, "?");
			// Order here sets ordinals and the search order of getSelectionOperator; keep it
			// aligned with the __Enum mirror.
			EHistorySelectionOperator.valuesArray = new EHistorySelectionOperator[]
			{
				EHistorySelectionOperator.equal,
				EHistorySelectionOperator.notEqual,
				EHistorySelectionOperator.greaterOrEqual,
				EHistorySelectionOperator.greaterThan,
				EHistorySelectionOperator.lessOrEqual,
				EHistorySelectionOperator.lessThan,
				EHistorySelectionOperator.undefined
			};
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			108,
			135,
			148,
			31,
			0,
			199
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public static EHistorySelectionOperator getSelectionOperator(string aLib)
		{
			// A null or empty argument is not an error; it yields UNDEFINED rather than throwing.
			if (aLib == null || aLib.Length == 0)
			{
				return EHistorySelectionOperator.undefined;
			}
			// Matches either the constant name or the symbol, ignoring case, so "not_equal" and
			// "!=" both give NOT_EQUAL. The first match in declaration order wins.
			foreach (EHistorySelectionOperator ehistorySelectionOperator in EHistorySelectionOperator.values())
			{
				// Passing "UNDEFINED" or "?" explicitly also returns UNDEFINED, since it is part
				// of values().
				if (ehistorySelectionOperator.name().equalsIgnoreCase(aLib) || ehistorySelectionOperator.getLib().equalsIgnoreCase(aLib))
				{
					// Returning inside the loop means later constants are never checked. For ">=",
					// the loop stops at GREATER_OR_EQUAL (index 2) and never reaches GREATER_THAN.
					// Matching is on the whole string, so ">" does not match ">=".
					return ehistorySelectionOperator;
				}
			}
			// Any other text, including "?"'s neighbours like "<>" or "==", falls through to a
			// checked exception naming the rejected value.
			string message = java.lang.String.format("Unknown Selection Operator [%s]", new object[]
			{
				aLib
			});
			// The thrown type is the base java.lang.Exception, so callers can tell this failure
			// apart only by its message, not by its type.
			throw new java.lang.Exception(message);
		}

		[Signature("(Ljava/lang/String;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			107,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private EHistorySelectionOperator(string aName, int aOrdinal, string aLib) : base(aName, aOrdinal)
		{
			// The constructor is private and only the static constructor calls it, which keeps the
			// set at exactly seven instances. The name and ordinal are held by the base Enum.
			this.pLib = aLib;
			GC.KeepAlive(this);
		}

		[LineNumberTable(53)]
		internal string getLib()
		{
			// Returns the symbol rather than the constant name, for example "!=" for NOT_EQUAL.
			return this.pLib;
		}

		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EHistorySelectionOperator[] values()
		{
			// Array Clone is a shallow copy: callers get the same instances, but changing the
			// returned array leaves valuesArray untouched for later lookups.
			return (EHistorySelectionOperator[])EHistorySelectionOperator.valuesArray.Clone();
		}

		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EHistorySelectionOperator valueOf(string name)
		{
			// Unlike getSelectionOperator, this goes through Java's Enum.valueOf, which is
			// case-sensitive on names only; "NOT_EQUAL" works, but "!=" or "equal" throws
			// IllegalArgumentException.
			return (EHistorySelectionOperator)java.lang.Enum.valueOf(ClassLiteral<EHistorySelectionOperator>.Value, name);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator EQUAL
		{
			[HideFromJava]
			get
			{
				// Returns the shared instance from the internal field, so EQUAL ==
				// getSelectionOperator("=") holds by reference.
				return EHistorySelectionOperator.equal;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator NOT_EQUAL
		{
			[HideFromJava]
			get
			{
				return EHistorySelectionOperator.notEqual;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator GREATER_OR_EQUAL
		{
			[HideFromJava]
			get
			{
				return EHistorySelectionOperator.greaterOrEqual;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator GREATER_THAN
		{
			[HideFromJava]
			get
			{
				return EHistorySelectionOperator.greaterThan;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator LESS_OR_EQUAL
		{
			[HideFromJava]
			get
			{
				return EHistorySelectionOperator.lessOrEqual;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator LESS_THAN
		{
			[HideFromJava]
			get
			{
				return EHistorySelectionOperator.lessThan;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistorySelectionOperator UNDEFINED
		{
			[HideFromJava]
			get
			{
				return EHistorySelectionOperator.undefined;
			}
		}

		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			/// <summary>
			/// Member positions here must equal the ordinals passed in the static constructor,
			/// running from EQUAL as 0 through UNDEFINED as 6.
			/// </summary>
			EQUAL,
			NOT_EQUAL,
			GREATER_OR_EQUAL,
			GREATER_THAN,
			LESS_OR_EQUAL,
			LESS_THAN,
			UNDEFINED
		}
	}
}
