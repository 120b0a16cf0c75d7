// Stands in for the Java BouncyCastle org.bouncycastle.asn1.x509.SubjectPublicKeyInfo, over the
// BouncyCastle.Cryptography package's Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo.
namespace org.bouncycastle.asn1.x509
{
    public class SubjectPublicKeyInfo : java.lang.Object
    {
        private readonly Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo info;

        internal SubjectPublicKeyInfo(Org.BouncyCastle.Asn1.X509.SubjectPublicKeyInfo info) { this.info = info; }

        public virtual byte[] getEncoded() => info.GetEncoded();
    }
}
