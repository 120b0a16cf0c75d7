/*
 * Checks whether a runtime server answers by building a query client from the server's host, port,
 * user and password plus the configuration, asking it for one value and reading the reply. An
 * error reply decides the result. Otherwise the client's Platform is copied onto the server object
 * as a side effect.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using System;

namespace BeldeLix.Console.Solution.Configurators
{
    /// <summary>
    /// Helps configure a runtime
    /// </summary>
    public partial class RuntimeHelper: ConfiguratorHelper
    {
        #region start and stop runtime

        /// <summary>
        /// Returns true if the runtime server is launched
        /// </summary>
        public bool IsRuntimeServerStarted(IServer psrvRuntime, Config pConfig)
        {
            bool blnRet = true;  // No need to stop server if not available
            // The using block disposes the client on every path, including when the query or the
            // checks below throw.
            using (var oAdxdWhat = ClientBuilder.NewAdxdWhat(psrvRuntime.GetHostName(), psrvRuntime.GetPort(), psrvRuntime.GetUser(), psrvRuntime.GetPwd(), pConfig))
            {
                string pchAdxdir = oAdxdWhat.AskWhat(CommCST.CST_ADXDIR);
                // A reply counts as a failure only when it begins with the error prefix; any other
                // text counts as a running server.
                if (pchAdxdir.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX))
                {
                    if (pchAdxdir == "ERR_CANT_LAUNCH")
                    {
                        Tra.Warning("Service started but account " + psrvRuntime.GetUser() +
                                              " could not connect : " + pchAdxdir +
                                              ". (LibAdm.StopAdxdNT)");
                        Tra.Warning("Please check the account " + psrvRuntime.GetUser() + " for a valid account");
                    }
                    // Only these two codes yield false. ERR_CANT_LAUNCH only logs warnings, and
                    // any other error code passes silently, so both still return true.
                    if (pchAdxdir == "ERR_CONNECT" ||
                            pchAdxdir == "ERR_CANT_OPEN")
                    {
                        blnRet = false; // it means that server not started!!!
                    }
                }
                else
                {
                    // Platform is set only on a successful reply, so after an error the server
                    // keeps whatever value it had before.
                    psrvRuntime.Platform = oAdxdWhat.Platform;
                }
            }
            return blnRet;
        }


        enum enumEncryptionOptions { Yes, No, STRICT }

        #endregion
    }
}
