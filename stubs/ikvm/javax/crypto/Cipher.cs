// Stands in for javax.crypto.Cipher of the Java class library; the transformations
// ("AES/CBC/PKCS5Padding" and kin) are run by the BouncyCastle.Cryptography package.
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace javax.crypto
{
    public class Cipher : java.lang.Object
    {
        public const int ENCRYPT_MODE = 1;
        public const int DECRYPT_MODE = 2;

        private readonly string transformation;
        private readonly IBufferedCipher cipher;

        private Cipher(string transformation, IBufferedCipher cipher)
        {
            this.transformation = transformation;
            this.cipher = cipher;
        }

        public static Cipher getInstance(string transformation)
        {
            if (transformation == null) throw new java.security.NoSuchAlgorithmException("Null or empty transformation");
            try { return new Cipher(transformation, CipherUtilities.GetCipher(transformation.Replace("PKCS5PADDING", "PKCS5Padding"))); }
            catch (SecurityUtilityException) { throw new java.security.NoSuchAlgorithmException("Cannot find any provider supporting " + transformation); }
        }

        public void init(int opmode, java.security.Key key, java.security.spec.AlgorithmParameterSpec @params)
        {
            // Only SecretKeySpec is accepted here; Java's Cipher takes any key its provider
            // supports, such as other SecretKey implementations.
            if (!(key is spec.SecretKeySpec sk)) throw new java.security.InvalidKeyException("Unsupported key type");
            ICipherParameters p = ParameterUtilities.CreateKeyParameter(sk.getAlgorithm(), sk.getEncoded());
            if (@params is spec.IvParameterSpec iv) p = new ParametersWithIV(p, iv.getIV());
            // Any opmode other than ENCRYPT_MODE decrypts here, whereas Java rejects unknown modes
            // with InvalidParameterException.
            try { cipher.Init(opmode == ENCRYPT_MODE, p); }
            catch (ArgumentException e) { throw new java.security.InvalidKeyException(e.Message); }
        }

        public byte[] doFinal(byte[] input)
        {
            try { return cipher.DoFinal(input); }
            catch (InvalidCipherTextException e) { throw new BadPaddingException(e.Message); }
            catch (DataLengthException e) { throw new IllegalBlockSizeException(e.Message); }
        }
    }

    public class BadPaddingException : java.security.GeneralSecurityException
    {
        public BadPaddingException(string msg) : base(msg) { }
    }

    public class IllegalBlockSizeException : java.security.GeneralSecurityException
    {
        public IllegalBlockSizeException(string msg) : base(msg) { }
    }
}
