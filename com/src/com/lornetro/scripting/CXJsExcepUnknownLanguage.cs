/*
 * Thrown when a requested scripting language has no registered engine; it has no main source, uses
 * scriptManager as the action, and names the language in its message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.scripting;
using IKVM.Attributes;

namespace com.lornetro.scripting
{
	[Serializable]
	public class CXJsExcepUnknownLanguage : CXJsException
	{
		[LineNumberTable(new byte[] { 159, 138, 66, 127, 20 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXJsExcepUnknownLanguage(string aLanguage) : base(null, new global::java.lang.StringBuilder().append("Scripting language [").append(aLanguage).append("] is not registered in the current JVM").ToString(), "scriptManager")
		
		{
			
			
		}

		[HideFromJava]
		protected CXJsExcepUnknownLanguage(SerializationInfo info, StreamingContext context) : base(info, context)
		
		{
			
		}

		private const long serialVersionUID = 1L;
	}
}
