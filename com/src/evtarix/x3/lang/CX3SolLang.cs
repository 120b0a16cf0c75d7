/*
 * Holds one solution language: its X3 code, the Locale built from a locale string, and a map of
 * labels keyed by the upper-cased language they are written in. addLabel and findLabel both
 * upper-case the label language, so lookups ignore case. getLabel falls back from the asked
 * language to a default one and then to the X3 code, and toStringDescr lists every stored label.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace evtarix.x3.lang
{
    /// <summary>
    /// Language of a solution: its X3 code, its locale and its labels, one per language the label
    /// is written in (for example ENG: "English", FRA: "Anglais").
    /// </summary>
    public class CX3SolLang : java.lang.Object, IX3SolLang
    {
        private readonly String pLangX3;

        private readonly java.util.Locale pLocale;

        private readonly java.util.HashMap pLabels;

        public CX3SolLang(String aLangX3, String aLocale)
        {
            pLangX3 = aLangX3;
            pLocale = CHttpAcceptLanguageUtils.createLocale(aLocale);
            pLabels = new java.util.HashMap();
        }

        public virtual void addLabel(String aLabelLang, String aLabel)
        {
            // Because keys are upper-cased before HashMap.put, a second label for the same
            // language in any case, such as "eng" after "ENG", replaces the first.
            pLabels.put(java.lang.String.instancehelper_toUpperCase(aLabelLang), aLabel);
        }

        public virtual java.util.Locale getLocale()
        {
            return pLocale;
        }

        public virtual String getLangX3()
        {
            return pLangX3;
        }

        /// <summary>
        /// The label written in aLabelLang, else the one written in aDefLabelLang, else the X3 code.
        /// </summary>
        public virtual String getLabel(String aLabelLang, String aDefLabelLang)
        {
            // With only ENG="English" stored, getLabel("fra", "eng") misses FRA, finds ENG and
            // returns "English". getLabel("deu") passes a null default, so it finds nothing and
            // returns the X3 code.
            String label = findLabel(aLabelLang);
            if (label == null)
            {
                label = findLabel(aDefLabelLang);
            }
            return (label != null) ? label : pLangX3;
        }

        public virtual String getLabel(String aLabelLang)
        {
            return getLabel(aLabelLang, null);
        }

        private String findLabel(String aLabelLang)
        {
            // A null language gives no label, which is what lets the one-argument getLabel pass
            // null as its default language.
            if (aLabelLang == null)
            {
                return null;
            }
            return (String)pLabels.get(java.lang.String.instancehelper_toUpperCase(aLabelLang));
        }

        public virtual String[] getLabelLangs()
        {
            java.util.Set keys = pLabels.keySet();
            // The order of the returned languages is the HashMap's iteration order, so it is
            // unspecified; with no labels added the array is empty.
            return (String[])keys.toArray(new String[keys.size()]);
        }

        public virtual StringBuilder toStringDescr(StringBuilder sb)
        {
            if (sb == null)
            {
                sb = new StringBuilder();
            }
            sb.append("LangX3=[").append(pLangX3).append("] Locale=[").append(pLocale).append(']');
            String[] langs = getLabelLangs();
            for (int i = 0; i < langs.Length; i++)
            {
                sb.append(' ').append(langs[i]).append("=[").append(findLabel(langs[i])).append(']');
            }
            // The trailing newline also ends a folder language's description, since CX3FldrLang
            // returns this builder as its own result.
            return sb.append('\n');
        }

        public override String toString()
        {
            return toStringDescr(null).toString();
        }
    }
}
