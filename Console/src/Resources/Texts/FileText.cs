using System;
using System.IO;
using log4net;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Resources.Texts
{
    /// <summary>
    /// Clase base para representar todas las fuentes de texto que viven en ficheros
    /// Ofrece el mecanismo para saber si el fichero ha cambiado y obtener el texto a partir de el identificador
    /// </summary>
    public abstract class FileText : TextReader, IReloadable
    {
        #region Private Fields

        // Nombre del fichero
        private String _strFilename;

        //timestamp del fichero
        private DateTime _dtFileTimestamp;

        #endregion Private Fields

        #region Protected Methods

        //----------------------------------------------------
        //
        //  Methods
        //
        //----------------------------------------------------

        protected abstract String FindText(String pstrTextId);

        /// <summary>
        /// load must fill the text table; Open records the file timestamp only after load succeeds.
        /// </summary>
        protected abstract bool load();
        protected abstract bool Release();

        /// <summary>
        /// Establece el nombre del fichero
        /// </summary>
        /// <param name="pstrFilename">El nombre del fichero</param>
        protected void SetFilename(String pstrFilename)
        {
            _strFilename = pstrFilename;
        } //method SetFilename

        /// <summary>
        /// Obtiene el nombre del fichero
        /// </summary>
        protected String GetFilename()
        {
            return _strFilename;
        } //method GetFilename

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// Hace un replace de los parámetros
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        /// <param name="arg1">El argumento 1</param>
        public override String GetText(String pstrTextId, String arg1)
        {
            return String.Format(GetText(pstrTextId), arg1);
        } //method GetText

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// Hace un replace de los parámetros
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        /// <param name="arg1">El argumento 1</param>
        /// <param name="arg2">El argumento 2</param>
        public override String GetText(String pstrTextId, String arg1, String arg2)
        {
            return String.Format(GetText(pstrTextId), arg1, arg2);
        } //method GetText

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// Hace un replace de los parámetros
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        /// <param name="arg1">El argumento 1</param>
        /// <param name="arg2">El argumento 2</param>
        /// <param name="arg3">El argumento 3</param>
        public override String GetText(String pstrTextId, String arg1, String arg2, String arg3)
        {
            return String.Format(GetText(pstrTextId), arg1, arg2, arg3);
        } //method GetText

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        public override String GetText(String pstrTextId)
        {
            if (pstrTextId == null)
            {
                throw new System.ArgumentNullException();
            } //if

            //antes de pedir el texto comprobamos si el fichero ha cambiado, si es así forzamos un reload
            if (HasChanged())
            {
                Reload();
            } //if

            return FindText(pstrTextId);
        } //method GetText

        /// <summary>
        /// Recarga el Text para coger las últimas configuraciones
        /// </summary>
        public bool Reload()
        {
            // Reload does not refresh the stored timestamp, so after a reload HasChanged keeps
            // reporting a change until Open runs again.
            Config.GLOBALTRACE.Debug("Asking to reload Text source @filename='" + GetFilename() + "'");

            // load runs only if Release succeeds; a failed release leaves the old texts in place.
            if (Release())
            {
                return load();
            } //if
            else
            {
                return false;
            } //if else
        } //method Reload

        /// <summary>
        /// Indica si el fichero de texto ha cambiado
        /// </summary>
        public bool HasChanged()
        {
            // Any difference, earlier or later, counts as a change; GetLastWriteTime on a missing
            // file returns a fixed date rather than throwing.
            if (System.DateTime.Compare(_dtFileTimestamp, System.IO.File.GetLastWriteTime(GetFilename())) != 0)
            {
                Config.GLOBALTRACE.Debug("Text source @filename='" + GetFilename() + "' has changed");
                return true;
            } //if

            return false;
        } //method HasChanged

        #endregion Public Methods

        #region Protected Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected FileText() : base()
        {
        } //FileText

        #endregion Protected Constructors

        #region Protected Methods

        protected override bool Close()
        {   //el cerrar es realmente en este caso la liberación del filetext
            return Release();
        } //method Close

        protected override bool Open()
        {   //el open es realmente el load
            // The timestamp is taken after loading, so a file written during the load is picked up
            // on the next lookup.
            bool bRes = load();

            if (bRes)
            {
                _dtFileTimestamp = File.GetLastWriteTime(GetFilename());
                return true;
            }

            return bRes;

        } //method Open        

        #endregion Protected Methods
    } //class FileText
} //namespace
