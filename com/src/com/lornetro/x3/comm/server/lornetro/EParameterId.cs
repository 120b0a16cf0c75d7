/*
 * Defines a fixed set of named parameter identifiers as a Java-style enum. Each constant carries a
 * kind, a rank and an optional X3Id. The static constructor builds all 36 constants in ordinal
 * order and stores them in allValues. values() hands out copies of that table. The two static
 * lookups scan the copy front to back: one matches by rank, which counts only for INIT constants,
 * and the other matches by X3Id, ignoring case. Both return UNKNOWN when nothing matches. Two
 * description methods write kind, name, rank and X3Id, each only when present, into a trace buffer
 * or a StringBuilder.
 */
using System;
using System.Text;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.server.lornetro
{
	/// <summary>
	/// A sealed class that extends java.lang.Enum stands in for the enum. Callers therefore get
	/// constants only through the static readonly fields, values(), valueOf and the two lookups,
	/// and each constant is a single shared instance.
	/// </summary>
	[Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/server/lornetro/EParameterId;" +
		">;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public
		 | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class EParameterId : java.lang.Enum
	{
		/// <summary>
		/// The sentinel that both lookups return on a miss. It has kind UNKNOWN, no rank and no
		/// X3Id, so it can never be the result of a successful match.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UNKNOWN;

		/// <summary>
		/// The three LAUNCH constants from here on are built with the kind-only constructor. Their
		/// stored rank is -1 and their X3Id is null, so neither getParameterIdFromRank nor
		/// getParameterIdFromX3Id ever returns them.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LAUNCHLOCALUSERID;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LAUNCHLOCALUSERPASS;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LAUNCHREMOTEUSERID;

		/// <summary>
		/// The first INIT constant, rank 1. For example, getParameterIdFromRank(1) returns DOSSIER.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId DOSSIER;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId CLIENTPROTOCOLID;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LANG;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId X3USER;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId X3PASS;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId DATE;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId ADXCTX;

		/// <summary>
		/// Rank 8, so getParameterIdFromRank(8) reaches this constant after passing the seven
		/// lower-ranked INIT constants in the scan.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId PORT;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId OSUSERID;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId OSPASS;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId ADXTYP;

		/// <summary>
		/// Rank 14, the first rank after the unused 12 and 13.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LOCALRUNTIMEHOST;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LOCALRUNTIMEPORT;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId BACKGROUND;

		/// <summary>
		/// Rank 17 is the highest rank in the table and the value held in NBINITIALVALUES.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId LOCALRUNTIMESTARTED;

		/// <summary>
		/// The first CONFIG constant with an X3Id. From here through UI_X3FILEVERSION, each key is
		/// looked up by getParameterIdFromX3Id, not by the constant's name.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_COMPUTERNAME;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_USERNAME;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_X3VERSION;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_IDATE;

		/// <summary>
		/// The key for this constant is "SShortDate". A lookup for "ShortDate" or "UI_SHORTDATE"
		/// therefore returns UNKNOWN, while "sshortdate" finds it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_SHORTDATE;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_SEPDATE;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_SEPDECIMAL;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_STHOUSAND;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_APPHOSTNAME;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_CNXHOSTNAME;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId UI_X3FILEVERSION;

		/// <summary>
		/// Built with the kind-only constructor, so the stored rank is -1 and the X3Id is null.
		/// Like the next two constants, it is reachable only by field, by valueOf or through
		/// values().
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId TECHNO_SESSION_VERSION;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId TECHNO_SESSION_PID;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId TECHNO_SESSION_ID;

		/// <summary>
		/// The key is "Id". Because matching ignores case, "ID" or "id" passed to
		/// getParameterIdFromX3Id also returns this constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId TECHNO_CLIENT_ID;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId TECHNO_CLIENT_VERSION;

		/// <summary>
		/// The last constant, ordinal 35. Its key "Protocol" is the final X3Id checked in a lookup
		/// scan.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static readonly com.lornetro.x3.comm.server.lornetro.EParameterId TECHNO_PROTOCOLNUM;

		// Short names under which the generated callers reach the constants (declaration order:
		// ml UNKNOWN, mm LAUNCHLOCALUSERID ... nu TECHNO_PROTOCOLNUM).
		internal static EParameterId mm => LAUNCHLOCALUSERID;
		/// <summary>
		/// Each alias reads the static field on every access and returns that same instance.
		/// Reference comparisons between an alias and the full-name field therefore hold.
		/// </summary>
		internal static EParameterId mn => LAUNCHLOCALUSERPASS;
		internal static EParameterId mo => LAUNCHREMOTEUSERID;
		internal static EParameterId mp => DOSSIER;
		internal static EParameterId mq => CLIENTPROTOCOLID;
		internal static EParameterId mr => LANG;
		/// <summary>
		/// Only ten constants have an alias in this block. The rest are reached through their full
		/// field names.
		/// </summary>
		internal static EParameterId np => TECHNO_SESSION_VERSION;
		internal static EParameterId nq => TECHNO_SESSION_PID;
		internal static EParameterId nr => TECHNO_SESSION_ID;
		internal static EParameterId nu => TECHNO_PROTOCOLNUM;

		/// <summary>
		/// These labels are the same texts both description methods write, so trace output stays
		/// consistent if they change together.
		/// </summary>
		internal const string LABEL_KIND = "Kind";

		/// <summary>
		/// The description methods pass string literals equal to these constants rather than the
		/// constants themselves.
		/// </summary>
		internal const string LABEL_NAME = "Name";

		internal const string LABEL_RANK = "Rank";

		internal const string LABEL_X3ID = "X3Id";

		/// <summary>
		/// Seventeen matches the highest rank assigned, that of LOCALRUNTIMESTARTED, not the count
		/// of INIT constants, which is fifteen.
		/// </summary>
		internal const int NBINITIALVALUES = 17;

		/// <summary>
		/// Same value the shorter constructors pass as the default rank.
		/// </summary>
		internal const int NO_RANK = -1;

		/// <summary>
		/// Decides which predicates answer true and whether a rank is reported. Every constant is
		/// built with one of the EParameterKind values.
		/// </summary>
		private EParameterKind pParameterKind;

		/// <summary>
		/// Holds 1 to 11 or 14 to 17 for INIT constants and -1 for every other constant. It is
		/// meaningful only when hasRank() is true.
		/// </summary>
		private int pRank;

		/// <summary>
		/// Null unless the constant was built with an explicit key. When set, it is compared
		/// case-insensitively by hasX3Id(string).
		/// </summary>
		private string pX3Id;

		/// <summary>
		/// Filled as the last step of the static constructor, with entries in ordinal order. It is
		/// never handed out directly: values() returns a clone of it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static
			 | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static com.lornetro.x3.comm.server.lornetro.EParameterId[] allValues;

		/// <summary>
		/// Resolves a configuration key to its constant with a linear scan over a fresh copy of the
		/// table. For example, "sdate" returns UI_SEPDATE and "Version" returns
		/// TECHNO_CLIENT_VERSION. A key such as "UI_SEPDATE", which is a constant name rather than
		/// an X3Id, returns UNKNOWN.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 112, 66, 135, 100, 99, 133, 101, 106, 99, 
			135 })]
		public static com.lornetro.x3.comm.server.lornetro.EParameterId getParameterIdFromX3Id(string aX3Id)
		{
			global::com.lornetro.x3.comm.server.lornetro.EParameterId[] ids;
			int count;
			int i;
			global::com.lornetro.x3.comm.server.lornetro.EParameterId id;
			// The scan stops at the first constant whose X3Id matches, so two constants sharing an
			// X3Id differing only in case would hide the later one.
			for (ids = global::com.lornetro.x3.comm.server.lornetro.EParameterId.values(), count = ids.Length, i = 0; i < count; i++)
			{
				id = ids[i];
				if (id.hasX3Id(aX3Id))
				{
					return id;
				}
			}
			// A null key or an unmatched key yields UNKNOWN rather than null, so callers test
			// isUnknown() instead of checking for null.
			return global::com.lornetro.x3.comm.server.lornetro.EParameterId.UNKNOWN;
		}

		[global::IKVM.Attributes.LineNumberTable(212)]
		internal com.lornetro.x3.comm.server.lornetro.EParameterKind getKind()
		{
			return this.pParameterKind;
		}

		/// <summary>
		/// Returns the stored value even when no rank applies. A LAUNCH or CONFIG constant yields
		/// -1 here, which is why both description methods test hasRank() before calling it.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(228)]
		internal int getRank()
		{
			return this.pRank;
		}

		/// <summary>
		/// Lookups signal a miss by returning UNKNOWN, so this is the test callers apply to their
		/// results.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(302)]
		internal bool isUnknown()
		{
			// Identity of the UNKNOWN constant is what counts here, since each enum constant is a
			// single instance.
			return this.equals((object)global::com.lornetro.x3.comm.server.lornetro.EParameterId.UNKNOWN);
		}

		/// <summary>
		/// Resolves a rank to its INIT constant. For example, 8 returns PORT and 17 returns
		/// LOCALRUNTIMESTARTED. A request for -1 returns UNKNOWN, because hasRank(int) rejects
		/// every non-INIT constant before comparing the stored -1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 66, 135, 100, 99, 133, 101, 106, 99, 
			135 })]
		public static com.lornetro.x3.comm.server.lornetro.EParameterId getParameterIdFromRank(int aIdx)
		{
			global::com.lornetro.x3.comm.server.lornetro.EParameterId[] ids;
			int count;
			int i;
			global::com.lornetro.x3.comm.server.lornetro.EParameterId id;
			// Same front-to-back scan as the X3Id lookup; with ranks unique among INIT constants,
			// at most one constant can match.
			for (ids = global::com.lornetro.x3.comm.server.lornetro.EParameterId.values(), count = ids.Length, i = 0; i < count; i++)
			{
				id = ids[i];
				if (id.hasRank(aIdx))
				{
					return id;
				}
			}
			// Out-of-range, negative or unused ranks such as 0, 12, 13 or 18 all yield UNKNOWN.
			return global::com.lornetro.x3.comm.server.lornetro.EParameterId.UNKNOWN;
		}

		/// <summary>
		/// Appends Kind and Name every time, then Rank only for INIT constants and X3Id only when
		/// one is set. It returns the same buffer so calls can be chained. For example, DOSSIER
		/// writes Kind INIT, Name DOSSIER and Rank 1, while UI_SEPDATE writes Kind CONFIG, its name
		/// and X3Id SDate. Rank goes through the int overload of appendDescr.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 94, 130, 124, 124, 137, 147, 137, 156 })]
		public global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Kind", new string[1] { this.getKindInString() });
			aTB.appendDescr("Name", new string[1] { this.name() });
			if (this.hasRank())
			{
				aTB.appendDescr("Rank", this.getRank());
			}
			if (this.hasX3Id())
			{
				aTB.appendDescr("X3Id", new string[1] { this.getX3Id() });
			}
			return aTB;
		}

		/// <summary>
		/// Each call allocates a new 36-element array, so both lookups pay for one copy per call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(37)]
		public static com.lornetro.x3.comm.server.lornetro.EParameterId[] values()
		{
			// A copy is returned so callers cannot reorder or overwrite the shared table that both
			// lookups depend on.
			return (com.lornetro.x3.comm.server.lornetro.EParameterId[])global::com.lornetro.x3.comm.server.lornetro.EParameterId.allValues.Clone();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(270)]
		internal bool hasRank(int aRank)
		{
			// Rank is compared only when the kind is INIT, so the -1 stored as NO_RANK on other
			// kinds never matches a lookup for -1.
			return this.hasRank() && this.pRank == aRank;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(261)]
		internal bool hasX3Id(string aX3Id)
		{
			// Constants with no X3Id never match, which also keeps a null argument from matching a
			// null X3Id.
			return this.hasX3Id() && global::java.lang.String.instancehelper_equalsIgnoreCase(this.pX3Id, aX3Id);
		}

		/// <summary>
		/// The other three constructors delegate here. The base call records the name and ordinal
		/// that name() and the ordinal report, and the remaining three fields stay fixed for the
		/// life of the constant.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/x3/comm/server/lornetro/EParameterKind;ILjava/lang/Stri" +
			"ng;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 101, 66, 107, 104, 105, 105 })]
		private EParameterId(string aEnumName, int aOrdinal, com.lornetro.x3.comm.server.lornetro.EParameterKind aParameterKind, int aRank, string aX3Id)
			: base(aEnumName, aOrdinal)
		{
			this.pParameterKind = aParameterKind;
			this.pRank = aRank;
			this.pX3Id = aX3Id;
		}

		/// <summary>
		/// Uses the kind's enum name, such as INIT or CONFIG, as the Kind text in both description
		/// methods.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(220)]
		private string getKindInString()
		{
			return this.pParameterKind.name();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(244)]
		internal bool hasRank()
		{
			// A rank counts as present only for INIT parameters; LAUNCH, CONFIG and UNKNOWN
			// constants report no rank even though they store -1.
			return this.isParameterInit();
		}

		[global::IKVM.Attributes.LineNumberTable(252)]
		internal bool hasX3Id()
		{
			// A null X3Id means the parameter has no configuration key; it is null for every
			// constant not built with an explicit key.
			return this.pX3Id != null;
		}

		/// <summary>
		/// May return null. Both description methods check hasX3Id() before calling this.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(236)]
		internal string getX3Id()
		{
			return this.pX3Id;
		}

		/// <summary>
		/// Delegates to the kind, so whether a constant is INIT depends only on the EParameterKind
		/// it was built with.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(286)]
		internal bool isParameterInit()
		{
			return this.getKind().isParameterInit();
		}

		/// <summary>
		/// Supplies rank -1 and a null X3Id. It is used for UNKNOWN, the three LAUNCH constants and
		/// the three TECHNO_SESSION constants.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/x3/comm/server/lornetro/EParameterKind;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 130, 108 })]
		private EParameterId(string aEnumName, int aOrdinal, com.lornetro.x3.comm.server.lornetro.EParameterKind aParameterKind)
			: this(aEnumName, aOrdinal, aParameterKind, -1, (string)null)
		{
		}

		/// <summary>
		/// Used for all fifteen INIT constants, which leaves their X3Id null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/x3/comm/server/lornetro/EParameterKind;I)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 162, 109 })]
		private EParameterId(string aEnumName, int aOrdinal, com.lornetro.x3.comm.server.lornetro.EParameterKind aParameterKind, int aRank)
			: this(aEnumName, aOrdinal, aParameterKind, aRank, (string)null)
		{
		}

		/// <summary>
		/// Used for the CONFIG constants that carry a key. Their stored rank is -1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/lornetro/x3/comm/server/lornetro/EParameterKind;Ljava/lang/Stri" +
			"ng;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 102, 66, 109 })]
		private EParameterId(string aEnumName, int aOrdinal, com.lornetro.x3.comm.server.lornetro.EParameterKind aParameterKind, string aX3Id)
			: this(aEnumName, aOrdinal, aParameterKind, -1, aX3Id)
		{
		}

		/// <summary>
		/// Matches the exact constant name through java.lang.Enum.valueOf. Unlike the X3Id lookup
		/// this is case-sensitive: "DOSSIER" succeeds, but "dossier" fails with an exception
		/// instead of returning UNKNOWN.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(37)]
		public static com.lornetro.x3.comm.server.lornetro.EParameterId valueOf(string name)
		{
			return (com.lornetro.x3.comm.server.lornetro.EParameterId)(object)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.server.lornetro.EParameterId>.Value, name);
		}

		/// <summary>
		/// Mirrors addDescrInTB field for field and under the same conditions, but writes through
		/// CStringFacilities into a StringBuilder. It returns that same builder.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 99, 162, 114, 114, 137, 146, 137, 146 })]
		public java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Kind", this.getKindInString());
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Name", this.name());
			if (this.hasRank())
			{
				com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Rank", this.getRank());
			}
			if (this.hasX3Id())
			{
				com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "X3Id", this.getX3Id());
			}
			return aSB;
		}

		/// <summary>
		/// Delegates to the kind. It is true for the UI_ and TECHNO_ constants, including those
		/// with no X3Id.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(278)]
		internal bool isParameterConfig()
		{
			return this.getKind().isParameterConfig();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(294)]
		internal bool isParameterLaunch()
		{
			// Launch parameters carry neither rank nor key, so they can only be reached by field
			// or by name.
			return this.getKind().isParameterLanch();
		}

		/// <summary>
		/// Runs once before any static member of the class is used. The constants are created in
		/// ordinal order, and allValues is built only after all of them exist, so the table never
		/// holds null entries.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 
		   159, 133, 162, 150, 118, 118, 150, 119, 119, 119, 119, 119, 120, 120, 120, 
		   121, 121, 121, 121, 121, 121, 153, 124, 124, 124, 124, 124, 124, 124, 124, 
		   124, 124, 156, 119, 119, 151, 124, 124, 252, 22
		})]
		static EParameterId()
		{
            // Ordinals run 0..35 in declaration order and must match the order of allValues, since
            // values() returns that array and the lookups scan it front to back.
            UNKNOWN = new EParameterId("UNKNOWN", 0, EParameterKind.UNKNOWN);
            // The LAUNCH constants use the kind-only constructor, which leaves rank and X3Id
            // unset.
            LAUNCHLOCALUSERID = new EParameterId("LAUNCHLOCALUSERID", 1, EParameterKind.LAUNCH);
            LAUNCHLOCALUSERPASS = new EParameterId("LAUNCHLOCALUSERPASS", 2, EParameterKind.LAUNCH);
            LAUNCHREMOTEUSERID = new EParameterId("LAUNCHREMOTEUSERID", 3, EParameterKind.LAUNCH);
            // Only INIT constants get a rank through this constructor; whether a rank is reported
            // at all depends on the kind, not on the stored value.
            DOSSIER = new EParameterId("DOSSIER", 4, EParameterKind.INIT, 1);
            CLIENTPROTOCOLID = new EParameterId("CLIENTPROTOCOLID", 5, EParameterKind.INIT, 2);
            LANG = new EParameterId("LANG", 6, EParameterKind.INIT, 3);
            X3USER = new EParameterId("X3USER", 7, EParameterKind.INIT, 4);
            X3PASS = new EParameterId("X3PASS", 8, EParameterKind.INIT, 5);
            DATE = new EParameterId("DATE", 9, EParameterKind.INIT, 6);
            ADXCTX = new EParameterId("ADXCTX", 10, EParameterKind.INIT, 7);
            // Rank 8 follows the ordinal minus three for ordinals 4 through 14. That pattern
            // breaks at ordinal 15, whose rank is 14.
            PORT = new EParameterId("PORT", 11, EParameterKind.INIT, 8);
            OSUSERID = new EParameterId("OSUSERID", 12, EParameterKind.INIT, 9);
            OSPASS = new EParameterId("OSPASS", 13, EParameterKind.INIT, 10);
            ADXTYP = new EParameterId("ADXTYP", 14, EParameterKind.INIT, 11);
            // Ranks jump from 11 to 14 here, so ranks 12 and 13 belong to no constant and
            // getParameterIdFromRank(12) or (13) yields UNKNOWN.
            LOCALRUNTIMEHOST = new EParameterId("LOCALRUNTIMEHOST", 15, EParameterKind.INIT, 14);
            LOCALRUNTIMEPORT = new EParameterId("LOCALRUNTIMEPORT", 16, EParameterKind.INIT, 15);
            BACKGROUND = new EParameterId("BACKGROUND", 17, EParameterKind.INIT, 16);
            LOCALRUNTIMESTARTED = new EParameterId("LOCALRUNTIMESTARTED", 18, EParameterKind.INIT, 17);
            // CONFIG constants built with an X3Id can be found by getParameterIdFromX3Id; the
            // match ignores case, so "computername" finds UI_COMPUTERNAME.
            UI_COMPUTERNAME = new EParameterId("UI_COMPUTERNAME", 19, EParameterKind.CONFIG, "ComputerName");
            UI_USERNAME = new EParameterId("UI_USERNAME", 20, EParameterKind.CONFIG, "UserName");
            UI_X3VERSION = new EParameterId("UI_X3VERSION", 21, EParameterKind.CONFIG, "X3Version");
            UI_IDATE = new EParameterId("UI_IDATE", 22, EParameterKind.CONFIG, "IDate");
            // The key "SShortDate" differs from the pattern of the constant name, and the lookup
            // uses only this key.
            UI_SHORTDATE = new EParameterId("UI_SHORTDATE", 23, EParameterKind.CONFIG, "SShortDate");
            UI_SEPDATE = new EParameterId("UI_SEPDATE", 24, EParameterKind.CONFIG, "SDate");
            UI_SEPDECIMAL = new EParameterId("UI_SEPDECIMAL", 25, EParameterKind.CONFIG, "SDecimal");
            UI_STHOUSAND = new EParameterId("UI_STHOUSAND", 26, EParameterKind.CONFIG, "SThousand");
            UI_APPHOSTNAME = new EParameterId("UI_APPHOSTNAME", 27, EParameterKind.CONFIG, "AppHostName");
            UI_CNXHOSTNAME = new EParameterId("UI_CNXHOSTNAME", 28, EParameterKind.CONFIG, "CnxHostName");
            UI_X3FILEVERSION = new EParameterId("UI_X3FILEVERSION", 29, EParameterKind.CONFIG, "X3FileVersion");
            // These three CONFIG constants have neither rank nor X3Id, so neither lookup can ever
            // return them; they are reachable only by field or by valueOf.
            TECHNO_SESSION_VERSION = new EParameterId("TECHNO_SESSION_VERSION", 30, EParameterKind.CONFIG);
            TECHNO_SESSION_PID = new EParameterId("TECHNO_SESSION_PID", 31, EParameterKind.CONFIG);
            TECHNO_SESSION_ID = new EParameterId("TECHNO_SESSION_ID", 32, EParameterKind.CONFIG);
            // The last three constants take keys again after the three keyless TECHNO_SESSION
            // constants. Their short keys "Id", "Version" and "Protocol" are matched ignoring
            // case, like every other X3Id.
            TECHNO_CLIENT_ID = new EParameterId("TECHNO_CLIENT_ID", 33, EParameterKind.CONFIG, "Id");
            TECHNO_CLIENT_VERSION = new EParameterId("TECHNO_CLIENT_VERSION", 34, EParameterKind.CONFIG, "Version");
            TECHNO_PROTOCOLNUM = new EParameterId("TECHNO_PROTOCOLNUM", 35, EParameterKind.CONFIG, "Protocol");
            // Must list every constant exactly once, at the index equal to its ordinal. A constant
            // left out of this array would be missing from values() and from both lookups, even
            // though its field still exists.
            allValues = new com.lornetro.x3.comm.server.lornetro.EParameterId[36]
            {
                UNKNOWN,
                LAUNCHLOCALUSERID,
                LAUNCHLOCALUSERPASS,
                LAUNCHREMOTEUSERID,
                DOSSIER,
                CLIENTPROTOCOLID,
                LANG,
                X3USER,
                X3PASS,
                DATE,
                ADXCTX,
                PORT,
                OSUSERID,
                OSPASS,
                ADXTYP,
                LOCALRUNTIMEHOST,
                LOCALRUNTIMEPORT,
                BACKGROUND,
                LOCALRUNTIMESTARTED,
                UI_COMPUTERNAME,
                UI_USERNAME,
                UI_X3VERSION,
                UI_IDATE,
                UI_SHORTDATE,
                UI_SEPDATE,
                UI_SEPDECIMAL,
                UI_STHOUSAND,
                UI_APPHOSTNAME,
                UI_CNXHOSTNAME,
                UI_X3FILEVERSION,
                TECHNO_SESSION_VERSION,
                TECHNO_SESSION_PID,
                TECHNO_SESSION_ID,
                TECHNO_CLIENT_ID,
                TECHNO_CLIENT_VERSION,
                TECHNO_PROTOCOLNUM
            };
		}
	}
}
