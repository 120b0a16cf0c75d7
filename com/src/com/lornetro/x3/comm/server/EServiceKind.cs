/*
 * Java-style enumeration of the three service kinds, built once in the static constructor. values
 * returns a copy of the array, so callers cannot alter the shared one.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace com.lornetro.x3.comm.server
{
	/// <summary>
	/// Kinds of services a runtime holds: the launch daemon, the info service and the session
	/// service.
	/// </summary>
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/server/EServiceKind;>;")]
	public sealed class EServiceKind : java.lang.Enum
	{
		public static readonly EServiceKind ADXD;

		public static readonly EServiceKind ADXWHAT;

		/// <summary>
		/// The field name lo differs from the enum name given in the static constructor. valueOf
		/// and name() use that constructor string, not "lo".
		/// </summary>
		public static readonly EServiceKind lo;

		private static readonly EServiceKind[] pValues;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private EServiceKind(string aEnumName, int aOrdinal) : base(aEnumName, aOrdinal)
		{
		}

		public static EServiceKind[] values()
		{
			return (EServiceKind[])pValues.Clone();
		}

		public static EServiceKind valueOf(string name)
		{
			return (EServiceKind)java.lang.Enum.valueOf(ClassLiteral<EServiceKind>.Value, name);
		}

		[HideFromJava]
		static EServiceKind()
		{
			ADXD = new EServiceKind("ADXD", 0);
			ADXWHAT = new EServiceKind("ADXWHAT", 1);
			lo = new EServiceKind("LORNETRO", 2);
			pValues = new EServiceKind[] { ADXD, ADXWHAT, lo };
		}
	}
}
