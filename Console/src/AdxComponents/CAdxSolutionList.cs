using BeldeLix.Console.Resources.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    public class CAdxSolutionList : IDictionary, ICollection, IEnumerable
    {
        // Les champs privés
        private readonly Config _cfgConfig;
        private readonly Hashtable _tblSolutions = new Hashtable();

        // Les champs publics
        public const string CST_SOLUTION_PREFIX = "solutions";
        public const string CST_SOLUTION_TAG = "solution";

        public CAdxSolutionList(XmlDocument pxmlSolList, Config pConfig)
        {
            this._cfgConfig = pConfig;
            foreach (XmlNode selectNode in pxmlSolList.SelectNodes("./" + CST_SOLUTION_PREFIX + "/" + CST_SOLUTION_TAG))
            {
                // Each solution needs type and name attributes; a duplicate name makes
                // Hashtable.Add throw.
                IAdxSolution solutionFromType = CAdxSolutionFactory.GetAdxSolutionFromType(selectNode.Attributes["type"].InnerText, true, pConfig);
                XmlDocument XmlComposantRuntime = new XmlDocument();
                XmlComposantRuntime.LoadXml(selectNode.OuterXml);
                // FromXmlDef can return null when the node lacks required parts, and that null is
                // stored under the name.
                this._tblSolutions.Add(selectNode.Attributes["name"].InnerText, solutionFromType.FromXmlDef(XmlComposantRuntime));
            }
        }

        // Les méthodes publiques
        /// <summary>
        /// Retourne la liste des solutions sous forme de fragment XML.
        /// </summary>
        public XmlDocument ToXml()
        {
            StringBuilder objSB = new StringBuilder();
            objSB.Append("<solutions>");
            foreach (IAdxSolution item in _tblSolutions.Values)
            {
                // Markup characters are written as entities, as in CAdxSolution.ToXmlDef.
                objSB.Append("<solution name='" + SecurityElement.Escape(item.Name) + "' type='" + SecurityElement.Escape(item.Type) + "'>");
                objSB.Append("<label>" + SecurityElement.Escape(item.Label) + "</label>");
                objSB.Append("<comment>" + SecurityElement.Escape(item.Comment) + "</comment>");
                objSB.Append("<servername>" + SecurityElement.Escape(item.Server) + "</servername>");
                objSB.Append("<configpath>" + SecurityElement.Escape(item.ConfigPath) + "</configpath>");
                // Hostnames are written when there is at least one.
                if (item.Hostnames?.Count > 0)
                {
                    objSB.Append("<hostnames>");
                    foreach (string host in item.Hostnames)
                    {
                        if (!string.IsNullOrEmpty(host))
                        {
                            objSB.Append("<hostname>" + SecurityElement.Escape(host) + "</hostname>");
                        }
                    }
                    objSB.Append("</hostnames>");
                }
                objSB.Append("</solution>");
            }
            objSB.Append("</solutions>");

            XmlDocument objXD = new XmlDocument();
            objXD.LoadXml(objSB.ToString());
            return objXD;
        }

        /// <summary>
        /// Si la liste des solutions est en lecture seule
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this._tblSolutions.IsReadOnly;
            }
        }

        /// <summary>
        /// Méthode qui renvoit un énumérateur.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            return this._tblSolutions.GetEnumerator();
        }

        /// <summary>
        /// Retourne un objet de type IAdxSolution
        /// </summary>
        public object this[object key]
        {
            get
            {
                // Keys must be strings; any other key type throws on the cast.
                return _tblSolutions[(string)key];
            }
            set
            {
                _tblSolutions[(string)key] = (IAdxSolution)value;
            }
        }

        /// <summary>
        /// Supprime des informations d'une solution de la liste.
        /// </summary>
        public void Remove(object key)
        {
            _tblSolutions.Remove((string)key);
        }

        /// <summary>
        /// Renvoit un booléen indiquant si la liste contient les informations d'une solution.
        /// </summary>
        public bool Contains(object key)
        {
            return _tblSolutions.Contains((string)key);
        }

        /// <summary>
        /// Supprime toutes les solutions de la liste.
        /// </summary>
        public void Clear()
        {
            _tblSolutions.Clear();
        }

        /// <summary>
        /// Retourne la liste des solutions.
        /// </summary>
        public List<IAdxSolution> SolutionsValues
        {
            get
            {
                return _tblSolutions.Values.Cast<IAdxSolution>().ToList();
            }
        }

        /// <summary>
        /// Récupère les différentes solutions
        /// </summary>
        public ICollection Values
        {
            get
            {
                return this._tblSolutions.Values;
            }
        }

        /// <summary>
        /// Ajoute une solution à la liste.
        /// </summary>
        public void Add(object key, object value)
        {
            _tblSolutions.Add((string)key, (IAdxSolution)value);
        }

        /// <summary>
        /// Récupère les noms des solutions.
        /// </summary>
        public ICollection Keys
        {
            get
            {
                return this._tblSolutions.Keys;
            }
        }

        /// <summary>
        /// Renvoit si la taille de la liste est fixe.
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return this._tblSolutions.IsFixedSize;
            }
        }

        /// <summary>
        /// Retourne un booléen pour savoir si la liste est synchronisé.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this._tblSolutions.IsSynchronized;
            }
        }

        /// <summary>
        /// Retourne le nombre de solutions dans la liste.
        /// </summary>
        public int Count
        {
            get
            {
                return this._tblSolutions.Count;
            }
        }

        /// <summary>
        /// Copie les éléments de la liste dans un tableau.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            this._tblSolutions.CopyTo(array, index);
        }

        /// <summary>
        /// Retourne un objet permettant de synchroniser l'accès à cette collection.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this._tblSolutions.SyncRoot;
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this._tblSolutions.GetEnumerator();
        }
    }
}
