/*
 * Holds one parsed piece of a record line: the position of a column separator, the text value and
 * the position where the next column starts. The three values are set once by the internal
 * constructor and read back through internal getters. The two describe methods first add the base
 * description and then report the values under the labels PosColumnSep, Value and PosNextColumn.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using com.lornetro.tracecli;

namespace com.lornetro.util.logging
{
    public class CActivityRecordPart : CObject
    {
        private int pPosColumnSep;
        private int pPosNextColumn;
        private string pValue;
        private const string LABEL_POSCOLSEP = "PosColumnSep";
        private const string LABEL_VALUE = "Value";
        private const string LABEL_POSNEXTCOL = "PosNextColumn";

        [HideFromJava]
        static CActivityRecordPart() => CObject.hv();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ne() { }

        [LineNumberTable(new byte[] {159, 135, 66, 115, 104, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CActivityRecordPart(int aPosColumnSep, string aValue, int aPosNextColumn)
          : base(CObject.buildObjectId(ikvm.@internal.ClassLiteral<CActivityRecordPart>.Value))
        {
            // The positions and the value are stored without checks, and a null value is kept as
            // given.
            pPosColumnSep = aPosColumnSep;
            pValue = aValue;
            pPosNextColumn = aPosNextColumn;
        }

        [LineNumberTable(new byte[] {159, 131, 66, 105, 114, 114, 114})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StringBuilder addDescrInSB(StringBuilder aSB)
        {
            base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, "PosColumnSep", pPosColumnSep);
            CStringFacilities.addInStringDescr(aSB, "Value", pValue);
            CStringFacilities.addInStringDescr(aSB, "PosNextColumn", pPosNextColumn);
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 128, 98, 105, 115, 124, 115})]
        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // Positions are appended as ints and the value through a one-element string array, in
            // the same order as addDescrInSB.
            base.addDescrInTB(aTB);
            aTB.appendDescr("PosColumnSep", pPosColumnSep);
            aTB.appendDescr("Value", new string[1] { pValue });
            aTB.appendDescr("PosNextColumn", pPosNextColumn);
            return aTB;
        }

        [LineNumberTable(68)]
        internal virtual int getPosColumnSep() => pPosColumnSep;

        [LineNumberTable(73)]
        internal virtual int getPosNextColumn() => pPosNextColumn;

        [LineNumberTable(81)]
        internal virtual string getValue() => pValue;
    }

}
