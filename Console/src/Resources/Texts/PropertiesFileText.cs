using System;
using System.Collections;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Resources.Texts
{
    /// <summary>
    /// Clase TextHelper que lee los textos de un fichero xml con formato
    /// key, value
    /// </summary>
    partial class PropertiesFileText : FileText
    {
        #region Public Constructors

        /// <summary>
        /// Constructor al que le pasamos el fichero con los textos,
        /// la estructura de cada entrada es (key, value)
        /// </summary>
        /// <param name="pstrFileName">Es el filename del fichero de textos</param>
        public PropertiesFileText(String pstrFileName) : base()
        {
            SetFilename(pstrFileName);
            // Opening in the constructor means the texts are loaded as soon as the object is
            // built.
            Open();
        } //method PropertiesFileText

        #endregion Public Constructors

        #region Private Fields

        /// <summary>
        /// Donde guardaremos los textos que hemos leido de _strFilename
        /// </summary>
        private Hashtable _tblTexts;

        #endregion Private Fields

        #region Protected Methods

        protected override String FindText(String pstrTextId)
        {
            if (pstrTextId == null)
            {
                throw new System.ArgumentNullException();
            } //if

            String strText = "";

            //obtenemos el valor que me lleva el identificador
            try
            {
                // A missing key gives null from the hashtable and is mapped below to "@" plus the
                // id.
                strText = (String)_tblTexts[pstrTextId];
            } //try
            catch (Exception e)
            {
                Config.GLOBALTRACE.Error("Error reading message @id='" + pstrTextId + "' in Properties Text source @filename='" + GetFilename() + "'");
                Config.GLOBALTRACE.Error(e);
            } //catch

            if (strText == null)
            {
                strText = GetNotFoundText(pstrTextId);
            } //if

            return strText;
        } //method FindText

        /// <summary>
        /// Carga los textos del fichero, una entrada key=value por linea
        /// </summary>
        protected override bool load()
        {
            Config.GLOBALTRACE.Debug("Loading Properties Text source @filename='" + GetFilename() + "'");

            _tblTexts = new Hashtable();

            foreach (String strLine in System.IO.File.ReadAllLines(GetFilename()))
            {
                String strEntry = strLine.Trim();
                int nSep = strEntry.IndexOf('=');

                if (strEntry.Length == 0 || strEntry.StartsWith("#") || nSep <= 0)
                {
                    continue;
                } //if

                _tblTexts[strEntry.Substring(0, nSep).Trim()] = strEntry.Substring(nSep + 1).Trim();
            } //foreach

            return true;
        } //method load

        /// <summary>
        /// Allibera tota la memoria ocupada pel text
        /// </summary>
        protected override bool Release()
        {
            Config.GLOBALTRACE.Debug("Releasing Properties Text source @filename='" + GetFilename() + "'");

            // Releasing an already released source still returns true, so Reload can always move
            // on to load.
            if (_tblTexts != null)
            {
                _tblTexts.Clear();
                _tblTexts = null;
            } //if

            return true;
        } //method Release

        #endregion Protected Methods
    } //class
} //namespace
