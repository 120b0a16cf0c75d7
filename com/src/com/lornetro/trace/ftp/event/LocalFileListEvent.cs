/*
 * An event carrying a Vector of file entries for the local side, together with the local directory
 * they belong to. Getters and setters read and replace the two fields directly. Unlike the remote
 * list event, getLocalFileInfo returns null when no list was set, which is the case after the
 * one-argument constructor.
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
	public class LocalFileListEvent : java.util.EventObject
	{
		[LineNumberTable(new byte[]
		{
			159, 135, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocalFileListEvent(object source) : base(source)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 106, 104, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Object;Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;Ljava/lang/String;)V")]
		public LocalFileListEvent(object source, java.util.Vector fileInfo, string currentLocalDir) : base(source)
		{
			this.fileInfo = fileInfo;
			this.currentLocalDir = currentLocalDir;
		}
		
		[LineNumberTable(52)]
		public virtual string getLocalDir()
		{
			return currentLocalDir;
		}
		
		/// <summary>
		/// Returns the stored Vector itself, so a listener that edits it changes the list that
		/// every other holder of this event sees.
		/// </summary>
		[Signature("()Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;")]
		[LineNumberTable(63)]
		public virtual java.util.Vector getLocalFileInfo()
		{
			return fileInfo;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 104
		})]
		public virtual void setCurrentLocalDir(string dirName)
		{
			currentLocalDir = dirName;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 122, 130, 104
		})]
		[Signature("(Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;)V")]
		public virtual void setLocalFileInfo(java.util.Vector fileInfo)
		{
			this.fileInfo = fileInfo;
		}
		[HideFromJava]
		protected LocalFileListEvent(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}
		
		private const long serialVersionUID = 4049914978519692595L;
		
		/// <summary>
		/// Internal rather than private, so code in the same assembly can replace these fields
		/// without going through the setters.
		/// </summary>
		[Signature("Ljava/util/Vector<Lcom/lornetro/trace/ftp/FileInfo;>;")]
		internal java.util.Vector fileInfo;
		
		internal string currentLocalDir;
	}
}
