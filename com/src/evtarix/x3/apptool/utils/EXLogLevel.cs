/*
 * Defines eight named logging levels as a java.lang.Enum subclass, each with a one-letter code and
 * a numeric rank, and converts text names and java.util.logging levels into them. Every ordering
 * test compares the numeric rank, not the declaration order. The ranks run from OFF at 0 through
 * ERROR 1, WARNING 2, INFO 3, DETAILS 4, DEBUG 5 and BUFFER 6 up to ALL at 9. The static
 * constructor builds the eight instances and the ordered array once. values(), findLevel and every
 * helper built on findLevel scan that array, and the identity checks rely on those instances being
 * the only ones created.
 */
using System;

namespace evtarix.x3.apptool.utils
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/sage/x3/apptool/utils/EXLogLevel;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[Serializable]
	public sealed class EXLogLevel : global::java.lang.Enum
	{
		/// <summary>
		/// The eight constants are assigned only in the static constructor, and the public
		/// properties such as ALL and OFF return these same references, so == between levels is a
		/// valid equality test.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel allLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel offLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel bufferLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel debugLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel detailsLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel errorLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel infoLevel;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::evtarix.x3.apptool.utils.EXLogLevel warningLevel;

		/// <summary>
		/// One-character code per level; all eight letters differ, and DETAILS uses 'S' rather than
		/// its first letter, so the letter cannot be derived from the name.
		/// </summary>
		private char pLetter;

		/// <summary>
		/// Rank used by all four comparison methods; it is independent of the ordinal, e.g. ALL has
		/// ordinal 0 but rank 9.
		/// </summary>
		private int pNumericLevel;

		/// <summary>
		/// Holds the constants in ordinal order; only values() exposes it, and only as a copy.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::evtarix.x3.apptool.utils.EXLogLevel[] allValues;

		/// <summary>
		/// Compares ranks, so a level is higher-or-equal than itself; INFO (3) against WARNING (2)
		/// gives true, against DEBUG (5) false. A null argument throws when its rank is read.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(118)]
		public bool isHigherOrEqualThan(global::evtarix.x3.apptool.utils.EXLogLevel aLevel)
		{
			return pNumericLevel >= aLevel.pNumericLevel;
		}

		/// <summary>
		/// Mirror of isHigherOrEqualThan; OFF (0) is lower-or-equal than every level, ALL (9) only
		/// than itself.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(145)]
		public bool isLowerOrEqualThan(global::evtarix.x3.apptool.utils.EXLogLevel aLevel)
		{
			return pNumericLevel <= aLevel.pNumericLevel;
		}

		[global::IKVM.Attributes.LineNumberTable(96)]
		public char getLetter()
		{
			return pLetter;
		}

		/// <summary>
		/// Reference comparison suffices because each level exists as a single instance created in
		/// the static constructor.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(103)]
		public bool isDebug()
		{
			return this == debugLevel;
		}

		/// <summary>
		/// Returns null for null input or an unknown name. Matching is
		/// case-insensitive.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 109, 99, 105, 135, 100, 99, 101, 101, 111, 99, 135 })]
		public static global::evtarix.x3.apptool.utils.EXLogLevel findLevel(string aLibLevel)
		{
			if (aLibLevel == null)
			{
				return null;
			}
			aLibLevel = global::java.lang.String.instancehelper_toUpperCase(aLibLevel);
			// Names are unique, so the scan over a fresh copy of the array finds at most one
			// match; "debug" and "Debug" both give DEBUG, while " DEBUG" with a leading space
			// gives null.
			global::evtarix.x3.apptool.utils.EXLogLevel[] levels = values();
			for (int i = 0; i < levels.Length; i++)
			{
				global::evtarix.x3.apptool.utils.EXLogLevel level = levels[i];
				if (global::java.lang.String.instancehelper_equalsIgnoreCase(level.name(), aLibLevel))
				{
					return level;
				}
			}
			return null;
		}

		/// <summary>
		/// Strict form: equal ranks give false, so INFO.isHigherThan(INFO) is false while
		/// DEBUG.isHigherThan(INFO) is true (5 &gt; 3).
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(126)]
		public bool isHigherThan(global::evtarix.x3.apptool.utils.EXLogLevel aLevel)
		{
			return pNumericLevel > aLevel.pNumericLevel;
		}

		/// <summary>
		/// Each call clones the array, so a caller that changes the returned array does not affect
		/// later lookups.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(9)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel[] values()
		{
			return (global::evtarix.x3.apptool.utils.EXLogLevel[])allValues.Clone();
		}

		/// <summary>
		/// Strict form: ERROR.isLowerThan(WARNING) is true (1 &lt; 2); a level is never lower than
		/// itself.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(153)]
		public bool isLowerThan(global::evtarix.x3.apptool.utils.EXLogLevel aLevel)
		{
			return pNumericLevel < aLevel.pNumericLevel;
		}

		/// <summary>
		/// Name and ordinal go to java.lang.Enum, which returns them from name() and ordinal(); the
		/// letter and rank are stored separately and never change afterwards.
		/// </summary>
		[global::IKVM.Attributes.Signature("(CI)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 161, 67, 107, 104, 105 })]
		private EXLogLevel(string aName, int aOrdinal, char aLetter, int aNumericLevel)
			: base(aName, aOrdinal)
		{
			pLetter = aLetter;
			pNumericLevel = aNumericLevel;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Unlike findLevel, java.lang.Enum.valueOf needs the exact upper-case name and throws
		/// instead of returning null: "INFO" works, "info" throws IllegalArgumentException.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(9)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel valueOf(string name)
		{
			return (global::evtarix.x3.apptool.utils.EXLogLevel)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<evtarix.x3.apptool.utils.EXLogLevel>.Value, name);
		}

		/// <summary>
		/// Maps java.util.logging levels by identity, not by value, so a custom Level with the same
		/// int value as a standard one yields null. FINE and FINER both map to INFO.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 66, 100, 99, 105, 103, 105, 103,
			105, 103, 105, 103, 105, 103, 105, 103, 105, 103, 105,
			135
		})]
		public static global::evtarix.x3.apptool.utils.EXLogLevel convertLevel(global::java.util.logging.Level aLogLevel)
		{
			if (aLogLevel == null)
			{
				return null;
			}
			if (aLogLevel == global::java.util.logging.Level.ALL)
			{
				return allLevel;
			}
			// CONFIG, FINE, FINER and INFO all land on INFO (rank 3), so they lose their
			// distinction after conversion, and no java.util.logging level maps to DEBUG or
			// DETAILS.
			if (aLogLevel == global::java.util.logging.Level.CONFIG)
			{
				return infoLevel;
			}
			if (aLogLevel == global::java.util.logging.Level.FINE)
			{
				return infoLevel;
			}
			if (aLogLevel == global::java.util.logging.Level.FINER)
			{
				return infoLevel;
			}
			// FINEST is the only input mapped to BUFFER, giving the finest standard level the
			// highest rank below ALL (6 of 9).
			if (aLogLevel == global::java.util.logging.Level.FINEST)
			{
				return bufferLevel;
			}
			if (aLogLevel == global::java.util.logging.Level.INFO)
			{
				return infoLevel;
			}
			if (aLogLevel == global::java.util.logging.Level.OFF)
			{
				return offLevel;
			}
			if (aLogLevel == global::java.util.logging.Level.WARNING)
			{
				return warningLevel;
			}
			if (aLogLevel == global::java.util.logging.Level.SEVERE)
			{
				return errorLevel;
			}
			return null;
		}

		/// <summary>
		/// True exactly when findLevel finds a name, so null and unknown text give false under the
		/// same case-insensitive matching.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 162, 104 })]
		public static bool levelExists(string aLibLevel)
		{
			global::evtarix.x3.apptool.utils.EXLogLevel eXLogLevel = findLevel(aLibLevel);
			return eXLogLevel != null;
		}

		/// <summary>
		/// Unknown or null text falls back to ERROR instead of null.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 66, 104 })]
		public static global::evtarix.x3.apptool.utils.EXLogLevel strToLevel(string aLibLevel)
		{
			global::evtarix.x3.apptool.utils.EXLogLevel eXLogLevel = findLevel(aLibLevel);
			if (eXLogLevel != null)
			{
				return eXLogLevel;
			}
			// For example "warning" gives WARNING while "verbose" and null give ERROR, so a caller
			// cannot tell a bad name from a real ERROR setting.
			return errorLevel;
		}

		/// <summary>
		/// Identity check like isDebug; since strToLevel falls back to this same instance,
		/// isError() is true for an unrecognised name converted by strToLevel.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(110)]
		public bool isError()
		{
			return this == errorLevel;
		}

		/// <summary>
		/// An unknown or null name yields false, so false does not prove the named level is higher
		/// or equal; DEBUG.isHigherThan("info") is true (5 &gt; 3).
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 109, 130, 104, 100, 99 })]
		public bool isHigherThan(string aLibLevel)
		{
			global::evtarix.x3.apptool.utils.EXLogLevel eXLogLevel = findLevel(aLibLevel);
			if (eXLogLevel == null)
			{
				return false;
			}
			return isHigherThan(eXLogLevel);
		}

		/// <summary>
		/// Same fallback as the string isHigherThan: for an unknown name both methods return false.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 102, 98, 104, 100, 99 })]
		public bool isLowerThan(string aLibLevel)
		{
			global::evtarix.x3.apptool.utils.EXLogLevel eXLogLevel = findLevel(aLibLevel);
			if (eXLogLevel == null)
			{
				return false;
			}
			return isLowerThan(eXLogLevel);
		}

		/// <summary>
		/// The constants are created before allValues is built from them, and each ordinal argument
		/// matches the constant's position in that array and in __Enum.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 162, 31, 123 })]
		static EXLogLevel()
		{
			allLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("ALL", 0, 'A', 9);
			offLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("OFF", 1, 'O', 0);
			bufferLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("BUFFER", 2, 'B', 6);
			debugLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("DEBUG", 3, 'D', 5);
			detailsLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("DETAILS", 4, 'S', 4);
			errorLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("ERROR", 5, 'E', 1);
			infoLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("INFO", 6, 'I', 3);
			warningLevel = new global::evtarix.x3.apptool.utils.EXLogLevel("WARNING", 7, 'W', 2);
			allValues = new global::evtarix.x3.apptool.utils.EXLogLevel[] { allLevel, offLevel, bufferLevel, debugLevel, detailsLevel, errorLevel, infoLevel, warningLevel };
		}

		/// <summary>
		/// These properties return the same instances as the internal fields, so ALL and
		/// findLevel("all") compare equal with ==.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel ALL
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return allLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel OFF
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return offLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel BUFFER
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return bufferLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel DEBUG
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return debugLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel DETAILS
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return detailsLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel ERROR
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return errorLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel INFO
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return infoLevel;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::evtarix.x3.apptool.utils.EXLogLevel WARNING
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return warningLevel;
			}
		}

		/// <summary>
		/// Names are listed in ordinal order, so each member's integer equals the ordinal (ALL 0 to
		/// WARNING 7), not the rank: DEBUG is 3 here but ranks 5.
		/// </summary>
		[Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			ALL,
			OFF,
			BUFFER,
			DEBUG,
			DETAILS,
			ERROR,
			INFO,
			WARNING
		}
	}
}
