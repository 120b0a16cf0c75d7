using System;
using System.Runtime.Serialization;
using com.lornetro.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol.defs2
{
	/// <summary>
	/// Sorted list of definitions identified by an Integer id (CDefIntId), searched by
	/// dichotomy on that id.
	/// </summary>
	[Serializable]
	[Signature("Lcom/lornetro/util/CXSortedListSearchId<Lcom/lornetro/x3/comm/protocol/defs/CDefIntId;>;")]
	public abstract class CDefsElemsIntId : CXSortedListSearchId
	{
		private const long serialVersionUID = 1L;

		public CDefsElemsIntId()
		{
		}

		/// <summary>
		/// Compares a definition id with the searched Integer numerically.
		/// </summary>
		protected internal override int compareElem(object obj1, object obj2)
		{
			return ((java.lang.Integer)obj1).compareTo((java.lang.Integer)obj2);
		}

		[HideFromJava]
		protected CDefsElemsIntId(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
