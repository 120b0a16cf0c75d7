using System;
using System.IO;
using System.Resources;

namespace BeldeLix.Console.Resources.Texts
{
    /// <summary>
    /// Clase abstracta base que implementa el la parte común del TextHelper
    /// </summary>
    public abstract class TextReader : IText, IDisposable
    {
        #region Private Fields

        //el lenguaje que se considera en ese momento el del text
        private String _strLang;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// Hace un replace de los parámetros
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        /// <param name="arg1">Es el argumento 1</param>
        public abstract String GetText(String pstrTextId, String arg1);

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// Hace un replace de los parámetros
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        /// <param name="arg1">Es el argumento 1</param>
        /// <param name="arg2">Es el argumento 2</param>
        public abstract String GetText(String pstrTextId, String arg1, String arg2);

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// Hace un replace de los parámetros
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        /// <param name="arg1">Es el argumento 1</param>
        /// <param name="arg2">Es el argumento 2</param>
        /// <param name="arg3">Es el argumento 3</param>
        public abstract String GetText(String pstrTextId, String arg1, String arg2, String arg3);

        /// <summary>
        /// Obtiene la cadena de texto correspondiente al identificador que se le pasa
        /// </summary>
        /// <param name="pstrTextId">Identificador del texto a recuperar</param>
        public abstract String GetText(String pstrTextId);

        ///<summary>
        /// Obtiene el lenguaje del text TextHelper
        ///</summary>
        public String GetLang()
        {
            return _strLang;
        } //method GetLang

        /// <summary>
        /// Cambia el lenguaje del de texto, primero se cierra el lenguaje
        /// actual y luego se abre el nuevo
        /// </summary>
        /// <param name="pstrLang">Es el nuevo lenguaje</param>
        public bool SetLang(String pstrLang)
        {
            // The first assignment only opens; later changes close the current texts first and
            // leave the language unchanged if closing fails.
            if (_strLang != null)
            {
                Configuration.Config.GLOBALTRACE.Debug("Asking to change lang from \"" + GetLang() + "\" to \"" + pstrLang + "\"");

                if (Close())
                {
                    Configuration.Config.GLOBALTRACE.Info("Change lang to " + pstrLang);
                    _strLang = pstrLang;
                    return Open();
                } //if
                else
                {
                    return false;
                } //if else
            } //if
            else
            {
                _strLang = pstrLang;
                return Open();
            } //if else
        } //method SetLang

        #endregion Public Methods

        #region Protected Methods

        //----------------------------------------------------
        //
        //  Methods
        //
        //----------------------------------------------------

        /// <summary>
        /// Cierra el de texto para el lenguaje que tenemos
        /// </summary>
        protected abstract bool Close();

        /// <summary>
        /// Obtiene los textos de un lenguaje
        /// </summary>
        protected abstract bool Open();

        /// <summary>
        /// Devuelve el string que se le pasa con un "@", puede usarse para no encontrado
        /// </summary>
        /// <param name="pstrTextId">La clave del texto</param>
        protected String GetNotFoundText(String pstrTextId)
        {
            if (pstrTextId == null)
            {
                throw new System.ArgumentNullException();
            } //if

            // Missing texts are shown with a leading "@", for example "title" becomes "@title", so
            // they stand out on screen.
            return ("@" + pstrTextId);
        } //method GetNotFoundText

        #endregion Protected Methods

        #region Protected Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected TextReader() : base()
        {
        } //method TextReader

        #endregion Protected Constructors

        #region Public Methods

        /// <summary>
        /// Dispose only closes; the result of Close is ignored.
        /// </summary>
        public void Dispose()
        {
            Close();
        } //method Dispose

        #endregion Public Methods
    }//class
}//namespace
