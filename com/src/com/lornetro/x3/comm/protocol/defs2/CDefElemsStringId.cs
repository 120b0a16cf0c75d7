using System;
using System.Runtime.Serialization;
using com.lornetro.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol.defs2
{
	/// <summary>
	/// Sorted list of definitions identified by a String id (CDefStringId), searched by
	/// dichotomy on that id.
	/// </summary>
	[Serializable]
	[Signature("Lcom/lornetro/util/CXSortedListSearchId<Lcom/lornetro/x3/comm/protocol/defs/CDefStringId;>;")]
	public abstract class CDefElemsStringId : CXSortedListSearchId
	{
		private const long serialVersionUID = 1L;

		public CDefElemsStringId()
		{
		}

		/// <summary>
		/// Compares a definition id with the searched String, case-sensitively as
		/// CDefStringId.compareTo does.
		/// </summary>
		protected internal override int compareElem(object obj1, object obj2)
		{
			return java.lang.String.instancehelper_compareTo((string)obj1, (string)obj2);
		}

		[HideFromJava]
		protected CDefElemsStringId(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
