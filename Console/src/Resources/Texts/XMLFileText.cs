using System;
using System.IO;
using System.Xml;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Resources.Texts
{
    /// <summary>
    /// Essai de classe pour lire le contenu d'un fichier mess_xml dont le nom doit correspondre à un code langue, par ex: 'eng.xml'
    /// </summary>
    internal class XMLFileText : FileText
    {
        // Le doc xml
        private XmlDocument _xmlDoc;

        // Le format du noeud de Text
        private static readonly string XMLENTRYFORMAT = "/NewDataSet/txts/txt[@id='{0}']";

        public XMLFileText(string pstrFileName)
        {
            // Analyser le nom de fichier
            FileInfo info = new FileInfo(pstrFileName);
            SetFilename(info.FullName);
            // The language is the file name up to the first dot: 'eng.xml' gives 'eng', and
            // 'eng.old.xml' also gives 'eng'. A name without a dot makes Substring throw.
            SetLang(info.Name.Substring(0, info.Name.IndexOf(".")));

            Open();
        }

        /// <summary>
        /// Retourne un texte à partir de sa clé
        /// </summary>
        /// <param name="pstrTextId">La clé du texte à retourner</param>
        /// <returns> Le texte </returns>
        protected override string FindText(string pstrTextId)
        {
            if (pstrTextId == null)
            {
                throw new ArgumentNullException();
            }

            string strText = null;
            // On va le chercher dans le fichier
            string entryEltName = string.Format(XMLENTRYFORMAT, pstrTextId);
            try
            {
                // SelectSingleNode keeps only the first txt with this id. Two cases throw here: a
                // key holding a single quote, which makes the XPath invalid, and a released, null
                // document. Both are caught below and end in the not-found text.
                XmlNode entryElt = _xmlDoc.SelectSingleNode(entryEltName);
                if (entryElt != null)
                {
                    strText = entryElt.InnerText;

                    // On vérifie que l'accolade ouvrante existe autant de fois que l'accolade fermante
                    var braceOpen = strText.Split('{').Length - 1;
                    // Only the counts are compared, not the order. 'Hello {0}' gives 1 and 1 and
                    // passes, 'Hello {0' gives 1 and 0 and is rejected, and '}{' also passes.
                    var braceClose = strText.Split('}').Length - 1;
                    if (braceOpen != braceClose)
                    {
                        Config.GLOBALTRACE.Error("Invalid text '" + strText + "' with @id='" + pstrTextId + "' in XML Text source " + "@filename='" + GetFilename() + "'");

                        // En cas d'erreur, on retourne le message d'erreur à la place
                        strText = GetNotFoundText(pstrTextId);
                    }
                }
            }
            catch (Exception e)
            {
                Config.GLOBALTRACE.Error("Error reading message @id='" + pstrTextId + "' in XML Text source " + "@filename='" + GetFilename() + "'");
                Config.GLOBALTRACE.Error(e);
            }

            // Si pas trouvé, retourne le message de not found
            if (strText == null)
            {
                strText = GetNotFoundText(pstrTextId);
            }
            return strText;
        }

        /// <summary>
        /// Vidage des données gardées en cache 
        /// </summary>
        /// <returns>TRUE si OK</returns>
        protected override bool Release()
        {
            Config.GLOBALTRACE.Debug("Releasing XML Text source @filename='" + GetFilename() + "'");
            this._xmlDoc = null;
            return true;
        }

        /// <summary>
        /// Chargement du fichier 
        /// </summary>
        /// <returns>TRUE si OK</returns>
        protected override bool load()
        {
            Config.GLOBALTRACE.Debug("Loading XML Text source @filename='" + GetFilename() + "'");
            this._xmlDoc = new XmlDocument(); 
            // A missing file or malformed XML throws here, and nothing in this method catches it.
            this._xmlDoc.Load(GetFilename());
            return true;
        }
    }
}
