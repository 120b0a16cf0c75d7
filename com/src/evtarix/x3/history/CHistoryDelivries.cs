/*
 * Builds one XML document from delivery directories found under one or more source folders, and
 * searches or saves it. load() replaces the document, clears the map and list, and gets a sorted
 * list of directories from every source. For each directory it loads the delivery file, attaches
 * its element under the root, and records the delivery. search() either copies the whole document
 * or builds a new one from deliveries matched by XPath on their num attribute, or from actions
 * matched by text. Saving writes the root as XML into a file, by default in the first source
 * folder.
 */
using System;
using com.lornetro.util;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using org.w3c.dom;

namespace evtarix.x3.history
{
    public class CHistoryDelivries : CHistoryObject
    {
        /// <summary>
        /// Appended by save(String) when missing, so "Deliveries" becomes "Deliveries.xml".
        /// </summary>
        private const String EXT_XML = ".xml";

        private const String LABEL_DELIVERIES = "Deliveries";

        private const String LIB_CTXNODE = "ContextNode";

        private const String LIB_FULLTEXT = "FullText";

        private const String LIB_METHOD_BXFF = "selectActions";

        private const String LIB_METHOD_SD = "selectDeliveries";

        private const String LIB_NB_ACTIONS = "NbActions";

        private const String LIB_NB_SELECT = "NbSelect";

        private const String LIB_XPATH = "Xpath";

        internal const String TAG_DELIVERIES = "delivries";

        internal const String TAG_ACTIONS = "actions";

        private const String XPATH_CONTENT = "//delivry/content";

        private const String XPATH_DELIVRY = "//delivry";

        private const String XPATH_FILTER = "[number(@num) %s number(\"%s\")]";

        /// <summary>
        /// Holds every loaded delivery element under one root; load() replaces it rather than
        /// emptying it.
        /// </summary>
        private com.lornetro.util.CXDomUtils pDomDeliveries;

        /// <summary>
        /// Keyed by each delivery's getId(); filled while loading, before each delivery's own
        /// load() runs.
        /// </summary>
        private CHistoryDeliveryMap pDeliveryMap;

        /// <summary>
        /// Deliveries in the order load() attached them, which follows the sorted directory scan.
        /// </summary>
        private java.util.ArrayList pDeliveryList;

        /// <summary>
        /// Incremented once per delivery in load(); load() does not set it back, only
        /// setNbdeliveries() does.
        /// </summary>
        internal int pNbdeliveries;

        /// <summary>
        /// Source folders to scan; the entry at index 0 is also where save(String) writes.
        /// </summary>
        private java.util.List pSources;

        /* Construit l'historique avec un seul dossier source */
        public CHistoryDelivries(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.CXFileDir aSource)
            : this(aTracer, buildSources(aSource))
        {
        }

        public virtual void addSource(com.lornetro.util.CXFileDir aSource)
        {
            // The list is the one given at construction, so a caller's list passed to that
            // constructor sees this addition too.
            pSources.add(aSource);
        }

        /* Analyse tous les dossiers et charge les patchs en fonction */
        public virtual com.lornetro.util.CXDomUtils load()
        {
            traceMemory("load");
            // The fresh document must exist before the loop, which attaches each delivery under
            // its root.
            resetDomDeliveries();
            // Clearing here keeps deliveries from an earlier load out of the map and list.
            removeAllDeliveries();
            CXSortListFiles sourceFiles = scanAllSources();
            traceDbg("load", "NbSourceDir=[%d]", java.lang.Integer.valueOf(sourceFiles.size()));
            java.util.Iterator iterator = sourceFiles.iterator();
            while (iterator.hasNext())
            {
                com.lornetro.util.CXFileDir sourceFileDir = (com.lornetro.util.CXFileDir)iterator.next();
                // If a delivery file is missing, throwErr is called inside loadOneDelivery before
                // this delivery is added to the list.
                pDeliveryList.add(loadOneDelivery(getDomDeliveries().getRootElmt(), sourceFileDir));
                // Counts only after the delivery was loaded and attached.
                addOneProcessedDelivey();
            }
            traceMemory("loadOneDelivery");
            // Returns the live document, not a copy, so changes by the caller show up in later
            // searches and saves.
            return getDomDeliveries();
        }

        /* Sauvegarde ce document xml dans un fichier */
        public virtual com.lornetro.util.CXFileDir save(String aName)
        {
            if (aName == null)
                evtarix.x3.history.CHistoryObject.throwErr("The given fileName can't be null.");
            if (aName.Length == 0)
                evtarix.x3.history.CHistoryObject.throwErr("The given fileName can't be empty.");
            // The suffix test is case-sensitive: "a.XML" becomes "a.XML.xml".
            if (!aName.EndsWith(EXT_XML))
                aName += EXT_XML;
            return save(new com.lornetro.util.CXFileUtf8(getFirstSourceDir(), aName));
        }

        /* Recherche la collection en fonction des crit?res fournis */
        public virtual com.lornetro.util.CXDomUtils search(evtarix.x3.history.CHistorySelector aSelector)
        {
            // Only the "all" case skips selection; any other case builds a new result document.
            if (!aSelector.getKos().isKosAll())
            {
                return searchSubset(aSelector);
            }
            return searchAll(aSelector);
        }

        /* Document vide avec l'element racine des deliveries */
        private static com.lornetro.util.CXDomUtils buildEmptyDomDelivries()
        {
            com.lornetro.util.CXDomUtils domDelivries = new com.lornetro.util.CXDomUtils();
            domDelivries.setRootElmt(TAG_DELIVERIES);
            return domDelivries;
        }

        internal virtual void setDomDeliveries(com.lornetro.util.CXDomUtils aDomDeliveries)
        {
            pDomDeliveries = aDomDeliveries;
        }

        /* Construit la liste des sources avec un seul dossier */
        private static java.util.List buildSources(com.lornetro.util.CXFileDir aSource)
        {
            java.util.List sources = new java.util.ArrayList();
            sources.add(aSource);
            return sources;
        }

        /* identical to 1 parameter, unless the source directories aSources are used as the sources list */
        public CHistoryDelivries(com.lornetro.tracecli.ITracer aTracer, java.util.List aSources)
            : this(aTracer)
        {
            // Stored by reference, not copied.
            pSources = aSources;
        }

        /* Initialise les attributs */
        internal CHistoryDelivries(com.lornetro.tracecli.ITracer aTracer)
            : base(aTracer)
        {
            pDeliveryList = new java.util.ArrayList();
            // Starts with an empty root so getDomDeliveries() is usable before any load.
            setDomDeliveries(buildEmptyDomDelivries());
            pDeliveryMap = new CHistoryDeliveryMap(aTracer);
        }

        /* Nombre de deliveries qui ont ete analysees */

        public virtual int getNbDeliveries()
        {
            return pNbdeliveries;
        }

        /* Initialisation du document XSD domDelivries */
        private void resetDomDeliveries()
        {
            // The previous document is dropped, not emptied; results already returned by load()
            // keep the old one.
            setDomDeliveries(buildEmptyDomDelivries());
            if (getTracer().isTraceDebugOn())
            {
                traceMemory("resetDomDeliveries");
            }
            return;
        }

        /* Vide la table et la liste des deliveries */
        private void removeAllDeliveries()
        {
            pDeliveryMap.clear();
            pDeliveryList.clear();
            if (getTracer().isTraceDebugOn())
            {
                traceMemory("removeAllDeliveries");
            }
            return;
        }


        /* Scanne le dossier specifie et ses sous dossiers */
        private com.lornetro.util.CXSortListFiles scanAllSources()
        {
            // The sorted list orders directories by CHistoryDeliveryDirComparator, so load order
            // follows that comparator rather than the order of the sources.
            com.lornetro.util.CXSortListFiles sourceFiles = new com.lornetro.util.CXSortListFiles(new evtarix.x3.history.CHistoryDeliveryDirComparator(false));
            java.util.Iterator iterator = pSources.iterator();

            while (iterator.hasNext())
            {
                com.lornetro.util.CXFileDir sourceDir = (com.lornetro.util.CXFileDir)iterator.next();
                // Every source adds its directories into the same list, so directories from all
                // sources are merged into one sorted order.
                sourceDir.scanAllDirs(sourceFiles, false);
            }
            return sourceFiles;
        }

        /* Accesseur aDomDeliveries */
        internal virtual com.lornetro.util.CXDomUtils getDomDeliveries()
        {
            return pDomDeliveries;
        }

        /* Charge dans la collection */
        private evtarix.x3.history.CHistoryDelivery loadOneDelivery(org.w3c.dom.Element aParentElmt, com.lornetro.util.CXFileDir aFileDir)
        {
            // The delivery file name is derived from the directory name by
            // CHistoryDelivery.getFileName.
            com.lornetro.util.CXFileUtf8 deliveryFile = new com.lornetro.util.CXFileUtf8(aFileDir, CHistoryDelivery.getFileName(aFileDir.getName()));
            if (getTracer().isTraceDebugOn())
            {
                traceProcessDir(aFileDir, deliveryFile);
            }
            if (!deliveryFile.exists())
            {
                throwErr("The file [%s] does'nt exist.", deliveryFile.getName());
            }
            evtarix.x3.history.CHistoryDelivery delivery = new evtarix.x3.history.CHistoryDelivery(getTracer(), deliveryFile);
            // Recorded in the map before load(), so the map key is whatever getId() returns before
            // loading.
            addDelivery(delivery);
            delivery.load();
            // Placing the delivery's element under the shared root is what makes it visible to the
            // XPath searches.
            com.lornetro.util.CXDomUtils.attachElement(delivery.getElmt(), aParentElmt);
            return delivery;
        }

        internal virtual void addOneProcessedDelivey()
        {
            pNbdeliveries++;
        }
        /* Affichage du repertoire courant */
        private void traceProcessDir(com.lornetro.util.CXFileDir aFileDir

, com.lornetro.util.CXFileUtf8 aFile)
        {
            traceDbg("processDir", "File", aFile.getName(), "Dir", aFileDir.getAbsolutePath());
            return;
        }

        /* Ajoute le delvry a la collection */
        internal virtual void addDelivery(evtarix.x3.history.CHistoryDelivery aDelivery)
        {
            pDeliveryMap.put(aDelivery.getId(), aDelivery);
        }

        /* Conversion de l'element en texte xml */
        private String toXmlIndented(org.w3c.dom.Element aElmt)
        {
            return com.lornetro.util.xml.CDomFacilities.toXml(aElmt);
        }

        /* Accesseur des sources */
        internal virtual com.lornetro.util.CXFileDir getFirstSourceDir()
        {
            // Reads index 0; with an empty source list this call fails.
            return (com.lornetro.util.CXFileDir)pSources.get(0);
        }


        /* Sauvegarde ce document xml dans un fichier en format indente */
        public virtual com.lornetro.util.CXFileDir save(com.lornetro.util.CXFileUtf8 aElementFile)
        {
            // Serialises from the root element of the current document, so everything loaded is
            // written.
            String textXml = toXmlIndented(getDomDeliveries().getRootElmt());
            aElementFile.writeAll(textXml);
            // The parent folder is returned so callers learn where the file went.
            return aElementFile.getParentDirectory();
        }

        private com.lornetro.util.CXDomUtils searchSubset(evtarix.x3.history.CHistorySelector aSelector
)
        {
            com.lornetro.util.CXDomUtils domResult = new com.lornetro.util.CXDomUtils();
            // A list search returns a "delivries" root; any other non-"all" search returns an
            // "actions" root.
            String tagName = aSelector.getKos().isKosList() ? CHistoryDelivries.TAG_DELIVERIES : CHistoryDelivries.TAG_ACTIONS;
            org.w3c.dom.Element rootElmt = domResult.setRootElmt(tagName);
            // The selector's own XML is written into the root first, ahead of the matched nodes.
            aSelector.toXml(rootElmt);
            org.w3c.dom.NodeList nlDelivriesOrActions;
            if (aSelector.getKos().isKosList())
            {
                nlDelivriesOrActions = selectDeliveries(aSelector);
            }
            else
            {
                nlDelivriesOrActions = selectActions(aSelector);
            }
            int nbSelect = nlDelivriesOrActions.getLength();
            if (getTracer().isTraceDebugOn())
            {
                traceDbg("searchList", CHistoryDelivries.LIB_NB_SELECT, java.lang.String.valueOf(nbSelect));
            }
            for (int i = 0;
                i < nbSelect; i++)
            {
                // importNode with deep=true copies each match with its subtree into the result, so
                // the loaded document is not moved or emptied.
                rootElmt.appendChild(domResult.getDom().importNode(nlDelivriesOrActions.item(i), true));
            }
            return domResult;
        }

        private com.lornetro.util.CXDomUtils searchAll(evtarix.x3.history.CHistorySelector aSelector
)
        {
            // Selector criteria are ignored here; the caller gets a clone of the whole document.
            return (com.lornetro.util.CXDomUtils)getDomDeliveries().clone();
        }

        /* Recherche la collection en fonction des crit?res fournis pour les delvry */
        private NodeList selectDeliveries(evtarix.x3.history.CHistorySelector aSelector)
        {
            string xpath = XPATH_DELIVRY;
            string value = aSelector.getValue();
            // With a null or empty value no filter is added, so every delivry element matches.
            if (value != null && value.Length > 0)
            {
                string opLib = aSelector.getOperatorLib();
                xpath += java.lang.String.format(XPATH_FILTER, new object[] { opLib, value });
            }
            org.w3c.dom.Element contextNodeElmt = getDomDeliveries().getRootElmt();
            if (getTracer().isTraceDebugOn())
            {
                traceDbg(CHistoryDelivries.LIB_METHOD_SD, CHistoryDelivries.LIB_XPATH, xpath, CHistoryDelivries.LIB_CTXNODE, buildContextNodeInfos(contextNodeElmt));
            }
            // The leading "//" makes the path search the whole document, not just children of the
            // root.
            return com.lornetro.util.xml.CXPathfacilities.getNodeListByXPATH(contextNodeElmt, xpath);
        }

        /* Recherche la collection en fonction des crit?res fournis pour les action*/
        private org.w3c.dom.NodeList selectActions(evtarix.x3.history.CHistorySelector aSelector)
        {
            com.lornetro.util.xml.CNodeListImpl actions = new com.lornetro.util.xml.CNodeListImpl();
            {
                bool caseSensitive = aSelector.isCaseSensitive();
                // The third argument is the negation of isCaseSensitive().
                com.lornetro.util.CFindRules findRules = new com.lornetro.util.CFindRules(getTracer(), aSelector.getValue(), !caseSensitive);
                if (getTracer().isTraceDebugOn())
                {
                    traceDbg(CHistoryDelivries.LIB_METHOD_SD, findRules);
                }
                bool fullTextSearch = aSelector.isFulltext();
                if (getTracer().isTraceDebugOn())
                {
                    traceDbg(CHistoryDelivries.LIB_METHOD_SD, CHistoryDelivries.LIB_FULLTEXT, java.lang.String.valueOf(fullTextSearch));
                }
                org.w3c.dom.Element contextNodeElmt = getDomDeliveries().getRootElmt();
                traceDbg(CHistoryDelivries.LIB_METHOD_SD, CHistoryDelivries.LIB_XPATH, CHistoryDelivries.XPATH_CONTENT, CHistoryDelivries.LIB_CTXNODE, buildContextNodeInfos(contextNodeElmt));
                // Selects the content element of every delivry; the actions are their child
                // elements.
                org.w3c.dom.NodeList nl = com.lornetro.util.xml.CXPathfacilities.getNodeListByXPATH(contextNodeElmt, CHistoryDelivries.XPATH_CONTENT);
                int lenNl = nl.getLength();
                int nbSelect = 0;
                for (int i = 0;
                    i < lenNl; i++)
                {
                    // Each content element adds its own count of matches to the total.
                    nbSelect += selectActions(nl.item(i), actions, findRules, fullTextSearch != false);
                }
                if (getTracer().isTraceDebugOn())
                {
                    traceDbg(CHistoryDelivries.LIB_METHOD_BXFF, CHistoryDelivries.LIB_NB_ACTIONS, java.lang.String.valueOf(nbSelect));
                }
                return actions;
            }
        }

        /* Retourne la description, selon le noeud pere patch de l'action */
        private String getDelivryId(org.w3c.dom.Element aAction)
        {
            // Assumes the action sits in a content element inside a delivry element; the
            // grandparent is read as the delivery.
            org.w3c.dom.Element parentContent = (org.w3c.dom.Element)aAction.getParentNode();
            org.w3c.dom.Element parentDelivry = (org.w3c.dom.Element)parentContent.getParentNode();
            return parentDelivry.getAttribute("id");
        }

        /* Retourne le cvs tag si il est present, selon le noeud pere src de l'action, sinon chaine vide */
        private String getDelivryCvsTag(org.w3c.dom.Element aAction)
        {
            org.w3c.dom.Element parentContent = (org.w3c.dom.Element)aAction.getParentNode();
            org.w3c.dom.Element parentDelivry = (org.w3c.dom.Element)parentContent.getParentNode();
            // Reads the delivery's "patch" attribute; by DOM rules getAttribute gives an empty
            // string when it is absent.
            return parentDelivry.getAttribute("patch");
        }

        private String buildContextNodeInfos(org.w3c.dom.Node aContextNode)
        {
            java.lang.StringBuffer infos = new java.lang.StringBuffer();
            infos.append(aContextNode.getNodeName());
            infos.append(',');
            // The DOM node type as a number; the root element gives "delivries,1", since
            // ELEMENT_NODE is 1.
            infos.append((int)aContextNode.getNodeType());
            return infos.toString();
        }

        /* Description selon le pere delvry/src/action */
        private int selectActions(org.w3c.dom.Node aContent, com.lornetro.util.xml.CNodeListImpl aActions, com.lornetro.util.CFindRules aFindRules, bool aFullTextSearch)
        {
            int nbSelect = 0;
            org.w3c.dom.NodeList childNodes = aContent.getChildNodes();
            int len = childNodes.getLength();
            for (int i = 0; i < len; i++)
            {
                org.w3c.dom.Node node = childNodes.item(i);
                short nodeType = node.getNodeType();
                // Text, whitespace and comment children are skipped; only element children are
                // tested as actions.
                if (nodeType == org.w3c.dom.Node.__Fields.ELEMENT_NODE)
                {
                    nbSelect += selectAction((org.w3c.dom.Element)node, aActions, aFindRules, aFullTextSearch);
                }
            }
            return nbSelect;
        }

        /* Description selon le pere action */
        private int selectAction(org.w3c.dom.Element aAction, com.lornetro.util.xml.CNodeListImpl aActions, com.lornetro.util.CFindRules aFindRules, bool aFullTextSearch)
        {
            bool fullTextSearch = aFullTextSearch;
            int nbSelect = 0;
            String id = getDelivryId(aAction);
            String cvsTag = getDelivryCvsTag(aAction);
            String date = aAction.getAttribute("date");
            // The match text joins delivery id, patch, action date and action id with newlines,
            // e.g. "D7\nT1\n<date>\nA3", so one rule can hit any of these fields.
            java.lang.StringBuilder hs = new java.lang.StringBuilder();
            hs.append(id);
            hs.append('\n');
            hs.append(cvsTag);
            hs.append('\n');
            hs.append(date);
            hs.append('\n');
            hs.append(aAction.getAttribute("id"));
            // Full-text mode also adds the action's text content, so words in the body can match.
            if (fullTextSearch)
            {
                hs.append('\n').append(aAction.getTextContent());
            }
            if (aFindRules.match(hs.toString()))
            {
                // The delivery id is written onto the action in the loaded document itself, so it
                // stays there for later searches and saves.
                aAction.setAttribute("delivry", id);
                aActions.add(aAction);
                // At most one per action, so this method returns 0 or 1.
                nbSelect++;
            }
            return nbSelect;
        }

        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            // Describes this object by its count of processed deliveries.
            com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LABEL_DELIVERIES, getNbDeliveries());
            return aSB;
        }


        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // Same count as addDescrInSB, written into a trace buffer.
            aTB.appendDescr(LABEL_DELIVERIES, getNbDeliveries());
            return aTB;
        }

        /* Accesseur deliveries */

        public virtual java.util.Iterator getDeliveries()
        {
            // Iterates the live list, in load order.
            return pDeliveryList.iterator();
        }

        // variant of save with the first source dir and the default name (Deliveries.xml)
        public virtual com.lornetro.util.CXFileDir save()
        {
            // Writes "Deliveries.xml" into the first source folder.
            return save(LABEL_DELIVERIES);
        }

        internal virtual void setNbdeliveries(int aNbdeliveries)
        {
            // The only way besides load() to change the count, e.g. to reset it before loading
            // again.
            pNbdeliveries = aNbdeliveries;
        }
    }
}
