using System;
using com.lornetro.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.util
{
	/// <summary> Describe problems about communication between client and server. </summary>
	[Serializable]
	public class CCommException : CException
	{
		/// <summary> Constructor.</summary>
		/// <seealso cref="CCommException(int, String, Object...)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 87, 66, 107 })]
		public CCommException(int aWhy, string aMessage) : base(aWhy, aMessage)
		{
		}
		
		/// <summary> Constructor.</summary>
		/// <seealso cref="CCommException(int, Exception, String, Object...)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 83, 162, 110 })]
		public CCommException(int aWhy, Exception e, string aFormat, params object[] aArgs) : base(aWhy, e, aFormat, aArgs)
		{
		}
		
		/// <summary> Constructor.</summary>
		/// <seealso cref="CCommException(int, String, Object...)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 86, 98, 108 })]
		public CCommException(int aWhy, string aFormat, params object[] aArgs) : base(aWhy, aFormat, aArgs)
		{
		}
		
		/// <summary> Convert a why value to its string.
		/// <p>
		/// See <see cref="convertWhy(int)"/>.
		/// 
		/// </summary>
		/// <param name="aWhy">value of the why.
		/// 
		/// </param>
		/// <returns> its string.
		/// </returns>
		/// <seealso cref="convertWhy(int)">
		/// 
		/// </seealso>
		/// <since> SafeX3 4.10
		/// </since>
		[LineNumberTable(new byte[] { 159, 80, 98, 136 })]
		public override string whyToString(int aWhy)
		{
			string label;
			// A code this class knows is named here; for any other code convertWhy returns null
			// and the name comes from the base class, so subclasses of CException keep their own
			// codes.
			return (label = convertWhy(aWhy)) != null?label:base.whyToString(aWhy);
		}
		
		/// <summary> Constructor.</summary>
		/// <seealso cref="CCommException(int, Exception, String, Object...)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 85, 98, 107 })]
		public CCommException(int aWhy, Exception e) : base(aWhy, e)
		{
		}
		
		/// <summary>
		/// Deserialization constructor needed by .NET serialization because the class is marked
		/// Serializable; it only passes its arguments on to the base class.
		/// </summary>
		[HideFromJava]
		protected CCommException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ }
		
		/// <summary> Constructor.</summary>
		/// <seealso cref="CCommException(int, Exception, String, Object...)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 84, 130, 108 })]
		public CCommException(int aWhy, Exception e, string aMessage) : base(aWhy, e, aMessage)
		{
		}
		
		/// <summary> Constructor.</summary>
		/// <seealso cref="CCommException(int, String, Object...)">
		/// 
		/// </seealso>
		[LineNumberTable(new byte[] { 159, 89, 162, 106 })]
		public CCommException(int aWhy) : base(aWhy)
		{
		}
		
		/// <summary>
		/// Kept for the Java serialization identity of the class; changing it makes objects stored
		/// by an earlier build unreadable.
		/// </summary>
		private const long serialVersionUID = 3544676174355052856L;
		
		/// <summary> TIMEOUT: too late operation.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int TIMEOUT = 1;
		
		/// <summary> CANT_OPEN: file not openable.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_OPEN = 2;
		
		/// <summary> CANT_WAIT.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_WAIT = 3;
		
		/// <summary> CANT_SEND: can't send (error).</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_SEND = 4;
		
		/// <summary> CANT_READ: file not readable.</summary>
		/// <since> SafeX3 4.10.0 seulement. *</since>
		public const int CANT_READ = 5;
		
		/// <summary> NO_CONNECTION.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int NO_CONNECTION = 6;
		
		/// <summary> REMOTE_CLOSE: remote close state</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int REMOTE_CLOSE = 7;
		
		/// <summary> SOCKET_ERR: <code>Socket</code> error case.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SOCKET_ERR = 8;
		
		/// <summary> LOGICAL_ERROR.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int LOGICAL_ERROR = 9;
		
		/// <summary> INTERRUPTED: interruption.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int INTERRUPTED = 10;
		
		/// <summary> REQ_ERROR: wrong request.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int REQ_ERROR = 11;
		
		/// <summary> LENGTH_ERROR: wrong length.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int LENGTH_ERROR = 12;
		
		/// <summary> CANT_LAUNCH: can't launch.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_LAUNCH = 13;
		
		/// <summary> CANT_WRITE_FILE: file not writable.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_WRITE_FILE = 14;
		
		/// <summary> CANT_READ_FILE: file not readable.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_READ_FILE = 15;
		
		/// <summary> CANT_ACCESS_FILE: file not accessible.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_ACCESS_FILE = 16;
		
		/// <summary> CANT_ACCESS_DIR: directory not accessible.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_ACCESS_DIR = 17;
		
		/// <summary> SEQ_ERROR: unknown reason for a demon.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SEQ_ERROR = 21;
		
		/// <summary> SEQ_CONSTART_STOP: demon for connection can't start.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SEQ_CONNECT_STOP = 22;
		
		/// <summary> SEQ_DISCON_STOP: demon for deconnection can't start.</summary>
		/// <since> SafeX3 4.10.0 seulement.  </since>
		public const int SEQ_DISCON_STOP = 23;
		
		/// <summary> SEQ_DEAMON_STOP:  demon can't start.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SEQ_DEAMON_STOP = 24;
		
		/// <summary> SEQ_PARSE_XML: error when parse the description of resquest in xml.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SEQ_PARSE_XML = 25;
		
		/// <summary> SADFSQ_UNKNOWN_REQ: unknown request.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SADFSQ_UNKNOWN_REQ = 31;
		
		/// <summary> SADFSQ_logical_ERROR: logical error.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SADFSQ_LOGICAL_ERROR = 32;
		
		/// <summary> SADFSQ_BAD_STATE: bad state.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SADFSQ_BAD_STATE = 33;
		
		/// <summary> SADFSQ_BAD_FILE: file error.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SADFSQ_BAD_FILE = 34;
		
		/// <summary> LORNETRO_ACTION_DESCR_WRONG: bad description of the action.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int LORNETRO_ACTION_DESCR_WRONG = 40;
		
		/// <summary> LORNETRO_ACTION_ID_WRONG: bad description of the request.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int LORNETRO_ACTION_ID_WRONG = 41;
		
		/// <summary> RSP_RESU_PROTOCOL: result not found in answer.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_RESU_PROTOCOL = 50;
		
		/// <summary> ERR_ARG_PROTOCOL.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_ARG_PROTOCOL = 51;
		
		/// <summary> UNKNOWN_POOLID.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int UNKNOWN_POOLID = 52;
		
		/// <summary> ERR_START_THREAD.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_START_THREAD = 53;
		
		/// <summary> ERR_CONFIG:  server not well configured.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_CONFIG = 54;
		
		/// <summary> ERR_RESU_TYP: result type not found in answer.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_RESU_TYP = 55;
		
		/// <summary> ERR_XML_ELEMENT: xml element not found in request.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_XML_ELEMENT = 56;
		
		/// <summary> NO_REPLY: no response.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int NO_REPLY = 99;
		
		/// <summary> REPLY_KO: response KO.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int REPLY_KO = 18;
		
		/// <summary> ERR_RESU_VALUE: result value not found in answer.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int ERR_RESU_VALUE = 57;
		
		/// <summary> CANT_EXEC_NODE: cannot return field.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_EXEC_NODE = 58;
		
		/// <summary> CANT_CONNECT: Cannot connect X3-object.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_CONNECT = 59;
		
		/// <summary> SERVER_KIND_UNKNOWN: Server kind is unknown.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int SERVER_KIND_UNKNOWN = 60;
		
		/// <summary> CANT_DECONNECT.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_DECONNECT = 61;
		
		/// <summary> CANT_EXEC_ACTION.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_EXEC_ACTION = 62;
		
		/// <summary> EMERGENCY_EXIT.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int EMERGENCY_EXIT = 63;
		
		/// <summary> MAX_UNUSE_TIME.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int MAX_UNUSE_TIME = 64;
		
		/// <summary> WHY_ERR_CONN_CANT_STORE.</summary>
		/// <since> SafeX3 4.10.0. </since>
		public const int WHY_ERR_CONN_CANT_STORE = 104;
		
		/// <summary> WHY_ERR_REMOTE_SOCKET_CLOSE.</summary>
		/// <since> SafeX3 4.10.0.  </since>
		public const int WHY_ERR_REMOTE_SOCKET_CLOSE = 100;
		
		/// <summary> WHY_ERR_LOCAL_SOCKET_CLOSE.</summary>
		/// <since> SafeX3 4.10.0.  </since>
		public const int WHY_ERR_LOCAL_SOCKET_CLOSE = 101;
		
		/// <summary> WHY_ERR_CONN_TOO_LONG.</summary>
		/// <since> SafeX3 4.10.0.  </since>
		public const int WHY_ERR_CONN_TOO_LONG = 102;
		
		/// <summary> WHY_ERR_CONN_CANT_READ.</summary>
		/// <since> SafeX3 4.10.0.  </since>
		public const int WHY_ERR_CONN_CANT_READ = 103;
		
		/// <summary> WS_SGBD_CLOSED.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int WS_SGBD_CLOSED = 104;
		
		/// <summary> WHY_CANT_START_THREAD.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int CANT_START_THREAD = 105;
		
		/// <summary> WHY_ERR_BYTES_BUFFER.</summary>
		/// <since> SafeX3 4.10.0 seulement. </since>
		public const int WHY_ERR_BYTES_BUFFER = 106;
		
		/// <summary> WHY_CANT_CONNECT: cant connect.</summary>
		/// <since> SafeX3 4.13 </since>
		public const int WHY_CANT_CONNECT = 403;
		
		/// <summary> Convert a why value to its string.
		/// <p>
		/// Why value is :
		/// <ul>
		/// <li> a value defined here : from 1 to 25
		/// <li> a value defined here : from 31 to 34
		/// <li> a value defined here : from 40 to 41
		/// <li> a value defined here : from 50 to 64
		/// <li> a value defined here : from 100 to 106
		/// <li> a value defined here : 403
		/// <li> or more
		/// </ul>
		/// 
		/// <p>
		/// The why values ended to be defined will concern this class only.
		/// 
		/// </summary>
		/// <param name="aWhy">value of the why.
		/// 
		/// </param>
		/// <returns> its string.
		/// </returns>
		/// <seealso cref="whyToString(int)">
		/// 
		/// </seealso>
		/// <since> SafeX3 4.10
		/// </since>
		[LineNumberTable(new byte[] { 159, 77, 98, 159, 161, 87, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 103, 135, 135, 135, 103, 103, 103, 103, 103, 135, 135, 135, 135, 167, 135, 135, 135, 135, 135, 135, 103 })]
		public static string convertWhy(int aWhy)
		{
			string result;
			// Cases are matched by value, so their order here has no effect; a duplicate case
			// value would not compile.
			switch (aWhy)
			{
				case 1:  result = "TIMEOUT"; break;
				case 2:  result = "CANT_OPEN"; break;
				case 3:  result = "CANT_WAIT"; break;
				case 4:  result = "CANT_SEND"; break;
				case 5:  result = "CANT_READ"; break;
				case 6:  result = "NO_CONNECTION"; break;
				case 7:  result = "REMOTE_CLOSE"; break;
				case 8:  result = "SOCKET_ERR"; break;
				case 9:  result = "LOGICAL_ERROR"; break;
				case 10:  result = "INTERRUPTED"; break;
				case 13:  result = "CANT_LAUNCH"; break;
				case 14:  result = "CANT_WRITE_FILE"; break;
				case 15:  result = "CANT_READ_FILE"; break;
				case 16:  result = "CANT_ACCESS_FILE"; break;
				case 17:  result = "CANT_ACCESS_DIR"; break;
				case 99:  result = "NO_REPLY"; break;
				case 18:  result = "REPLY_KO"; break;
				case 11:  result = "REQ_ERROR"; break;
				case 12:  result = "LENGTH_ERROR"; break;
				case 21:  result = "SEQ_ERROR"; break;
				case 22:  result = "SEQ_CONNECT_STOP"; break;
				case 23:  result = "SEQ_DISCON_STOP"; break;
				case 24:  result = "SEQ_DEAMON_STOP"; break;
				case 25:  result = "SEQ_PARSE_XML"; break;
				case 31:  result = "SADFSQ_UNKNOWN_REQ"; break;
				case 32:  result = "SADFSQ_LOGICAL_ERROR"; break;
				case 33:  result = "SADFSQ_BAD_STATE"; break;
				case 34:  result = "SADFSQ_BAD_FILE"; break;
				case 40:  result = "LORNETRO_ACTION_DESCR_WRONG"; break;
				case 41:  result = "LORNETRO_ACTION_ID_WRONG"; break;
				case 50:  result = "ERR_RESU_PROTOCOL"; break;
				case 55:  result = "ERR_RESU_TYP"; break;
				case 57:  result = "ERR_RESU_VALUE"; break;
				case 58:  result = "CANT_EXEC_NODE"; break;
				case 59:  result = "CANT_CONNECT"; break;
				case 51:  result = "ERR_ARG_PROTOCOL"; break;
				case 56:  result = "ERR_XML_ELEMENT"; break;
				case 52:  result = "UNKNOWN_POOLID"; break;
				case 53:  result = "ERR_START_THREAD"; break;
				case 54:  result = "ERR_CONFIG"; break;
				// The names for 100 to 103 drop the "WHY_ERR_" prefix of their constants, for
				// example 100 gives "REMOTE_SOCKET_CLOSE"; 106 keeps its full constant name.
				case 100:  result = "REMOTE_SOCKET_CLOSE"; break;
				case 101:  result = "LOCAL_SOCKET_CLOSE"; break;
				case 102:  result = "CONN_TOO_LONG"; break;
				case 103:  result = "CONN_CANT_READ"; break;
				case 104:  result = "WS_SGBD_CLOSED"; break;
				case 60:  result = "SERVER_KIND_UNKNOWN"; break;
				case 61:  result = "CANT_DECONNECT"; break;
				case 62:  result = "CANT_EXEC_ACTION"; break;
				case 63:  result = "EMERGENCY_EXIT"; break;
				case 105:  result = "CANT_START_THREAD"; break;
				case 106:  result = "WHY_ERR_BYTES_BUFFER"; break;
				// Codes with no case here return null: among those declared in this class that
				// means 64 (MAX_UNUSE_TIME) and 403 (WHY_CANT_CONNECT), so whyToString names them
				// through the base class.
				default:  result = null; break;
			}
			return result;
		}
	}
}
