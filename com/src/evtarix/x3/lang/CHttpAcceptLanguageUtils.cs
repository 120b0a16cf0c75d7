/*
 * Picks a java.util.Locale for an HTTP Accept-Language header by matching its entries against a
 * list of available locale names. The header is split on commas into AcceptLanguage entries, each
 * with a quality that defaults to 1. Every entry is compared with every available name, and the
 * matching pair with the highest quality wins. The winning available name, not the header tag, is
 * turned into a Locale by createLocale, which splits on underscores into language, country and
 * variant. The one-argument overload takes its available names from CResources.getLocales. A null
 * result means no usable match.
 */
using System.Runtime.CompilerServices;
using com.lornetro.util;
using IKVM.Attributes;
using ikvm.extensions;
using java.lang;
using java.util;

namespace evtarix.x3.lang
{
	public class CHttpAcceptLanguageUtils : Object
	{
		[LineNumberTable(12)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CHttpAcceptLanguageUtils()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			115,
			98,
			106,
			107,
			120,
			99,
			109,
			104,
			101,
			106,
			101,
			122,
			101,
			158
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Locale createLocale(string locName)
		{
			locName = CXStringUtils.notEmpty(locName, true);
			if (locName.isEmpty())
			{
				return null;
			}
			// Dashes become underscores so that "en-US" and "en_US" both split into two tokens.
			if (locName.indexOf('-') != -1)
			{
				locName = locName.replace('-', '_');
			}
			Locale result = null;
			StringTokenizer stringTokenizer = new StringTokenizer(locName, "_");
			int tokenCount = stringTokenizer.countTokens();
			// For example, "fr" gives Locale("fr"), "en_US" gives language "en" and country "US",
			// and "ja_JP_JP" adds the variant "JP". Four or more tokens leave the result null.
			if (tokenCount == 1)
			{
				result = new Locale(locName);
			}
			else if (tokenCount == 2)
			{
				result = new Locale(stringTokenizer.nextToken(), stringTokenizer.nextToken());
			}
			else if (tokenCount == 3)
			{
				result = new Locale(stringTokenizer.nextToken(), stringTokenizer.nextToken(), stringTokenizer.nextToken());
			}
			return result;
		}

		[Signature("(Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;)Ljava/util/Locale;")]
		[LineNumberTable(28)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Locale parseAcceptLanguageHeader(string acceptHeader, List availLangs)
		{
			return CHttpAcceptLanguageUtils.parseAcceptLanguageHeader(acceptHeader, availLangs, false);
		}

		[Signature("(Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;Z)Ljava/util/Locale;")]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			129,
			67,
			131,
			109,
			103,
			140,
			105,
			136,
			111,
			169,
			223,
			8,
			227,
			61,
			99,
			100,
			191,
			7,
			173,
			113,
			102,
			100,
			159,
			6,
			141,
			100,
			100,
			100,
			159,
			4,
			159,
			4,
			100,
			112,
			113,
			102,
			113,
			228,
			70,
			102,
			117,
			101,
			165,
			102,
			102,
			100,
			117,
			61,
			166,
			101,
			106,
			101,
			100,
			100,
			255,
			23,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Locale parseAcceptLanguageHeader(string acceptHeader, List availLangs, bool debug)
		{
			Locale result = null;
			StringTokenizer stringTokenizer = new StringTokenizer(acceptHeader, ",");
			ArrayList acceptLanguages = new ArrayList();
			while (stringTokenizer.hasMoreTokens())
			{
				string entry = stringTokenizer.nextToken();
				float quality = 1f;
				int semicolonPos = entry.indexOf(";");
				if (semicolonPos != -1)
				{
					try
					{
						// The offset of 3 skips ";q=", so "de;q=0.7" yields 0.7. A value that
						// fails to parse, such as the one in "de; q=0.7", is caught, and the
						// quality stays at 1.
						quality = Float.parseFloat(entry.substring(semicolonPos + 3));
					}
					catch (NumberFormatException)
					{
						if (debug)
						{
							java.lang.System.@out.println(new StringBuilder().append("Error parsing Accept-Language value ").append(entry).toString());
						}
					}
					// Only the text before the semicolon is kept as the language tag.
					entry = entry.substring(0, semicolonPos);
				}
				// trim strips the space after a comma, so "en, fr" gives "fr".
				acceptLanguages.add(new CHttpAcceptLanguageUtils.AcceptLanguage(entry.trim(), quality));
			}
			if (debug)
			{
				java.lang.System.@out.println(new StringBuilder().append("Accept-Language list : ").append(acceptLanguages).toString());
			}
			if (acceptLanguages.size() > 0)
			{
				CHttpAcceptLanguageUtils.AcceptLanguage bestLanguage = null;
				string bestAvailLang = null;
				int matches = 0;
				Iterator iterator = acceptLanguages.iterator();
				while (iterator.hasNext())
				{
					CHttpAcceptLanguageUtils.AcceptLanguage candidate = (CHttpAcceptLanguageUtils.AcceptLanguage)iterator.next();
					Iterator iterator2 = availLangs.iterator();
					while (iterator2.hasNext())
					{
						string availLang = (string)iterator2.next();
						// Reset for every candidate and name pair, so an earlier match does not
						// carry over.
						matches = 0;
						// Two-character tags match by prefix, so "en" matches both "en" and
						// "en_US". Longer tags must equal the available name ignoring case, and
						// since dashes are already underscores, "en-GB" compares as "en_GB".
						if (candidate.getLanguage().length() == 2)
						{
							if (availLang.startsWith(candidate.getLanguage()))
							{
								matches = 1;
							}
						}
						else if (availLang.equalsIgnoreCase(candidate.getLanguage()))
						{
							matches = 1;
						}
						// With strict greater-than, the first match found is kept on equal
						// quality. For the header "fr,en" with both available, "fr" wins because
						// "en" also has quality 1.
						if (matches == 1 && (bestLanguage == null || candidate.getQuality() > bestLanguage.getQuality()))
						{
							bestLanguage = candidate;
							bestAvailLang = availLang;
						}
					}
				}
				if (debug)
				{
					java.lang.System.@out.println(new StringBuilder().append("Accept-Language using ").append((bestLanguage == null) ? "<none>" : bestLanguage.toString()).toString());
				}
				if (bestLanguage != null)
				{
					// The available name is used here, so the header tag "en" matching "en_US"
					// yields the en_US locale.
					Locale locale = CHttpAcceptLanguageUtils.createLocale(bestAvailLang);
					// If createLocale returns null for the matched name, result stays null.
					if (locale != null)
					{
						result = locale;
						if (debug)
						{
							java.lang.System.@out.println(new StringBuilder().append("Using language ").append(bestLanguage).append(", locale ").append(result).toString());
						}
					}
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			103,
			103,
			116,
			47,
			169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Locale parseAcceptLanguageHeader(string acceptHeader)
		{
			// Names come from Locale.toString, in forms like "en_US", which the prefix and
			// equality checks compare against.
			Locale[] locales = CResources.getLocales();
			ArrayList localeNames = new ArrayList();
			foreach (Locale locale in locales)
			{
				localeNames.add(locale.toString());
			}
			return CHttpAcceptLanguageUtils.parseAcceptLanguageHeader(acceptHeader, localeNames);
		}

		/// <summary>
		/// One header entry, holding its language tag with dashes replaced by underscores and its
		/// quality weight.
		/// </summary>
		public class AcceptLanguage : Object
		{
			private string m_language;

			private float m_quality = 1f;

			[LineNumberTable(139)]
			public string getLanguage()
			{
				return this.m_language;
			}

			[LineNumberTable(143)]
			public float getQuality()
			{
				return this.m_quality;
			}

			[LineNumberTable(new byte[]
			{
				159,
				109,
				66,
				9,
				204,
				113,
				105
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public AcceptLanguage(string lang, float quality)
			{
				this.m_language = lang.replace('-', '_');
				this.m_quality = quality;
			}

			[LineNumberTable(147)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Locale createLocale()
			{
				// Builds a Locale from the stored, underscore-form tag through the static
				// createLocale.
				return CHttpAcceptLanguageUtils.createLocale(this.getLanguage());
			}

			[LineNumberTable(new byte[]
			{
				159,
				104,
				66,
				103,
				109,
				110,
				109,
				110,
				109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				// Produces text such as "[en_US,0.8]", which the debug output prints.
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append("[");
				stringBuilder.append(this.getLanguage());
				stringBuilder.append(",");
				stringBuilder.append(this.getQuality());
				stringBuilder.append("]");
				return stringBuilder.toString();
			}
		}
	}
}
