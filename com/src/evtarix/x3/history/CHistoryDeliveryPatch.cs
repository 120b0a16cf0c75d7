/*
 * Parses a patch attribute such as "Build_15w_p12" into a version id and a patch number. From
 * those it derives a version name, a version number, a string id and a numeric id, using three
 * parallel static tables. The constructor calls init once, and init fills the fields in a fixed
 * order because each later value reads the earlier ones. The static helpers map a version id to a
 * table index by a case-insensitive match. An unknown id yields int.MaxValue, which the code and
 * number lookups turn into a fallback. The class also writes version and patch into describer
 * output and can rebuild the attribute text.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util;
using java.lang;

namespace evtarix.x3.history
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CHistoryDeliveryPatch : CHistoryObject, IDescriber, ITraceDescriber
	{
		// Parallel with versionIds and versionNums: index i of each array describes the same
		// version, and the arrays are filled newest first in the static constructor.
		internal static string[] versionCodes;

		internal static string[] versionIds;

		internal static int[] versionNums;

		private const string BUILD_PREFIX = "Build_";

		private const string LABEL_PATCH = "Patch";

		private const string LABEL_VERSION = "Vers";

		public const string VERS_CODE_141 = "foxtrot";

		public const string VERS_CODE_142 = "golf";

		public const string VERS_CODE_14w = "head";

		public const string VERS_CODE_15w = "india";

		public const string VERS_CODE_16w = "juliet";

		public const string VERS_ID_141 = "141";

		public const string VERS_ID_142 = "142";

		public const string VERS_ID_14w = "14w";

		public const string VERS_ID_15w = "15w";

		public const string VERS_ID_16w = "16w";

		// Same value as VERS_ID_16w, which is index 0 of versionIds.
		public const string VERS_ID_CURRENT = "16w";

		public const int VERS_NUM_141 = 141;

		public const int VERS_NUM_142 = 142;

		public const int VERS_NUM_14w = 149;

		public const int VERS_NUM_15w = 159;

		public const int VERS_NUM_16w = 169;

		private string pId;

		private long pNum;

		private string pPatchNum;

		private string pVersion;

		private string pVersionName;

		private long pVersionNum;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] VERSION_CODES
		{
			[HideFromJava]
			get
			{
				return CHistoryDeliveryPatch.versionCodes;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static string[] VERSION_IDS
		{
			[HideFromJava]
			get
			{
				return CHistoryDeliveryPatch.versionIds;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static int[] VERSION_NUMS
		{
			[HideFromJava]
			get
			{
				return CHistoryDeliveryPatch.versionNums;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 98, 114, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Version and patch are null when init could not parse the attribute, so the
			// description then carries null values.
			CStringFacilities.addInStringDescr(aSB, LABEL_VERSION, getVersion());
			CStringFacilities.addInStringDescr(aSB, LABEL_PATCH, getPatchNum());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 94, 162, 124, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_VERSION, new string[]
			{
				getVersion()
			});
			aTB.appendDescr(LABEL_PATCH, new string[]
			{
				getPatchNum()
			});
			return aTB;
		}

		[LineNumberTable(new byte[]
		{
			159, 55, 66, 103, 109, 110, 106, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string calcPatchAttr()
		{
			// Rebuilds the form that init accepts, e.g. version "15w" and patch "p12" give
			// "Build_15w_p12". The version has no underscore after init, so parsing this text
			// again yields the same split.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Build_");
			stringBuilder.append(getVersion());
			stringBuilder.append('_');
			stringBuilder.append(getPatchNum());
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 53, 98, 103, 110, 106, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string calcCvsTagAttr()
		{
			// Same text without the prefix; init accepts this too because the "Build_" prefix is
			// optional there.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(getVersion());
			stringBuilder.append('_');
			stringBuilder.append(getPatchNum());
			return stringBuilder.toString();
		}

		[LineNumberTable(239)]
		internal virtual string getId()
		{
			return pId;
		}

		[LineNumberTable(261)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getNumInStr()
		{
			return String.valueOf(pNum);
		}

		[LineNumberTable(283)]
		public virtual string getVersion()
		{
			return pVersion;
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 66, 234, 53, 104, 233, 75, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CHistoryDeliveryPatch(ITracer aTracer, string aPatch)
			: base(aTracer)
		{
			// A null id and a zero num mark "not derived"; couldCalcId and couldCalcNum test for
			// these, and init leaves them untouched when parsing fails.
			pId = null;
			pNum = 0L;
			init(aPatch);
		}

		[LineNumberTable(225)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool couldCalcId()
		{
			// calcId always returns a non-null string, so this is true once init has parsed the
			// attribute or setId was given a non-null value.
			return getId() != null;
		}

		[LineNumberTable(232)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool couldCalcNum()
		{
			// After a successful parse the number starts with a version number of at least 141, or
			// with 999, so a parsed num is never zero.
			return getNum() != 0L;
		}

		[LineNumberTable(254)]
		internal virtual long getNum()
		{
			return pNum;
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 130, 99, 117, 107, 99, 229, 61, 231,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int calcVersionIdx(string aVersion)
		{
			// Linear case-insensitive search, e.g. "14W" returns index 2. A null version matches
			// nothing.
			for (int i = 0; i < CHistoryDeliveryPatch.versionIds.Length; i = checked(i + 1))
			{
				string versionId = CHistoryDeliveryPatch.versionIds[i];
				if (String.instancehelper_equalsIgnoreCase(versionId, aVersion))
				{
					return i;
				}
			}
			// Not-found marker. It is never below any table length, so calcVersionCode returns
			// null and calcVersionNum returns 999 for it.
			return int.MaxValue;
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 162, 106, 137
		})]
		public static string calcVersionCode(int aVersionIdx)
		{
			if (aVersionIdx < CHistoryDeliveryPatch.versionCodes.Length)
			{
				return CHistoryDeliveryPatch.versionCodes[aVersionIdx];
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 162, 124, 110, 147, 138, 112, 111, 112,
			109, 114, 109, 207
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(string aPatchAttr)
		{
			int underscorePos;
			// The length check uses "Build_" even when the text has no prefix, so any input of six
			// characters or fewer is ignored, e.g. "15w_p1".
			if (aPatchAttr != null && String.instancehelper_length(aPatchAttr) > String.instancehelper_length("Build_"))
			{
				if (String.instancehelper_startsWith(aPatchAttr, "Build_"))
				{
					aPatchAttr = String.instancehelper_substring(aPatchAttr, String.instancehelper_length("Build_"));
				}
				// 95 is '_'. The split is at the first underscore, and at least one character must
				// follow it; a leading underscore gives an empty version.
				underscorePos = String.instancehelper_indexOf(aPatchAttr, 95);
				if (underscorePos > -1 && underscorePos < String.instancehelper_length(aPatchAttr) - 1)
				{
					setVersion(String.instancehelper_substring(aPatchAttr, 0, underscorePos));
					setPatchNum(String.instancehelper_substring(aPatchAttr, underscorePos + 1));
					// Order matters: the name and number need the version, calcId needs the name
					// and patch, and calcNum needs the version number set just before.
					setVersionName(getVersionCode());
					setVersionNum(calcVersionNum(getVersionIdx()));
					setId(calcId());
					setNum(calcNum());
				}
				// If no usable underscore is found, every field stays at its constructor value.
				return;
			}
			return;
		}

		[LineNumberTable(276)]
		public virtual string getPatchNum()
		{
			return pPatchNum;
		}

		[LineNumberTable(305)]
		public virtual string getVersionName()
		{
			return pVersionName;
		}

		[LineNumberTable(269)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getPatchCode()
		{
			return calcPatchCode(getPatchNum());
		}

		[LineNumberTable(312)]
		public virtual long getVersionNum()
		{
			return pVersionNum;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 66, 115, 108, 109, 103, 106,
			105, 106, 106, 106, 106, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string calcPatchCode(string aPatchNum)
		{
			// Example: "p12" becomes "012" (every 'p' is replaced, not just the first), then "0" +
			// "012" + "0" + "0" = "001200". "1234" gives "012340", and inputs of five or more
			// characters get only the leading zero. Inputs shorter than three characters, or null,
			// come back unchanged.
			if (aPatchNum != null && String.instancehelper_length(aPatchNum) >= 3)
			{
				if (String.instancehelper_charAt(aPatchNum, 0) == 'p')
				{
					aPatchNum = String.instancehelper_replace(aPatchNum, 'p', '0');
				}
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append('0');
				stringBuilder.append(aPatchNum);
				if (String.instancehelper_length(aPatchNum) < 4)
				{
					stringBuilder.append('0');
				}
				if (String.instancehelper_length(aPatchNum) < 5)
				{
					stringBuilder.append('0');
				}
				aPatchNum = stringBuilder.toString();
			}
			return aPatchNum;
		}

		[LineNumberTable(298)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getVersionIdx()
		{
			return calcVersionIdx(getVersion());
		}

		[LineNumberTable(new byte[]
		{
			159, 45, 98, 104
		})]
		internal virtual void setVersion(string aVersion)
		{
			pVersion = aVersion;
		}

		[LineNumberTable(new byte[]
		{
			159, 47, 130, 104
		})]
		internal virtual void setPatchNum(string aPatchNum)
		{
			pPatchNum = aPatchNum;
		}

		[LineNumberTable(new byte[]
		{
			159, 70, 130, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getVersionCode()
		{
			// An unknown version keeps its own id as its name, e.g. "17x" stays "17x".
			string versionCode = calcVersionCode(getVersionIdx());
			return versionCode != null ? versionCode : getVersion();
		}

		[LineNumberTable(new byte[]
		{
			159, 43, 66, 104
		})]
		internal virtual void setVersionName(string aVersionName)
		{
			pVersionName = aVersionName;
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 162, 106, 138
		})]
		public static long calcVersionNum(int aVersionIdx)
		{
			// Unknown versions get 999, which sorts above every known version number.
			if (aVersionIdx < CHistoryDeliveryPatch.versionNums.Length)
			{
				return CHistoryDeliveryPatch.versionNums[aVersionIdx];
			}
			return 999L;
		}

		[LineNumberTable(new byte[]
		{
			159, 42, 162, 104
		})]
		internal virtual void setVersionNum(long aVersionNum)
		{
			pVersionNum = aVersionNum;
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 66, 103, 110, 106, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string calcId()
		{
			// Example: version "15w" and patch "p12" give "india" + "_" + "001200" =
			// "india_001200".
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(getVersionName());
			stringBuilder.append('_');
			stringBuilder.append(getPatchCode());
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 50, 66, 104
		})]
		internal virtual void setId(string aId)
		{
			pId = aId;
		}

		[LineNumberTable(new byte[]
		{
			159, 89, 162, 103, 110, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private long calcNum()
		{
			// Example: 159 followed by "001200" parses as 159001200. A patch code with non-digits,
			// or a result too large for a long, makes Long.parseLong throw NumberFormatException,
			// which then leaves the constructor.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(getVersionNum());
			stringBuilder.append(getPatchCode());
			return Long.parseLong(stringBuilder.toString());
		}

		[LineNumberTable(new byte[]
		{
			159, 49, 162, 104
		})]
		internal virtual void setNum(long aNum)
		{
			pNum = aNum;
		}

		[LineNumberTable(131)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string calcVersionCode(string aVersion)
		{
			// Combines the two lookups; an unknown version returns null.
			return CHistoryDeliveryPatch.calcVersionCode(CHistoryDeliveryPatch.calcVersionIdx(aVersion));
		}

		[LineNumberTable(247)]
		public override int getLengthOfDescr()
		{
			return 256;
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 130, 159, 21, 159, 21
		})]
		static CHistoryDeliveryPatch()
		{
			// The entries line up with the VERS_CODE, VERS_ID and VERS_NUM constants at the same
			// index, so a change to one array needs matching changes in the other two.
			CHistoryDeliveryPatch.versionCodes = new string[]
			{
				"juliet",
				"india",
				"head",
				"golf",
				"foxtrot"
			};
			CHistoryDeliveryPatch.versionIds = new string[]
			{
				"16w",
				"15w",
				"14w",
				"142",
				"141"
			};
			CHistoryDeliveryPatch.versionNums = new int[]
			{
				169,
				159,
				149,
				142,
				141
			};
		}
	}
}
