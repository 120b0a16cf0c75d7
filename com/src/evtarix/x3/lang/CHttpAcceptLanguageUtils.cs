using System.Runtime.CompilerServices;
using com.lornetro.util;
using IKVM.Attributes;
using ikvm.extensions;
using java.lang;
using java.util;

namespace evtarix.x3.lang
{
	/// <summary>
	/// Helpers that turn language tags and Accept-Language headers into Locale objects.
	/// </summary>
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
			// After normalising, a blank name gives null rather than a locale.
			locName = CXStringUtils.notEmpty(locName, true);
			if (locName.isEmpty())
			{
				return null;
			}
			if (locName.indexOf('-') != -1)
			{
				// Dashes become underscores so "en-GB" and "en_GB" split the same way.
				locName = locName.replace('-', '_');
			}
			Locale result = null;
			StringTokenizer stringTokenizer = new StringTokenizer(locName, "_");
			int num = stringTokenizer.countTokens();
			// One to three parts map to language, country and variant; four or more parts return
			// null.
			if (num == 1)
			{
				result = new Locale(locName);
			}
			else if (num == 2)
			{
				result = new Locale(stringTokenizer.nextToken(), stringTokenizer.nextToken());
			}
			else if (num == 3)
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
			// Holds the debug flag as an int; any non-zero value enables console tracing.
			int num = debug ? 1 : 0;
			Locale result = null;
			// Each comma-separated entry is one language with an optional weight; a missing weight
			// counts as 1.
			StringTokenizer stringTokenizer = new StringTokenizer(acceptHeader, ",");
			ArrayList arrayList = new ArrayList();
			while (stringTokenizer.hasMoreTokens())
			{
				string text = stringTokenizer.nextToken();
				float num2 = 1f;
				int num3 = text.indexOf(";");
				if (num3 != -1)
				{
					try
					{
						// Skips three characters past the semicolon, assuming the form ";q=0.8"; a
						// space such as "; q=0.8" fails to parse and keeps weight 1.
						num2 = Float.parseFloat(text.substring(num3 + 3));
					}
					catch (NumberFormatException)
					{
						if (num != 0)
						{
							java.lang.System.@out.println(new StringBuilder().append("Error parsing Accept-Language value ").append(text).toString());
						}
					}
					// The weight part is dropped, leaving the tag, which may still carry
					// surrounding spaces.
					text = text.substring(0, num3);
				}
				arrayList.add(new CHttpAcceptLanguageUtils.AcceptLanguage(text.trim(), num2));
			}
			if (num != 0)
			{
				java.lang.System.@out.println(new StringBuilder().append("Accept-Language list : ").append(arrayList).toString());
			}
			if (arrayList.size() > 0)
			{
				CHttpAcceptLanguageUtils.AcceptLanguage acceptLanguage = null;
				string str = null;
				int num4 = 0;
				Iterator iterator = arrayList.iterator();
				while (iterator.hasNext())
				{
					CHttpAcceptLanguageUtils.AcceptLanguage acceptLanguage2 = (CHttpAcceptLanguageUtils.AcceptLanguage)iterator.next();
					Iterator iterator2 = availLangs.iterator();
					while (iterator2.hasNext())
					{
						string text2 = (string)iterator2.next();
						num4 = 0;
						// A bare two-letter language matches any available name starting with it,
						// so "fr" matches "fr_FR"; longer tags need a case-insensitive exact
						// match.
						if (acceptLanguage2.getLanguage().length() == 2)
						{
							if (text2.startsWith(acceptLanguage2.getLanguage()))
							{
								num4 = 1;
							}
						}
						else if (text2.equalsIgnoreCase(acceptLanguage2.getLanguage()))
						{
							num4 = 1;
						}
						// Strictly greater weight is needed to replace the current choice, so on a
						// tie the earlier header entry and, within it, the first matching
						// available name win.
						if (num4 == 1 && (acceptLanguage == null || acceptLanguage2.getQuality() > acceptLanguage.getQuality()))
						{
							acceptLanguage = acceptLanguage2;
							str = text2;
						}
					}
				}
				if (num != 0)
				{
					java.lang.System.@out.println(new StringBuilder().append("Accept-Language using ").append((acceptLanguage == null) ? "<none>" : acceptLanguage.toString()).toString());
				}
				if (acceptLanguage != null)
				{
					// Builds the locale from the matched available name, not from the header text.
					Locale locale = CHttpAcceptLanguageUtils.createLocale(str);
					if (locale != null)
					{
						result = locale;
						if (num != 0)
						{
							java.lang.System.@out.println(new StringBuilder().append("Using language ").append(acceptLanguage).append(", locale ").append(result).toString());
						}
					}
				}
			}
			// Null when the header is empty, nothing matches, or the matched name cannot form a
			// locale.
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
			// Candidates are the toString forms of CResources.getLocales(), such as "en_US".
			Locale[] locales = CResources.getLocales();
			ArrayList arrayList = new ArrayList();
			foreach (Locale locale in locales)
			{
				arrayList.add(locale.toString());
			}
			return CHttpAcceptLanguageUtils.parseAcceptLanguageHeader(acceptHeader, arrayList);
		}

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
				// Normalises dashes so header tags compare with underscore-style available names.
				this.m_language = lang.replace('-', '_');
				this.m_quality = quality;
			}

			[LineNumberTable(147)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Locale createLocale()
			{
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
