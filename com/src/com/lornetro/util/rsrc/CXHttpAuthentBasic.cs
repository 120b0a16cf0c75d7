/*
 * Builds an HTTP Basic Authorization value: the user and password are joined by a colon, encoded
 * with CBase64Encoder, and prefixed with the word Basic and a space.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.util.rsrc
{
    public class CXHttpAuthentBasic : CXHttpAuthentication
    {
        #region Attributs
        private const string AUTHENT_TYPE = "Basic";
        #endregion

        #region Proprietes
        #endregion

        #region Constructeurs
        /// <summary>
        /// The literal "Basic" is the same text as AUTHENT_TYPE.
        /// </summary>
        public CXHttpAuthentBasic(String aUser, String aPassword) : base("Basic", aUser, aPassword)
        {
        }

        /// <summary>
        /// Copies the user and password from any CXHttpAuthentication, which lets clone return a
        /// Basic copy.
        /// </summary>
        protected internal CXHttpAuthentBasic(CXHttpAuthentication aAuthent) : this(aAuthent.getUser(), aAuthent.getPwd())
        {
        }
        #endregion

        #region Methodes

        public override CXHttpAuthentication clone()
        {
            return new CXHttpAuthentBasic((CXHttpAuthentication)this);
        }

        public override String getEncodedAuthorization()
        {
            // Without authentication the method returns null, so callers must check the result
            // before using it as a header value.
            if (hasAuthentication())
            {
                // For example, user ann and password pw give ann:pw before encoding.
                StringBuilder authentInfo = new StringBuilder(getUser())
                        .append(":")
                        .append(getPwd());

                // The no-argument getBytes encodes with the platform default charset, so the bytes
                // for non-ASCII credentials depend on that setting.
                com.lornetro.util.encoder.CBase64Encoder base64Encoder = new com.lornetro.util.encoder.CBase64Encoder(java.lang.String.instancehelper_getBytes(authentInfo.toString()));

                return new StringBuilder(AUTHENT_TYPE)
                        .append(" ").append(base64Encoder.getString()).ToString();
            }
            return null;
        }
        #endregion
    }
}
