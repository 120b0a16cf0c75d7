/*
 * Loads one set of localized texts and answers keyed lookups from it, with static tables that turn
 * the program's three-letter language codes into Java locales and back. An instance is built
 * either from a properties file, whose name is rewritten to carry a locale suffix, or from a
 * bundle id that ResourceBundle.getBundle resolves through the class loader chosen by
 * getClassLoader. Both paths try the asked locale first and a default locale second, and keep each
 * failure as text in pWhy. The lookup methods put a category prefix such as "label." in front of
 * the key and go through getString, which falls back to linked resources for a missing key and
 * returns error text instead of throwing. The code index constants, the LANGS array and the switch
 * in getLocaleFromLangIdx must agree, because many methods turn an array position into an index by
 * adding one.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.lornetro.util {
    /// <summary>
    /// Holds one loaded text set and maps three-letter language codes to locales. Each language has
    /// a code, a 1-based index (_N) and a three-letter country code (_P); the index minus one is
    /// the position of the code in LANGS and LANGS_P, so the three must stay in step.
    /// </summary>
    public class CResources : java.lang.Object {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void ib()
        {
        }

        /// <summary>
        /// Each language is a triple of constants: public code, index and country code. The indexes
        /// run from 1 to 19 with no gap, which getLocales, getLangsIdxs and getLocalesInString rely
        /// on when they loop from 1 up to LANGS.Length. A new language needs a new triple, a slot
        /// in both static arrays, a case in getLangIdx and a case in getLocaleFromLangIdx.
        /// </summary>
        public const string LANG_ARA = "ARA";
        private const int LANG_ARA_N = 11;
        private const string LANG_ARA_P = "ARE";
        public const string LANG_BRI = "BRI";
        private const int LANG_BRI_N = 8;
        private const string LANG_BRI_P = "GBR";
        public const string LANG_CAN = "CAN";
        private const int LANG_CAN_N = 16;
        private const string LANG_CAN_P = "CAN";
        public const string LANG_CHI = "CHI";
        private const int LANG_CHI_N = 12;
        private const string LANG_CHI_P = "CHN";
        public const string LANG_CHT = "CHT";
        private const int LANG_CHT_N = 15;
        private const string LANG_CHT_P = "TWN";
        public const string LANG_CZE = "CZE";
        private const int LANG_CZE_N = 18;
        private const string LANG_CZE_P = "CZE";
        public const string LANG_DUT = "DUT";
        private const int LANG_DUT_N = 7;
        private const string LANG_DUT_P = "NLD";
        public const string LANG_ENG = "ENG";
        private const int LANG_ENG_N = 2;
        /// <summary>
        /// The ENG code stands for the US locale; British English has its own code, BRI, with index
        /// 8.
        /// </summary>
        private const string LANG_ENG_P = "USA";
        public const string LANG_FRA = "FRA";
        private const int LANG_FRA_N = 1;
        private const string LANG_FRA_P = "FRA";
        public const string LANG_GER = "GER";
        private const int LANG_GER_N = 6;
        private const string LANG_GER_P = "DEU";
        public const string LANG_HEB = "HEB";
        private const int LANG_HEB_N = 13;
        private const string LANG_HEB_P = "ISR";
        public const string LANG_HUN = "HUN";
        private const int LANG_HUN_N = 17;
        private const string LANG_HUN_P = "HUN";
        public const string LANG_ITA = "ITA";
        private const int LANG_ITA_N = 3;
        private const string LANG_ITA_P = "ITA";
        public const string LANG_POL = "POL";
        private const int LANG_POL_N = 10;
        private const string LANG_POL_P = "POL";
        public const string LANG_POR = "POR";
        private const int LANG_POR_N = 5;
        private const string LANG_POR_P = "PRT";
        public const string LANG_RUM = "RUM";
        private const int LANG_RUM_N = 14;
        private const string LANG_RUM_P = "ROU";
        public const string LANG_RUS = "RUS";
        private const int LANG_RUS_N = 19;
        private const string LANG_RUS_P = "RUS";
        public const string LANG_SPA = "SPA";
        private const int LANG_SPA_N = 4;
        private const string LANG_SPA_P = "ESP";
        public const string LANG_TUR = "TUR";
        private const int LANG_TUR_N = 9;
        private const string LANG_TUR_P = "TUR";
        /// <summary>
        /// Filled once by the static constructor. Its length, 19, sets the bounds of every loop
        /// over languages in this class.
        /// </summary>
        private static string[] LANGS;
        /// <summary>
        /// Within this class it is read only by getLangsIdsIso, which returns it as is.
        /// </summary>
        private static string[] LANGS_P;
        /// <summary>
        /// Used by the NoWrap getters in place of each plain space.
        /// </summary>
        private const string NBSP = "&nbsp;";
        /// <summary>
        /// The two placeholders are filled with the key and then the resource id, in that order.
        /// </summary>
        private const string NOT_FIND_KEY = "unknown key [%s] in resource [%s]";
        /// <summary>
        /// The placeholders take the key, the resource id and the short reason from getShortWhy, in
        /// that order.
        /// </summary>
        private const string NOT_LOAD_RES = "can't get key [%s] in the not loaded resource [%s]. Cause:[%s].";
        /// <summary>
        /// The getters join a prefix and the caller's key, so getCommand("save") looks up
        /// "command.save" in the bundle.
        /// </summary>
        internal const string RES_COMMAND_PREFIX = "command.";
        internal const string RES_LABEL_PREFIX = "label.";
        internal const string RES_MENU_PREFIX = "menu.";
        internal const string RES_MESSAGE_PREFIX = "message.";
        internal const string RES_TITLE_PREFIX = "title.";
        private const string SPACE = " ";
        private const string UNKNOWN_REASON = "unknown";
        internal const string USER_LANGAGE = "user.language";
        internal const string USER_REGION = "user.region";
        /// <summary>
        /// This is the comma that loadResources puts before the locale and class-name details, and
        /// the one at which getShortWhy cuts the reason.
        /// </summary>
        private const char WHY_INFO_SEPARATOR = ',';
        /// <summary>
        /// This is the line break that loadResources puts between reasons when it appends a new
        /// failure to an existing pWhy.
        /// </summary>
        private const char WHY_SEPARATOR = '\n';
        public const bool WITH_CODLANG_PREFIX = true;
        /// <summary>
        /// Set by setAskedLocale from the asked locale. The three-string constructor overwrites it
        /// with the caller's raw code, so it can differ in case from the LANGS entries.
        /// </summary>
        protected internal string pAskedLornetroLang;
        protected internal Locale pAskedLocale;
        /// <summary>
        /// Follows pCurrentLocale through setCurrentLocale, so it names the language actually
        /// loaded rather than the one asked for.
        /// </summary>
        protected internal string pCurrentLornetroLang;
        protected internal Locale pCurrentLocale;
        /// <summary>
        /// Only the file constructor sets it. It holds the last file tried, whether that load
        /// worked or not, and stays null for bundle-based instances.
        /// </summary>
        protected internal File pFile;
        /// <summary>
        /// Holds the file name or the bundle id. Error texts from getString quote it so a missing
        /// key can be traced to its source.
        /// </summary>
        protected internal string pId;
        /// <summary>
        /// Consulted by both getString overloads only when this bundle lacks a key. The linked
        /// object can hold links of its own, so lookups can run down a chain.
        /// </summary>
        protected internal CResources pLinkedResources;
        /// <summary>
        /// Null whenever loading failed. hasResources, isLoaded and getNbKeys test it, and getKeys
        /// and toStringDescr read it directly.
        /// </summary>
        protected internal ResourceBundle pResource;
        /// <summary>
        /// Null until a load fails. loadResources appends each new reason on its own line, while
        /// the file constructor replaces the whole text.
        /// </summary>
        private string pWhy;
        [IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/lang/Exception;>;")]
        private ArrayList pLoadExceptions;
        /// <summary>
        /// Chosen from the JVM default language at construction; only the three-string constructor
        /// replaces it with a caller-given language.
        /// </summary>
        private Locale pDefaultLocale;
        /// <summary>
        /// extractResIdFromClassName cuts this suffix off a class name to get a bundle id.
        /// </summary>
        private const string RES_SUFFIX = "Resources";
        /// <summary>
        /// The placeholders take the resource id and the exception text.
        /// </summary>
        private const string MESS_ERR_CCL = "Can't get caller of package [%s]. \nException:\n%s";

        [LineNumberTable(1804)]
        public virtual string getTitle(string aKey) {
            return getString(String.instancehelper_concat(RES_TITLE_PREFIX, aKey));
        }

        [LineNumberTable(1539)]
        public virtual string getLabel(string aKey) {
            return getString(String.instancehelper_concat(RES_LABEL_PREFIX, aKey));
        }

        [LineNumberTable(new byte[]
                {
                    159, 67, 98, 103, 106, 133, 105, 139, 106, 133,
                    171, 105, 105, 106, 110, 133, 137
                })]
        [Throws(new string[]
                {
                    "java.lang.Exception"
                })]
        private static string adjustLocaleInFileName(string aName, Locale aLocale) {
            // Rebuilds a file name for a locale, keeping the extension. "texts_fr.properties" with
            // Locale.GERMANY gives "texts_de.properties", and "texts.properties" with Locale.UK
            // gives "texts_en_GB.properties".
            var extension = "";
            // 46 is the char code of '.'. The extension starts at the first dot, so
            // "a.b.properties" keeps ".b.properties" and the base becomes "a".
            var dotPos = String.instancehelper_indexOf(aName, 46);
            if (dotPos > -1) {
                extension = String.instancehelper_substring(aName, dotPos);
                aName = String.instancehelper_substring(aName, 0, dotPos);
            }
            // Everything from the first underscore on is taken as the old locale suffix and
            // dropped, so a base name that itself holds an underscore loses its tail too.
            var underscorePos = String.instancehelper_indexOf(aName, 95);
            if (underscorePos > -1) {
                aName = String.instancehelper_substring(aName, 0, underscorePos);
            }
            // Sixty-four characters cover usual file names; the builder grows when a name is
            // longer.
            var stringBuilder = new StringBuilder(64);
            stringBuilder.append(aName);
            // The underscore is always added, so a locale with an empty language leaves the name
            // ending in a bare underscore before the extension.
            stringBuilder.append('_');
            stringBuilder.append(localeToSimplifiedLocale(aLocale));
            // extension is empty when there was no dot, so this check matches that case; "texts"
            // with Locale.GERMANY gives "texts_de".
            if (dotPos > -1) {
                stringBuilder.append(extension);
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[] { 158, 141, 66, 114, 112, 112, 141, 202 })]
        private static string localeToSimplifiedLocale(Locale aLocale) {
            // British English, both Chinese variants and Canadian French share a language with
            // another supported locale, so their file suffix keeps the country, as in "en_GB"; all
            // other languages use only the language, as in "de".
            if (aLocale.equals(getLocaleFromLangIdx(LANG_BRI_N)) ||
                aLocale.equals(getLocaleFromLangIdx(LANG_CHI_N)) ||
                aLocale.equals(getLocaleFromLangIdx(LANG_CHT_N)) ||
                aLocale.equals(getLocaleFromLangIdx(LANG_CAN_N))) {
                // Locale.toString joins language and country, giving "en_GB", "zh_CN", "zh_TW" or
                // "fr_CA".
                return aLocale.toString();
            }
            // Bare French and bare English, the default locales, give "fr" and "en" here.
            return aLocale.getLanguage();
        }

        [LineNumberTable(780)]
        private static Locale getLocaleFromLangIdx(int aLangIdx) {
            return getLocaleFromLangIdx(aLangIdx, Locale.FRANCE);
        }

        [LineNumberTable(445)]
        public static string getLangLib(string aLangId, Locale aLocaleDisplay) {
            return getLocaleFromLangId(aLangId).getDisplayLanguage(aLocaleDisplay);
        }

        [LineNumberTable(723)]
        public static Locale getLocaleFromLangId(string aLangId) {
            return getLocaleFromLangIdx(langToLangIdx(aLangId));
        }

        [LineNumberTable(new byte[]
                {
                    159, 17, 97, 67, 104, 106, 135, 101, 105,
                    239, 60, 231, 70
                })]
        public static string getLangsIdsInString(char aSeparator) {
            var langCount = LANGS.Length;
            var stringBuilder = new StringBuilder(langCount + 8);
            for (var i = 0; i < langCount; i++) {
                if (i > 0) {
                    stringBuilder.append(aSeparator);
                }
                stringBuilder.append(LANGS[i]);
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[]
                {
                    159, 2, 65, 67, 104, 104, 135, 12, 199
                })]
        public static string[] getLangsLibs(Locale aLocale, bool aWithCodeLangPrefix) {
            var langCount = LANGS.Length;
            var array = new string[langCount];
            for (var i = 0; i < langCount; i++) {
                array[i] = buildLangsLibs(i, aLocale, aWithCodeLangPrefix);
            }
            return array;
        }

        [LineNumberTable(new byte[]
                {
                    159, 59, 161, 67, 105, 132, 150, 118
                })]
        private static string buildLangsLibs(int aIdx, Locale aLocale, bool aWithCodeLangPrefix) {
            var stringBuilder = new StringBuilder(32);
            if (aWithCodeLangPrefix) {
                stringBuilder.append(LANGS[aIdx]).append(' ');
            }
            // aIdx is an array position, so the matching language index is aIdx + 1.
            stringBuilder.append(getLocaleFromLangIdx(aIdx + 1).getDisplayLanguage(aLocale));
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[]
                {
                    158, 250, 97, 67
                })]
        public static string[] getLangsLibs(string aLangId, bool aWithCodeLangPrefix) {
            return getLangsLibs(getLocaleFromLangId(aLangId), aWithCodeLangPrefix);
        }

        [LineNumberTable(new byte[]
                {
                    158, 241, 97, 67, 104, 107, 135, 101, 105,
                    246, 60, 231, 70
                })]
        public static string getLangsLibsInString(Locale aLocale, char aSeparator) {
            var langCount = LANGS.Length;
            // Starting capacity assumes about sixteen characters per name; the builder grows when
            // names are longer.
            var stringBuilder = new StringBuilder(langCount * LANG_CAN_N);
            for (var i = 0; i < langCount; i++) {
                if (i > 0) {
                    stringBuilder.append(aSeparator);
                }
                stringBuilder.append(getLocaleFromLangIdx(i + 1).getDisplayLanguage(aLocale));
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[]
                {
                    158, 157, 130, 136, 101, 131
                })]
        public static int langToLangIdx(string aX3LangId) {
            // An unknown or null code falls back to the English index 2, so callers never get -1
            // from here; use isLangValid to tell a real match from this fallback.
            var langIdx = getLangIdx(aX3LangId);
            if (langIdx != -1) {
                return langIdx;
            }
            return LANG_ENG_N;
        }

        [LineNumberTable(new byte[]
                {
                    159, 48, 66, 100, 99, 110, 99, 110, 99, 110,
                    99, 110, 99, 110, 99, 110, 99, 110, 99, 110,
                    99, 110, 100, 110, 100, 110, 100, 110, 100, 110,
                    100, 110, 100, 110, 100, 110, 100, 110, 100, 110,
                    196, 110, 100
                })]
        private static int getLangIdx(string aX3LangId) {
            // Comparison ignores case, unlike validLang, which needs an exact match against LANGS.
            if (aX3LangId == null) {
                return -1;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, "FRA")) {
                return LANG_FRA_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_ENG)) {
                return LANG_ENG_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, "ITA")) {
                return LANG_ITA_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_SPA)) {
                return LANG_SPA_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_POR)) {
                return LANG_POR_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_GER)) {
                return LANG_GER_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_DUT)) {
                return LANG_DUT_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_BRI)) {
                return LANG_BRI_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_TUR)) {
                return LANG_TUR_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_POL)) {
                return LANG_POL_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_ARA)) {
                return LANG_ARA_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CHI)) {
                return LANG_CHI_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_HEB)) {
                return LANG_HEB_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_RUM)) {
                return LANG_RUM_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CHT)) {
                return LANG_CHT_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CAN)) {
                return LANG_CAN_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_HUN)) {
                return LANG_HUN_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CZE)) {
                return LANG_CZE_N;
            }
            if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_RUS)) {
                return LANG_RUS_N;
            }
            // -1 is the only answer for no match, and isLangValid and getLocaleFromLangId test for
            // it.
            return -1;
        }

        [LineNumberTable(new byte[]
                {
                    158, 202, 98, 191, 59, 135, 135, 135, 147, 147,
                    135, 147, 135, 147, 147, 147, 135, 147, 147, 147,
                    147, 147, 243, 69, 179
                })]
        private static Locale getLocaleFromLangIdx(int aLangIdx, Locale defLoc) {
            // Any index outside 1..19, including -1 and 0, yields defLoc. Spanish, Dutch and the
            // other locales built here have no Locale constant, and equals compares by value, so a
            // fresh instance still matches.
            return aLangIdx switch {
                    LANG_FRA_N => Locale.FRANCE,
                    LANG_ENG_N => Locale.US,
                    LANG_ITA_N => Locale.ITALY,
                    LANG_SPA_N => new Locale("es", "ES"),
                    LANG_POR_N => new Locale("pt", "PT"),
                    LANG_GER_N => Locale.GERMANY,
                    LANG_DUT_N => new Locale("nl", "NL"),
                    LANG_BRI_N => Locale.UK,
                    LANG_TUR_N => new Locale("tr", "TR"),
                    LANG_POL_N => new Locale("pl", "PL"),
                    LANG_ARA_N => new Locale("ar", "AE"),
                    LANG_CHI_N => Locale.CHINA,
                    LANG_HEB_N => new Locale("iw", "IL"),
                    LANG_RUM_N => new Locale("ro", "RO"),
                    LANG_CHT_N => new Locale("zh", "TW"),
                    LANG_CAN_N => new Locale("fr", "CA"),
                    LANG_HUN_N => new Locale("hu", "HU"),
                    LANG_CZE_N => new Locale("cs", "CZ"),
                    LANG_RUS_N => new Locale("ru", "RU"),
                    var _ => defLoc
            };
        }

        [LineNumberTable(new byte[]
                {
                    158, 179, 161, 67, 104, 106, 135, 101, 105,
                    243, 60, 231, 70
                })]
        public static string getLocalesInString(char aSeparator) {
            var langCount = LANGS.Length;
            var stringBuilder = new StringBuilder(langCount * 8);
            // Indexes run from 1 because they are language indexes, not array positions; the
            // separator goes only between items.
            for (var i = 1; i <= langCount; i++) {
                if (i > 1) {
                    stringBuilder.append(aSeparator);
                }
                stringBuilder.append(getLocaleFromLangIdx(i).toString());
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[]
                {
                    159, 55, 130, 106, 133, 139, 106, 136, 147, 119,
                    120, 120, 142
                })]
        private static Locale extractLocaleFromName(string aName) {
            // Returns null when the name has no underscore before the first dot. Otherwise the
            // parts after the first underscore become language, country and variant, empty when
            // absent, so "texts_en_GB.properties" gives en_GB.
            var dotPos = String.instancehelper_indexOf(aName, 46);
            if (dotPos > -1) {
                aName = String.instancehelper_substring(aName, 0, dotPos);
            }
            var underscorePos = String.instancehelper_indexOf(aName, 95);
            if (underscorePos <= -1) {
                return null;
            }
            // The substring starts at the underscore itself, and StringTokenizer skips empty
            // tokens, so the leading "_" and any doubled underscores add no empty parts.
            var stringTokenizer =
                    new StringTokenizer(String.instancehelper_substring(aName, underscorePos), "_");
            var language = !stringTokenizer.hasMoreTokens() ? "" : stringTokenizer.nextToken();
            var country = !stringTokenizer.hasMoreTokens() ? "" : stringTokenizer.nextToken();
            var variant = !stringTokenizer.hasMoreTokens() ? "" : stringTokenizer.nextToken();
            // Java's Locale lower-cases the language and upper-cases the country, so "texts_EN_gb"
            // also gives en_GB. A base name that holds an underscore is read as a locale, so
            // "my_texts.properties" gives the language "texts".
            return new Locale(language, country, variant);
        }

        [LineNumberTable(new byte[]
                {
                    158, 188, 98, 104, 104, 135, 12, 199
                })]
        public static Locale[] getLocales() {
            var langCount = LANGS.Length;
            var locales = new Locale[langCount];
            for (var i = 0; i < langCount; i++) {
                locales[i] = getLocaleFromLangIdx(i + 1);
            }
            return locales;
        }

        [LineNumberTable(918)]
        private static bool hasLocaleInName(string aName) {
            return (extractLocaleFromName(aName) != null ? 1 : 0) != 0;
        }

        [LineNumberTable(new byte[] { 158, 162, 98, 147, 245, 71 })]
        private static bool isLocaleEqualsSimplifiedLocale(Locale aLocale, Locale aFileLocale) {
            // A suffix with only a language, as in "texts_fr", matches any locale of that
            // language, so "texts_fr" is kept for Locale.CANADA_FRENCH.
            if (String.instancehelper_equals(aFileLocale.getCountry(), ""))
                return String.instancehelper_equals(aLocale.getLanguage(), aFileLocale.getLanguage());
            // When the file names a country, language and country must both match, so
            // "texts_fr_FR" asked for Locale.CANADA_FRENCH fails here and is rewritten to
            // "texts_fr_CA".
            return aLocale.equals(aFileLocale);
        }

        [LineNumberTable(1093)]
        [Throws(new string[]
                {
                    "java.lang.Exception"
                })]
        public static File validResourcesFile(File aFile, string aLang) {
            return validResourcesFile(aFile, getLocaleFromLangId(aLang));
        }

        [LineNumberTable(287)]
        [Throws(new string[]
                {
                    "java.lang.Exception"
                })]
        private static File adjustLocaleInFile(File aFile, Locale aLocale) {
            return new File(aFile.getParent(), adjustLocaleInFileName(aFile.getName(), aLocale));
        }

        [LineNumberTable(new byte[]
                {
                    158, 132, 162, 232, 69, 151, 227, 71
                })]
        [Throws(new string[]
                {
                    "java.lang.Exception"
                })]
        public static File validResourcesFile(File aFile, Locale aLocale) {
            // Keeps the file when its suffix already fits the locale; otherwise the name is
            // rewritten, even when the rewritten file does not exist, and the later load reports
            // that.
            var name = aFile.getName();
            // "texts_fr.properties" with Locale.FRANCE is returned unchanged, while the same file
            // with Locale.US becomes "texts_en.properties".
            if (hasLocaleInName(name) && isLocaleEqualsSimplifiedLocale(aLocale, extractLocaleFromName(name))) {
                return aFile;
            }
            return adjustLocaleInFile(aFile, aLocale);
        }

        [LineNumberTable(new byte[] { 157, 177, 162, 108, 108 })]
        private static bool isFrenchDefaultlanguage() {
            var language = Locale.getDefault().getLanguage();
            var language2 = Locale.FRENCH.getLanguage();
            return String.instancehelper_equals(language, language2);
        }

        [LineNumberTable(new byte[]
                {
                    157, 151, 162, 104, 141, 106
                })]
        private void setAskedLocale(Locale aLocale) {
            pAskedLocale = aLocale;
            pAskedLornetroLang = localeToLangId(aLocale);
            setCurrentLocale(aLocale);
        }

        [LineNumberTable(new byte[] { 158, 57, 130, 137, 159, 12 })]
        [Throws(new string[]
                {
                    "java.lang.Exception"
                })]
        private InputStream buildInputStream(File aFile) {
            if (!aFile.exists()) {
                var message = new StringBuilder().append(aFile.getAbsolutePath()).append(" does not exist").toString();
                throw new Exception(message);
            }
            return new FileInputStream(aFile);
        }

        [LineNumberTable(new byte[] { 157, 148, 130, 104, 109 })]
        private void setCurrentLocale(Locale aLocale) {
            pCurrentLocale = aLocale;
            pCurrentLornetroLang = localeToLangId(aLocale);
        }

        [LineNumberTable(new byte[]
                {
                    158, 116, 162, 233, 30, 136, 168, 136, 136, 200,
                    136, 136, 168, 136, 250, 77, 109, 232, 70, 142,
                    255, 21, 72, 227, 59, 162, 109, 232, 70, 236,
                    70, 104, 142, 157, 255, 2, 73, 227, 59, 163,
                    110, 168
                })]
        public CResources(File aFile, Locale aLocale) {
            pAskedLornetroLang = null;
            pAskedLocale = null;
            pCurrentLornetroLang = null;
            pCurrentLocale = null;
            pFile = null;
            pLinkedResources = null;
            pResource = null;
            pWhy = null;
            pLoadExceptions = null;
            // Fallback when the asked locale cannot be loaded: bare French when the JVM default
            // language is French, bare English otherwise.
            pDefaultLocale = isFrenchDefaultlanguage() ? Locale.FRENCH : Locale.ENGLISH;
            // The id is the given file's name before any locale rewriting, so error texts quote
            // the name the caller passed.
            pId = aFile.getName();
            setAskedLocale(aLocale);
            // A missing or unreadable file is recorded in pWhy rather than thrown, so the instance
            // is always built; throwables that do not map to an exception are rethrown.
            try {
                // pFile is set before the stream is opened, so after a failure getFile still names
                // the file that was tried.
                pFile = validResourcesFile(aFile, aLocale);
                pResource = new PropertyResourceBundle(buildInputStream(pFile));
            } catch (System.Exception ex) {
                Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mappedEx == null) {
                    throw;
                }
                // This replaces pWhy rather than appending to it, and the exception is not added
                // to pLoadExceptions.
                pWhy = Throwable.instancehelper_getLocalizedMessage(mappedEx);
                pResource = null;
            }
            // Second try with the default locale. Only a success moves the current locale; the
            // asked locale stays as requested. When both tries fail, pResource stays null and pWhy
            // holds the later error.
            if (pResource == null) {
                try {
                    var locale = pDefaultLocale;
                    pFile = validResourcesFile(aFile, locale);
                    pResource = new PropertyResourceBundle(buildInputStream(pFile));
                    // The current locale moves to bare French or bare English, which no LANGS
                    // entry equals; localeToLangId still gives "FRA" or "ENG" for them.
                    setCurrentLocale(locale);
                } catch (System.Exception ex) {
                    Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (mappedEx != null) {
                        pWhy = Throwable.instancehelper_getLocalizedMessage(mappedEx);
                        pResource = null;
                    } else {
                        throw;
                    }
                }
            }
        }

        [LineNumberTable(new byte[] { 157, 218, 98, 137, 217, 159, 9, 130, 137, 206 })]
        protected internal virtual string getString(string aKey) {
            // Never throws for a missing bundle or key: it returns a readable error text with the
            // key and id, so the problem shows up in the interface.
            if (pResource == null) {
                // For a key "title.ok" in "texts.properties", the result reads "can't get key
                // [title.ok] in the not loaded resource [texts.properties]. Cause:[...]", with the
                // short reason in the last brackets.
                return CStringFacilities.sprintf(
                        "can't get key [%s] in the not loaded resource [%s]. Cause:[%s].", aKey, pId,
                        getShortWhy());
            }
            string result;
            try {
                // ResourceBundle.getString throws MissingResourceException for an absent key and
                // ClassCastException for a value that is not a string; both land in the catch
                // below.
                result = pResource.getString(aKey);
            } catch (System.Exception ex) {
                Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mappedEx == null) {
                    throw;
                }
                // A missing key is looked up in the linked resources, which can chain further.
                // Their own error text is returned when they lack it too.
                if (pLinkedResources != null) {
                    return pLinkedResources.getString(aKey);
                }
                // When there is no linked resource, the error text names only this object's id,
                // not the ids further down a chain.
                return CStringFacilities.sprintf("unknown key [%s] in resource [%s]", aKey, pId);
            }
            return result;
        }

        [LineNumberTable(new byte[] { 157, 231, 162, 99, 137, 109, 137, 104, 167 })]
        public virtual int getNbKeys() {
            var count = 0;
            if (hasResources()) {
                var keys = pResource.getKeys();
                while (keys.hasMoreElements()) {
                    keys.nextElement();
                    count++;
                }
            }
            return count;
        }

        [LineNumberTable(1795)]
        public virtual string getStringWithFullKey(string aKey) {
            return getString(aKey);
        }

        [LineNumberTable(1816)]
        public virtual string getTitleNoWrap(string aKey) {
            // Spaces become "&nbsp;" so an HTML title does not wrap. Error texts from getString
            // are converted too.
            return CXStringUtils.strReplaceAll(getString(String.instancehelper_concat(RES_TITLE_PREFIX, aKey)),
                                               " ", NBSP);
        }

        [LineNumberTable(new byte[] { 158, 53, 98, 106 })]
        private static string extractPackageId(string aResourceId) {
            var dotPos = String.instancehelper_lastIndexOf(aResourceId, 46);
            if (dotPos != -1) {
                return String.instancehelper_substring(aResourceId, 0, dotPos);
            }
            return aResourceId;
        }

        [LineNumberTable(new byte[] { 157, 135, 98, 126, 98, 127, 7, 103, 124, 106, 125, 31, 1, 201, 156 })]
        public static string format(string format, params object[] args) {
            // A format that fails returns a diagnostic text with the format and its arguments
            // instead of throwing, so a bad translation never interrupts the caller.
            try {
                return String.format(format, args);
            } catch (System.Exception ex) {
                // The mapped exception is not kept; any failure ends in the text built below.
                ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // The text begins and ends with blank lines, so it stands apart in a longer
                // message or a log.
                var message = "\n\nError formating resources string \n[" + format + "]";
                // When args is null, only the format is reported, with no argument list.
                if (args != null) {
                    message = message + "\nArguments[";
                    for (var i = 0; i < args.Length; i++) {
                        if (i != 0) {
                            message += ',';
                        }
                        message += Object.instancehelper_toString(args[i]);
                    }
                    message += "]\n\n";
                }
                return message;
            }
        }

        [LineNumberTable(new byte[]
                {
                    157, 224, 130, 137, 135, 111, 133, 145
                })]
        private string getShortWhy() {
            if (!hasWhy()) {
                return "unknown";
            }
            // Keeps only the text before the first comma; a null reason gives "unknown".
            var commaPos = String.instancehelper_indexOf(pWhy, 44);
            if (commaPos > -1) {
                return String.instancehelper_substring(pWhy, 0, commaPos);
            }
            return pWhy;
        }

        [LineNumberTable(new byte[]
                {
                    157, 211, 162, 105, 163, 159, 9, 130, 105, 143
                })]
        protected internal virtual string getString(string aKey, string aNoValue) {
            // Same lookup as getString(aKey), but returns aNoValue instead of an error text when
            // the bundle or key is missing, including through the linked resources.
            if (pResource == null) {
                return aNoValue;
            }
            string result;
            try {
                result = pResource.getString(aKey);
            } catch (System.Exception ex) {
                Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mappedEx == null) {
                    throw;
                }
                if (pLinkedResources != null) {
                    return pLinkedResources.getString(aKey, aNoValue);
                }
                return aNoValue;
            }
            return result;
        }

        [LineNumberTable(1713)]
        private ResourceBundle getResources() {
            return pResource;
        }

        /// <summary>
        /// Returns the code for the asked locale, or the caller's raw code when the three-string
        /// constructor was used.
        /// </summary>
        [LineNumberTable(1457)]
        public virtual string getAskedAdonxiLang() {
            return pAskedLornetroLang;
        }

        /// <summary>
        /// After a fallback this holds "FRA" or "ENG" for the default locale, not the asked code.
        /// </summary>
        [LineNumberTable(1482)]
        public virtual string getCurrentAdonxiLang() {
            return pCurrentLornetroLang;
        }

        [LineNumberTable(1859)]
        public virtual bool isAskedAdonxiLangEquals(string aLornetroLang) {
            return String.instancehelper_equals(getAskedAdonxiLang(), aLornetroLang);
        }

        [LineNumberTable(1490)]
        public virtual Locale getCurrentLocale() {
            return pCurrentLocale;
        }

        [LineNumberTable(1842)]
        public virtual bool hasResources() {
            return (getResources() != null ? 1 : 0) != 0;
        }

        [LineNumberTable(1850)]
        protected internal virtual bool hasWhy() {
            return (pWhy != null ? 1 : 0) != 0;
        }

        [LineNumberTable(1876)]
        public virtual bool isAskedLocaleEquals(Locale aLocale) {
            return getAskedLocale().equals(aLocale);
        }

        [LineNumberTable(1903)]
        public virtual bool isCurrentLocaleEquals(Locale aLocale) {
            return getCurrentLocale().equals(aLocale);
        }

        /// <summary>
        /// Overridable so that subclasses can supply bundles some other way.
        /// ResourceBundle.getBundle can settle on the default-locale or base bundle when the asked
        /// one is absent, and throws MissingResourceException only when nothing fits.
        /// </summary>
        [LineNumberTable(1978)]
        protected internal virtual ResourceBundle loadResourceGetBundle(string aId, Locale aLocale,
                                                                        ClassLoader aClassLoader) {
            return ResourceBundle.getBundle(aId, aLocale, aClassLoader);
        }

        [LineNumberTable(1824)]
        protected internal virtual string getWhy() {
            return pWhy;
        }

        [LineNumberTable(new byte[] { 157, 144, 162, 104 })]
        protected internal virtual void setWhy(string aWhy) {
            pWhy = aWhy;
        }

        [LineNumberTable(1986)]
        public virtual bool hasLoadException() {
            return (pLoadExceptions != null ? 1 : 0) != 0;
        }

        [LineNumberTable(new byte[]
                {
                    158, 154, 98, 103, 100, 135, 108, 233, 61, 231,
                    70, 110, 135, 110, 135
                })]
        public static string localeToLangId(Locale aLocale) {
            // Matches the nineteen full locales first. Bare French and bare English, as set by the
            // default-language fallback, map to their codes; any other locale gives its ISO3
            // country, which can be an empty string when the locale has no country.
            var locales = getLocales();
            var count = locales.Length;
            for (var i = 0; i < count; i++) {
                if (locales[i].equals(aLocale)) {
                    // The array position is the same as in LANGS, so Locale.UK, found at position
                    // 7, gives "BRI".
                    return LANGS[i];
                }
            }
            if (Locale.FRENCH.equals(aLocale)) {
                return "FRA";
            }
            if (Locale.ENGLISH.equals(aLocale)) {
                return LANG_ENG;
            }
            // Locale("de", "AT") gives "AUT", which no LANGS entry matches.
            return aLocale.getISO3Country();
        }

        [LineNumberTable(1921)]
        public virtual bool isLoaded() {
            return hasResources();
        }

        [LineNumberTable(370)]
        public static string getDefaultCnxLangId() {
            return LANG_ENG;
        }

        [LineNumberTable(431)]
        public static string getLangLib(string aLangId) {
            return getLangLib(aLangId, Locale.getDefault());
        }

        [LineNumberTable(459)]
        public static string getLangLib(string aLangId, string aLangIdDisplay) {
            return getLangLib(aLangId, getLocaleFromLangId(aLangIdDisplay));
        }

        [LineNumberTable(469)]
        public static string[] getLangsIds() {
            // Returns the shared static array itself; writing to it changes the order every index
            // lookup depends on.
            return LANGS;
        }

        [LineNumberTable(482)]
        public static string getLangsIdsInString() {
            return getLangsIdsInString(',');
        }

        [LineNumberTable(519)]
        public static string[] getLangsIdsIso() {
            return LANGS_P;
        }

        [LineNumberTable(new byte[]
                {
                    159, 10, 98, 104, 104, 135, 7, 199
                })]
        public static int[] getLangsIdxs() {
            // The result is {1, 2, ..., 19}, the indexes that getLocaleFromLangIdx accepts without
            // falling back to its default.
            var langCount = LANGS.Length;
            var idxs = new int[langCount];
            for (var i = 0; i < langCount; i++) {
                idxs[i] = i + 1;
            }
            return idxs;
        }

        [LineNumberTable(548)]
        public static string[] getLangsLibs(Locale aLocale) {
            return getLangsLibs(aLocale, false);
        }

        [LineNumberTable(581)]
        public static string[] getLangsLibs(string aLangId) {
            return getLangsLibs(aLangId, false);
        }

        [LineNumberTable(608)]
        public static string getLangsLibsInString(Locale aLocale) {
            return getLangsLibsInString(aLocale, ',');
        }

        [LineNumberTable(652)]
        public static string getLangsLibsInString(string aLangId) {
            return getLangsLibsInString(getLocaleFromLangId(aLangId), ',');
        }

        [System.Obsolete]
        [LineNumberTable(new byte[]
                {
                    158, 232, 66, 135, 110, 103, 110, 103, 110, 103,
                    110, 106, 110, 106, 110, 103, 110, 106, 110, 103,
                    110, 107, 110, 107, 110, 139, 110, 103, 110, 139,
                    110, 107, 110, 107, 110, 107, 110, 107, 110, 235,
                    69, 110, 171
                })]
        public static Locale getLocaleFromLang(string aX3LangId) {
            // A null or unknown code returns the JVM default locale, whereas getLocaleFromLangId
            // returns the US locale for the same input.
            if (aX3LangId != null) {
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, "FRA")) {
                    return Locale.FRANCE;
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_ENG)) {
                    return Locale.US;
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, "ITA")) {
                    return Locale.ITALY;
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_SPA)) {
                    return getLocaleFromLangIdx(LANG_SPA_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_POR)) {
                    return getLocaleFromLangIdx(LANG_POR_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_GER)) {
                    return Locale.GERMANY;
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_DUT)) {
                    return getLocaleFromLangIdx(LANG_DUT_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_BRI)) {
                    return Locale.UK;
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_TUR)) {
                    return getLocaleFromLangIdx(LANG_TUR_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_POL)) {
                    return getLocaleFromLangIdx(LANG_POL_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_ARA)) {
                    return getLocaleFromLangIdx(LANG_ARA_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CHI)) {
                    return Locale.CHINA;
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_HEB)) {
                    return getLocaleFromLangIdx(LANG_HEB_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_RUM)) {
                    return getLocaleFromLangIdx(LANG_RUM_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CHT)) {
                    return getLocaleFromLangIdx(LANG_CHT_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CAN)) {
                    return getLocaleFromLangIdx(LANG_CAN_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_HUN)) {
                    return getLocaleFromLangIdx(LANG_HUN_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_CZE)) {
                    return getLocaleFromLangIdx(LANG_CZE_N);
                }
                if (String.instancehelper_equalsIgnoreCase(aX3LangId, LANG_RUS)) {
                    return getLocaleFromLangIdx(LANG_RUS_N);
                }
            }
            return Locale.getDefault();
        }

        [LineNumberTable(new byte[]
                {
                    158, 216, 130, 104, 103
                })]
        public static Locale getLocaleFromLangId(string aX3LangId, Locale defLoc) {
            var langIdx = getLangIdx(aX3LangId);
            // An unknown code returns defLoc here; a known one goes through langToLangIdx, which
            // yields the same index as the lookup above.
            if (langIdx == -1) return defLoc;
            return getLocaleFromLangIdx(langToLangIdx(aX3LangId), defLoc);
        }

        [LineNumberTable(860)]
        public static string getLocalesInString() {
            return getLocalesInString(',');
        }

        [LineNumberTable(929)]
        public static bool isLangValid(string aX3LangId) {
            return getLangIdx(aX3LangId) != -1;
        }

        [LineNumberTable(new byte[]
                {
                    158, 137, 66, 100, 99, 104, 135, 112, 227, 61,
                    231, 69
                })]
        public static bool validLang(string aLang) {
            if (aLang == null) {
                return false;
            }
            var langCount = LANGS.Length;
            for (var i = 0; i < langCount; i++) {
                if (String.instancehelper_equals(LANGS[i], aLang)) {
                    return true;
                }
            }
            return false;
        }

        [LineNumberTable(new byte[] { 158, 102, 130, 112 })]
        public CResources(File aFile, string aLang) : this(aFile, getLocaleFromLangId(aLang)) {
        }

        [LineNumberTable(new byte[] { 158, 99, 98, 111 })]
        public CResources(string aId) : this(aId, getUserLocale()) {
        }

        [LineNumberTable(new byte[] { 158, 69, 98, 112 })]
        public CResources(string aId, string aLornetroLang) : this(aId, getLocaleFromLangId(aLornetroLang)) {
        }

        [LineNumberTable(new byte[] { 158, 66, 130, 113 })]
        public CResources(string aId, string aLornetroLang, ClassLoader aClassLoader) : this(aId,
                getLocaleFromLangId(aLornetroLang), aClassLoader) {
        }

        [LineNumberTable(new byte[] { 158, 62, 66, 113 })]
        protected internal CResources(string aId, string aLornetroLang,
                                      ResourceBundle aResourceBundle) : this(aId, getLocaleFromLangId(aLornetroLang),
                aResourceBundle) {
        }

        [LineNumberTable(new byte[]
                {
                    158, 61, 130, 112, 104, 119
                })]
        public CResources(string aId, string aLornetroLang, string aDefaultLang) : this(aId,
                getLocaleFromLangId(aLornetroLang)) {
            // Overwrites the code derived from the locale, so the asked code keeps the caller's
            // exact text even when it is unknown or differs in case. A null default language gives
            // bare French whatever the JVM default is.
            pAskedLornetroLang = aLornetroLang;
            // A code such as "GER" gives Locale.GERMANY; an unknown code gives Locale.US through
            // getLocaleFromLangId.
            pDefaultLocale = aDefaultLang == null ? Locale.FRENCH : getLocaleFromLangId(aDefaultLang);
            // When the asked locale failed, the given default language is tried; a bundle already
            // loaded by the earlier fallback is kept if this try fails.
            if (hasLoadException()) {
                var previous = pResource;
                // The class loader is chosen again from the same id. loadResources sets pResource
                // to null on failure, which is why the earlier bundle is held in previous and put
                // back.
                if (!loadResources(aId, pDefaultLocale, getClassLoader(aId)) && previous != null) {
                    pResource = previous;
                    // The current locale is read back from the restored bundle, not from a saved
                    // value, so it matches what getBundle actually loaded.
                    setCurrentLocale(previous.getLocale());
                }
            }
        }

        [LineNumberTable(907)]
        public static Locale getUserLocale() {
            return Locale.getDefault();
        }

        [LineNumberTable(new byte[]
                {
                    158, 96, 162, 113
                })]
        public CResources(string aId, Locale aLocale) : this(aId, aLocale,
                                                             getClassLoader(aId)) {
        }

        [LineNumberTable(new byte[]
                {
                    158, 92, 98, 104, 104, 100, 131
                })]
        protected internal static ClassLoader getClassLoader(string aResourceId) {
            // Only when some system property starts with "osgi." (any case) is the caller's class
            // loader tried; otherwise, or when no caller is found, the current thread's context
            // loader is used.
            if (isOsgiEnv()) {
                var callerClassLoader = getCallerClassLoader(aResourceId);
                if (callerClassLoader != null) {
                    return callerClassLoader;
                }
            }
            return getTreadClassLoader();
        }

        [LineNumberTable(new byte[]
                {
                    158, 81, 130, 233, 159, 83, 136, 168, 136, 136,
                    200, 136, 136, 168, 136, 250, 160, 152, 104, 136,
                    240, 70, 164, 104, 139
                })]
        private CResources(string aId, Locale aLocale, ClassLoader aClassLoader) {
            pAskedLornetroLang = null;
            pAskedLocale = null;
            pCurrentLornetroLang = null;
            pCurrentLocale = null;
            pFile = null;
            pLinkedResources = null;
            pResource = null;
            pWhy = null;
            pLoadExceptions = null;
            // The same default rule as the file constructor: bare French when the JVM language is
            // French, bare English otherwise.
            pDefaultLocale = isFrenchDefaultlanguage() ? Locale.FRENCH : Locale.ENGLISH;
            pId = aId;
            setAskedLocale(aLocale);
            // The asked locale is tried first and the default locale only when that fails; each
            // failure adds to pWhy and pLoadExceptions.
            if (!loadResources(aId, getAskedLocale(), aClassLoader)) {
                var locale = pDefaultLocale;
                // The result is not checked here; when this try fails as well, pResource stays
                // null and getString returns the not-loaded text.
                loadResources(aId, locale, aClassLoader);
            }
        }

        [LineNumberTable(new byte[]
                {
                    158, 85, 66, 103, 108, 119, 111, 110, 99, 99
                })]
        protected internal static bool isOsgiEnv() {
            // Each system property key is lower-cased before the test, so a key such as
            // "OSGi.framework" also counts.
            const string text = "osgi.";
            var keySet = java.lang.System.getProperties().keySet();
            var iterator = keySet.iterator();
            while (iterator.hasNext()) {
                var key = iterator.next();
                // Non-string keys in the properties are skipped. The scan runs on every call,
                // since nothing is cached.
                if (key is string && String.instancehelper_startsWith(String.instancehelper_toLowerCase((string) key), text)) {
                    return true;
                }
            }
            return false;
        }

        [LineNumberTable(new byte[]
                {
                    158, 43, 130, 136, 136, 100, 133, 159, 5, 131,
                    127, 2, 109
                })]
        protected internal static ClassLoader getCallerClassLoader(string aResourceId) {
            try {
                // The package is everything before the last dot of the resource id, so "a.b.Texts"
                // gives "a.b"; an id without a dot is used whole.
                string aPackageName = extractPackageId(aResourceId);
                var caller = CCallerContext.getCaller(aPackageName);
                if (caller == null) {
                    return null;
                }
                // The class loader of the class found for that package is returned.
                return caller.getClassLoader();
            } catch (System.Exception ex) {
                System.Exception mappedEx = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                var message = format("Can't get caller of package [%s]. \nException:\n%s",
                                  aResourceId, CException.eInString(mappedEx));
                java.lang.System.@out.println(message);
                return null;
            }
        }

        [LineNumberTable(1242)]
        protected internal static ClassLoader getTreadClassLoader() {
            return Thread.currentThread().getContextClassLoader();
        }

        [LineNumberTable(new byte[]
                {
                    157, 171, 162, 240, 69, 255, 10, 87, 230, 43,
                    194, 103, 137, 149, 110, 169, 127, 0, 159, 5,
                    109, 104, 105, 108, 174
                })]
        private bool loadResources(string aId, Locale aLocale, ClassLoader aClassLoader) {
            try {
                // The current locale comes from the bundle, so it can differ from the asked one
                // when ResourceBundle picks a parent file, for example the base file with an empty
                // locale.
                pResource = loadResourceGetBundle(aId, aLocale, aClassLoader);
                setCurrentLocale(pResource.getLocale());
            } catch (System.Exception ex) {
                Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mappedEx != null) {
                    var stringBuilder = new StringBuilder();
                    // Reasons pile up one per line, oldest first; getShortWhy later keeps text
                    // only up to the first comma.
                    if (hasWhy()) {
                        stringBuilder.append(getWhy()).append('\n');
                    }
                    stringBuilder.append(Throwable.instancehelper_getLocalizedMessage(mappedEx));
                    // The locale and class name are added only for a missing bundle, each after a
                    // comma, so getShortWhy drops them.
                    if (mappedEx is MissingResourceException) {
                        stringBuilder.append(',').append(" Locale:").append(String.valueOf(aLocale));
                        stringBuilder.append(',').append(" ClassName:")
                                     .append(((MissingResourceException) mappedEx).getClassName());
                    }
                    setWhy(stringBuilder.toString());
                    // Cleared so that a half-finished load never leaves an old bundle in place.
                    pResource = null;
                    if (pLoadExceptions == null) {
                        pLoadExceptions = new ArrayList();
                    }
                    // Exceptions are kept in the order of the tries; getLoadException lists them
                    // in that order.
                    pLoadExceptions.add(mappedEx);
                } else {
                    throw;
                }
            }
            return (pResource != null ? 1 : 0) != 0;
        }

        [LineNumberTable(new byte[]
                {
                    158, 74, 98, 233, 159, 56, 136, 168, 136, 136,
                    200, 136, 136, 168, 136, 250, 160, 179, 104, 104,
                    232, 69, 116
                })]
        protected internal CResources(string aId, Locale aLocale, ResourceBundle aResourceBundle) {
            pAskedLornetroLang = null;
            pAskedLocale = null;
            pCurrentLornetroLang = null;
            pCurrentLocale = null;
            pFile = null;
            pLinkedResources = null;
            pResource = null;
            pWhy = null;
            pLoadExceptions = null;
            pDefaultLocale = isFrenchDefaultlanguage() ? Locale.FRENCH : Locale.ENGLISH;
            pId = aId;
            // The asked locale is set before the bundle is stored, and the current locale then
            // follows the bundle. A null bundle fails here, since getLocale is called on it.
            setAskedLocale(aLocale);
            pResource = aResourceBundle;
            setCurrentLocale(pResource.getLocale());
        }

        [Signature("(Ljava/lang/Class<*>;)Ljava/lang/String;")]
        [LineNumberTable(new byte[]
                {
                    158, 49, 162, 104, 142, 109, 101, 138
                })]
        protected internal static string extractResIdFromClassName(Class aCurrentClass) {
            // getName gives the binary name, so a nested class keeps its "$" part, and the suffix
            // test applies to that whole name.
            string name = aCurrentClass.getName();
            // A class name ending in "Resources" loses that suffix, cut at the first occurrence,
            // so "a.b.TextResources" gives "a.b.Text".
            if (String.instancehelper_endsWith(name, RES_SUFFIX)) {
                int suffixPos = String.instancehelper_indexOf(name, "Resources");
                if (suffixPos > -1) {
                    name = String.instancehelper_substring(name, 0, suffixPos);
                }
            }
            return name;
        }

        [LineNumberTable(1449)]
        public virtual string formatMessage(string aKey, params object[] aValues) {
            return format(getString(String.instancehelper_concat(RES_MESSAGE_PREFIX, aKey)), aValues);
        }

        [LineNumberTable(1474)]
        public virtual string getCommand(string aKey) {
            return getString(String.instancehelper_concat(RES_COMMAND_PREFIX, aKey));
        }

        [LineNumberTable(1499)]
        public static string getDefaultLornetroLang() {
            if (isFrenchDefaultlanguage()) {
                return "FRA";
            }
            return LANG_ENG;
        }

        [LineNumberTable(1511)]
        public virtual File getFile() {
            return pFile;
        }

        [LineNumberTable(1522)]
        public virtual string getId() {
            return pId;
        }

        [LineNumberTable(1465)]
        public virtual Locale getAskedLocale() {
            return pAskedLocale;
        }

        [LineNumberTable(1530)]
        [Signature("()Ljava/util/Enumeration<Ljava/lang/String;>;")]
        public virtual Enumeration getKeys() {
            // Throws when no bundle is loaded; check hasResources first.
            return pResource.getKeys();
        }

        [LineNumberTable(1549)]
        public virtual string getLabel(string aKey, params object[] aValues) {
            return format(getString(String.instancehelper_concat(RES_LABEL_PREFIX, aKey)), aValues);
        }

        [LineNumberTable(1585)]
        public virtual string getLabelNoWrap(string aKey) {
            return CXStringUtils.strReplaceAll(getString(String.instancehelper_concat(RES_LABEL_PREFIX, aKey)),
                                               " ", NBSP);
        }

        [LineNumberTable(1594)]
        public virtual string getMenuLabel(string aKey) {
            return getString(String.instancehelper_concat(RES_MENU_PREFIX, aKey));
        }

        [LineNumberTable(1603)]
        public virtual string getMessage(string aKey) {
            return getString(String.instancehelper_concat(RES_MESSAGE_PREFIX, aKey));
        }

        [LineNumberTable(1613)]
        public virtual string getMessage(string aKey, params object[] aValues) {
            return format(getString(String.instancehelper_concat(RES_MESSAGE_PREFIX, aKey)), aValues);
        }

        [LineNumberTable(1832)]
        public virtual bool hasFile() {
            return (pFile != null ? 1 : 0) != 0;
        }

        [LineNumberTable(1867)]
        public virtual bool isAskedAdonxiLangIsCurrent() {
            return isAskedAdonxiLangEquals(getCurrentAdonxiLang());
        }

        [LineNumberTable(new byte[]
                {
                    157, 183, 66, 110, 100, 131, 127, 1, 131, 127,
                    1, 131
                })]
        public virtual bool isAskedLocaleIsCurrent() {
            // Also true when the fallback loaded bare French or bare English for a request of the
            // French or US locale.
            var num = isAskedLocaleEquals(getCurrentLocale()) ? 1 : 0;
            if (num != 0) {
                return num != 0;
            }
            // The fallback locales are bare languages, so they never equal the France or US
            // locales that the codes map to; these checks let them count as current.
            if (isCurrentLocaleEquals(Locale.FRENCH) && isAskedLocaleEquals(getLocaleFromLangId("FRA"))) {
                return true;
            }
            if (isCurrentLocaleEquals(Locale.ENGLISH) && isAskedLocaleEquals(getLocaleFromLangId(LANG_ENG))) {
                return true;
            }
            return false;
        }

        [LineNumberTable(new byte[]
                {
                    157, 155, 162, 103, 137, 127, 2, 114, 112, 131
                })]
        public virtual string getLoadException() {
            // The result is an empty string when no getBundle try failed, including after a failed
            // file load.
            var stringBuilder = new StringBuilder();
            if (hasLoadException()) {
                var iterator = pLoadExceptions.iterator();
                while (iterator.hasNext()) {
                    Exception ex = (Exception) iterator.next();
                    // Each recorded load exception is listed on its own line; the list is empty
                    // when loading never failed.
                    var description = ex == null ? "Exception null !" : CException.eMiniInString(ex);
                    stringBuilder.append(description).append('\n');
                }
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[] { 157, 146, 162, 104 })]
        public virtual void setLinkedResources(CResources aResources) {
            pLinkedResources = aResources;
        }

        [LineNumberTable(new byte[]
                {
                    157, 142, 162, 108, 114, 119, 114, 137, 109, 212,
                    106, 141, 137, 109, 111, 172
                })]
        public virtual string toStringDescr() {
            var stringBuilder = new StringBuilder(512);
            // addInStringDescr adds one named entry to the builder, here the id under "Id".
            CStringFacilities.addInStringDescr(stringBuilder, "Id", pId);
            // Throws when no current locale is set, which happens when a failed file load leaves
            // it null.
            CStringFacilities.addInStringDescr(stringBuilder, "Locale",
                                               pCurrentLocale.toString());
            CStringFacilities.addInStringDescr(stringBuilder, "Lang", pCurrentLornetroLang);
            if (!isLoaded()) {
                // The reason shown is the whole pWhy, with all lines and details, not the short
                // form.
                stringBuilder.append("\nNOT LOADED");
                CStringFacilities.addInStringDescr(stringBuilder, "Why", pWhy);
            } else {
                stringBuilder.append('\n');
                // For bundles from getBundle, the keys include those of parent bundles, so values
                // from the base file appear too.
                var keys = pResource.getKeys();
                while (keys.hasMoreElements()) {
                    string aKey = (string) keys.nextElement();
                    // Values go through getString, so a key also present in linked resources shows
                    // the loaded value.
                    CStringFacilities.addInStringDescr(stringBuilder, aKey, getString(aKey));
                    stringBuilder.append('\n');
                }
            }
            return stringBuilder.toString();
        }

        [LineNumberTable(new byte[]
                {
                    159, 86, 130, 191, 160, 80
                })]
        static CResources() {
            // Position i must hold the language whose _N constant is i + 1; getLocales,
            // localeToLangId and buildLangsLibs rely on that, and a reordering would pair codes
            // with the wrong locales.
            var langs = new string[19];
            langs[0] = "FRA";
            langs[1] = LANG_ENG;
            langs[2] = "ITA";
            langs[3] = LANG_SPA;
            langs[4] = LANG_POR;
            langs[5] = LANG_GER;
            langs[6] = LANG_DUT;
            langs[7] = LANG_BRI;
            langs[8] = LANG_TUR;
            langs[9] = LANG_POL;
            langs[10] = LANG_ARA;
            langs[11] = LANG_CHI;
            langs[12] = LANG_HEB;
            langs[13] = LANG_RUM;
            langs[14] = LANG_CHT;
            langs[15] = LANG_CAN;
            langs[16] = LANG_HUN;
            langs[17] = LANG_CZE;
            langs[18] = LANG_RUS;
            LANGS = langs;
            // Built in the same order as LANGS, so the same position gives the country code of the
            // same language.
            var langsP = new string[19];
            langsP[0] = "FRA";
            langsP[1] = LANG_ENG_P;
            langsP[2] = "ITA";
            langsP[3] = LANG_SPA_P;
            langsP[4] = LANG_POR_P;
            langsP[5] = LANG_GER_P;
            langsP[6] = LANG_DUT_P;
            langsP[7] = LANG_BRI_P;
            langsP[8] = LANG_TUR_P;
            langsP[9] = LANG_POL_P;
            langsP[10] = LANG_ARA_P;
            langsP[11] = LANG_CHI_P;
            langsP[12] = LANG_HEB_P;
            langsP[13] = LANG_RUM_P;
            langsP[14] = LANG_CHT_P;
            langsP[15] = LANG_CAN_P;
            langsP[16] = LANG_HUN_P;
            langsP[17] = LANG_CZE_P;
            langsP[18] = LANG_RUS_P;
            LANGS_P = langsP;
        }
    }
}
