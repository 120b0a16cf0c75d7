using System;
using java.lang;
using com.lornetro.util;
using com.lornetro.util.xml;
using org.w3c.dom;
using com.lornetro.tracecli;

using Object = java.lang.Object;
using String = java.lang.String;

namespace evtarix.x3.history
{
	/// <summary>
	/// Base for history items backed by an XML element. Each instance owns its own DOM, so edits
	/// never touch the document the source element came from.
	/// </summary>
	public abstract class CHistoryElement : CHistoryObject
	{
		//
		// Membres
		//
		private CXDomUtils pDomUtils;
		/// <summary>
		/// Root element of this instance's own DOM, set from the result of initDom in both
		/// constructors.
		/// </summary>
		private Element pElmt;

		private CXFileUtf8 pElmtFile; // Fichier source        
		private CXFileDir pElmtTargetDir; // Répertoire cible

		/// <summary>
		/// Count of nodes removed from this element. It starts at 0 and is only read here, so
		/// subclasses must increment it.
		/// </summary>
		internal int pNbRemovedNodes;

		//
		// Méthodes privées
		//

		//  
		internal virtual Element initDom(Element aElmt)
		{
			// Création d'un nouveau DOM pour cette nouvelle fonction
			pDomUtils = new CXDomUtils();

			// Cloner l'arbre depuis l'élément passé en paramétre            
			// Bouchons le contenu et les attributs             
			Element anElmt = CXDomUtils.cloneElement(pDomUtils, aElmt, true);

			// Le DOM : On renseigne la racine
			pDomUtils.setRootElmt(anElmt);

			return anElmt;
		}

		// 
		internal virtual void setElmt(Element aElmt)
		{
			pElmt = aElmt;
		}


		// Files init routine
		internal virtual Element initDom(CXFileUtf8 aFile, string aNodeName)
		{
			Element anElmt;

			// Si le fichier existe. le récupérer
			if (aFile.exists())
			{
				// Supprimer les sauts de ligne
				pDomUtils = new CXDomUtils(aFile.readAll().Replace("\n", ""));

				// Renseigner l'Element
				anElmt = pDomUtils.getRootElmt();
				// The root tag must equal the expected name, otherwise loading throws via
				// throwErr.
				if (!((anElmt.getNodeName()).Equals(aNodeName)))
				{
					// Flux xml du fichier incorrecte.
					throwErr("The xml flux in the file [%s] is not a [%s]",
						aFile.getAbsolutePath(), aNodeName);
				}
			}
			else
			{
				// Créer un nouveau DOM pour cette nouvelle fonction
				pDomUtils = new CXDomUtils();

				// Nouveau Element
				anElmt = pDomUtils.getDom().createElement(aNodeName);

				// Le DOM : On renseigne la racine
				pDomUtils.setRootElmt(anElmt);
			}
			return anElmt;
		}

		//
		// Methodes "protected" internes
		//

		// 
		protected internal virtual Element getElmt()
		{
			return pElmt;
		}

		//! Should raise an exception (Abstract method)
		abstract internal string[] getSubtags();

		// 
		internal virtual bool hasFile()
		{
			return (pElmtFile != null);
		}

		// 
		internal virtual CXFileDir getTargetDir()
		{
			return pElmtTargetDir;
		}

		// Should raise an exception (Abstract method)
		abstract internal string getFileName();

		// Save file routine
		public virtual CXFileDir save(CXFileUtf8 aElementFile)
		{
			// The parent folder is not created here. A missing folder raises a java.lang.Exception
			// and nothing is written.
			if (!aElementFile.getParentDirectory().exists())
			{
				var dirName = aElementFile.getParentDirectory().getAbsolutePath();
				var fileName = aElementFile.getName();
				var errMsg = String.format("Cant' save element [%s]. The parent dir [%s] of the specified file does'nt exist", getElmt().getNodeName(), dirName, fileName);
				throw new java.lang.Exception(errMsg);
			}
			// Writes what getElmtToStore returns, which subclasses may override, rather than
			// always the plain element.
			aElementFile.writeAll(toXmlIndented(getElmtToStore()));
			return aElementFile.getParentDirectory();
		}

		// 
		internal virtual CXFileUtf8 getDeliveryFile()
		{
			return pElmtFile;
		}

		//
		// Accès aux membres protected
		//

		// aElmtCible construit ici à partir de l'élément du constructeur (pElmt) : reflexion aux types d'éléments implémentants.
		protected internal virtual Element getElmtToStore()
		{
			// Construction de la branche allant des éléments 
			// de rang root jusqu’à pElmt

			// Ou retourne l'elmt de l'instance (pElmt)
			return getElmt();
		}


		//
		// Methodes
		//

		// 
		internal static int getNbChildElmt(Node aNode)
		{
			int i = 0;

			if (aNode != null)
			{
				// Counts only direct child elements, so text and comment nodes are skipped. A null
				// node gives 0.
				for (Element anElmt = CXDomUtils.getFirstChildElmt(aNode); anElmt != null;
						anElmt = CXDomUtils.getFirstSiblingElmt(anElmt))
				{
					i++;
				}
			}
			return i;
		}

		// 
		static public string toXmlIndented(Element aElmt)
		{
			return CDomFacilities.toXml(aElmt);
		}

		//
		// Construction
		//
		internal CHistoryElement(ITracer aTracer, CXFileDir aElmtTargetDir, Element aElmt) : base(aTracer)
		{
			pElmtFile = null;

			pNbRemovedNodes = 0;

			// Init Member
			setElmt(initDom(aElmt));

			pElmtTargetDir = aElmtTargetDir;
		}

		// 
		internal CHistoryElement(ITracer aTracer, CXFileUtf8 aElmtFile, string aTagName) : base(aTracer)
		{
			pElmtFile = null;
			pNbRemovedNodes = 0;

			// definir l'element interne
			setElmt(initDom(aElmtFile, aTagName));

			// Recorded only after initDom succeeds, so a file whose root has the wrong tag throws
			// before becoming the delivery file. save() then writes back to this same file.
			pElmtFile = aElmtFile;

			// By default the target directory is the folder of the source file.
			pElmtTargetDir = aElmtFile.getParentDirectory();
		}

		//
		// Methodes
		//

		// Greffer l'indicateur sur l'element passé en parametre
		internal virtual void attachTo(Element aParentElmt)
		{
			// Attaches this instance's own element under the given parent.
			CXDomUtils.attachElement(getElmt(), aParentElmt);
		}

		static public string toXmlWhitoutDelarartion(Element aElmt)
		{
			return CDomFacilities.toXml(aElmt);
		}

		static public string toXml(Element aElmt)
		{
			return CDomFacilities.toXml(aElmt);
		}


		// 
		protected internal virtual Document getDom()
		{
			return pDomUtils.getDom();
		}


		internal virtual int getNbRemovedNodes()
		{
			return pNbRemovedNodes;
		}

		// 
		protected internal virtual void setTargetDir(CXFileDir aDir)
		{
			pElmtTargetDir = aDir;
		}

		// 
		internal virtual bool isSubTag(Element aElmt)
		{
			string aTagName = aElmt.getNodeName();

			// Tag names are compared exactly, including case.
			foreach (string aStr in getSubtags())
			{
				if (aStr.Equals(aTagName))
				{
					return true;
				}
			}
			return false;
		}

		public virtual CXFileDir save()
		{
			if (!hasFile())
			{
				// An element with no source file is written as a new file named by getFileName()
				// in the target directory.
				return save(new CXFileUtf8(getTargetDir(), getFileName()));
			}
			return save(getDeliveryFile());
		}

		// 
		internal virtual void traceremoveElmt(string aPrefix, int aLen, Element aElmtToBeRemoved)
		{
			// The shared buffer is popped, filled, then pushed back for reuse. If anything in
			// between throws, it is not returned.
			CTraceBuffer aTraceBuffer = getTracer().popTraceBuffer();

			// The method name is always logged as "validSchema", whichever caller traces the
			// removal.
			aTraceBuffer.appendMethodName("validSchema");
			aTraceBuffer.append(aPrefix);

			// Compter les noeuds dans l'elmt à supprimer
			int nbChildElmt = getNbChildElmt(aElmtToBeRemoved);
			aTraceBuffer.appendDescr("Elmt", aElmtToBeRemoved.getNodeName(), nbChildElmt);
			// Pads with spaces up to aLen so the XML starts in the same column on every line. For
			// example, a length of 30 with aLen 40 gives 10 spaces. Longer text is not cut.
			if (aTraceBuffer.length() < aLen)
			{
				// Prefixer en fonction de la taille max connue à l'extérieur 
				aTraceBuffer.append(' ', aLen - aTraceBuffer.length());
			}
			// Construction avec le prefixe
			aTraceBuffer.append(toXmlWhitoutDelarartion(aElmtToBeRemoved));

			// Tracer
			getTracer().trace(this, 9, aTraceBuffer);
			getTracer().pushTraceBuffer(aTraceBuffer);
		}

		abstract internal int validSchema();
	}

}
