/*
 * Defines a Java-style enumeration on java.lang.Enum with three kinds of delivery selection, each
 * carrying a display text and a short keyword. getSelectionOperator resolves a user string by
 * constant name or keyword, ignoring case. The predicates say what input each kind needs: only
 * list takes an operator, list and find take a value, and only find is case sensitive. values
 * hands out a copy of the shared array.
 */
using System;
using java.lang;

namespace evtarix.x3.history
{
	// ---
	/// <summary>
	/// Access point to filter deliveries.
	/// </summary>
	[Serializable]
	public sealed class EHistoryKindOfSelection : java.lang.Enum
	{
		// ---

		// For all deliveries in the historic.
		public static readonly EHistoryKindOfSelection KOS_ALL = new EHistoryKindOfSelection("KOS_ALL", 0, "All deliveries", "all");
		// For deliveries which contains the find text in the find field.
		public static readonly EHistoryKindOfSelection KOS_FIND = new EHistoryKindOfSelection("KOS_FIND", 1, "Find text", "find");
		// For deliveries which are INcluded or EXcluded
		public static readonly EHistoryKindOfSelection KOS_LIST = new EHistoryKindOfSelection("KOS_LIST", 2, "List deliveries", "list");

		// ---------------------------------------------------------------------

		private string pInfo;
		/// <summary>
		/// Short keyword accepted by getSelectionOperator alongside the constant name.
		/// </summary>
		private string pLib;
		/// <summary>
		/// Declared after the three constants because C# runs static initializers in textual order;
		/// placed above them, this array would hold nulls. Its order matches the ordinals 0 to 2.
		/// </summary>
		private static EHistoryKindOfSelection[] sValues = new EHistoryKindOfSelection[]{
			KOS_ALL,
			KOS_FIND,
			KOS_LIST
		};

		// ---------------------------------------------------------------------
		public string getLib()
		{
			return pLib;
		}

		// ---------------------------------------------------------------------
		/// <summary>
		/// Returns the kind of selection whose name or lib matches, ignoring case.
		/// </summary>
		/// <param name="aLib">
		/// name or lib of the kind of selection
		/// </param>
		public static EHistoryKindOfSelection getSelectionOperator(string aLib)
		{
			EHistoryKindOfSelection[] lValues;
			int amount = (lValues = values()).Length;
			for (int i = 0; i < amount; i++)
			{
				EHistoryKindOfSelection lKOS = lValues[i];
				// Matches either the constant name or the keyword, ignoring case: list, LIST and
				// kos_list all give KOS_LIST. A null argument matches nothing and ends in the
				// exception below.
				if (string.Equals(lKOS.name(), aLib, StringComparison.OrdinalIgnoreCase) || string.Equals(lKOS.getLib(), aLib, StringComparison.OrdinalIgnoreCase))
				{
					return lKOS;
				}
			}
			throw new java.lang.Exception(java.lang.String.format("Unknown Kind of Selection [%s]", new object[] { aLib }));
		}

		// ---------------------------------------------------------------------
		public bool isKosAll()
		{
			return (this == KOS_ALL);
		}

		// ---------------------------------------------------------------------
		public bool isKosList()
		{
			return (this == KOS_LIST);
		}

		// ---------------------------------------------------------------------
		public bool isWithOperator()
		{
			// Only KOS_LIST takes an operator.
			return isKosList();
		}

		// ---------------------------------------------------------------------
		public bool isWithValue()
		{
			// KOS_FIND and KOS_LIST both need a value; KOS_ALL needs none.
			return (isKosList() || isKosFind());
		}

		// ---------------------------------------------------------------------
		public bool isCaseSensitive()
		{
			return isKosFind();
		}

		// ---------------------------------------------------------------------
		public static EHistoryKindOfSelection[] values()
		{
			// Returns a copy so callers cannot alter the shared array that getSelectionOperator
			// scans.
			return (EHistoryKindOfSelection[])sValues.Clone();
		}

		// ---------------------------------------------------------------------
		public bool isKosFind()
		{
			return (this == KOS_FIND);
		}

		// ---------------------------------------------------------------------
		private EHistoryKindOfSelection(string aName, int aOrdinal, string aInfo, string aLib) : base(aName, aOrdinal)
		{
			pInfo = aInfo;
			pLib = aLib;
		}

		// ---------------------------------------------------------------------
		public static EHistoryKindOfSelection valueOf(string name)
		{
			// Unlike getSelectionOperator, this accepts only the exact constant name, through
			// java.lang.Enum.valueOf; keywords such as find are not accepted.
			return (EHistoryKindOfSelection)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<EHistoryKindOfSelection>.Value, name);
		}

		// ---------------------------------------------------------------------
		public string getInfo()
		{
			return pInfo;
		}
	}
}
