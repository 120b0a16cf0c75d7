/*
 * Base SAX handler that collects parse problems as strings. It supplies empty defaults for every
 * callback except startElement, which subclasses must implement. Errors, fatal errors and warnings
 * all go into one lazily created list, which hasError and errorsToString then read back.
 */
using System;
using java.util;
using org.xml.sax;
using System.Linq;
using System.Text;

namespace com.lornetro.util.xml {
    //[CORETEC] CAbstractSaxHandler.java Revision : 1.6.4.1 MOD> [2010/08/11]
    public abstract class CAbstractSaxHandler : java.lang.Object, CXmlSaxHandler {
        #region ATTRIBUTES ....

		/// <summary>
		/// Created on the first addError call; null means nothing has been recorded yet.
		/// </summary>
		private ArrayList pErrors;

		#endregion

		#region ABSTRACTS API ....

		//CXmlSaxHandler
		public abstract void startElement(String aTagName, CXmlAttributs cxa, String aContent);

		#endregion

		#region ERROR API ........

		public virtual bool hasError() {
			return pErrors != null && pErrors.size() > 0;
		}

		public virtual String errorsToString() {
			// Returns an empty string both when the list is null and when it is empty.
			if (!hasError()) {
				return "";
			}

			StringBuilder err = new StringBuilder();
			Iterator lIter = pErrors.iterator();

			while (lIter.hasNext()) {
				// Puts a newline between messages only, never before the first one. For example,
				// errors a and b give "a\nb".
				if (err.Length > 0) {
					err.Append('\n');
				}
				err.Append((String) lIter.next());
			}
			return err.ToString();
		}

		/// <summary>Adds string to the errors list.
		/// </summary>
		/// <param name="aMessage">error message.</param>
		/// <returns>error list size.</returns>
		public virtual int addError(String aMessage) {
			if (pErrors == null) {
				pErrors = new ArrayList();
			}
			pErrors.add(aMessage);
			return pErrors.size();
		}


		/// <summary>Add exception to the errors list.
		/// </summary>
		/// <param name="aThrowable">throwable.</param>
		/// <returns>error list size.</returns>
		public virtual int addError(Exception aThrowable) {
			// Stores the exception's string form, so the list holds only strings, which
			// errorsToString relies on when it casts each entry.
			return addError(CException.eInString(aThrowable));
		}

		#endregion

		#region CONSTRUCTORS  ...

		/**
		 * CAbstractXmlHandler constructeur
		 */
		public CAbstractSaxHandler() {
            pErrors = null;
        }

		#endregion

		#region CXmlSaxHandler API................

		/**
         * Comment.
         */
		public virtual void elementComment(String aContent) {
		}

		/**
         * Process Characters.
         */
		public virtual void elementData(String aContent) {
		}

		/**
         * End element.
         */
		public virtual void endElement(String aName) {
		}

		/**
         * Error
         */
		public virtual void error(CXmlException ex ) {
			addError(ex);
		}

		/**
         * Fatal
         * @param CXmlException ex
         */
		public virtual void fatalError(CXmlException ex ) {
			addError(ex);
		}

		//CXmlSaxHandler
		public virtual void localAddLineObj(Object aObject, int aLevel, String aLine) {
		}

		/**
         * StartDocument
         */
		public virtual void startDocument() {
		}

		/**
         * Warning.
         */
		public virtual void warning(CXmlException ex) {
			// Warnings are recorded like errors, so any warning makes hasError return true.
			addError(ex);
		}

		#endregion
	}
}
