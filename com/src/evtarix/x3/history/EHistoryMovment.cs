/*
 * Defines three history movement kinds, CREATE, UPDATE and DELETE, as a java.lang.Enum subclass in
 * which each constant carries a label returned by getLib. The static constructor builds the
 * instances with ordinals 0 to 2 and stores them in a private array in that order. values hands
 * out a copy of that array, and valueOf finds a constant by its name through java.lang.Enum. The
 * upper-case property getters return the same instances as the internal fields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.extensions;

namespace evtarix.x3.history
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/sage/x3/history/EHistoryMovment;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class EHistoryMovment : java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistoryMovment create;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistoryMovment update;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EHistoryMovment delete;

		/// <summary>
		/// Label text given at construction; it is set once and never reassigned.
		/// </summary>
		private string pLib;

		/// <summary>
		/// Holds the constants in ordinal order and stays private, so callers only ever receive
		/// copies of it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EHistoryMovment[] valuesArray;

		[LineNumberTable(22)]
		internal string getLib()
		{
			return this.pLib;
		}

		[Signature("(Ljava/lang/String;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			98,
			107,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private EHistoryMovment(string aName, int aOrdinal, string aLib) : base(aName, aOrdinal)
		{
			this.pLib = aLib;
			GC.KeepAlive(this);
		}

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EHistoryMovment[] values()
		{
			// Clone gives a new array on each call, so a caller that overwrites or reorders
			// entries does not change the shared array or later results.
			return (EHistoryMovment[])EHistoryMovment.valuesArray.Clone();
		}

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EHistoryMovment valueOf(string name)
		{
			// Lookup uses the constant name, such as "UPDATE", not its label, and
			// java.lang.Enum.valueOf throws IllegalArgumentException for an unknown name.
			return (EHistoryMovment)java.lang.Enum.valueOf(ClassLiteral<EHistoryMovment>.Value, name);
		}

		[LineNumberTable(new byte[]
		{
			159,
			141,
			98,
			31,
			33
		})]
		static EHistoryMovment()
		{
			// Name and ordinal go to the base class, and the ordinals 0, 1 and 2 follow the order
			// of valuesArray below.
			EHistoryMovment.create = new EHistoryMovment("CREATE", 0, "Create");
			EHistoryMovment.update = new EHistoryMovment("UPDATE", 1, "update");
			EHistoryMovment.delete = new EHistoryMovment("DELETE", 2, "Delete");
			EHistoryMovment.valuesArray = new EHistoryMovment[]
			{
				EHistoryMovment.create,
				EHistoryMovment.update,
				EHistoryMovment.delete
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistoryMovment CREATE
		{
			[HideFromJava]
			get
			{
				return EHistoryMovment.create;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistoryMovment UPDATE
		{
			[HideFromJava]
			get
			{
				return EHistoryMovment.update;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EHistoryMovment DELETE
		{
			[HideFromJava]
			get
			{
				return EHistoryMovment.delete;
			}
		}

		/// <summary>
		/// Plain .NET enum with the same three names in the same order as the ordinals given in the
		/// static constructor.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			CREATE,
			UPDATE,
			DELETE
		}
	}
}
