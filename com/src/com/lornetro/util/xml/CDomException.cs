using System;
using System.Runtime.Serialization;

using IKVM.Attributes;

namespace com.lornetro.util.xml
{
	/// <summary>
	/// Error of the DOM helpers and of the CLDom nodes. The why code is the DOM error code where one
	/// fits (8: not found) and a code of its own from 100 up otherwise.
	/// </summary>
	[Serializable]
	public class CDomException : CException
	{
		public CDomException(int aWhy)
			: base(aWhy)
		{
		}

		public CDomException(int aWhy, string aMessage)
			: base(aWhy, aMessage)
		{
		}

		public CDomException(int aWhy, global::System.Exception aComplement)
			: base(aWhy, aComplement)
		{
		}

		public CDomException(int aWhy, global::System.Exception aComplement, string aMessage)
			: base(aWhy, aComplement, aMessage)
		{
		}

		/// <summary>
		/// The why code as the short code of an org.w3c.dom.DOMException.
		/// </summary>
		public virtual short getShortWhy()
		{
			return (short)getWhy();
		}

		[HideFromJava]
		protected CDomException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
