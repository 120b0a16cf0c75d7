/*
 * Specializes CHistoryMap for history works; its constructor only hands the tracer to the base
 * map, and the class is marked serializable with a fixed serialVersionUID constant.
 */
using System;



using com.lornetro.util;
using com.lornetro.tracecli;

using org.w3c.dom;

namespace evtarix.x3.history
{
	// ---
	/// <summary>
	/// A map of CHistoryWorks. 
	/// </summary>
	[Serializable]
	public class CHistoryWorkMap : CHistoryMap
	{

		private const long serialVersionUID = -713062469968262581L;

		// ---------------------------------------------------------------------
		internal CHistoryWorkMap(ITracer aTracer) : base(aTracer)
		{
		}

		// ---------------------------------------------------------------------
		internal override void select(Element aParentElmt, CHistorySelector aSelector)
		{
		}
	}
}
