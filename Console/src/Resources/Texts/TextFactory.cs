using System;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Resources.Texts
{
    /// <summary>
    /// Obtiene instancias del los tipo de text en función del literal que se le pasa
    /// </summary>
    class TextFactory
    {
        #region Private Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        private TextFactory() : base()
        {
        } //method TextFactory

        #endregion Private Constructors

        #region Public Methods

        /// <summary>
        /// Retorna la instancia del tipo de text a través de los literales
        /// que tenemos en la clase TextCST, o null si el literal no es correcto
        /// </summary>
        public static IText getTextHelper(String pstrType, Object pobjParam1)
        {
            IText resultText = null;

            //hago les comprovacions
            switch (pstrType.ToLower())
            {
                case TextCST.CSTTYPEXMLFILE:
                    //miro que el fichero que se'm passa siga un String
                    resultText = new XMLFileText((String)pobjParam1);
                    break;
                case TextCST.CSTTYPEPROPERTIESFILE:
                    //miro que el fichero que se'm passa siga un String
                    resultText = new PropertiesFileText((String)pobjParam1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            } //switch

            return resultText;
        } //method getTextHelper

        #endregion Public Methods
    }//class
}//namespace
