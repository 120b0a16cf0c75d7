/*
 * Models one delivered piece of work, a correction or an evolution, backed by a DOM element that
 * is read from an XML file or built for writing to one. The newWork factories pick the subclass
 * from the file-name prefix or the element name. Construction then reads the bug number, date and
 * author from the element into fields. validSchema checks the element name against the subclass
 * and counts top-level children whose tag is not a sub-tag. Before saving, getElmtToStore merges
 * the fields back into the element and adds the bugs, bug, development, description and
 * descriptionpub children when they are absent; getFileName derives the file name from the element
 * name and bug number.
 */
using System;
using com.lornetro.util;
using com.lornetro.tracecli;
using org.w3c.dom;
using ikvm.@internal;
using java.lang;
using java.util;

namespace evtarix.x3.history
{
	/// <summary>
	/// <para>
	/// Manage in a XML file , the description of differents Work doing on the compiprise.</para>
	/// 
	/// <br />
	/// This class wrap access to XML file containing information on deliveries made :<br />
	/// the bugs resolved, the dependancies, resources modified...
	/// <para>
	/// Is used when make the presentation of the history :
	/// it is used as a description of the compiprise todo. 
	/// </para><br />
	/// It can also be used to write the item descripted in teh history.<br />
	/// Cant be to extend on more subclasses, for different command tools.
	/// </summary>
	public abstract class CHistoryWork : CHistoryElement, IDescriber, ITraceDescriber
	{
		// --- CONSTANTES PUBLIQUES ------------------------------------------------------

		/* Attribute names : */

		internal const string ATT_AUTHOR = "author";
		internal const string ATT_DATE = "date";
		internal const string ATT_ID = "id";

		// développement déployé
		internal const string ATTD_DATE_BEGIN = "begin_date";

		internal const string ATTD_DATE_END = "end_date";

		

		/// <summary>
		/// Top-level child tag names returned by getSubtags; the same array serves every instance.
		/// </summary>
		internal static string[] WSUBTAGS = new string[] { TAG_DEVELOPMENT, TAG_BUGS, TAG_VOIR, TAG_DESCRIPTION, TAG_SOURCES };

		internal const string LABEL_AUTHOR = "Author";

		/// <summary>
		/// Label under which addDescrInSB and addDescrInTB show the bug number.
		/// </summary>
		internal const string LABEL_BUILD = "Build";
		internal const string LABEL_DATE = "Date";

		/// <summary>
		/// Static counter shared by every work in the process. generateBugNum increments it before
		/// use, so the first generated number is 1101, and it only ever goes up.
		/// </summary>
		private static int sNumBug = 0;

		private const string TAG_BUG = "bug";
		internal const string TAG_BUGS = "bugs";
		public const string TAG_DESCRIPTION = "description";
		internal const string TAG_DESCRIPTIONPUB = "descriptionpub";
		internal const string TAG_DEVELOPMENT = "development";

		public const string TAG_P = "p";

		public const string TAG_BR = "br";

		
		internal const string TAG_SOURCE = "source";
		internal const string TAG_SOURCES = "sources";
		internal const string TAG_VOIR = "voir";

		// -------------------------------------------------------------------------------------------------
		private string pAuthor;

		// -------------------------------------------------------------------------------------------------
		private string pWorkLib;
		/// <summary>
		/// Bug number, read from the first bug element or generated at construction; it forms
		/// getId, the file name and the bug id attribute written on save.
		/// </summary>
		private string pBugNum;
		private string pDate;

		/// <summary>
		/// Text written as p paragraphs inside the bug element on save.
		/// </summary>
		private string pDescr;
		/// <summary>
		/// Written as both begin_date and end_date of the development element.
		/// </summary>
		private string pDevDate;
		/// <summary>
		/// Text written as p paragraphs inside the description element on save.
		/// </summary>
		private string pWorkText;

		// --- CONSTRUCTEURS PUBLICS ---------------------------------------------------------------
		/// <summary>
		/// Build a work from a file.<br />
		/// The file typename determines the class to be instanciated.
		/// <para>
		/// We guess builded scanning the file.
		/// </para>
		/// <br />Its the best access point to build work.
		/// 
		/// </summary>
		/// <param name="aTracer">Trace</param>
		/// <param name="aXmlFile">file to be builded from</param>
		/// <exception cref="java.lang.Exception">In case of error.</exception>
		/// <returns>an instance</returns>
		public static CHistoryWork newWork(ITracer aTracer, CXFileUtf8 aXmlFile)
		{
			CHistoryWork lWork = null;
			// Prefixes are compared case-sensitively. Names produced by getFileName start with the
			// element name and an underscore, e.g. correction_1101.xml, so saved files are matched
			// here.
			if (aXmlFile.getName().StartsWith("correction", StringComparison.Ordinal))
			{
				lWork = new CHistoryCorrection(aTracer, aXmlFile);
			}
			else if (aXmlFile.getName().StartsWith("evolution", StringComparison.Ordinal))
			{
				lWork = new CHistoryEvolution(aTracer, aXmlFile);
			}
			else
			{
				// An unknown prefix is reported through throwErr with the name and absolute path;
				// unlike the element-based factory, this path does not call validSchema.
				throwErr("Can't instanciate an HistoryWork : unknwon prefix of filename (%s - %s)",
		new object[] { aXmlFile.getName(), aXmlFile.getAbsoluteFile() });
			}
			return lWork;
		}

		// -------------------------------------------------------------------------------------------------
		// Constructors

		/// <summary>
		/// Build a "Work" from a XML element put on a target directory.<br />
		/// The element name determines the class to be instanciated.
		/// <br />Its the best access point to build work.
		/// 
		/// </summary>
		/// <param name="aTracer">Trace</param>
		/// <param name="aTargetDir">directory on which file is written to</param>
		/// <param name="aElmt">element to be builded from</param>
		/// <exception cref="java.lang.Exception">In case of error.</exception>
		/// <returns>an instance</returns>
		internal static CHistoryWork newWork(ITracer aTracer, CXFileDir aTargetDir, Element aElmt)
		{
			CHistoryWork lWork = null;
			// Equals is exact, so only the lowercase element names correction and evolution are
			// accepted.
			if (aElmt.getNodeName().Equals("correction"))
			{
				lWork = new CHistoryCorrection(aTracer, aTargetDir, aElmt);
			}
			else if (aElmt.getNodeName().Equals("evolution"))
			{
				lWork = new CHistoryEvolution(aTracer, aTargetDir, aElmt);
			}
			else
			{
				throwErr("Can't instanciate an HistoryWork : unknwon NodeName (%s)", new object[] { aElmt.getNodeName() });
			}
			// Checks the new work's element against its subclass before handing it out; this
			// relies on lWork having been assigned by one of the branches above.
			lWork.validSchema();
			return lWork;
		}

		// -------------------------------------------------------------------------------------------------
		internal CHistoryWork(ITracer aTracer, CXFileDir aTargetDir, Element aElmt) : base(aTracer, aTargetDir, aElmt)
		{
			// The base constructor must have set up the element first, since init reads the bug
			// number, date and author from it.
			init(getElmt());
		}

		// -------------------------------------------------------------------------------------------------
		internal CHistoryWork(ITracer aTracer, CXFileUtf8 aFile, string aNodeName) : base(aTracer, aFile, aNodeName)
		{
			init(getElmt());
		}

		// ------------------------------------------------------------------------------------------------------
		internal override int validSchema()
		{
			Element lElmt = getElmt();

			// getWorkElmtName comes from each subclass, so an element built with the wrong
			// subclass is reported here.
			if (!lElmt.getNodeName().Equals(getWorkElmtName()))
			{
				throwErr("The NodeName of the [%s] doe'nt match with the CHistoryWork subclass  [%s].",
		new object[] { lElmt.getNodeName(), this.GetType().Name });
			}

			// Parcours des enfants de premier niveau : décompte des élements de type inconnu.
			pNbRemovedNodes = 0;
			// Walks only direct child elements; the count is reset just above, so a repeated call
			// starts from zero.
			Element lChildElmt = CXDomUtils.getFirstChildElmt(lElmt);
			while (lChildElmt != null)
			{
				Element lElmtToRemove = (isSubTag(lChildElmt) ? null : lChildElmt);
				// The next sibling is fetched before the current element is handled, so the walk
				// does not depend on the current element staying in the tree.
				lChildElmt = CXDomUtils.getFirstSiblingElmt(lChildElmt);
				if (lElmtToRemove != null)
				{
					// Each element is traced only when debug tracing is on, but the count grows
					// either way; the result is the number of children whose tag is not a sub-tag.
					if (getTracer().isTraceDebugOn())
					{
						traceremoveElmt(lElmtToRemove);
					}
					pNbRemovedNodes++;
				}
			}
			return pNbRemovedNodes;
		}

		// ======================================================================================================
		// Génération de numéros.
		// ======================================================================================================

		// -------------------------------------------------------------------------------------------------
		private static string generateBugNum()
		{
			sNumBug ++;
			// Example: with sNumBug at 0 the call sets it to 1 and returns 1101; the next call
			// returns 1102.
			return java.lang.String.valueOf(1100+sNumBug);
		}

		// ------------------------------------------------------------------------------------------------------
		internal abstract string getWorkElmtName();

		// -------------------------------------------------------------------------------------------------
		private void init(Element aElmt)
		{
			// Runs from both constructors. DOM getAttribute gives an empty string for a missing
			// date or author, so those fields become empty rather than null.
			setBugNum(readBugNum(aElmt));
			setDate(aElmt.getAttribute(ATT_DATE));
			setAuthor(aElmt.getAttribute(ATT_AUTHOR));
		}

		// ------------------------------------------------------------------------------------------------------
		public virtual string getDate()
		{
			return pDate;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual string getBugNum()
		{
			return pBugNum;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual string getAuthor()
		{
			return pAuthor;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual string getDescription()
		{
			return pDescr;
		}

		// -------------------------------------------------------------------------------------------------
		private void addTextContext(Element aElmt, string aText)
		{
			// Null or empty text adds nothing.
			if (aText != null && aText.Length > 0)
			{
				// StringTokenizer skips empty tokens, so text with lines a, an empty line and b
				// yields two p elements, a and b; a carriage return before a newline stays in the
				// text. Existing p children are kept, and each call appends new ones.
				StringTokenizer lTokenizer = new StringTokenizer(aText, "\n");
				while (lTokenizer.hasMoreTokens()) {
					// The tag is written literally and equals TAG_P.
					Element lElmt = getDom().createElement("p");
					aElmt.appendChild(lElmt);
					lElmt.setTextContent(lTokenizer.nextToken());
				}
			}
		}

		// -------------------------------------------------------------------------------------------------
		public virtual string getWorkText()
		{
			return pWorkText;
		}

		// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Returns the devDate.
		/// </summary>
		/// <returns>
		/// string
		/// </returns>
		public virtual string getDevDate()
		{
			return pDevDate;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual string getWorkLib()
		{
			return pWorkLib;
		}

		// -------------------------------------------------------------------------------------------------
		private Element getBugsElmt(Element aWorkElmt)
		{
			// Reuses the first direct bugs child or appends a new one at the end of the work
			// element.
			Element lElmt = CXDomUtils.getFirstChildElmtByTag(aWorkElmt, TAG_BUGS);
			if (lElmt == null)
			{
				lElmt = getDom().createElement(TAG_BUGS);
				aWorkElmt.appendChild(lElmt);
			}
			return lElmt;
		}

		// -------------------------------------------------------------------------------------------------
		private Element getBugElmt(Element aBugsElmt)
		{
			Element lElmt = CXDomUtils.getFirstChildElmtByTag(aBugsElmt, TAG_BUG);
			if (lElmt == null)
			{
				lElmt = getDom().createElement(TAG_BUG);
				aBugsElmt.appendChild(lElmt);
			}

			// An existing id is kept; only an empty one takes the current bug number, which
			// readBugNum finds again on the next load, so the number stays the same across save
			// and reload.
			if (lElmt.getAttribute(ATT_ID).Length == 0)
			{
				lElmt.setAttribute(ATT_ID, getBugNum());
			}
			// The description is added as paragraphs every time this runs.
			addTextContext(lElmt, getDescription());
			return lElmt;
		}



		// -------------------------------------------------------------------------------------------------
		private Element getDevelopmentElmtToStore(Element aWorkElmt)
		{
			// Lecture lElmt existant.
			Element lElmt = CXDomUtils.getFirstChildElmtByTag(aWorkElmt, TAG_DEVELOPMENT);

			// Creation si pas de lElmt.
			if (lElmt == null)
			{
				lElmt = getDom().createElement(TAG_DEVELOPMENT);
				aWorkElmt.appendChild(lElmt);
			}
			// Both dates are overwritten with the same dev date on every save, unlike the work
			// attributes, which are filled only when empty.
			lElmt.setAttribute(ATTD_DATE_BEGIN, getDevDate());
			lElmt.setAttribute(ATTD_DATE_END, getDevDate());
			return lElmt;
		}

		// -------------------------------------------------------------------------------------------------
		private Element getDescrOneElmtToStore(Element aWorkElmt)
		{
			Element lElmt = CXDomUtils.getFirstChildElmtByTag(aWorkElmt, TAG_DESCRIPTION);
			if (lElmt == null)
			{
				lElmt = getDom().createElement(TAG_DESCRIPTION);
				aWorkElmt.appendChild(lElmt);
			}
			// Work text goes into description as paragraphs; descriptionpub, below, is only made
			// to exist and gets no text here.
			addTextContext(lElmt, getWorkText());

			return lElmt;
		}

		// -------------------------------------------------------------------------------------------------
		private Element getDescrTwoElmtToStore(Element aWorkElmt)
		{
			Element lElmt = CXDomUtils.getFirstChildElmtByTag(aWorkElmt, TAG_DESCRIPTIONPUB);
			if (lElmt == null)
			{
				lElmt = getDom().createElement(TAG_DESCRIPTIONPUB);

				aWorkElmt.appendChild(lElmt);
			}
			return lElmt;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual string getId()
		{
			// Example: element evolution with bug number 1102 gives evolution_1102; getFileName
			// and the trace label both build on this.
			StringBuilder lSB = new StringBuilder();
			lSB.append(getElmt().getNodeName());
			lSB.append('_');
			lSB.append(getBugNum());
			return lSB.toString();
		}

		// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Read or generate id.
		/// 
		/// 
		/// </summary>
		private static string readBugNum(Element aElmt)
		{
			// Searches all descendants, not only direct children, and takes the first bug in
			// document order, so a bug nested under bugs is found.
			Element lBugElmt = CXDomUtils.getFirstDescElmtByTag(aElmt, TAG_BUG);
			if (lBugElmt == null)
			{
				return generateBugNum();
			}
			string lBugNum = lBugElmt.getAttribute(ATT_ID);
			// A bug element without an id attribute also leads to a generated number.
			if (lBugNum == null || lBugNum.Length == 0)
			{
				return generateBugNum();
			}
			// Spaces become hyphens, e.g. FX 204 gives FX-204, so ids and file names built from
			// the number contain no spaces.
			return lBugNum.Replace(' ', '-');
		}

		// -------------------------------------------------------------------------------------------------
		public virtual void setBugNum(string aBugNum)
		{
			pBugNum = aBugNum;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual void setDate(string aDate)
		{
			pDate = aDate;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual void setAuthor(string aAuthor)
		{
			pAuthor = aAuthor;
		}

		// -------------------------------------------------------------------------------------------------
		/// <exception cref="java.lang.Exception">If an error occurs in base directory managment</exception>
		private void traceremoveElmt(Element aElmtToBeRemoved)
		{
			// Labels the trace with this work's id and author.
			base.traceremoveElmt(CStringFacilities.toStringDescr(getId(), getAuthor()), 78, aElmtToBeRemoved);
		}

		// ======================================================================================================
		// More builders
		// ======================================================================================================

		// ------------------------------------------------------------------------------------------------------

		/// <summary>
		/// Build a work from a file.<br />
		/// Its the best access point to build work.
		/// 
		/// </summary>
		/// <param name="aXmlFile">file to be builded from</param>
		/// <exception cref="java.lang.Exception">In case of error.</exception>
		/// <returns>an instance</returns>
		public static CHistoryWork newWork(CXFileUtf8 aXmlFile)
		{
			// Same as the traced factory, but with the shared null tracer, so nothing is traced.
			return newWork(CTracerNull.getInstance(), aXmlFile);
		}

		// -------------------------------------------------------------------------------------------------
		public virtual void setBugLib(string aBugLib)
		{
			// Stores into pWorkLib, which getElmtToStore writes as the work element's id attribute
			// when that attribute is empty.
			pWorkLib = aBugLib;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual void setDescription(string aDescr)
		{
			pDescr = aDescr;
		}

		// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Sets the DevDate.
		/// </summary>
		/// <param name="aDevDate">the devDate to set</param>
		public virtual void setDevDate(string aDevDate)
		{
			pDevDate = aDevDate;
		}

		// -------------------------------------------------------------------------------------------------
		public virtual void setWorkText(string aText)
		{
			pWorkText = aText;
		}

		// ------------------------------------------------------------------------------------------------------
		public override int getLengthOfDescr()
		{
			// Initial capacity of the builder used by toStringDescr.
			return 256;
		}

		// ------------------------------------------------------------------------------------------------------
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Shows the date and, under the Build label, the bug number; the author is left out
			// here but included by addDescrInTB.
			CStringFacilities.addInStringDescr(aSB, LABEL_DATE, getDate());
			CStringFacilities.addInStringDescr(aSB, LABEL_BUILD, getBugNum());
			return aSB;
		}

		// -------------------------------------------------------------------------------------------------
		public override string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		} // toString
		// -------------------------------------------------------------------------------------------------

		internal virtual void convertToWork()
		{
		}

		// ------------------------------------------------------------------------------------------------------
		// Traces
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LABEL_DATE, new string[] { getDate() });
			aTB.appendDescr(LABEL_BUILD, new string[] { getBugNum() });
			aTB.appendDescr(LABEL_AUTHOR, new string[] { getAuthor() });
			return aTB;
		}

		// ------------------------------------------------------------------------------------------------------
		protected internal override Element getElmtToStore()
		{
			// Works on the live element, not a copy. Attributes already present are kept, so
			// values read from the file win over the fields, and only empty ones are filled.
			Element lElmt = getElmt();
			if (lElmt.getAttribute(ATT_DATE).Length == 0)
			{
				lElmt.setAttribute(ATT_DATE, getDate());
			}
			if (lElmt.getAttribute(ATT_AUTHOR).Length == 0)
			{
				lElmt.setAttribute(ATT_AUTHOR, getAuthor());
			}
			if (lElmt.getAttribute(ATT_ID).Length == 0)
			{
				// The work element's id attribute takes pWorkLib, while the bug child's id takes
				// the bug number.
				lElmt.setAttribute(ATT_ID, getWorkLib());
			}

			// Children are ensured in this order, and missing ones are appended after any existing
			// children, so on a fresh element they appear as bugs, development, description,
			// descriptionpub.
			Element lBugsElmt = getBugsElmt(lElmt);
			getBugElmt(lBugsElmt);
			getDevelopmentElmtToStore(lElmt);
			getDescrOneElmtToStore(lElmt);
			getDescrTwoElmtToStore(lElmt);

			
			return lElmt;
		}

		// ------------------------------------------------------------------------------------------------------
		internal override string getFileName()
		{
			StringBuilder lSB = new StringBuilder();
			lSB.append(getId());
			lSB.append(".xml");
			return lSB.toString();
		}

		// ------------------------------------------------------------------------------------------------------
		internal override string[] getSubtags()
		{
			// Returns the shared static array itself, not a copy.
			return WSUBTAGS;
		}

	}
}
