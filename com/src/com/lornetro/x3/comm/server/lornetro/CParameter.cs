/*
 * Pairs a parameter identifier with a string value and parses that value once, during
 * construction, into an int that the numeric and boolean getters read. Kind, rank and name are not
 * stored; each call reads them from the identifier. The fields are assigned only while the object
 * is being built. The describe methods render kind, rank, name and value, in that order, into
 * either a string builder or a trace buffer.
 */
using com.lornetro.util;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.server.lornetro {

    //-----------------------------------------------------------------
    /**
        To avoid Threads synchronization,
        we create instances that are only read-only.
    */

    public class CParameter : java.lang.Object, IDescriber, ITraceDescriber {
        // Constants
        
        private const string LABEL_KINK = "Kind";
        private const string LABEL_NAME = "Name";
        private const string LABEL_RANK = "Rank";
        private const string LABEL_VALUE = "value";
        
        private const int ZERO = 0;
        private EParameterId pParameterId;
        
        private string pValue;
        /// <summary>
        /// Holds the parsed value, or 0 when the value is not an integer. getValueBoolean and
        /// getValueInt read this field, never the string.
        /// </summary>
        private int pValueInt; // In case the value is an int.
        
        /// <summary>
        /// Keeps the string and its parsed int in step; the constructor is its only caller.
        /// </summary>
        private void setValue(string aValue) {
            this.pValue = aValue;
            setValueInt(this.pValue);
        }
        
        
        // ===========================================================
        // setXXX
        internal CParameter(EParameterId aParameterId, string aValue) {
            // Presets 0 before setValue runs. setValueInt then overwrites it in every case, either
            // with the parsed number or with 0 again.
            this.pValueInt = CParameter.ZERO;
            this.pParameterId = aParameterId;
            setValue(aValue);
        }
        
        //===========================================================
        // getXXX
        internal virtual EParameterKind getKind() {
            return this.pParameterId.getKind();
        }
        
        internal virtual int getRank() {
            return this.pParameterId.getRank();
        }
        
        internal virtual string getName() {
            return this.pParameterId.name();
        }
        
        internal virtual string getValue() {
            return this.pValue;
        }
        
        
        // ===========================================================
        // setXXX
        private void setValueInt(string aValue) {
            // Any exception from parsing leaves 0, as for "abc", an empty string or a number
            // beyond the int range. "42" gives 42 and "-1" gives -1.
            try {
                this.pValueInt = java.lang.Integer.parseInt(aValue);
            } catch (System.Exception) {
                this.pValueInt = CParameter.ZERO;
            }
        }
        
        // ===========================================================
        // implements IDescriber
        public virtual int getLengthOfDescr() {
            // Initial builder capacity for toStringDescr; CParameters multiplies this same figure
            // by its number of entries.
            return 128;
        }
        
        public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB) {
            CStringFacilities.addInStringDescr(aSB, CParameter.LABEL_KINK, getKind().name());
            CStringFacilities.addInStringDescr(aSB, CParameter.LABEL_RANK, getRank());
            CStringFacilities.addInStringDescr(aSB, CParameter.LABEL_NAME, getName());
            CStringFacilities.addInStringDescr(aSB, CParameter.LABEL_VALUE, getValue());
            
            return aSB;
        }
        
        //===========================================================
        // setXXX
        internal CParameter(string aParameterId, string aValue)
            : this(EParameterId.getParameterIdFromX3Id(aParameterId), aValue) {
        }
        
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
            aTB.appendDescr(CParameter.LABEL_KINK, new string[] { getKind().name() });
            aTB.appendDescr(CParameter.LABEL_RANK, getRank());
            aTB.appendDescr(CParameter.LABEL_NAME, new string[] { getName() });
            aTB.appendDescr(CParameter.LABEL_VALUE, new string[] { getValue() });
            
            return aTB;
        }
        
        //===========================================================
        // getXXX
        internal virtual EParameterId getId() {
            return this.pParameterId;
        }
        
        /// <summary>
        /// For example, "1" or "7" gives true, while "0", "yes" or "true" give false, because they
        /// parse to 0 or fail to parse.
        /// </summary>
        internal virtual bool getValueBoolean() {
            return this.pValueInt != CParameter.ZERO;
        }
        
        internal virtual int getValueInt() {
            return this.pValueInt;
        }
        
        // ===========================================================
        // implements IDescriber
        public virtual string toStringDescr() {
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
    }
}
