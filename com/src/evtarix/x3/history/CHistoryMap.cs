/*
 * A sorted hashtable base that describes itself by its entry count, both as a string and into a
 * trace buffer, and keeps the tracer given at construction. Subclasses supply select, which
 * receives a DOM element and a CHistorySelector. The second constructor rebuilds the table from
 * .NET serialization data through the base class.
 */
using System;
using java.lang;
using com.lornetro.util;
using com.lornetro.tracecli;
using org.w3c.dom;

using StringBuilder = java.lang.StringBuilder;

namespace evtarix.x3.history
{
	[Serializable]
	public abstract class CHistoryMap : CSortedHashtable, IDescriber, ITraceDescriber
	{
		//
		// Constantes
		//
		private const long serialVersionUID = -713062469968262581L;
		/// <summary>
		/// Label under which both description methods report the entry count taken from size().
		/// </summary>
		private const string LABEL_SIZE = "Size";

		//
		// Membres
		//
		private ITracer pTracer;

		//
		// Methodes abstraites
		//
		abstract internal void select(Element e, CHistorySelector chs);

		//
		// Methodes
		//

		// 
		public virtual int getLengthOfDescr()
		{
			// Initial capacity for the StringBuilder in toStringDescr; the builder still grows if
			// a description runs longer.
			return 256;
		}

		// 
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LABEL_SIZE, size());
			return aSB;
		}

		//
		// Accès aux membres internes
		//
		internal virtual ITracer getTracer()
		{
			return pTracer;
		}

		//
		// Méthodes "public"
		//

		// Méthodes de la classe Object
		public virtual string toStringDescr()
		{
			// Devra être redéfini dans les implementation ...
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_SIZE, size());
			return aTB;
		}

		//
		// Contruction
		//
		internal CHistoryMap(ITracer aTracer) : base()
		{
			pTracer = aTracer;
		}

		[IKVM.Attributes.HideFromJava]
		protected CHistoryMap(System.Runtime.Serialization.SerializationInfo aInfo, System.Runtime.Serialization.StreamingContext aContext) : base(aInfo, aContext)
		{
		}
	}
}
