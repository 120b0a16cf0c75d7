/*
 * Raises an internal error; both public constructors build the message as INTERNAL ERROR [text],
 * the second taking the text from another exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.lornetro.util
{
	
	[Serializable]
	public class CExceptionInternal:java.lang.InternalError
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// For example, "disk" gives the message "INTERNAL ERROR [disk]".
		/// </summary>
		[LineNumberTable(new byte[]{159, 137, 66, 127, 14})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CExceptionInternal(System.String aMessage):base((new System.Text.StringBuilder().Append("INTERNAL ERROR [").Append(aMessage).Append("]").ToString()))
		{
		}
		
		/// <summary>
		/// A null exception gives empty text, so the message becomes "INTERNAL ERROR []".
		/// </summary>
		[LineNumberTable(new byte[]{159, 139, 162, 121})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CExceptionInternal(System.Exception aExcep):this(aExcep == null?"":java.lang.Throwable.instancehelper_getMessage(aExcep))
		{
		}
		
		[HideFromJava]
		protected CExceptionInternal(System.Runtime.Serialization.SerializationInfo a, StreamingContext b):base(a, b)
		{
		}
	}
}
