/*
 * Gathers fixed values for client and server communication: an error-message prefix and failure
 * code, a directory key name, the default protocol version and two size values. It also holds
 * normal and long timeouts, trace defaults, and key patterns and defaults for the adxd port and
 * user. Values taken from other classes are read once, when the static fields are first
 * initialized.
 */
using com.lornetro.x3.comm.util;
using System;

namespace BeldeLix.Console.Comm
{
    /// <summary>
	/// <para>CommCST.cs</para>
	/// 
	/// <para>Classe listant des constantes relatives aux communications client &lt;=&gt; serveur X3.</para>
	///</summary>
	public static class CommCST
    {
        #region CONSTANTES

        public static readonly string CST_ERR_MESSAGE_PREFIX = "ERR_";
        public static readonly string ERR_COMM_FAILURE = "ERR_COMM_FAILURE";

        public static readonly string CST_ADXDIR = "ADXDIR";

        public static readonly string CST_DEFAULT_COMM_PROTOCOL = CCommConfig.PROTOCOL_CURENT_VERSION;

        public static readonly int SizeData = 1100;
        public static readonly int SizeIndex = 500;
        public static readonly int CST_DEFAULT_COMM_TIMEOUT = BeldeLix.Console.Resources.Configuration.Config.DEFAULT_COMM_TIMEOUT;
        public static readonly int CST_DEFAULT_COMM_LONG_TIMEOUT = BeldeLix.Console.Resources.Configuration.Config.DEFAULT_COMM_LONG_TIMEOUT;
        public static readonly bool CST_DEFAULT_COMM_TRACES_STATES = false;
        public static readonly string CST_DEFAULT_COMM_TRACES_HOST = "localhost";
        public static readonly int CST_DEFAULT_COMM_TRACES_PORT = 1515;
        public static readonly int CST_DEFAULT_COMM_TRACES_LEVEL = 9;

        /// <summary>
        /// Formatted with a profile id: string.Format(CST_MODULE_ADXD_PORT, "P1") gives
        /// "config.P1.adxd.port". The next two keys are the same patterns without the profile
        /// segment.
        /// </summary>
        public static readonly string CST_MODULE_ADXD_PORT = "config.{0}.adxd.port";
        public static readonly string CST_MODULE_ADXD_USER = "config.{0}.adxd.user";
        public static readonly string CST_MODULE_DEFAULT_ADXD_PORT = "config.adxd.port";
        public static readonly string CST_MODULE_DEFAULT_ADXD_USER = "config.adxd.user";
        /// <summary>
        /// Ports are kept as strings, matching the string Port properties of the XML configuration
        /// classes.
        /// </summary>
        public static readonly string CST_DEFAULT_ADXD_PORT = "1895";
        public static readonly string CST_OTHER_DEFAULT_ADXD_PORT = "20100";
        public static readonly string CST_DEFAULT_ADXD_USER = "Administrator";

        #endregion

    }
}
