using BeldeLix.Console.Resources.Configuration;
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace BeldeLix.Console.AdxComponents
{
    /// <summary>
    /// Classe permettant d'obtenir un nouvel objet solution en fonction de son descripteur de type dans l'objet principal 
    /// de la DLL.
    /// </summary>
    public static class CAdxSolutionFactory
    {
        // Les champs statiques
        public static readonly Type CST_DEFAULT_SOLUTION_TYPE;
        /// <summary>
        /// Key under which the default solution type is registered; it can never be unregistered.
        /// </summary>
        public static readonly string CST_DEFAULT_SOLUTION_TYPENAME;
        private static Hashtable _tblSolutionsTypes;

        // Constructeur statique
        static CAdxSolutionFactory()
        {
            CST_DEFAULT_SOLUTION_TYPE = typeof(CAdxSolution);
            CST_DEFAULT_SOLUTION_TYPENAME = "CAdxSolution";
            _tblSolutionsTypes = new Hashtable();
            _tblSolutionsTypes.Add(CST_DEFAULT_SOLUTION_TYPENAME, CST_DEFAULT_SOLUTION_TYPE);
        }

        // Les méthodes publiques
        /// <summary>
        /// Enregistre un nouveau type de solution
        /// </summary>
        /// <param name="pstrTypeName">Nom du nouveau type</param>
        /// <param name="pAdxSolType">Type</param>
        /// <param name="pConfig">Configuration</param>
        public static bool RegisterNewType(string pstrTypeName, Type pAdxSolType, Config pConfig)
        {
            bool registered = false;
            // A type is accepted only once per name, and only if it implements an interface named
            // like IAdxSolution, matched by simple name.
            if (!_tblSolutionsTypes.ContainsKey(pstrTypeName) && pAdxSolType != null && pAdxSolType.GetInterface(typeof(IAdxSolution).Name) != null)
            {
                _tblSolutionsTypes.Add(pstrTypeName, pAdxSolType);
                registered = true;
            }
            return registered;
        }

        /// <summary>
        /// Dérénregistre un nouveau type de solution
        /// </summary>
        /// <param name="pstrTypeName">Nom du nouveau type</param>
        /// <param name="pConfig">Configuration</param>
        public static bool UnregisterType(string pstrTypeName, Config pConfig)
        {
            bool unregistered = false;
            if (pstrTypeName != CST_DEFAULT_SOLUTION_TYPENAME && _tblSolutionsTypes.ContainsKey(pstrTypeName))
            {
                _tblSolutionsTypes.Remove(pstrTypeName);
                unregistered = true;
            }
            return unregistered;
        }

        /// <summary>
        /// Obtenir une nouvelle instance de solution
        /// </summary>
        /// <param name="pstrType">Type de la solution à créer</param>
        /// <param name="pbDefType">Si le type spécifié n'existe pas va t-on créer une solution avec le type par défaut ?</param>
        /// <param name="pConfig">Configuration</param>
        public static IAdxSolution GetAdxSolutionFromType(string pstrType, bool pbDefType, Config pConfig)
        {
            IAdxSolution adxSolution = null;
            Type type = null;
            // An unknown type name gives null unless pbDefType asks for the default CAdxSolution.
            if (_tblSolutionsTypes.ContainsKey(pstrType))
                type = (Type)_tblSolutionsTypes[pstrType];
            else if (pbDefType)
                type = (Type)_tblSolutionsTypes[CST_DEFAULT_SOLUTION_TYPENAME];
            if (type != null)
            {
                try
                {
                    // The type needs a public constructor taking only a Config; a failure is
                    // logged and null returned.
                    adxSolution = (IAdxSolution)type.Assembly.CreateInstance(type.FullName, false, BindingFlags.Default, null, new object[] { pConfig }, null, new object[0]);
                }
                catch (Exception ex)
                {
                    pConfig.MODULETRACE.Error("Could not create solution type " + pstrType);
                    pConfig.MODULETRACE.Error(ex);
                }
            }
            return adxSolution;
        }

        /// <summary>
        /// Obtenir une nouvelle instance de solution
        /// </summary>
        /// <param name="pstrType">Type de la solution à créer</param>
        /// <param name="pConfig">Configuration</param>
        public static IAdxSolution GetAdxSolutionFromType(string pstrType, Config pConfig)
        {
            return GetAdxSolutionFromType(pstrType, false, pConfig);
        }
    }
}
