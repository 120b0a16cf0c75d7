/*
 * Console tester that turns typed command words into XML exercises: formatting a file, SAX and DOM
 * parsing of resource-bundle samples, building a nested reply document, and splitting, cleaning,
 * loading and searching history XML files under a relative FILES directory. The base tester passes
 * each command to monitorCommand, which dispatches on the command word and hands the remaining
 * tokenizer to one display method that reads its own optional arguments. Each display method
 * catches its own exceptions and reports the outcome through a prompt, so one failing command does
 * not end the session. The history commands share state: load keeps the loaded deliveries in
 * pHistoryDelivries, and search fails until a load has succeeded.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.util.xml;
using evtarix.x3.history;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
namespace com.lornetro.testers.util.xml {
	public class CTesterXml : CConsoleTester {
		[LineNumberTable((ushort) 620)]
		public override string[] getCorrections() { return new string[0]; }
		[LineNumberTable((ushort) 633)]
		public override string getVersion() { return VERSION; }
		[LineNumberTable((ushort) 628)]
		protected internal override string getTraceClientName() { return "XML"; }
		/// <summary>
		/// Arguments pass through unchanged; the config built in initTester reads them later
		/// through getArgs.
		/// </summary>
		[LineNumberTable((ushort) 639)]
		public override string[] initArgs(string[] args) { return args; }
		[LineNumberTable(new byte[] {
			159, 125, 130, 234, 60, 236, 160, 143, 
			232, 159, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"com.lornetro.util.tester.CTesterException"
		})]
		public CTesterXml(string[] aArgs) : base(aArgs) 
		{
			// pHistoryDelivries starts null here, and only a successful load command sets it.
			VERSION = "2008/07/04,20:00:00,000";
			pHistoryDelivries = null;
		}
		[LineNumberTable(new byte[] {
			159, 59, 130, 142, 103, 99, 99, 188, 
			142, 103, 100, 100, 222
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"java.lang.Exception"
		})]
		private CHistorySelector buildSelectorFromId(string aSelectorId)
		{
			// Canned selectors for the search command, matched as whole strings: "2" gives a find
			// on a fixed text and "3" a list with GREATER_OR_EQUAL on a fixed value. Every other
			// id, including "1" or "12", falls through to select all. These cases must stay in
			// step with the help lines written in buildHelp.
			if (aSelectorId.Equals("2"))
			{
				return new CHistorySelector(pTracer, EHistoryKindOfSelection.KOS_FIND, EHistorySelectionOperator.UNDEFINED, "Admin AND impossible", false, true);
			}
			if (aSelectorId.Equals("3"))
			{
				return new CHistorySelector(pTracer, EHistoryKindOfSelection.KOS_LIST, EHistorySelectionOperator.GREATER_OR_EQUAL, "159001300", false, true);
			}
			return new CHistorySelector(pTracer, EHistoryKindOfSelection.KOS_ALL, EHistorySelectionOperator.UNDEFINED, "", false, true);
		}
		[LineNumberTable(new byte[] {
			159, 64, 130, 136, 103, 105, 141, 103, 
			105, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"java.lang.Exception"
		})]
		private CHistorySelector buildSelectorFromST(string aKosLib, StringTokenizer aST)
		{
			// Tokens after the kind are consumed in order: first an optional operator, then an
			// optional value. A missing operator defaults to GREATER_OR_EQUAL and a missing value
			// to the same fixed value used by selector "3". For "search list X", the operator is
			// parsed from X and the value stays the default.
			EHistoryKindOfSelection kindOfSelection = EHistoryKindOfSelection.getSelectionOperator(aKosLib);
			EHistorySelectionOperator selectionOperator = EHistorySelectionOperator.GREATER_OR_EQUAL;
			if (aST.hasMoreTokens())
			{
				selectionOperator = EHistorySelectionOperator.getSelectionOperator(aST.nextToken());
			}
			string value = "159001300";
			if (aST.hasMoreTokens())
			{
				value = aST.nextToken();
			}
			return new CHistorySelector(pTracer, kindOfSelection, selectionOperator, value, false, true);
		}
		[LineNumberTable(new byte[] {
			159, 70, 162, 108, 105, 136, 159, 13, 
			146, 141, 136, 127, 17
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"java.lang.Exception"
		})]
		private void saveSearch(CHistorySelector aSelector, CXDomUtils aDomUtils)
		{
			// The output directory is created on first use, so later searches write into an
			// existing tree.
			CXFileDir cXFileDir = new CXFileDir(".\\FILES\\search");
			if (!cXFileDir.exists())
			{
				cXFileDir.createHierarchy();
			}
			// The file is named after the selector's kind label, so two searches of the same kind
			// target the same file.
			CXFileUtf8 cXFileUtf = new CXFileUtf8(cXFileDir, new StringBuilder().append(aSelector.getKosLib()).append(".xml").toString());
			addLineDescr("Search result file", cXFileUtf.getAbsolutePath());
			string xml = CHistoryElement.toXmlIndented(aDomUtils.getRootElmt());
			cXFileUtf.writeAll(xml);
			// Both sizes are shown because the UTF-8 byte count can exceed the character count
			// once non-ASCII text appears.
			addLineFormated("Search result size [%,d]chars  [%,d]bytes", new object[] { Integer.valueOf(xml.Length), Long.valueOf(cXFileUtf.length()) });
		}
		[LineNumberTable(new byte[] {
			158, 249, 66, 105, 159, 6, 141, 103, 
			104, 142, 103, 136, 147, 106, 105, 115, 
			103, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"java.lang.Exception"
		})]
		private void doParse(CXFileText aFile)
		{
			// A missing file aborts before any output. The exception propagates to the calling
			// display method, which reports KO.
			if (!aFile.exists())
			{
				string message = java.lang.String.format("Fichier innexistant", new object[] { aFile.getAbsolutePath() });
				throw new java.lang.Exception(message);
			}
			CXmlFormater cXmlFormater = new CXmlFormater(pTracer);
			addLineSep();
			string fileText = aFile.readAll();
			// The formatted text is shown first. The same raw text is then parsed again with a SAX
			// handler that writes back through this tester.
			addLine(cXmlFormater.format(fileText));
			addLineSep();
			CXmlSaxHandlerTester handler = new CXmlSaxHandlerTester(this);
			// The parser's boolean result is reduced to 1 or 0 and turned back into true or false
			// for display.
			int parsed = new CXmlParser(pTracer, handler).parse(fileText) ? 1 : 0;
			addLineSep(10);
			addLineDescr("parsing", java.lang.String.valueOf(parsed != 0));
			addLineSep();
			// Prompting OK here means displayParseX3World needs no success prompt of its own.
			addLineAndPrompt(1, "OK");
		}
		[LineNumberTable(new byte[] {
			159, 100, 130, 140, 163, 135, 105, 104, 
			109, 100, 163, 105, 105, 174, 157, 138, 
			138, 142, 100, 168, 223, 6, 3, 99, 
			143, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayFormat(StringTokenizer aST)
		{
			StringBuilder stringBuilder = new StringBuilder(1024);
			// htmlStyle acts as a flag: 1 asks the formatter for HTML output, and 0 leaves its
			// default style.
			int htmlStyle = 0;
			try
			{
				string fileName = "OAUS.xsd";
				// The first token is either "html" in any case, which keeps the default file
				// OAUS.xsd, or a file name. A second token only re-decides the style and can clear
				// it. So "format a.xml html" formats ./FILES/test_xml/a.xml as HTML, while "format
				// html x" ends up in plain style on OAUS.xsd.
				if (aST.hasMoreTokens())
				{
					string token = aST.nextToken();
					htmlStyle = (string.Equals(token, "html", StringComparison.OrdinalIgnoreCase) ? 1 : 0);
					if (htmlStyle == 0)
					{
						fileName = token;
					}
				}
				if (aST.hasMoreTokens())
				{
					string token = aST.nextToken();
					htmlStyle = (string.Equals(token, "html", StringComparison.OrdinalIgnoreCase) ? 1 : 0);
				}
				string filePath = new StringBuilder().append("./FILES/test_xml/").append(fileName).toString();
				CXFileUtf8 cXFileUtf = new CXFileUtf8(filePath);
				string fileText = cXFileUtf.readAll();
				CXmlFormater cXmlFormater = new CXmlFormater(pTracer);
				if (htmlStyle != 0)
				{
					cXmlFormater.setHtmlStyle();
				}
				// Output and any error text collect in one buffer, so a single prompt shows either
				// the formatted file or the exception.
				stringBuilder.append(cXmlFormater.format(fileText));
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				stringBuilder.append(CException.eInString(e));
			}
			addLineAndPrompt(1, stringBuilder.toString());
		}
		[LineNumberTable(new byte[] {
			159, 18, 98, 173, 113, 109, 108, 119, 
			108, 110, 140, 136, 148, 139, 147, 255, 
			2, 69, 227, 60, 131, 105, 173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayParseSax(StringTokenizer aST)
		{
			CXmlFormater cXmlFormater = new CXmlFormater(pTracer);
			try
			{
				// Samples come from the XmlSamples resource bundle, looked up with the caller id
				// returned by getCallerID.
				ResourceBundle bundle = ResourceBundle.getBundle("com.lornetro.testers.util.xml.XmlSamples", getCallerID());
				string sample = bundle.getString("SAMPLE1");
				addLine("==================================================================");
				// Breaking between adjacent tags gives a rough one-tag-per-line view of the raw
				// sample, to compare with the formatter's output below.
				addLine(sample.Replace("><", ">\n<"));
				addLine("==================================================================");
				addLine(cXmlFormater.format(sample));
				addLine("==================================================================");
				CXmlSaxHandlerTester handler = new CXmlSaxHandlerTester(this);
				int parsed = new CXmlParser(pTracer, handler).parse(sample) ? 1 : 0;
				addLineDescr("parsing", java.lang.String.valueOf(parsed != 0));
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 46, 162, 172, 103, 137, 173, 113, 
			149, 142, 147, 144, 167, 118, 135, 111, 
			122, 135, 111, 127, 20, 135, 111, 122, 
			154, 135, 111, 122, 135, 127, 2, 135, 
			121, 122, 167, 121, 115, 144, 118, 167, 
			145, 240, 70, 118, 167, 153, 105, 118, 
			251, 70, 227, 61, 131, 143, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayParseDom(StringTokenizer aST)
		{
			// Only exceptions are appended to this buffer; normal output goes straight through
			// addLine, so on success the final prompt carries an empty string.
			StringBuilder stringBuilder = new StringBuilder(1024);
			try
			{
				string sampleKey = "DEFPOOL";
				if (aST.hasMoreTokens())
				{
					// The key is upper-cased, so "dom defpool" and "dom DEFPOOL" select the same
					// bundle entry. An unknown key makes getString throw, and the error lands in
					// the buffer.
					sampleKey = aST.nextToken().ToUpper();
				}
				ResourceBundle bundle = ResourceBundle.getBundle("com.lornetro.testers.util.xml.XmlSamples", getCallerID());
				// The bundle text uses '§' as a line separator, which is replaced by real newlines
				// before parsing.
				string sampleXml = bundle.getString(sampleKey).Replace('§', '\n');
				CXmlFormater cXmlFormater = new CXmlFormater(pTracer);
				CLDomParser cLDomParser = new CLDomParser(pTracer);
				StringReader sampleReader = new StringReader(sampleXml);
				CLDomDocument cLDomDocument = cLDomParser.parse(sampleReader);
				addLineSep();
				addLine(1, cXmlFormater.format(cLDomDocument.serialize()));
				addLineSep();
				// Each lookup below prints "notfound" when nothing matches instead of failing, so
				// missing sample content still lets the remaining steps run.
				CLDomElement element = cLDomDocument.getFirstElementById("EXPLOIT01");
				addLine(1, (element == null) ? "notfound" : element.toStringDescr());
				addLineSep();
				CLDomNodeList elementsByTagName = cLDomDocument.getElementsByTagName("chanel");
				addLine(1, (elementsByTagName == null) ? "notfound" : new StringBuilder().append("NbNodes=").append(elementsByTagName.getLength()).toString());
				addLineSep();
				element = cLDomDocument.getFirstElementByTagName("initsize");
				addLine(1, (element == null) ? "notfound" : element.toStringDescr());
				addLine(1, (element == null) ? "notfound" : element.getTextValue());
				addLineSep();
				element = cLDomDocument.getFirstElementByTagName("trace");
				addLine(1, (element == null) ? "notfound" : element.toStringDescr());
				addLineSep();
				addLine(1, (element == null) ? "" : cXmlFormater.format(element.serialize()));
				addLineSep();
				element = cLDomDocument.getFirstElementByTagNameAndAttr("chanel", "name", "grp");
				addLine(1, (element == null) ? "notfound" : element.toStringDescr());
				addLineSep();
				sampleXml = bundle.getString("DEFONEENTRIES").Replace('§', '\n');
				CLDomParser entriesParser = new CLDomParser(pTracer);
				StringReader entriesReader = new StringReader(sampleXml);
				CLDomDocument entriesDocument = entriesParser.parse(entriesReader);
				addLine(1, cXmlFormater.format(entriesDocument.serialize()));
				addLineSep();
				// The second document's root is imported into the first document before being
				// appended under the first root. The next serialization then shows it nested
				// there.
				CLDomNode importedNode = cLDomDocument.importNode(entriesDocument.getDocumentElement());
				cLDomDocument.getDocumentElement().appendChild(importedNode);
				addLine(1, cXmlFormater.format(cLDomDocument.serialize()));
				addLineSep();
				// Detaching the matched entries element removes it from the tree, and the
				// following serialization shows the document without it. When nothing matches, the
				// call on null throws into the catch below.
				element = cLDomDocument.getFirstElementByTagNameAndAttr("entries", "id", "EXPLOIT01");
				element.detachMe();
				addLine(1, cXmlFormater.format(cLDomDocument.serialize()));
				addLineSep();
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				stringBuilder.append(CException.eInString(e));
			}
			addLineAndPrompt(1, stringBuilder.toString());
		}
		[LineNumberTable(new byte[] {
			159, 116, 66, 173, 113, 109, 110, 140, 
			231, 71, 110, 110, 114, 110, 110, 138, 
			110, 114, 139, 110, 110, 110, 139, 110, 
			114, 105, 139, 108, 109, 108, 105, 111, 
			140, 106, 148, 140, 127, 0, 148, 140, 
			255, 2, 69, 227, 60, 131, 105, 173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayBuildPortalReply(StringTokenizer aST)
		{
			CXmlFormater cXmlFormater = new CXmlFormater(pTracer);
			try
			{
				ResourceBundle bundle = ResourceBundle.getBundle("com.lornetro.testers.util.xml.XmlSamples", getCallerID());
				string portalXml = bundle.getString("X3PORTAL");
				addLine(cXmlFormater.format(portalXml));
				addLine("==================================================================");
				// Builds a reply by hand: an spgm root carrying error attributes, a resu child
				// typed NULL, and a param child holding a second resu typed CLOB.
				CLDomDocument cLDomDocument = new CLDomDocument();
				CLDomElement spgmElement = cLDomDocument.createElement("spgm");
				spgmElement.setAttribute("errt", 0);
				spgmElement.setAttribute("errp", "@SUPERV.TRT/SUBAPSUTI$adx");
				spgmElement.setAttribute("errn", 0);
				spgmElement.setAttribute("errl", 0);
				cLDomDocument.appendChild(spgmElement);
				CLDomElement resuElement = cLDomDocument.createElement("resu");
				resuElement.setAttribute("typ", "NULL");
				spgmElement.appendChild(resuElement);
				CLDomElement paramElement = cLDomDocument.createElement("param");
				paramElement.setAttribute("num", 2);
				paramElement.setAttribute("poste", 0);
				spgmElement.appendChild(paramElement);
				// resuElement is reused for the inner CLOB node; the first resu stays attached to
				// spgm.
				resuElement = cLDomDocument.createElement("resu");
				resuElement.setAttribute("typ", "CLOB");
				// Wrapping the portal sample as CDATA keeps its markup as text instead of turning
				// it into child elements.
				resuElement.setCData(portalXml);
				paramElement.appendChild(resuElement);
				addLine("==================================================================");
				addLine(cLDomDocument.dump());
				addLine("==================================================================");
				// The same serialized text is read back twice, once through the org.w3c.dom route
				// of CDomFacilities and once through CLDomParser. The three formatted outputs can
				// then be compared as a round trip.
				string xml = cLDomDocument.serialize();
				addLine(cXmlFormater.format(xml));
				addLine("==================================================================");
				Document document = CDomFacilities.getDocument(xml);
				addLine(cXmlFormater.format(CDomFacilities.toXml(document)));
				addLine("==================================================================");
				CLDomParser cLDomParser = new CLDomParser(pTracer);
				StringReader xmlReader = new StringReader(xml);
				CLDomDocument newDomDocument = cLDomParser.parse(xmlReader);
				addLine(cXmlFormater.format(newDomDocument.serialize()));
				addLine("==================================================================");
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 9, 66, 103, 103, 141, 255, 0, 
			70, 227, 60, 130, 104, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayParseX3World(StringTokenizer aST)
		{
			try
			{
				// The backslash path is relative to the working directory; doParse throws if the
				// file is absent, and the catch reports KO.
				string path = ".\\FILES\\x3world.xml";
				addLineSep();
				addLineDescr("Path", path);
				doParse(new CXFileText(path));
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 23, 130, 103, 103, 141, 141, 255, 
			0, 69, 227, 60, 130, 104, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayParseHistory(StringTokenizer aST)
		{
			try
			{
				string path = ".\\FILES\\history.xml";
				addLineSep();
				addLineDescr("Path", path);
				doParse(new CXFileText(path));
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 4, 130, 103, 105, 136, 103, 103, 
			127, 7, 109, 141, 153, 105, 152, 108, 
			141, 255, 2, 69, 227, 60, 131, 105, 
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displaySplitHistory(StringTokenizer aST)
		{
			try
			{
				// An optional token names the history file without its extension: "split old"
				// reads .\FILES\old.xml, and with no token .\FILES\history.xml is used.
				string historyName = "history";
				if (aST.hasMoreTokens())
				{
					historyName = aST.nextToken();
				}
				string targetPath = ".\\FILES\\split";
				addLineSep();
				string historyPath = new StringBuilder().append(".\\FILES\\").append(historyName).append(".xml").toString();
				addLineDescr("HistoryPath", historyPath);
				addLineDescr("TargetPath", targetPath);
				// The spliter is given the target directory and the source file, and split returns
				// a DOM wrapper whose XML length is reported.
				CHistorySpliter cHistorySpliter = new CHistorySpliter(getTracer(), new CXFileDir(targetPath), new CXFileText(historyPath));
				CXDomUtils cXDomUtils = cHistorySpliter.split();
				addLineDescr("Xml size", cXDomUtils.toXml().Length);
				addLine("Spliter infos:");
				addLine(cHistorySpliter.toStringDescr());
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 88, 162, 103, 103, 103, 109, 141, 
			147, 141, 104, 151, 141, 108, 173, 136, 
			255, 2, 69, 227, 60, 131, 105, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayLoadHistory(StringTokenizer aST)
		{
			try
			{
				string splitPath = "FILES\\split";
				string mergePath = "FILES\\merge";
				addLineSep();
				addLineDescr("SourcePath", splitPath);
				addLineDescr("SourcePath", mergePath);
				// Deliveries are loaded from the split directory plus the merge directory added as
				// a second source, then saved under the name history-loaded.
				CHistoryDelivries cHistoryDelivries = new CHistoryDelivries(getTracer(), new CXFileDir(splitPath));
				cHistoryDelivries.addSource(new CXFileDir(mergePath));
				CXDomUtils cXDomUtils = cHistoryDelivries.load();
				addLineDescr("Xml size", cXDomUtils.toXml().Length);
				cHistoryDelivries.save("history-loaded");
				addLine("Delivries infos:");
				addLine(cHistoryDelivries.toStringDescr());
				// The deliveries are stored only after load and save succeed, so a failed load
				// leaves any earlier deliveries in place for search.
				pHistoryDelivries = cHistoryDelivries;
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 79, 162, 105, 145, 108, 105, 200, 
			111, 139, 170, 141, 142, 137, 254, 69, 
			227, 60, 131, 105, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displaySearchHistory(StringTokenizer aST)
		{
			try
			{
				// Search works on deliveries kept by a previous load command; without one it
				// throws, and the catch reports KO.
				if (pHistoryDelivries == null)
				{
					string message = "pHistoryDelivries not loaded !";
					throw new java.lang.Exception(message);
				}
				// With no argument, the label of the all kind is used as the selection.
				string selection = EHistoryKindOfSelection.KOS_ALL.getLib();
				if (aST.hasMoreTokens())
				{
					selection = aST.nextToken();
				}
				// Dispatch on the first character: a leading digit picks a canned selector by id
				// ("1", "2", "3"), anything else is read as a selection kind followed by an
				// optional operator and value. selection[0] assumes a non-empty token, which holds
				// because StringTokenizer never returns empty tokens.
				CHistorySelector selector = (Character.isDigit(selection[0]) ? buildSelectorFromId(selection) : buildSelectorFromST(selection, aST));
				// The selector description is printed before searching, so it is visible even if
				// the search fails.
				addLine(selector.toStringDescr());
				CXDomUtils domUtils = pHistoryDelivries.search(selector);
				// The result is written to a file by saveSearch rather than printed in full.
				saveSearch(selector, domUtils);
				addLineAndPrompt("OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 52, 162, 103, 103, 103, 109, 141, 
			153, 104, 141, 255, 2, 69, 227, 60, 
			131, 105, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void displayCleanHistory(StringTokenizer aST)
		{
			try
			{
				string historyPath = ".\\FILES\\history.xml";
				string targetPath = ".\\FILES\\split";
				addLineSep();
				addLineDescr("HistoryPath", historyPath);
				addLineDescr("TargetPath", targetPath);
				CHistorySpliter cHistorySpliter = new CHistorySpliter(getTracer(), new CXFileDir(targetPath), new CXFileText(historyPath));
				// This uses the same fixed history and split paths as a split with no argument,
				// and reports the count returned by cleanTargetDir.
				int cleanedCount = cHistorySpliter.cleanTargetDir();
				addLineDescr("NbCleaned", cleanedCount);
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLine(e);
				addLineAndPrompt(1, "KO");
			}
		}
		[LineNumberTable(new byte[] {
			159, 128, 98, 254, 70, 227, 59, 130, 
			112, 113, 135
		})]
		public static void main(string[] args)
		{
			try
			{
				// The tester is constructed and run inside one try. Any exception, whether from
				// the constructor or the session, prints a message and ends the process with
				// status 1.
				CConsoleTester.main(new CTesterXml(args));
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				java.lang.System.@out.println("main(): EXCEPTION\n");
				java.lang.System.@out.println(CException.eInString(e));
				java.lang.System.exit(1);
			}
		}
		[LineNumberTable(new byte[] {
			159, 122, 98, 104, 116, 116, 148, 151, 
			151, 119, 119, 119, 119, 109, 109, 141, 
			116, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void buildHelp(StringBuilder aHelp)
		{
			// Base help comes first, then one line per command; the search lines describe the
			// canned ids handled by buildSelectorFromId.
			base.buildHelp(aHelp);
			aHelp.append(CMDE_FORMAT).append('\n');
			aHelp.append(CMDE_PARSE_SAX).append('\n');
			aHelp.append(CMDE_PARSE_DOM).append('\n');
			aHelp.append(CMDE_PARSEX3WORLD).append("\t: parse X3World\n");
			aHelp.append(CMDE_PARSEHISTORY).append("\t: parse history\n");
			aHelp.append(CMDE_SPLITHISTORY).append("\t: split history\n");
			aHelp.append(CMDE_CLEANHISTORY).append("\t: clean splited history\n");
			aHelp.append(CMDE_LOADHISTORY).append("\t: load history\n");
			aHelp.append(CMDE_SEARCHHISTORY).append("\t: search history [all|list|find [operator [value ]]]\n");
			aHelp.append("\t\t- search \"1\" => KindOfSelection=[all] \n");
			aHelp.append("\t\t- search \"2\" => KindOfSelection=[find] Value=[Admin AND impossible] Case=[false] \n");
			aHelp.append("\t\t- search \"3\" => KindOfSelection=[list] Operator=[>=] Value=[159001300] \n");
			aHelp.append(CMDE_PORTAL).append('\n');
			aHelp.append(CMDE_PATHS).append('\n');
		}
		[LineNumberTable(new byte[] {
			158, 236, 98, 135, 151, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] {
			"com.lornetro.util.CException"
		})]
		public override void initTester()
		{
			// Base initialization runs first, then the XML config is built from the command-line
			// arguments and displayed.
			base.initTester();
			setConfig(new CConfigTesterXml(getArgs()));
			displayConfig();
		}
		[LineNumberTable(new byte[] {
			158, 252, 162, 105
		})]
		public override void disposeTester()
		{
			base.disposeTester();
		}
		[LineNumberTable(new byte[] {
			158, 234, 130, 131, 142, 109, 142, 109, 
			142, 109, 142, 109, 142, 109, 142, 109, 
			142, 106, 142, 106, 142, 106, 142, 234, 
			70, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool monitorCommand(string aCommand, string aLine, StringTokenizer aST)
		{
			// The method returns true when the command matched one of the handlers below and false
			// otherwise, so the caller can tell the command was not handled here.
			bool result = true;
			if (aCommand.Equals(CMDE_FORMAT))
			{
				displayFormat(aST);
			}
			else if (aCommand.Equals(CMDE_PARSE_SAX))
			{
				displayParseSax(aST);
			}
			else if (aCommand.Equals(CMDE_PARSE_DOM))
			{
				displayParseDom(aST);
			}
			else if (aCommand.Equals(CMDE_PORTAL))
			{
				displayBuildPortalReply(aST);
			}
			else if (aCommand.Equals(CMDE_PARSEX3WORLD))
			{
				displayParseX3World(aST);
			}
			else if (aCommand.Equals(CMDE_PARSEHISTORY))
			{
				displayParseHistory(aST);
			}
			else if (aCommand.Equals(CMDE_SPLITHISTORY))
			{
				displaySplitHistory(aST);
			}
			else if (aCommand.Equals(CMDE_LOADHISTORY))
			{
				displayLoadHistory(aST);
			}
			else if (aCommand.Equals(CMDE_SEARCHHISTORY))
			{
				displaySearchHistory(aST);
			}
			else if (aCommand.Equals(CMDE_CLEANHISTORY))
			{
				displayCleanHistory(aST);
			}
			else
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// The caller id is created lazily on the first call and kept in the static field, so every
		/// bundle lookup through this method shares one instance.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new CallerIDImpl();
			}
			return callerID;
		}
		[System.Runtime.CompilerServices.SpecialName]
		private static CallerID callerID;
		private string VERSION;
		/// <summary>
		/// This field is shared between load, which sets it, and search, which reads it; it stays
		/// null until the first successful load.
		/// </summary>
		private CHistoryDelivries pHistoryDelivries;
		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
		/// <summary>
		/// Command words are compared with Equals in monitorCommand, so matching is case-sensitive.
		/// </summary>
		private const string CMDE_CLEANHISTORY = "clean";
		private const string CMDE_FORMAT = "format";
		private const string CMDE_LOADHISTORY = "load";
		private const string CMDE_PARSE_DOM = "dom";
		private const string CMDE_PARSE_SAX = "sax";
		private const string CMDE_PARSEHISTORY = "history";
		private const string CMDE_PARSEX3WORLD = "x3world";
		private const string CMDE_PATHS = "paths";
		private const string CMDE_PORTAL = "portal";
		private const string CMDE_SEARCHHISTORY = "search";
		private const string CMDE_SPLITHISTORY = "split";
	}
}
