/*
 * An event that carries one status message string alongside its source. The message is set through
 * the constructor or setMessage and read with getMessage, and no check is made on its content.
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
	public class StatusEvent : java.util.EventObject
	{
		[LineNumberTable(42)]
		public virtual string getMessage()
		{
			return message;
		}
		
		/// <summary>
		/// Leaves the message null until setMessage is called.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatusEvent(object source) : base(source)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 106, 104
		})]
		public StatusEvent(object source, string message) : base(source)
		{
			this.message = message;
		}
		
		/// <summary>
		/// Replaces the message outright, and null or empty text is stored as given.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 104
		})]
		public virtual void setMessage(string message)
		{
			this.message = message;
		}
		[HideFromJava]
		protected StatusEvent(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
		}
		
		private const long serialVersionUID = 4122541011462535225L;

        private string message;
	}
}
