/*
 * An event that carries a command name, a Vector of string parameters and a remote flag. The
 * string constants are command names. CommandInterpreter.interpretCommand compares the event's
 * command against strings like these with exact, case-sensitive equality and reads the parameters
 * by position. Nothing here checks that the command is one of the constants or that the number of
 * parameters suits it.
 */
using System.Runtime.CompilerServices;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;
using IKVM.Attributes;

namespace com.lornetro.trace.ftp.@event
{
	
	
	[Serializable]
	public class CommandEvent : java.util.EventObject
	{
		/// <summary>
		/// Leaves command and parameters null and remote false until the setters are called;
		/// java.util.EventObject rejects a null source with IllegalArgumentException.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 99, 98, 234, 52, 104, 232, 76
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CommandEvent(object source) : base(source)
		{
			command = null;
			parameters = null;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 95, 65, 68, 234, 37, 104, 232, 
			91, 104, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Object;Ljava/lang/String;Ljava/util/Vector<Ljava/lang/String;>;Z)V")]
		public CommandEvent(object source, string command, java.util.Vector parameters, bool remote) : base(source)
		{
			// The flag goes through an int and back, so remote ends up equal to the argument.
			int num = remote ? 1 : 0;
			this.command = null;
			this.parameters = null;
			this.command = command;
			// The Vector reference is stored, not copied, so later changes the caller makes to
			// that Vector show through getParameters.
			this.parameters = parameters;
			this.remote = (num != 0);
		}
		
		[LineNumberTable(199)]
		public virtual string getCommand()
		{
			return command;
		}
		
		[LineNumberTable(208)]
		[Signature("()Ljava/util/Vector<Ljava/lang/String;>;")]
		public virtual java.util.Vector getParameters()
		{
			return parameters;
		}
		
		[LineNumberTable(216)]
		public virtual bool isRemote()
		{
			return remote;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 86, 66, 104
		})]
		public virtual void setCommand(string command)
		{
			this.command = command;
		}
		
		[Signature("(Ljava/util/Vector<Ljava/lang/String;>;)V")]
		[LineNumberTable(new byte[]
		{
			159, 84, 98, 104
		})]
		public virtual void setParameters(java.util.Vector parameters)
		{
			this.parameters = parameters;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 82, 161, 67, 104
		})]
		public virtual void setRemote(bool remote)
		{
			this.remote = remote;
		}
		[HideFromJava]
		protected CommandEvent(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}
		
		private const long serialVersionUID = 3257283634519029814L;
		
		/// <summary>
		/// Names ending in "&amp;list" select the list variants in interpretCommand, such as
		/// changeDirList. DOWNLOAD_LOCAL_NAME, UPLOAD_REMOTE_NAME, SYSTEM, PASSIVE, QUOTE, SITE and
		/// LIST have no branch there, so they reach its unrecognized-command message.
		/// </summary>
		public const string CHANGE_DIR_LIST = "changeDir&list";
		
		public const string CHANGE_DIR = "changeDir";
		
		public const string CONNECT_LOGIN = "connect&login";
		
		public const string CONNECT = "connect";
		
		public const string LOGIN = "login";
		
		public const string DISCONNECT = "disconnect";
		
		public const string SET_TYPE = "setType";
		
		public const string MAKE_DIR = "makeDir";
		
		public const string MAKE_DIR_LIST = "makeDir&list";
		
		public const string REMOVE_DIR = "removeDir";
		
		public const string REMOVE_LIST = "remove&list";
		
		public const string DOWNLOAD_LIST = "getFile&list";
		
		public const string DOWNLOAD = "getFile";
		
		public const string DOWNLOAD_LOCAL_NAME = "lGetFile";
		
		public const string UPLOAD = "putFile";
		
		public const string UPLOAD_REMOTE_NAME = "rPutFile";
		
		public const string UPLOAD_LIST = "putFile&list";
		
		public const string DELETE_FILE = "deleteFile";
		
		public const string DELETE_FILE_LIST = "deleteFile&list";
		
		public const string RENAME = "rename";
		
		public const string RENAME_LIST = "rename&list";
		
		public const string STATUS = "getStatus";
		
		public const string SOCKS = "configureSocks";
		
		public const string ABORT = "abort";
		
		public const string SYSTEM = "system";
		
		public const string PASSIVE = "passive";
		
		public const string QUOTE = "quote";
		
		public const string SITE = "site";
		
		public const string LIST = "list";
		
		private string command;
		
		/// <summary>
		/// Positional arguments: the interpreter casts elements to string, and how many it reads
		/// depends on the command, for example four for connect&amp;login and none for abort.
		/// </summary>
		[Signature("Ljava/util/Vector<Ljava/lang/String;>;")]
		private java.util.Vector parameters;
		
		private bool remote;
	}
}
