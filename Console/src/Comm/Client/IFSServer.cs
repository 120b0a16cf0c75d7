using System;
using BeldeLix.Console.Resources;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary>
    /// File System Server Target 
    /// Interface which define all features need for ADX files manipulation
    /// </summary>    
    // ******************************************************************************************
    public interface IFSServer : IAdxServer
    {        
        /// <summary>
        /// Returns if the server is connected
        /// </summary>
        /// <returns>boolean</returns>
        // ******************************************************************************************
        bool IsServerConnected();

        /// <summary>
        /// Reports the processor width of the remote host.
        /// </summary>
        bool Is64Bits { get; }

        /// <summary>
        /// Tells whether the remote process runs under 32-bit emulation on a 64-bit host.
        /// </summary>
        bool IsWOW6432 { get;  }
        /// <summary>
        /// Connect to server
        /// </summary>
        /// <returns>true or error message</returns>
        // ******************************************************************************************
        string Connect();

        /// <summary>
        /// Returns ADXHOME path
        /// </summary>
        /// <returns>str_AdxAdminPath value</returns>
        // ******************************************************************************************
        string AdxAdminHomeDir { get; }

        // ******************************************************************************************
        /// <summary>
        /// Returns ADXDIRTMP value
        /// </summary>
        /// <returns>str_AdxDirTmp</returns>
        // ******************************************************************************************
        string AdxDirTmp { get; }
    }
}
