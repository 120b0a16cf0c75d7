/*
 * Defines one protocol node and the static tables that check a node id byte by byte. An id packs
 * up to three bytes into an int: the first in bits 16-23, the second in 8-15 and the third in 0-7.
 * validExtend_1 checks the first byte against the root table. An extended match returns minus the
 * index of the table that validExtend_2 checks next, and likewise for validExtend_3. Each of these
 * ends with the finished id or a CCommException with code 300. An instance is built from a hex id,
 * a level, a comma-separated kind list and an optional unmarshal function, and it derives its
 * header size and id bytes from the id. The other methods report that definition as trace text,
 * descriptor text or XML, adding the nested argument, result and extension definitions when they
 * are present.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.protocol.defs
{
	/// <summary>
	/// Holds one node's numeric id, level, up to five kind letters, descriptions, and its argument,
	/// result and extension definitions. The id and its derived fields, the level and the unmarshal
	/// parts are set only by the constructors. The kinds, the descriptions and the extensions can
	/// still change later through their internal setters and addDefinitionExtend.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber" })]
	public class CDefNode : CDefIntId, IDescriber
	{
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void kv()
		{
		}

		// Error code that validExtend_1, validExtend_2 and validExtend_3 pass as the literal 300
		// when a byte matches no table entry.
		public const int WHY_ERR_NODE_PROTOCOL = 300;
		// The LIB_ strings name the values in those error messages, and the methods spell out the
		// same text.
		private const string LIB_LASTBYTE1VAL = "LastByte_1_val";
		private const string LIB_LASTBYTE2VAL = "LastByte_2_val";
		private const string LIB_LASTBYTE3VAL = "LastByte_3_val";
		private const string LIB_EXTEND2IDX = "Extend_2_idx";
		private const string LIB_EXTEND3IDX = "Extend_3_idx";
		private const string LIB_LISTEXT1 = "LIST_EXT_1";
		// Constants come in pairs. The public one is a full node id, built as first byte << 16,
		// plus second << 8, plus the third byte. The LASTBYTE_ one is the table entry for that
		// id's last byte. For example, NDDEB 917761 is 0x0E0101, and its entry is 1. ND_RCN and
		// its entry are both 0.
		private const int LASTBYTE_ND_RCN = 0;
		public const int ND_RCN = 0;
		// An entry with bit 24 set is extended. 16842766 is 0x0101000E: byte 0x0E is accepted, and
		// the next byte goes to table 1. NDEXT, 917504 = 0x0E0000, is the id made of that first
		// byte alone.
		private const int LASTBYTE_NDEXT = 16842766;
		public const int NDEXT = 917504;
		// 0x01010001 is second byte 0x01 under NDEXT, extended to third-level table 1, and NDOPEN
		// is 0x0E0100 = 917760. The plain entries from LASTBYTE_NDDEB to LASTBYTE_NDOMENB are
		// third bytes under it. For example, NDOMENB is 0x0E0163 = 917859.
		private const int LASTBYTE_NDOPEN = 16842753;
		public const int NDOPEN = 917760;
		private const int LASTBYTE_NDDEB = 1;
		public const int NDDEB = 917761;
		private const int LASTBYTE_NDOFENB = 2;
		public const int NDOFENB = 917762;
		private const int LASTBYTE_NDOFENH = 3;
		public const int NDOFENH = 917763;
		private const int LASTBYTE_NDOFENA = 4;
		public const int NDOFENA = 917764;
		private const int LASTBYTE_NDOFENP = 5;
		public const int NDOFENP = 917765;
		private const int LASTBYTE_NDODIAG = 6;
		public const int NDODIAG = 917766;
		private const int LASTBYTE_NDODGSB = 7;
		public const int NDODGSB = 917767;
		private const int LASTBYTE_NDOBOXI = 8;
		public const int NDOBOXI = 917768;
		private const int LASTBYTE_NDOBOXE = 10;
		public const int NDOBOXE = 917770;
		private const int LASTBYTE_NDOBOXW = 11;
		public const int NDOBOXW = 917771;
		private const int LASTBYTE_NDOBOXQ = 12;
		public const int NDOBOXQ = 917772;
		private const int LASTBYTE_NDOBOXS = 13;
		public const int NDOBOXS = 917773;
		private const int LASTBYTE_NDOBOUT = 20;
		public const int NDOBOUT = 917780;
		private const int LASTBYTE_NDOTBL = 21;
		public const int NDOTBL = 917781;
		private const int LASTBYTE_NDOCTB = 22;
		public const int NDOCTB = 917782;
		private const int LASTBYTE_NDOGRD = 23;
		public const int NDOGRD = 917783;
		private const int LASTBYTE_NDOBRD = 24;
		public const int NDOBRD = 917784;
		private const int LASTBYTE_NDOCMB = 25;
		public const int NDOCMB = 917785;
		private const int LASTBYTE_NDOFRM = 26;
		public const int NDOFRM = 917786;
		private const int LASTBYTE_NDOBOG = 27;
		public const int NDOBOG = 917787;
		private const int LASTBYTE_NDOONG = 28;
		public const int NDOONG = 917788;
		private const int LASTBYTE_NDOCSX = 29;
		public const int NDOCSX = 917789;
		private const int LASTBYTE_NDCREUX = 30;
		public const int NDCREUX = 917790;
		private const int LASTBYTE_NDOBPG = 31;
		public const int NDOBPG = 917791;
		private const int LASTBYTE_NDOIMG = 32;
		public const int NDOIMG = 917792;
		private const int LASTBYTE_NDOLST = 33;
		public const int NDOLST = 917793;
		private const int LASTBYTE_NDOCLS = 34;
		public const int NDOCLS = 917794;
		private const int LASTBYTE_NDOLLS = 35;
		public const int NDOLLS = 917795;
		private const int LASTBYTE_NDOJLB = 36;
		public const int NDOJLB = 917796;
		private const int LASTBYTE_NDOPFN = 37;
		public const int NDOPFN = 917797;
		private const int LASTBYTE_NDOFML = 39;
		public const int NDOFML = 917799;
		private const int LASTBYTE_NDOFLD = 40;
		public const int NDOFLD = 917800;
		private const int LASTBYTE_NDOARB = 41;
		public const int NDOARB = 917801;
		private const int LASTBYTE_NDOCAR = 42;
		public const int NDOCAR = 917802;
		private const int LASTBYTE_NDOLAR = 43;
		public const int NDOLAR = 917803;
		private const int LASTBYTE_NDOTXSC = 71;
		public const int NDOTXSC = 917831;
		private const int LASTBYTE_NDACV = 81;
		public const int NDACV = 917841;
		private const int LASTBYTE_NDOWIN = 87;
		public const int NDOWIN = 917847;
		private const int LASTBYTE_NDOMNCO = 94;
		public const int NDOMNCO = 917854;
		private const int LASTBYTE_NDOMENC = 95;
		public const int NDOMENC = 917855;
		private const int LASTBYTE_NDOMNAO = 96;
		public const int NDOMNAO = 917856;
		private const int LASTBYTE_NDOMNBO = 97;
		public const int NDOMNBO = 917857;
		private const int LASTBYTE_NDOMENA = 98;
		public const int NDOMENA = 917858;
		private const int LASTBYTE_NDOMENB = 99;
		public const int NDOMENB = 917859;
		// Third-byte table reached through NDOPEN. The static constructor fills it.
		private static int[] EXTENDS_OF_NDOPEN_3;
		// From here to NDCTTP, the ids are two-byte children of 0x0E, and their third byte is 0.
		// For example, LASTBYTE_ND_RAT 2 gives 0x0E0200 = 918016. The same entry value can appear
		// in different tables, as 2 does here and in LASTBYTE_NDOFENB.
		private const int LASTBYTE_ND_RAT = 2;
		public const int ND_RAT = 918016;
		private const int LASTBYTE_ND_EVT = 3;
		public const int ND_EVT = 918272;
		private const int LASTBYTE_NDTBLK = 4;
		public const int NDTBLK = 918528;
		private const int LASTBYTE_NDSUPLI = 10;
		public const int NDSUPLI = 920064;
		private const int LASTBYTE_NDINSLI = 11;
		public const int NDINSLI = 920320;
		private const int LASTBYTE_NDSATAN = 12;
		public const int NDSATAN = 920576;
		private const int LASTBYTE_ND_CLF = 20;
		public const int ND_CLF = 922624;
		private const int LASTBYTE_ND_CLT = 21;
		public const int ND_CLT = 922880;
		private const int LASTBYTE_NDDTOB = 22;
		public const int NDDTOB = 923136;
		private const int LASTBYTE_ND_REB = 25;
		public const int ND_REB = 923904;
		private const int LASTBYTE_ND_NAP = 26;
		public const int ND_NAP = 924160;
		private const int LASTBYTE_NDGIST = 30;
		public const int NDGIST = 925184;
		private const int LASTBYTE_NDCHGR = 31;
		public const int NDCHGR = 925440;
		private const int LASTBYTE_NDMIST = 32;
		public const int NDMIST = 925696;
		private const int LASTBYTE_NDCTSU = 34;
		public const int NDCTSU = 926208;
		private const int LASTBYTE_ND_DCL = 36;
		public const int ND_DCL = 926720;
		private const int LASTBYTE_ND_FCL = 37;
		public const int ND_FCL = 926976;
		private const int LASTBYTE_NDAFTB = 38;
		public const int NDAFTB = 927232;
		private const int LASTBYTE_NDRZLS = 39;
		public const int NDRZLS = 927488;
		private const int LASTBYTE_NDGLLS = 40;
		public const int NDGLLS = 927744;
		private const int LASTBYTE_NDULLS = 41;
		public const int NDULLS = 928000;
		private const int LASTBYTE_NDRZAR = 45;
		public const int NDRZAR = 929024;
		private const int LASTBYTE_NDGLAR = 46;
		public const int NDGLAR = 929280;
		private const int LASTBYTE_ND_DCA = 47;
		public const int ND_DCA = 929536;
		private const int LASTBYTE_ND_FCA = 48;
		public const int ND_FCA = 929792;
		private const int LASTBYTE_NDULAR = 49;
		public const int NDULAR = 930048;
		private const int LASTBYTE_NDCHTIT = 50;
		public const int NDCHTIT = 930304;
		private const int LASTBYTE_NDCTIT = 51;
		public const int NDCTIT = 930560;
		private const int LASTBYTE_NDCSTL = 52;
		public const int NDCSTL = 930816;
		private const int LASTBYTE_NDACTOBJ = 60;
		public const int NDACTOBJ = 932864;
		private const int LASTBYTE_NDFIMG = 63;
		public const int NDFIMG = 933632;
		private const int LASTBYTE_NDACTOP = 64;
		public const int NDACTOP = 933888;
		private const int LASTBYTE_NDAJLB = 66;
		public const int NDAJLB = 934400;
		private const int LASTBYTE_NDCHFM = 67;
		public const int NDCHFM = 934656;
		private const int LASTBYTE_NDDSLB = 68;
		public const int NDDSLB = 934912;
		private const int LASTBYTE_NDCOPMENU = 71;
		public const int NDCOPMENU = 935680;
		private const int LASTBYTE_NDIHLP = 72;
		public const int NDIHLP = 935936;
		private const int LASTBYTE_NDITTP = 73;
		public const int NDITTP = 936192;
		private const int LASTBYTE_NDCHLP = 74;
		public const int NDCHLP = 936448;
		private const int LASTBYTE_NDCTTP = 75;
		public const int NDCTTP = 936704;
		// Second-byte table for first byte 0x0E.
		private static int[] EXTENDS_OF_NDEXT_2;
		// 0x01020011 accepts first byte 0x11 and sends the next byte to table 2. ND_CMVD is
		// 0x110000 = 1114112, and the ids after it are its two-byte children. For example, NDCHVB
		// is 0x114700 = 1132288.
		private const int LASTBYTE_ND_CMVD = 16908305;
		public const int ND_CMVD = 1114112;
		private const int LASTBYTE_ND_INT = 5;
		public const int ND_INT = 1115392;
		private const int LASTBYTE_NDSYSTEM = 10;
		public const int NDSYSTEM = 1116672;
		private const int LASTBYTE_NDEXECI = 11;
		public const int NDEXECI = 1116928;
		private const int LASTBYTE_ND_ICL = 16;
		public const int ND_ICL = 1118208;
		private const int LASTBYTE_ND_CRD = 17;
		public const int ND_CRD = 1118464;
		private const int LASTBYTE_NDINED = 18;
		public const int NDINED = 1118720;
		private const int LASTBYTE_NDEDBK = 19;
		public const int NDEDBK = 1118976;
		private const int LASTBYTE_NDAFRE = 21;
		public const int NDAFRE = 1119488;
		private const int LASTBYTE_NDPKLS = 23;
		public const int NDPKLS = 1120000;
		private const int LASTBYTE_NDPKAR = 24;
		public const int NDPKAR = 1120256;
		private const int LASTBYTE_NDCHCR = 67;
		public const int NDCHCR = 1131264;
		private const int LASTBYTE_NDCHVL = 70;
		public const int NDCHVL = 1132032;
		private const int LASTBYTE_NDCHVB = 71;
		public const int NDCHVB = 1132288;
		// Second-byte table for first byte 0x11.
		private static int[] EXTENDS_OF_ND_CMVD_2;
		// 0x01030012 accepts first byte 0x12 and sends the next byte to table 3. NDIMPR is
		// 0x120000 = 1179648. For example, ND_IMRESULT is 0x127C00 = 1211392.
		private const int LASTBYTE_NDIMPR = 16973842;
		public const int NDIMPR = 1179648;
		private const int LASTBYTE_NDOUVIMP = 1;
		public const int NDOUVIMP = 1179904;
		private const int LASTBYTE_ND_IMF = 2;
		public const int ND_IMF = 1180160;
		private const int LASTBYTE_NDOMSG = 5;
		public const int NDOMSG = 1180928;
		private const int LASTBYTE_NDGTDT = 6;
		public const int NDGTDT = 1181184;
		private const int LASTBYTE_NDGTIM = 7;
		public const int NDGTIM = 1181440;
		private const int LASTBYTE_ND_OCX = 8;
		public const int ND_OCX = 1181696;
		private const int LASTBYTE_ND_IHM = 9;
		public const int ND_IHM = 1181952;
		private const int LASTBYTE_ND_LIM = 10;
		public const int ND_LIM = 1182208;
		private const int LASTBYTE_ND_GFD = 11;
		public const int ND_GFD = 1182464;
		private const int LASTBYTE_ND_SLF = 12;
		public const int ND_SLF = 1182720;
		private const int LASTBYTE_ND_ASK = 13;
		public const int ND_ASK = 1182976;
		private const int LASTBYTE_ND_IMC = 99;
		public const int ND_IMC = 1204992;
		private const int LASTBYTE_ND_IMSTATE = 123;
		public const int ND_IMSTATE = 1211136;
		private const int LASTBYTE_ND_IMRESULT = 124;
		public const int ND_IMRESULT = 1211392;
		// Second-byte table for first byte 0x12.
		private static int[] EXTENDS_OF_NDIMPR_2;
		// 0x01040013 accepts first byte 0x13 and sends the next byte to table 4. NDSPGM is
		// 0x130000 = 1245184, and NDRESULT, 0x130100 = 1245440, is its only child.
		private const int LASTBYTE_NDSPGM = 17039379;
		public const int NDSPGM = 1245184;
		private const int LASTBYTE_NDRESULT = 1;
		public const int NDRESULT = 1245440;
		// Second-byte table for first byte 0x13.
		private static int[] EXTENDS_OF_NDSPGM_2;
		// First-byte table. Apart from the placeholder 0, its entries are extended entries that
		// point into LIST_EXT_2.
		private static int[] EXTENDS_OF_ROOT_1;
		// LIST_EXT_n holds the candidate tables for byte n. The index inside an extended entry at
		// byte n-1 selects one of them.
		private static int[][] LIST_EXT_1;
		private static int[][] LIST_EXT_2;
		private static int[][] LIST_EXT_3;
		// Gathers the three lists by byte position.
		internal static int[][][] LIST_EXT_OF_LEVEL;
		// One-letter kind codes and their labels. getKindDefInString and getKindLibInString return
		// these same texts, and any other letter maps to "?" and "???".
		private const string NODE_EXTENSION = "E";
		private const string NODE_SCREEN_DEF = "S";
		private const string NODE_INTERACT = "I";
		private const string NODE_CLIENT = "C";
		private const string NODE_ADXD = "A";
		private const string NODE_X3IMP = "X";
		private const string NODE_UNKNOWN = "?";
		// Character forms of the kind codes, compared with the stored kinds by isKind.
		internal const char NODE_EXTENSION_CHAR = 'E';
		internal const char NODE_SCREEN_DEF_CHAR = 'S';
		internal const char NODE_INTERACT_CHAR = 'I';
		internal const char NODE_CLIENT_CHAR = 'C';
		internal const char NODE_ADXD_CHAR = 'A';
		internal const char NODE_X3IMP_CHAR = 'X';
		internal const char NODE_UNKNOWN_CHAR = '?';
		// Level letters. isNodeLevelRequest, isNodeLevelWindow and isNodeLevelClient pass their
		// character codes 82, 87 and 67 to isNodeLevel. 'C' serves both as a level and as a kind.
		internal const char NODE_LEVEL_REQUEST = 'R';
		internal const char NODE_LEVEL_WINDOW = 'W';
		internal const char NODE_LEVEL_CLIENT = 'C';
		private const string NODE_EXTENSION_LIB = "Extension";
		private const string NODE_SCREEN_DEF_LIB = "DefineScreen";
		private const string NODE_INTERACT_LIB = "Interactiv";
		private const string NODE_CLIENT_LIB = "FromClient";
		private const string NODE_ADXD_LIB = "ToAdxd";
		private const string NODE_X3IMP_LIB = "ToX3Imp";
		private const string NODE_UNKNOWN_LIB = "???";
		internal const string UNKNOWN = "???";
		// 0xFFFFFF: every bit of the three id bytes set.
		public const int DUMMY = 16777215;
		// decodedNodeIdInInfoString writes this text in place of a zero third byte.
		internal const string DUMMY_EXT = ".x__{__}";
		// setKind splits kind lists on the comma. getKindExtendedInString joins entries with it
		// and puts the dash between letter and label.
		private const string KIND_SEPARATOR = ",";
		private const string KIND_EXTEND_SEPARATOR = "-";
		// Labels that addDescrMiniInTB writes with the same literal text.
		internal const string ELEMENTS_START_LIB = " elems=[";
		internal const string ELEMENTS_END_LIB = "]";
		internal const string HAS_ARGS_LIB = "hasArg";
		internal const string NB_ARGS_LIB = "NbArgs";
		internal const string HAS_RESULT_LIB = "hasResult";
		internal const string HAS_EXTEND_LIB = "hasExtend";
		public const int NODEID_LIB_LENGTH = 10;
		// Full id: first byte in bits 16-23, second in 8-15, third in 0-7.
		private int pId;
		// First character of the level string. It stays '\0' when the node is built from an int
		// id.
		private char pLevel;
		// Hex text of the id, either as the caller gave it or as decodedNodeIdInHexString produced
		// it.
		private string pHexId;
		// 4, 5 or 6, from calcHeaderSize.
		private int pHeaderSize;
		// Header size minus the 3-byte prefix, which is the number of id bytes.
		private int pIdSize;
		// The id's bytes, first byte first, with pIdSize entries.
		private byte[] pBytesId;
		private string pLibId;
		// Room for five kind letters. Only the first pNbKind are read.
		private char[] pKind;
		private int pNbKind;
		private string pServerDescription;
		private string pClientDescription;
		private string pClientPrototype;
		private string pClientFunctionId;
		// Set only by the string constructor, along with pUnMarshFuncId, pDefinitionArgs and
		// pDefinitionResult, which are taken from it.
		private CDefUnMarshFunc pDefNodeUnMarshFunc;
		private string pUnMarshFuncId;
		private CDefNodeArgs pDefinitionArgs;
		private CDefNodeReply pDefinitionResult;
		// Null until addDefinitionExtend first runs.
		private CDefNodeExtends pDefinitionExtends;
		// Header bytes ahead of the id bytes. The constructors subtract the same literal 3.
		private const int SIZE_OF_PREFIX = 3;
		private const int MASK = 255;
		internal const string MESS_ERROR_CANTDECODE = "Communication protocol error. Can't decode NodeId.";
		internal const string MESS_ERROR_DOESNT_MATCH = " byte does'nt match.";
		internal const string MESS_ERROR_DOESNT_MATCH_1 = "First byte does'nt match.";
		internal const string MESS_ERROR_DOESNT_MATCH_2 = "Second byte does'nt match.";
		internal const string MESS_ERROR_DOESNT_MATCH_3 = "Third byte does'nt match.";

		[LineNumberTable(1078)]
		public virtual int getId()
		{
			return pId;
		}

		// 4, 5 or 6. See calcHeaderSize for how the id decides it.
		[LineNumberTable(1212)]
		public virtual int getHeaderSize()
		{
			return pHeaderSize;
		}

		[LineNumberTable(1217)]
		public virtual string getHexIdInString()
		{
			return pHexId;
		}

		[LineNumberTable(1187)]
		public virtual string getCliDescription()
		{
			return pClientDescription;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1179)]
		public virtual string getDecodedIdInString()
		{
			return decodedNodeIdInInfoString(pId);
		}

		// Label of the first kind only. For example, kinds "I,C" give "Interactiv".
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1150)]
		public virtual string getKindLibInString()
		{
			return getKindLibInString(getKind());
		}

		// The level as a one-character string. A node built from an int id gives a string holding
		// the zero character.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1237)]
		public virtual string getLevelInString()
		{
			return java.lang.String.valueOf(pLevel);
		}

		[LineNumberTable(1071)]
		public virtual CDefNodeArgs getDefinitionArgs()
		{
			return pDefinitionArgs;
		}

		[LineNumberTable(1280)]
		public virtual CDefNodeExtends getDefinitionExtends()
		{
			return pDefinitionExtends;
		}

		[LineNumberTable(1222)]
		public virtual string getIdInString()
		{
			return pLibId;
		}

		// Checks the first id byte against the root table. A plain match would return the id made
		// of that byte alone. An extended match returns minus the second-level table index, and no
		// match throws CCommException with code 300. For example, 0x0E matches 0x0101000E and
		// gives -1, so the second byte belongs to LIST_EXT_2[1]. A zero byte matches the
		// placeholder entry 0 but still yields 0, so it throws.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 19, 65, 70, 177, 133, 166, 133, 227,
		                 		69, 204, 109, 106, 109, 109, 114
		                 	})]
		public static int validExtend_1(ITracer aTracer, bool aTraceThisConnOn,
		                                byte aLastByte_1_val)
		{
			// The (sbyte) cast sign-extends, so bytes of 0x80 and above become negative and always
			// fail the lookup.
			int lastByte1 = (sbyte) aLastByte_1_val;
			// LIST_EXT_1[1] is the root table. Slot 0 is only a placeholder.
			int lookup = validLastByte(aTracer, aTraceThisConnOn, LIST_EXT_1[1], lastByte1);
			if (lookup > 0)
			{
				// LASTBYTE_ND_ICL equals 16 and is used here only as a shift count. For example,
				// 0x13 gives 0x130000 = 1245184.
				return lastByte1 << LASTBYTE_ND_ICL;
			}
			// The byte is valid but the id goes on. The value is minus the index of the next
			// table.
			if (lookup < 0)
			{
				return lookup;
			}
			// Reached on a zero result, meaning no entry matched or the byte was 0.
			StringBuilder stringBuilder = new StringBuilder(128);
			stringBuilder.append("Communication protocol error. Can't decode NodeId.").append(
				' ');
			stringBuilder.append("First byte does'nt match.");
			CStringFacilities.addInStringDescr(stringBuilder, "LIST_EXT_1", 1);
			CStringFacilities.addInStringDescr(stringBuilder, "LastByte_1_val", CBytesFacilities
				.byte2Hexa((byte) lastByte1));
			throw new CCommException(300, stringBuilder.ToString());
		}

		// Checks the second byte against LIST_EXT_2[aLastByte_2_idx]. A plain match returns first
		// byte << 16 plus second byte << 8. An extended match returns minus the third-level index,
		// and no match throws code 300. The index must be 0 to 4, or the array access throws, and
		// index 0 only holds the placeholder {0}. For example, bytes 0x0E and 0x01 with index 1
		// hit 0x01010001 and return -1, so a third byte follows.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 5, 65, 74, 177, 133, 170, 133, 227,
		                 		69, 205, 110, 107, 110, 115, 110, 115
		                 	})]
		public static int validExtend_2(ITracer aTracer, bool aTraceThisConnOn,
		                                byte aLastByte_1_val, int aLastByte_2_idx,
		                                byte aLastByte_2_val)
		{
			// Both bytes are sign-extended as in validExtend_1. The first byte is only used to
			// build the id and the message.
			int lastByte2 = (sbyte) aLastByte_2_val;
			int lastByte1 = (sbyte) aLastByte_1_val;
			int lookup = validLastByte(aTracer, aTraceThisConnOn, LIST_EXT_2[aLastByte_2_idx],
			                         lastByte2);
			if (lookup > 0)
			{
				// For example, first byte 0x0E with second byte 0x02 gives 0x0E0200 = 918016.
				return (lastByte1 << LASTBYTE_ND_ICL) + (lastByte2 << 8);
			}
			if (lookup < 0)
			{
				return lookup;
			}
			// Zero result: no match, or a zero second byte. The message shows the first byte, the
			// table index and the second byte.
			StringBuilder stringBuilder = new StringBuilder(128);
			stringBuilder.append("Communication protocol error. Can't decode NodeId.").append(
				' ');
			stringBuilder.append("Second byte does'nt match.");
			CStringFacilities.addInStringDescr(stringBuilder, "LastByte_1_val", CBytesFacilities
				.byte2Hexa((byte) lastByte1));
			CStringFacilities.addInStringDescr(stringBuilder, "Extend_2_idx",
			                                   aLastByte_2_idx);
			CStringFacilities.addInStringDescr(stringBuilder, "LastByte_2_val", CBytesFacilities
				.byte2Hexa((byte) lastByte2));
			throw new CCommException(300, stringBuilder.ToString());
		}

		// Checks the third byte against LIST_EXT_3[aLastByte_3_idx] and, on a plain match, returns
		// all three bytes combined. Only index 1 holds a real table, and none of its entries is
		// extended, so with that table the result is always an id or an exception. For example,
		// 0x0E, 0x01 and 0x05 with index 1 give 0x0E0105 = 917765 = NDOFENP.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		                 	{
		                 		157, 247, 65, 77, 179, 134, 172, 134, 228,
		                 		69, 205, 110, 107, 110, 115, 115, 111, 115
		                 	})]
		public static int validExtend_3(ITracer aTracer, bool aTraceThisConnOn,
		                                byte aLastByte_1_val, byte aLastByte_2_val,
		                                int aLastByte_3_idx, byte aLastByte_3_val)
		{
			int lastByte3 = (sbyte) aLastByte_3_val;
			int lastByte1 = (sbyte) aLastByte_1_val;
			int lastByte2 = (sbyte) aLastByte_2_val;
			int lookup = validLastByte(aTracer, aTraceThisConnOn, LIST_EXT_3[aLastByte_3_idx], lastByte3);
			if (lookup > 0)
			{
				// Example: 0x0E << 16 + 0x01 << 8 + 0x28 = 917800 = NDOFLD.
				return (lastByte1 << LASTBYTE_ND_ICL) + (lastByte2 << 8) + lastByte3;
			}
			if (lookup < 0)
			{
				return lookup;
			}
			// Zero result: no match, or a zero third byte. The message lists all three bytes and
			// the table index.
			StringBuilder stringBuilder = new StringBuilder(128);
			stringBuilder.append("Communication protocol error. Can't decode NodeId.").append(
				' ');
			stringBuilder.append("Third byte does'nt match.");
			CStringFacilities.addInStringDescr(stringBuilder, "LastByte_1_val", CBytesFacilities
				.byte2Hexa((byte) lastByte1));
			CStringFacilities.addInStringDescr(stringBuilder, "LastByte_2_val", CBytesFacilities
				.byte2Hexa((byte) lastByte2));
			CStringFacilities.addInStringDescr(stringBuilder, "Extend_3_idx",
			                                   aLastByte_3_idx);
			CStringFacilities.addInStringDescr(stringBuilder, "LastByte_3_val", CBytesFacilities
				.byte2Hexa((byte) lastByte3));
			throw new CCommException(300, stringBuilder.ToString());
		}

		// True once addDefinitionExtend has run at least once.
		[LineNumberTable(1337)]
		public virtual bool hasDefinitionExtends()
		{
			return pDefinitionExtends != null;
		}

		// False for nodes built without an unmarshal function, and for nodes whose unmarshal
		// function gave no args definition.
		[LineNumberTable(1312)]
		public virtual bool hasDefinitionArgs()
		{
			return pDefinitionArgs != null;
		}

		// Checks every kind of the node, not only the first.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1392)]
		public virtual bool isNodeInteract()
		{
			return isKind('I');
		}

		// Appends the node's own fields as name/value pairs. Then it adds the nested args, result
		// and extends descriptions in that order, each only when present. NbArgs is written as 0
		// when there are no args. The same buffer is returned so calls can be chained.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 174, 66, 124, 127, 2, 115, 124, 124,
		                 		124, 124, 159, 4, 105, 142, 105, 142, 105,
		                 		142
		                 	})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("hex", pHexId);
			aTB.appendDescr("decoded", decodedNodeIdInInfoString(pId));
			aTB.appendDescr("level", pLevel);
			aTB.appendDescr("lib", pLibId);
			aTB.appendDescr("kind", getKindExtendedInString());
			aTB.appendDescr("unmarsh", pUnMarshFuncId);
			aTB.appendDescr("x3func", pClientFunctionId);
			aTB.appendDescr("NbArgs", pDefinitionArgs == null ? 0 : pDefinitionArgs.size());
			if (hasDefinitionArgs())
			{
				pDefinitionArgs.addDescrInTB(aTB);
			}
			if (hasDefinitionResult())
			{
				pDefinitionResult.addDescrInTB(aTB);
			}
			if (hasDefinitionExtends())
			{
				pDefinitionExtends.addDescrInTB(aTB);
			}
			return aTB;
		}

		// Appends the client function id and a short list of which nested parts exist. A node with
		// 2 args, a result and no extends gives " elems=[hasArg:2,hasResult]". An args definition
		// of size 0 is left out, while result and extends count whenever they are non-null. With
		// nothing present, the list is " elems=[]".
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 167, 98, 156, 99, 109, 151, 127, 5, 131,
		                 		137, 100, 106, 109, 131, 137, 100, 106, 109, 131, 109
		                 	})]
		public virtual CTraceBuffer addDescrMiniInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("x3func", pClientFunctionId);
			var hasElems = false;
			aTB.append(" elems=[");
			if (pDefinitionArgs != null && pDefinitionArgs.size() > 0)
			{
				aTB.append("hasArg").append(':').append(pDefinitionArgs.size());
				hasElems = true;
			}
			if (hasDefinitionResult())
			{
				// Commas go only between elements, so the list never starts or ends with one.
				if (hasElems)
				{
					aTB.append(',');
				}
				aTB.append("hasResult");
				hasElems = true;
			}
			if (hasDefinitionExtends())
			{
				if (hasElems)
				{
					aTB.append(',');
				}
				aTB.append("hasExtend");
				hasElems = true;
			}
			aTB.append("]");
			return aTB;
		}

		// True when any of the node's kinds is 'S'.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1376)]
		public virtual bool isNodeDef()
		{
			return isKind(NODE_SCREEN_DEF_CHAR);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1425)]
		public virtual bool isNodeLevelClient()
		{
			// 67 is 'C', matching NODE_LEVEL_CLIENT.
			return isNodeLevel(67);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1409)]
		public virtual bool isNodeLevelRequest()
		{
			// 82 is 'R', matching NODE_LEVEL_REQUEST.
			return isNodeLevel(82);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1417)]
		public virtual bool isNodeLevelWindow()
		{
			// 87 is 'W', matching NODE_LEVEL_WINDOW.
			return isNodeLevel(87);
		}

		// True for a fixed set of ten ids and false for all others. NDRESULT counts only when
		// aRemoteVers is below 150009. Kinds and level play no part.
		[LineNumberTable(1437)]
		public virtual bool isNodeWaitUser(int aRemoteVers)
		{
			return (pId == NDGIST) || (pId == NDSATAN) || (pId == NDOBOXI) ||
			       ((pId == NDRESULT) && (aRemoteVers < 150009)) ||
			       (pId == ND_ASK) || (pId == NDEXECI) || (pId == ND_REB) ||
			       (pId == ND_CLT) || (pId == NDINED) || (pId == NDEDBK);
		}

		[LineNumberTable(1304)]
		public virtual string getClientFunctionId()
		{
			return pClientFunctionId;
		}

		// Returns the node's own array, not a copy, so writing to it changes this node's bytes.
		[LineNumberTable(1094)]
		public virtual byte[] getIdInBytes()
		{
			return pBytesId;
		}

		// Writes the node as a defnode element whose attributes are the fields that addDescrInSB
		// shows. The children follow in a fixed order: serverdescr always, then the unmarshal
		// function's own XML when present, then clientdescr and clientproto only when set. The
		// args, result and extends objects are not written directly here, unlike in addDescrInSB.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 160, 130, 106, 141, 114, 119, 114, 114,
		                 		114, 114, 114, 138, 106, 109, 106, 110, 106,
		                 		106, 109, 138, 105, 142, 137, 106, 109, 106,
		                 		115, 106, 106, 109, 170, 137, 106, 109, 106,
		                 		110, 106, 106, 109, 170, 106, 106, 109, 138
		                 	})]
		internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			aSB.append('<');
			aSB.append("defnode");
			CStringFacilities.addInStringAttributs(aSB, "hex", pHexId);
			CStringFacilities.addInStringAttributs(aSB, "decoded",
			                                       decodedNodeIdInInfoString(pId));
			CStringFacilities.addInStringAttributs(aSB, "level", pLevel);
			CStringFacilities.addInStringAttributs(aSB, "lib", pLibId);
			CStringFacilities.addInStringAttributs(aSB, "kind", getKindExtendedInString());
			CStringFacilities.addInStringAttributs(aSB, "unmarsh", pUnMarshFuncId);
			CStringFacilities.addInStringAttributs(aSB, "x3func", pClientFunctionId);
			aSB.append('>');
			aSB.append('<');
			aSB.append("serverdescr");
			aSB.append('>');
			// Appended without conversion. Until setServDescr runs, a node from the string
			// constructor has a null server description, which comes out as the text "null".
			aSB.append(pServerDescription);
			aSB.append('<');
			aSB.append('/');
			aSB.append("serverdescr");
			aSB.append('>');
			if (pDefNodeUnMarshFunc != null)
			{
				pDefNodeUnMarshFunc.addXmlViewInBuffer(aSB);
			}
			if (hasClientDescription())
			{
				aSB.append('<');
				aSB.append("clientdescr");
				aSB.append('>');
				// Only the client description goes through XML value conversion before it is
				// appended.
				aSB.append(CXmlFacilities.stringToXmlValue(pClientDescription));
				aSB.append('<');
				aSB.append('/');
				aSB.append("clientdescr");
				aSB.append('>');
			}
			if (hasClientPrototype())
			{
				aSB.append('<');
				aSB.append("clientproto");
				aSB.append('>');
				// Appended without conversion, unlike the client description.
				aSB.append(pClientPrototype);
				aSB.append('<');
				aSB.append('/');
				aSB.append("clientproto");
				aSB.append('>');
			}
			aSB.append('<');
			aSB.append('/');
			aSB.append("defnode");
			aSB.append('>');
			return aSB;
		}

		// Writes each id byte as its hex form from CBytesFacilities, then its decimal value in
		// braces, padded to two digits below 10. For 918016 = 0x0E0200, the decimal parts are {14}
		// and {02}, followed by the placeholder for the zero third byte. Values of 100 and up get
		// three digits, as in {123}. A zero second byte is still written as {00}.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 139, 66, 105, 103, 104, 103, 134, 106,
		                 		106, 102, 106, 112, 106, 106, 102, 106, 112,
		                 		134, 107, 106, 103, 106, 179, 141
		                 	})]
		internal static string decodedNodeIdInInfoString(int aNodeId)
		{
			var stringBuilder = new StringBuilder(48);
			int mask = 255;
			// The shift by LASTBYTE_ND_ICL (16) isolates the first id byte.
			int byte1 = aNodeId >> LASTBYTE_ND_ICL & mask;
			int byte2 = aNodeId >> 8 & mask;
			int byte3 = aNodeId & mask;
			CBytesFacilities.addByte2HexaInSB(stringBuilder, (byte) byte1);
			stringBuilder.append('{');
			if (byte1 < 10)
			{
				stringBuilder.append('0');
			}
			stringBuilder.append(byte1).append('}');
			CBytesFacilities.addByte2HexaInSB(stringBuilder, (byte) byte2);
			stringBuilder.append('{');
			if (byte2 < 10)
			{
				stringBuilder.append('0');
			}
			stringBuilder.append(byte2).append('}');
			// A zero third byte means a two-byte id, so it is shown as a placeholder rather than
			// as "00{00}".
			if (byte3 > 0)
			{
				CBytesFacilities.addByte2HexaInSB(stringBuilder, (byte) byte3);
				stringBuilder.append('{');
				if (byte3 < 10)
				{
					stringBuilder.append('0');
				}
				stringBuilder.append(byte3).append('}');
			}
			else
			{
				stringBuilder.append(".x__{__}");
			}
			return stringBuilder.ToString();
		}

		[LineNumberTable(1707)]
		internal static bool isNodeExtended(int aNodeId)
		{
			// Bit 24 (16777216 = 0x01000000) flags a table entry as pointing to a next-level
			// table.
			return ((aNodeId & 16777216) >> 24 == 1);
		}

		[LineNumberTable(1718)]
		internal static int extractIndex(int aNodeId)
		{
			// Bits 16-23 hold the next-level table index. For example, 0x01030012 gives 3.
			return (aNodeId & 16711680) >> LASTBYTE_ND_ICL;
		}

		// No zero padding: 917504 becomes "E0000", not "0E0000".
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1031)]
		internal static string decodedNodeIdInHexString(int aNodeId)
		{
			return Integer.toHexString(aNodeId).ToUpper();
		}

		// Starts at 4 for one id byte and adds one for each further byte. The third byte counts
		// only when the second is non-zero. So 0x0E0000 gives 4, 0x0E0200 gives 5, and 0x0E0101
		// gives 6, while 0x0E0001 also gives 4.
		[LineNumberTable(new byte[] { 158, 144, 66, 131, 138, 101, 138, 165 })]
		private static int calcHeaderSize(int aNodeId)
		{
			var headerSize = 4;
			if ((aNodeId & 65280) != 0)
			{
				headerSize++;
				if ((aNodeId & 255) != 0)
				{
					headerSize++;
				}
			}
			return headerSize;
		}

		// Writes the first aIdSize bytes of the id, most significant first. For 0x0E0105 with size
		// 3 the result is {0x0E, 0x01, 0x05}, and with size 2 the third byte is dropped. aIdSize
		// must be at least 1.
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 199, 162, 136, 143, 133, 142, 133, 172
		                 	})]
		private static byte[] initBytesId(int aIdSize, int aId)
		{
			var bytesId = new byte[aIdSize];
			bytesId[0] = (byte) (aId >> LASTBYTE_ND_ICL & 255);
			if (aIdSize > 1)
			{
				bytesId[1] = (byte) (aId >> 8 & 255);
				if (aIdSize > 2)
				{
					bytesId[2] = (byte) (aId & 255);
				}
			}
			return bytesId;
		}

		// Splits the list on commas and keeps only the first character of each token, so
		// "Interactiv,C" gives 'I' and 'C'. StringTokenizer skips empty tokens, so ",,I" gives
		// just 'I', and an empty or comma-only string leaves pNbKind at 0. Writing always starts
		// at slot 0. More than five tokens run past pKind and throw.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 29, 162, 141, 99, 137, 104, 144, 135,
		                 		104
		                 	})]
		internal virtual void setKind(string aKindFull)
		{
			var stringTokenizer = new StringTokenizer(aKindFull, ",");
			var nbKind = 0;
			while (true)
			{
				if (!stringTokenizer.hasMoreTokens())
				{
					break;
				}
				var kind = stringTokenizer.nextToken();
				pKind[nbKind] = java.lang.String.instancehelper_charAt(kind, 0);
				nbKind++;
			}
			pNbKind = nbKind;
		}

		// Joins each kind as letter, dash and label, separated by commas. For example, kinds 'I'
		// and 'C' give "I-Interactiv,C-FromClient", and no kinds give an empty string.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 121, 66, 105, 99, 138, 101, 109, 118,
		                 		109, 118, 135
		                 	})]
		internal virtual string getKindExtendedInString()
		{
			var stringBuilder = new StringBuilder(32);
			for (var i = 0; i < pNbKind; i++)
			{
				if (i > 0)
				{
					stringBuilder.append(",");
				}
				stringBuilder.append(getKindDefInString(pKind[i]));
				stringBuilder.append("-");
				stringBuilder.append(getKindLibInString(pKind[i]));
			}
			return stringBuilder.ToString();
		}

		[LineNumberTable(1345)]
		public virtual bool hasDefinitionResult()
		{
			return pDefinitionResult != null;
		}

		[LineNumberTable(1320)]
		public virtual bool hasClientDescription()
		{
			return pClientDescription != null;
		}

		[LineNumberTable(1328)]
		public virtual bool hasClientPrototype()
		{
			return pClientPrototype != null;
		}

		// Maps each of the six known kind letters to itself as a string, and any other character
		// to "?". For example, 'Z' or '\0' give "?".
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 116, 97, 67, 191, 22, 135, 135, 135,
		                 		135, 135, 135
		                 	})]
		internal virtual string getKindDefInString(char aKind)
		{
			var i = aKind;
			int num = i;
			switch (num)
			{
					case 65:
					{
					return "A";
				}
					case 67:
					{
					return "C";
				}
					case 69:
					{
					return "E";
				}
					case 83:
					{
					return "S";
				}
					case 73:
					{
					return "I";
				}
					case 88:
					{
					return "X";
				}
					default:
					{
					return "?";
				}
			}
		}

		// Maps kind letters to their labels. Any other character gives "???".
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 110, 161, 67, 191, 22, 135, 135, 135,
		                 		135, 135, 135
		                 	})]
		internal virtual string getKindLibInString(char aKind)
		{
			var i = aKind;
			int num = i;
			switch (num)
			{
					case 65:
					{
					return "ToAdxd";
				}
					case 67:
					{
					return "FromClient";
				}
					case 69:
					{
					return "Extension";
				}
					case 83:
					{
					return "DefineScreen";
				}
					case 73:
					{
					return "Interactiv";
				}
					case 88:
					{
					return "ToX3Imp";
				}
					default:
					{
					return "???";
				}
			}
		}

		// First kind only. If setKind never stored a kind, this is the array's initial '\0', which
		// the mapping methods report as unknown.
		[LineNumberTable(1101)]
		internal virtual char getKind()
		{
			return pKind[0];
		}

		// Scans only the first pNbKind letters. Slots beyond that are ignored even if an earlier
		// setKind call filled them.
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 58, 97, 67, 99, 138, 108, 99, 135
		                 	})]
		internal virtual bool isKind(char aKind)
		{
			var idx = 0;
			while (true)
			{
				if (idx >= pNbKind)
				{
					break;
				}
				if (pKind[idx] == aKind)
				{
					return true;
				}
				idx++;
			}
			return false;
		}

		// Compares the level character with a character code, such as 87 for 'W'.
		[LineNumberTable(1401)]
		public virtual bool isNodeLevel(int aLevel)
		{
			return (pLevel == aLevel);
		}

		// Looks for the first entry whose low byte equals aLastByte. A plain match returns the
		// byte itself, an extended match returns minus its index, and no match returns 0. A plain
		// match of byte 0 also returns 0, so callers cannot tell it from no match. For example,
		// 0x12 against the root table hits 0x01030012 and returns -3.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		157, 238, 98, 100, 131, 131, 133, 101, 139,
		                 		99, 105, 101, 234, 78, 131, 135
		                 	})]
		private static int validLastByte(ITracer aTracer, bool aTraceThisConnOn,
		                                 int[] aListOfLastByteStruct, int aLastByte)
		{
			var length = aListOfLastByteStruct.Length;
			var i = 0;
			var result = 0;
			while (true)
			{
				if (i >= length)
				{
					break;
				}
				// Entries are checked in array order, and the first match wins.
				var entry = aListOfLastByteStruct[i];
				// Only the low byte of the entry is compared. The caller passes a sign-extended
				// byte, so values above 0x7F are negative and never equal a masked entry.
				if ((entry & 255) == aLastByte)
				{
					result = aLastByte;
					if (isNodeExtended(entry))
					{
						// A negative result tells the caller to read one more byte and check it
						// against the table at that index.
						result = extractIndex(entry)*-1;
					}
					return result;
				}
				i++;
			}
			return 0;
		}

		// Estimates a buffer size: 256 for the node's own fields plus each nested part's own
		// estimate. toStringDescr sizes its buffer with it.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 87, 162, 103, 122, 122, 122
		                 	})]
		public virtual int getLengthOfDescr()
		{
			var len = 256;
			len += pDefinitionArgs == null ? 0 : pDefinitionArgs.getLengthOfDescr();
			len += pDefinitionResult == null ? 0 : pDefinitionResult.getLengthOfDescr();
			len += pDefinitionExtends == null ? 0 : pDefinitionExtends.getLengthOfDescr();
			return len;
		}

		// Same fields and nesting order as addDescrInTB, written with CStringFacilities into a
		// plain StringBuilder.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 181, 66, 114, 119, 114, 114, 114, 114,
		                 		114, 159, 3, 105, 142, 105, 142, 105, 142
		                 	})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "hex", pHexId);
			CStringFacilities
				.addInStringDescr(aSB, "decoded", decodedNodeIdInInfoString(pId));
			// The level is cast to int here, so its character code is written, for example 87 for
			// 'W'. addDescrInTB passes the char instead.
			CStringFacilities.addInStringDescr(aSB, "level", (int) pLevel);
			CStringFacilities.addInStringDescr(aSB, "lib", pLibId);
			CStringFacilities.addInStringDescr(aSB, "kind", getKindExtendedInString());
			CStringFacilities.addInStringDescr(aSB, "unmarsh", pUnMarshFuncId);
			CStringFacilities.addInStringDescr(aSB, "x3func", pClientFunctionId);
			CStringFacilities
				.addInStringDescr(aSB, "NbArgs", pDefinitionArgs == null ? 0 : pDefinitionArgs.size());
			if (hasDefinitionArgs())
			{
				pDefinitionArgs.addDescrInSB(aSB);
			}
			if (hasDefinitionResult())
			{
				pDefinitionResult.addDescrInSB(aSB);
			}
			if (hasDefinitionExtends())
			{
				pDefinitionExtends.addDescrInSB(aSB);
			}
			return aSB;
		}

		// Boxes pId as a java.lang.Integer.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1086)]
		public override Integer getDefId()
		{
			return Integer.valueOf(pId);
		}

		// Builds a placeholder definition from a numeric id. It has the kind '?', and "???" for
		// the unmarshal id, the server description and the client function. The level, the library
		// id, the client texts and all nested definitions stay unset.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 204, 130, 233, 13, 205, 200, 200, 200,
		                 		232, 80, 200, 200, 232, 77, 141, 104, 114,
		                 		111, 152, 140, 108, 108, 108
		                 	})]
		internal CDefNode(int aId)
		{
			pKind = new char[5];
			pNbKind = 0;
			pServerDescription = null;
			pClientDescription = null;
			pClientPrototype = null;
			pDefinitionArgs = null;
			pDefinitionResult = null;
			pDefinitionExtends = null;
			pHexId = decodedNodeIdInHexString(aId);
			pId = aId;
			// The order matters: the header size needs pId, and the id size and bytes need the
			// header size.
			pHeaderSize = calcHeaderSize(pId);
			// Subtracting the 3-byte prefix leaves the id length, from 1 to 3.
			pIdSize = pHeaderSize - 3;
			pBytesId = initBytesId(pIdSize, pId);
			// One kind, '?', so getKind and the kind labels report the node as unknown.
			setKind("?");
			pUnMarshFuncId = "???";
			pServerDescription = "???";
			pClientFunctionId = "???";
		}

		// Builds a definition from text. It takes the id in hex, a library id, a level, a
		// comma-separated kind list, an optional unmarshal function and a client function id. For
		// "E0105" the id is 917765, the header size 6 and the bytes {0x0E, 0x01, 0x05}. The server
		// and client descriptions stay null until the setters run.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 194, 98, 233, 159, 166, 205, 200, 200,
		                 		200, 232, 80, 200, 200, 232, 115, 136, 111,
		                 		114, 111, 152, 142, 104, 137, 137, 133, 105,
		                 		110, 110, 206
		                 	})]
		public CDefNode(string aHexId, string aLibId, string aLevel, string aKind,
		                CDefUnMarshFunc aDefNodeUnMarshFunc, string aWinFunction)
		{
			pKind = new char[5];
			pNbKind = 0;
			pServerDescription = null;
			pClientDescription = null;
			pClientPrototype = null;
			pDefinitionArgs = null;
			pDefinitionResult = null;
			pDefinitionExtends = null;
			// The caller's text is kept as is, so "e0105" and "E0105" give the same id but
			// different hex strings.
			pHexId = aHexId;
			// LASTBYTE_ND_ICL (16) is used here as the radix. A string that is not hex throws
			// NumberFormatException.
			pId = Integer.parseInt(aHexId, LASTBYTE_ND_ICL);
			pHeaderSize = calcHeaderSize(pId);
			pIdSize = pHeaderSize - 3;
			pBytesId = initBytesId(pIdSize, pId);
			// Only the first character of aLevel is kept. An empty string throws.
			pLevel = java.lang.String.instancehelper_charAt(aLevel, 0);
			pLibId = aLibId;
			// Parsed by setKind, so at most five kinds fit.
			setKind(aKind);
			pClientFunctionId = aWinFunction;
			// Without an unmarshal function, the node keeps no argument or result definitions, and
			// pUnMarshFuncId stays null.
			if (aDefNodeUnMarshFunc != null)
			{
				pDefNodeUnMarshFunc = aDefNodeUnMarshFunc;
				pUnMarshFuncId = aDefNodeUnMarshFunc.getId();
				pDefinitionArgs = aDefNodeUnMarshFunc.getDefinitionArgs();
				pDefinitionResult = aDefNodeUnMarshFunc.getDefinitionResult();
			}
		}

		// Creates the extends container on first use, then adds one entry per call. After that,
		// hasDefinitionExtends is true, and the descriptions and length estimates include the
		// extends.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 186, 130, 137, 204, 181 })]
		public virtual void addDefinitionExtend(string aType, string aInfo)
		{
			if (pDefinitionExtends == null)
			{
				pDefinitionExtends = new CDefNodeExtends();
			}
			pDefinitionExtends.addExtend(new CDefNodeExtend(aType, aInfo));
		}

		// Letter of the first kind only.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1124)]
		internal virtual string getKindDefInString()
		{
			return getKindDefInString(getKind());
		}

		// Joins the server description and the client description with one space.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1195)]
		internal virtual string getCompleteDescription()
		{
			// A missing client description is appended as "null".
			return new StringBuilder().append(pServerDescription).append(' ').append(
				pClientDescription).toString();
		}

		// Starts from a fixed capacity of 512 rather than from getLengthOfXml.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1203)]
		internal virtual string getDefinitionInXmlString()
		{
			return addXmlViewInBuffer(new StringBuilder(512)).ToString();
		}

		// Writes only the library id and the client function id, as attributes.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 91, 98, 103, 114, 114
		                 	})]
		public virtual string getFullIdInString()
		{
			var stringBuilder = new StringBuilder();
			CStringFacilities.addInStringAttributs(stringBuilder, "lib", pLibId);
			CStringFacilities.addInStringAttributs(stringBuilder, "x3func",
			                                       pClientFunctionId);
			return stringBuilder.ToString();
		}

		// Same 256-plus-nested estimate as getLengthOfDescr, but with each part's XML estimate.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		158, 84, 162, 103, 122, 122, 122
		                 	})]
		public virtual int getLengthOfXml()
		{
			var len = 256;
			len += pDefinitionArgs == null ? 0 : pDefinitionArgs.getLengthOfXml();
			len += pDefinitionResult == null ? 0 : pDefinitionResult.getLengthOfXml();
			len += pDefinitionExtends == null ? 0 : pDefinitionExtends.getLengthOfXml();
			return len;
		}

		// 0 when the node has no args definition.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1271)]
		internal virtual int getNbArgs()
		{
			return hasDefinitionArgs() ? pDefinitionArgs.size() : 0;
		}

		[LineNumberTable(1288)]
		internal virtual CDefNodeReply getNodeResult()
		{
			return pDefinitionResult;
		}

		[LineNumberTable(1296)]
		internal virtual string getServDescription()
		{
			return pServerDescription;
		}

		// False for a node from the string constructor until setServDescr gives it a non-null
		// value, and again after setServDescr(null).
		[LineNumberTable(1353)]
		public virtual bool hasServerDescription()
		{
			return pServerDescription != null;
		}

		// True when any of the node's kinds is 'E'.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1384)]
		public virtual bool isNodeExtension()
		{
			return isKind('E');
		}

		// Passing null makes hasClientDescription false and leaves clientdescr out of the XML.
		[LineNumberTable(new byte[] { 158, 34, 98, 104 })]
		internal virtual void setCliDescr(string aDescr)
		{
			pClientDescription = aDescr;
		}

		// Passing null makes hasClientPrototype false and leaves clientproto out of the XML.
		[LineNumberTable(new byte[] { 158, 32, 98, 104 })]
		internal virtual void setCliProto(string aPrototype)
		{
			pClientPrototype = aPrototype;
		}

		// Passing null makes the XML write "null" inside serverdescr.
		[LineNumberTable(new byte[] { 158, 24, 98, 104 })]
		internal virtual void setServDescr(string aDescr)
		{
			pServerDescription = aDescr;
		}

		// Sizes the buffer with getLengthOfDescr before addDescrInSB fills it.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(1726)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).ToString();
		}

		// Builds the lookup tables used to validate node ids byte by byte. In each table, a plain
		// entry is an accepted byte value. An entry with bit 24 set (0x01000000) is an extended
		// entry. Its low byte is the accepted value, and bits 16-23 give the index of the table
		// that checks the next byte. For example, 16842766 is 0x0101000E: the byte 0x0E is
		// accepted, and the next byte is checked against table 1 of the next level.
		[LineNumberTable(new byte[]
		                 	{
		                 		159, 86, 66, 255, 160, 165, 160, 170, 255, 160,
		                 		155, 160, 91, 255, 50, 160, 66, 255, 51, 92, 240,
		                 		71, 255, 17, 75, 223, 2, 255, 26, 71, 255, 2, 93
		                 	})]
		static CDefNode()
		{
			// Third bytes under NDOPEN, all plain. Each equals a LASTBYTE_ constant from NDDEB to
			// NDOMENB. For example, 40 gives 0x0E0128 = 917800 = NDOFLD.
			EXTENDS_OF_NDOPEN_3 = new[]
			                      	{
			                      		1, 2, 3, 4, 5, 6, 7, 8, 10, 11, 12, 13, 20, 21, 22, 23, 24, 25,
			                      		26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 39, 40, 41, 42,
			                      		43, 71, 81, 87, 94, 95, 96, 97, 98, 99
			                      	};
			// The first entry is the extended form of byte 0x01, which points to
			// EXTENDS_OF_NDOPEN_3. The other entries are plain second bytes under NDEXT. For
			// example, 2 gives 0x0E0200 = 918016 = ND_RAT.
			EXTENDS_OF_NDEXT_2 = new[]
			                     	{
			                     		LASTBYTE_NDOPEN, 2, 3, 4, 10, 11, 12, 20, 21, 22, 25, 26, 30, 31, 32, 34, 36,
			                     		37, 38, 39, 40, 41, 45, 46, 47, 48, 49, 50, 51, 52, 60, 63, 64, 66,
			                     		67, 68, 71, 72, 73, 74, 75
			                     	};
			// Second bytes under 0x11, all plain. For example, 5 gives 0x110500 = 1115392 =
			// ND_INT.
			EXTENDS_OF_ND_CMVD_2 = new[] { 5, 10, 11, 16, 17, 18, 19, 21, 23, 24, 67, 70, 71 };
			// Second bytes under 0x12, all plain. For example, 99 gives 0x126300 = 1204992 =
			// ND_IMC. The largest values, 123 and 124, are still below 0x80, so the sign-extended
			// bytes can match them.
			EXTENDS_OF_NDIMPR_2 = new[] { 1, 2, 5, 6, 7, 8, 9, 10, 11, 12, 13, 99, 123, 124 };
			// One child only: 1 gives 0x130100 = NDRESULT.
			EXTENDS_OF_NDSPGM_2 = new[] { 1 };
			// Every non-zero entry here is extended, so a first byte is never a complete node id
			// on its own.
			EXTENDS_OF_ROOT_1 = new[] { 0, 16842766, 16908305, 16973842, 17039379 };
			// Slot 0 of every LIST_EXT_n is a placeholder, because extension indexes start at 1.
			// Index 1 here is the root table that checks the first byte of an id.
			LIST_EXT_1 = new[] { new[] { 0 }, EXTENDS_OF_ROOT_1 };
			// The order must match the indexes inside EXTENDS_OF_ROOT_1. 0x0E leads to 1 (NDEXT),
			// 0x11 to 2 (ND_CMVD), 0x12 to 3 (NDIMPR) and 0x13 to 4 (NDSPGM). Reordering this
			// array sends a byte to the wrong table.
			LIST_EXT_2 = new[] { new[] { 0 }, EXTENDS_OF_NDEXT_2, EXTENDS_OF_ND_CMVD_2, EXTENDS_OF_NDIMPR_2, EXTENDS_OF_NDSPGM_2 };
			// Only NDEXT's second byte 0x01 (NDOPEN, encoded as 0x01010001) extends to a third
			// level, so index 1 is the only real entry.
			LIST_EXT_3 = new[] { new[] { 0 }, EXTENDS_OF_NDOPEN_3 };
			// Indexed by byte position (1 to 3). Slot 0 is a placeholder so the position can be
			// used directly as the index.
			LIST_EXT_OF_LEVEL = new[] { new[] { new[] { 0 } }, LIST_EXT_1, LIST_EXT_2, LIST_EXT_3 };
		}
	}
}
