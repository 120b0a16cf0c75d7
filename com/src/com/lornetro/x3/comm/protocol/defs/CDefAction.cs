/*
 * Describes one protocol action by its integer id, a kind letter and an optional unmarshalling
 * function, and classifies and names action ids. The static predicates split the id space into
 * ranges: acknowledgement codes 0–255, local ids -1–1023, server ids 1024–1279, applicative ids
 * from 1280 up, and supervisor ids in several bands. actionIdToString and actionIdToLib test local
 * first, then server, then supervisor, and fall back to a generated text. Server ids are named by
 * subtracting 1024 and looking the remainder up in the acknowledgement tables. An instance takes
 * its argument definition from the unmarshalling function when it is constructed, collects
 * extensions lazily through addDefinitionExtend, and renders itself as a comma-separated
 * description or as an XML fragment.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.lornetro.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.lang.annotation;
using java.lang.reflect;
using java.util;

namespace com.lornetro.x3.comm.protocol.defs
{
	/// <summary>
	/// Implements IDescriber through getLengthOfDescr, addDescrInSB and toStringDescr, and
	/// overrides getDefId and getDefIdAsComparable from CDefIntId so that both return the action
	/// id.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber" })]
	public class CDefAction : CDefIntId, com.lornetro.util.IDescriber
	{
		// Returns the id passed to the constructor; pId is assigned nowhere else.
		public virtual int getId()
		{
			return pId;
		}

		// Delegates to the char overload with this action's kind. An action built with a kind
		// starting with 'R' reports REQUEST_ACTION, and any other first letter reports
		// EVENT_ACTION.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getKindLibInString()
		{
			return getKindLibInString(getKind());
		}

		// Looks the id up directly in the acknowledgement label table without subtracting 1024. Id
		// 4 yields "Validation de la Page", while a server id such as 1028 falls to the default
		// and yields "action_ACK_1028".
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getLib()
		{
			return actionAckToLib(getId());
		}

		// Argument definition copied from the unmarshalling function at construction; it is null
		// when no function was given or when the function supplied none.
		public virtual CDefNodeArgs getDefinitionArgs()
		{
			return pDefinitionArgs;
		}

		// Null until the first addDefinitionExtend call creates the container.
		public virtual CDefNodeExtends getDefinitionExtends()
		{
			return pDefinitionExtends;
		}

		// Builds five comma-separated fields, treating aId as a server id: the id, its name from
		// actionIdToString, then the acknowledgement code aId-1024 with its mnemonic and label.
		// For 1028 this gives "1028,SRV_VALIDE_ECRAN,4,ACK_VALP,Validation de la Page". No range
		// check is made, so 5 gives "5,LOC_5,-1019,ACK_-1019,action_ACK_-1019".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 101, 98, 105, 105, 106, 110, 106,
			111, 106, 116, 106, 116
		})]
		public static string actionServerToString(int aId)
		{
			// 32 is only the starting capacity; the builder grows as needed.
			StringBuilder stringBuilder = new StringBuilder(32);
			stringBuilder.append(aId);
			stringBuilder.append(',');
			stringBuilder.append(actionIdToString(aId));
			stringBuilder.append(',');
			stringBuilder.append(aId - 1024);
			stringBuilder.append(',');
			stringBuilder.append(actionAckToString(aId - 1024));
			stringBuilder.append(',');
			stringBuilder.append(actionAckToLib(aId - 1024));
			return stringBuilder.toString();
		}

		// Three fields: id, symbolic name and label, each picked by the range-dispatching helpers.
		// For 1028 this gives "1028,SRV_VALIDE_ECRAN,Validation de la Page". For 1500, which is in
		// no supervisor band, it gives "1500,Applicatif_1500,action N° 1500".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 52, 162, 105, 105, 106, 110, 106,
			110
		})]
		public static string actionToString(int aId)
		{
			StringBuilder stringBuilder = new StringBuilder(32);
			stringBuilder.append(aId);
			stringBuilder.append(',');
			stringBuilder.append(actionIdToString(aId));
			stringBuilder.append(',');
			stringBuilder.append(actionIdToLib(aId));
			return stringBuilder.toString();
		}

		// The local range is -1 through 1023 inclusive. It contains the whole acknowledgement
		// range 0–255, so the dispatchers classify a bare ack code as local.
		[LineNumberTable(1423)]
		public static bool isActionLocal(int aActionId)
		{
			if (aActionId >= -1)
			{
				return aActionId <= 1023;
			}
			return false;
		}

		[LineNumberTable(1718)]
		public virtual bool hasDefinitionExtends()
		{
			return pDefinitionExtends != null;
		}

		[LineNumberTable(1708)]
		public virtual bool hasDefinitionArgs()
		{
			return pDefinitionArgs != null;
		}

		// Only SRV_FIN_APPL (1075) counts as quitting; its acknowledgement code, 1075-1024=51, is
		// labelled "fin normale".
		[LineNumberTable(1506)]
		public static bool isActionToQuit(int aActionId)
		{
			return aActionId == 1075;
		}

		// True for exactly two ids: SRV_CALLREMOTESPGM (1077) and SRV_CALLREMOTEFUNC (1078).
		[LineNumberTable(1518)]
		public static bool isActionCall(int aActionId)
		{
			if (aActionId != 1077)
			{
				return aActionId == 1078;
			}
			return true;
		}

		// Label for a local id. -1 and 1 have fixed texts; every other id gets the same "LOC_<id>"
		// text that actionLocalToString produces, so 200 gives "LOC_200".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 110, 162, 179, 135, 135
		})]
		private static string actionLocalToLib(int aId)
		{
			switch (aId)
			{
			case -1:
				return "Action \"inconnue\"";
			case 1:
				return "Action locale \"connexion\"";
			default:
				return new StringBuilder().append("LOC_").append(aId).toString();
			}
		}

		// Server range is 1024–1279 (SRV__MINI..SRV__MAXI). These 256 ids map one-to-one onto
		// acknowledgement codes 0–255 by subtracting 1024.
		[LineNumberTable(1435)]
		public static bool isActionServer(int aActionId)
		{
			if (aActionId >= 1024)
			{
				return aActionId <= 1279;
			}
			return false;
		}

		// Server labels reuse the acknowledgement labels, so 1075 becomes code 51, "fin normale".
		[LineNumberTable(1208)]
		private static string actionSrvToLib(int aId)
		{
			return actionAckToLib(aId - 1024);
		}

		// Supervisor ids are four inclusive bands plus a fixed list. Bands A (1024–1099) and B
		// (1240–1279) lie inside the server range, and the dispatchers test server first. They
		// therefore reach the supervisor branch only for bands C and D and the listed ids. 1036 is
		// listed although band A already covers it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 36, 66, 113, 227, 69, 113, 227,
			69, 113, 227, 69, 113, 227, 78, byte.MaxValue,
			107, 77, 131
		})]
		public static bool isActionSupervisor(int aActionId)
		{
			if (aActionId >= 1024 && aActionId <= 1099)
			{
				return true;
			}
			if (aActionId >= 1240 && aActionId <= 1279)
			{
				return true;
			}
			if (aActionId >= 1820 && aActionId <= 1900)
			{
				return true;
			}
			if (aActionId >= 2030 && aActionId <= 2047)
			{
				return true;
			}
			// Single ids outside the bands. Apart from 1036, they equal the SRV_ constants whose
			// values exceed 1279, such as SRV_SEL_SEL_MOT_CLE (2124).
			switch (aActionId)
			{
			case 1036:
			case 2124:
			case 2817:
			case 2818:
			case 2819:
			case 2820:
			case 2821:
			case 2822:
			case 2847:
			case 2848:
			case 2849:
				return true;
			default:
				return false;
			}
		}

		// Returns null for every id. actionIdToLib, and through it actionToString and
		// addDescrInSB, therefore receive null as the label of an id routed to the supervisor
		// branch, such as 1850.
		[LineNumberTable(1366)]
		private static string actionSupervisorToLib(int aActionId)
		{
			return null;
		}

		// Symbolic name for a local id, with the same -1 and 1 special cases as actionLocalToLib.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 105, 66, 179, 135, 135
		})]
		private static string actionLocalToString(int aId)
		{
			switch (aId)
			{
			case -1:
				return "LOC_UNKNOWN";
			case 1:
				return "LOC_CONNECT";
			default:
				return new StringBuilder().append("LOC_").append(aId).toString();
			}
		}

		// Symbolic names for server ids; the default yields "SRV_<id>", so 1100 gives "SRV_1100".
		// SRV_ASKUI_RESPONSE (1080) and SRV_EXECI_RESPONSE (1081) have no case and also render as
		// SRV_1080 and SRV_1081.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 94, 98, 191, 163, 83, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 167, 135
		})]
		private static string actionSrvToString(int aId)
		{
			switch (aId)
			{
			case 1024:
				return "SRV_TIMEOUT";
			case 1025:
				return "SRV_CHAMP_SUIVANT";
			case 1026:
				return "SRV_BOITE_SELECTION";
			case 1027:
				return "SRV_SORTIE_CHAMP_SPE";
			case 1028:
				return "SRV_VALIDE_ECRAN";
			case 1029:
				return "SRV_ABANDON_SAISIE";
			case 1030:
				return "SRV_ABANDONLINE";
			case 1031:
				return "SRV_ABANDON";
			case 1036:
				return "SRV_HELP";
			case 1040:
				return "SRV_DEBUGGER";
			case 1041:
				return "SRV_CALCULATRICE";
			case 1044:
				return "SRV_GETFOCUS";
			case 1045:
				return "SRV_COMMANDGRID";
			case 1050:
				return "SRV_GETFOCUSCELL";
			case 1051:
				return "SRV_BRWCHANGELINE";
			case 1052:
				return "SRV_BRWSELECTLINE";
			case 1053:
				return "SRV_CHAMP_ONGLET";
			case 1055:
				return "SRV_CHAMP_PRECEDENT";
			case 1056:
				return "SRV_BRWBEGINEDIT";
			case 1057:
				return "SRV_BRWENDEDIT";
			case 1058:
				return "SRV_CHAMP_INACTIF";
			case 1060:
				return "SRV_TREECHANGELINE";
			case 1061:
				return "SRV_TREESELECTLINE";
			case 1062:
				return "SRV_TREEEXPANDLINE";
			case 1063:
				return "SRV_TREEBEGINEDIT";
			case 1064:
				return "SRV_TREEENDEDIT";
			case 1065:
				return "SRV_TREEDESELECTLINE";
			case 1066:
				return "SRV_PICKING";
			case 1067:
				return "SRV_BRWDESELECTLINE";
			case 1068:
				return "SRV_FERME_PICKING";
			case 1069:
				return "SRV_BRWRAPIDESEL";
			case 1070:
				return "SRV_CTL_FORMULE";
			case 1071:
				return "SRV_ELEMENT_FORMULE";
			case 1072:
				return "SRV_LIST_PAGE_UP";
			case 1073:
				return "SRV_LIST_PAGE_DOWN";
			case 1074:
				return "SRV_OPEN_CTXMENU";
			case 1075:
				return "SRV_FIN_APPL";
			case 1076:
				return "SRV_EXECFUNC";
			case 1077:
				return "SRV_CALLREMOTESPGM";
			case 1078:
				return "SRV_CALLREMOTEFUNC";
			case 1089:
				return "SRV_DELETELINEGRID";
			case 1090:
				return "SRV_COPYLINEGRID";
			case 1091:
				return "SRV_PASTELINEGRID";
			case 1092:
				return "SRV_CUTLINEGRID";
			case 1097:
				return "SRV_INSERTLINEGRID";
			case 1107:
				return "SRV_DELETELINESGRID";
			case 1112:
				return "SRV_EXECUTE";
			case 1115:
				return "SRV_FICHIER_NOUVEAU";
			case 1116:
				return "SRV_FICHIER_ENREGISTRE";
			case 1117:
				return "SRV_FICHIER_CREATION";
			case 1118:
				return "SRV_FICHIER_SUPPRIME";
			case 1119:
				return "SRV_SEL_SELECTION";
			case 1120:
				return "SRV_FICHIER_PREMIER";
			case 1121:
				return "SRV_FICHIER_DERNIER";
			case 1122:
				return "SRV_FICHIER_SUIVANT";
			case 1123:
				return "SRV_FICHIER_PRECEDENT";
			case 1124:
				return "SRV_CONNEXION";
			case 2124:
				return "SRV_SEL_SEL_MOT_CLE";
			case 2817:
				return "SRV_SEL_CHANGE_MOT_CLE";
			case 2818:
				return "SRV_FICHIER_PIECE_JOINT";
			case 2819:
				return "SRV_FICHIER_COMMENTAIRE";
			case 2820:
				return "SRV_FICHIER_PRINT";
			case 2821:
				return "SRV_FICHIER_PRINT_LISTE";
			case 2822:
				return "SRV_FICHIER_PROPRIETE";
			case 2847:
				return "SRV_FICHIER_STATISTIQUE";
			case 2848:
				return "SRV_FICHIER_WORKFLOW";
			case 2849:
				return "SRV_FICHIER_LIAISON";
			default:
				return "SRV_" + aId;
			}
		}

		// Returns BTN_SUPERVISOR_LIB for a supervisor id and null otherwise. actionIdToString
		// calls it only after isActionSupervisor has passed, so that call always gets the text.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 55, 162, 105, 131
		})]
		private static string actionSupervisorToString(int aActionId)
		{
			if (!isActionSupervisor(aActionId))
			{
				return null;
			}
			return "Bouton superviseur.";
		}

		// The order of the tests matters because the server and supervisor ranges overlap. 1050 is
		// named SRV_GETFOCUSCELL rather than "Bouton superviseur.". 1850 is not a server id and
		// gets "Bouton superviseur.". Everything left, meaning ids below -1 and unclassified ids
		// from 1280 up, becomes "Applicatif_<id>", so -5 gives "Applicatif_-5".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 114, 66, 105, 138, 105, 138, 105,
			170
		})]
		private static string actionIdToString(int aActionId)
		{
			if (isActionLocal(aActionId))
			{
				return actionLocalToString(aActionId);
			}
			if (isActionServer(aActionId))
			{
				return actionSrvToString(aActionId);
			}
			if (isActionSupervisor(aActionId))
			{
				return actionSupervisorToString(aActionId);
			}
			return new StringBuilder().append("Applicatif_").append(aActionId).toString();
		}

		// Four-letter mnemonics for acknowledgement codes. Codes without a case, such as 51, 55
		// and anything above 99, give "ACK_<code>", so 51 gives "ACK_51".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 164, 162, 191, 161, 61, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135
		})]
		private static string actionAckToString(int aId)
		{
			switch (aId)
			{
			case 0:
				return "ACK_HGUP";
			case 1:
				return "ACK_ZSV1";
			case 2:
				return "ACK_CHXL";
			case 3:
				return "ACK_ZSV2";
			case 4:
				return "ACK_VALP";
			case 5:
				return "ACK_ZPCD";
			case 6:
				return "ACK_FIN1";
			case 7:
				return "ACK_FIN2";
			case 8:
				return "ACK_KFLG";
			case 9:
				return "ACK_KFLD";
			case 10:
				return "ACK_KDEL";
			case 11:
				return "ACK_PFNC";
			case 12:
				return "ACK_AIDE";
			case 13:
				return "ACK_KCAN";
			case 14:
				return "ACK_KINS";
			case 15:
				return "ACK_HCPY";
			case 16:
				return "ACK_DBGR";
			case 17:
				return "ACK_CALC";
			case 18:
				return "ACK_KESP";
			case 19:
				return "ACK_KTAB";
			case 20:
				return "ACK_CLIC";
			case 21:
				return "ACK_NAVI";
			case 22:
				return "ACK_LSUI";
			case 23:
				return "ACK_VALL";
			case 24:
				return "ACK_LPCD";
			case 25:
				return "ACK_FINL";
			case 26:
				return "ACK_MODC";
			case 27:
				return "ACK_CLST";
			case 28:
				return "ACK_SLST";
			case 29:
				return "ACK_GONG";
			case 30:
				return "ACK_LDLB";
			case 31:
				return "ACK_ZPC2";
			case 32:
				return "ACK_MLST";
			case 33:
				return "ACK_FLST";
			case 34:
				return "ACK_GRIS";
			case 35:
				return "ACK_CLIV";
			case 36:
				return "ACK_CABR";
			case 37:
				return "ACK_SABR";
			case 38:
				return "ACK_DABR";
			case 39:
				return "ACK_MABR";
			case 40:
				return "ACK_FABR";
			case 41:
				return "ACK_UABR";
			case 42:
				return "ACK_PICK";
			case 43:
				return "ACK_ULST";
			case 44:
				return "ACK_FPCK";
			case 45:
				return "ACK_SLRP";
			case 46:
				return "ACK_CTRL";
			case 47:
				return "ACK_TELT";
			case 48:
				return "ACK_REWD";
			case 49:
				return "ACK_FRWD";
			case 50:
				return "ACK_LDMS";
			case 52:
				return "ACK_EXEF";
			case 53:
				return "ACK_CALL";
			case 54:
				return "ACK_FUNC";
			case 56:
				return "ACK_RESP";
			case 57:
				return "ACK_RESI";
			case 65:
				return "ACK_SULI";
			case 66:
				return "ACK_CPBF";
			case 67:
				return "ACK_RCBF";
			case 68:
				return "ACK_SUBK";
			case 71:
				return "ACK_NAV2";
			case 73:
				return "ACK_INLI";
			case 75:
				return "ACK_MOD1";
			case 77:
				return "ACK_MODI";
			case 82:
				return "ACK_REPR";
			case 83:
				return "ACK_DLBF";
			case 88:
				return "ACK_EXEC";
			case 91:
				return "ACK_NOUV";
			case 92:
				return "ACK_ENRG";
			case 93:
				return "ACK_CREA";
			case 94:
				return "ACK_EFFA";
			case 95:
				return "ACK_REQU";
			case 96:
				return "ACK_FDEB";
			case 97:
				return "ACK_FFIN";
			case 98:
				return "ACK_FSUI";
			case 99:
				return "ACK_FPCD";
			default:
				return "ACK_" + aId;
			}
		}

		// Readable labels for acknowledgement codes, also used for server ids after subtracting
		// 1024. Several labels end in one or more tab characters, and these are carried into any
		// description built from them. Unknown codes give "action_ACK_<code>", a different prefix
		// from the "ACK_<code>" default of actionAckToString.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 206, 66, 191, 161, 65, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			135, 135, 135, 135, 135, 135, 135, 135,
			167, 135
		})]
		private static string actionAckToLib(int aId)
		{
			switch (aId)
			{
			case 0:
				return "Sortie de l'Application";
			case 1:
				return "Zone Suivante (1)\t";
			case 2:
				return "Demande de Selection";
			case 3:
				return "Zone Suivante (2)\t";
			case 4:
				return "Validation de la Page";
			case 5:
				return "Zone Precedente\t";
			case 6:
				return "Abandon de la Page (1)";
			case 7:
				return "Abandon de la Page (2)";
			case 8:
				return "Touche Fleche a Gauche";
			case 9:
				return "Touche Fleche a Droite";
			case 10:
				return "Touche Delete\t";
			case 11:
				return "Programmation Touches";
			case 12:
				return "Aide de l'Application";
			case 13:
				return "Touche Cancel\t";
			case 14:
				return "Touche Insertion\t";
			case 15:
				return "Hardcopy\t\t";
			case 16:
				return "Debugger\t\t";
			case 17:
				return "Calculatrice\t";
			case 18:
				return "Touche Espace\t";
			case 19:
				return "Touche Tabulation\t";
			case 20:
				return "Passage a une Zone Donnee";
			case 21:
				return "Passage en Mode Navigation";
			case 22:
				return "Passage Ligne Suivante";
			case 23:
				return "Validation de la Ligne";
			case 24:
				return "Passage Ligne Precedente";
			case 25:
				return "Abandon de la Ligne\t";
			case 26:
				return "Modification Cellule";
			case 27:
				return "Changement de Ligne Liste";
			case 28:
				return "Selection d'un Ligne Liste";
			case 29:
				return "Entree dans l'Onglet";
			case 30:
				return "Chargement Combo Box";
			case 31:
				return "Zone Precedente Valide";
			case 32:
				return "Modification de Ligne Liste";
			case 33:
				return "Fin de Modif Ligne Liste";
			case 34:
				return "L'Instance est Descativee";
			case 35:
				return "Clic qui Valide";
			case 36:
				return "Chgment de Ligne d'Arbre";
			case 37:
				return "Selection Ligne d'Arbre";
			case 38:
				return "Developpement Ligne d'Arbre";
			case 39:
				return "Modification de Ligne Arbre";
			case 40:
				return "Fin de Modif Ligne Arbre";
			case 41:
				return "Deselection Ligne d'Arbre";
			case 42:
				return "Action de Picking";
			case 43:
				return "Deselection Ligne de Liste";
			case 44:
				return "Fermeture Fenetre Picking";
			case 45:
				return "Selection Rapide de Liste";
			case 46:
				return "Controle Formule";
			case 47:
				return "Selection Rapide de Liste";
			case 48:
				return "Revenir en Arriere";
			case 49:
				return "Avancer";
			case 50:
				return "demande items menu surgissant";
			case 52:
				return "exec fonction interactive";
			case 53:
				return "remote Call";
			case 54:
				return "remote Func";
			case 56:
				return "askui reply";
			case 57:
				return "execist reply";
			case 65:
				return "A : Suppression d'une ligne";
			case 66:
				return "B : Bufferisation Lignes";
			case 67:
				return "C : Coller du Buffer";
			case 68:
				return "D : Cancel a Group of Line";
			case 71:
				return "G : Navigation";
			case 73:
				return "I : Insert Line";
			case 75:
				return "K : Modif d'une Ligne";
			case 77:
				return "M : Modif des Lignes";
			case 82:
				return "R : Resume";
			case 83:
				return "S : Suppression de plusieurs lignes";
			case 88:
				return "X : Execution Traitement";
			case 91:
				return "Option Nouveau";
			case 92:
				return "Option Enregistrer";
			case 93:
				return "Option Creation";
			case 94:
				return "Option Effacement";
			case 95:
				return "Option Requete";
			case 96:
				return "Option Premier";
			case 97:
				return "Option Dernier";
			case 98:
				return "Option Suivant";
			case 99:
				return "Option Precedent";
			// 51 and 100 have labels here but no mnemonic case in actionAckToString.
			case 51:
				return "fin normale";
			case 100:
				return "Connexion";
			default:
				return "action_ACK_" + aId;
			}
		}

		// Same dispatch order as actionIdToString, but producing labels. Local ids go through
		// actionLocalToLib and server ids through the acknowledgement labels. Supervisor-only ids
		// get null, and the rest get "action N° <id>".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 119, 98, 105, 138, 105, 138, 105,
			170
		})]
		private static string actionIdToLib(int aActionId)
		{
			if (isActionLocal(aActionId))
			{
				return actionLocalToLib(aActionId);
			}
			if (isActionServer(aActionId))
			{
				return actionSrvToLib(aActionId);
			}
			if (isActionSupervisor(aActionId))
			{
				return actionSupervisorToLib(aActionId);
			}
			return new StringBuilder().append("action N° ").append(aActionId).toString();
		}

		// Open-ended: every id from 1280 up counts as applicative. This includes supervisor bands
		// C and D and the listed supervisor ids, so an id can be both applicative and supervisor.
		[LineNumberTable(1414)]
		public static bool isActionApplicatif(int aActionId)
		{
			return aActionId >= 1280;
		}

		// First character of the kind string given to the constructor.
		public virtual char getKind()
		{
			return pKind;
		}

		// Only ACTION_REQUEST_CHAR ('R') maps to REQUEST_ACTION. 'E', '?' and any other character
		// map to EVENT_ACTION.
		[LineNumberTable(new byte[]
		{
			157, 236, 161, 67, 173, 135
		})]
		internal virtual string getKindLibInString(char aKind)
		{
			if (aKind == ACTION_REQUEST_CHAR)
			{
				return "REQUEST_ACTION";
			}
			return "EVENT_ACTION";
		}

		// Initial capacity hint used by toStringDescr; it does not limit the description's length.
		[LineNumberTable(1699)]
		public virtual int getLengthOfDescr()
		{
			return 32;
		}

		// Appends id, name and label separated by commas, then the extension descriptions with no
		// separator added here. It returns the same builder so calls can be chained. With id 1075
		// and no extensions it appends "1075,SRV_FIN_APPL,fin normale".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 2, 66, 110, 106, 115, 106, 147,
			105, 142
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			aSB.append(pId);
			aSB.append(',');
			aSB.append(actionIdToString(pId));
			aSB.append(',');
			aSB.append(actionIdToLib(pId));
			if (hasDefinitionExtends())
			{
				pDefinitionExtends.addDescrInSB(aSB);
			}
			return aSB;
		}

		// Returns the id boxed as java.lang.Integer, which getDefIdAsComparable hands out as the
		// comparable key.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1651)]
		public override java.lang.Integer getDefId()
		{
			return java.lang.Integer.valueOf(pId);
		}

		// Acknowledgement codes are 0–255 (ACK__MINI..ACK__MAXI). The range lies inside the local
		// range, so isActionLocal is also true for all of them.
		[LineNumberTable(1402)]
		public static bool isActionAck(int aActionId)
		{
			if (aActionId >= 0)
			{
				return aActionId <= 255;
			}
			return false;
		}

		// Every supervisor band and listed id is at least 1024, and server plus applicative
		// already cover every id from 1024 up. This is therefore true exactly for ids of 1024 or
		// more, and the supervisor test never changes the result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1527)]
		public static bool isActionX3(int aActionId)
		{
			if (!isActionServer(aActionId) && !isActionApplicatif(aActionId))
			{
				return isActionSupervisor(aActionId);
			}
			return true;
		}

		// aKind must contain at least one character; only the first is kept, so "REQUEST" and "R"
		// give the same kind. The argument definition is fetched from aDefUnMarshFunc once here,
		// so hasDefinitionArgs reports what the function returned at construction.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 11, 130, 233, 53, 168, 232, 73,
			104, 110, 104, 137, 178
		})]
		public CDefAction(int aId, string aKind, CDefUnMarshFunc aDefUnMarshFunc)
		{
			// Both optional parts start absent. Arguments may be set a few lines below, and
			// extensions only through addDefinitionExtend.
			pDefinitionArgs = null;
			pDefinitionExtends = null;
			pId = aId;
			pKind = global::java.lang.String.instancehelper_charAt(aKind, 0);
			pDefUnMarshFunc = aDefUnMarshFunc;
			if (pDefUnMarshFunc != null)
			{
				pDefinitionArgs = pDefUnMarshFunc.getDefinitionArgs();
			}
		}

		// Creates the extension container on first use, then adds one type/info pair per call.
		// Nothing here checks for a pair added twice.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 6, 98, 137, 172, 149
		})]
		public virtual void addDefinitionExtend(string aType, string aInfo)
		{
			if (pDefinitionExtends == null)
			{
				pDefinitionExtends = new CDefNodeExtends();
			}
			pDefinitionExtends.addExtend(new CDefNodeExtend(aType, aInfo));
		}

		// Writes an element of the form <defaction id kind unmarsh>…</defaction>. Attribute
		// formatting is left to CStringFacilities and the body comes from the unmarshalling
		// function. Without a function, the unmarsh attribute holds the text "null" and the
		// element is empty. Extensions are not written.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			157, 255, 162, 106, 141, 146, 114, 127,
			7, 138, 105, 142, 106, 106, 109, 138
		})]
		internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			aSB.append('<');
			aSB.append("defaction");
			CStringFacilities.addInStringAttributs(aSB, "id", pId);
			CStringFacilities.addInStringAttributs(aSB, "kind", getKindLibInString());
			// The cast to object lets the int id and the string "null" share one conditional
			// expression.
			CStringFacilities.addInStringAttributs(aSB, "unmarsh", ((pDefUnMarshFunc != null) ? ((object)pDefUnMarshFunc.getId()) : "null"));
			aSB.append('>');
			if (pDefUnMarshFunc != null)
			{
				pDefUnMarshFunc.addXmlViewInBuffer(aSB);
			}
			aSB.append('<');
			aSB.append('/');
			aSB.append("defaction");
			aSB.append('>');
			return aSB;
		}

		// Compares against the stored first character, so an action built with kind "REQUEST"
		// matches 'R'.
		[LineNumberTable(new byte[]
		{
			157, 223, 161, 67
		})]
		internal virtual bool isKind(char aKind)
		{
			return pKind == aKind;
		}

		// Builds a fresh builder sized by getLengthOfDescr and returns the text from addDescrInSB.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1736)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		// Returns the boxed id from getDefId as the comparable key.
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Public | Modifiers.Final)]
		[LineNumberTable(89)]
		public override IComparable getDefIdAsComparable()
		{
			return getDefId();
		}

		// Acknowledgement codes 0–255. The matching server id is code + 1024, so ACK_VALP (4)
		// pairs with SRV_VALIDE_ECRAN (1028).
		public const int ACK_HGUP = 0;

		public const int ACK_ZSV1 = 1;

		public const int ACK_CHXL = 2;

		public const int ACK_ZSV2 = 3;

		public const int ACK_VALP = 4;

		public const int ACK_ZPCD = 5;

		public const int ACK_FIN1 = 6;

		public const int ACK_FIN2 = 7;

		public const int ACK_KFLG = 8;

		public const int ACK_KFLD = 9;

		public const int ACK_KDEL = 10;

		public const int ACK_PFNC = 11;

		public const int ACK_AIDE = 12;

		public const int ACK_KCAN = 13;

		public const int ACK_KINS = 14;

		public const int ACK_HCPY = 15;

		public const int ACK_DBGR = 16;

		public const int ACK_CALC = 17;

		public const int ACK_KESP = 18;

		public const int ACK_KTAB = 19;

		public const int ACK_CLIC = 20;

		public const int ACK_NAVI = 21;

		public const int ACK_LSUI = 22;

		public const int ACK_VALL = 23;

		public const int ACK_LPCD = 24;

		public const int ACK_FINL = 25;

		public const int ACK_MODC = 26;

		public const int ACK_CLST = 27;

		public const int ACK_SLST = 28;

		public const int ACK_GONG = 29;

		public const int ACK_LDLB = 30;

		public const int ACK_ZPC2 = 31;

		public const int ACK_MLST = 32;

		public const int ACK_FLST = 33;

		public const int ACK_GRIS = 34;

		public const int ACK_CLIV = 35;

		public const int ACK_CABR = 36;

		public const int ACK_SABR = 37;

		public const int ACK_DABR = 38;

		public const int ACK_MABR = 39;

		public const int ACK_FABR = 40;

		public const int ACK_UABR = 41;

		public const int ACK_PICK = 42;

		public const int ACK_ULST = 43;

		public const int ACK_FPCK = 44;

		public const int ACK_SLRP = 45;

		public const int ACK_CTRL = 46;

		public const int ACK_TELT = 47;

		public const int ACK_REWD = 48;

		public const int ACK_FRWD = 49;

		public const int ACK_LDMS = 50;

		// 51 pairs with SRV_FIN_APPL (1075), the only id isActionToQuit accepts.
		public const int ACK_TERM = 51;

		public const int ACK_MENU = 52;

		public const int ACK_CALL = 53;

		public const int ACK_FUNC = 54;

		public const int ACK_RESP = 56;

		public const int ACK_RESI = 57;

		public const int ACK_SULI = 65;

		public const int ACK_CPBF = 66;

		public const int ACK_RCBF = 67;

		public const int ACK_SUBK = 68;

		public const int ACK_NAV2 = 71;

		public const int ACK_INLI = 73;

		public const int ACK_MOD1 = 75;

		public const int ACK_MODI = 77;

		public const int ACK_REPR = 82;

		public const int ACK_DLBF = 83;

		public const int ACK_EXEC = 88;

		public const int ACK_NOUV = 91;

		public const int ACK_ENRG = 92;

		public const int ACK_CREA = 93;

		public const int ACK_EFFA = 94;

		public const int ACK_REQU = 95;

		public const int ACK_FDEB = 96;

		public const int ACK_FFIN = 97;

		public const int ACK_FSUI = 98;

		public const int ACK_FPCD = 99;

		public const int ACK_CNX = 100;

		// Function-key codes 129–148 and the codes from 178 up have no case in either
		// acknowledgement table. They render as ACK_<code> and action_ACK_<code>.
		public const int ACK_KF01 = 129;

		public const int ACK_KF02 = 130;

		public const int ACK_KF03 = 131;

		public const int ACK_KF04 = 132;

		public const int ACK_KF05 = 133;

		public const int ACK_KF06 = 134;

		public const int ACK_KF07 = 135;

		public const int ACK_KF08 = 136;

		public const int ACK_KF09 = 137;

		public const int ACK_KF10 = 138;

		public const int ACK_KF11 = 139;

		public const int ACK_KF12 = 140;

		public const int ACK_KF13 = 141;

		public const int ACK_KF14 = 142;

		public const int ACK_KF15 = 143;

		public const int ACK_KF16 = 144;

		public const int ACK_KF17 = 145;

		public const int ACK_KF18 = 146;

		public const int ACK_KF19 = 147;

		public const int ACK_KF20 = 148;

		public const int ACK_KIB = 178;

		public const int ACK_STIN = 201;

		public const int ACK_STOV = 202;

		public const int ACK_CONT = 203;

		// 255, the top of the acknowledgement range.
		public const int ACK_BCLE = byte.MaxValue;

		// Server ids, listed alphabetically. Those from 2124 up lie outside SRV__MINI..SRV__MAXI,
		// so isActionServer is false for them and the dispatchers treat them as supervisor ids.
		public const int SRV_ABANDON = 1031;

		public const int SRV_ABANDON_SAISIE = 1029;

		public const int SRV_ABANDONLINE = 1030;

		// 1080 and 1081 lie in the server range, so their labels come from acknowledgement codes
		// 56 and 57: "askui reply" and "execist reply".
		public const int SRV_ASKUI_RESPONSE = 1080;

		public const int SRV_EXECI_RESPONSE = 1081;

		public const int SRV_BOITE_SELECTION = 1026;

		public const int SRV_BRWBEGINEDIT = 1056;

		public const int SRV_BRWCHANGELINE = 1051;

		public const int SRV_BRWDESELECTLINE = 1067;

		public const int SRV_BRWENDEDIT = 1057;

		public const int SRV_BRWRAPIDESEL = 1069;

		public const int SRV_BRWSELECTLINE = 1052;

		public const int SRV_CALCULATRICE = 1041;

		public const int SRV_CALLREMOTEFUNC = 1078;

		public const int SRV_CALLREMOTESPGM = 1077;

		public const int SRV_CHAMP_INACTIF = 1058;

		public const int SRV_CHAMP_ONGLET = 1053;

		public const int SRV_CHAMP_PRECEDENT = 1055;

		public const int SRV_CHAMP_SUIVANT = 1025;

		public const int SRV_CLIC_IMAGE = 1202;

		public const int SRV_COMMANDGRID = 1045;

		public const int SRV_COPYLINEGRID = 1090;

		public const int SRV_CTL_FORMULE = 1070;

		public const int SRV_CUTLINEGRID = 1092;

		public const int SRV_DEBUGGER = 1040;

		public const int SRV_DELETELINEGRID = 1089;

		public const int SRV_DELETELINESGRID = 1107;

		public const int SRV_ELEMENT_FORMULE = 1071;

		public const int SRV_EXECFUNC = 1076;

		public const int SRV_EXECUTE = 1112;

		public const int SRV_FERME_PICKING = 1068;

		public const int SRV_FICHIER_COMMENTAIRE = 2819;

		public const int SRV_FICHIER_CREATION = 1117;

		public const int SRV_FICHIER_DERNIER = 1121;

		public const int SRV_FICHIER_ENREGISTRE = 1116;

		public const int SRV_FICHIER_LIAISON = 2849;

		public const int SRV_FICHIER_NOUVEAU = 1115;

		public const int SRV_FICHIER_PIECE_JOINT = 2818;

		public const int SRV_FICHIER_PRECEDENT = 1123;

		public const int SRV_FICHIER_PREMIER = 1120;

		public const int SRV_FICHIER_PRINT = 2820;

		public const int SRV_FICHIER_PRINT_LISTE = 2821;

		public const int SRV_FICHIER_PROPRIETE = 2822;

		public const int SRV_FICHIER_STATISTIQUE = 2847;

		public const int SRV_FICHIER_SUIVANT = 1122;

		public const int SRV_FICHIER_SUPPRIME = 1118;

		public const int SRV_FICHIER_WORKFLOW = 2848;

		public const int SRV_FIN_APPL = 1075;

		public const int SRV_GETFOCUS = 1044;

		public const int SRV_GETFOCUSCELL = 1050;

		public const int SRV_HELP = 1036;

		public const int SRV_INSERTLINEGRID = 1097;

		public const int SRV_LIST_PAGE_DOWN = 1073;

		public const int SRV_LIST_PAGE_UP = 1072;

		public const int SRV_OPEN_CTXMENU = 1074;

		public const int SRV_PASTELINEGRID = 1091;

		public const int SRV_PICKING = 1066;

		public const int SRV_SEL_CHANGE_MOT_CLE = 2817;

		public const int SRV_SEL_SEL_MOT_CLE = 2124;

		public const int SRV_SEL_SELECTION = 1119;

		public const int SRV_SORTIE_CHAMP_SPE = 1027;

		public const int SRV_TIMEOUT = 1024;

		public const int SRV_TREEBEGINEDIT = 1063;

		public const int SRV_TREECHANGELINE = 1060;

		public const int SRV_TREEDESELECTLINE = 1065;

		public const int SRV_TREEENDEDIT = 1064;

		public const int SRV_TREEEXPANDLINE = 1062;

		public const int SRV_TREESELECTLINE = 1061;

		public const int SRV_VALIDE_ECRAN = 1028;

		public const int SRV_CONNEXION = 1124;

		// These bounds equal the literals that isActionAck and isActionServer test, but the
		// predicates do not read these constants; changing a value here does not change them.
		public const int ACK__MINI = 0;

		public const int ACK__MAXI = 255;

		public const int SRV__MINI = 1024;

		public const int SRV__MAXI = 1279;

		// Local action ids. LOC_SPOPEN through LOC_GET_PRINT_VERSION have no named case and render
		// as LOC_<id>.
		public const int LOC_UNKNOWN = -1;

		public const int LOC_CONNECT = 1;

		public const int LOC_SPOPEN = 100;

		public const int LOC_SPCLOSE = 101;

		public const int LOC_PRINT = 200;

		public const int LOC_GET_PRINT_STATE = 201;

		public const int LOC_GET_PRINT_RESULT = 202;

		public const int LOC_GET_PRINT_VERSION = 203;

		// Inclusive bounds equal to the literals tested in isActionLocal.
		public const int BTN_LOCAL_MINI = -1;

		public const int BTN_LOCAL_MAXI = 1023;

		// 1153–1160 lie in the server range between supervisor bands A and B, so they are server
		// ids but not supervisor ids.
		public const int SUP_BTN_MS__MINI = 1153;

		public const int SUP_BTN_MS__MAXI = 1160;

		public const int SUP_BTN_MS1 = 1153;

		public const int SUP_BTN_MS2 = 1154;

		public const int SUP_BTN_MS3 = 1155;

		public const int SUP_BTN_MS4 = 1156;

		public const int SUP_BTN_MS5 = 1157;

		public const int SUP_BTN_MS6 = 1158;

		public const int SUP_BTN_MS7 = 1159;

		public const int SUP_BTN_MS8 = 1160;

		// 2845 is not among the listed supervisor ids, so isActionSupervisor is false for it and
		// actionIdToString names it "Applicatif_2845".
		public const int SUP_BTN_FIN = 2845;

		// Same text that actionSupervisorToString returns.
		public const string BTN_SUPERVISOR_LIB = "Bouton superviseur.";

		// Band limits equal to the literals in isActionSupervisor.
		public const int BTN_SUPERVISOR_A_MINI = 1024;

		public const int BTN_SUPERVISOR_A_MAXI = 1099;

		public const int BTN_SUPERVISOR_B_MINI = 1240;

		public const int BTN_SUPERVISOR_B_MAXI = 1279;

		public const int BTN_SUPERVISOR_C_MINI = 1820;

		public const int BTN_SUPERVISOR_C_MAXI = 1900;

		public const int BTN_SUPERVISOR_D_MINI = 2030;

		public const int BTN_SUPERVISOR_D_MAXI = 2047;

		public const string BTN_APPLI_LIB = "Bouton applicatif.";

		// Equal to the threshold in isActionApplicatif.
		public const int BTN_APPLI_MINI = 1280;

		// Kind letters compared with the first character of the constructor's kind string. Only
		// 'R' changes the text getKindLibInString returns.
		internal const char ACTION_UNKNOWN_CHAR = '?';

		internal const char ACTION_EVENT_CHAR = 'E';

		internal const char ACTION_REQUEST_CHAR = 'R';

		internal const string ACTION_EVENT_LIB = "EVENT_ACTION";

		internal const string ACTION_REQUEST_LIB = "REQUEST_ACTION";

		// Set in the constructor; pId and pKind are not changed afterwards.
		private int pId;

		private char pKind;

		// Optional. When null, the XML view shows unmarsh as "null" and no arguments are loaded.
		private CDefUnMarshFunc pDefUnMarshFunc;

		private CDefNodeArgs pDefinitionArgs;

		private CDefNodeExtends pDefinitionExtends;
	}
}
