using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using java.lang;
using org.w3c.dom;
using Object = java.lang.Object;

namespace com.lornetro.x3.comm.client.lornetro
{
    [SourceFile("CLornetroExecIstArgs.java")]
    [Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    internal class CExecIstParamDef : Object, IDescriber, ITraceDescriber
    {
        // Read only by buildErrTypMessage, to look up the message for an unknown type code.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private CResources pLornetroResources;

        // Result structures belonging to this parameter; created empty in the constructor and
        // filled only through addResu.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private CExecIstResus pArrayOfResus;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int pDim;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int pNbValue;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int pSize;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ITracer pTracer;

        // Type code; not final because addResu may replace it while it is zero or negative.
        private int pTyp;

        [LineNumberTable(new byte[] { 159, 67, 162, 105, 104, 104, 104, 105, 105, 105, 119 })]
        internal CExecIstParamDef(ITracer aTracer, CResources aResources, int aDim, int aNbValue, int aSize, int aTyp)
        {
            this.pTracer = aTracer;
            this.pLornetroResources = aResources;
            this.pDim = aDim;
            this.pNbValue = aNbValue;
            this.pSize = aSize;
            this.pTyp = aTyp;
            
            // The result list gets this parameter's tracer, so each result added through addResu
            // is traced by the same tracer.
            this.pArrayOfResus = new CExecIstResus(this.pTracer);
        }

        [LineNumberTable(new byte[] { 159, 31, 66, 141, 119, 119, 119, 152, 136, 99, 101, 115, 111, 135 })]
        [Throws(new string[] { "java.lang.Exception" })]
        public virtual Element toDomElement(Document aDom)
        {
            // Attribute values are the fields as decimal strings, except typ, which goes through
            // convertResuTyp; e.g. dim 1, nb 3, size 10, typ 46 gives dim="1" nb="3" size="10"
            // typ="INT". An unknown code throws here, before any result child is built.
            Element element = aDom.createElement("param");
            element.setAttribute("dim", String.valueOf(this.pDim));
            element.setAttribute("nb", String.valueOf(this.pNbValue));
            element.setAttribute("size", String.valueOf(this.pSize));
            element.setAttribute("typ", this.convertResuTyp(this.pTyp));

            int nbResus = this.getNbResus();
            for (int index = 0; index < nbResus; index++)
            {
                // The cast is needed because the underlying list is an untyped ArrayList; its
                // entries arrive through addResu as CStructResu.
                CStructResu cStructResu = (CStructResu) this.pArrayOfResus.get(index);
                element.appendChild((Node) cStructResu.toDomElement(aDom));
            }

            return element;
        }

        [LineNumberTable(422)]
        internal virtual int getTyp() => this.pTyp;

        [LineNumberTable(new byte[] { 159, 55, 162, 106, 141, 110 })]
        internal virtual void addResu(CStructResu aResu)
        {
            // A type of zero or below counts as unset, so the first result's type is adopted;
            // later results never change it, and a positive type given to the constructor is kept
            // even if results differ.
            if (this.pTyp <= 0)
                this.pTyp = aResu.getResuTyp();

            this.pArrayOfResus.add(aResu);
        }

        [LineNumberTable(new byte[] { 159, 35, 130, 127, 9, 98 })]
        internal virtual string getTypLabel()
        {
            try
            {
                return this.convertResuTyp(this.pTyp);
            }
            catch (Exception ex)
            {
                // For an unknown code this returns the message of the CCommException, which
                // buildErrTypMessage built from the "not.a.typ.of.resu" resource.
                return ex.getMessage();
            }
        }

        [LineNumberTable(398)]
        internal virtual CResources getLornetroResources() => this.pLornetroResources;

        [LineNumberTable(new byte[] { 159, 52, 130, 117, 39 })]
        private string buildErrTypMessage(int aType)
        {
            // The code is passed as a one-element argument array, as a string, to fill the
            // message's placeholder.
            return this.getLornetroResources().getMessage("not.a.typ.of.resu", new object[1]
            {
                (object) String.valueOf(aType)
            });
        }

        [LineNumberTable(new byte[] { 159, 49, 66, 159, 44, 135, 135, 135, 135, 135, 135, 135, 135 })]
        [Throws(new string[] { "java.lang.Exception" })]
        private string convertResuTyp(int aType)
        {
            // Maps type codes to labels; e.g. 47 gives "DCB" and 124 gives "BLOB". Any code not
            // listed, including 0 for a type never set, throws CCommException with ERR_RESU_TYP.
            switch (aType)
            {
                case 44:
                    return "LIB";
                case 45:
                    return "SHORT";
                case 46:
                    return "INT";
                case 47:
                    return "DCB";
                case 51:
                    return "DATE";
                case 122:
                    return "STRU";
                case 124:
                    return "BLOB";
                case 125:
                    return "CLOB";
                default:
                    throw new CCommException(CCommException.ERR_RESU_TYP, this.buildErrTypMessage(aType));
            }
        }

        [LineNumberTable(415)]
        internal virtual int getNbResus() => this.pArrayOfResus.size();

        // 512 is only the starting capacity of the StringBuilder in toStringDescr; a longer
        // description still grows it.
        [LineNumberTable(408)]
        public virtual int getLengthOfDescr() => 512;

        [LineNumberTable(new byte[] { 159, 62, 66, 114, 114, 114, 114, 142 })]
        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "dim", this.pDim);
            CStringFacilities.addInStringDescr(aSB, "nb", this.pNbValue);
            CStringFacilities.addInStringDescr(aSB, "size", this.pSize);
            CStringFacilities.addInStringDescr(aSB, "typ", this.getTypLabel());
            // Appends only the number of results, not each result's own fields.
            this.pArrayOfResus.addDescrInSB(aSB);
            return aSB;
        }

        [LineNumberTable(new byte[] { 159, 58, 130, 115, 115, 115, 156, 110 })]
        public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr("dim", this.pDim);
            aTB.appendDescr("nb", this.pNbValue);
            aTB.appendDescr("size", this.pSize);
            // The label is passed as a one-element string array, unlike the numeric fields.
            aTB.appendDescr("typ", new string[1] { this.getTypLabel() });
            this.pArrayOfResus.addDescrInTB(aTB);
            return aTB;
        }

        [LineNumberTable(469)]
        public virtual string toStringDescr() => this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();

        [LineNumberTable(new byte[] { 159, 23, 66, 109, 104, 115, 115, 115, 115, 112, 111 })]
        internal virtual void traceNewParamDef()
        {
            // The buffer is taken from the tracer and handed back with pushTraceBuffer once trace
            // has used it.
            CTraceBuffer ctb = this.pTracer.popTraceBuffer();
            ctb.appendConstructorName();
            ctb.appendDescr("dim", this.pDim);
            ctb.appendDescr("nb", this.pNbValue);
            ctb.appendDescr("size", this.pSize);
            // Writes the raw numeric type rather than its label, so this trace cannot fail on an
            // unknown code; the results are not included.
            ctb.appendDescr("typ", this.pTyp);
            this.pTracer.trace(this, 9, ctb);
            this.pTracer.pushTraceBuffer(ctb);
        }
    }
}
