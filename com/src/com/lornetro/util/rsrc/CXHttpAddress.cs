/*
 * Specializes CXRsrcUrlAddress for http by overriding getProtocol and getDefaultPort to return
 * PROTOCOL and port 80. A copy constructor backs clone, and PROTOCOL_URL joins PROTOCOL with the
 * inherited PROT_SEP.
 */
using System;

namespace com.lornetro.util.rsrc
{
    public class CXHttpAddress : CXRsrcUrlAddress
    {
        #region Attributs
        public const string PROTOCOL = "http";

        public const int DEF_PORT = 80;

        public const string PROTOCOL_URL = PROTOCOL + PROT_SEP;

        /// <summary>
        /// Computed once, when the class is initialized, from the constant prefix.
        /// </summary>
        public static readonly int PROTOCOL_URL_LEN = PROTOCOL_URL.Length;

        /// <summary>
        /// Returns the same value as PROTOCOL_URL_LEN.
        /// </summary>
        internal static int og
        {
            get { return PROTOCOL_URL_LEN; }
        }
        #endregion

        #region Proprietes
        #endregion

        #region Constructeurs
        /// <summary>
        /// The cast makes the call pick the base class's copy-constructor overload rather than one
        /// taking a domain name.
        /// </summary>
        protected internal CXHttpAddress(CXHttpAddress aAddr) : base((CXRsrcUrlAddress)aAddr)
        {
        }
        #endregion

        #region Methodes
        public override CXRsrcUrlAddress clone()
        {
            return new CXHttpAddress(this);
        }

        /// <summary>
        /// Passes 80 as a literal, the same value as DEF_PORT.
        /// </summary>
        public CXHttpAddress(String aDomainName)
            : base(aDomainName, 80)
        {
        }

        public CXHttpAddress(String aDomainName, int aPort) : base(aDomainName, aPort)
        {
        }

        protected internal override int getDefaultPort()
        {
            return DEF_PORT;
        }

        protected internal override string getProtocol()
        {
            return PROTOCOL;
        }
        #endregion
    }
}
