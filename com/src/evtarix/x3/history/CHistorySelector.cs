/*
 * Holds one selection criterion: a kind of selection, an operator, a value, a case-sensitivity
 * flag and a full-text flag, all fixed by the constructor. toXml writes the criterion as
 * attributes on a given DOM element. The two description methods report the kind of selection and
 * add the operator, value and case entries only when the kind of selection says they apply. The
 * full-text flag is neither written by toXml nor included in the descriptions.
 */
using java.lang;
using com.lornetro.util;
using com.lornetro.tracecli;
using org.w3c.dom;


using StringBuilder = java.lang.StringBuilder;

namespace evtarix.x3.history
{
	public class CHistorySelector : CHistoryObject
	{
		//
		// Constantes
		//
		private const string LABEL_KOS = "KindOfSelection";
		private const string LABEL_OPE = "Operator";
		private const string LABEL_VALUE = "Value";
		private const string LABEL_CASE = "Case";
		private const string ATT_KOS = "kos";
		private const string ATT_OPE = "operator";
		private const string ATT_VALUE = "value";
		private const string ATT_CASE = "case";

		//
		// Membres
		//
		private EHistoryKindOfSelection pKos;
		/// <summary>
		/// Starts as UNDEFINED, but the constructor overwrites it with whatever operator is passed
		/// in.
		/// </summary>
		private EHistorySelectionOperator pOperator = EHistorySelectionOperator.UNDEFINED;
		private string pValue;
		private bool pCaseSensitive;
		private bool pFullText;
		//
		// Acces aux membres
		// 
		public virtual string getKosLib()
		{
			return getKos().getLib();
		}

		// 
		internal virtual EHistoryKindOfSelection getKos()
		{
			return pKos;
		}

		//
		// Métodes
		// 
		internal virtual void toXml(Element aElmt)
		{
			// Writes all four attributes whatever the kind of selection reports as relevant,
			// unlike addDescrInSB; pFullText is not written.
			aElmt.setAttribute(ATT_KOS, getKosLib());
			aElmt.setAttribute(ATT_OPE, getOperatorLib());
			aElmt.setAttribute(ATT_VALUE, getValue());
			// String.valueOf on a bool gives "true" or "false" for the case attribute.
			aElmt.setAttribute(ATT_CASE, String.valueOf(isCaseSensitive()));
		}

		//
		// Acces aux membres
		// 
		internal virtual string getValue()
		{
			return pValue;
		}

		// 
		internal virtual string getOperatorLib()
		{
			return getOperator().getLib();
		}

		//! CheckStyleOn

		// 
		internal virtual bool isKosWithOperator()
		{
			return getKos().isWithOperator();
		}

		// 
		internal virtual bool isKosWithValue()
		{
			return getKos().isWithValue();
		}

		// 
		internal virtual bool isKosCaseSensitive()
		{
			return getKos().isCaseSensitive();
		}
		// 
		internal virtual bool isCaseSensitive()
		{
			return pCaseSensitive;
		}

		// 
		internal virtual bool isFulltext()
		{
			return pFullText;
		}

		//! CheckStyleOff

		// 
		internal virtual EHistorySelectionOperator getOperator()
		{
			return pOperator;
		}

		//
		// Methodes
		//
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// l'intitulé du champ 
			CStringFacilities.addInStringDescr(aSB, LABEL_KOS, getKosLib());
			// Operator, value and case entries are added only when the kind of selection reports
			// them as relevant, so a kind without an operator or a value prints only
			// KindOfSelection plus any case entry that applies.
			if (isKosWithOperator())
			{
				CStringFacilities.addInStringDescr(aSB, LABEL_OPE, getOperatorLib());
			}
			if (isKosWithValue())
			{
				CStringFacilities.addInStringDescr(aSB, LABEL_VALUE, getValue());
			}
			if (isKosCaseSensitive())
			{
				CStringFacilities.addInStringDescr(aSB, LABEL_CASE, isCaseSensitive());
			}
			return aSB;
		}

		/// <summary>
		/// Mirrors addDescrInSB entry for entry, writing to a trace buffer instead of a string
		/// builder; the two must stay in step when a field is added.
		/// </summary>
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// l'intitulé du champ et sa valeur
			aTB.appendDescr(LABEL_KOS, getKosLib());
			if (isKosWithOperator())
			{
				aTB.appendDescr(LABEL_OPE, getOperatorLib());
			}
			if (isKosWithValue())
			{
				aTB.appendDescr(LABEL_VALUE, getValue());
			}
			if (isKosCaseSensitive())
			{
				aTB.appendDescr(LABEL_CASE, isCaseSensitive());
			}
			return aTB;
		}

		//
		// Construction
		//
		public CHistorySelector(ITracer aTracer, EHistoryKindOfSelection aKos, EHistorySelectionOperator aOperator, string aValue, bool aCaseSensitive, bool aFullText) : base(aTracer)
		{
			pKos = aKos;
			pOperator = aOperator;
			pValue = aValue;
			pCaseSensitive = aCaseSensitive;
			pFullText = aFullText;
		}
	}
}
