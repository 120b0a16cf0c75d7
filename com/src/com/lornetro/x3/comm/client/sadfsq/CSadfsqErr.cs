/*
 * Turns a numeric file-access error code into a readable label of the form code:NAME:message. Each
 * code with a named constant has a matching case, so errToString(20) returns the text beginning
 * 20:ERR_PAFIC, while an unknown code such as 100 falls through to 100:ERR_???. The class holds no
 * state; its constants and its static method need no instance.
 */
using IKVM.Attributes;
using java.lang;

namespace com.lornetro.x3.comm.client.sadfsq
{
	public class CSadfsqErr : java.lang.Object
	{
		/// <summary>
		/// The codes have gaps, with 26 absent among 19 to 31 and sparse values up to 92, so they
		/// do not form a dense range usable as array indexes.
		/// </summary>
		public const int ERR_ACEXIMP = 63;

		public const int ERR_CLOTRAN = 71;

		public const int ERR_DEJTRAN = 49;

		public const int ERR_ERACCE = 27;

		public const int ERR_ERFNAM = 66;

		public const int ERR_ERGFIC = 24;

		public const int ERR_ERISAM = 23;

		public const int ERR_ERMESS = 58;

		public const int ERR_EROBEX = 84;

		public const int ERR_ERORA = 75;

		public const int ERR_EROSS = 76;

		public const int ERR_ERREOP = 28;

		public const int ERR_ERSEEK = 57;

		public const int ERR_ERSYST = 25;

		public const int ERR_ERTRAN = 78;

		public const int ERR_ERUDB = 89;

		public const int ERR_FISLOCK = 43;

		public const int ERR_INCFIC = 19;

		public const int ERR_MODIN = 22;

		public const int ERR_PACLE = 21;

		public const int ERR_PADTRAN = 48;

		public const int ERR_PAFIAS = 30;

		public const int ERR_PAFIC = 20;

		public const int ERR_PLUMEM = 31;

		public const int ERR_TROFIC = 29;

		public const int ERR_ERTROL = 91;

		public const int ERR_ERDUPK = 92;

		[LineNumberTable(new byte[] { 159, 130, 130, 159, 160, 216, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 135 })]
		public static string errToString(int aSadfsqErr)
		{
			// The cases use numeric literals, not the constants above, so a changed constant must
			// also be changed here to keep its label.
			switch (aSadfsqErr)
			{
			case 63:
				return "63:ERR_ACEXIMP:Acces exclusif impossible";
			case 71:
				return "71:ERR_CLOTRAN:fermeture durant trans.";
			case 49:
				return "49:ERR_DEJTRAN:Il y a deja une transaction";
			case 27:
				return "27:ERR_ERACCE:Probleme d'acces fichier";
			case 66:
				return "66:ERR_ERFNAM:Nom de fichier incorrect";
			case 24:
				return "24:ERR_ERGFIC:Erreur gestion fichier seq ";
			case 23:
				return "23:ERR_ERISAM:Erreur en gestion ISAM";
			case 58:
				return "58:ERR_ERMESS:Erreur sur fichier message";
			case 84:
				return "84:ERR_EROBEX:Objet deja Existant";
			case 75:
				return "75:ERR_ERORA:Erreur Oracle";
			case 76:
				return "76:ERR_EROSS:Erreur SQL Server";
			case 28:
				return "28:ERR_ERREOP:Fichier ouvert 2 fois";
			case 57:
				return "57:ERR_ERSEEK:Pas de seek sur stdio";
			case 25:
				return "25:ERR_ERSYST:Erreur systeme -> errno";
			case 78:
				return "78:ERR_ERTRAN:Erreur sur fic. de transac.";
			case 89:
				return "89:ERR_ERUDB:Erreur DB2 IBM";
			case 43:
				return "43:ERR_FISLOCK:fichier locke";
			case 19:
				return "19:ERR_INCFIC:Format de fichier Incorrect";
			case 22:
				return "22:ERR_MODIN:Mode de lecture incorrect";
			case 21:
				return "21:ERR_PACLE:Cle inexistante";
			case 48:
				return "48:ERR_PADTRAN:Pas de transaction en cours";
			case 30:
				return "30:ERR_PAFIAS:Trop de fic associe a mask";
			case 20:
				return "20:ERR_PAFIC:Fichier non trouve";
			case 31:
				return "31:ERR_PLUMEM:Plus de memoire";
			case 29:
				return "29:ERR_TROFIC:Trop de fichiers ouverts";
			case 91:
				return "91:ERR_ERTROL:Trop de Liens";
			case 92:
				return "92:ERR_ERDUPK:Duplication de cle";
			default:
				// Unknown codes, including 0 and negatives, still return their number so the code
				// value stays visible; for example -1 gives -1:ERR_???.
				return new StringBuilder().append(aSadfsqErr).append(":ERR_???").toString();
			}
		}

		[LineNumberTable(8)]
		public CSadfsqErr()
		{
		}
	}
}
