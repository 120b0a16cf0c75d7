/*
 * An abstract base for history objects that keeps the tracer given at construction and describes
 * itself by its simple class name under the WhoAmI label, both as a string and in a trace buffer.
 * throwErr formats a message and throws it as a java.lang.Exception. The traceDbg and traceMemory
 * overloads pass this object and the stored tracer to CTraceUtils, so subclasses trace without
 * handling the tracer themselves.
 */
using System;
using java.lang;
using java.text;
using com.lornetro.util;
using com.lornetro.tracecli;

using StringBuilder = java.lang.StringBuilder;

namespace evtarix.x3.history
{
	abstract public class CHistoryObject : java.lang.Object, IDescriber, ITraceDescriber
	{
		//
		// Constantes
		//
		internal const string EMPTY = "";
		private const string LAB_WHOAMI = "WhoAmI";
		internal const string LABEL_ID = "Id";

		//
		// Membres
		//
		private ITracer pTracer;

		//
		// Méthodes public
		//
		public virtual string toStringDescr() {
			// Sizes the builder with getLengthOfDescr and lets the overridable addDescrInSB fill
			// it, so a subclass that overrides addDescrInSB changes this string without touching
			// this method.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		public virtual int getLengthOfDescr()
		{
			return 256;
		}

		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Renseigner l'identifi.
			CStringFacilities.addInStringDescr(aSB, LAB_WHOAMI, getClass().getSimpleName());
			return aSB;
		}

		//
		// Accès aux membres internes
		//
		internal virtual ITracer getTracer() {
			return pTracer;
		}

		//
		//  Méthodes à usage interne
		//

		// 
		static internal void throwErr(string aFormat, params object[] aArgs)
		{
			// java.lang.String.format takes %s placeholders, e.g. "The xml flux in the file [%s]
			// is not a [%s]" with a path and "evolution" gives one message with both values filled
			// in.
			var aMsg = java.lang.String.format(aFormat, aArgs);
			// Always throws, so a call to throwErr never returns normally and code after it in the
			// same branch does not run.
			throw new java.lang.Exception(aMsg);	
		}

		//
		// Construction
		//
		internal CHistoryObject(ITracer aTracer)
		{
			pTracer = aTracer;
		}

		// Devra être redéfini dans les implementation
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LAB_WHOAMI, getClass().getSimpleName());
			return aTB;
		}

		//
		// Traçabilité
		//
		internal virtual void traceDbg(string aMethodName)
		{ 
			CTraceUtils.traceDbg(getTracer(), this, aMethodName);
		}

		// Traces préformatées utilisables par les objects manipules
		internal virtual void traceDbg(string aMethodName, ITraceDescriber aDescriber)
		{
			CTraceUtils.traceDbg(getTracer(), this, aMethodName, aDescriber);
		}

		internal virtual void traceDbg(string aMethodName, string aFormat, params object[] aArgs)
		{ 
			CTraceUtils.traceDbg(getTracer(), this, aMethodName, aFormat, aArgs);
		}

		internal virtual void traceDbg(string aMethodName, string aId, string aValue)
		{ 
			CTraceUtils.traceDbg(getTracer(), this, aMethodName, aId, aValue);
		}

		internal virtual void traceDbg(string aMethodName, string aId, string aValue, string aId2, string aValue2)
		{ 
			CTraceUtils.traceDbg(getTracer(), this, aMethodName, aId, aValue, aId2, aValue2);
		}

		internal virtual void traceMemory(string aMethodName)
		{ 
			CTraceUtils.traceDbgMemory(getTracer(), this, aMethodName);
		}
	}
}
