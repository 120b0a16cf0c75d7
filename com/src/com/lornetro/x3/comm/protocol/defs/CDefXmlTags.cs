/*
 * Holds the tag and attribute names used in the protocol XML, and turns a result-type attribute
 * text into a numeric result code. All members are compile-time constants apart from
 * xmlAttribTypToResuTyp. Since C# copies const values into the code that refers to them, changing
 * a value here only affects callers once they are rebuilt. The conversion method upper-cases its
 * input and tests fixed two-letter prefixes. It returns a code, returns -1 when there is no usable
 * input, or throws CCommException.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.x3.comm.util;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using Debug = System.Diagnostics.Debug;

namespace com.lornetro.x3.comm.protocol.defs
{
	/// <summary>
	/// Tag and attribute names for the protocol XML, plus the mapping from result-type attributes
	/// to numeric codes. Several attributes share a name across tags, such as "id", "typ" and "nb",
	/// so they can only be told apart by the tag they belong to.
	/// </summary>
	public class CDefXmlTags : java.lang.Object
	{
		/// <summary>
		/// XML_COMMENT_BEGIN and XML_COMMENT_END already contain the inner spaces, so text placed
		/// between them needs no padding. For example, a count of 5 becomes "&lt;!-- 5 --&gt;".
		/// </summary>
		internal const string XML_COMMENT_BEGIN = "<!-- ";

		internal const string XML_COMMENT_END = " -->";

		/// <summary>
		/// ID and TYP are private and repeat the text of the public id and typ attribute constants.
		/// Editing one of these does not change the others.
		/// </summary>
		private const string ID = "id";

		private const string TYP = "typ";

		public const string TAG_DEFACTIONS = "defactionss";

		public const string TAG_DEFACTION = "defaction";

		public const string ATT_DEFACTION_ID = "id";

		public const string ATT_DEFACTION_KIND = "kind";

		public const string ATT_DEFACTION_UNMARSH = "unmarsh";

		public const string TAG_DEFNODES = "defnodes";

		public const string TAG_DEFLEVELNODE = "deflevelnode";

		/// <summary>
		/// Despite its TAG_ prefix, this holds the attribute text "id", the same as the other id
		/// attributes.
		/// </summary>
		public const string TAG_DEFLEVELNODE_ID = "id";

		public const string TAG_DEFNODE = "defnode";

		public const string ATT_DEFNODE_HEX = "hex";

		public const string ATT_DEFNODE_LIB = "lib";

		public const string ATT_DEFNODE_LEVEL = "level";

		public const string ATT_DEFNODE_DECODED = "decoded";

		public const string ATT_DEFNODE_KIND = "kind";

		public const string ATT_DEFNODE_UNMARSH = "unmarsh";

		public const string ATT_DEFNODE_WINFUNC = "x3func";

		public const string TAG_SRVDESCR = "serverdescr";

		public const string TAG_CLIDESCR = "clientdescr";

		public const string TAG_CLIPROTO = "clientproto";

		public const string TAG_DEFELEM = "defelem";

		public const string ATT_DEFELEM_INFO = "inf";

		public const string ATT_DEFELEM_LEN = "len";

		public const string ATT_DEFELEM_TYPE = "typ";

		public const string TAG_DEFSARG = "defsarg";

		public const string ATT_DEFSARG_NB = "nb";

		/// <summary>
		/// Holds the same text as ATT_DEFSARG_NB, so reading the length attribute returns the count
		/// attribute.
		/// </summary>
		public const string ATT_DEFSARG_LEN = "nb";

		public const string TAG_DEFARG = "defarg";

		public const string TAG_DEFSEXT = "defsext";

		public const string ATT_DEFSEXT_NB = "nb";

		public const string ATT_DEFSEXT_LEN = "len";

		public const string TAG_DEFEXT = "defext";

		public const string TAG_DEFREP = "defrep";

		public const string TAG_DEFSUNMARSH = "defsunmarsh";

		public const string ATT_DEFSUNMARSH_NB = "nb";

		public const string TAG_DEFUNMARSH = "defunmarsh";

		public const string ATT_DEFUNMARSH_ID = "id";

		public const string ATT_DEFUNMARSH_INFO = "inf";

		public const string ATT_DEFUNMARSH_CALL = "call";

		public const string TAG_SEG = "seg";

		/// <summary>
		/// Segment, binary segment, segment node and dump sizes all use "sz", while the param
		/// attributes use "size". The two spellings are separate attributes.
		/// </summary>
		public const string ATT_SEG_SIZE = "sz";

		public const string TAG_SEGBIN = "segbin";

		public const string ATT_SEGBIN_SIZE = "sz";

		public const string TAG_SEGNODE = "segnode";

		public const string ATT_SEGNODE_LIB = "lib";

		public const string ATT_SEGNODE_HEX = "hex";

		public const string ATT_SEGNODE_SIZE = "sz";

		public const string ATT_SEGNODE_ARGS = "nba";

		public const string ATT_SEGNODE_EXTS = "nbe";

		public const string TAG_ARGS = "args";

		public const string ATT_ARGS_NB = "nb";

		public const string TAG_ARG = "arg";

		public const string ATT_ARG_ID = "id";

		/// <summary>
		/// Because of the Obsolete attribute, every use of this constant produces a compiler
		/// warning.
		/// </summary>
		[Obsolete]
		public const string ATT_ARG_ADDR = "by";

		public const string ATT_ARG_TYPE = "typ";

		public const string ATT_ARG_SIZE = "sz";

		public const string ATT_ARG_INFO = "inf";

		public const string TAG_ARGELEM = "argelem";

		public const string TAG_IST = "ist";

		public const string ATT_IST_WIN = "win";

		public const string ATT_IST_SCREEN = "srn";

		public const string ATT_IST_BLOC = "blc";

		public const string ATT_IST_FIELD = "fld";

		public const string ATT_IST_IDX = "idx";

		public const string TAG_PARAM = "param";

		public const string TAG_DEBUGINFO = "debuginfo";

		public const string ATT_PARAM_NUM = "num";

		public const string ATT_PARAM_POSTE = "poste";

		public const string ATT_PARAM_DIM = "dim";

		public const string ATT_PARAM_NB = "nb";

		public const string ATT_PARAM_SIZE = "size";

		public const string TAG_RESU = "resu";

		public const string ATT_RESU_TYPE = "typ";

		public const string ATT_RESU_MIME = "mime";

		public const string ATT_RESU_VALUE = "val";

		public const string ATT_RESU_LEN = "len";

		public const string TAG_SPGM = "spgm";

		public const string TAG_FUNC = "func";

		public const string ATT_SPGM_ID = "id";

		public const string ATT_ERRN = "errn";

		public const string ATT_ERRM = "errm";

		public const string ATT_ERRP = "errp";

		public const string ATT_ERRL = "errl";

		public const string ATT_ERRT = "errt";

		public const string ATT_DEBUG_TRACE = "trace";

		public const string ATT_DEBUG_TIMEEXEC = "execduration";

		public const string ATT_DEBUG_TIME = "totalduration";

		public const string ATT_DEBUG_EXCEP = "exceptiondetail";

		public const string TAG_EXECI = "execi";

		public const string ATT_EXECI_IST = "ist";

		public const string ATT_EXECI_ID = "id";

		/// <summary>
		/// Same tag name as TAG_PARAM. The two are used in different contexts.
		/// </summary>
		public const string TAG_EPM = "param";

		/// <summary>
		/// These repeat the text of ATT_PARAM_DIM, ATT_PARAM_NB and ATT_PARAM_SIZE, in line with
		/// TAG_EPM reusing the param tag.
		/// </summary>
		public const string ATT_EPM_DIM = "dim";

		public const string ATT_EPM_NB = "nb";

		public const string ATT_EPM_SIZE = "size";

		public const string ATT_EPM_TYP = "typ";

		public const string TAG_EXTENDS = "exts";

		public const string ATT_EXTENDS_NB = "nb";

		public const string ATT_EXTENDS_LEN = "len";

		public const string TAG_EXTEND = "ext";

		public const string ATT_EXTEND_TYPE = "typ";

		public const string ATT_EXTEND_VALUE = "val";

		public const string ATT_EXTEND_LEN = "len";

		public const string TAG_EXTPROPS = "extprops";

		public const string ATT_EXTPROPS_NB = "nb";

		public const string TAG_EXTPROP = "extprop";

		public const string ATT_EXTPROP_ID = "id";

		public const string TAG_EXTUTF8 = "extutf8";

		public const string TAG_DUMP = "dump";

		public const string ATT_DUMP_SIZE = "sz";

		public const string TAG_ISTDATAS = "istdatas";

		public const string TAG_ISTDATAS_IST = "adxid";

		/// <summary>
		/// Holds the same text as TAG_RESU, and ATT_ISTDATAS_RESU_TYPE holds the same "typ" as
		/// ATT_RESU_TYPE. These elements can only be told apart by their parent tag.
		/// </summary>
		public const string TAG_ISTDATAS_RESU = "resu";

		public const string ATT_ISTDATAS_RESU_TYPE = "typ";

		public const string ATT_ISTDATAS_RESU_FORMAT = "format";

		public const string TAG_ISTDATAS_OFFSETX = "offset";

		/// <summary>
		/// The *_PREF values are the two-letter prefixes tested by xmlAttribTypToResuTyp. The
		/// *_LABEL values are full names, and a label starts with its prefix, so a full label maps
		/// to the same code.
		/// </summary>
		public const string RESU_TYP_BLOB_PREF = "BL";

		/// <summary>
		/// xmlAttribTypToResuTyp tests literal strings, not these constants, so editing a prefix
		/// here does not change what the method matches.
		/// </summary>
		public const string RESU_TYP_CLOB_PREF = "CL";

		public const string RESU_TYP_DATE_PREF = "DA";

		public const string RESU_TYP_DCB_PREF = "DC";

		public const string RESU_TYP_INT_PREF = "IN";

		public const string RESU_TYP_LIB_PREF = "LI";

		/// <summary>
		/// NULL has a prefix but no label constant, unlike the other eight result types.
		/// </summary>
		public const string RESU_TYP_NULL_PREF = "NU";

		public const string RESU_TYP_SHORT_PREF = "SH";

		public const string RESU_TYP_STRU_PREF = "ST";

		/// <summary>
		/// A label maps through its first two letters. For example, "SHORT" gives "SH" and so 45,
		/// and "DCB" gives "DC" and so 47.
		/// </summary>
		public const string RESU_TYP_BLOB_LABEL = "BLOB";

		public const string RESU_TYP_CLOB_LABEL = "CLOB";

		public const string RESU_TYP_DATE_LABEL = "DATE";

		public const string RESU_TYP_DCB_LABEL = "DCB";

		public const string RESU_TYP_INT_LABEL = "INT";

		public const string RESU_TYP_LIB_LABEL = "LIB";

		public const string RESU_TYP_SHORT_LABEL = "SHORT";

		public const string RESU_TYP_STRU_LABEL = "STRU";

		/// <summary>
		/// Callers must be prepared for CCommException, because any input of two or more characters
		/// without a known prefix throws rather than returning a code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			232,
			66,
			147,
			201,
			142,
			132,
			142,
			132,
			142,
			132,
			142,
			132,
			142,
			132,
			142,
			132,
			142,
			132,
			142,
			132,
			142,
			131,
			159,
			19
		})]
		public static int xmlAttribTypToResuTyp(string aAttribTyp)
		{
			// Matching is by the first two letters only, after upper-casing. For example, "stru",
			// "STRU" and "Stx" all give 122, and "date" gives 51. Null or a single character
			// returns -1 without any error. A string of two or more characters with no known
			// prefix throws CCommException with code 55.
			if (aAttribTyp != null && aAttribTyp.Length > 1)
			{
				// ToUpper with no argument follows the current culture's casing rules. The
				// upper-cased text replaces the parameter, so later tests and the error message
				// both see it.
				aAttribTyp = aAttribTyp.ToUpper();
				// The nine prefixes are distinct two-letter strings, so at most one test can match
				// and the order of the tests does not change the result.
				if (aAttribTyp.StartsWith("ST"))
				{
					return 122;
				}
				if (aAttribTyp.StartsWith("DA"))
				{
					return 51;
				}
				if (aAttribTyp.StartsWith("IN"))
				{
					return 46;
				}
				if (aAttribTyp.StartsWith("DC"))
				{
					return 47;
				}
				if (aAttribTyp.StartsWith("BL"))
				{
					return 124;
				}
				if (aAttribTyp.StartsWith("CL"))
				{
					return 125;
				}
				if (aAttribTyp.StartsWith("LI"))
				{
					return 44;
				}
				if (aAttribTyp.StartsWith("SH"))
				{
					return 45;
				}
				// The null type maps to 0, which differs from the -1 returned for missing input.
				if (aAttribTyp.StartsWith("NU"))
				{
					return 0;
				}
				// The message shows the upper-cased text, so an input of "xyz" is reported as
				// "unknown resu typ [XYZ]".
				string message = new StringBuilder().append("unknown resu typ [").append(aAttribTyp).append("]").toString();
				throw new CCommException(CCommException.ERR_RESU_TYP, message);
			}
			// Reached for null and for any string shorter than two characters, including an empty
			// one.
			return -1;
		}

		/// <summary>
		/// The constructor does no work. Every member is a constant or static, so no instance is
		/// needed to use them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(11)]
		public CDefXmlTags()
		{
		}
	}
}
