// Stands in for java.security.spec (encoded key specs) of the Java class library.
namespace java.security.spec
{
    public interface KeySpec { }

    public interface AlgorithmParameterSpec { }

    public abstract class EncodedKeySpec : java.lang.Object, KeySpec
    {
        private readonly byte[] encodedKey;

        protected EncodedKeySpec(byte[] encodedKey) { this.encodedKey = (byte[])encodedKey.Clone(); }

        public virtual byte[] getEncoded() => (byte[])encodedKey.Clone();

        public abstract string getFormat();
    }

    public class X509EncodedKeySpec : EncodedKeySpec
    {
        public X509EncodedKeySpec(byte[] encodedKey) : base(encodedKey) { }

        public override string getFormat() => "X.509";
    }

    public class PKCS8EncodedKeySpec : EncodedKeySpec
    {
        public PKCS8EncodedKeySpec(byte[] encodedKey) : base(encodedKey) { }

        public override string getFormat() => "PKCS#8";
    }

    public class InvalidKeySpecException : GeneralSecurityException
    {
        public InvalidKeySpecException(string msg) : base(msg) { }
    }
}
