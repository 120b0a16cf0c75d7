// Stands in for javax.crypto.spec (SecretKeySpec, IvParameterSpec) of the Java class library.
namespace javax.crypto.spec
{
    /// <summary>
    /// There is no equals or hashCode here, so equal keys compare unequal; Java's SecretKeySpec
    /// compares algorithm and key bytes.
    /// </summary>
    public class SecretKeySpec : java.lang.Object, java.security.Key, java.security.spec.KeySpec
    {
        private readonly byte[] key;
        private readonly string algorithm;

        public SecretKeySpec(byte[] key, string algorithm)
        {
            if (key == null || algorithm == null) throw new java.lang.IllegalArgumentException("Missing argument");
            if (key.Length == 0) throw new java.lang.IllegalArgumentException("Empty key");
            this.key = (byte[])key.Clone();
            this.algorithm = algorithm;
        }

        public string getAlgorithm() => algorithm;

        public string getFormat() => "RAW";

        public byte[] getEncoded() => (byte[])key.Clone();
    }

    public class IvParameterSpec : java.lang.Object, java.security.spec.AlgorithmParameterSpec
    {
        private readonly byte[] iv;

        public IvParameterSpec(byte[] iv)
        {
            if (iv == null) throw new java.lang.NullPointerException("IV missing");
            this.iv = (byte[])iv.Clone();
        }

        public byte[] getIV() => (byte[])iv.Clone();
    }
}
