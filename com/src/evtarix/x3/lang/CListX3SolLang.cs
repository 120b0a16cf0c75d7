/*
 * Builds a language list from XML read through a resource provider, a string or a file, and every
 * route ends in newInstance(Document). Each lib element with a nonempty id becomes a CX3SolLang
 * entry. Its locale comes from the locale attribute or, if that is empty, from
 * CResources.getLocaleFromLangId, and an element with neither is skipped. The element children of
 * a lib become labels keyed by tag name.
 */
using System.Runtime.CompilerServices;
using com.lornetro.util;
using com.lornetro.util.rsrc;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;

namespace evtarix.x3.lang
{

	[IKVM.Attributes.Signature("Lcom/sage/x3/lang/CListX3Lang<Lcom/sage/x3/lang/IX3SolLang;>;")]
	public class CListX3SolLang : CListX3Lang
	{

		/// <summary>
		/// Private, so instances come only from the static factories.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
		private CListX3SolLang()
		{
		}

		/// <summary>
		/// Reads the text at getSolLangsPath from prov and parses it. The method is declared to
		/// throw, so read and parse errors reach the caller.
		/// </summary>
		[IKVM.Attributes.Throws("java.lang.Exception"), IKVM.Attributes.LineNumberTable(90), MethodImpl(MethodImplOptions.NoInlining)]
		public static CListX3SolLang getSolLangs(CXRsrcProvider prov)
		{
			string xml = (string)prov.rsrcReadTxt(getSolLangsPath()).getContent();
			return newInstance(xml);
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 103, 109, 111, 105, 108, 105, 117, 117, 109, 202, 107, 142, 109, 108, 106, 105, 104, 114, 108, 106, 117, 112, 106, 138, 140, 236, 54, 236, 45, 234, 102 }), MethodImpl(MethodImplOptions.NoInlining)]
		public static CListX3SolLang newInstance(Document aDom)
		{
			CListX3SolLang cListX3SolLang = new CListX3SolLang();
			// getElementsByTagName finds lib elements at any depth in document order, so entries
			// keep that order and an earlier lib shadows a later one in lookups.
			NodeList elementsByTagName = aDom.getElementsByTagName("lib");
			for (int i = 0; i < elementsByTagName.getLength(); i++)
			{
				Node node = elementsByTagName.item(i);
				if (node is Element)
				{
					Element element = (Element)node;
					string langId = CXStringUtils.notEmpty(element.getAttribute("id"), true);
					string localeName = CXStringUtils.notEmpty(element.getAttribute("locale"), true);
					if (!String.instancehelper_isEmpty(langId))
					{
						if (String.instancehelper_isEmpty(localeName))
						{
							// Used only when the locale attribute is empty; if no locale comes
							// back, localeName stays empty and the element is dropped.
							Locale localeFromLangId = CResources.getLocaleFromLangId(langId, null);
							if (localeFromLangId != null)
							{
								localeName = localeFromLangId.ToString();
							}
						}
						if (!String.instancehelper_isEmpty(localeName))
						{
							CX3SolLang cX3SolLang = new CX3SolLang(langId, localeName);
							// The entry is added before its labels are read, and addLabel on
							// cX3SolLang then fills the entry that is already in the list.
							cListX3SolLang.add(cX3SolLang);
							NodeList childNodes = node.getChildNodes();
							if (childNodes != null)
							{
								for (int j = 0; j < childNodes.getLength(); j++)
								{
									Node child = childNodes.item(j);
									if (child is Element)
									{
										// Only direct element children are read, and the child's
										// tag name becomes the label key.
										string labelKey = CXStringUtils.notEmpty(((Element)child).getTagName(), true);
										string labelText = CXStringUtils.notEmpty(CXDomUtils.getTextNode(child), true);
										if (!String.instancehelper_isEmpty(labelKey))
										{
											if (String.instancehelper_isEmpty(labelText))
											{
												// An element with empty text takes its label from
												// CResources.getLangLib for this id and key.
												labelText = CResources.getLangLib(langId, labelKey);
											}
											cX3SolLang.addLabel(labelKey, labelText);
										}
									}
								}
							}
						}
					}
				}
			}
			return cListX3SolLang;
		}

		[IKVM.Attributes.LineNumberTable(83), MethodImpl(MethodImplOptions.NoInlining)]
		public static CXRsrcUriPath getSolLangsPath()
		{
			return new CXRsrcUriPath(SOLLANGS_SUBPATH, SOLLANGS_NAME);
		}

		[IKVM.Attributes.Throws("java.lang.Exception"), IKVM.Attributes.LineNumberTable(71), MethodImpl(MethodImplOptions.NoInlining)]
		public static CListX3SolLang newInstance(string xml)
		{
			CXDomUtils cXDomUtils = new CXDomUtils(xml);
			return newInstance(cXDomUtils.getDom());
		}

		[IKVM.Attributes.Throws("java.lang.Exception"), IKVM.Attributes.LineNumberTable(75), MethodImpl(MethodImplOptions.NoInlining)]
		public static CListX3SolLang newInstance(File f)
		{
			CXDomUtils cXDomUtils = new CXDomUtils(f);
			return newInstance(cXDomUtils.getDom());
		}

		/// <summary>
		/// Returns a list with no entries, so lookups on it give null or empty results.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(78), MethodImpl(MethodImplOptions.NoInlining)]
		public static CListX3SolLang newEmptyInstance()
		{
			return new CListX3SolLang();
		}
	}
}
