/*
 * Wraps a solution language and adds a folder number and a default flag. Locale, X3 code, labels
 * and label languages all come straight from the wrapped IX3SolLang, so this class adds only pNum
 * and pDef.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace evtarix.x3.lang
{
    /// <summary>
    /// Language of a folder: a language of the solution with its number in the folder and whether
    /// it is the folder's default.
    /// </summary>
    public class CX3FldrLang : java.lang.Object, IX3FldrLang
    {
        private readonly IX3SolLang pSolLang;

        private readonly int pNum;

        private readonly bool pDef;

        /// <summary>
        /// The solution language is not checked, so a null aSolLang is stored as is and makes each
        /// delegating method throw when called.
        /// </summary>
        public CX3FldrLang(IX3SolLang aSolLang, int aNum, bool aDef)
        {
            pSolLang = aSolLang;
            pNum = aNum;
            pDef = aDef;
        }

        public virtual int getNum()
        {
            return pNum;
        }

        public virtual bool isDef()
        {
            return pDef;
        }

        public virtual java.util.Locale getLocale()
        {
            return pSolLang.getLocale();
        }

        public virtual String getLangX3()
        {
            return pSolLang.getLangX3();
        }

        public virtual String getLabel(String aLabelLang, String aDefLabelLang)
        {
            return pSolLang.getLabel(aLabelLang, aDefLabelLang);
        }

        public virtual String getLabel(String aLabelLang)
        {
            return pSolLang.getLabel(aLabelLang);
        }

        public virtual String[] getLabelLangs()
        {
            return pSolLang.getLabelLangs();
        }

        public virtual StringBuilder toStringDescr(StringBuilder sb)
        {
            if (sb == null)
            {
                sb = new StringBuilder();
            }
            // The folder fields go first, then the solution language appends its own fields and a
            // closing newline, giving for example Num=[2] Def=[true] LangX3=[FRA] Locale=[fr_FR]
            // ENG=[French] and a newline.
            sb.append("Num=[").append(pNum).append("] Def=[").append(pDef).append("] ");
            return pSolLang.toStringDescr(sb);
        }

        public override String toString()
        {
            return toStringDescr(null).toString();
        }
    }
}
