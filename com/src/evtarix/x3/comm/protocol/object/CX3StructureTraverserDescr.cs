/*
 * Attaches schema description nodes to the elements of a structure list. XSD documents are
 * gathered first, either from a root name fetched through the retriever or from a document passed
 * to the constructor; analyseDomImport follows every xs:import recursively and stores each newly
 * seen schema in a map keyed by its schemaLocation. initDescrStructure then builds the description
 * root from the root document and that map. traverse() looks up a description for each top-level
 * element by its father, name and name id, while the two-argument traverse sets one given
 * description on every element the list maps to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol.@object.descr;
using IKVM.Attributes;
using java.lang;
using java.net;
using java.util;
using org.w3c.dom;

namespace evtarix.x3.comm.protocol.@object
{
	public class CX3StructureTraverserDescr : CX3StructureTraverser
	{
		private string pFolder;

		private string pSolution;

		/// <summary>
		/// Passed to the retriever on every fetch.
		/// </summary>
		private readonly bool forced;

		/// <summary>
		/// Collects, in order, each element that the two-argument traverse has given a description.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/sage/x3/comm/protocol/object/IX3Element;>;")]
		internal List pSettedElement;

		private string pDomRootName;

		private ITracer pTracer;

		protected internal IDescriptionRetreiver pDomRetriever;

		/// <summary>
		/// Schemas loaded so far, keyed by the name they were fetched under; a key already present
		/// blocks a second load and the recursion into it.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;")]
		private Map pDocumentXSD;

		/// <summary>
		/// The first document handed to analyseDomImport; newDescrStructure builds the description
		/// root from it.
		/// </summary>
		private Document pRootDom;

		private CDescrStructure pDescrRoot;

		[LineNumberTable(new byte[]
		{
			159,
			125,
			65,
			68,
			106,
			108,
			105,
			104,
			105,
			104,
			108,
			136
		})]
		public CX3StructureTraverserDescr(CListOfStructure alistOfstructure, string aDom, string aSolution, string aFolder, IDescriptionRetreiver aRetriever, bool force) : base(alistOfstructure)
		{
			pDocumentXSD = new HashMap();
			pFolder = aFolder;
			pSolution = aSolution;
			pDomRetriever = aRetriever;
			forced = force;
			pSettedElement = new java.util.ArrayList();
			pDomRootName = aDom;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			75,
			130,
			108,
			141,
			105,
			199,
			99,
			116,
			109,
			108,
			106,
			101,
			131
		})]
		public override void traverse()
		{
			// Nothing happens until a description root is set through initDescrStructure or
			// setDescrRoot.
			if (pDescrRoot != null)
			{
				CListOfStructure allStructure = pDescrRoot.getAllStructure();
				if (!allStructure.isMapInitialized())
				{
					// The name map is built once here so that the key lookups in findDescription
					// have entries to find.
					allStructure.createMapFromList();
				}
				int i = 0;
				while (i < getlistOfstructure().getListStructure().size())
				{
					IX3Element ix3Element = (IX3Element)getlistOfstructure().getListStructure().get(i);
					// The match result is not checked: an element with no matching description is
					// left as it was.
					findDescription(allStructure, ix3Element);
					i++;
				}
			}
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			98,
			105,
			136,
			135,
			104,
			99,
			99,
			103,
			103,
			113,
			107,
			148,
			38,
			168,
			109,
			103,
			108,
			105,
			132,
			139,
			232,
			50,
			236,
			87
		})]
		protected internal virtual void analyseDomImport(Document aDom)
		{
			// Only the first call fills the root, so imported schemas never replace it; a null
			// first document leaves the slot open for the next call.
			if (pRootDom == null)
			{
				pRootDom = aDom;
			}
			if (aDom != null)
			{
				Element documentElement = aDom.getDocumentElement();
				string schemaLocation = null;
				Document importedDom = null;
				NodeList elementsByTagName = documentElement.getElementsByTagName("xs:import");
				int i = 0;
				while (i < elementsByTagName.getLength())
				{
					Node item = elementsByTagName.item(i);
					// getElementsByTagName already filters by name, yet the name is checked again,
					// ignoring case, before schemaLocation is read.
					if (item is Element && java.lang.String.instancehelper_equalsIgnoreCase("xs:import", item.getNodeName()))
					{
						schemaLocation = ((Element)item).getAttribute("schemaLocation");
						if (schemaLocation != null && java.lang.String.instancehelper_length(schemaLocation) != 0)
						{
							importedDom = retreiveDom(schemaLocation);
							// Recursion goes only into schemas not yet in the map, so a schema
							// imported twice, or a loop of imports, is analysed once.
							if (importedDom != null && addNewDom(importedDom, schemaLocation))
							{
								analyseDomImport(importedDom);
							}
						}
					}
					i++;
				}
			}
		}

		/// <summary>
		/// Every fetch asks for the ".xsd" extension and passes the stored solution, folder and
		/// forced flag.
		/// </summary>
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(235)]
		protected internal virtual Document retreiveDom(string aFileName)
		{
			// The constructor taking a first document sets no retriever; its imports are then not
			// fetched.
			return pDomRetriever == null ? null : pDomRetriever.getDom(aFileName, ".xsd", pSolution, pFolder, forced);
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			66,
			99,
			111,
			111,
			131
		})]
		protected internal virtual bool addNewDom(Document aDom, string aFileName)
		{
			bool added = false;
			// Returns true only for a name not seen before; an existing entry is kept, not
			// overwritten.
			if (!pDocumentXSD.containsKey(aFileName))
			{
				pDocumentXSD.put(aFileName, aDom);
				added = true;
			}
			return added;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			82,
			98,
			106
		})]
		protected internal virtual void setDescription(IX3Element item, IX3Element wDescr)
		{
			item.setDescrElement(wDescr);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			162,
			103,
			103,
			114,
			114
		})]
		public virtual CDescrStructure newDescrStructure(string sol, string folder)
		{
			// The root schema and all its imports are loaded first, because the structure is built
			// from the root element and the full schema map.
			initRootDom();
			CDescrStructure cDescrStructure = new CDescrStructure(getRootDom().getDocumentElement(), getDocument());
			cDescrStructure.init(getRootDom().getDocumentElement());
			return cDescrStructure;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			88,
			130,
			110,
			111,
			100,
			138
		})]
		protected internal virtual void initRootDom()
		{
			// The root is registered under pDomRootName before its imports are read, so an import
			// naming the root again is not followed.
			Document document = retreiveDom(pDomRootName);
			addNewDom(document, pDomRootName);
			if (document != null)
			{
				analyseDomImport(document);
			}
		}

		[LineNumberTable(205)]
		public virtual Document getRootDom()
		{
			return pRootDom;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;")]
		[LineNumberTable(197)]
		public virtual Map getDocument()
		{
			return pDocumentXSD;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			98,
			104,
			104,
			103,
			106,
			109,
			110,
			148,
			173,
			141,
			159,
			34,
			98,
			127,
			23,
			108,
			204,
			112,
			105,
			195,
			149,
			107,
			159,
			15,
			127,
			8,
			216,
			113,
			106,
			195
		})]
		protected internal virtual bool findDescription(CListOfStructure wListOf, IX3Element item)
		{
			string elementName = item.getElementName();
			string elementNameId = item.getElementNameId();
			string fatherName = "";
			if (item.getFather() != null && item.getFather().getElementName() != null)
			{
				if (item.getFather() is CX3StructureTab)
				{
					// For an element whose father is a tab, the tab's own father supplies the key
					// prefix, in line with tabs taking their identity from their father.
					fatherName = item.getFather().getFather().getElementName();
				}
				else
				{
					fatherName = item.getFather().getElementName();
				}
			}
			// The most specific key, "father-name-nameid", is tried first, e.g. father "ORDER",
			// name "LINE" and id "NUM" give "ORDER-LINE-NUM". Only the first candidate under that
			// key is tested, and it must also share the element's father.
			if (elementName != null && elementNameId != null && wListOf.getMapstructure().get(fatherName + "-" + elementName + "-" + elementNameId) != null)
			{
				IX3Element idMatch = (IX3Element)((List)wListOf.getMapstructure().get(fatherName + "-" + elementName + "-" + elementNameId)).get(0);
				if (wListOf.hasSameFather((IDescrStructure)idMatch, item))
				{
					setDescription(item, idMatch);
					return true;
				}
			}
			// "father-name" is used as a fallback, e.g. "ORDER-LINE", only when there is no name
			// id or the id equals the name, so an element with a different id and no exact match
			// gets none. With no father the prefix is empty, giving keys such as "-LINE".
			if ((elementName != null && elementNameId == null) || (elementName != null && elementNameId != null && java.lang.String.instancehelper_equals(elementName, elementNameId)))
			{
				if (wListOf.getMapstructure().get(fatherName + "-" + elementName) != null)
				{
					IX3Element nameMatch = (IX3Element)((List)wListOf.getMapstructure().get(fatherName + "-" + elementName)).get(0);
					if (wListOf.hasSameFather((IDescrStructure)nameMatch, item))
					{
						setDescription(item, nameMatch);
						return true;
					}
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			97,
			67,
			106,
			108,
			104,
			140
		})]
		public CX3StructureTraverserDescr(CListOfStructure alistOfstructure, bool force) : base(alistOfstructure)
		{
			// No root name, retriever, solution or folder is set here, so initRootDom fetches
			// nothing until setDomRootName and setRetreiver are called.
			pDocumentXSD = new HashMap();
			forced = force;
			pSettedElement = new java.util.ArrayList();
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			129,
			67,
			106,
			108,
			104,
			138
		})]
		public CX3StructureTraverserDescr(CListOfStructure alistOfstructure, Document aFirstDom, bool forced) : base(alistOfstructure)
		{
			// The given document becomes the root but is not stored in the schema map; only the
			// documents it imports are.
			pDocumentXSD = new HashMap();
			this.forced = forced;
			pSettedElement = new java.util.ArrayList();
			// Loading starts here from the given document.
			analyseDomImport(aFirstDom);
		}

		[LineNumberTable(193)]
		public virtual CDescrStructure getDescrRoot()
		{
			return pDescrRoot;
		}

		[LineNumberTable(201)]
		public virtual string getDomRootName()
		{
			return pDomRootName;
		}

		[LineNumberTable(209)]
		public virtual ITracer getTracer()
		{
			return pTracer;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			89,
			130,
			111
		})]
		protected internal virtual void initDescrStructure(string sol, string folder)
		{
			// Must run before traverse(), which does nothing while the root is null.
			pDescrRoot = newDescrStructure(sol, folder);
		}

		[LineNumberTable(new byte[]
		{
			159,
			81,
			98,
			104
		})]
		public virtual void setDescrRoot(CDescrStructure pDescrRoot)
		{
			this.pDescrRoot = pDescrRoot;
		}

		[Signature("(Ljava/util/Map<Ljava/lang/String;Lorg/w3c/dom/Document;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			80,
			98,
			104
		})]
		public virtual void setDocument(Map aDocument)
		{
			pDocumentXSD = aDocument;
		}

		[LineNumberTable(new byte[]
		{
			159,
			79,
			98,
			104
		})]
		public virtual void setDomRootName(string pDomRootName)
		{
			this.pDomRootName = pDomRootName;
		}

		[LineNumberTable(new byte[]
		{
			159,
			78,
			98,
			104
		})]
		protected internal virtual void setRetreiver(IDescriptionRetreiver aRetriever)
		{
			pDomRetriever = aRetriever;
		}

		[LineNumberTable(new byte[]
		{
			159,
			77,
			98,
			104
		})]
		public virtual void setRootDom(Document pRootDom)
		{
			this.pRootDom = pRootDom;
		}

		[LineNumberTable(new byte[]
		{
			159,
			76,
			98,
			104
		})]
		public virtual void setTracer(ITracer pTracer)
		{
			this.pTracer = pTracer;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			69,
			98,
			132,
			104,
			103,
			100,
			156,
			104,
			142,
			131,
			99,
			211
		})]
		protected internal virtual void traverse(IDescrStructure aFather, IDescrStructure courant)
		{
			if (courant != null)
			{
				// Every element the list maps to this description node gets it; a node with no
				// mapped elements changes nothing.
				List structureByNode = getlistOfstructure().getStructureByNode(courant);
				if (structureByNode != null)
				{
					Iterator iterator = structureByNode.iterator();
					while (iterator.hasNext())
					{
						IX3Element ix3Element = (IX3Element)iterator.next();
						ix3Element.setDescrElement(courant);
						pSettedElement.add(ix3Element);
					}
				}
			}
			else
			{
				// A null description node is reported as an error with code 51.
				throw new CCommException(51, "can't find Stucture for this description");
			}
		}
	}
}
