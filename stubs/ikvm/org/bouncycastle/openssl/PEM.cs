// Stands in for the Java BouncyCastle PEM classes (org.bouncycastle.openssl); each hands the work
// on to the BouncyCastle.Cryptography package (Org.BouncyCastle.OpenSsl / Utilities.IO.Pem).
using System;
using Org.BouncyCastle.Crypto;
using BcPem = Org.BouncyCastle.Utilities.IO.Pem;

namespace org.bouncycastle.openssl
{
    public class PEMException : java.io.IOException
    {
        public PEMException(string message) : base(message) { }
        public PEMException(string message, java.lang.Exception underlying) : base(message, underlying) { }
    }

    public interface PEMDecryptorProvider
    {
        /// <summary>
        /// Java BouncyCastle's PEMDecryptorProvider returns a PEMDecryptor for each algorithm name;
        /// this one only carries the password, which decryptKeyPair hands to the .NET PemReader.
        /// </summary>
        char[] getPassword();
    }

    public class PEMKeyPair : java.lang.Object
    {
        internal readonly AsymmetricCipherKeyPair pair;

        internal PEMKeyPair(AsymmetricCipherKeyPair pair) { this.pair = pair; }
    }

    public class PEMEncryptedKeyPair : java.lang.Object
    {
        private readonly string pemText;

        internal PEMEncryptedKeyPair(string pemText) { this.pemText = pemText; }

        private sealed class Finder : Org.BouncyCastle.OpenSsl.IPasswordFinder
        {
            private readonly char[] password;
            internal Finder(char[] password) { this.password = password; }
            public char[] GetPassword() => (char[])password.Clone();
        }

        public virtual PEMKeyPair decryptKeyPair(PEMDecryptorProvider keyDecryptorProvider)
        {
            object o;
            try
            {
                o = new Org.BouncyCastle.OpenSsl.PemReader(new System.IO.StringReader(pemText), new Finder(keyDecryptorProvider.getPassword())).ReadObject();
            }
            catch (Exception e) when (!(e is java.lang.Throwable))
            {
                throw new PEMException("exception processing key pair: " + e.Message);
            }
            if (o is AsymmetricCipherKeyPair pair) return new PEMKeyPair(pair);
            throw new PEMException("exception processing key pair: not a key pair");
        }
    }

    public class PEMParser : java.lang.Object, java.io.Closeable
    {
        private readonly java.io.Reader reader;
        private BcPem.PemReader pem;

        public PEMParser(java.io.Reader reader) { this.reader = reader; }

        private static string text(BcPem.PemObject o)
        {
            var sw = new System.IO.StringWriter();
            new BcPem.PemWriter(sw).WriteObject(o);
            return sw.ToString();
        }

        // The next PEM object in Java BouncyCastle's shape: SubjectPublicKeyInfo for public keys,
        // PEMKeyPair / PEMEncryptedKeyPair for OpenSSL key pairs; null at the end of the text.
        public virtual object readObject()
        {
            if (pem == null)
            {
                var sb = new System.Text.StringBuilder();
                char[] buf = new char[4096];
                int n;
                while ((n = reader.read(buf, 0, buf.Length)) != -1) sb.Append(buf, 0, n);
                pem = new BcPem.PemReader(new System.IO.StringReader(sb.ToString()));
            }
            BcPem.PemObject o;
            try { o = pem.ReadPemObject(); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw new PEMException(e.Message); }
            if (o == null) return null;
            bool encrypted = false;
            foreach (BcPem.PemHeader h in o.Headers)
                if (h.Name == "Proc-Type" && h.Value == "4,ENCRYPTED") encrypted = true;
            try
            {
                switch (o.Type)
                {
                    case "PUBLIC KEY":
                        return new asn1.x509.SubjectPublicKeyInfo(Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo.GetInstance(o.Content));
                    case "RSA PUBLIC KEY":
                        var rsa = (AsymmetricKeyParameter)new Org.BouncyCastle.OpenSsl.PemReader(new System.IO.StringReader(text(o))).ReadObject();
                        return new asn1.x509.SubjectPublicKeyInfo(Org.BouncyCastle.X509.SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(rsa));
                    case "RSA PRIVATE KEY":
                    case "DSA PRIVATE KEY":
                    case "EC PRIVATE KEY":
                        if (encrypted) return new PEMEncryptedKeyPair(text(o));
                        return new PEMKeyPair((AsymmetricCipherKeyPair)new Org.BouncyCastle.OpenSsl.PemReader(new System.IO.StringReader(text(o))).ReadObject());
                    case "PRIVATE KEY":
                        // "PRIVATE KEY" and "ENCRYPTED PRIVATE KEY" give the .NET package's
                        // PrivateKeyInfo and Pkcs8EncryptedPrivateKeyInfo, and other types such as
                        // CERTIFICATE give whatever its PemReader makes; Java's PEMParser gives
                        // its own PrivateKeyInfo, PKCS8EncryptedPrivateKeyInfo and
                        // X509CertificateHolder.
                        return Org.BouncyCastle.Asn1.Pkcs.PrivateKeyInfo.GetInstance(o.Content);
                    case "ENCRYPTED PRIVATE KEY":
                        return new Org.BouncyCastle.Pkcs.Pkcs8EncryptedPrivateKeyInfo(o.Content);
                    default:
                        return new Org.BouncyCastle.OpenSsl.PemReader(new System.IO.StringReader(text(o))).ReadObject();
                }
            }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw new PEMException("problem parsing " + o.Type + ": " + e.Message); }
        }

        public virtual void close() => reader.close();
    }
}
