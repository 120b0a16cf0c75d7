/*
 * Holds the languages set up for one folder and remembers which of them is the folder default. The
 * entries come from an XML document whose "langue" elements are checked against a solution-wide
 * language list. The factories take that document from a resource provider, a string, a file or a
 * parsed DOM; each route ends in the DOM reader, which keeps only codes the solution list knows.
 * getUserLangs and its locale and HTTP-header variants turn the folder list into a
 * CListX3UserLang: they settle a connection language, sort the folder entries by number with
 * CFldrLangCmp, and add each one as a CX3UserLang with a label in that language. CListX3UserLang
 * keeps its codes upper-case and unique and can return copies sorted by code or by label. The
 * static path properties read and write shared statics on CListX3Lang, and getFldrLangsPath reads
 * them on each call, so setting them moves where later folder reads look.
 */
using System;

namespace evtarix.x3.lang
{
	/// <summary>
	/// A folder language list built on CListX3Lang, whose storage, add and lookups it inherits.
	/// This class adds the folder default and the building of user language lists. Instances come
	/// only from the static factories and getSubset, because the constructor is private.
	/// </summary>
	[global::IKVM.Attributes.Signature("Lcom/sage/x3/lang/CListX3Lang<Lcom/sage/x3/lang/IX3FldrLang;>;")]
	public class CListX3FldrLang : CListX3Lang
	{
		/// <summary>
		/// This stays null when no entry is marked as the default, and toStringDescrHead then shows
		/// "none".
		/// </summary>
		private IX3FldrLang pDefLang;
		
		/// <summary>
		/// Private, so instances are made only by newInstance, newEmptyInstance and getSubset in
		/// this class. pDefLang starts null here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 66, 105 })]
		private CListX3FldrLang()
		{
		}
		
		/// <summary>
		/// Builds the user language list in three steps: settle the fallback code, settle the
		/// connection code, then add every folder language in folder-number order. Trace: with
		/// pDefLang coded "FRA", getUserLangs(null, null) gives forceDeflang "FRA" and cnxX3Lang
		/// "FRA", while getUserLangs("eng", "DEU") keeps "DEU" and connects in "ENG". The locale
		/// and HTTP-header variants and the one-argument overloads all end up here.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 98, 127, 0, 106, 102, 105, 104, 109, 104, 124, 124, 99 })]
		public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang getUserLangs(string cnxX3Lang, string forceDeflang)
		{
			// Resolution order: an explicit forced default wins, otherwise the folder default's
			// code is used, otherwise it stays null.
			forceDeflang = (forceDeflang == null) ? ((pDefLang != null) ? pDefLang.getLangX3() : null) : forceDeflang;
			// When no connection language is given, the forced or folder default stands in for it,
			// so the list is still built in a known language.
			cnxX3Lang = (cnxX3Lang != null) ? cnxX3Lang : forceDeflang;
			if (cnxX3Lang == null)
			{
				// Both the connection language and every default are missing here, so no list can
				// be built and callers must handle null.
				return null;
			}
			// Codes are stored upper-case by CListX3UserLang.add, so the connection code is
			// upper-cased to match them, for example "eng" becomes "ENG".
			cnxX3Lang = global::java.lang.String.instancehelper_toUpperCase(cnxX3Lang);
			// Collections.sort below reorders, in place, the very list object returned here.
			global::java.util.List availableLangs = getAvailableLangs();
			// Sorting by the folder number first matters because add keeps only the first entry
			// per code, so when two entries share a code, the one with the lower number wins.
			global::java.util.Collections.sort(availableLangs, new CListX3FldrLang.CFldrLangCmp());
			// The new list records the upper-cased connection code. Its add uses that code to name
			// any language whose label comes back empty.
			global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang cListX3UserLang = new global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang(cnxX3Lang);
			// Collections.sort is stable, so entries that share a number keep their earlier
			// relative order. That order decides which one add keeps when they also share a code.
			global::java.util.Iterator iterator = availableLangs.iterator();
			while (iterator.hasNext())
			{
				// The cast expects every element of the available list to be an IX3FldrLang; any
				// other type throws ClassCastException here.
				IX3FldrLang iX3FldrLang = (IX3FldrLang)iterator.next();
				// Labels are asked for in the connection language, and forceDeflang is passed
				// along as a second choice.
				cListX3UserLang.add(iX3FldrLang.getLangX3(), iX3FldrLang.getLocale(), iX3FldrLang.getLabel(cnxX3Lang, forceDeflang));
			}
			// The result can be empty, when the folder has no languages or add refuses every
			// entry, but it is not null at this point.
			return cListX3UserLang;
		}
		
		/// <summary>
		/// Maps a locale string to a folder language through the base lookup findLangFromLocalStr,
		/// then hands that language's code to getUserLangs, where forceDeflang keeps its usual
		/// meaning.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 123, 162, 110 })]
		public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang getUserLangsFromLocale(string locale, string forceDeflang)
		{
			IX3FldrLang iX3FldrLang = (IX3FldrLang)findLangFromLocalStr(locale);
			// A locale with no matching folder language gives a null code, and getUserLangs then
			// falls back to the defaults.
			return getUserLangs((iX3FldrLang != null) ? iX3FldrLang.getLangX3() : null, forceDeflang);
		}
		
		/// <summary>
		/// Picks the connection language from an HTTP header through the base getMatchHttpHeader,
		/// then builds the list exactly as getUserLangs does.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 66, 106, 110 })]
		public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang getUserLangsFromHttpHeader(string header, string forceDeflang)
		{
			// notEmpty normalises the header before matching, and its result is passed on as the
			// header to match.
			header = global::com.lornetro.util.CXStringUtils.notEmpty(header, true);
			IX3FldrLang matchHttpHeader = (IX3FldrLang)getMatchHttpHeader(header);
			// A header that matches no folder language gives a null code, and getUserLangs then
			// falls back to the defaults.
			return getUserLangs((matchHttpHeader != null) ? matchHttpHeader.getLangX3() : null, forceDeflang);
		}
		
		/// <summary>
		/// Builds the resource path of a folder's language file and uses no instance state.
		/// FLDRLANGS_SUBPATH and FLDRLANGS_NAME are read on every call, so the path always uses
		/// their current values.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(120)]
		public static global::com.lornetro.util.rsrc.CXRsrcUriPath getFldrLangsPath(string folderName)
		{
			// The file path is the folder directory, plus the shared folder-language subpath, plus
			// the shared file name.
			return new global::com.lornetro.util.rsrc.CXRsrcUriPath(
				new global::com.lornetro.util.rsrc.CXRsrcUriDir(folderName).concat(CListX3Lang.FLDRLANGS_SUBPATH),
				CListX3Lang.FLDRLANGS_NAME);
		}
		
		/// <summary>
		/// Parses the XML text into a DOM with CXDomUtils, then reads it through the DOM overload.
		/// Any exception raised while parsing or reading reaches the caller.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(151)]
		public static global::evtarix.x3.lang.CListX3FldrLang newInstance(string xml, global::evtarix.x3.lang.CListX3SolLang x3SolutionLangs)
		{
			return global::evtarix.x3.lang.CListX3FldrLang.newInstance(new global::com.lornetro.util.CXDomUtils(xml).getDom(), x3SolutionLangs);
		}
		
		/// <summary>
		/// Reads every "langue" element in document order and adds one entry for each element whose
		/// id is non-empty and known to x3SolutionLangs. For example, an element with id "ENG", num
		/// "2" and a true def becomes an entry numbered 2, and that entry becomes pDefLang. A
		/// document with no such elements gives an empty list with no default, like
		/// newEmptyInstance.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 118, 66, 103, 109, 111, 105, 108, 105, 117, 116, 117, 106, 107, 101, 121, 101, 233, 52, 234, 81 })]
		public static global::evtarix.x3.lang.CListX3FldrLang newInstance(global::org.w3c.dom.Document aDom, global::evtarix.x3.lang.CListX3SolLang x3SolutionLangs)
		{
			// The instance is filled through the base add as elements are read, and pDefLang is
			// set along the way.
			global::evtarix.x3.lang.CListX3FldrLang cListX3FldrLang = new global::evtarix.x3.lang.CListX3FldrLang();
			// Only "langue" elements count. Any other nodes in the list are skipped by the Element
			// check below.
			global::org.w3c.dom.NodeList elementsByTagName = aDom.getElementsByTagName("langue");
			int i = 0;
			while (i < elementsByTagName.getLength())
			{
				global::org.w3c.dom.Node node = elementsByTagName.item(i);
				if (node is global::org.w3c.dom.Element)
				{
					global::org.w3c.dom.Element element = (global::org.w3c.dom.Element)node;
					// The "id" attribute is the language code. An empty id skips the entry.
					string langId = global::com.lornetro.util.CXStringUtils.notEmpty(element.getAttribute("id"), true);
					// If several entries are marked "def", the last one read becomes the default.
					bool isDefault = global::com.lornetro.util.CXStringUtils.strToBoolean(element.getAttribute("def"));
					// A missing or unreadable "num" attribute becomes 0, which sorts first in
					// getUserLangs.
					int langNum = global::com.lornetro.util.CXStringUtils.strToInt(element.getAttribute("num"), 0);
					// In the DOM API, getAttribute gives empty text for a missing attribute, so an
					// element without an id is skipped here too.
					if (langId.Length != 0)
					{
						// The lookup goes to the solution list, not to this one. The new entry
						// wraps the solution's language object together with this folder's number
						// and default flag.
						global::evtarix.x3.lang.IX3SolLang x3Lang = x3SolutionLangs.getX3Lang(langId);
						// Codes that the solution does not know are dropped silently, so the
						// folder list is always a subset of the solution list.
						if (x3Lang != null)
						{
							global::evtarix.x3.lang.IX3FldrLang ix3FldrLang = (global::evtarix.x3.lang.IX3FldrLang)cListX3FldrLang.add(
								new global::evtarix.x3.lang.CX3FldrLang(x3Lang, langNum, isDefault));
							if (isDefault)
							{
								// The default is the object returned by add, so it refers to the
								// instance actually held in this list.
								cListX3FldrLang.pDefLang = ix3FldrLang;
							}
						}
					}
				}
				i++;
			}
			// Returned even when no element qualified, so callers get an empty list rather than
			// null.
			return cListX3FldrLang;
		}
		
		/// <summary>
		/// Makes a new list holding those entries of this list whose code is in listX3Lng. Example:
		/// with entries ENG, FRA and DEU and a filter of [FRA], the result holds FRA alone, and its
		/// default is still this list's default.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;)Lcom/sage/x3/lang/CListX3FldrLang;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 98, 103, 109, 127, 2, 114, 137, 99 })]
		public virtual global::evtarix.x3.lang.CListX3FldrLang getSubset(global::java.util.List listX3Lng)
		{
			global::evtarix.x3.lang.CListX3FldrLang cListX3FldrLang = new global::evtarix.x3.lang.CListX3FldrLang();
			// The default is copied even when its code is not in the subset, so getDefLang can
			// return a language the subset does not contain.
			cListX3FldrLang.pDefLang = pDefLang;
			global::java.util.Iterator iterator = getAvailableLangs().iterator();
			while (iterator.hasNext())
			{
				IX3FldrLang iX3FldrLang = (IX3FldrLang)iterator.next();
				// A null filter keeps every language. Matching uses the list's contains on
				// getLangX3, so the case must agree.
				if (listX3Lng == null || listX3Lng.contains(iX3FldrLang.getLangX3()))
				{
					// This goes through the base add, so whatever that add does with a repeated
					// code applies here as well.
					cListX3FldrLang.add(iX3FldrLang);
				}
			}
			return cListX3FldrLang;
		}
		
		/// <summary>
		/// Extends the base header text with the default's code, giving a tail such as " - DefLang:
		/// FRA".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(45)]
		protected internal override global::java.lang.StringBuilder toStringDescrHead()
		{
			return base.toStringDescrHead().append(" - DefLang: ").append((pDefLang != null) ? pDefLang.getLangX3() : "none");
		}
		
		/// <summary>
		/// Returns the entry chosen as default while reading, or null when none was marked.
		/// getSubset carries the same object across to its new list.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(50)]
		public virtual IX3FldrLang getDefLang()
		{
			return pDefLang;
		}
		
		/// <summary>
		/// Passes a null forceDeflang, so the folder default is the only fallback.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(56)]
		public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang getUserLangs(string cnxX3Lang)
		{
			return getUserLangs(cnxX3Lang, null);
		}
		
		/// <summary>
		/// Passes a null forceDeflang, so when the locale matches nothing the folder default is the
		/// only fallback.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(75)]
		public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang getUserLangsFromLocale(string locale)
		{
			return getUserLangsFromLocale(locale, null);
		}
		
		/// <summary>
		/// Passes a null forceDeflang, so when the header matches nothing the folder default is the
		/// only fallback.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(84)]
		public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang getUserLangsFromHttpHeader(string header)
		{
			return getUserLangsFromHttpHeader(header, null);
		}
		
		/// <summary>
		/// Reads the folder's language file through the provider, at the path from
		/// getFldrLangsPath, and parses it against the solution list loaded just before. Anything
		/// the provider, the solution load or the parser throws reaches the caller.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 111, 162, 104, 109, 44 })]
		public static global::evtarix.x3.lang.CListX3FldrLang getFolderLangs(global::com.lornetro.util.rsrc.CXRsrcProvider prov, string folderName)
		{
			// This overload reads the solution languages from the provider on every call. The
			// overload that takes solLangs avoids that.
			global::evtarix.x3.lang.CListX3SolLang solLangs = global::evtarix.x3.lang.CListX3SolLang.getSolLangs(prov);
			return global::evtarix.x3.lang.CListX3FldrLang.newInstance(
				(string)prov.rsrcReadTxt(global::evtarix.x3.lang.CListX3FldrLang.getFldrLangsPath(folderName)).getContent(),
				solLangs);
		}
		
		/// <summary>
		/// Same as the two-argument overload but takes the solution list as given, so one solution
		/// list can serve several folder reads.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 66, 109, 44 })]
		public static global::evtarix.x3.lang.CListX3FldrLang getFolderLangs(global::com.lornetro.util.rsrc.CXRsrcProvider prov, string folderName, global::evtarix.x3.lang.CListX3SolLang solLangs)
		{
			return global::evtarix.x3.lang.CListX3FldrLang.newInstance(
				(string)prov.rsrcReadTxt(global::evtarix.x3.lang.CListX3FldrLang.getFldrLangsPath(folderName)).getContent(),
				solLangs);
		}
		
		/// <summary>
		/// Parses the file into a DOM with CXDomUtils, then reads it through the DOM overload. Any
		/// exception from opening or parsing the file reaches the caller.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(156)]
		public static global::evtarix.x3.lang.CListX3FldrLang newInstance(global::java.io.File f, global::evtarix.x3.lang.CListX3SolLang x3SolutionLangs)
		{
			return global::evtarix.x3.lang.CListX3FldrLang.newInstance(new global::com.lornetro.util.CXDomUtils(f).getDom(), x3SolutionLangs);
		}
		
		/// <summary>
		/// Gives a list made by the private constructor with nothing added to it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(160)]
		public static global::evtarix.x3.lang.CListX3FldrLang newEmptyInstance()
		{
			// The empty instance has no languages and no default, so getUserLangs returns null
			// unless it is given a code or forceDeflang.
			return new global::evtarix.x3.lang.CListX3FldrLang();
		}
		
		/// <summary>
		/// This override and each one below it, down to isEmpty, calls the base method with the
		/// same arguments and returns its result unchanged, so their behaviour is the base class's.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override string toString()
		{
			return base.toString();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override global::java.lang.StringBuilder toStringDescr(global::java.lang.StringBuilder sb)
		{
			return base.toStringDescr(sb);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override global::java.util.List getListOfX3Lang(global::java.util.List listX3Lng)
		{
			return base.getListOfX3Lang(listX3Lng);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override IX3SolLang getX3Lang(global::java.util.Locale locale)
		{
			return base.getX3Lang(locale);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override IX3SolLang getX3Lang(string x3Lang)
		{
			return base.getX3Lang(x3Lang);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override string findX3Lang(global::java.util.Locale locale)
		{
			return base.findX3Lang(locale);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override string findX3LangFromLocalStr(string localStr)
		{
			return base.findX3LangFromLocalStr(localStr);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override global::java.util.Locale findLocalLang(string aX3lang)
		{
			return base.findLocalLang(aX3lang);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override IX3SolLang findLangFromX3(string aX3lang)
		{
			return base.findLangFromX3(aX3lang);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override IX3SolLang findLangFromLocal(global::java.util.Locale locale)
		{
			return base.findLangFromLocal(locale);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override IX3SolLang findLangFromLocalStr(string alang)
		{
			return base.findLangFromLocalStr(alang);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override global::java.util.List localesToX3Lang(global::java.util.List alocalelang)
		{
			return base.localesToX3Lang(alocalelang);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override global::java.util.List localesStrToX3Lang(global::java.util.List localesStr)
		{
			return base.localesStrToX3Lang(localesStr);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override long size()
		{
			return base.size();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(23)]
		public override bool isEmpty()
		{
			return base.isEmpty();
		}
		
		/// <summary>
		/// Static pass-through: the getter reads, and the setter writes, the base class's
		/// SOLLANGS_NAME.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public static string SOLLANGS_NAME
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return CListX3Lang.SOLLANGS_NAME;
			}
			[global::IKVM.Attributes.HideFromJava]
			set
			{
				// This writes the shared static on the base class, so it changes the value for
				// every user of CListX3Lang.
				CListX3Lang.SOLLANGS_NAME = (string)value;
			}
		}
		
		/// <summary>
		/// The setter writes CListX3Lang.SOLLANGS_SUBPATH, so, as with SOLLANGS_NAME, every user of
		/// the base class sees the change.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public static global::com.lornetro.util.rsrc.CXRsrcUriDir SOLLANGS_SUBPATH
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return CListX3Lang.SOLLANGS_SUBPATH;
			}
			[global::IKVM.Attributes.HideFromJava]
			set
			{
				CListX3Lang.SOLLANGS_SUBPATH = (global::com.lornetro.util.rsrc.CXRsrcUriDir)value;
			}
		}
		
		/// <summary>
		/// The getter returns the base class's current value, which getFldrLangsPath places after
		/// FLDRLANGS_SUBPATH.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public static string FLDRLANGS_NAME
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return CListX3Lang.FLDRLANGS_NAME;
			}
			[global::IKVM.Attributes.HideFromJava]
			set
			{
				// This writes the shared static on the base class, so it also changes the path
				// that getFldrLangsPath builds.
				CListX3Lang.FLDRLANGS_NAME = (string)value;
			}
		}
		
		/// <summary>
		/// getFldrLangsPath joins this subpath onto the folder directory. The getter returns the
		/// base class's current value.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
		public static global::com.lornetro.util.rsrc.CXRsrcUriDir FLDRLANGS_SUBPATH
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return CListX3Lang.FLDRLANGS_SUBPATH;
			}
			[global::IKVM.Attributes.HideFromJava]
			set
			{
				// This writes the shared static on the base class, so it also changes the path
				// that getFldrLangsPath builds.
				CListX3Lang.FLDRLANGS_SUBPATH = (global::com.lornetro.util.rsrc.CXRsrcUriDir)value;
			}
		}
		
		/// <summary>
		/// Orders folder languages by getNum for getUserLangs. Two entries with equal numbers
		/// compare as 0.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/sage/x3/lang/IX3FldrLang;>;")]
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class CFldrLangCmp : global::System.Object, global::java.util.Comparator
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(142)]
			internal CFldrLangCmp()
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(145)]
			public virtual int compare(IX3FldrLang o1, IX3FldrLang o2)
			{
				// Orders entries by ascending folder number, so a language numbered 1 comes before
				// one numbered 3.
				return o1.getNum() - o2.getNum();
			}
			
			/// <summary>
			/// Untyped entry point called by Collections.sort. It casts both arguments and defers
			/// to the typed compare.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(142)]
			public virtual int compare(object obj1, object obj2)
			{
				return compare((evtarix.x3.lang.IX3FldrLang)obj1, (evtarix.x3.lang.IX3FldrLang)obj2);
			}
			
			/// <summary>
			/// This member and each of the others down to equals pass this comparator and their
			/// arguments to a static helper on java.util.Comparator and return what it gives back.
			/// </summary>
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator reversed()
			{
				return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47((global::java.util.Comparator)this);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a, b);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a)
			{
				return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a)
			{
				return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf((global::java.util.Comparator)this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a)
			{
				return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac((global::java.util.Comparator)this, a);
			}
			
			[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
			public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a)
			{
				return global::java.util.Comparator.__nf585929e0bbd59de4c59f838((global::java.util.Comparator)this, a);
			}
			
			/// <summary>
			/// Comparators are equal only by reference, as with java.lang.Object.equals.
			/// </summary>
			bool global::java.util.Comparator.equals(object a)
			{
				return global::java.lang.Object.instancehelper_equals(this, a);
			}
		}
		
		/// <summary>
		/// A list of languages to show to a user, tied to one connection language. add keeps codes
		/// upper-case and unique and fills in missing locales and labels. get and exists look codes
		/// up, and sortByCode and sortByLabel return sorted copies.
		/// </summary>
		public class CListX3UserLang : global::System.Object
		{
			/// <summary>
			/// Set once by the constructor. add uses it as the language in which fallback labels
			/// are named, and toStringDescr prints it.
			/// </summary>
			private string connexionLang;
			
			/// <summary>
			/// Holds entries in the order they were accepted. getUserLangs returns this list object
			/// itself, so changes made through that result change this instance.
			/// </summary>
			[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/sage/x3/lang/CListX3FldrLang$CX3UserLang;>;")]
			private global::java.util.List userLangs;
			
			/// <summary>
			/// connexionLang is stored as given. getUserLangs passes it upper-cased, but a direct
			/// caller may pass any text, including null.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 92, 98, 105, 104, 127, 17 })]
			public CListX3UserLang(string connexionLang)
			{
				this.connexionLang = connexionLang;
				// The field is always null when the constructor runs, so every instance starts
				// with a new empty list.
				userLangs = (userLangs != null) ? userLangs : new global::java.util.ArrayList(0);
			}
			
			/// <summary>
			/// Accepts an entry only after checks in this order: the code is not empty, the code is
			/// not already present, a locale is given or derivable, then a label is settled. Trace:
			/// on a list whose connection language is "FRA", add("eng", null, null) upper-cases the
			/// code to "ENG", finds no duplicate, derives the locale from "ENG", and, with the
			/// label empty, asks getLangLib("ENG", "FRA") for a name, which CX3UserLang then
			/// capitalises. Returns true only when an entry was appended.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 85, 162, 111, 109, 127, 2, 113, 99, 100, 105, 134, 106, 119, 118, 131 })]
			public virtual bool add(string x3Lang, global::java.util.Locale locale, string label)
			{
				// The result of notEmpty is used as a non-null string, and the code is upper-cased
				// so that duplicate checks and lookups match regardless of input case.
				x3Lang = global::java.lang.String.instancehelper_toUpperCase(com.lornetro.util.CXStringUtils.notEmpty(x3Lang, true));
				if (x3Lang.Length <= 0)
				{
					// An empty code is rejected, and the list is left unchanged.
					return false;
				}
				// A linear scan, so each add takes time in proportion to the entries already held.
				global::java.util.Iterator iterator = userLangs.iterator();
				while (iterator.hasNext())
				{
					global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang current = (global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)iterator.next();
					// Codes are compared exactly after upper-casing, so the first entry added for
					// a code is kept and later ones are refused.
					if (global::java.lang.String.instancehelper_equals(current.x3Lang, x3Lang))
					{
						return false;
					}
				}
				// A locale passed in is kept as it is and is not checked against the code.
				if (locale == null)
				{
					// Without a locale, one is derived from the code. A code that yields no locale
					// is not added at all.
					locale = global::com.lornetro.util.CResources.getLocaleFromLangId(x3Lang);
					if (locale == null)
					{
						return false;
					}
				}
				label = com.lornetro.util.CXStringUtils.notEmpty(label, true);
				if (label.Length == 0)
				{
					// An empty label is replaced by the language's name in the connection
					// language.
					label = com.lornetro.util.CResources.getLangLib(x3Lang, connexionLang);
				}
				// The entry constructor capitalises the label, so stored labels never keep their
				// original casing.
				userLangs.add(new global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang(x3Lang, locale, label));
				return true;
			}
			
			/// <summary>
			/// Returns the first entry whose code equals x3Lang exactly, or null. A null x3Lang
			/// matches nothing, since add never stores a null code, so callers should upper-case
			/// codes before looking them up.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 88, 162, 127, 2, 113, 99 })]
			public virtual global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang get(string x3Lang)
			{
				global::java.util.Iterator iterator = userLangs.iterator();
				while (iterator.hasNext())
				{
					global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang current = (global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)iterator.next();
					// The match is exact. Stored codes are upper-case, so a lower-case code finds
					// nothing.
					if (global::java.lang.String.instancehelper_equals(current.x3Lang, x3Lang))
					{
						return current;
					}
				}
				return null;
			}
			
			/// <summary>
			/// Writes a multi-line description into s, or into a new builder when s is null, and
			/// returns that builder. The layout is a header line with the entry count and
			/// connection language, one indented line per entry with its code, locale and label in
			/// brackets, and a closing "End" line.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 74, 98, 107, 127, 29, 127, 2, 127, 55, 102, 109 })]
			public virtual global::java.lang.StringBuilder toStringDescr(global::java.lang.StringBuilder s)
			{
				if (s == null)
				{
					s = new global::java.lang.StringBuilder();
				}
				s.append("Begin - NbLangs: ").append(userLangs.size()).append(" - connexionLang: ").append(
					connexionLang).append("\n");
				global::java.util.Iterator iterator = userLangs.iterator();
				while (iterator.hasNext())
				{
					global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang current = (global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)iterator.next();
					// The locale is appended as an object, so its toString text is what appears
					// between the first brackets.
					s.append("  ").append(current.getX3Lang()).append(" [").append(
						(object)current.getLocale()).append("]").append(" [").append(
						current.getLabel()).append("]\n");
				}
				s.append("End\n");
				return s;
			}
			
			[global::IKVM.Attributes.LineNumberTable(207)]
			public virtual string getConnexionLang()
			{
				return connexionLang;
			}
			
			[global::IKVM.Attributes.Signature("()Ljava/util/List<Lcom/sage/x3/lang/CListX3FldrLang$CX3UserLang;>;")]
			[global::IKVM.Attributes.LineNumberTable(211)]
			public virtual global::java.util.List getUserLangs()
			{
				return userLangs;
			}
			
			/// <summary>
			/// True when get finds the code, so the same exact, case-sensitive match applies.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(215)]
			public virtual bool exists(string x3Lang)
			{
				return get(x3Lang) != null;
			}
			
			/// <summary>
			/// Adds a code with no locale and no label, so add derives both. Returns false when the
			/// code is empty, already present, or maps to no locale.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(227)]
			public virtual bool add(string x3Lang)
			{
				return add(x3Lang, null, null);
			}
			
			/// <summary>
			/// Returns a new list with the same connection language and its entries ordered by
			/// code; for example FRA, DEU, ENG becomes DEU, ENG, FRA.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 80, 98, 109, 237, 69, 109, 127, 16 })]
			public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang sortByCode()
			{
				// Sorting works on a copy. This list keeps its order, and the new list shares the
				// same entry objects.
				object[] sorted = userLangs.toArray();
				// Only the copied array is sorted.
				global::java.util.Arrays.sort(sorted, new CListX3FldrLang.CListX3UserLang.CodeComparer(this));
				global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang cListX3UserLang = new global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang(
					connexionLang);
				for (int i = 0; i < sorted.Length; i = checked(i + 1))
				{
					global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang cx3UserLang = (global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)sorted[i];
					// Entries are added straight to the list, which bypasses add's checks. They
					// were already checked when first added.
					cListX3UserLang.userLangs.add(cx3UserLang);
				}
				return cListX3UserLang;
			}
			
			/// <summary>
			/// Works like sortByCode but orders by label. Arrays.sort on objects is stable, so
			/// entries with equal labels keep their relative order.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 77, 98, 109, 237, 69, 109, 127, 16 })]
			public virtual global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang sortByLabel()
			{
				// Sorting works on a copy. This list keeps its order, and the new list shares the
				// same entry objects.
				object[] sorted = userLangs.toArray();
				global::java.util.Arrays.sort(sorted, new CListX3FldrLang.CListX3UserLang.LabelComparer(this));
				global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang cListX3UserLang = new global::evtarix.x3.lang.CListX3FldrLang.CListX3UserLang(
					connexionLang);
				for (int i = 0; i < sorted.Length; i = checked(i + 1))
				{
					global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang cx3UserLang = (global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)sorted[i];
					// Entries are added straight to the list, which bypasses add's checks. They
					// were already checked when first added.
					cListX3UserLang.userLangs.add(cx3UserLang);
				}
				return cListX3UserLang;
			}
			
			/// <summary>
			/// Gives the .NET ToString the same text that toStringDescr writes into a fresh
			/// builder.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(283)]
			public override string ToString()
			{
				return toStringDescr(null).toString();
			}
			
			/// <summary>
			/// Comparator for sortByCode; it reads each entry's x3Lang field directly.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/lang/Object;>;")]
			[global::IKVM.Attributes.EnclosingMethod(null, "sortByCode", "()Levtarix.x3.lang.CListX3FldrLang$CListX3UserLang;")]
			internal class CodeComparer : global::System.Object, global::java.util.Comparator
			{
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				internal CListX3FldrLang.CListX3UserLang owner;
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(250)]
				internal CodeComparer(CListX3FldrLang.CListX3UserLang owner)
				{
					this.owner = owner;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(252)]
				public virtual int compare(object o1, object o2)
				{
					// Codes are compared by String.compareTo, character by character, so "DEU"
					// sorts before "ENG".
					return global::java.lang.String.instancehelper_compareTo(
						((global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)o1).x3Lang,
						((global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)o2).x3Lang);
				}
				
				/// <summary>
				/// As in CFldrLangCmp, this member and the others down to equals pass this
				/// comparator and their arguments to static helpers on java.util.Comparator.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a)
				{
					return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator reversed()
				{
					return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47((global::java.util.Comparator)this);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b)
				{
					return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a, b);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a)
				{
					return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a)
				{
					return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a)
				{
					return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a)
				{
					return global::java.util.Comparator.__nf585929e0bbd59de4c59f838((global::java.util.Comparator)this, a);
				}
				
				bool global::java.util.Comparator.equals(object a)
				{
					return global::java.lang.Object.instancehelper_equals(this, a);
				}
			}
			
			/// <summary>
			/// Comparator for sortByLabel; it reads each entry's label field directly, after the
			/// CX3UserLang constructor has capitalised it.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/lang/Object;>;")]
			[global::IKVM.Attributes.EnclosingMethod(null, "sortByLabel", "()Levtarix.x3.lang.CListX3FldrLang$CListX3UserLang;")]
			internal class LabelComparer : global::System.Object, global::java.util.Comparator
			{
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				internal CListX3FldrLang.CListX3UserLang owner;
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(262)]
				internal LabelComparer(CListX3FldrLang.CListX3UserLang owner)
				{
					this.owner = owner;
				}
				
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(264)]
				public virtual int compare(object o1, object o2)
				{
					// Labels are compared by String.compareTo, so ordering follows character
					// values and ignores locale rules. For example, "Zulu" sorts before "Éire".
					return global::java.lang.String.instancehelper_compareTo(
						((global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)o1).label,
						((global::evtarix.x3.lang.CListX3FldrLang.CX3UserLang)o2).label);
				}
				
				/// <summary>
				/// As in CodeComparer, this member and the others down to equals pass this
				/// comparator and their arguments to static helpers on java.util.Comparator.
				/// </summary>
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator a)
				{
					return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator reversed()
				{
					return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47((global::java.util.Comparator)this);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a, global::java.util.Comparator b)
				{
					return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a, b);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function a)
				{
					return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction a)
				{
					return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction a)
				{
					return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac((global::java.util.Comparator)this, a);
				}
				
				[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
				public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction a)
				{
					return global::java.util.Comparator.__nf585929e0bbd59de4c59f838((global::java.util.Comparator)this, a);
				}
				
				bool global::java.util.Comparator.equals(object a)
				{
					return global::java.lang.Object.instancehelper_equals(this, a);
				}
			}
		}
		
		/// <summary>
		/// One display entry: the upper-case code from add, a locale, and a capitalised label. The
		/// comparators read the code and label fields directly rather than through the getters.
		/// </summary>
		public class CX3UserLang : global::System.Object
		{
			internal string label;
			
			internal string x3Lang;
			
			private global::java.util.Locale locale;
			
			[global::IKVM.Attributes.LineNumberTable(186)]
			public virtual string getX3Lang()
			{
				return x3Lang;
			}
			
			[global::IKVM.Attributes.LineNumberTable(190)]
			public virtual global::java.util.Locale getLocale()
			{
				return locale;
			}
			
			[global::IKVM.Attributes.LineNumberTable(182)]
			public virtual string getLabel()
			{
				return label;
			}
			
			/// <summary>
			/// Internal, so entries are created only within the assembly. In this file, add is the
			/// only place that creates them.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 162, 105, 110, 110, 114, 159, 25, 104, 104 })]
			internal CX3UserLang(string x3Lang, global::java.util.Locale locale, string lbl)
			{
				// A null label falls back to the code. For example, a null label with code "ENG"
				// gives "Eng".
				label = lbl != null ? lbl : x3Lang;
				// An empty label is left as is, because charAt(0) would fail on it.
				if (!global::java.lang.String.instancehelper_isEmpty(label))
				{
					label = global::java.lang.String.instancehelper_toLowerCase(label);
					// Only the first character is upper-cased, after the whole label was
					// lower-cased, so "fRENCH canada" becomes "French canada".
					label = "" + global::java.lang.Character.toUpperCase(global::java.lang.String.instancehelper_charAt(label, 
						0)) + global::java.lang.String.instancehelper_substring(label, 1);
				}
				// The code is stored as given; add passes it already upper-cased.
				this.x3Lang = x3Lang;
				// The locale comes either from add's caller or from getLocaleFromLangId, and it is
				// never null when add creates the entry.
				this.locale = locale;
			}
		}
	}
}
