/*
 * Maps between locale strings and X3 language codes using a list of CX3Lang entries. The list is
 * built from every "lib" element of a DOM document, in document order, with its "id" attribute as
 * the X3 code and its "locale" attribute as the locale. findX3Lang and findlocalLang scan the list
 * in order and return the first match or null. convertX3Lang applies findX3Lang to a whole list of
 * locales, and getListOfX3Lang selects the entries whose X3 code appears in a given list.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.util.xml;
using org.w3c.dom;
using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;
using List = java.util.List;

namespace com.lornetro.util.http.lang
{
	public class CX3LangConvert : object
	{
		[LineNumberTable(new byte[]
		{
			159,
			127,
			98,
			105,
			109,
			111,
			105,
			105,
			105,
			111,
			111,
			246,
			58,
			234,
			73
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3LangConvert(Document aDom)
		{
			this.availableLangs = new ArrayList();
			// Per the DOM standard, getAttribute returns an empty string for a missing attribute,
			// so an element without id or locale yields "" rather than null.
			NodeList elementsByTagName = aDom.getElementsByTagName("lib");
			for (int i = 0; i < elementsByTagName.getLength(); i++)
			{
				Node item = elementsByTagName.item(i);
				// Skips any item that is not an Element.
				if (item is Element)
				{
					Element element = (Element)item;
					string attribute = element.getAttribute("id");
					string attribute2 = element.getAttribute("locale");
					this.availableLangs.add(new CX3Lang(attribute, attribute2));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			66,
			99,
			153,
			116,
			115,
			111,
			232,
			61,
			231,
			71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string findX3Lang(string aLocalLang)
		{
			string result = null;
			if (this.availableLangs != null && this.availableLangs.size() != 0)
			{
				// The loop ends as soon as result is set, so when two entries share a locale, the
				// earlier one wins.
				for (int i = 0; i < this.availableLangs.size() && result == null; i++)
				{
					IX3Lang ix3Lang = (IX3Lang)this.availableLangs.get(i);
					// The match is exact and case-sensitive, and the hyphen conversion happens
					// only in the CX3Lang constructor, so a query of "fr_FR" does not find a
					// stored "fr-FR".
					if (ix3Lang.getLang().Equals(aLocalLang))
					{
						result = ix3Lang.getLangX3();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Parses the string with CDomFacilities.getDocument before reading the "lib" elements;
		/// parse failures surface as a thrown exception.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			111
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3LangConvert(string aDomInString) : this(CDomFacilities.getDocument(aDomInString))
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			130,
			103,
			124,
			105,
			100,
			169,
			99
		})]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)Ljava/util/List<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List convertX3Lang(List alocalelang)
		{
			// The output keeps the input order and drops locales that have no match. For example,
			// ["fr-FR", "xx"] gives [the id of the fr-FR entry].
			List list = new ArrayList();
			Iterator iterator = alocalelang.iterator();
			while (iterator.hasNext())
			{
				string localeLang = (string)iterator.next();
				string x3Lang = this.findX3Lang(localeLang);
				if (x3Lang != null)
				{
					list.add(x3Lang);
				}
			}
			return list;
		}

		[Signature("()Ljava/util/List<Lcom/lornetro/util/http/lang/IX3Lang;>;")]
		[LineNumberTable(86)]
		public virtual List getAvailableLangs()
		{
			// Returns the internal list itself, so changes made by a caller change later lookups.
			return this.availableLangs;
		}

		[Signature("(Ljava/util/List<Lcom/lornetro/util/http/lang/IX3Lang;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			104
		})]
		public virtual void setAvailableLangs(List availableLangs)
		{
			// Replaces the list by reference; the lookups then scan whatever entries the caller
			// put in it.
			this.availableLangs = availableLangs;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			99,
			153,
			116,
			115,
			111,
			232,
			61,
			231,
			71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string findlocalLang(string aX3lang)
		{
			string result = null;
			if (this.availableLangs != null && this.availableLangs.size() != 0)
			{
				for (int i = 0; i < this.availableLangs.size() && result == null; i++)
				{
					IX3Lang ix3Lang = (IX3Lang)this.availableLangs.get(i);
					if (ix3Lang.getLangX3().Equals(aX3lang))
					{
						result = ix3Lang.getLang();
					}
				}
			}
			return result;
		}

		[Signature("(Ljava/util/List<Ljava/lang/String;>;)Ljava/util/List<Lcom/lornetro/util/http/lang/IX3Lang;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			124,
			162,
			103,
			113,
			115,
			111,
			233,
			61,
			231,
			70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getListOfX3Lang(List pListX3Lng)
		{
			// The result follows the order of availableLangs, not of the argument, and includes
			// every entry whose X3 code matches, duplicates included.
			List list = new ArrayList();
			for (int i = 0; i < this.availableLangs.size(); i++)
			{
				IX3Lang ix3Lang = (IX3Lang)this.availableLangs.get(i);
				if (pListX3Lng.contains(ix3Lang.getLangX3()))
				{
					list.add(ix3Lang);
				}
			}
			return list;
		}

		[Signature("Ljava/util/List<Lcom/lornetro/util/http/lang/IX3Lang;>;")]
		private List availableLangs;
	}
}
