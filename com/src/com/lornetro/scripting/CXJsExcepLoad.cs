/*
 * Reports failures while loading script source. The constructor that takes a cause fixes the
 * action to loadingSource, the message-only one delegates to it with no cause, and the third lets
 * the caller choose the action.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.scripting;
using IKVM.Attributes;

namespace com.lornetro.scripting
{
	[Serializable]
	public class CXJsExcepLoad : CXJsException
	{
		/// <summary>
		/// No cause is attached, but the action is still loadingSource.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 137, 98, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsExcepLoad(CXJsSourceMain aSrcMain, string aMessage) : this(aSrcMain, (global::System.Exception)null, aMessage)
		{
			
		}

		[HideFromJava]
		protected CXJsExcepLoad(SerializationInfo info, StreamingContext context) : base(info, context)
		
		{
			
		}

		[LineNumberTable(new byte[] { 159, 138, 66, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsExcepLoad(CXJsSourceMain aSrcMain, global::System.Exception e, string aMessage) : base(aSrcMain, aMessage, e, "loadingSource")
		{
		}

		[LineNumberTable(new byte[] { 159, 136, 130, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsExcepLoad(CXJsSourceMain aSrcMain, string aMessage, string aAction) : base(aSrcMain, aMessage, aAction)
		{
			
		}

		private const long serialVersionUID = 1L;
	}
}
