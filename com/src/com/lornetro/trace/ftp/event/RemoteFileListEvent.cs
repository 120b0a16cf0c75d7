/*
 * An event carrying a Vector of remote file entries and the remote directory they were listed
 * from. It mirrors the local list event, except that the list is created lazily so its getter does
 * not hand out null.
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
	public class RemoteFileListEvent : java.util.EventObject
	{
		/// <summary>
		/// Creates and stores an empty Vector when none is set. For example, after
		/// setRemoteFileInfo(null) the next call returns a new empty list, and that same list is
		/// returned on later calls.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 98, 180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;")]
		public virtual java.util.Vector getRemoteFileInfo()
		{
			if (fileInfo == null)
			{
				fileInfo = new java.util.Vector();
			}
			return fileInfo;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RemoteFileListEvent(object source) : base(source)
		{
		}
		
		/// <summary>
		/// Stores the given Vector reference as it is, including null, which getRemoteFileInfo
		/// later replaces with an empty list.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 132, 130, 106, 104, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Object;Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;Ljava/lang/String;)V")]
		public RemoteFileListEvent(object source, java.util.Vector fileInfo, string currentDir) : base(source)
		{
			this.fileInfo = fileInfo;
			currentRemoteDir = currentDir;
		}
		
		[LineNumberTable(53)]
		public virtual string getRemoteDir()
		{
			return currentRemoteDir;
		}
		
		/// <summary>
		/// Named setRemoteCurrentDir while the getter is getRemoteDir; both work on
		/// currentRemoteDir.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 123, 66, 104
		})]
		public virtual void setRemoteCurrentDir(string currentDir)
		{
			currentRemoteDir = currentDir;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 104
		})]
		[Signature("(Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;)V")]
		public virtual void setRemoteFileInfo(java.util.Vector fileInfo)
		{
			this.fileInfo = fileInfo;
		}
		[HideFromJava]
		protected RemoteFileListEvent(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}
		
		private const long serialVersionUID = 3256445815248793657L;
		
		[Signature("Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;")]
		private java.util.Vector fileInfo;
		
		private string currentRemoteDir;
	}
}
