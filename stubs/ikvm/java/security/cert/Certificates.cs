// Stands in for java.security.cert.CertificateFactory / Certificate of the Java class library;
// X.509 certificates are read by the BouncyCastle.Cryptography package.
using System;

namespace java.security.cert
{
    public abstract class Certificate : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly string type;

        protected Certificate(string type) { this.type = type; }

        public string getType() => type;

        public abstract byte[] getEncoded();

        public abstract PublicKey getPublicKey();
    }

    /// <summary>
    /// Only getType, getEncoded and getPublicKey are offered, and the result is not an
    /// X509Certificate, unlike Java's X.509 factory, whose certificates also give the subject,
    /// issuer, validity and verify methods.
    /// </summary>
    internal sealed class BcX509Certificate : Certificate
    {
        private readonly Org.BouncyCastle.X509.X509Certificate cert;

        internal BcX509Certificate(Org.BouncyCastle.X509.X509Certificate cert) : base("X.509") { this.cert = cert; }

        public override byte[] getEncoded() => cert.GetEncoded();

        public override PublicKey getPublicKey() => BcKey.publicKey(cert.GetPublicKey());

        public override string toString() => cert.ToString();
    }

    public class CertificateFactory : java.lang.Object
    {
        private readonly string type;

        private CertificateFactory(string type) { this.type = type; }

        public static CertificateFactory getInstance(string type)
        {
            if (!string.Equals(type, "X.509", StringComparison.OrdinalIgnoreCase) && !string.Equals(type, "X509", StringComparison.OrdinalIgnoreCase))
                throw new CertificateException(type + " not found");
            return new CertificateFactory(type);
        }

        public string getType() => type;

        // Reads one DER or PEM certificate from the stream.
        public Certificate generateCertificate(java.io.InputStream inStream)
        {
            Org.BouncyCastle.X509.X509Certificate c;
            try { c = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(inStream.asStream()); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw new CertificateException(e.Message); }
            if (c == null) throw new CertificateException("Could not parse certificate: java.io.IOException: Empty input");
            return new BcX509Certificate(c);
        }
    }

    public class CertificateException : GeneralSecurityException
    {
        public CertificateException(string msg) : base(msg) { }
    }
}
