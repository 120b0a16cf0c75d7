/*
 * Holds an ordered list of language entries, each pairing a locale with a language code, and
 * answers lookups between the two. Entries enter only through add, which subclasses call while
 * building the list. Every single-result lookup walks availableLangs from the front and returns
 * the first match, so an earlier entry shadows a later one with the same locale or code. String
 * inputs are turned into Locale objects by CHttpAcceptLanguageUtils before the locale-based
 * lookups run. The static fields hold resource file names and folders, and CListX3SolLang joins
 * the SOLLANGS pair into its load path.
 */
using com.lornetro.util;
using com.lornetro.util.rsrc;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace evtarix.x3.lang
{

	/// <summary>
	/// availableLangs starts empty in the protected constructor and only grows through add, since
	/// nothing here removes entries.
	/// </summary>
	[IKVM.Attributes.Signature("<E::Lcom/sage/x3/lang/IX3SolLang;>Ljava/lang/Object;")]
	public abstract class CListX3Lang : Object
	{

		/// <summary>
		/// Maps each locale through findX3Lang in input order and drops locales with no matching
		/// entry, so the result can be shorter than the input. For example, two input locales of
		/// which only one is listed give a one-element list. A null element is dropped too, because
		/// findX3Lang returns null for it.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/util/List<Ljava/util/Locale;>;)Ljava/util/List<Ljava/lang/String;>;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 130, 103, 124, 105, 100, 169, 99 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List localesToX3Lang(List alocalelang)
		{
			ArrayList x3Langs = new ArrayList();
			Iterator iterator = alocalelang.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Locale alang = (Locale)iterator.next();
				string x3Lang = findX3Lang(alang);
				if (x3Lang != null)
				{
					x3Langs.add(x3Lang);
				}
			}
			return x3Langs;
		}

		/// <summary>
		/// Uses Locale.equals, so country and variant must match as well: a bare language locale
		/// does not match an entry whose locale also has a country. Returns null for a null locale,
		/// an empty list or no match.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 66, 102, 99, 153, 116, 115, 111, 232, 61, 231, 71 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string findX3Lang(Locale locale)
		{
			if (locale == null)
			{
				return null;
			}
			string result = null;
			if (availableLangs != null && availableLangs.size() != 0)
			{
				for (int i = 0; i < availableLangs.size(); i++)
				{
					// Ends the scan at the first hit, so the earliest matching entry wins.
					if (result != null)
					{
						break;
					}
					IX3SolLang ix3SolLang = (IX3SolLang)availableLangs.get(i);
					if (ix3SolLang.getLocale().equals(locale))
					{
						result = ix3SolLang.getLangX3();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same scan as findX3Lang, but it returns the whole entry rather than just its code.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/util/Locale;)TE;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 98, 102, 99, 150, 116, 115, 111, 227, 61, 231, 71 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IX3SolLang findLangFromLocal(Locale locale)
		{
			if (locale == null)
			{
				return null;
			}
			IX3SolLang result = null;
			if (availableLangs != null && availableLangs.size() != 0)
			{
				for (int i = 0; i < availableLangs.size(); i++)
				{
					if (result != null)
					{
						break;
					}
					IX3SolLang ix3SolLang = (IX3SolLang)availableLangs.get(i);
					if (ix3SolLang.getLocale().equals(locale))
					{
						result = ix3SolLang;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds the header for toStringDescr as the simple class name plus the entry count, e.g.
		/// "CListX3SolLang - Nb langs: 3".
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 97, 66, 103, 127, 3, 38 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual StringBuilder toStringDescrHead()
		{
			StringBuilder stringBuilder = new StringBuilder();
			return stringBuilder.append(Object.instancehelper_getClass(this).getSimpleName()).append(" - Nb langs: ").append(availableLangs.size());
		}

		/// <summary>
		/// Appends to s, or to a new builder when s is null, a Begin line, then each entry's index
		/// and code followed by the entry's own text, and finally End. It returns that same builder
		/// so callers can keep appending.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 96, 130, 100, 104, 127, 19, 116, 115, 127, 34, 238, 61, 234, 69, 109 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder toStringDescr(StringBuilder s)
		{
			if (s == null)
			{
				s = new StringBuilder();
			}
			object head = toStringDescrHead();
			s.append("Begin - ").append(head).append("\n");
			for (int i = 0; i < availableLangs.size(); i++)
			{
				IX3SolLang ix3SolLang = (IX3SolLang)availableLangs.get(i);
				s.append("[").append(i).append(new StringBuilder().append("] - [").append(ix3SolLang.getLangX3()).append("]\n").toString());
				s.append(ix3SolLang);
			}
			s.append("End\n");
			return s;
		}

		/// <summary>
		/// Resource file names and relative folders; getSolLangsPath in CListX3SolLang combines
		/// SOLLANGS_SUBPATH with SOLLANGS_NAME.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 107, 112, 107 })]
		static CListX3Lang()
		{
			SOLLANGS_NAME = "connectx3libslangs.xml";
			SOLLANGS_SUBPATH = new CXRsrcUriDir("X3_ROOT/GEN/ALL/LIB");
			FLDRLANGS_NAME = "connectx3langs.xml";
			FLDRLANGS_SUBPATH = new CXRsrcUriDir("GEN/ALL/PAR");
		}

		/// <summary>
		/// Protected so that only subclasses create lists, and each one starts with no entries.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 162, 9, 172 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CListX3Lang()
		{
			availableLangs = new ArrayList();
		}

		[IKVM.Attributes.LineNumberTable(27), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			return availableLangs.isEmpty();
		}

		[IKVM.Attributes.LineNumberTable(31), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long size()
		{
			return availableLangs.size();
		}

		/// <summary>
		/// A null entry is not stored but is still returned, so callers can use the result
		/// directly. Duplicates are not checked, so in single-result lookups the first copy hides
		/// any later one.
		/// </summary>
		[IKVM.Attributes.Signature("(TE;)TE;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 162, 100, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual IX3SolLang add(IX3SolLang lang)
		{
			if (lang != null)
			{
				availableLangs.add(lang);
			}
			return lang;
		}

		/// <summary>
		/// Parses each string with createLocale, skips the strings for which it returns null, and
		/// then maps the rest through localesToX3Lang, which also drops locales that have no entry.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;)Ljava/util/List<Ljava/lang/String;>;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 98, 103, 124, 104, 108, 99 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List localesStrToX3Lang(List localesStr)
		{
			ArrayList locales = new ArrayList();
			Iterator iterator = localesStr.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				string alocale = (string)iterator.next();
				Locale locale = CHttpAcceptLanguageUtils.createLocale(alocale);
				if (locale != null)
				{
					locales.add(locale);
				}
			}
			return localesToX3Lang(locales);
		}

		/// <summary>
		/// Offers the locale names of all entries, in their Locale.toString form, as candidates to
		/// parseAcceptLanguageHeader. The locale it returns is then mapped back to the first entry
		/// with an equal locale. Returns null when the helper returns null or when its locale
		/// matches no entry.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/lang/String;)TE;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 130, 119, 127, 2, 115, 99, 106, 100, 127, 6, 115, 131 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IX3SolLang getMatchHttpHeader(string httpheader)
		{
			ArrayList localeNames = new ArrayList(availableLangs.size());
			Iterator iterator = availableLangs.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				IX3SolLang ix3SolLang = (IX3SolLang)iterator.next();
				localeNames.add(ix3SolLang.getLocale().ToString());
			}
			Locale locale = CHttpAcceptLanguageUtils.parseAcceptLanguageHeader(httpheader, localeNames, false);
			if (locale != null)
			{
				Iterator langIterator = availableLangs.iterator();
				while (true)
				{
					if (!langIterator.hasNext())
					{
						break;
					}
					IX3SolLang candidate = (IX3SolLang)langIterator.next();
					if (locale.equals(candidate.getLocale()))
					{
						return candidate;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A null result from createLocale gives null through the null check in findLangFromLocal.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/lang/String;)TE;"), IKVM.Attributes.LineNumberTable(77), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IX3SolLang findLangFromLocalStr(string alang)
		{
			return findLangFromLocal(CHttpAcceptLanguageUtils.createLocale(alang));
		}

		/// <summary>
		/// Matches the code exactly and case-sensitively, whereas getX3Lang(string) ignores case. A
		/// null aX3lang matches nothing.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/lang/String;)TE;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 66, 99, 150, 116, 115, 111, 227, 61, 231, 71 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IX3SolLang findLangFromX3(string aX3lang)
		{
			IX3SolLang result = null;
			if (availableLangs != null && availableLangs.size() != 0)
			{
				for (int i = 0; i < availableLangs.size(); i++)
				{
					if (result != null)
					{
						break;
					}
					IX3SolLang ix3SolLang = (IX3SolLang)availableLangs.get(i);
					if (ix3SolLang.getLangX3().Equals(aX3lang))
					{
						result = ix3SolLang;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Inverse of findX3Lang: a case-sensitive code lookup that returns the entry's locale, or
		/// null.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 115, 130, 99, 153, 116, 115, 111, 232, 61, 231, 71 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Locale findLocalLang(string aX3lang)
		{
			Locale result = null;
			if (availableLangs != null && availableLangs.size() != 0)
			{
				for (int i = 0; i < availableLangs.size(); i++)
				{
					if (result != null)
					{
						break;
					}
					IX3SolLang ix3SolLang = (IX3SolLang)availableLangs.get(i);
					if (ix3SolLang.getLangX3().Equals(aX3lang))
					{
						result = ix3SolLang.getLocale();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null when createLocale yields null or when no entry has that locale.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(124), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string findX3LangFromLocalStr(string localStr)
		{
			return findX3Lang(CHttpAcceptLanguageUtils.createLocale(localStr));
		}

		/// <summary>
		/// Returns the backing list itself rather than a copy, so changes made through it affect
		/// every lookup.
		/// </summary>
		[IKVM.Attributes.Signature("()Ljava/util/List<TE;>;"), IKVM.Attributes.LineNumberTable(143)]
		public virtual List getAvailableLangs()
		{
			return availableLangs;
		}

		/// <summary>
		/// Case-insensitive code lookup returning the first match, so "abc" finds an entry coded
		/// "ABC". A null argument returns null before the scan.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/lang/String;)TE;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 162, 100, 99, 117, 109, 111, 99, 99 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IX3SolLang getX3Lang(string x3Lang)
		{
			if (x3Lang == null)
			{
				return null;
			}
			ListIterator listIterator = availableLangs.listIterator();
			while (listIterator.hasNext())
			{
				IX3SolLang ix3SolLang = (IX3SolLang)listIterator.next();
				if (String.instancehelper_equalsIgnoreCase(ix3SolLang.getLangX3(), x3Lang))
				{
					return ix3SolLang;
				}
			}
			return null;
		}

		/// <summary>
		/// Gives the same result as findLangFromLocal through a different loop: exact
		/// Locale.equals, first match, and null for a null locale.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/util/Locale;)TE;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 103, 130, 100, 99, 117, 109, 111, 99, 99 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IX3SolLang getX3Lang(Locale locale)
		{
			if (locale == null)
			{
				return null;
			}
			ListIterator listIterator = availableLangs.listIterator();
			while (listIterator.hasNext())
			{
				IX3SolLang ix3SolLang = (IX3SolLang)listIterator.next();
				if (ix3SolLang.getLocale().equals(locale))
				{
					return ix3SolLang;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps the entries whose code is in listX3Lng, using the exact, case-sensitive equality
		/// of contains. The result follows the order of availableLangs, not of listX3Lng, and
		/// requested codes with no entry are simply absent.
		/// </summary>
		[IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;)Ljava/util/List<TE;>;"), IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 98, 103, 113, 115, 111, 233, 61, 231, 70 }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getListOfX3Lang(List listX3Lng)
		{
			ArrayList x3Langs = new ArrayList();
			for (int i = 0; i < availableLangs.size(); i++)
			{
				IX3SolLang ix3SolLang = (IX3SolLang)availableLangs.get(i);
				if (listX3Lng.contains(ix3SolLang.getLangX3()))
				{
					x3Langs.add(ix3SolLang);
				}
			}
			return x3Langs;
		}

		/// <summary>
		/// Produces the full multi-line description from toStringDescr, starting with a fresh
		/// builder.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(200), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return toStringDescr(null).toString();
		}

		/// <summary>
		/// File name that getSolLangsPath looks up under SOLLANGS_SUBPATH.
		/// </summary>
		public static string SOLLANGS_NAME;

		public static CXRsrcUriDir SOLLANGS_SUBPATH;

		public static string FLDRLANGS_NAME;

		public static CXRsrcUriDir FLDRLANGS_SUBPATH;

		/// <summary>
		/// Read back by cast as IX3SolLang everywhere, and scanned front to back by each lookup.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/List<TE;>;")]
		private List availableLangs;
	}
}
