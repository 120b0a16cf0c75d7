/*
 * Holds setters for the server, ports, folder, user, password, language, keys and other URL parts.
 * generateX3Url returns the X3 URL as a String.
 */
using System;

namespace com.lornetro.util.rsrc
{
    public interface IXRsrcUrlAddressX3
    {
        #region Methodes
        String generateX3Url();
        void setEvent(String strEvent);
        void setFolder(String strFolder);
        void setFonction(String strFonction);
        void setSilentClose(bool silentClose);
        /// <summary>
        /// setKeys takes a string array, while every other setter takes a single String, int or
        /// bool.
        /// </summary>
        void setKeys(string[] keys);
        void setLang(String strLang);
        void setOperation(String operation);
        void setPassword(String strPassword);
        void setPort(int i);
        void setRetour(int i);
        void setServer(String strServer);
        void setSolution(String strSolution);
        void setSupVers(String strSupVers);
        void setTrtSrvHost(String strTrtSrvHost);
        void setTrtSrvPort(int i);
        void setUser(String strUser);
        void setVariante(String strVariante);
        #endregion
    }
}
