// Stands in for the Java BouncyCastle JCA bridges (org.bouncycastle.openssl.jcajce): the
// password carrier for encrypted PEM keys and the converter from PEMKeyPair to java.security keys.
namespace org.bouncycastle.openssl.jcajce
{
    public class JcePEMDecryptorProviderBuilder : java.lang.Object
    {
        private string provider;

        /// <summary>
        /// Neither builder here reads the stored provider name, while Java BouncyCastle uses it to
        /// pick the JCA provider.
        /// </summary>
        public virtual JcePEMDecryptorProviderBuilder setProvider(string providerName)
        {
            provider = providerName;
            return this;
        }

        private sealed class Provider : java.lang.Object, PEMDecryptorProvider
        {
            private readonly char[] password;
            internal Provider(char[] password) { this.password = password; }
            public char[] getPassword() => password;
        }

        public virtual PEMDecryptorProvider build(char[] password) => new Provider(password);
    }

    public class JcaPEMKeyConverter : java.lang.Object
    {
        private string provider;

        public virtual JcaPEMKeyConverter setProvider(string providerName)
        {
            provider = providerName;
            return this;
        }

        public virtual java.security.KeyPair getKeyPair(PEMKeyPair keyPair)
        {
            try
            {
                return new java.security.KeyPair(java.security.BcKey.publicKey(keyPair.pair.Public), java.security.BcKey.privateKey(keyPair.pair.Private));
            }
            catch (System.Exception e) when (!(e is java.lang.Throwable))
            {
                throw new PEMException("unable to convert key pair: " + e.Message);
            }
        }
    }
}
