/*
 * Client contract for connecting, asking for a string value by variable name, checking the
 * connection, closing and disposing.
 */
using System;

namespace BeldeLix.Console.Comm.Client
{
    public interface IAdxdWhat : IDisposable
    {
        string Platform { get; set; }
        string AskWhat(string pstrVar);
        string Connect();
        void Close();
        bool IsServerConnected();       
    }
}
