using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary>
    /// This interface should be implemented by any server object.
    /// This method came from Errors class implemented when EFS was developped
    /// It will be usefull for diagnose
    /// </summary>
    // ******************************************************************************************
    public interface IServer
    {
        /// <summary>
        /// Configuration that holds the trace and the settings of the server.
        /// </summary>
        Config ConfigContext { get; }

        /// <summary>
        /// Return Host Platform (UNIX/WIN) for e.g.
        /// </summary>
        /// <returns>Host Platform</returns>
        /// <example>win64</example>
        // ******************************************************************************************
        string Platform { get; set; }

        /// <summary>
        /// Return platform separator (\ or /)
        /// </summary>
        /// <returns>platform separator</returns>
        /// <example>\</example>
        // ******************************************************************************************
        string PfSeparator { get; }
        /// <summary>
        /// Line terminator of the remote platform, for example "\n" on Unix and "\r\n" on Windows.
        /// </summary>
        string PfBreakRow { get; }
        /// <summary>
        /// Return remote hostname
        /// </summary>
        /// <returns>Server Hostname</returns>
        /// <example>localhost</example>
        // ******************************************************************************************
        string GetHostName();

        /// <summary>
        /// Return server port
        /// </summary>
        /// <returns>Application Server port</returns>
        /// <example>20500</example>
        // ******************************************************************************************
        string GetPort();

        /// <summary>
        /// Return login user for target server
        /// </summary>
        /// <returns>Server login user</returns>
        // ******************************************************************************************
        string GetUser();

        /// <summary>
        /// Return login password for target server
        /// </summary>
        /// <returns>Server login password</returns>
        // ******************************************************************************************
        string GetPwd();

        /// <summary>
        /// Set login user login
        /// </summary>
        /// <param name="username">Windows user login</param>
        // ******************************************************************************************
        void SetUser(string username);

        /// <summary>
        /// Set login user password
        /// </summary>
        /// <param name="userPassword">Windows user password</param>
        // ******************************************************************************************
        void SetPwd(string userPassword);

        /// <summary>
        /// Set server port
        /// </summary>
        /// <param name="port">Application Server Port</param>
        // ******************************************************************************************
        void SetPort(string port);

        /// <summary>
        /// Set server hostname
        /// </summary>
        /// <param name="hostname">Server Hostname</param>
        // ******************************************************************************************
        void SetHostName(string hostname);


        /// <summary>
        /// Clears data cached by one server object, unlike the static host-name cache.
        /// </summary>
        void ResetCaches();

        /// <summary>
        /// Preserved for console adxsrv compat
        /// </summary>
        // ******************************************************************************************
		string GetExecutionUser();
    }
}
