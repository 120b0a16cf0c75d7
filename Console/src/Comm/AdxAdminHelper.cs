/*
 * Holds one lazily opened admin connection for a solution and uses it to look up a component in
 * the remote install description. The target server comes from the runtime component XML when that
 * is given, else from the solution's default runtime component. The first successful connect is
 * kept in AdxAdmAdxInstall and reused until Dispose closes it. GetAdxAdmAdxInstall and
 * GetAdxInstallComponent both open the connection on demand.
 */
using System;
using System.Xml;

using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.Comm
{
    public class AdxAdminHelper: IDisposable
    {
        private readonly IAdxSolution            adxsolution;

        private readonly Config                  cfgConfig;
        private readonly IText                   txtHelper;
        private readonly XmlDocument             _xmlComponentRuntime;

        private IAdxAdmin AdxAdmAdxInstall { get; set; }
		
		/// <summary>
		/// May return null when the connect attempt fails.
		/// </summary>
		public IAdxAdmin GetAdxAdmAdxInstall()
		{
			if (AdxAdmAdxInstall == null)
				AdxAdminConnect();
			return AdxAdmAdxInstall;			
		}


        /// <summary>
        /// txtHelper stays null when no config is given.
        /// </summary>
        public AdxAdminHelper(IAdxSolution padxsolution, XmlDocument runtimeComponent, Config pcfgConfig)
        {
            adxsolution  = padxsolution;
            _xmlComponentRuntime = runtimeComponent;

            cfgConfig    = pcfgConfig;
            if (pcfgConfig != null)
                txtHelper   = ResourceHelper.GetText(pcfgConfig);
        }
        /// <summary>
        /// Closes the cached client if one was opened.
        /// </summary>
        public void Dispose()
        {
            AdxAdmAdxInstall?.Close();
        }

        public IAdxComponent GetAdxInstallComponent(IAdxComponent currTargetComp)
        {
            return GetAdxInstallComponent(currTargetComp.Name, currTargetComp.Family, currTargetComp.Type);
        }
        /// <summary>
        /// Returns the first component of the remote install whose name, family and type all equal
        /// the arguments exactly (ordinal, case-sensitive). Returns null when connecting or
        /// fetching the install fails, or when nothing matches.
        /// </summary>
        public IAdxComponent GetAdxInstallComponent(string componentName, string componentFamily, string componentType)
        {
            IAdxComponent currComp = null;
            string result = AdxAdminConnect();
            if (result != AdxServer.CST_RESPONSE_OK)
                return currComp;

        	CAdxInstall adxInstall = null;
            result = AdxAdmAdxInstall?.GetAdxInstall(out adxInstall);
            if (result != AdxServer.CST_RESPONSE_OK)
                return currComp;

            if (adxInstall != null)
            {
                foreach (IAdxComponent component in adxInstall.Components)
                {
                    if (component.Name == componentName
                            && component.Family == componentFamily
                            && component.Type == componentType)
                    {
                        currComp = component;
                        break;
                    }
                }
            }
            return currComp;
        }

        /// <summary>
        /// Verif if the connexion is OK and set the AdxAdmAdxInstall
        /// </summary>
        private string AdxAdminConnect()
        {       
            // Only a successful connect keeps AdxAdmAdxInstall; later calls then return OK
            // without retrying. A failed credential check or Connect clears it for a later retry.
            if (AdxAdmAdxInstall == null)
            {
                // The server name comes from the XML node when both the document and the node
                // exist, else from the solution's default runtime component. Empty node text is
                // used as is, since ?? replaces only null.
                string serverAdminName = Server.GetFullHostName(_xmlComponentRuntime?.SelectSingleNode("/module/component.runtime.servername")?.InnerText 
                                                ?? adxsolution.DefaultMainRuntimeComponent.ServerName, cfgConfig);
                IServer _serverAdmin = ServerProvider.GetServer(serverAdminName, cfgConfig);
                try
                {
                    // If building the client throws, the property stays null, so the next call
                    // tries again.
                    AdxAdmAdxInstall = ClientBuilder.NewAdxAdmin(_serverAdmin.GetHostName(), _serverAdmin.GetPort(),
                        _serverAdmin.GetUser(), _serverAdmin.GetPwd(), cfgConfig);
                }
                catch (Exception ex)
                {
                    cfgConfig.MODULETRACE.Error(txtHelper.GetText("errConnectAdxAdmin"));
                    cfgConfig.MODULETRACE.Error(ex.Message);
                    return AdxServer.CST_RESPONSE_NOK;
                }
                // The client is closed and dropped when this check fails. A password equal to "CRYPT:"
                // counts as missing.
                if (string.IsNullOrEmpty(_serverAdmin.GetPort()) || string.IsNullOrEmpty(_serverAdmin.GetUser())
                        || string.IsNullOrEmpty(_serverAdmin.GetPwd()) || _serverAdmin.GetPwd() == "CRYPT:")
                {
                    AdxAdmAdxInstall.Close();
                    AdxAdmAdxInstall = null;
                    return AdxServer.CST_RESPONSE_NOK;
                }

                string result = AdxAdmAdxInstall.Connect();
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    cfgConfig.MODULETRACE.Error(txtHelper.GetText("errConnectAdxAdmin"));
                    cfgConfig.MODULETRACE.Error(result);
                    AdxAdmAdxInstall.Close();
                    AdxAdmAdxInstall = null;
                }
                return result;
            }
            return AdxServer.CST_RESPONSE_OK;
        }
    }
}
