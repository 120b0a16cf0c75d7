// Stand-in for java.util.Locale of the Java class library: language / country / variant codes, with
// display names and the default locale taken from System.Globalization.
using System.Globalization;

namespace java.util
{
	public sealed class Locale : java.lang.Object
	{
		public static readonly Locale ENGLISH = new Locale("en", "");
		public static readonly Locale FRENCH = new Locale("fr", "");
		public static readonly Locale GERMAN = new Locale("de", "");
		public static readonly Locale ITALIAN = new Locale("it", "");
		public static readonly Locale US = new Locale("en", "US");
		public static readonly Locale UK = new Locale("en", "GB");
		public static readonly Locale FRANCE = new Locale("fr", "FR");
		public static readonly Locale GERMANY = new Locale("de", "DE");
		public static readonly Locale ITALY = new Locale("it", "IT");
		public static readonly Locale CHINA = new Locale("zh", "CN");
		public static readonly Locale CANADA_FRENCH = new Locale("fr", "CA");
		public static readonly Locale ROOT = new Locale("", "");

		private static Locale defaultLocale;

		private readonly string language;
		private readonly string country;
		private readonly string variant;

		public Locale(string language, string country, string variant)
		{
			if (language == null || country == null || variant == null)
				throw new java.lang.NullPointerException();
			this.language = language.ToLowerInvariant();
			this.country = country.ToUpperInvariant();
			this.variant = variant;
		}

		public Locale(string language, string country) : this(language, country, "")
		{
		}

		public Locale(string language) : this(language, "", "")
		{
		}

		public static Locale getDefault()
		{
			// Unlike Java, which builds the default from system properties, this stub reads .NET's
			// current culture once and caches it, taking the first part of the culture name as
			// language and the last as country.
			if (defaultLocale == null)
			{
				CultureInfo ci = CultureInfo.CurrentCulture;
				string[] parts = ci.Name.Split('-');
				defaultLocale = new Locale(parts.Length > 0 ? parts[0] : "", parts.Length > 1 ? parts[parts.Length - 1] : "");
			}
			return defaultLocale;
		}

		public string getLanguage()
		{
			return language;
		}

		public string getCountry()
		{
			return country;
		}

		public string getVariant()
		{
			return variant;
		}

		public string getISO3Country()
		{
			if (country.Length == 0)
				return "";
			try
			{
				return new RegionInfo(country).ThreeLetterISORegionName;
			}
			catch (System.ArgumentException)
			{
				throw new MissingResourceException("Couldn't find 3-letter country code for " + country, "FormatData_" + toString(), "ShortCountry");
			}
		}

		public string getDisplayLanguage()
		{
			return getDisplayLanguage(getDefault());
		}

		// The language name in inLocale's language where .NET knows it, otherwise its English name.
		public string getDisplayLanguage(Locale inLocale)
		{
			if (language.Length == 0)
				return "";
			CultureInfo ci;
			try
			{
				ci = CultureInfo.GetCultureInfo(language);
			}
			catch (CultureNotFoundException)
			{
				return language;
			}
			// Unlike Java, any other target language falls back to English here:
			// ENGLISH.getDisplayLanguage(FRENCH) gives .NET's English name, not a French one.
			if (inLocale != null && inLocale.language == language)
				return ci.NativeName;
			return ci.EnglishName;
		}

		public override string toString()
		{
			bool l = language.Length != 0, c = country.Length != 0, v = variant.Length != 0;
			string s = language;
			if (c || (l && v))
				s += "_" + country;
			if (v && (l || c))
				s += "_" + variant;
			return s;
		}

		public override bool equals(object obj)
		{
			Locale o = obj as Locale;
			return o != null && o.language == language && o.country == country && o.variant == variant;
		}

		public override int hashCode()
		{
			return java.lang.Object.instancehelper_hashCode(toString());
		}
	}
}
