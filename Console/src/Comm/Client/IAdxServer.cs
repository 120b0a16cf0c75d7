using System;
using BeldeLix.Console.Resources;

namespace BeldeLix.Console.Comm.Client
{
    /// <summary>
    /// Interface class for a ADX server object
    /// </summary>
    // ******************************************************************************************
    public interface IAdxServer : IServer, IDisposable, IReloadable
    {
        /// <summary>
        /// close server connection
        /// </summary>
        // ******************************************************************************************
        void Close();
    }
}
