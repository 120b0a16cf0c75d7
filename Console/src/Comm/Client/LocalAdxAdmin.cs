/*
 * Reads and writes two XML files under the admin home's "inst" folder: listsolutions.xml, the
 * solution list, and adxinstalls.xml, the install description. Reads go straight through System.IO
 * and XmlDocument. Writes go through the AdxSadfsqCli client as UTF-8 text. Init, run from the
 * constructor, sets the file paths and builds both clients, so nothing else works before it. Every
 * public method returns CST_RESPONSE_OK or a NOK string, and logs failures to MODULETRACE. When
 * adxinstalls.xml is read, each component servername value is replaced by this server's host name.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.IO;
using System.Xml;
using static BeldeLix.Console.Comm.Client.AdxServer;

namespace BeldeLix.Console.Comm.Client
{
    public class LocalAdxAdmin : LocalAdxServer, IAdxAdmin
    {
        public LocalAdxAdmin(string hostname, string user, string pwd, Config config) : base(hostname, user, pwd, config)
        {
            // Every path property and both clients stay null until Init runs, and all the get and
            // set methods below use them.
            Init();
        }

        private string AdxListSolutionDir { get; set; }
        private string AdxInstallFile { get; set; }
        private string AdxListSolutionFile { get; set; }
        private string AdxInstallDir { get; set; }

        private void Init()
        {
            // Worked example: if AdxAdminHomeDir is "/opt/adm", the install directory is
            // "/opt/adm/inst" and the two files are "/opt/adm/inst/adxinstalls.xml" and
            // "/opt/adm/inst/listsolutions.xml".
            AdxInstallDir = Path.Combine(AdxAdminHomeDir, "inst");
            AdxListSolutionDir = Path.Combine(AdxInstallDir, "inst");
            AdxInstallFile = Path.Combine(AdxInstallDir, "adxinstalls.xml");
            AdxListSolutionFile = Path.Combine(AdxInstallDir, "listsolutions.xml");
            // Both clients get the same host, port, credentials and ConfigContext as this object.
            AdxSadfsqCli = Client.ClientBuilder.NewSadfsq(GetHostName(), GetPort(), GetUser(), GetPwd(), ConfigContext);
            AdxdWhatCli = new LocalAdxdWhat(GetHostName(), GetPort(), GetUser(), GetPwd(), ConfigContext);
        }
        public ISadFsq AdxSadfsqCli { get; private set; }
        public IAdxdWhat AdxdWhatCli { get; private set; }

        /// <summary>
        /// Returns OK with padxSolList filled. On any failure padxSolList stays null.
        /// </summary>
        public string GetListSolutions(out AdxComponents.CAdxSolutionList padxSolList)
        {
            padxSolList = null;
            XmlDocument xmlDoc = null;

            if (File.Exists(AdxListSolutionFile) == true)
            {
                xmlDoc = new XmlDocument();
                try
                {
                    xmlDoc.Load(AdxListSolutionFile);
                }
                catch (Exception ex)
                {
                    ConfigContext.MODULETRACE.Error("Cannot read ListSolution.xml from " + this.toString());
                    ConfigContext.MODULETRACE.Error(ex);
                    // The raw file text is logged at debug level because the XML could not be
                    // parsed into a document.
                    ConfigContext.MODULETRACE.Debug(File.ReadAllText(AdxListSolutionFile));
                    return CST_RESPONSE_NOK;
                }
            }
            else
            {
                // A missing list file is not an error: an empty <solutions/> root is parsed, so a
                // server with no saved solutions yields an empty list and OK.
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml("<solutions/>");
            }
            try
            {
                padxSolList = new CAdxSolutionList(xmlDoc, ConfigContext);
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Error("Cannot read ListSolution.xml from " + this.toString());
                ConfigContext.MODULETRACE.Error(ex);
                ConfigContext.MODULETRACE.Debug(xmlDoc);
                // If the file parses as XML but CAdxSolutionList rejects it, the exception message
                // is added after a line break. A failed load returns a bare NOK instead.
                return CST_RESPONSE_NOK + Config.LocalPlatformBr + ex.Message;
            }

            return AdxServer.CST_RESPONSE_OK;
        }

        private string SaveListSolutions(XmlDocument pxmlListSolution)
        {
            // InnerXml is unindented markup, and it is always saved as UTF-8.
            string xmlListSolutions = pxmlListSolution.InnerXml;
            return SaveListSolutions(xmlListSolutions, ENCODING_UTF_8);
        }
        private string SaveListSolutions(string xmlListSolutions, string encoding)
        {
            string strRes = AdxSadfsqCli.PutFile(AdxListSolutionFile, xmlListSolutions, encoding);
            // Any reply other than exactly CST_RESPONSE_OK counts as failure, and that reply
            // string is passed back unchanged to the caller.
            if (strRes != CST_RESPONSE_OK)
            {

                ConfigContext.MODULETRACE.Error("Could not Write " + AdxListSolutionFile + " on " + this.toString());
                ConfigContext.MODULETRACE.Debug(strRes);
                return strRes;
            }
            return AdxServer.CST_RESPONSE_OK;
        }


        public string SetSaveListSolutions(CAdxSolutionList pAdxListSolution)
        {
            return SaveListSolutions(pAdxListSolution.ToXml());
        }


        /// <summary>
        /// Loads adxinstalls.xml, rewrites the server names, then wraps the result in CAdxInstall.
        /// </summary>
        public string GetAdxInstall(out CAdxInstall pAdxInstall)
        {

            pAdxInstall = null;
            if (File.Exists(AdxInstallFile))
            {
                XmlDocument thexmlDoc = new XmlDocument();
                // The bytes are kept in memory so they can be replayed into the debug log after a
                // failed parse, by rewinding the stream to zero.
                MemoryStream stream = new MemoryStream(File.ReadAllBytes(AdxInstallFile));
                try
                {
                    thexmlDoc.Load(stream);

                    var nodes = thexmlDoc.SelectNodes("/install/module/*");
                    foreach (XmlNode node in nodes)
                    {
                        // Only direct children of /install/module are matched, by local name. For
                        // example <component.db.servername>old</component.db.servername> gets its
                        // text set to GetHostName(). Other children are left as they are.
                        if (node.LocalName.StartsWith("component.") && node.LocalName.EndsWith(".servername"))
                        {
                            node.InnerText = GetHostName();
                        }
                    }
                    // CAdxInstall is built after the rewrite, so it only ever sees this server's
                    // host name.
                    pAdxInstall = new CAdxInstall(thexmlDoc, ConfigContext);
                }
                catch (Exception ex)
                {
                    ConfigContext.MODULETRACE.Error("Cannot read " + AdxInstallFile + " from " + this.toString());
                    ConfigContext.MODULETRACE.Error(ex);
                    stream.Position = 0;
                    ConfigContext.MODULETRACE.Debug(new StreamReader(stream).ReadToEnd());
                    return CST_RESPONSE_NOK;
                }
            }
            else
            {
                ConfigContext.MODULETRACE.Error("File " + AdxInstallFile + " doesn't exit.");
                // Unlike the solution list, a missing install file is an error, and pAdxInstall
                // stays null.
                return AdxServer.CST_RESPONSE_NOK;
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        /// <summary>
        /// Does the same as the overload above but hands back the raw XmlDocument.
        /// </summary>
        public string GetAdxInstall(out XmlDocument pxmlDoc)
        {
            pxmlDoc = null;
            if (File.Exists(AdxInstallFile))
            {
                XmlDocument thexmlDoc = new XmlDocument();
                MemoryStream stream = new MemoryStream(File.ReadAllBytes(AdxInstallFile));
                try
                {
                    thexmlDoc.Load(stream);
                    // pxmlDoc is set before the rewrite. A failed Load leaves it null, but an
                    // exception during the rewrite returns NOK with pxmlDoc already set.
                    pxmlDoc = thexmlDoc;

                    var nodes = thexmlDoc.SelectNodes("/install/module/*");
                    foreach (XmlNode node in nodes)
                    {
                        if (node.LocalName.StartsWith("component.") && node.LocalName.EndsWith(".servername"))
                        {
                            node.InnerText = GetHostName();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ConfigContext.MODULETRACE.Error("Cannot read " + AdxInstallFile + " from " + this.toString());
                    ConfigContext.MODULETRACE.Error(ex);
                    stream.Position = 0;
                    ConfigContext.MODULETRACE.Debug(new StreamReader(stream).ReadToEnd());
                    return CST_RESPONSE_NOK;
                }
            }
            else
            {
                ConfigContext.MODULETRACE.Error("File " + AdxInstallFile + " doesn't exit.");
                return AdxServer.CST_RESPONSE_NOK;
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        public string SetAdxInstall(CAdxInstall pAdxinstall)
        {
            // Only the Components part of the install is serialized. It is written with
            // indentation before being saved.
            XmlDocument xmldoc = pAdxinstall.Components.ToXml();

            // format pretty print

            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw)
            {
                Formatting = Formatting.Indented
            };

            xmldoc.WriteTo(xw);

            string xmlInfo_adxsolutions = sw.ToString();

            return SetAdxInstall(xmlInfo_adxsolutions, ENCODING_UTF_8);
        }
        private string SetAdxInstall(string pXmlAdxinstall, string pEncoding)
        {
            // Writes through AdxSadfsqCli. A non-OK reply is logged and returned unchanged.
            string strRes = AdxSadfsqCli.PutFile(AdxInstallFile, pXmlAdxinstall, pEncoding);
            if (strRes != CST_RESPONSE_OK)
            {
                ConfigContext.MODULETRACE.Error("Could not Write AdxInstall.xml on " + this.toString());
                ConfigContext.MODULETRACE.Debug(strRes);
                return strRes;
            }
            return CST_RESPONSE_OK;
        }

    }
}
