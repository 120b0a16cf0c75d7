/*
 * Language contract giving a Locale, an X3 language code, labels looked up by element with an
 * optional title, the label languages, and a description appended to a StringBuilder.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace evtarix.x3.lang
{
    public interface IX3SolLang
    {
        java.util.Locale getLocale();
        String getLangX3();
        String getLabel(String element, String title);
        String getLabel(String element);
        String[] getLabelLangs();
        StringBuilder toStringDescr(StringBuilder sb);
    }
}
