/*
 * A history map for deliveries that adds only constructors and an empty select to CHistoryMap. Its
 * serialization constructor hands the stored data to the base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using com.lornetro.tracecli;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;

namespace evtarix.x3.history
{
	[Serializable]
	public class CHistoryDeliveryMap : CHistoryMap
	{
		private const long serialVersionUID = -713062469968262581L;

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CHistoryDeliveryMap(ITracer aTracer) : base(aTracer)
		{
		}

		/// <summary>
		/// Does nothing, so a delivery map adds nothing to the parent element during selection.
		/// </summary>
		[LineNumberTable(31)]
		internal override void select(Element aParentElmt, CHistorySelector aSelector)
		{
		}

		[HideFromJava]
		protected CHistoryDeliveryMap(SerializationInfo aInfo, StreamingContext aContext) : base(aInfo, aContext)
		{
		}
	}
}
