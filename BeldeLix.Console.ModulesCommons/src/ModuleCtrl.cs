using System.Collections;
using System.Net;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using System.Xml.XPath;
using log4net;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System.Linq;

namespace BeldeLix.Console.ModulesCommons
{
	/// <summary>
	/// Contrôleur commun des modules : serveurs, composants, verrous et requêtes AdxAdmin.
	/// </summary>
	public class ModuleCtrl
	{
        /// <summary>
        /// Class-wide log4net logger, used alongside _traceHelper by the unlock, request,
        /// dictionary-check and ODBC lookup paths.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Module passed to the constructor; CurrentModule exposes it read-only.
        /// </summary>
        protected IModule _module;
        /// <summary>
        /// Scope pane given at construction; _console is taken from its Console, and the version
        /// readers write their status text through that Console.
        /// </summary>
        protected IModuleScopePane _scopePane;
        protected IConsole _console;
        /// <summary>
        /// Configuration given at construction. It supplies the trace and text helpers and is
        /// passed to ServerProvider and ClientBuilder, even in methods that also receive a Config
        /// argument of their own.
        /// </summary>
        protected Config _cfgConfig;
        protected ITrace _traceHelper;
        protected IText _textHelper;
        /// <summary>
        /// Static slot for a GetSolutionList callback; because it is static, one value is shared by
        /// every ModuleCtrl instance.
        /// </summary>
        public static GetSolutionList getSolutionListDelegate;
        public delegate CAdxSolutionList GetSolutionList();
        /// <summary>
        /// Static monitor shared by all instances, so that when several threads need credentials at
        /// the same time, their AdxAccountForm dialogs are shown one after another.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// Registry view targeted by AdxRegistryImport. Bit64x runs a plain reg import, Bit32x adds
        /// /reg:32, and Bit321And64 runs the plain import first and then the /reg:32 one.
        /// </summary>
        public enum Architecture
        {
            Bit64x, 
            Bit32x,
            Bit321And64
        }

		/// <summary>
		/// pscopePane and pcfgConfig are dereferenced immediately, so both must be non-null; the
		/// console, trace helper and text helper then stay fixed for the life of the controller.
		/// </summary>
		public ModuleCtrl(IModule pmodule,IModuleScopePane pscopePane,Config pcfgConfig)
		{
			_module = pmodule;
			_scopePane = pscopePane;
            _console = _scopePane.Console;
			_cfgConfig = pcfgConfig;
            _traceHelper = _cfgConfig.MODULETRACE;
            _textHelper = ResourceHelper.GetText(_cfgConfig);
        }

	    public IModule CurrentModule
	    {
	        get { return _module; }
	    }

		#region overidables
		/// <summary>
		/// Chargement des informations d'un serveur (Dictionnaire & APPLICATION) à partir du
		/// Dictionnaire.
		/// </summary>
		/// <param name="pxmlServer">Document xml de description du serveur</param>
		public virtual bool LoadServer(XmlDocument  pxmlServer)
		{
            // Refreshes a server description document in place. It expects a root element with
            // name and type attributes and a servername child, and replaces the module children
            // with the component record fetched from the remote AdxAdmin inventory. It returns
            // false after reporting an error when credentials, the inventory or the matching
            // component cannot be obtained.
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlServer=\"" + pxmlServer + "\"]");

            bool bRet = true ;

			//Stage dossier
            _console.SetStatusText( _textHelper.GetText("msgLoadServer"));//"Chargement serveur AdxAdmin ..." ;

			// Suppression des noeuds module
			XmlNodeList xmlnodelstModule = pxmlServer.DocumentElement.SelectNodes("./module") ;
			// Every direct module child is detached here, but the list still references them, so
			// the first one can be compared with the fresh record below; after the final append
			// the document has exactly one module child.
			foreach ( XmlNode xmlnode in xmlnodelstModule )
				pxmlServer.DocumentElement.RemoveChild(xmlnode) ;

            //Chargement dictionnaire et adxinstall
            IServer server = ServerProvider.GetServer(pxmlServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig) ;
            // Fills in a missing port, user or password by prompt, cache or dialog before any
            // connection is attempted; the same server object is then used to fetch the inventory.
            if (!LoadServer(server, _cfgConfig))
                {
                _console.SetStatusText(_textHelper.GetText("errCanGetServer"));//"Impossible d'obtenir le serveur !" ) ;
				return false ;
			}
			
			// chargement de l'adxinstall associé normalement
			_console.FastDialog.Alert(IConsoleAlertIcon.Wait, _textHelper.GetText("msgLoadServer")); //"Chargement du serveur AdxAdmin ..."

		    // Stays null unless the inventory holds a component whose name and family match the
		    // root element's name and type attributes.
		    IAdxComponent componentInAdxInsall = null;
			CAdxInstall adxInstallInConfig;
		    // The inventory is read from the same host that the servername child names.
		    if (LoadAdxInstall(out adxInstallInConfig, server))
		    {
		        string strXmlServerName = pxmlServer.DocumentElement.Attributes["name"].InnerText;
		        string strXmlServerFamily = pxmlServer.DocumentElement.Attributes["type"].InnerText;

		        foreach (IAdxComponent adxinstallcomp in adxInstallInConfig.Components)
		        {
		            // The comparison is exact and case-sensitive, and the first matching entry
		            // ends the search.
		            if (adxinstallcomp.Name == strXmlServerName &&
		                adxinstallcomp.Family == strXmlServerFamily)
		            {
		                componentInAdxInsall = adxinstallcomp;
		                break;
		            }
		        }
		    }
			else
			{
				_console.FastDialog.CloseAlert();
                // The wait alert is closed before the error box appears, so the two are never on
                // screen together.
                SolutionHelper.ShowError(_textHelper.GetText("errConnectAdxAdmin"), string.Format(_textHelper.GetText("msgLoadAdxInstall"), "AdxAdmin"), _traceHelper);//"Chargement adxinstall"
				return false;
			}

			// Reached when an inventory was loaded but holds no entry for this name and family;
			// the error text ends with the root name, or with nothing if that attribute is absent.
			if (componentInAdxInsall == null)
			{
				_console.FastDialog.CloseAlert();
				SolutionHelper.ShowError(_textHelper.GetText("errCompNotFoundAdxInstall") + " - " + pxmlServer.DocumentElement.Attributes["name"]?.InnerText + "\n", string.Format(_textHelper.GetText("msgLoadAdxInstall"), "AdxAdmin"), _traceHelper);//"Composant introuvable dans le fichier adxinstall"
				return false;
			}

            // Ajout dans la console
            _cfgConfig.MODULETRACE.Info(_textHelper.GetText("msgLoadServer") + " - " + componentInAdxInsall.Name);//"Chargement du serveur"
            // Records the inventory entry as received, before ServerName is replaced below.
            _cfgConfig.MODULETRACE.Info("[component=\"" + componentInAdxInsall.Name + "\"," 
				+ "family=\"" + componentInAdxInsall.Family + "\"," 
				+ "type=\"" + componentInAdxInsall.Type +  "\"," 
				+ "server=\"" + componentInAdxInsall.ServerName +  "\"," 
				+ "path=\"" + componentInAdxInsall.Path + "\"]");

            // The inventory's server name is replaced by the host name of the resolved server, so
            // both the new module child and a rebuilt servername child carry the host that was
            // actually contacted.
            componentInAdxInsall.ServerName = server.GetHostName();
            // Serialized after the host-name change so the appended record includes it.
            XmlDocument xmlDocComponent = componentInAdxInsall.ToXml();

			// on met à jour les information présentes dans le fichier de la solution
			if (xmlnodelstModule.Count > 0)
			{
				// Only the first former module node is compared. A document that had no module
				// child skips the comparison and simply gains the new record.
				XmlNode xmlnodeModuleOld = xmlnodelstModule[0] ;
				
				// The XPath is built from the lowercased family; for example, family WEB gives
				// ./component.web.installstatus, which is read from both the old module node and
				// the fresh record.
				string strCurrentXPath = "./component." + componentInAdxInsall.Family.ToLower() + ".installstatus" ;
				// The comparison ignores case, so ACTIVE against active counts as unchanged and
				// keeps the existing label, comment and paths; any other difference resets the
				// document.
				if (xmlnodeModuleOld.SelectSingleNode(strCurrentXPath).InnerText.ToUpper() != xmlDocComponent.DocumentElement.SelectSingleNode(strCurrentXPath).InnerText.ToUpper())
				{
					// RemoveAll drops attributes as well as children, which is why type and name
					// are recreated before being filled from the inventory record; label and
					// comment come back empty.
					pxmlServer.DocumentElement.RemoveAll() ;
					pxmlServer.DocumentElement.Attributes.Append(pxmlServer.CreateAttribute("type")) ;
					pxmlServer.DocumentElement.Attributes.Append(pxmlServer.CreateAttribute("name")) ;
					pxmlServer.DocumentElement.AppendChild(pxmlServer.CreateElement("label")) ;
					pxmlServer.DocumentElement.AppendChild(pxmlServer.CreateElement("comment")) ;
					pxmlServer.DocumentElement.AppendChild(pxmlServer.CreateElement("configpath")) ;
					pxmlServer.DocumentElement.AppendChild(pxmlServer.CreateElement("servername")) ;

					pxmlServer.DocumentElement.Attributes["type"].InnerText = componentInAdxInsall.Family ;
					pxmlServer.DocumentElement.Attributes["name"].InnerText = componentInAdxInsall.Name ;
					pxmlServer.DocumentElement.SelectSingleNode("./label").InnerText = "" ;
					pxmlServer.DocumentElement.SelectSingleNode("./comment").InnerText = "" ;
					pxmlServer.DocumentElement.SelectSingleNode("./configpath").InnerText = componentInAdxInsall.Path ;
					pxmlServer.DocumentElement.SelectSingleNode("./servername").InnerText = componentInAdxInsall.ServerName ;
				}
			}

			// Insertion des inofrmations du composant (general + all)
			XmlNode xmlNodeModule = pxmlServer.ImportNode(xmlDocComponent.DocumentElement, true) ;
			// Appended after any reset, so a rebuilt document ends with label, comment,
			// configpath, servername and module, in that order.
			pxmlServer.DocumentElement.AppendChild(xmlNodeModule);
			_console.FastDialog.CloseAlert() ;
			return bRet ;
		}

        /// <summary>
        /// Cette methode charge un AdxInstall si celui-ci n'a pas encore ete charge
        /// En arriere plan, la methode cree egalement un client AdxAdmin pour obtenir les informations de l'install courante
        /// </summary>
        public virtual bool LoadAdxInstall(out CAdxInstall padxInst, IServer psrvAdxinst)
        {
            // Cleared first so the credential-failure return below leaves the out value null.
            padxInst = null;
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[padxInst=\"" + padxInst + "\",psrvAdxinst=\"" + psrvAdxinst + "\"]");
            // The status text shows host and port joined by a colon, for example server1:1818 for
            // a server reporting those values.
            _console.SetStatusText(String.Format(_textHelper.GetText("msgLoadAdxInstall"), (psrvAdxinst.GetHostName() + ":" + psrvAdxinst.GetPort())));//"Chargement AdxInstall"
            if (!LoadServer(psrvAdxinst, _cfgConfig))
            {
                _console.SetStatusText(_textHelper.GetText("errCanGetAdxInstall"));//"Impossible d'obtenir l'Adxinstall'" ) ;
                return false;
            }
            _console.SetStatusText("");
            if (padxInst == null)
            {
                // load adxinstall distant à partir d'AdxAdmin
                _console.FastDialog.Alert(IConsoleAlertIcon.Wait, string.Format(_textHelper.GetText("msgLoadAdxInstall"), (psrvAdxinst.GetHostName() + ":" + psrvAdxinst.GetPort())));//"Chargement AdxInstall"
                // The client is built from the credentials LoadServer just ensured, and the using
                // block disposes of it on both the error path and the success path.
                using (IAdxAdmin adxAdmin = ClientBuilder.NewAdxAdmin(psrvAdxinst.GetHostName(), psrvAdxinst.GetPort(), psrvAdxinst.GetUser(), psrvAdxinst.GetPwd(), _cfgConfig))
                {
                    // Success is judged only by the returned string equalling CST_RESPONSE_OK. Any
                    // other text is shown in a message box after the wait alert is closed,
                    // whatever the run mode.
                    string retour = adxAdmin.GetAdxInstall(out padxInst);
                    if (retour != AdxServer.CST_RESPONSE_OK)
                    {
                        _console.SetStatusText(_textHelper.GetText("errCanGetAdxInstall"));//"Impossible d'obtenir l'Adxinstall'" ) ;
                        _console.FastDialog.CloseAlert();
                        MessageBox.Show(_textHelper.GetText("errCanGetAdxInstall") + Config.LocalPlatformBr + retour, string.Format(_textHelper.GetText("msgLoadAdxInstall"), (psrvAdxinst.GetHostName() + ":" + psrvAdxinst.GetPort())), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                // Closed here on success; the error branch above has already closed it before
                // showing its message box.
                _console.FastDialog.CloseAlert();
            }
            return true;
        }       

		/// <summary>
		/// Cette méthode charge un composant dans son AdxInstall si celui-ci est connu 
		/// à partir du composant
		/// </summary>
		public bool UpdateAdxInstalls(IAdxComponent  pComp)
		{
            // Pushes one component's current settings back into the remote inventory. It ensures
            // credentials, fetches the latest inventory, overwrites the matching entry from pComp
            // and sends the whole inventory back, returning false if any step fails.
            IServer srv = ServerProvider.GetServer(pComp.ServerName, _cfgConfig);
			if (LoadServer(srv, _cfgConfig))
			{
				using (IAdxAdmin cliAdxAdmin = ClientBuilder.NewAdxAdmin(srv.GetHostName(), srv.GetPort(), srv.GetUser(), srv.GetPwd(), _cfgConfig))
				{
					//demmare la connexion distante
					string pstrRetour = cliAdxAdmin.Connect() ;
					// Connect and fetch failures return false without a message; only a missing
					// component and a failed upload are reported to the user and the trace.
					if (pstrRetour != AdxServer.CST_RESPONSE_OK )
					{
						return false ;
					}
					// charge le dernier adxinstall disponible depuis le serveur distant
					CAdxInstall adxInstall ;
					// Fetched after connecting, so the upload below starts from the inventory as
					// the server currently holds it.
					pstrRetour = cliAdxAdmin.GetAdxInstall(out adxInstall) ;
					if (pstrRetour != AdxServer.CST_RESPONSE_OK )
					{
						return false ;
					}
					// recherche le composant dans l'adxinstall
					IAdxComponent adxComp = null ;
					// Every entry is scanned with no break, so if several match on Name, Type and
					// Family, the last one is the entry updated.
					foreach(IAdxComponent adxC in adxInstall.Components)
					{
						if (adxC.Name == pComp.Name && 
							adxC.Type == pComp.Type && 
							adxC.Family == pComp.Family)
						{
							adxComp = adxC ;
						}
					}
					
                    if (adxComp == null)
					{
					    // Message boxes appear only in UI run mode; prompt and batch runs get the
					    // trace entry alone.
					    if (Trace.RunMode == Trace.RunningMode.UIMode)
					    {
                            MessageBox.Show(_textHelper.GetText("errCompNotFoundAdxInstall"),
                                _textHelper.GetText("titAdxInstallSave"), MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        _traceHelper.Error(_textHelper.GetText("errCompNotFoundAdxInstall") + " - "+ pComp.Name + " - " +  pComp.Type + " - " + pComp.Family); //"Composant introuvable dans adxinstall"
                        return false;
					}
					// Only the located entry receives pComp's XML; the other entries are sent back
					// exactly as they were fetched.
					adxComp.FromXml(pComp.ToXml());
					// Envoi l'adxinstall sur le serveur distant
					pstrRetour = cliAdxAdmin.SetAdxInstall(adxInstall);
					// An upload failure is traced in every mode and shown in a message box only in
					// UI mode.
					if (pstrRetour != AdxServer.CST_RESPONSE_OK)
					{
                        _traceHelper.Error(_textHelper.GetText("errPutSolution") + Config.LocalPlatformBr + pstrRetour);
					    if (Trace.RunMode == Trace.RunningMode.UIMode)
					    {
                            MessageBox.Show( _textHelper.GetText("errPutSolution") + Config.LocalPlatformBr + pstrRetour, 
                                            _textHelper.GetText("titAdxInstallSave"), MessageBoxButtons.OK, MessageBoxIcon.Error) ;
                        }
					    return false;
					}
				}
				// True only after the connect, the fetch, the lookup and the upload all succeeded.
				return true ;
			}
			else
			{
				return false ;
			}
		}

        /// <summary>
        /// Cette méthode sauvegarde la solution sur les serveurs.
        /// La sauvegarde se decompose en 2 etapes :
        /// 1- solution.xml
        /// 2- solution.json
        /// </summary>
        public virtual string SaveSolutionXmlAndJson(IAdxSolution padxSol, Config pconfig)
        {
            // Writes the solution to its server as two files. Returns CST_RESPONSE_OK, the connect
            // error text, null when the stored solution cannot be read, "ERR_SAVINGSOLUTION" when
            // the XML save fails, the JSON upload error, or CST_RESPONSE_NOK after an exception.
            XmlDocument xmlDocSolution = new XmlDocument();
            CAdxSolution adxSol = new CAdxSolution(pconfig);
            // The XSL that turns the solution XML into JSON is read from the local resources
            // directory, under <resources><sep>scripts<sep>JSon<sep>solution.json.xsl, not from
            // the remote server.
            string jsonsolutionModelDir = ResourceHelper.GetDefaultResourcesDirectory() + Config.LocalPlatformSep + "scripts";
            string jsonsolutionModelFile = jsonsolutionModelDir + Config.LocalPlatformSep + "JSon" + Config.LocalPlatformSep + "solution.json.xsl";
            ISadFsq sadFsClient = null;

            try
            {
                IServer psrvSol = ServerProvider.GetServer(padxSol.Server, _cfgConfig);
                // The client is opened here and closed in the finally block, so every exit after
                // this point, exceptions included, releases it.
                sadFsClient = GetSadFsClient(psrvSol);

                string strRetOk = sadFsClient.Connect();
                // A failed connect returns the client's own error text, and the finally block
                // still closes the client.
                if (strRetOk != AdxServer.CST_RESPONSE_OK)
                {
                    pconfig.MODULETRACE.Error(_textHelper.GetText("errCantConnect") + " " + padxSol.Server); //"Impossible de se connecter au serveur d'lornetro"
                    return strRetOk;
                }
                // Remote paths use the client's separator; with ConfigPath /sol and separator /,
                // they become /sol/solution.xml and /sol/X3_PUB/solution.json.
                string solutionXmlFile = padxSol.ConfigPath + sadFsClient.PfSeparator + "solution.xml";
                string solutionJsonFile = padxSol.ConfigPath + sadFsClient.PfSeparator + "X3_PUB" + sadFsClient.PfSeparator + "solution.json";

                // A solution without components is not serialized; instead the copy on the server
                // is read through the open client and written back.
                if (padxSol.Components.Count == 0) // on lit la solution dans un fichier qu'on recharge
                {
                    pconfig.MODULETRACE.Info(_textHelper.GetText("msgLoadSolutionFile"));//"Chargement de la solution"
                    // A null result makes this method return null rather than an error code.
                    xmlDocSolution = ConfigReadWriteHelper.ReadSolutionXml(padxSol.ConfigPath, padxSol.Server, sadFsClient, false);
                    if (xmlDocSolution == null)
                    {
                        pconfig.MODULETRACE.Error( _textHelper.GetText("errCanGetSolution")); //"Impossible de lire la solution"
                        return null;
                    }
                }
                else
                {
                    xmlDocSolution = padxSol.ToXml();
                }
                // Parsed into a CAdxSolution only to inspect the application component's type
                // below; the XML document, not this object, is what gets written.
                adxSol.FromXml(xmlDocSolution);

                //  Sauvegarde du solution/solution.xml (securisation des informations en fonction des modifications faites : chiffrage et autre)
                pconfig.MODULETRACE.Info(_textHelper.GetText("msgSaveSolution"));//"Sauvegarde de la solution"
                if (!ConfigReadWriteHelper.SaveSolutionXml(xmlDocSolution, solutionXmlFile, padxSol.Server, sadFsClient))
                {
                    pconfig.MODULETRACE.Error(_textHelper.GetText("errSaveSolution")); //"Impossible de sauvegarder la solution"
                    return "ERR_SAVINGSOLUTION";
                }

                // pour l'instant : on ne development pas la BI
                if (adxSol.ComponentApplication.Type == "BI")
                    return AdxServer.CST_RESPONSE_OK;

                // Envoi le solution.json
                pconfig.MODULETRACE.Info(_textHelper.GetText("msgSaveSolutionJSon"));//"Sauvegarde de la solution JSON"
                // Reached for non-BI applications only, since a BI solution returned OK right
                // after the XML save and never gets a solution.json.
                strRetOk = SaveSolutionJson(solutionJsonFile, jsonsolutionModelFile, xmlDocSolution, sadFsClient, pconfig);
                if (strRetOk != AdxServer.CST_RESPONSE_OK)
                {
                    return strRetOk;
                }

            }
            catch (Exception e)
            {
                // The exception message and stack trace go to the trace only when Config.GDEBUG is
                // set; the short error line is logged in every case.
                if (Config.GDEBUG)
                {
                    _traceHelper.Error(e.Message);
                    _traceHelper.Error(e.StackTrace);
                }
                pconfig.MODULETRACE.Error(_textHelper.GetText("errUnknow") + " - " + e.Message);

                return AdxServer.CST_RESPONSE_NOK;
            }
            finally
            {
                // The finally block runs even after a return inside the try, so the connection is
                // released on every path once the client exists.
                if (sadFsClient != null)
                    sadFsClient.Close();
            }
            return AdxServer.CST_RESPONSE_OK;
        }

       /// <summary>
		/// Cette méthode sauvegarde dans l'arborescence définies les fichiers pour LornetroX3 Sdata
		/// </summary>
		private string SaveSolutionJson(string solutionJSonFilename, string solutionJSonXSLFilename, XmlDocument xmlSolution, ISadFsq sadCli, Config pconfig)
		{
			// creation du contenu du fichier solution.json
			XsltSettings stylesheetSettings = new XsltSettings(false, true);
			// XsltSettings(false, true) disables the XSLT document() function and enables embedded
			// script blocks. The stylesheet is loaded from disk on every call, and its output is
			// collected in memory.
			StringBuilder solJsonBuilder = new StringBuilder();
			StringWriter solJson = new StringWriter(solJsonBuilder);
			XslCompiledTransform jsonXslt = new XslCompiledTransform();
			jsonXslt.Load(solutionJSonXSLFilename, stylesheetSettings, new XmlUrlResolver());
			jsonXslt.Transform(xmlSolution, null, solJson);
			// Rewrites the @ markers in the transform output, and the order matters: a quoted "@@"
			// becomes an empty string, a bare @@ becomes null, then an @ next to a quote is
			// dropped. For example, {"a":"@@","b":@@,"c":"@x@"} ends as {"a":"","b":null,"c":"x"}.
			// Running the bare @@ rule first would turn "@@" into "null" with quotes.
			solJsonBuilder.Replace("\"@@\"", "\"\"");
			solJsonBuilder.Replace("@@", "null");
			solJsonBuilder.Replace("\"@", "\"");
			solJsonBuilder.Replace("@\"", "\"");
			// Every @ still present is deleted, including one that belonged to a value's text.
			solJsonBuilder.Replace("@", "");

			// sauvegarde du fichier solution.json
			string strRetour = sadCli.PutFile(solutionJSonFilename, solJsonBuilder.ToString());
			if (strRetour != AdxServer.CST_RESPONSE_OK)
			{
				pconfig.MODULETRACE.Error(_textHelper.GetText("errSaveSolution") + "\n" + strRetour);
			}
			return strRetour;
		}

        /// <summary>
        /// Cette méthode crée un client Sadfs pour le serveur de la solution
        /// </summary>
        private ISadFsq GetSadFsClient(IServer srvSol)
        {
            // Each call builds a new client from the server's host, port, user and password; the
            // caller owns it and must close it.
            return ClientBuilder.NewSadfsq(srvSol.GetHostName(), srvSol.GetPort(), srvSol.GetUser(), srvSol.GetPwd(), _cfgConfig);
        }

        /// <summary>
        /// Cette méthode verifie si un service est démarré sur le serveur
        /// </summary>
        public virtual string IsServiceStarted(string pstrService, string pServer)
        {
            // Returns CST_RESPONSE_OK when the service is found, a localized not-started message
            // that includes the name when it is not, or a connection or command error text.
            string strRetour = AdxServer.CST_RESPONSE_OK;
            using (ISadFsq cliSad = ClientBuilder.NewSadfsq(ServerProvider.GetServer(pServer, _cfgConfig), _cfgConfig))
            {
                string strRet = cliSad.Connect();
                if (strRet != AdxServer.CST_RESPONSE_OK)
                {
                    return _textHelper.GetText("errConnectEchec");
                }

                string sOut = "";
                string sErr = "";
                if (cliSad.Platform == ConfigCST.CST_UNIX)
                {
                    // The name is wrapped in single quotes, with each embedded quote written as
                    // '\'', so the shell hands it to grep as one word; for example, a'b becomes
                    // 'a'\''b'. A null name is treated as empty.
                    string strQuotedService = "'" + (pstrService ?? "").Replace("'", "'\\''") + "'";
                    // The second grep removes the grep process itself, whose command line would
                    // otherwise match the name.
                    strRetour = cliSad.RunUnixCmd("ps -ef | grep " + strQuotedService + " | grep -v \"grep\"", true, out sOut, out sErr);
                    if (strRetour != AdxServer.CST_RESPONSE_OK || sErr.Trim() != "")
                    {
                        return strRetour;
                    }
                    //on recupere la dernière colonne
                    strRetour = _textHelper.GetText("msgServiceNotStarted") + " (" + pstrService + ")";
                    // Starts from the not-started message and switches to OK at the first matching
                    // line.
                    StringReader strRead = new StringReader(sOut);
                    while (strRead.Peek() != -1)
                    {
                        // Runs of whitespace in each ps line are collapsed before splitting, and
                        // only the last field is compared, case-sensitively, with the whole
                        // service name. For example, for a line ending in /opt/svc/bin/daemon, the
                        // name must be that exact path to match.
                        string[] strings = Regex.Replace(strRead.ReadLine().Trim(), @"\s+", " ").Split();

                        if (string.Compare(strings[strings.Length - 1], pstrService, false) == 0)
                        {
                            strRetour = AdxServer.CST_RESPONSE_OK;
                            break;
                        }
                    }
                }
                else
                {
                    // On Windows, the list of started services printed by net start is searched
                    // for the name as a substring, so a name contained in a longer service name
                    // also counts as started.
                    strRetour = cliSad.RunDosCmd("net start", out sOut, out sErr);
                    if (strRetour != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(sErr?.Trim()))
                    {
                        // An English access-denied message gets a hint naming the remote user, and
                        // sErr is appended to whichever code is returned.
                        if (sErr?.IndexOf("Access is denied") >= 0)
                        {
                            strRetour = strRetour + ": '" + cliSad.GetUser() + "' doesn't have suffisant privilege to launch command 'net start'. ";
                        }
                        return strRetour + "\n\r" + sErr;
                    }
                    // IndexOf with a string is case-sensitive, so the name must be spelled exactly
                    // as net start prints it.
                    if (sOut.IndexOf(pstrService) != -1)
                    {
                        strRetour = AdxServer.CST_RESPONSE_OK;
                    }
                    else
                    {
                        strRetour = _textHelper.GetText("msgServiceNotStarted") + " (" + pstrService + ")";
                    }
                }
            }
            return strRetour;
        }

        /// <summary>
        /// Cette methode charge le login et le mot de passe
        /// Le mot de passe est chercher dans le dictionnaire des mots de passes
        /// Si le mot de passe n'est pas dans le dictionnaire
        ///		Demande à l'utilisateur un utilisateur et un mot de passe sur le serveur distant
        ///		</summary>
        /// <param name="psrv">serveur distant</param>
        /// <param name="pConfig">configuration</param>
        public virtual bool LoadServer(IServer psrv, Config pConfig)
        {
            // Shortcut that saves the server through ServerProvider and keeps the form's default
            // title and description.
            return LoadServer(psrv, true, null, null, pConfig);
        }

        /// <summary>
        /// Cette methode charge le login et le mot de passe
        /// Le mot de passe est chercher dans le dictionnaire des mots de passes
        /// Si le mot de passe n'est pas dans le dictionnaire
        ///		Demande à l'utilisateur un utilisateur et un mot de passe sur le serveur distant
        /// </summary>
        /// <param name="psrv">serveur distant</param>
        /// <param name="pbSave">sauvegarde du serveur</param>
        /// <param name="pstrTitle">titre de la fenêtre de saisie</param>
        /// <param name="pstrDesc">description de la fenêtre de saisie</param>
        /// <param name="pConfig">configuration</param>
        public virtual bool LoadServer(IServer psrv, bool pbSave, string pstrTitle, string pstrDesc, Config pConfig)
        {
            IServer existingServer = ServerProvider.GetServer(psrv.GetHostName(), _cfgConfig);
            // Returns true at once when port, user and password are all present; a password equal
            // to the bare "CRYPT:" prefix counts as missing. Otherwise credentials are gathered by
            // prompt in prompt or batch mode, or by dialog in UI mode.
            if (string.IsNullOrEmpty(psrv.GetPort()) || string.IsNullOrEmpty(psrv.GetUser()) || string.IsNullOrEmpty(psrv.GetPwd()) || psrv.GetPwd() == "CRYPT:")
            {
                // Console runs have no dialog, so credentials come from the in-memory domain
                // password store or from console prompts, and are checked by a live AdxdWhat query
                // before being accepted.
                if (Trace.RunMode == Trace.RunningMode.PromptMode || Trace.RunMode == Trace.RunningMode.BatchMode)
                {
                    string userToTest = psrv.GetUser();
                    string serverPort = psrv.GetPort();
                    string userPassd = null;

                    // A remembered password is looked up only when user and port are both known.
                    // If the password or the port is still missing, all three values are asked
                    // for, with the current ones offered as defaults.
                    if (!string.IsNullOrEmpty(psrv.GetUser()) && !string.IsNullOrEmpty(psrv.GetPort()))
                    {
                        if (!string.IsNullOrEmpty(ServerProvider.GetDomainPasswordFromLiveMem(psrv.GetUser())))
                        {
                            userPassd = ServerProvider.GetDomainPasswordFromLiveMem(psrv.GetUser());
                        }
                    }
                    if (string.IsNullOrEmpty(userPassd) || string.IsNullOrEmpty(serverPort))
                    {
                        userToTest = PromptHelper.EnterValue("Enter AdxAdmin user (Default: " + psrv.GetUser() + ") : ", psrv.GetUser());
                        PromptHelper.ShowPromptInfo("Enter password: ");
                        userPassd = PromptHelper.EnterPassword();
                        serverPort = PromptHelper.EnterValue("\nEnter port (Default: " + psrv.GetPort() + ") : ", psrv.GetPort());
                    }

                    AdxdWhat adxWhat = null;
                    string strWhatInfo = null;
                    try
                    {
                        // Checks the entered values by asking the remote service for CST_ADXDIR.
                        // Any exception is traced and treated as a failed login, and the finally
                        // block disposes of the client either way.
                        adxWhat = new AdxdWhat(psrv.GetHostName(), serverPort, userToTest, userPassd, _cfgConfig);
                        strWhatInfo = adxWhat.AskWhat(CommCST.CST_ADXDIR);
                    }
                    catch (Exception e)
                    {
                        _cfgConfig.MODULETRACE.Error(e);
                        strWhatInfo = CommCST.CST_ERR_MESSAGE_PREFIX + "UNKNOW - " + e.Message;
                        return false;
                    }
                    finally
                    {
                        if (adxWhat != null)
                            adxWhat.Dispose();
                    }

                    // The service reports errors with a reply starting with CST_ERR_MESSAGE_PREFIX
                    // instead of throwing, so that prefix is checked separately from exceptions.
                    if (strWhatInfo != null && strWhatInfo.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
                    {
                        PromptHelper.ShowPromptError("Connection error: " + strWhatInfo);
                        return false;
                    }
                    // The values are copied onto psrv only after a successful check, so a failed
                    // attempt on this path leaves the server object as it was.
                    psrv.SetUser(userToTest);
                    psrv.SetPort(serverPort);
                    psrv.SetPwd(userPassd);
                    // The prompt path uses the same persisting and caching as the dialog path.
                    SavePasswordInMemory(psrv, pbSave, pConfig);
                }
                else
                {
                    // Dialog path: on OK, the server as the dialog left it is saved and its
                    // password cached; Cancel or any other result returns false.
                    AdxAccountForm accountForm = new AdxAccountForm(psrv, pConfig);
                    if (pstrTitle != null)
                        accountForm.SetTitle(pstrTitle);
                    if (pstrDesc != null)
                        accountForm.SetDescription(pstrDesc);
                    DialogResult dialogResult = DialogResult.Cancel;
                    // in case of several procedure calls at the same time, ask password one by one
                    lock (lockObj)
                    {
                        // Holding the static lock while the modal dialog is open makes concurrent
                        // callers from background threads wait their turn.
                        dialogResult = accountForm.ShowDialog();
                    }

                    if (dialogResult == DialogResult.OK)
                    {
                        SavePasswordInMemory(psrv, pbSave, pConfig);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Persists the server through ServerProvider only when pbSave is set. Its password is
        /// always written to Config's shared password dictionary under the host name, replacing any
        /// earlier entry for that host.
        /// </summary>
        private static void SavePasswordInMemory(IServer psrv, bool pbSave, Config pConfig)
        {
            if (pbSave)
            {
                ServerProvider.SetServer(psrv, pConfig);
            }

            if (Config.GetDicoPassword().ContainsKey(psrv.GetHostName()))
            {
                Config.GetDicoPassword()[psrv.GetHostName()] = psrv.GetPwd();
            }
            else
            {
                Config.GetDicoPassword().Add(psrv.GetHostName(), psrv.GetPwd());
            }
        }

        /// <summary>
        /// Cette methode recherche dynamiquement les informations sur le datatype du parametre d'un composant
        /// </summary>
        public virtual XmlNode GetDatatypeForParam(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config _cfgConfig)
        {
            // Looks up the datatype whose id equals the param's type text; for example, prefix
            // /dico and type T1 give /dico/datatypes/datatype[@id='T1']. A missing type node, an
            // invalid XPath such as a type containing a quote, or no match all yield null.
            try
            {
                return pxmlDocDico.SelectSingleNode(pstrPrefix + "/datatypes/datatype[@id='" + pxmlNodeParam.SelectSingleNode("./type").InnerText + "']");
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Cette methode construit le datatype des répertoires d'installation apache du serveur distant
        /// </summary>
        public XmlNode GetDatatypeForParamApachedir(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config _cfgConfig)
        {
            // Builds the choices for an install-directory parameter. On a Unix server the
            // dictionary's own datatype is used; on Windows a datatype of type ME is generated
            // from the ServerRoot values found in the remote registry. Returns null when
            // credentials or the connection fail.
            XmlNode xmlDatatypeApachedir = null;
            // The server name comes from the param node's servername child, not from a component.
            IServer serverApacheDirHisto = ServerProvider.GetServer(pxmlNodeParam.SelectSingleNode("./servername").InnerText, _cfgConfig);
            if (LoadServer(serverApacheDirHisto, _cfgConfig))
            {
                //recupere l'histo sur le serveurdistant
                _console.FastDialog.Alert(IConsoleAlertIcon.Wait, _textHelper.GetText("msgLoadingChoices"));//"Chargement des choix possibles ..." );
                // A single client serves the platform check and all of the registry reads, and the
                // using block closes it.
                using (ISadFsq sadfs = ClientBuilder.NewSadfsq(serverApacheDirHisto, _cfgConfig))
                {
                    // connection
                    string strRet = sadfs.Connect();
                    if (strRet == AdxServer.CST_RESPONSE_OK)
                    {
                        if (sadfs.Platform == ConfigCST.CST_UNIX)
                        {
                            xmlDatatypeApachedir = GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, _cfgConfig);
                        }
                        else
                        {
                            // Each option carries the directory as its value and the display key
                            // inside an element named after the lowercased UI language. For
                            // example, key "Apache 2.2 : D:\Web" gives <option
                            // value="D:\Web"><lang>Apache 2.2 : D:\Web</lang></option>. Hashtable
                            // enumeration order is unspecified, so the options are not sorted.
                            string datatypeString = "<datatype><type>ME</type>";
                            Hashtable dicoApacheVersionDirectory = new Hashtable();
                            strRet = ApachedirList(sadfs, dicoApacheVersionDirectory, _cfgConfig);
                            strRet = AdxServer.CST_RESPONSE_OK;
                            if (strRet == AdxServer.CST_RESPONSE_OK)
                            {
                                foreach (string strVersionName in dicoApacheVersionDirectory.Keys)
                                {
                                    datatypeString += "<option value=\"" + dicoApacheVersionDirectory[strVersionName] +  "\"><" + _textHelper.GetLang().ToLower()
                                              + ">" + strVersionName + "</" + _textHelper.GetLang().ToLower()
                                              + "></option>";
                                }
                                XmlDocument xmlDocInstallhisto = new XmlDocument();
                                xmlDocInstallhisto.LoadXml(datatypeString + "</datatype>");
                                xmlDatatypeApachedir = xmlDocInstallhisto.DocumentElement;
                            }
                            else
                            {
                                _console.FastDialog.CloseAlert();
                                SolutionHelper.ShowError(_textHelper.GetText("errCanApacheDirList") + Config.LocalPlatformBr + strRet, _textHelper.GetText("errCanApacheDirList"), _traceHelper);//"Impossible de lire les répertoires serveur distant d'installation apache."
                            }
                        }
                        // The wait alert is closed on both the Unix and the Windows branch once
                        // the client has connected.
                        _console.FastDialog.CloseAlert();
                    }
                    else
                    {
                        _console.FastDialog.CloseAlert();
                        SolutionHelper.ShowError(_textHelper.GetText("errCanApacheDirList") + Config.LocalPlatformBr + strRet, _textHelper.GetText("errCanApacheDirList"), _traceHelper);//"Impossible de lire les répertoires serveur distant d'installation apache."
                    }
                }
            }
            else
            {
                _console.SetStatusText(_textHelper.GetText("errCanApacheDirList")); //"Impossible de lire les apacherepertoires serveur distant d'installation apache ."
            }
            return xmlDatatypeApachedir;
        }

        /// <summary>
        /// Collects ServerRoot directories from two registry roots into ptblValues, keyed as
        /// "Apache &lt;version&gt; : &lt;dir&gt;" with the directory as the value. Existing keys
        /// are skipped, so a second call on the same table adds nothing new.
        /// </summary>
        public string ApachedirList(ISadFsq pSadfsqCli, Hashtable ptblValues, Config pConfig)
        {
            List<String> listvalResult = new List<string>();
            // Each GetRegistrySubKeys call exports the key into a local temporary .reg file and
            // scans it.
            string strRet = GetRegistrySubKeys(pSadfsqCli, @"SOFTWARE\Apache Group\Apache", out listvalResult);
            if (strRet == AdxServer.CST_RESPONSE_OK)
            {
                foreach (string strApacheVersion in listvalResult)
                {
                    // Only the first character of the version subkey is parsed, so 2.2 and 2.4
                    // pass and 1.3 is skipped; a subkey whose first character is not a digit makes
                    // Int32.Parse throw FormatException.
                    if (Int32.Parse(strApacheVersion.Substring(0, 1)) > 1) // pour retirer 0.0.0 et 1.0 qui correspond à des versions NT
                    {
                        List<string> dd;
                        strRet = GetRegistryValue(pSadfsqCli, @"SOFTWARE\Apache Group\Apache\" + strApacheVersion, "ServerRoot", out dd);
                        if (strRet != AdxServer.CST_RESPONSE_OK)
                        {
                            // A failed value read stops the scan of this root, and the entries
                            // already added stay in the table.
                            break;
                        }
                        foreach (string strValName in dd)
                        {
                            string sKey = "Apache " + strApacheVersion + " : " + strValName;
                            if (!ptblValues.ContainsKey(sKey))
                                ptblValues.Add(sKey, strValName);
                        }
                    }
                }
            }
            // The second root is read even when the first one failed, and listvalResult is reused
            // for its subkeys.
            string strRetFoundation = GetRegistrySubKeys(pSadfsqCli, @"SOFTWARE\Apache Software Foundation\Apache", out listvalResult);
            if (strRetFoundation == AdxServer.CST_RESPONSE_OK)
            {
                foreach (string strApacheVersion in listvalResult)
                {
                    if (Int32.Parse(strApacheVersion.Substring(0, 1)) > 1) // pour retirer 0.0.0 et 1.0 qui correspond à des versions NT
                    {
                        List<string> dd;
                        strRet = GetRegistryValue(pSadfsqCli, @"SOFTWARE\Apache Software Foundation\Apache\" + strApacheVersion, "ServerRoot", out dd);
                        if (strRet != AdxServer.CST_RESPONSE_OK)
                        {
                            break;
                        }
                        foreach (string strValName in dd)
                        {
                            string sKey = "Apache " + strApacheVersion + " : " + strValName;
                            if (!ptblValues.ContainsKey(sKey))
                                ptblValues.Add(sKey, strValName);
                        }
                    }
                }
            }
            // Succeeds when either root was readable. The text returned is then strRet, which
            // holds the latest ServerRoot read result if any read ran, and otherwise the first
            // root's subkey result.
            if (strRetFoundation == AdxServer.CST_RESPONSE_OK || strRet == AdxServer.CST_RESPONSE_OK)
            {
                return strRet;
            }
            else
            {
                // When both roots fail, both messages are returned on separate lines.
                return strRet + "\r\n" + strRetFoundation;
            }
        }

        /// <summary>
        /// Lists the direct subkeys of HKEY_LOCAL_MACHINE\&lt;HKey&gt; by exporting the key to a
        /// .reg file and scanning its section headers. HKey must be given without the
        /// HKEY_LOCAL_MACHINE prefix, because the header check below adds it again.
        /// </summary>
        public virtual string GetRegistrySubKeys(ISadFsq pSadfsqClient, string HKey, out List<string> listValResult)
        {
            listValResult = null;
            List<string> found = new List<string>();
            string Ret;
            string sRegFilename = null;
            // Reconnects only when the client is not already connected, so an existing session is
            // reused.
            if (!pSadfsqClient.IsServerConnected())
            {
                Ret = pSadfsqClient.Connect();
                if (Ret != AdxServer.CST_RESPONSE_OK)
                {
                    return Ret;
                }
            }
            // The export's return text is not kept. When the export fails, no file name comes
            // back, the list stays empty and the result is "NOK".
            Ret = AdxRegistryExport(pSadfsqClient, HKey, out sRegFilename);
            if (!string.IsNullOrEmpty(sRegFilename))
            {
                using (StreamReader sr = new StreamReader(sRegFilename))
                {
                    // Example of .reg file
                    // Windows Registry Editor Version 5.00
                    //
                    // [HKEY_LOCAL_MACHINE\SOFTWARE\Apache Software Foundation\Apache\1.3.27]

                    string sString = sr.ReadLine();
                    // Skips the editor banner and the blank line, so the third line must be the
                    // header of the requested key itself; otherwise the key is reported as not
                    // found and the out list is null.
                    sString = sr.ReadLine();
                    sString = sr.ReadLine();
                    string sKey = "[HKEY_LOCAL_MACHINE\\" + HKey;
                    if (string.Compare(sString, sKey + "]", false) == 0)
                    {
                        while ((sString = sr.ReadLine()) != null)
                        {
                            // Keeps only headers one level below the key. With HKey
                            // SOFTWARE\Apache Group\Apache, the header
                            // [HKEY_LOCAL_MACHINE\SOFTWARE\Apache Group\Apache\2.2] yields 2.2,
                            // while ...\Apache\2.2\Sub] still contains a backslash after the
                            // prefix and is ignored.
                            if (sString.StartsWith(sKey))
                            {
                                string sSubkey = sString.Substring(sKey.Length + 1).TrimEnd(']');
                                if (sSubkey.IndexOf("\\") == -1)
                                {
                                    // A subkey name that appears several times is added only once.
                                    if (!found.Contains(sSubkey))
                                        found.Add(sSubkey);
                                }
                            }
                        }
                    }
                    else
                    {
                        return _textHelper.GetText("errRegistryKeyNotFound") + " - (\"" + HKey + "\")";
                    }
                }
            }

            // The list is handed out even when empty, so callers get an empty list with "NOK"
            // rather than null.
            listValResult = found;

            if (listValResult.Count > 0)
            {
                Ret = AdxServer.CST_RESPONSE_OK;
            }
            else
            {
                Ret = "NOK";
            }
            return Ret;
        }

        /// <summary>
        /// Reads one value through reg query. On success the out list holds its non-empty, distinct
        /// strings in first-seen order; a failed query leaves it null, and a failed connect leaves
        /// it empty.
        /// </summary>
        public virtual string GetRegistryValue(ISadFsq pSadfsqClient, string keyPath, string subKey, out List<string> listValues)
        {
            string Ret = null;
            listValues = new List<string>();
            if (!pSadfsqClient.IsServerConnected())
            {
                Ret = pSadfsqClient.Connect();
                if (Ret != AdxServer.CST_RESPONSE_OK)
                {
                    return Ret;
                }
            }
            List<string> vals = new List<string>();
            // The HKEY_LOCAL_MACHINE prefix is added here, so keyPath must be given without it,
            // for example SOFTWARE\Apache Group\Apache\2.2.
            Ret = AdxReadRegistry(pSadfsqClient, vals, "HKEY_LOCAL_MACHINE\\" + keyPath, subKey);
            if (Ret != AdxServer.CST_RESPONSE_OK)
            {
                listValues = null;
                return Ret;
            }
            foreach (string str in vals)
            {
                if (!string.IsNullOrEmpty(str) && !listValues.Contains(str))
                    listValues.Add(str);
            }
            return Ret;
        }        

        /// <summary>
        /// Builds the list row for a component. For RUNTIME, WEB and REPORT, it also starts a
        /// background thread that replaces the version column with the live version once that
        /// version is read.
        /// </summary>
        public bool GetItemComponentDelegate(IAdxComponent comp, out System.Windows.Forms.ListViewItem item,  out Icon icon, Config _cfgConfig)
        {
            icon = GetComponentIco(comp, _cfgConfig);
            // Columns are name, family, product or type, server, version, path and install status;
            // APPLICATION rows show the localized product label instead of the raw type code.
            if (comp.Family == "APPLICATION")
                item = new System.Windows.Forms.ListViewItem(new string[]{
                        comp.Name,
                        comp.Family,
                        GetProductLabel(comp.Type, _cfgConfig),
                        comp.ServerName,
                        comp.Version,
                        comp.Path,
                        comp.GetStringValue("component." + comp.Family.ToLower() + ".installstatus")});
            else
                item = new System.Windows.Forms.ListViewItem(new string[]{
                                                                              comp.Name,
                                                                              comp.Family,
                                                                              comp.Type,
                                                                              comp.ServerName,
                                                                              comp.Version,
                                                                              comp.Path,
                                                                              comp.GetStringValue("component." + comp.Family.ToLower() + ".installstatus")});
            ItemVersionUpdater updater  = new ItemVersionUpdater()
            {
                Item = item, Comp = comp, CfgConfig = _cfgConfig, Ctrl = this
            };
            // The thread runs as a background thread, so it does not keep the process alive at
            // exit.
            Thread thread = new Thread(updater.Update)
            {
                IsBackground = true
            };
            // SubItems[4] is the version column, which shows a running text until the thread's
            // UpdateTexts call replaces it. Other families, SERVERJAVA included, keep the stored
            // version and the thread is never started.
            switch (comp.Family)
            {
                case "RUNTIME":
                    item.SubItems[4].Text = _textHelper.GetText("lblRunning");
                    thread.Start();
                    break;
                case "WEB":
                    item.SubItems[4].Text = _textHelper.GetText("lblRunning");
                    thread.Start();
                    break;
                case "REPORT":
                    item.SubItems[4].Text = _textHelper.GetText("lblRunning");
                    thread.Start();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Solution rows show name, product label, label, server and configuration path, with the
        /// small product icon.
        /// </summary>
        public bool GetItemSolutionDelegate(IAdxSolution adxsol, out System.Windows.Forms.ListViewItem item, out Icon icon, Config _cfgConfig)
        {
            item = new System.Windows.Forms.ListViewItem(new string[] { adxsol.Name, GetProductLabel(adxsol.Type, _cfgConfig), adxsol.Label, adxsol.Server, adxsol.ConfigPath });
            icon = GetProductIconSmall(adxsol.Type, _cfgConfig);
            return true;
        }

		/// <summary>
		/// Cette methode charge la version du composant en se connectant à ce dernier
		/// </summary>
        public bool GetComponentVersion( IAdxComponent pComponent, 
            out string pstrVersion, 
            bool pbinteractif, 
            Config pConfig)
		{
			// Reads a component's version in one of two ways. If the component's server still
			// lacks port, user or password and interaction is allowed, credentials are requested
			// and the version is read synchronously into pstrVersion. If the credentials are
			// already known, a background thread reads the version and the method returns true
			// with pstrVersion null.
			string sRet = "";
			pstrVersion = null ;

            // Logs the stored version before any lookup happens.
            _cfgConfig.MODULETRACE.Info("[Component=\"" + pComponent.Name + "\"," +
                                        "Family=\"" + pComponent.Family + "\"," +
                                        "Type=\"" + pComponent.Type + "\"," +
                                        "Server=\"" + pComponent.ServerName + "\"," +
                                        "Version=\"" + pComponent.Version + "\"]");

            // The credential state of the server decides which of the two modes runs.
            IServer server = ServerProvider.GetServer(pComponent.ServerName, _cfgConfig);
            if (string.IsNullOrEmpty(server.GetPort()) || string.IsNullOrEmpty(server.GetUser()) || string.IsNullOrEmpty(server.GetPwd()))
			{
				// Version dynamique
                if (pbinteractif)
				{
                    if (!LoadServer(server, _cfgConfig))
                    {
                        return false;
                    }
                    // This connection is used only for the lock file; the version readers below
                    // open their own clients.
                    using (ISadFsq cliSadFsq = ClientBuilder.NewSadfsq(server, _cfgConfig))
                    {
                        // demarre la connexion distante
                        sRet = cliSadFsq.Connect();
                        if (sRet != AdxServer.CST_RESPONSE_OK)
                        {
                            return false;
                        }

                        switch (pComponent.Family)
                        {
                            case "WEB":
                                // WEB and SERVERJAVA reads run between AdxAdminLock and
                                // AdxAdminUnLock on this client; if another machine holds the
                                // lock, the switch is left and false is returned.
                                if (AdxAdminLock(pComponent, cliSadFsq) == AdxServer.CST_RESPONSE_OK)
                                {
                                    bool boolRet = GetWebServerVersion(pComponent, out pstrVersion, pbinteractif, _cfgConfig);
                                    AdxAdminUnLock(pComponent, cliSadFsq);
                                    return boolRet;
                                }
                                break;
                            case "SERVERJAVA":
                                if (AdxAdminLock(pComponent, cliSadFsq) == AdxServer.CST_RESPONSE_OK)
                                {
                                    bool boolRet = GetWebServerVersion(pComponent, out pstrVersion, pbinteractif, _cfgConfig);
                                    AdxAdminUnLock(pComponent, cliSadFsq);
                                    return boolRet;
                                }
                                break;
                            case "REPORT":
                                if (sRet != AdxServer.CST_RESPONSE_OK)
                                {
                                    break;
                                }

                                return GetReportVersion(pComponent, out pstrVersion, _cfgConfig);
                            case "RUNTIME":
                                // RUNTIME reads are not wrapped in the lock.
                                return GetRuntimeVersion(pComponent, out pstrVersion, pbinteractif, _cfgConfig);
                        }
                    }
                    // Reached for unlisted families and after a refused lock.
                    return false;
				}
			}
			else 
			{
				// Version via threads
	
				// Récupération de la version
                VersionGetter getter = new VersionGetter() { _cfgConfig = _cfgConfig, _ctrl=this, _binteract=pbinteractif, _comp = pComponent};


				// Only WEB, SERVERJAVA, REPORT and RUNTIME get a thread; no thread is started for
				// any other family.
				Thread threadWebServer = null ;
				switch (pComponent.Family)
				{
					case "WEB" :
						threadWebServer = new Thread(getter.GetWebServerVersion) ;
						break ;
                    case "SERVERJAVA":
                        threadWebServer = new Thread(getter.GetWebServerVersion);
                        break;
                    case "REPORT" :
                        threadWebServer = new Thread(getter.GetReportVersion) ;
						break ;
					case "RUNTIME" :
                        threadWebServer = new Thread(getter.GetRuntimeVersion) ;
						break ;
				}
				if (threadWebServer != null)
				{
					// Background threads end with the process, and the version they read lands in
					// the getter's _strVers field, not in pstrVersion.
					threadWebServer.IsBackground = true ;
					threadWebServer.Start() ;
				}
			}
			return true ;
		}
		#endregion

		#region Gestion composants
		/// <summary>
		/// Cette methode charge la version du composant Web
		/// </summary>
        public bool GetWebServerVersion(IAdxComponent pWebComponent, out string pstrVersion, bool pbinteractif, Config pConfig)
		{
			// Reads a WEB or SERVERJAVA version from the remote admin configuration by joining
			// installvers and installpatch with a dot; for example, 12 and 3 give 12.3. On failure
			// it returns false, and pstrVersion carries an error text where one is available.
			pstrVersion = null ;
			_scopePane.Console.SetStatusText( _textHelper.GetText("msgLoadWebServerVersion"));

            // The host comes from the component's component.<family>.servername value, for example
            // component.web.servername, not from its ServerName property.
            IServer server = ServerProvider.GetServer(pWebComponent.GetStringValue("component." + pWebComponent.Family.ToLower() + ".servername"), _cfgConfig);
            if (!LoadServer(server, _cfgConfig))
            {
                _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetWebServerVersion"));
                return false;
            }
            using (ISadFsq csad = ClientBuilder.NewSadfsq(server, pConfig))
            {
                if (csad.Connect() != AdxServer.CST_RESPONSE_OK)
                {
                    _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetWebServerVersion"));
                    return false;
                }

                // Construction d'un faux xml de serveur aux dimensions de celui d'LornetroX3
                StringBuilder sb = new StringBuilder();
                // Builds a pseudo server document in the shape AdxAdminRequest expects: the name
                // and type attributes feed its file names, and the upper-cased family in type lets
                // the command builder derive the family, because the root element is not module.
                sb.Append("<webserver name=\"").Append(pWebComponent.Name).Append("\" type=\"" + pWebComponent.Family.ToUpper() + "\"><label /><comment />");
                sb.Append("<configpath>").Append(pWebComponent.Path).Append("</configpath>");
                sb.Append("<servername>").Append(server.GetHostName()).Append("</servername></webserver>");

                // The component's XML is imported into this document and appended as the child
                // from which the command builder reads its ./module install paths.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(sb.ToString());
                XmlNode impnode = xmlDoc.ImportNode(pWebComponent.ToXml().DocumentElement, true);
                xmlDoc.DocumentElement.AppendChild(impnode);

                XmlDocument xmlRetour;
                // récupère le dictionnaire distant
                string strRet = AdxAdminRequest(xmlDoc, csad, GetXmlRequest(xmlDoc, "getrepository"), out xmlRetour);
                if (strRet != "OK")
                {
                    pstrVersion = strRet;
                    _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetWebServerVersion") + " " + strRet);
                    return false;
                }
                // The same document and client serve both requests, and each request rewrites the
                // lock file on its way out of AdxAdminRequest.
                strRet = AdxAdminRequest(xmlDoc, csad, GetXmlRequest(xmlDoc, "getconfig"), out xmlRetour);
                if (strRet != "OK")
                {
                    pstrVersion = strRet;
                    _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetWebServerVersion"));
                    return false;
                }
                try
                {
                    // A missing node in the reply raises NullReferenceException, which the catch
                    // turns into the localized error text.
                    pstrVersion = xmlRetour.SelectSingleNode("/x3webadmin/reply/data/all.control.installvers").InnerText + "." +
                                  xmlRetour.SelectSingleNode("/x3webadmin/reply/data/all.control.installpatch").InnerText;
                    _cfgConfig.MODULETRACE.Info("[Component=\"" + pWebComponent.Name + "\"," +
                                                "Family=\"" + pWebComponent.Family + "\"," +
                                                "Type=\"" + pWebComponent.Type + "\"," +
                                                "Server=\"" + pWebComponent.ServerName + "\"," +
                                                "Version=\"" + pstrVersion + "\"]");
                }
                catch (Exception)
                {
                    pstrVersion = _textHelper.GetText("errCanGetWebServerVersion");
                    _scopePane.Console.SetStatusText(pstrVersion);
                    return false;
                }
            }
            return true;
		}

		/// <summary>
		/// Cette methode charge la version du composant report à partir de sa configuration
		/// </summary>
        public bool GetReportVersion(IAdxComponent pReportComponent, out string printServerVersion, Config pConfig)
		{
			printServerVersion = null ;
			_traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pReportComponent=\"" + pReportComponent + "\",Version=\"" + printServerVersion + "\",pConfig=\"" + pConfig + "\"]");
            _scopePane.Console.SetStatusText(_textHelper.GetText("msgLoadReportVersion"));
            // The report host comes from the component's component.report.servername value.
            IServer pReportServer = ServerProvider.GetServer(pReportComponent.GetStringValue("component.report.servername"), _cfgConfig);
            if (!LoadServer(pReportServer, _cfgConfig))
            {
                _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetReportVersion"));
                return false;
            }

            // The helper receives a newly built client for the report host.
            bool bRet = ConfigReadWriteHelper.GetReportVersion(pReportComponent, out printServerVersion, ClientBuilder.NewSadfsq(pReportServer, pConfig));
            if (!bRet) //impossible de lire les infos du fichier de config sur le serv dist ?
            {
                _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetReportVersion"));
            }
            _scopePane.Console.SetStatusText(string.Empty);
            _cfgConfig.MODULETRACE.Info("[Component=\"" + pReportComponent.Name + "\"," +
                                        "Family=\"" + pReportComponent.Family + "\"," +
                                        "Type=\"" + pReportComponent.Type + "\"," +
                                        "Server=\"" + pReportComponent.ServerName + "\"," +
                                        "pstrVersion=\"" + printServerVersion + "\"]");
            return true;
        }

		/// <summary>
		/// Cette methode charge la version du composant runtime
		/// </summary>
        public bool GetRuntimeVersion(IAdxComponent pRuntimeComponent, out string pstrVersion, bool pbinteractif, Config pConfig)
		{
			pstrVersion = null ;
			_scopePane.Console.SetStatusText(_textHelper.GetText("msgLoadRuntimeVersion"));

            // Uses the component's ServerName; if credentials cannot be obtained, an error status
            // is set and false is returned.
            IServer pRuntimeServer = ServerProvider.GetServer(pRuntimeComponent.ServerName, _cfgConfig);
            if (!LoadServer(pRuntimeServer, _cfgConfig))
            {
                _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetRuntimeVersion"));
            }
            else
            {
                using (ISadFsq csad = ClientBuilder.NewSadfsq(pRuntimeServer, pConfig))
                {
                    // Version V6, or any version starting with V16, is read from the executable's
                    // bytes; other versions run the executable with -v.
                    if (pRuntimeComponent.Version == "V6" || pRuntimeComponent.Version.StartsWith("V16"))
                    {
                        return GetRuntimeVersionBinV6(pRuntimeComponent, csad, out pstrVersion, pConfig);
                    }
                    return GetRuntimeVersionCmd(pRuntimeComponent, csad, out pstrVersion, pbinteractif, pConfig);
                }
            }
            return false;
		}

		/// <summary>
		/// Cette methode charge la version du composant runtime en lançant l'executable avec l'option -v
		/// </summary>
        public bool GetRuntimeVersionCmd(IAdxComponent pRuntimeComponent, ISadFsq psadfsqClient, out string pstrVersion, bool pbinteractif, Config pConfig)
		{
		    // Runs the runtime executable with -v through a remote script and returns its whole
		    // standard output as the version; a failed run yields an empty version and false.
		    bool bRetourOk = true;
            pstrVersion = null ;
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pRuntimeComponent=\"" + pRuntimeComponent + "\",Version=\"" + pstrVersion + "\",pConfig=\"" + pConfig + "\"]");
            _scopePane.Console.SetStatusText(_textHelper.GetText("msgLoadRuntimeVersion"));
            string sOut, sErr;
            string sExeCmd;
            string strRet;

            if (psadfsqClient.Platform == ConfigCST.CST_UNIX)
            {
                // The Unix script sets ADXDIR to the install path and LIBPATH and LD_LIBRARY_PATH
                // to its lib directory, one assignment per line, then runs the quoted binary; for
                // example, path /opt/rt gives ADXDIR='/opt/rt'.
                sExeCmd = pRuntimeComponent.Path + ConfigCST.CST_UNIX_SEP + "bin" + ConfigCST.CST_UNIX_SEP + "lornetro";
                strRet = psadfsqClient.RunCmd("ADXDIR=" + QuoteShellArg(pRuntimeComponent.Path, psadfsqClient.Platform) + "\nLIBPATH=" + QuoteShellArg(pRuntimeComponent.Path + ConfigCST.CST_UNIX_SEP + "lib", psadfsqClient.Platform) + "\nLD_LIBRARY_PATH=$LIBPATH\n " + QuoteShellArg(sExeCmd, psadfsqClient.Platform) + " -v", out sOut, out sErr);
            }
            else
            {
                sExeCmd = pRuntimeComponent.Path + ConfigCST.CST_WIN32_SEP + "bin" + ConfigCST.CST_WIN32_SEP + "lornetro.exe";
                // On Windows, ADXDIR is cleared and the lib directory is appended to PATH inside a
                // quoted set; double quotes are stripped from the path so they cannot close that
                // quoted assignment early.
                strRet = psadfsqClient.RunCmd("set ADXDIR=\r\nset \"PATH=%PATH%;" + (pRuntimeComponent.Path ?? "").Replace("\"", "") + ConfigCST.CST_WIN32_SEP + "lib\"\r\n" + QuoteShellArg(sExeCmd, psadfsqClient.Platform) + " -v", out sOut, out sErr);
            }
            if (strRet == AdxServer.CST_RESPONSE_OK)
            {
                // The raw output is stored exactly as returned, including any trailing line break.
                pstrVersion = sOut;
            }
            else
            {
                pstrVersion = string.Empty;
                bRetourOk = false;
            }
            // The status text is cleared on both outcomes, and the result is traced.
            _scopePane.Console.SetStatusText(string.Empty);
            _cfgConfig.MODULETRACE.Info("[Component=\"" + pRuntimeComponent.Name + "\"," +
                                        "Family=\"" + pRuntimeComponent.Family + "\"," +
                                        "Type=\"" + pRuntimeComponent.Type + "\"," +
                                        "Server=\"" + pRuntimeComponent.ServerName + "\"," +
                                        "Version=\"" + pstrVersion + "\"]");
            return bRetourOk;
        }

        /// <summary>
        /// Cette methode charge la version du composant runtime en V6 :
        /// elle charge l'executable en memoire, et recherche la version
        /// </summary>
        public bool GetRuntimeVersionBinV6(IAdxComponent pRuntimeComponent, ISadFsq psadfsqClient, out string pstrVersion, Config pConfig)
        {
            pstrVersion = null;
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pRuntimeComponent=\"" + pRuntimeComponent + "\",pstrVersion=\"" + pstrVersion + "\",pConfig=\"" + pConfig + "\"]");
            _scopePane.Console.SetStatusText(_textHelper.GetText("msgLoadRuntimeVersion"));

            // The executable path is built with the client's separator: bin then the runtime name
            // on Unix, and the same name with .exe on other platforms.
            string strExeFile = pRuntimeComponent.Path + psadfsqClient.PfSeparator + "bin" + psadfsqClient.PfSeparator + ((psadfsqClient.Platform == ConfigCST.CST_UNIX) ? "lornetro" : "lornetro.exe");

            byte[] buf;
            // The whole executable is downloaded into memory before the search; a failed download
            // returns false.
            if (psadfsqClient.GetFile(strExeFile, out buf) != AdxServer.CST_RESPONSE_OK)
            {
                _scopePane.Console.SetStatusText(_textHelper.GetText("errCanGetRuntimeVersion"));
                return false;
            }
            string strSubExeFile;
            // The binary is decoded as ASCII so IndexOf can search it as text. Each byte maps to
            // exactly one character, with non-ASCII bytes becoming ?, so positions are not
            // shifted.
            using (StreamReader strReader = new StreamReader(new MemoryStream(buf), Encoding.ASCII))
            {
                strSubExeFile = strReader.ReadToEnd();
            }

            // The 16 characters after the six-character marker form the version field; if the
            // marker is absent, the method reports that no version was found.
            int iPos = strSubExeFile.IndexOf("SD5771");
            if (iPos == -1)
            {
                _scopePane.Console.SetStatusText(_textHelper.GetText("errRuntimeVersionNotFound"));
                return false;
            }
            // version = 0056738 -> rr -> V6r3+EA1
            string vers = strSubExeFile.Substring(iPos + 6, 16);
            // Two layouts are handled. With r. in the field, the release is the character code of
            // the first character minus 64, padded to two digits when 9 or less, and the result is
            // the digit at index 11 minus 4, then characters 12 to 15, then the release. A first
            // character C, for example, gives release 3, written 03. Without r., the result is the
            // digit at index 11 plus 1, characters 12 to 15, then the first character itself.
            if (vers.IndexOf("r.") > -1)
            {
                int iRelease = Convert.ToInt32(vers[0]) - 64; //pour recup un integer car il y a un X{64} d'ecart entre Convert.toInteger et la valeur voulue
                if (iRelease > 9)
                    pstrVersion = (Int32.Parse(vers[11].ToString()) - 4).ToString() + vers.Substring(12) + iRelease.ToString();
                else
                    pstrVersion = (Int32.Parse(vers[11].ToString()) - 4).ToString() + vers.Substring(12) + "0" + iRelease.ToString(); //123L127r.27EA7
            }
            else
            {
                pstrVersion = (Int32.Parse(vers[11].ToString()) + 1).ToString() + vers.Substring(12) + vers[0]; //123L127EA7.0
            }
            _scopePane.Console.SetStatusText(string.Empty);
            _cfgConfig.MODULETRACE.Info("[Component=\"" + pRuntimeComponent.Name + "\"," +
                                        "Family=\"" + pRuntimeComponent.Family + "\"," +
                                        "Type=\"" + pRuntimeComponent.Type + "\"," +
                                        "Server=\"" + pRuntimeComponent.ServerName + "\"," +
                                        "Version=\"" + pstrVersion + "\"]");
            return true;
        }

		/// <summary>
		/// Charge le titre de l'element correspondant au composant
		/// </summary>
        public static string GetComponentTitle(string pstrFamily, string pstrType, string pstrServerName, Config pConfig)
		{
            // Builds a localized title from family, type and host; for example, family WEB on host
            // srv1 gives the web-server label followed by srv1. A RUNTIME type other than MAIN,
            // FULL or TEST leaves the title null, and an unlisted family gets the unknown-server
            // label followed by the type.
            string strTitle = null;
            IText text = ResourceHelper.GetText(pConfig);

			switch (pstrFamily)
			{
				case "DATABASE" :
                    strTitle = text.GetText("lblSrvData") + " " + pstrType + " " + text.GetText("motOn") + " " + pstrServerName;	//""Serveur de Données " " sur " 
					break ;
				case "APPLICATION" :
                    if (pstrType == "BI")
                    {
                        strTitle = text.GetText("lblSrvBIOn") + " " + pstrServerName; //"Serveur BI sur " 
                    }
                    else
                    {
                        // Non-BI APPLICATION titles combine the application-server label, the
                        // localized product label, the word for "on" and the host.
                        strTitle = text.GetText("lblSrvAppli") + " " + (GetProductLabel(pstrType, pConfig)) + " " + text.GetText("motOn") + " " + pstrServerName; //"Serveur Applicatif " " sur " 
                    }
					break ;
				case "REPORT" :
                    strTitle = text.GetText("lblReportSrvOn") + " " + pstrServerName; //"Report Serveur " " sur "
					break ;
				case "WEB" :
                    strTitle = text.GetText("lblWebSrvOn") + " " + pstrServerName; //"Serveur Web " " sur "
					break ;
                case "SERVERJAVA":
                    strTitle = text.GetText("lblJavaSrvOn") + " " + pstrServerName; //"Serveur Java " " sur "
                    break;
                case "DOC" :
                    strTitle = text.GetText("lblDocSrvOn") + " " + pstrServerName; //"Serveur Documentaire " " sur "
					break ;
				case "RUNTIME" :
					switch (pstrType)
					{
						case "MAIN" :
                            strTitle = text.GetText("lblSrvMain") + " " + pstrServerName; //"Serveur Exécution classique " " sur "
							break ;
						case "FULL" :
                            strTitle = text.GetText("lblSrvFull") + " " + pstrServerName; //"Serveur Exécution complet " " sur "
							break ;
						case "TEST" :
                            strTitle = text.GetText("lblSrvTest") + " " + pstrServerName; //"Serveur Exécution test " " sur "
							break ;
					}
					break ;
                default:
                    strTitle = text.GetText("lblSrvUnknow") + " " + pstrType + " " + text.GetText("motOn") + " " + pstrServerName; //"Serveur Inconnu "
                    break;
			}
			return strTitle ;
		}

		/// <summary>
		/// Charge le titre de l'element correspondant au composant
		/// </summary>
		public static string GetComponentTitle(IAdxComponent pComponent, Config pConfig)
		{
		    string strTitle;
            IText text = ResourceHelper.GetText(pConfig);
            // A null component gets the unknown-server label with no host.
            if (pComponent != null)
            {
                strTitle = GetComponentTitle(pComponent.Family, pComponent.Type, pComponent.ServerName, pConfig);
            }
            else
            {
                strTitle = text.GetText("lblSrvUnknow") ; //"Serveur Inconnu " 
            }
			return strTitle ;
		}

		/// <summary>
		/// Charge l'icone corresondant au composant passé en parametre
		/// </summary>
        public static Icon GetComponentIco(string pstrFamily, string pstrType, CAdxComponentStatus pStatus, Config pConfig)
		{
			String strIco = "";

			#region icone
			// The icon name is a family prefix plus a status suffix; WEB with ACTIVE gives
			// web_active.ico. A status other than ACTIVE, IDLE or UPDATE drops the suffix and uses
			// the prefix stem with 16.ico, for example web16.ico. Unlisted families return
			// unknow16.ico at once.
			switch (pstrFamily)
			{
				case "DATABASE" :
					strIco = "data_" ;
					break ;
				case "APPLICATION" :
                    if (pstrType == "BI")
                        strIco = "bi_";
                    else
                        strIco = "appli_";
					break ;
				case "REPORT" :
					strIco = "report_" ;
					break ;
                case "SERVERJAVA":
                    strIco = "jsrv_";
                    break;
                case "WEB" :
					strIco = "web_" ;
					break ;
				case "DOC" :
					strIco = "doc_" ;
					break ;
				case "BUSOBJ" :
					strIco = "bo_" ;
					break ;
				case "RUNTIME" :
					switch (pstrType)
					{
						case "MAIN" :
							strIco = "main_" ;
							break ;
						case "FULL" :
							strIco = "runtime_" ;
							break ;
						case "TEST" :
							strIco = "test_" ;
							break ;
					}
					break ;
                default:
                    return (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow16.ico", pConfig);
			}

			switch (pStatus)
			{
				case CAdxComponentStatus.ACTIVE :
					strIco += "active.ico" ;
					break ;
				case CAdxComponentStatus.IDLE :
					strIco += "idle.ico" ;
					break ;
				case CAdxComponentStatus.UPDATE :
					strIco += "update.ico" ;
					break ;
				default :
					strIco = strIco.Substring(0, strIco.IndexOf('_')) + "16.ico";
					break ;
			}
			#endregion

            return (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, strIco, pConfig);
		}

		/// <summary>
		/// Charge l'icone corresondant au composant passé en parametre
		/// </summary>
        public static Icon GetComponentIco(IAdxComponent pComponent, Config pConfig) 
		{
			Icon icnRet;

            if (pComponent != null)
            {
                // A null component falls back to the unknown icon instead of being dereferenced.
                icnRet = GetComponentIco(pComponent.Family, pComponent.Type, pComponent.Status, pConfig);
            }
            else
            {
                icnRet = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow16.ico", pConfig);
            }
            return icnRet;
        }

		/// <summary>
		/// Charge le texte du produit correspondant 
		/// </summary>
        public static String GetProductLabel(string strProduct, Config pConfig)
        {
            String strRet;

            // Two codes share one label, and any unlisted code, null included, gets the
            // unknown-product label.
            switch (strProduct)
            {
                case "ADX":
                case "X3":
                    strRet = ResourceHelper.GetText(pConfig).GetText("lblProdLornetroX3");//"Lornetro X3"; // replace X3 by ADX in productName allowed
                    break;
                case "INN":
                    strRet = ResourceHelper.GetText(pConfig).GetText("lblProdLornetroRH"); //"Lornetro RH";
                    break;
                case "GEO":
                    strRet = ResourceHelper.GetText(pConfig).GetText("lblProdGeodeGX");//"Lornetro Geode";
                    break;
                case "ABE":
                    strRet = ResourceHelper.GetText(pConfig).GetText("lblProdAbelX3");//"Lornetro Abel";
                    break;
                case "BI":
                    strRet = ResourceHelper.GetText(pConfig).GetText("lblProdBI");//"Lornetro BI";
                    break;
                default:
                    strRet = ResourceHelper.GetText(pConfig).GetText("lblProdUnknow");//"Lornetro Inconnu";
                    break;
            }

            return strRet;
        }

		/// <summary>
		/// Charge l'icone correspondant au produit 
		/// </summary>
        public static Icon GetProductIcon(string strProduct, bool bSmall, Config pConfig)
        {
            if (bSmall)
                return GetProductIconSmall(strProduct, pConfig);
            return GetProductIconLarge(strProduct, pConfig);
        }

		/// <summary>
		/// Charge l'icone correspondant au produit en grande taille
		/// </summary>
        public static Icon GetProductIcon(string strProduct, Config pConfig)
        {
            return GetProductIcon(strProduct, false, pConfig);
        }

		/// <summary>
		/// Charge l'icone correspondant au produit large 32x32
		/// </summary>
        public static Icon GetProductIconLarge(string strProduct, Config pConfig)
        {
            Icon icn;
            // Two codes share one icon, and unlisted codes get the unknown icon.
            switch (strProduct)
            {
                case "ADX":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "x332.ico", pConfig);
                    break;
                case "X3":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "x332.ico", pConfig);
                    break;
                case "INN":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "inn32.ico", pConfig);
                    break;
                case "GEO":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "geo32.ico", pConfig);
                    break;
                case "ABE":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "abe32.ico", pConfig);
                    break;
                case "BI":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bi32.ico", pConfig);
                    break;
                default:
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", pConfig);
                    break;
            }
            return icn;
        }

		/// <summary>
		/// Charge l'icone correspondant au produit small 16x16
		/// </summary>
        public static Icon GetProductIconSmall(string strProduct, Config pConfig)
        {
            Icon icn;
            switch (strProduct)
            {
                case "ADX":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "x316.ico", pConfig);
                    break;
                case "X3":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "x316.ico", pConfig);
                    break;
                case "INN":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "inn16.ico", pConfig);
                    break;
                case "GEO":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "geo16.ico", pConfig);
                    break;
                case "ABE":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "abe16.ico", pConfig);
                    break;
                case "BI":
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "bi16.ico", pConfig);
                    break;
                default:
                    icn = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", pConfig);
                    break;
            }
            return icn;
        }

		/// <summary>
		/// Convertie une chaine de caractère pour obtenir un état de composant
		/// </summary>
        public static CAdxComponentStatus ConvertStatus(string pstrStatus)
        {
            CAdxComponentStatus iRet;

            // Matching ignores case through ToUpper, so idle becomes IDLE; unrecognised text maps
            // to UNKNOW, and a null string throws NullReferenceException.
            switch (pstrStatus.ToUpper())
            {
                case "UPDATE":
                    iRet = CAdxComponentStatus.UPDATE;
                    break;
                case "IDLE":
                    iRet = CAdxComponentStatus.IDLE;
                    break;
                case "ACTIVE":
                    iRet = CAdxComponentStatus.ACTIVE;
                    break;
                default:
                    iRet = CAdxComponentStatus.UNKNOW;
                    break;
            }
            return iRet;
        }

		/// <summary>
		/// Envoi d'une requete adxadmin avec controle de verouillage
		/// </summary>
        public virtual string AdxAdminLock(IAdxComponent pComp, ISadFsq pSadFsqClient)
		{
			// debut du createDocument
            string pstrXml = "<" + pComp.Family.ToLower() + " type=\"" + pComp.Family + "\" name=\"" + pComp.Name + "\">";
			// Builds a minimal server document for the component. The lock overload reads only its
			// name attribute, so components with the same Name share one lock file.
			pstrXml += "<label/>";
			pstrXml += "<comment/>";
			pstrXml += "<configpath>" + pComp.Family.ToLower() + "</configpath>";

			pstrXml += "<servername>" + pComp.Family + "</servername>";
			pstrXml += "</" + pComp.Family.ToLower() + ">";

			// confirmation de la creation d'un doc xml
			XmlDocument xmlDocRequest = new XmlDocument();
			xmlDocRequest.LoadXml(pstrXml);
			// fin doc xml

			return AdxAdminLock(xmlDocRequest, pSadFsqClient);
		}

		/// <summary>
		/// Envoi d'une requete adxadmin avec controle de verouillage
		/// </summary>
        public virtual string AdxAdminUnLock(IAdxComponent pComp, ISadFsq pSadFsqClient)
		{
			// debut du createDocument
            string pstrXml = "<" + pComp.Family.ToLower() + " type=\"" + pComp.Family + "\" name=\"" + pComp.Name + "\">";
			// Same minimal document as the lock builder, so both resolve the same lock file path
			// from the name attribute.
			pstrXml += "<label/>";
			pstrXml += "<comment/>";
			pstrXml += "<configpath>" + pComp.Family.ToLower() + "</configpath>";

			pstrXml += "<servername>" + pComp.Family + "</servername>";
			pstrXml += "</" + pComp.Family.ToLower() + ">" ;

			// confirmation de la creation d'un doc xml
			XmlDocument xmlDocRequest = new XmlDocument();
			xmlDocRequest.LoadXml(pstrXml);
			// fin doc xml

			return AdxAdminUnLock(xmlDocRequest, pSadFsqClient);
		}

		/// <summary>
		/// Envoi d'une requete adxadmin avec controle de verouillage
		/// </summary>
		/// <param name="pxmlServer">Node xml du serveur</param>
		/// <param name="pSadFsqClient">client du serveur distant</param>
        public virtual string AdxAdminLock(XmlDocument pxmlServer, ISadFsq pSadFsqClient)
		{
			// Takes the remote lock by creating a lock file that holds this machine's name. An
			// existing file owned by this machine counts as success, so one machine can lock
			// repeatedly, while a file naming another machine returns the locked message with that
			// file's content.
			string strCmd, sOut, sErr; ISadFsq cliSad = pSadFsqClient ;

			// recupere les parametres de connexion
			string strHostname = System.Environment.MachineName ;
			string strName = pxmlServer.DocumentElement.Attributes["name"].InnerText ;

			// The lock path is <AdxDirTmp><sep><name><sep><CST_LOCK_FILENAME>; for example, name
			// WEB1 on a client using / gives <AdxDirTmp>/WEB1/<lock file>.
			string pstrDistantRep = cliSad.AdxDirTmp + cliSad.PfSeparator + strName + cliSad.PfSeparator ;
			string lockFileName = pstrDistantRep + ConfigCST.CST_LOCK_FILENAME;

			// Check file lock existency
			string strResultRetour = cliSad.IsFileExist(lockFileName);// Vérifie si le fichier de lock est déjà présent
			// Only an OK answer counts as an existing file; any other answer from IsFileExist is
			// treated as absent, and the lock is taken.
			if (strResultRetour == AdxServer.CST_RESPONSE_OK) //s'il existe
			{
				// vérifie si le fichier de lock n'appartient pas au poste courant
				string lockFileContent = null;
				// The content is trimmed before the comparison below, so the trailing newline or
				// space that echo writes does not stop the owning machine from matching.
				strResultRetour = cliSad.ReadFile(lockFileName, out lockFileContent);
				if (strResultRetour != AdxServer.CST_RESPONSE_OK)
				{
					// si la récupération ne fonctionnait pas arrete
					return string.Format(_textHelper.GetText("_TCA_ERR_RemoteAdminError"),lockFileName) + "\r\n" + strResultRetour;
				}
                // sinon on continue sauf si on est tout seul a occuper ce lock
                if (strHostname != lockFileContent.Trim()) // s'il ne s'agit pas du poste actuel
				{
					return _textHelper.GetText("msgLockedSol") + "\r\n" + lockFileName + "\r\n" + lockFileContent;
				}
				else
				{
					return AdxServer.CST_RESPONSE_OK ;
				}
			}

			// sinon on prend le lock
			if (cliSad.Platform == ConfigCST.CST_UNIX)
			{
				// On Unix, creating the directory and writing the file run as one two-line script,
				// and mkdir -p succeeds when the directory already exists.
				strCmd = "mkdir -p " + QuoteShellArg(pstrDistantRep, cliSad.Platform) + " \n echo " + strHostname + " > " + QuoteShellArg(lockFileName, cliSad.Platform) ;
			}
			else
			{
                // On Windows, the directory is created by a separate command whose result is
                // ignored, since mkdir reports an error for an existing directory; only the echo
                // is checked.
                cliSad.RunDosCmd("mkdir " + QuoteShellArg(pstrDistantRep, cliSad.Platform), out sOut, out sErr) ;
				strCmd = " echo " + strHostname + " > " + QuoteShellArg(lockFileName, cliSad.Platform) ;
			}
			// On Unix this runs the whole two-line script; on Windows only the echo is left to
			// run.
			strResultRetour = cliSad.RunCmd(strCmd, out sOut, out sErr) ;
			// Any standard-error text counts as failure, even when the call itself returned OK.
			if (strResultRetour != AdxServer.CST_RESPONSE_OK || sErr !="")
			{
				return _textHelper.GetText("msgCommandLaunchLock") + " - " + strResultRetour + "\r\n" + lockFileName ;
			}

			return AdxServer.CST_RESPONSE_OK ;
		}

        /// <summary>
        /// Writes this machine's name into the lock file without checking who holds it.
        /// AdxAdminRequest calls this on its exit paths from the request upload onwards, so after
        /// such a request the lock file names this machine.
        /// </summary>
        public virtual string AdxAdminForceLock(XmlDocument pxmlServer, ISadFsq pSadFsqClient)
        {
            string strCmd; ISadFsq cliSad = pSadFsqClient;

            // recupere les parametres de connexion
            string strHostname = System.Environment.MachineName;
            // The path is built the same way as in AdxAdminLock and AdxAdminUnLock, so all three
            // act on the same file.
            string strName = pxmlServer.DocumentElement.Attributes["name"].InnerText;

            string pstrDistantRep = cliSad.AdxDirTmp + cliSad.PfSeparator + strName + cliSad.PfSeparator;
            string lockFileName = pstrDistantRep + ConfigCST.CST_LOCK_FILENAME;

            // on prend le lock
            if (cliSad.Platform == ConfigCST.CST_UNIX)
            {
                strCmd = "mkdir -p " + QuoteShellArg(pstrDistantRep, cliSad.Platform) + " \n echo " + strHostname + " > " + QuoteShellArg(lockFileName, cliSad.Platform);
            }
            else
            {
                // Here the Windows mkdir and echo run together as one two-line command.
                strCmd = "mkdir " + QuoteShellArg(pstrDistantRep, cliSad.Platform) + " \r\necho " + strHostname + " > " + QuoteShellArg(lockFileName, cliSad.Platform);
            }
            string strRet;
            string stdErr;
            // strCmd is reused to receive the standard output, which is not inspected.
            strRet = cliSad.RunCmd(strCmd, out strCmd, out stdErr);
            if (strRet != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(stdErr))
            {
                return _textHelper.GetText("msgCommandLaunchLock") + " - " + strRet + Config.LocalPlatformBr + lockFileName;
            }

            return AdxServer.CST_RESPONSE_OK;
        }

		/// <summary>
		///  Envoi d'une requete adxadmin avec déverouillage
		/// </summary>
        public virtual string AdxAdminUnLock(XmlDocument pxmlServer, ISadFsq pSadFsqClient)
		{
		    // Releases the lock only when the lock file names this machine, in which case the file
		    // is deleted. A file owned by another machine, or no file at all, is left as it is and
		    // CST_RESPONSE_OK is returned.
		    log.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlServer=\"" + pxmlServer + "\"]");
            string strCmd, strRetour, sOut; ISadFsq cliSad = pSadFsqClient;

            // recupere les parametres de connexion
            string strHostname = System.Environment.MachineName;
            string strName = pxmlServer.DocumentElement.Attributes["name"].InnerText;

            string pstrDistantRep = cliSad.AdxDirTmp + cliSad.PfSeparator + strName + cliSad.PfSeparator;
            string lockFileName = pstrDistantRep + ConfigCST.CST_LOCK_FILENAME;

            // Check file lock existency
            strRetour = cliSad.IsFileExist(lockFileName);// Vérifie si le fichier de lock est déjà présent
            // Only an OK answer from IsFileExist counts as present; anything else ends with OK.
            if (strRetour == AdxServer.CST_RESPONSE_OK) //s'il existe
            {
                // verifie si le fichier de lock appartient bien à cet utilisateur
                string lockFileContent = null;
                strRetour = cliSad.ReadFile(lockFileName, out lockFileContent);
                if (strRetour != AdxServer.CST_RESPONSE_OK)
                {
                    // si la récupération ne fonctionnait pas arrete
                    return string.Format(_textHelper.GetText("_TCA_ERR_RemoteAdminError"), lockFileName) + Config.LocalPlatformBr + strRetour; //"Le serveur AdxAdmin distant .%s n'est pas lançable ou n'a pas pu retourner les resultats." ) ;
                }
                if (strHostname == lockFileContent.Trim())
                {
                    //on supprime le lock
                    if (cliSad.Platform == ConfigCST.CST_UNIX)
                    {
                        // mkdir -p makes sure the directory exists before rm runs, and rm -f
                        // reports no error for a missing file.
                        strCmd = "mkdir -p " + QuoteShellArg(pstrDistantRep, cliSad.Platform) + " \n rm -f " + QuoteShellArg(lockFileName, cliSad.Platform);
                    }
                    else
                    {
                        cliSad.RunDosCmd("mkdir " + QuoteShellArg(pstrDistantRep, cliSad.Platform), out strCmd, out sOut);
                        strCmd = " del /F /Q " + QuoteShellArg(lockFileName, cliSad.Platform);
                    }
                    strRetour = cliSad.RunCmd(strCmd, out strCmd, out sOut);
                    // sOut is passed in the position other calls use for standard error, so any
                    // error text fails the unlock.
                    if (strRetour != AdxServer.CST_RESPONSE_OK || sOut != "")
                    {
                        return _textHelper.GetText("msgCommandLaunchLock") + " - " + strRetour + Config.LocalPlatformBr + lockFileName; //"Une erreur est survenue lors de la commande de lock : "
                    }
                }
                else
                {
                    return AdxServer.CST_RESPONSE_OK;
                }
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        /// <summary>
        /// Cette methode envoi une requete au serveur adxadmin distant
        /// </summary>
        public virtual string AdxAdminRequest(XmlDocument pxmlServer, ISadFsq pSadFsqClient, XmlDocument pxmlRequest, out XmlDocument xmlReply)
        {
            // Runs one admin command on the remote host through files: it writes the request XML
            // and a command script under <AdxDirTmp>/<name>/<request id>, runs the script, then
            // reads and checks the reply XML. Returns the literal "OK" with xmlReply set, or an
            // error text with xmlReply null.
            xmlReply = null;
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " + "[pxmlServer=\"" + pxmlServer + "\",pxmlRequest=\"" + pxmlRequest + "\",xmlReply=\"" + xmlReply + "\"]");

            string strCmd, strRetour, sOut;
            ISadFsq cliSad = pSadFsqClient;

            // recupere les parametres de connexion
            DateTime now = DateTime.Now;
            // Timestamp for the log file name. Its parts are not zero-padded, so month 3 and day 5
            // appear as 35.
            string date = now.Year.ToString() + now.Month + now.Day + "_" + now.Hour + now.Minute + now.Second;

            // Holds the root's name attribute, which, together with the type and the request id,
            // names every file in the exchange.
            string strHostname = pxmlServer.DocumentElement.Attributes["name"].InnerText;
            string pstrType = pxmlServer.DocumentElement.Attributes["type"].InnerText;
            // The request id is read from the request XML, so the command name given to
            // GetXmlRequest also decides the directory and file names.
            string idCommande = pxmlRequest.SelectSingleNode("/x3webadmin/request").Attributes["id"].InnerText;

            string strHostDir = cliSad.AdxDirTmp + cliSad.PfSeparator + strHostname;
            string strCommandDir = strHostDir + cliSad.PfSeparator + idCommande;
            // Example: with name WEB1, type WEB and request id getconfig, the files live in
            // <AdxDirTmp>/WEB1/getconfig/ as WEB_WEB1_getconfig_request.xml, _reply.xml,
            // _error.log, _out.log and _log_<stamp>.log, plus the command script, all joined with
            // the client's separator.
            string pstrAdxDirTmp = strCommandDir + cliSad.PfSeparator + pstrType +"_"+ strHostname + "_" + idCommande ;
            string pstrRequestFile = pstrAdxDirTmp + "_request.xml";
            // The script receives only the bare reply file name, while this method looks for the
            // reply at the full path under the command directory.
            string pstrReplyFileName = pstrType + "_" + strHostname + "_" + idCommande + "_reply.xml";
            string pstrRetourFile = pstrAdxDirTmp + "_reply.xml";
            string pstrErrorFile = pstrAdxDirTmp + "_error.log";
            string pstrToolsFile = pstrAdxDirTmp + "_out.log";
            string pstrLogFile = pstrAdxDirTmp + "_log_" + date + ".log";

            // The script extension follows the platform: .sh on Unix, .cmd otherwise.
            string pstrCmdeFile = pstrAdxDirTmp + "_command";
            if (cliSad.Platform == ConfigCST.CST_UNIX)
            {
                pstrCmdeFile = pstrCmdeFile + ".sh";
            }
            else
            {
                pstrCmdeFile = pstrCmdeFile + ".cmd";
            }

            // creation du repertoire
            if (cliSad.Platform == ConfigCST.CST_UNIX)
            {
                // Creates the host directory and then the command directory; only the result of
                // the second mkdir decides failure.
                strRetour = cliSad.RunUnixCmd("mkdir -p " + QuoteShellArg(strHostDir, cliSad.Platform), false, out strCmd, out sOut);
                strRetour = cliSad.RunUnixCmd("mkdir -p " + QuoteShellArg(strCommandDir, cliSad.Platform), false, out strCmd, out sOut);
                if (strRetour != AdxServer.CST_RESPONSE_OK || sOut != "")
                {
                    return _textHelper.GetText("errCreateDistantDir") + "\r\n" + strRetour + "\r\n" + sOut;
                }
            }
            else
            {
                // IF NOT EXIST avoids the mkdir error for an existing directory. A failure here is
                // only logged at debug level, and the method carries on.
                string strCmdFile = "IF NOT EXIST " + QuoteShellArg(strCommandDir, cliSad.Platform) + " ( mkdir  " + QuoteShellArg(strCommandDir, cliSad.Platform) + ") ";
                strRetour = cliSad.RunDosCmd(strCmdFile, out strCmd, out sOut);
                if (strRetour != AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(sOut))
                {
                    log.Debug("Error while creating directory " + strCommandDir + " : " + sOut);
                }
            }
            //on supprime les fichiers qui vont etre créés
            strRetour = cliSad.DelFiles(new List<string>(new string[]{
                                                                            pstrRequestFile,
                                                                            pstrRetourFile,
                                                                            pstrErrorFile,
                                                                            pstrToolsFile,
                                                                            pstrLogFile,
                                                                            pstrCmdeFile
                                                                            }));

            // creation du fichier request.xml
            strRetour = cliSad.PutFile(pstrRequestFile, pxmlRequest.OuterXml);
            // Leftover files from an earlier run with the same name and id are deleted just above,
            // so an old reply cannot be taken for this run's reply; the result of that deletion is
            // overwritten without being checked.
            if (strRetour != AdxServer.CST_RESPONSE_OK)
            {
                // From here on, each failure rewrites the lock file with this machine's name
                // before returning, as the finally block does on the later paths.
                AdxAdminForceLock(pxmlServer, cliSad);
                return _textHelper.GetText("errCreateDistantRequestFile") + Config.LocalPlatformBr + strRetour;
            }

            // Requete sur adxadmin
            string strCommandAdxAdmin = GetAdxAdminRequestCommandContent(pxmlServer, strCommandDir, 
                cliSad.Platform, 
                pstrRequestFile, 
                pstrReplyFileName, 
                pstrToolsFile, 
                pstrErrorFile, 
                pstrLogFile);

            // creation du fichier de commande systeme (script dlancement du script)
            strRetour = cliSad.PutFile(pstrCmdeFile, strCommandAdxAdmin);
            // The script file holds the single command line built by
            // GetAdxAdminRequestCommandContent.
            if (strRetour != AdxServer.CST_RESPONSE_OK)
            {
                AdxAdminForceLock(pxmlServer, cliSad);
                return  _textHelper.GetText("errCreateDistantCommandFile") + Config.LocalPlatformBr + strRetour;
            }

            if (cliSad.Platform == ConfigCST.CST_UNIX)
            {
                // On Unix, the script is made executable before RunScriptFile runs it.
                strRetour = cliSad.RunUnixCmd("chmod 777 " + QuoteShellArg(pstrCmdeFile, cliSad.Platform), false, out strCmd, out sOut);
                if (strRetour != AdxServer.CST_RESPONSE_OK || sOut != "")
                {
                    AdxAdminForceLock(pxmlServer, cliSad);
                    return _textHelper.GetText("errCreateDistantCommandFile") + Config.LocalPlatformBr + strRetour + Config.LocalPlatformBr + sOut;
                }
            }
            // run script
            strRetour = cliSad.RunScriptFile(pstrCmdeFile, out strCmd, out sOut);
            // Any error output from the script run is treated as failure, even when the call
            // returned OK.
            if (strRetour != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(sOut))
            {
                AdxAdminForceLock(pxmlServer, cliSad);
                return _textHelper.GetText("errCreateDistantCommandFile") + Config.LocalPlatformBr + strRetour + Config.LocalPlatformBr + sOut;
            }

            // Le fichier de reply n'a pas été généré, on analyse les erreurs
            if (cliSad.IsFileExist(pstrRetourFile) != AdxServer.CST_RESPONSE_OK)
            {
                // Reached when no reply file exists. The script's redirected standard error is
                // then read as ISO-8859-1 and returned under the unknown-error label, with line
                // breaks converted to CRLF.
                if (cliSad.IsFileExist(pstrErrorFile) == AdxServer.CST_RESPONSE_OK)
                {
                    strRetour = cliSad.ReadFile(pstrErrorFile, out sOut, AdxServer.ENCODING_ISO_8859_1);
                    AdxAdminForceLock(pxmlServer, cliSad);
                    if (strRetour != AdxServer.CST_RESPONSE_OK)
                    {
                        return _textHelper.GetText("errUnknow") + "\r\n" + strRetour; //"Erreur inconnue"
                    }
                    return  _textHelper.GetText("errUnknow") + "\r\n" + sOut.Replace("\n", "\r\n"); 
                }
                AdxAdminForceLock(pxmlServer, cliSad);
                return _textHelper.GetText("errUnknow");
            }
            // verifie que le fichier de résultat est valide

            byte[] reply;
            // The reply is downloaded as bytes and parsed from memory, so the XML declaration
            // inside it decides the encoding.
            strRetour = cliSad.GetFile(pstrRetourFile, out reply);
            if (strRetour != AdxServer.CST_RESPONSE_OK)
            {
                AdxAdminForceLock(pxmlServer, cliSad);
                return _textHelper.GetText("errUnknow") + "\r\n" + strRetour; //"Erreur inconnue"
            }
            try
            {
                XmlDocument xmlretour = new XmlDocument();
                xmlretour.Load(new MemoryStream(reply));
                // The reply must carry status ok; otherwise the text of each ERROR message is
                // returned, one per line, and xmlReply stays null. A reply that is not XML, or
                // that lacks a status node, ends in the catch block.
                if (xmlretour.SelectSingleNode("/x3webadmin/reply/status").InnerText != "ok")
                {
                    XmlNodeList xmlnodeErrorList = xmlretour.SelectNodes("/x3webadmin/reply/messages/message [@typ='ERROR']");
                    strRetour = "";
                    foreach (XmlNode xmlnodeError in xmlnodeErrorList)
                        strRetour += xmlnodeError.InnerText + "\r\n";
                    return strRetour;
                }
                // xmlReply is set only after the status check passes.
                xmlReply = xmlretour;
            }
            catch (Exception e)
            {
                if (Config.GDEBUG)
                {
                    _traceHelper.Error(e.Message);
                    _traceHelper.Error(e.StackTrace);
                }
                return _textHelper.GetText("errUnknow");
            }
            finally
            {
                // Runs after the return value has been decided, including on the status-error and
                // exception returns.
                AdxAdminForceLock(pxmlServer, cliSad);
            }
            return "OK";
        }

		/// <summary>
		/// Cette methode retourne la requete xml à envoyer au serveur adxadmin
		/// </summary>
        public virtual XmlDocument GetXmlRequest(XmlDocument pxmlServer, string commandName)
		{
			// Builds the request envelope. resetcomponent sends <reset id="*"/>, poolgetdef and
			// poolgetstate send <entries id="*"/>, and any other name, such as getconfig, sends an
			// empty data element; the name becomes the request id that AdxAdminRequest uses in its
			// file names.
			XmlDocument xmlRequest = new XmlDocument();
			if (commandName == "resetcomponent")
			{
				xmlRequest.LoadXml("<x3webadmin><request id=\"resetcomponent\"><data><reset id=\"*\" /></data></request></x3webadmin>");
			}
			else if (commandName == "poolgetdef" || commandName == "poolgetstate")
			{
				xmlRequest.LoadXml("<x3webadmin><request id=\"" + commandName + "\"><data><entries id=\"*\" /></data></request></x3webadmin>");
			}
			else
			{
				xmlRequest.LoadXml("<x3webadmin><request id=\"" + commandName + "\"><data/></request></x3webadmin>");
			}
			return xmlRequest;
		}

		/// <summary>
		/// Cette methode recherche la configuration actuelle du composant passé en parametre
		/// </summary>
        public virtual XmlDocument  GetXmlValueFromComponent(XmlDocument pxmlServer)
		{
			// Returns the component's dictionary with current values merged in, for a server
			// document holding servername, name and type plus a module child. Both admin replies
			// are cached inside pxmlServer as getrepository and getconfig children, so a later
			// call on the same document reuses them without contacting the server. Returns null on
			// a credential or connection failure; any later error is rethrown as
			// ApplicationException.
			XmlDocument xmlDocRet = null ;

			// Obtient un serveur sadfs/sadsqlite
            IServer psrvReport = ServerProvider.GetServer(pxmlServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);

            if (!LoadServer(psrvReport, _cfgConfig))
            {
                _console.SetStatusText(_textHelper.GetText("errCanGetReportServeur")); //"Impossible d'obtenir le Report serveur" ) ;
                return xmlDocRet;
            }

            using (ISadFsq cliSad = ClientBuilder.NewSadfsq(psrvReport, _cfgConfig))
            {
                // One client serves both admin requests, and each request rewrites the lock file
                // on its way out of AdxAdminRequest.
                string strRet = cliSad.Connect();
                if (strRet != AdxServer.CST_RESPONSE_OK)
                {
                    _console.SetStatusText(_textHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strRet);
                    return null;
                }

                // recuperation du dictionnaire depuis le serveur
                XmlDocument xmlAdxAdminRet = null;
                XmlDocument xmlAdxAdminConfigRet = null;

                try
                {
                    // charge le serveur
                    if (pxmlServer.DocumentElement.SelectSingleNode("./getrepository") != null)
                    {
                        xmlAdxAdminRet = new XmlDocument();
                        // The cached reply is copied into a new document, so the edits made below
                        // never reach the cache.
                        xmlAdxAdminRet.AppendChild(xmlAdxAdminRet.ImportNode(pxmlServer.DocumentElement.SelectSingleNode("./getrepository/x3webadmin"), true));
                        strRet = "OK";
                    }
                    else
                    {
                        // Without a cached copy, the repository is requested from the remote admin
                        // script.
                        strRet = AdxAdminRequest(pxmlServer, cliSad, GetXmlRequest(pxmlServer, "getrepository"), out xmlAdxAdminRet);
                    }
                    if (strRet != "OK")
                    {
                        throw new ApplicationException(_textHelper.GetText("errCommandLaunch") + " (getrepository)" + Config.LocalPlatformBr + " " + strRet); //"Impossible de lancer la commande "
                    }

                    // Caching happens before the installstatus param is added, so the stored copy
                    // stays the plain server reply.
                    if (pxmlServer.DocumentElement.SelectSingleNode("./getrepository") == null)
                    {
                        XmlNode xmlnodecopie = pxmlServer.CreateElement("getrepository");
                        xmlnodecopie.AppendChild(pxmlServer.ImportNode(xmlAdxAdminRet.DocumentElement, true));
                        pxmlServer.DocumentElement.AppendChild(xmlnodecopie);
                    }

                    // charge la configuration
                    if (pxmlServer.DocumentElement.SelectSingleNode("./getconfig") != null)
                    {
                        xmlAdxAdminConfigRet = new XmlDocument();
                        xmlAdxAdminConfigRet.AppendChild(xmlAdxAdminConfigRet.ImportNode(pxmlServer.DocumentElement.SelectSingleNode("./getconfig/x3webadmin"), true));
                        strRet = "OK";
                    }
                    else
                    {
                        strRet = AdxAdminRequest(pxmlServer, cliSad, GetXmlRequest(pxmlServer, "getconfig"), out xmlAdxAdminConfigRet);
                    }
                    if (strRet != "OK")
                    {
                        throw new ApplicationException(_textHelper.GetText("errCommandLaunch") + "(getconfig)" + "\r\n" + strRet); //"Impossible de lancer la commande "
                    }
                    if (pxmlServer.DocumentElement.SelectSingleNode("./getconfig") == null)
                    {
                        XmlNode xmlnodecopie = pxmlServer.CreateElement("getconfig");
                        xmlnodecopie.AppendChild(pxmlServer.ImportNode(xmlAdxAdminConfigRet.DocumentElement, true));
                        pxmlServer.DocumentElement.AppendChild(xmlnodecopie);
                    }

                    // Ajout des paramètres spécifique
                    string strFamilyInstallStatusXPath = "component." + pxmlServer.DocumentElement.Attributes["type"].InnerText.ToLower() + ".installstatus";

                    // on ajoute necessairement le node : la famille de l'installstatus
                    XmlNode xmlNodeParamInstallStatus = xmlAdxAdminRet.CreateElement("param");
                    // Adds a hidden param whose id is the family installstatus path, for example
                    // component.report.installstatus for type REPORT, and puts the module's stored
                    // value into the config reply so SetXmlParameters gives it a current value
                    // like any other param.
                    XmlAttribute xmlAttrParamInstallStatusId = xmlAdxAdminRet.CreateAttribute("id");
                    xmlAttrParamInstallStatusId.InnerText = strFamilyInstallStatusXPath;
                    xmlNodeParamInstallStatus.Attributes.Append(xmlAttrParamInstallStatusId);
                    xmlAdxAdminRet.SelectSingleNode("/x3webadmin/reply/data/params").AppendChild(xmlNodeParamInstallStatus);
                    XmlNode xmlHidden = xmlAdxAdminRet.CreateElement("hidden");
                    xmlHidden.InnerText = "true";
                    xmlNodeParamInstallStatus.AppendChild(xmlHidden);
                    XmlNode xmlValue = xmlAdxAdminConfigRet.CreateElement(strFamilyInstallStatusXPath);
                    // The value is read from the module child; a document without that child
                    // throws and ends in the wrapped exception below.
                    string strValueInstallStatus = pxmlServer.DocumentElement.SelectSingleNode("./module/" + strFamilyInstallStatusXPath).InnerText;
                    xmlValue.InnerText = strValueInstallStatus;
                    xmlAdxAdminConfigRet.SelectSingleNode("/x3webadmin/reply/data").AppendChild(xmlValue);

                    // The merge must follow both additions above, because it reads each param's
                    // value from the config reply by id.
                    SetXmlParameters(xmlAdxAdminRet, xmlAdxAdminConfigRet);
                    xmlDocRet = xmlAdxAdminRet;
                }
                catch (Exception e)
                {
                    _traceHelper.Error(_textHelper.GetText("errLoadReportDict") + e.Message); // "Erreur lors du chargement des dictionnaires"
                    // Every failure inside the try, the ApplicationExceptions thrown above
                    // included, is logged and rewrapped with the dictionary-load message, keeping
                    // the original as the inner exception.
                    throw new ApplicationException(_textHelper.GetText("errLoadDict") + "\r\n" + e.Message, e);//"Impossible de charger le dictionnaire "
                }
            }
            return xmlDocRet;
		}

        /// <summary>
        /// This method check Xml dictionary file.
        /// (in case of coded dictionnary returned by old version or bug),
        /// It make tests if an illegal node is present and remove it before creating valid new nodes
        /// </summary>
        /// <param name="xmlDictionnaire">The infos about params and values </param>
        /// <param name="xmlConfig">The currents params values</param>
        private void SetXmlParameters(XmlDocument xmlDictionnaire, XmlDocument xmlConfig)
        {
            // For each dictionary param, removes any existing value_current, value_init, changed
            // and updated child, then appends fresh ones computed from the config reply value and
            // the param's default.
            XmlNodeList xmlParams = xmlDictionnaire.SelectNodes("/x3webadmin/reply/data/params/param");
            // liste des noeuds à surveiller
            string[] strNoeuds = new string[] { "value_current", "value_init", "changed", "updated" };

            foreach (XmlNode xmlOneParam in xmlParams)
            {
                // The param id is used as a path into the config reply; for example, id
                // component.report.installstatus reads
                // /x3webadmin/reply/data/component.report.installstatus.
                string strParamXmlPath = xmlOneParam.Attributes["id"].Value;

                // test if dictionnary is coded
                _traceHelper.Debug("Checking unwanted value \"" + xmlOneParam.Name + "\" in report dictionary !");
                foreach (string noeud in strNoeuds)
                {
                    // Only the first occurrence of each of these names is removed from a param.
                    XmlNode xmlUnwantedNode = xmlOneParam.SelectSingleNode("./" + noeud);
                    if (xmlUnwantedNode != null)
                    {
                        if (log.IsErrorEnabled)
                        {
                            log.Error("Deleting unwanted value \"" + xmlUnwantedNode.Name + "\" in dictionary ");
                        }
                        _traceHelper.Error(string.Format(_textHelper.GetText("Noeud {0} non valide dans le fichier dictionnaire"), xmlUnwantedNode.Name));
                        xmlOneParam.RemoveChild(xmlUnwantedNode);
                    }
                }

                // sauvegarde des valeurs pour chaque parametre
                _traceHelper.Debug("Adding current value \"" + xmlOneParam.Name + "\" in dictionary");
                foreach (string strNode in strNoeuds)
                {
                    XmlNode xmlParamNode = xmlDictionnaire.CreateElement(strNode);
                    string strValueCurrent = "";
                    try
                    {
                        // A missing config node throws NullReferenceException here, which leaves
                        // the current value empty.
                        strValueCurrent = xmlConfig.SelectSingleNode("/x3webadmin/reply/data/" + strParamXmlPath).InnerText;
                    }
                    catch (Exception)
                    {
                        //if no xml data for Param, the value cur is null or empty
                    }
                    // value_init starts equal to the current value, so updated comes out False
                    // here.
                    string strValueInit = strValueCurrent;
                    string strDefaultValue = "";
                    // A default child takes precedence over valueinit when both exist; with
                    // neither, the default is empty.
                    if (xmlOneParam.SelectSingleNode("./default") != null)
                    {
                        strDefaultValue = xmlOneParam.SelectSingleNode("./default").InnerText;
                    }
                    else if (xmlOneParam.SelectSingleNode("./valueinit") != null)
                    {
                        strDefaultValue = xmlOneParam.SelectSingleNode("./valueinit").InnerText;
                    }

                    switch (strNode)
                    {
                        case "value_current":
                            // Example: with no config value and a default of 8080, value_current
                            // is 8080, value_init is empty and changed is True; with a config
                            // value of 9090, value_current is 9090 and changed is False.
                            if (string.IsNullOrEmpty(strValueInit) && strValueInit == strValueCurrent && strDefaultValue != "")
                            {
                                xmlParamNode.InnerText = strDefaultValue;
                                break;
                            }
                            xmlParamNode.InnerText = strValueCurrent;
                            break;
                        case "value_init":
                            xmlParamNode.InnerText = strValueInit;
                            break;
                        case "changed":
                            // changed is True exactly when value_current was filled from the
                            // default, since the current value can never be null at this point.
                            if (strValueCurrent == "" && strValueInit == strValueCurrent && strDefaultValue != "")
                            {
                                xmlParamNode.InnerText = bool.TrueString;
                            }
                            else
                            {
                                xmlParamNode.InnerText = bool.FalseString;
                            }
                            break;
                        case "updated":
                            if (strValueInit == strValueCurrent)
                            {
                                xmlParamNode.InnerText = bool.FalseString;
                            }
                            else
                            {
                                xmlParamNode.InnerText = bool.TrueString;
                            }
                            break;
                    }
                    // Each of the four new nodes is appended after the param's existing children.
                    xmlOneParam.AppendChild(xmlParamNode);
                }
            }
        }

        /// <summary>
        /// Cette methode retourne le contenu du fichier de commande à partir d'un composant et de son dictionnaire
        /// </summary>
        public virtual string GetAdxAdminRequestCommandContent(XmlDocument pxmlServer, string pstrDistantRep, string pstrPlateform, string pstrReqFile, string pstrReplyFile, string pstrOutFile, string pstrErrFile, string pstrLogFile)
        {
            string strFamily;
            // Builds the one-line command that runs the admin script with the request, reply,
            // tools and data paths and redirects its output and error streams to the given files.
            // The family comes from the family attribute when the root is a module element, and
            // from the type attribute otherwise; for example, type WEB gives web.
            if (pxmlServer.DocumentElement.LocalName == "module")
            {
                strFamily = pxmlServer.DocumentElement.Attributes["family"].InnerText.ToLower(); // fonctionnement v3/v4
            }
            else
            {
                strFamily = pxmlServer.DocumentElement.Attributes["type"].InnerText.ToLower(); // fonctionnement v2
            }

            // Both install paths must be present under ./module; a missing node throws
            // NullReferenceException.
            string strDataPath = pxmlServer.DocumentElement.SelectSingleNode("./module/all.host.installdatapath").InnerText;
            string strToolPath = pxmlServer.DocumentElement.SelectSingleNode("./module/all.host.installtoolspath").InnerText;

            string strAdxAdmin;
            // An explicit component.<family>.adxadminpath takes precedence; otherwise the script
            // is expected under the tools path, for example
            // /opt/tools/TOOLS/X3ADMIN/adxwebadmin.sh on Unix for tools path /opt/tools, or the
            // .cmd variant on Windows.
            if (pxmlServer.DocumentElement.SelectSingleNode("./module/component." + strFamily + ".adxadminpath") !=null)
            {
                strAdxAdmin = pxmlServer.DocumentElement.SelectSingleNode("./module/component." + strFamily + ".adxadminpath").InnerText;
            }
            else
            if (pstrPlateform == ConfigCST.CST_UNIX)
            {
                strAdxAdmin = strToolPath + "/" + "TOOLS" + "/" + "X3ADMIN" + "/" + "adxwebadmin.sh";
            }
            else
            {
                strAdxAdmin = strToolPath + @"\" + "TOOLS" + @"\" + "X3ADMIN" + @"\" + "adxwebadmin.cmd";
            }
            // Every path is quoted for the platform; 2> sends errors to the error file that
            // AdxAdminRequest reads when no reply appears.
            return QuoteShellArg(strAdxAdmin, pstrPlateform)
                + " -l " + _textHelper.GetLang()
                + " -t " + QuoteShellArg(strToolPath, pstrPlateform)
                + " -d " + QuoteShellArg(strDataPath, pstrPlateform)
                + " -p " + QuoteShellArg(pstrReqFile, pstrPlateform)
                + " -r " + QuoteShellArg(pstrReplyFile, pstrPlateform)
                + " -n 100 "
                + " -dir_log " + QuoteShellArg(pstrDistantRep, pstrPlateform)
                + " 1> " + QuoteShellArg(pstrOutFile, pstrPlateform)
                + " 2> " + QuoteShellArg(pstrErrFile, pstrPlateform);
        }

        /// <summary>
        /// Encadre un argument de commande selon la plateforme (shell unix ou cmd windows)
        /// </summary>
        private static string QuoteShellArg(string pstrValue, string pstrPlatform)
        {
            // Unix wraps the value in single quotes and writes each embedded quote as '\'', so a'b
            // becomes 'a'\''b'. Windows wraps it in double quotes and drops embedded double
            // quotes, so a"b becomes "ab". Null counts as empty.
            if (pstrPlatform == ConfigCST.CST_UNIX)
            {
                return "'" + (pstrValue ?? "").Replace("'", "'\\''") + "'";
            }
            return "\"" + (pstrValue ?? "").Replace("\"", "") + "\"";
        }

        public string NullOrValue(string pstrValue)
        {
            // Returns the trimmed text, or null for null, empty or whitespace-only input: " x "
            // gives "x", and "  " gives null.
            string strRet = null;
            if (!string.IsNullOrEmpty(pstrValue?.Trim()))
            {
                strRet = pstrValue.Trim();
            }
            return strRet;
        }

        public static string IsUserAdmin(IAdxServer psrv, Config pcfgConfig)
        {
            // demarre la connexion distante
            ISadFsq cliSad = ClientBuilder.NewSadfsq((IServer)psrv, pcfgConfig);
            // A failed connect returns its error text; otherwise the connected client is handed to
            // the ISadFsq overload.
            string strRet = cliSad.Connect();
            if (strRet != AdxServer.CST_RESPONSE_OK)
                return strRet;

            //ok si est un admin on peut ecrire dans le répertoire d'installation
            return IsUserAdmin(cliSad, pcfgConfig);
        }

        public string GetODBCToolsDirectory(string sqlInternalVersion, ISadFsq pSadfsqCli)
        {
            // Parses the text into a Version and hands it to the Version overload.
            Version exeSqlVers = ParseHelper.ExtractVersion(sqlInternalVersion);
            return GetODBCToolsDirectory(exeSqlVers, pSadfsqCli);
        }
        public string GetODBCToolsDirectory(Version sqlInternalVersion, ISadFsq pSadfsqCli)
        {
            List<string> lstStr = new List<string>();
            // With no version, the command-based search is used. Unix hosts always use whereis,
            // and Windows hosts with a version use the registry.
            if (sqlInternalVersion == null)
            {
                log.Warn("SqlServer Version is undefined: cannot detect file path (GetODBCToolsDirectory)");
                lstStr = GetODBCToolsDirectory(pSadfsqCli);
            }
            else if (pSadfsqCli.Platform == ConfigCST.CST_UNIX)
            {
                lstStr = GetOdbcToolsDirectoryUnix(pSadfsqCli);
            }
            else
            {
                lstStr = GetOdbcToolsDirectoryWindows(sqlInternalVersion, pSadfsqCli);
            }

            // Returns the first candidate, or null when the list is empty.
            return lstStr.FirstOrDefault();
        }

        /// <summary>
        /// Command-based search chosen by platform, used when no server version is known.
        /// </summary>
        public List<string> GetODBCToolsDirectory(ISadFsq pSadfsqCli)
        {
            List<string> lstStr;
            if (pSadfsqCli.Platform == ConfigCST.CST_UNIX)
            {
                lstStr = GetOdbcToolsDirectoryUnix(pSadfsqCli);
            }
            else
            {
                lstStr = GetOdbcToolsDirectoryWindows(pSadfsqCli);
            }
            return lstStr;
        }

        private List<string> GetOdbcToolsDirectoryWindows(ISadFsq pSadfsqCli)
        {
            // try to get from path
            List<string> strret = new List<string>();
            string sOut, sErr;
            // where lists each match found on PATH. Each line is cut before \Binn\SQLCMD.EXE,
            // ignoring case, so C:\SQL\Tools\Binn\SQLCMD.EXE becomes C:\SQL\Tools; lines without
            // that tail are kept whole.
            if (pSadfsqCli.RunCmd("where sqlcmd", out sOut, out sErr) == AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(sOut))
            {
                string[] lines = sOut.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                string filter = "\\Binn\\SQLCMD.EXE";
                foreach (string sResLine in lines)
                {
                    string item = sResLine;
                    // The tail must start after position 0, so a line that begins with it is kept
                    // unchanged.
                    if (item.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > 0 )
                    {
                        int len = item.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase);
                        item = item.Substring(0, len);
                    }
                    if (!string.IsNullOrEmpty(item))
                    {
                        strret.Add(item);
                    }
                }
            }
            
            // Sorting and then reversing puts the highest-sorting directory first, which is the
            // one GetODBCToolsDirectory returns.
            strret.Sort();
            strret.Reverse();
            return strret;
        }

        private List<string> GetOdbcToolsDirectoryWindows(Version sqlInternalVersion, ISadFsq pSadfsqCli)
        {
            // recuperation de la version de sqlcmd installée
                string Ret = GetRegistryValue(pSadfsqCli, $"SOFTWARE\\Microsoft\\Microsoft SQL Server\\{sqlInternalVersion.Major}0\\Tools\\ClientSetup", "ODBCToolsPath", out var listValues);
                string pSqlcmdPath = null;
                // If the registry read fails, no fallback is tried and the result is empty.
                if (Ret == AdxServer.CST_RESPONSE_OK && !Ret.StartsWith(_textHelper.GetText("errRegistryKeyNotFound")))
                {
                    if (listValues.Count > 0)
                    {
                        // use the first enty found
                        pSqlcmdPath = listValues.First();
                        // remove any Binn directory tail
                        if (pSqlcmdPath.EndsWith("\\"))
                        {
                            // A trailing backslash is dropped first so the Binn check can match;
                            // C:\SQL\Tools\Binn\ becomes C:\SQL\Tools\Binn and then C:\SQL\Tools.
                            pSqlcmdPath = pSqlcmdPath.Substring(0, pSqlcmdPath.Length - 1);
                        }

                        if (pSqlcmdPath.EndsWith("\\Binn", StringComparison.InvariantCultureIgnoreCase))
                        {
                            pSqlcmdPath = pSqlcmdPath.Substring(0, pSqlcmdPath.Length - "\\Binn".Length);
                        }
                    }
                    else
                    {
                        // set default installation folder
                        string pSqlcmdDefaultPath = Path.Combine(@"C:\Program Files (x86)", @"Microsoft SQL Server");
                        // With no registry value, the default location for that version is checked
                        // on the remote host; for example, major 17 gives ...\Client
                        // SDK\ODBC\170\Tools\Binn\SQLCMD.EXE. Path.Combine uses the local
                        // machine's separator.
                        pSqlcmdDefaultPath = Path.Combine(pSqlcmdDefaultPath, @"Client SDK", "ODBC", $"{sqlInternalVersion.Major}0", "Tools", "Binn");

                        string filesqlcmdDef = Path.Combine(pSqlcmdDefaultPath, @"SQLCMD.EXE");
                        //test au cas ou sql est present mais pas dans le path
                        if (pSadfsqCli.IsFileExist(filesqlcmdDef) == AdxServer.CST_RESPONSE_OK
                            && pSadfsqCli.IsFileExist(filesqlcmdDef) == AdxServer.CST_RESPONSE_OK)
                        {
                            // Keeps the Tools directory, the same form produced for registry
                            // values.
                            pSqlcmdPath = pSqlcmdDefaultPath.Substring(0, pSqlcmdDefaultPath.Length - "\\Binn".Length);
                        }
                    }
                }

            var lstStr = new List<string>();
            if (!string.IsNullOrEmpty(pSqlcmdPath))
            {
                // A single path becomes a one-item list; splitting on line breaks matters only if
                // the value spans several lines.
                string[] lines = pSqlcmdPath.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                lstStr.AddRange(lines);
            }
            return lstStr;
        }

        private static List<string> GetOdbcToolsDirectoryUnix(ISadFsq pSadfsqCli)
        {
            // try to get from path
            var strret = new List<string>();
            string sOut, sErr;
            // whereis prints a line such as sqlcmd: /opt/x/bin/sqlcmd. The line is cut at the
            // first /, then before /bin/sqlcmd, which gives /opt/x and also drops any later paths
            // such as manual pages. A bare sqlcmd: line, meaning nothing was found, is cut to
            // empty at the tail check and skipped.
            if (pSadfsqCli.RunCmd("whereis sqlcmd", out sOut, out sErr) == AdxServer.CST_RESPONSE_OK && !string.IsNullOrEmpty(sOut))
            {
                string[] lines = sOut.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

                string filter = "/bin/sqlcmd";
                string tailText = "sqlcmd:";
                foreach (string sResLine in lines)
                {
                    string item = sResLine;
                    // remove leading part
                    if (item.IndexOf('/') > 0)
                    {
                        item = item.Substring(item.IndexOf('/'));
                    }
                    // remove    sqlcmd tail part
                    if (item.IndexOf(filter) > 0)
                    {
                        item = item.Substring(0, item.IndexOf(filter));
                    }

                    // remove    documentation tail part
                    if (item.IndexOf(tailText) >= 0)
                    {
                        item = item.Substring(0, item.IndexOf(tailText));
                    }
                    item = item.Trim();
                    if (!string.IsNullOrEmpty(item))
                    {
                        strret.Add(item);
                    }
                }
            }
            return strret;
        }

        /// <summary>
        /// Test de clés de registre value
        /// HKey format "HKEY_LOCAL_MACHINE\\SOFTWARE\\mykey" 
        /// </summary>
        public string AdxReadRegistry(ISadFsq sadClient, List<string> clientValuesResult, string HKeyPath, string HSubKey)
        {
            // Runs reg query for one value and appends its REG_SZ or REG_MULTI_SZ data to
            // clientValuesResult. Multi-string data, which reg prints with literal \0 separators,
            // is split, so a\0b\0 gives a and b. The command's return text is passed back
            // unchanged, even when no value line was found.
            string strRegCmdLine = "reg query \"" + HKeyPath + "\" /v \"" + HSubKey + "\"";
            string strRet = sadClient.RunDosCmd(strRegCmdLine, out var sOut, out var sErr);
            StringReader strRead = new StringReader(sOut);
            // Only string types are read; lines with other value types add nothing.
            List<string> regTypes = new List<string> { "REG_SZ", "REG_MULTI_SZ" };

            // Each line is trimmed before being tested for a start with the value name.
            string sLine = strRead.ReadLine() ?. Trim();
            while (sLine != null)
            {
                //get the value
                if (sLine.StartsWith(HSubKey))
                {
                    foreach (string regType in regTypes)
                    {
                        // The type must appear after the value name, and the data is the rest of
                        // the line after the type, trimmed.
                        int regTypePosition = sLine.IndexOf(regType);
                        if (regTypePosition > 0)
                        {
                            string sVal = sLine.Substring(regTypePosition + regType.Length)?.Trim();
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                if (sVal.IndexOf("\\0") > 0)
                                {
                                    string[] sValues = sVal.Split(new[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (string s in sValues)
                                    {
                                        clientValuesResult.Add(s);
                                    }
                                }
                                else
                                {
                                    clientValuesResult.Add(sVal);
                                }
                            }
                        }
                    }
                }
                sLine = strRead.ReadLine() ?. Trim();
            }
            return strRet;
        }

		/// <summary>
		/// Test de la clé de registre key
		/// </summary>
        public string AdxTestRegistry(ISadFsq sadfsqCli, List<string> plstVals, string HKey, string HSubKey, out bool pbOk, Config pConfig)
        {
            // Transform to native registry
            pbOk = true;
            // Runs reg query and, for each output line longer than seven characters, adds the text
            // from position 8 onward to plstVals, once each; pbOk ends true only if every such
            // line ends with :OK. A command failure or any error output sets pbOk false and
            // returns the details together with the key.
            if (!HKey.StartsWith("HKEY_LOCAL_MACHINE"))
            {
                HKey = "HKEY_LOCAL_MACHINE\\" + HKey;
            }
            string registryQueryCommand = "reg query \"" + HKey + "\" /v \"" + HSubKey + "\"";
            string strRetMe, sOut, sErr;
            strRetMe = sadfsqCli.RunDosCmd(registryQueryCommand, out sOut, out sErr);
            if (strRetMe != AdxServer.CST_RESPONSE_OK || sErr != "")
            {
                pbOk = false;
                return strRetMe + "\r\n" + sErr + "\r\n" + HKey + ":" + HSubKey;
            }

            StringReader strRead = new StringReader(sOut.Trim());
            while (strRead.Peek() != -1)
            {
                string strVal = strRead.ReadLine().Trim();
                if (strVal.Length > 7)
                {
                    string sSubVal = strVal.Substring(8).Trim();
                    pbOk = pbOk & strVal.EndsWith(":OK");
                    if (sSubVal != "" && !plstVals.Contains(sSubVal))
                        plstVals.Add(sSubVal);
                }
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        /// <summary>
        /// import registry file from string
        /// </summary>
        /// <param name="pSadfsqCli">current server</param>
        /// <param name="pstrRegFileContent">content of registry file</param>
        /// <param name="arch">registry architecture to import into</param>
        /// <returns>string result</returns>
        public virtual string AdxRegistryImport(ISadFsq pSadfsqCli, string pstrRegFileContent, Architecture arch, Config pConfig)
        {
            // Create an image registry and import it via reg import
            string registryFileName = pSadfsqCli.AdxDirTmp + "\\regfile.reg";

            //Write File local
            string strRetMe, sOut, sErr;
            // The .reg text is uploaded as UTF-8 under the fixed name regfile.reg in the client's
            // temp directory.
            strRetMe = pSadfsqCli.PutFile(registryFileName, pstrRegFileContent, AdxServer.ENCODING_UTF_8);
            if (strRetMe != AdxServer.CST_RESPONSE_OK)
            {
                return strRetMe;
            }

            // /reg:32 targets the 32-bit registry view; the plain form uses reg's default view.
            string cmd32x = "reg import " + QuoteShellArg(registryFileName, pSadfsqCli.Platform) + " /reg:32";
            string cmd64x = "reg import " + QuoteShellArg(registryFileName, pSadfsqCli.Platform);
            string dosCommand;
            switch (arch)
            {
                case Architecture.Bit321And64:
                    // in case of 32 and 64 bits, import first in 64 bits
                    dosCommand = cmd64x;
                    break;
                case Architecture.Bit64x:
                    dosCommand = cmd64x;
                    break;
                case Architecture.Bit32x:
                    dosCommand = cmd32x;
                    break;
                default:
                    dosCommand = cmd64x;
                    break;
            }

            // The command's return value is kept but plays no part in the check below.
            strRetMe = pSadfsqCli.RunDosCmd(dosCommand, out sOut, out sErr);
            // Failure is detected from English or French error words in standard error, not from
            // the return code; rights-related wording adds a hint naming the remote user.
            if (sErr.IndexOf("Error", StringComparison.InvariantCultureIgnoreCase) >= 0 || sErr.IndexOf("Erreur", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                _traceHelper.Error(dosCommand + " : " + sErr);
                if (sErr?.IndexOf("register", StringComparison.OrdinalIgnoreCase) >= 0 
                    || sErr?.IndexOf("au registre", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    _traceHelper.Warning("Please check rights with the user " + pSadfsqCli.GetUser());
                }

                if (Config.GDEBUG)
                {
                    _traceHelper.Warning("or execute manually the command: " + dosCommand );
                }
                return AdxServer.CST_RESPONSE_NOK;
            }
            // For Bit321And64, the 32-bit import runs second, and only after the first one passed
            // the error check.
            if (arch == Architecture.Bit321And64) 
            {
                //import in 32 bits (in addition to 64 bits import previously done)
                strRetMe = pSadfsqCli.RunDosCmd(cmd32x, out sOut, out sErr);
                if (sErr.IndexOf("Error", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    _traceHelper.Error(cmd32x + " : " + sErr);
                    return AdxServer.CST_RESPONSE_NOK;
                }
            }
            // Reached only when no error text was found, so the uploaded file is removed only on
            // success.
            pSadfsqCli.DelFile(registryFileName);
            // The info trace records the command and any standard-error text, even on success.
            _traceHelper.Info(dosCommand + " : " + sErr);
            return AdxServer.CST_RESPONSE_OK;
        }

        public string AdxRegistryExport(ISadFsq sadfsqCli, string HKey, out string regFileResult)
        {
            regFileResult = null;
            if (!HKey.StartsWith("HKEY_LOCAL_MACHINE"))
            {
                HKey = "HKEY_LOCAL_MACHINE\\" + HKey;
            }

            // Random file names on both sides keep concurrent exports apart. The remote file is
            // deleted before the export and again after the download, and the local copy's path is
            // returned for the caller to read.
            string registryRemoteFileName = sadfsqCli.AdxDirTmp + "\\" + Config.RANDOM_GENERATOR.Next() + ".reg";
            string registryLocalFileName = ResourceHelper.GetTempDirectory(_cfgConfig) + "\\" + Config.RANDOM_GENERATOR.Next() + ".reg";
            string Ret = sadfsqCli.DelFile(registryRemoteFileName);
                
            // /y overwrites an existing file without prompting, and any error text counts as
            // failure.
            string exportRegCommand = "reg export \"" + HKey + "\" " + QuoteShellArg(registryRemoteFileName, sadfsqCli.Platform) + " /y";
            string sOut, sErr;
            Ret = sadfsqCli.RunDosCmd(exportRegCommand, out sOut, out sErr);
            if (Ret != AdxServer.CST_RESPONSE_OK || sErr != "")
            {
                sadfsqCli.DelFile(registryRemoteFileName);
                return Ret + "\r\n" + sErr;
            }
            // The download writes straight to the local temp path, and the remote copy is deleted
            // whatever the download result.
            Ret = sadfsqCli.GetFile(registryRemoteFileName, registryLocalFileName);
            sadfsqCli.DelFile(registryRemoteFileName);
            if (Ret != AdxServer.CST_RESPONSE_OK)
            {
                return Ret;
            }
            regFileResult = registryLocalFileName;
            return AdxServer.CST_RESPONSE_OK;
        }

        public static string HttpPost(string url, string[] paramName, string[] paramVal)
        {
            // Posts with no extra headers.
            return HttpPost(url, null, null, paramName, paramVal);
        }

        /// <summary>
        /// Cette methode envoie une requete POST xml et retourne la reponse
        /// </summary>
        public static string HttpPost(string url, string[] HeaderName, string[] headerVal, string[] paramName, string[] paramVal)
        {
            // Sends the paramName/paramVal pairs as an XML body and returns the response text; for
            // example, names {a} and values {1} send <?xml version="1.0"
            // encoding="utf-8"?><attrs><attr name="a" type="string">1</attr></attrs>. Each values
            // array must be at least as long as its names array.
            HttpWebRequest req = WebRequest.Create(new Uri(url)) as HttpWebRequest;
            req.Method = "POST";
            req.ContentType = "application/xml";
            req.Accept = "application/xml";
            //
            string sbParam = "";
            if (paramName != null)
            {
                // Construction du param xml
                XmlDocument paramsDoc = new XmlDocument();
                paramsDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><attrs/>");
                for (int i = 0; i < paramName.Length; i++)
                {
                    XmlNode attrNode = paramsDoc.CreateElement("attr");
                    attrNode.InnerText = paramVal[i];
                    XmlAttribute attrNameAttr = paramsDoc.CreateAttribute("name");
                    attrNameAttr.InnerText = paramName[i];
                    XmlAttribute attrTypeAttr = paramsDoc.CreateAttribute("type");
                    attrTypeAttr.InnerText = "string";
                    attrNode.Attributes.Append(attrNameAttr);
                    attrNode.Attributes.Append(attrTypeAttr);
                    paramsDoc.DocumentElement.AppendChild(attrNode);
                }
                // The document's InnerXml includes the XML declaration as well as the attrs
                // element.
                sbParam = paramsDoc.InnerXml;
            }

            byte[] buffer = Encoding.UTF8.GetBytes(sbParam);
            // The content length is set before the request stream is opened, as HttpWebRequest
            // requires; a null paramName sends an empty body.
            req.ContentLength = buffer.Length;

            if (HeaderName != null)
            {
                // Header values are paired with HeaderName by index.
                for (int i = 0; i < HeaderName.Length; i++)
                {
                    req.Headers.Add(HeaderName[i], headerVal[i]);
                }
            }
            using (Stream PostData = req.GetRequestStream())
                PostData.Write(buffer, 0, buffer.Length);

            string result = null;
            // A non-success HTTP status makes GetResponse throw WebException, so only bodies of
            // successful responses are returned.
            using (HttpWebResponse resp = req.GetResponse() as HttpWebResponse)
            {
                StreamReader reader = new StreamReader(resp.GetResponseStream());
                result = reader.ReadToEnd();
            }

            return result;
        }

        public string Decrypt(string textToDecrypt, string pwd, string key)
        {
            // Rijndael with 128-bit key and block, CBC mode and PKCS7 padding. pwd supplies the IV
            // and key supplies the key, each spread over 16 bytes by ArrayFill; textToDecrypt must
            // be Base64 produced by Encrypt with the same pwd and key.
            RijndaelManaged rijndaelCipher = new RijndaelManaged();

            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;

            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;

            // Invalid Base64 makes Convert throw FormatException, and a wrong pwd or key usually
            // surfaces as a CryptographicException from TransformFinalBlock.
            byte[] encryptedData = Convert.FromBase64String(textToDecrypt);
            byte[] pwdBytes = ArrayFill(new byte[16], Encoding.UTF8.GetBytes(pwd));           

            byte[] keyBytes = ArrayFill(new byte[16], Encoding.UTF8.GetBytes(key));          
           
            rijndaelCipher.Key = keyBytes;
            rijndaelCipher.IV = pwdBytes;
            byte[] plainText = rijndaelCipher.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);

            return Encoding.UTF8.GetString(plainText);
        }

        public string Encrypt(string textToEncrypt, string pwd, string key)
        {
            // Mirror of Decrypt, with the same mode, padding, key and IV derivation; it returns
            // the ciphertext as Base64.
            RijndaelManaged rijndaelCipher = new RijndaelManaged();

            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;

            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;

            byte[] pwdBytes = ArrayFill(new byte[16], Encoding.UTF8.GetBytes(pwd));

            byte[] keyBytes = ArrayFill(new byte[16], Encoding.UTF8.GetBytes(key));           

            rijndaelCipher.Key = keyBytes;
            rijndaelCipher.IV = pwdBytes;
            ICryptoTransform transform = rijndaelCipher.CreateEncryptor();
            // The text is encoded as UTF-8 before encryption, matching the UTF-8 decoding in
            // Decrypt.
            byte[] plainText = Encoding.UTF8.GetBytes(textToEncrypt);

            return Convert.ToBase64String(transform.TransformFinalBlock(plainText, 0, plainText.Length));
        }

        /// <summary>
        /// Repeats source until destination is full. With 16 bytes and a 5-byte source, DivRem
        /// gives 3 whole copies at offsets 0, 5 and 10 plus 1 extra byte, source[0] at index 15; a
        /// source of 16 bytes or more contributes only its first 16. An empty source makes
        /// Math.DivRem throw DivideByZeroException.
        /// </summary>
        private byte[] ArrayFill(byte[] destination, byte[] source)
        {
            int restBytes;
            int numFills = Math.DivRem(destination.Length, source.Length, out restBytes);
            for (int i = 0; i < numFills; i++)
            {
                Array.Copy(source, 0, destination, i * source.Length, source.Length);
            }
            for (int i = 0; i < restBytes; i++)
            {
                destination[numFills*source.Length + i] = source[i];
            }
            return destination;
        }
        #endregion

        #region helper class
        /// <summary>
        /// Background worker for one list row: it opens its own connection, reads the version
        /// according to the family and, on success, writes it into the row through the list's UI
        /// thread.
        /// </summary>
        private class ItemVersionUpdater
        {
            public ModuleCtrl Ctrl { get; set; }
            public IAdxComponent Comp { get; set; }
            public ListViewItem Item { get; set;  }
            public Config CfgConfig { get; set; }
            /// <summary>
            /// Holds the version between the read on the worker thread and UpdateTexts on the UI
            /// thread, because the invoked delegate takes no arguments.
            /// </summary>
            private string _strTxtVersion = "";
            public void Update()
            {
                // Runs on a worker thread, so each call builds its own client from the component's
                // ServerName.
                using (ISadFsq pSadfsqClient = ClientBuilder.NewSadfsq(ServerProvider.GetServer(Comp.ServerName, CfgConfig), CfgConfig))
                {
                    // The connect result is not checked; this client serves the lock file, while
                    // the version readers open their own clients.
                    pSadfsqClient.Connect();
                    switch (Comp.Family)
                    {
                        case "RUNTIME":
                            // RUNTIME reads do not take the lock.
                            if (Ctrl.GetRuntimeVersion(Comp, out _strTxtVersion, true, CfgConfig))
                            {
                                try
                                {
                                    // Invoke runs the update on the thread that owns the list, and
                                    // exceptions, such as those from a list already disposed, are
                                    // swallowed.
                                    Item.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                                }
                                catch (Exception)
                                {
                                }
                            }
                            break;
                        case "WEB":
                            // WEB, SERVERJAVA and REPORT reads run under the lock and release it
                            // afterwards; when the lock is refused, the row keeps its running
                            // text.
                            if (Ctrl.AdxAdminLock(Comp, pSadfsqClient) ==  AdxServer.CST_RESPONSE_OK)
                            {
                                if (Ctrl.GetWebServerVersion(Comp, out _strTxtVersion, true, CfgConfig))
                                {
                                    try
                                    {
                                        Item.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                Ctrl.AdxAdminUnLock(Comp, pSadfsqClient);
                            }
                            break;
                        case "SERVERJAVA":
                            if (Ctrl.AdxAdminLock(Comp, pSadfsqClient) == AdxServer.CST_RESPONSE_OK)
                            {
                                if (Ctrl.GetWebServerVersion(Comp, out _strTxtVersion, true, CfgConfig))
                                {
                                    try
                                    {
                                        Item.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                Ctrl.AdxAdminUnLock(Comp, pSadfsqClient);
                            }
                            break;
                        case "REPORT":
                            if (Ctrl.AdxAdminLock(Comp, pSadfsqClient) == AdxServer.CST_RESPONSE_OK)
                            {
                                if (Ctrl.GetReportVersion(Comp, out _strTxtVersion, CfgConfig))
                                {
                                    try
                                    {
                                        Item.ListView.Invoke(new myMethodDelegate(UpdateTexts));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                Ctrl.AdxAdminUnLock(Comp, pSadfsqClient);
                            }
                            break;
                    }
                }
            }

            public void UpdateTexts()
            {
                // Column 4 is the version column that GetItemComponentDelegate set to the running
                // text.
                Item.SubItems[4].Text = _strTxtVersion;
            }
            public delegate void myMethodDelegate();
        }
        /// <summary>
        /// Thread entry points for GetComponentVersion's background path; each one stores the
        /// version it reads in _strVers.
        /// </summary>
        private class VersionGetter
        {
            public ModuleCtrl _ctrl; public IAdxComponent _comp; public Config _cfgConfig; public bool _binteract;
            /// <summary>
            /// Written by the thread methods below; nothing signals when it has been set.
            /// </summary>
            public string  _strVers;
            public void GetWebServerVersion()
            {
                // Each method opens its own client, so getters on different threads never share a
                // connection.
                using (ISadFsq pSadfsqClient = ClientBuilder.NewSadfsq(ServerProvider.GetServer(_comp.ServerName, _cfgConfig), _cfgConfig))
                {
                    pSadfsqClient.Connect();
                    // Same lock bracket as the synchronous WEB path in GetComponentVersion.
                    if (_ctrl.AdxAdminLock(_comp, pSadfsqClient) == AdxServer.CST_RESPONSE_OK)
                    {
                        _ctrl.GetWebServerVersion(_comp, out _strVers, _binteract, _cfgConfig);
                        _ctrl.AdxAdminUnLock(_comp, pSadfsqClient);
                    }
                }
            }
            
            public void GetReportVersion()
            {
                using (ISadFsq pSadfsqClient = ClientBuilder.NewSadfsq(ServerProvider.GetServer(_comp.ServerName, _cfgConfig), _cfgConfig))
                {
                    pSadfsqClient.Connect();
                    // Report reads here are not wrapped in the lock.
                    _ctrl.GetReportVersion(_comp, out _strVers, _cfgConfig);
                }
            }
            
            public void GetRuntimeVersion()
            {
                // GetRuntimeVersion opens its own client, so none is created here.
                _ctrl.GetRuntimeVersion(_comp, out _strVers, _binteract, _cfgConfig);
            }
        }
        #endregion
    }

}
