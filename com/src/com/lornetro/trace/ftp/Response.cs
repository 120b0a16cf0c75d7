/*
 * Holds a reply as an integer code plus a text form, with plain getters and setters and no check
 * that the two agree. It can be serialized as a Java object or through .NET ISerializable, and in
 * both directions the runtime's Serialization helper moves the two private fields together.
 */
using ikvm.@internal;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;
using IKVM.Attributes;

namespace com.lornetro.trace.ftp
{
	
	
	[Implements(new string[] {
        "java.io.Serializable"
    })]
	[Serializable]
	public class Response : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Response()
		{
		}
		
		[LineNumberTable(40)]
		public virtual int getResponse()
		{
			return response;
		}
		
		[LineNumberTable(47)]
		public virtual string getStringResponse()
		{
			return stringResponse;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 129, 130, 104
		})]
		public virtual void setResponse(int response)
		{
			this.response = response;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 127, 98, 104
		})]
		public virtual void setStringResponse(string stringResponse)
		{
			this.stringResponse = stringResponse;
		}
		
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		// The explicit interface member forwards to the protected virtual GetObjectData, so a
		// subclass that overrides that method also changes what ISerializable writes.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
		[HideFromJava]
		protected Response(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
		
		private const long serialVersionUID = 3979270252645069105L;
		
		private int response;
		
		private string stringResponse;
	}
}
