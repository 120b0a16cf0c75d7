/*
 * Defines two server kinds as a Java-style enum, each pairing a numeric id with a display name.
 * getServerKind maps a numeric id to its kind by scanning a copy of the static array built in the
 * static constructor. It throws CCommException with code -1 for any id that is zero, negative or
 * unmatched. The isLornetro, isAdxWhat and isTyp checks compare by reference, which works because
 * the private constructor is called only for the two static instances.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using ikvm.@internal;

namespace com.lornetro.x3.comm.protocol
{
	[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/protocol/EServerKind;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class EServerKind : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EServerKind lornetroKind;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static EServerKind adxWhatKind;

		private const string LIB_UNKNOWN = "The server id [%s] is unknown.";

		private string pName;

		private int pNum;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static EServerKind[] allValues;

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void instancehelper_init()
		{
		}

		[LineNumberTable(94)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Gives the display name such as "SRV_LORNETRO", not the constant name "LORNETRO", so
			// toString() output cannot be passed back to valueOf.
			return getName();
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 138, 162, 133, 103, 132, 100, 131, 133, 101, 106, 99, 199 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EServerKind getServerKind(int aNum)
		{
			// Ids of zero or below skip the search and go straight to the exception. For example,
			// 7 returns LORNETRO, 9 returns ADXWHAT, and 8 throws "The server id [8] is unknown."
			if (aNum > 0)
			{
				// values() hands back a clone, so each lookup allocates a new array but can never
				// change the shared allValues.
				EServerKind[] kinds = values();
				if (kinds != null)
				{
					int count = kinds.Length;
					for (int i = 0; i < count; i++)
					{
						EServerKind eServerKind = kinds[i];
						if (eServerKind.getNum() == aNum)
						{
							return eServerKind;
						}
					}
				}
			}
			// The id is turned into a string to fill the %s placeholder, and the message text is
			// the same as LIB_UNKNOWN.
			string message = global::java.lang.String.format("The server id [%s] is unknown.", new object[] { global::java.lang.String.valueOf(aNum) });
			throw new CCommException(-1, message);
		}

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EServerKind[] values()
		{
			return (EServerKind[])allValues.Clone();
		}

		[LineNumberTable(60)]
		internal int getNum()
		{
			return pNum;
		}

		[LineNumberTable(55)]
		public string getName()
		{
			return pName;
		}

		[LineNumberTable(new byte[] { 159, 130, 66, 107, 104, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(ILjava/lang/String;)V")]
		private EServerKind(string aEnumName, int aOrdinal, int aNum, string aName)
			: base(aEnumName, aOrdinal)
		{
			// pNum is the id that getServerKind matches, and pName is what getName and toString
			// return.
			pNum = aNum;
			pName = aName;
			GC.KeepAlive(this);
		}

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EServerKind valueOf(string name)
		{
			// Looks up by constant name ("LORNETRO" or "ADXWHAT"), not by display name or numeric
			// id, so "SRV_LORNETRO" or "7" will not match.
			return (EServerKind)global::java.lang.Enum.valueOf(ClassLiteral<EServerKind>.Value, name);
		}

		[LineNumberTable(68)]
		public bool isLornetro()
		{
			return lornetroKind == this;
		}

		[LineNumberTable(76)]
		public bool isAdxWhat()
		{
			return adxWhatKind == this;
		}

		[LineNumberTable(85)]
		internal bool isTyp(EServerKind aTyp)
		{
			return this == aTyp;
		}

		[LineNumberTable(new byte[] { 159, 140, 66, 31, 15 })]
		static EServerKind()
		{
			// The second argument is the ordinal (0, 1), the position in allValues, while the
			// third is the server id (7, 9) that getServerKind matches.
			lornetroKind = new EServerKind("LORNETRO", 0, 7, "SRV_LORNETRO");
			adxWhatKind = new EServerKind("ADXWHAT", 1, 9, "SRV_WHAT");
			// This order sets the order that values() returns and getServerKind scans.
			allValues = new EServerKind[]
			{
				lornetroKind,
				adxWhatKind
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EServerKind LORNETRO
		{
			[HideFromJava]
			get
			{
				return lornetroKind;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static EServerKind ADXWHAT
		{
			[HideFromJava]
			get
			{
				return adxWhatKind;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Member order matches the ordinals 0 and 1 given in the static constructor.
			/// </summary>
			LORNETRO,
			ADXWHAT
		}
	}
}
