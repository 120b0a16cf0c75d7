/*
 * Holds the localized message text for this client, tied to one fixed resource bundle and a
 * language chosen at construction. The class gives lookup keys as constants. Callers create an
 * instance for a language and then ask for messages. The one method here builds a specific message
 * by passing a key and an argument to the inherited getMessage.
 */
namespace com.lornetro.x3.comm.client.lornetro
{
	
	public class CLornetroResources : com.lornetro.util.CResources
	{
		/// <summary>
		/// These constants are lookup keys, not message text. Changing a value changes which bundle
		/// entry is fetched.
		/// </summary>
		internal const string KEYMESS_ACTION_DESCR_WRONG_NOID = "action.descr.wrong.noid";
		internal const string KEYMESS_ACTION_DESCR_WRONG_NORESU = "action.descr.wrong.noresu";
		internal const string KEYMESS_ACTION_ID_WRONG = "action.id.wrong";
		internal const string KEYMESS_CANT_SEND_AUTOMATIC_REPLY = "cant.send.automatic.node.reply";
		internal const string KEYMESS_CANT_SEND_DECONNECTED = "cant.send.server.closed";
		internal const string KEYMESS_ERROR_ADXFILE_BADPATH = "error.adxfile.badpath";
		internal const string KEYMESS_ERROR_ADXFILE_CANTCONNECT = "error.adxfile.cantconnect";
		internal const string KEYMESS_ERROR_ADXFILE_CANTGETFILE = "error.adxfile.cantgetfile";
		internal const string KEYMESS_ERROR_ADXFILE_CANTPUTFILE = "error.adxfile.cantputfile";
		internal const string KEYMESS_ERROR_ADXFILE_DOESNTEXIST = "error.adxfile.doesnotexist";
		internal const string KEYMESS_ERROR_ADXFILE_NOPATH = "error.adxfile.nopath";
		internal const string KEYMESS_ERROR_ADXFILE_CANTOVERWRITE = "error.adxfile.cantoverwrite";
		internal const string KEYMESS_ERROR_CANTCONNECT = "error.cant.connect";
		internal const string KEYMESS_ERROR_CANTCONNECT_CHECK_KEY = "error.cant.connect.checkKey";
		internal const string KEYMESS_ERROR_SUPVERS = "error.supervisor.version";
		internal const string KEYMESS_EXCEPT_MEMO_IN_REQUEST = "excep.memo.in.request";
		internal const string KEYMESS_NOT_AN_ACTIONTOQUIT = "not.an.action.to.quit";
		internal const string KEYMESS_NOT_AN_RESUTYP = "not.a.typ.of.resu";
		internal const string KEYMESS_NOT_VALID_ELMT = "not.valid.elemt.name";
		internal const string KEYMESS_CANT_CONVERT_VERS = "cant.convert.verstonumber";
		internal const string LABEL_CLIENT_INFOS = "client.infos";
		internal const string KEYMESS_ERROR_NB_SHORTS = "error.execi.not.valid.nbshorts";
		internal const string KEYMESS_ERROR_EXECI_GET_RESU = "error.execi.cant.get.resus";
		internal const string KEYMESS_ERROR_EXECI_TYP_RESU = "error.execi.bad.resu.typ";
		/// <summary>
		/// Has the same string the constructor passes to the base class as the bundle name, so the
		/// two must be kept in step by hand.
		/// </summary>
		internal const string RES_ID = "com.lornetro.x3.comm.client.lornetro.CLornetro";

		/// <summary>
		/// aLang picks the language. The bundle name is fixed, so every instance reads the same
		/// bundle.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 123, 98, 111})]
		internal CLornetroResources(string aLang) : 
				base("com.lornetro.x3.comm.client.lornetro.CLornetro", aLang)
		{
		}
		
		/// <summary>
		/// Returns the message for an automatic node reply that cannot be sent, naming the node.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute((ushort) 84)]
		public virtual string getMessCantSendAutomaticReply(string aNodeId)
		{
			// aNodeId is wrapped as the only element of an object array, the form getMessage takes
			// its message arguments in.
			return getMessage(CLornetroResources.KEYMESS_CANT_SEND_AUTOMATIC_REPLY, new object[]{aNodeId});
		}
	}
}
