// Stands in for java.security (keys, KeyPair, KeyFactory, Signature, AccessController and the
// security exceptions) of the Java class library; the cryptography is done by the
// BouncyCastle.Cryptography package (Org.BouncyCastle.*).
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace java.security
{
    public interface Key : java.io.Serializable.__Interface
    {
        string getAlgorithm();
        string getFormat();
        byte[] getEncoded();
    }

    public interface PublicKey : Key { }

    public interface PrivateKey : Key { }

    // A key held as BouncyCastle parameters together with its standard encoding
    // (X.509 SubjectPublicKeyInfo for public keys, PKCS#8 for private keys).
    internal sealed class BcKey : java.lang.Object, PublicKey, PrivateKey
    {
        internal readonly AsymmetricKeyParameter parameters;
        private readonly byte[] encoded;
        private readonly string algorithm;

        private BcKey(AsymmetricKeyParameter parameters, byte[] encoded, string algorithm)
        {
            this.parameters = parameters;
            this.encoded = encoded;
            this.algorithm = algorithm;
        }

        internal static string algorithmOf(AsymmetricKeyParameter p) =>
            p is Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters ? "RSA"
            : p is Org.BouncyCastle.Crypto.Parameters.ECKeyParameters ? "EC"
            : p is Org.BouncyCastle.Crypto.Parameters.DsaKeyParameters ? "DSA" : p.GetType().Name;

        /// <summary>
        /// Public and private keys alike are BcKey, which implements both PublicKey and PrivateKey,
        /// so a public key also passes an is PrivateKey test, unlike Java, where the two kinds are
        /// separate classes.
        /// </summary>
        internal static PublicKey publicKey(AsymmetricKeyParameter p) =>
            new BcKey(p, SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(p).GetEncoded(), algorithmOf(p));

        internal static PrivateKey privateKey(AsymmetricKeyParameter p) =>
            new BcKey(p, PrivateKeyInfoFactory.CreatePrivateKeyInfo(p).GetEncoded(), algorithmOf(p));

        public string getAlgorithm() => algorithm;

        public string getFormat() => parameters.IsPrivate ? "PKCS#8" : "X.509";

        public byte[] getEncoded() => (byte[])encoded.Clone();
    }

    public sealed class KeyPair : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly PublicKey publicKey;
        private readonly PrivateKey privateKey;

        public KeyPair(PublicKey publicKey, PrivateKey privateKey)
        {
            this.publicKey = publicKey;
            this.privateKey = privateKey;
        }

        public PublicKey getPublic() => publicKey;

        public PrivateKey getPrivate() => privateKey;
    }

    public class KeyFactory : java.lang.Object
    {
        private readonly string algorithm;

        private KeyFactory(string algorithm) { this.algorithm = algorithm; }

        public static KeyFactory getInstance(string algorithm)
        {
            if (algorithm == null) throw new java.lang.NullPointerException("null algorithm name");
            switch (algorithm.ToUpperInvariant())
            {
                // Only RSA, EC and DSA are offered, in any letter case, whereas Java also provides
                // other key factory algorithms such as DiffieHellman.
                case "RSA": case "EC": case "DSA": return new KeyFactory(algorithm);
                default: throw new NoSuchAlgorithmException(algorithm + " KeyFactory not available");
            }
        }

        private void check(AsymmetricKeyParameter p)
        {
            if (!string.Equals(BcKey.algorithmOf(p), algorithm, StringComparison.OrdinalIgnoreCase))
                throw new spec.InvalidKeySpecException("Inappropriate key specification: not a " + algorithm + " key");
        }

        public PublicKey generatePublic(spec.KeySpec keySpec)
        {
            // Java's factories also take key-value specs such as RSAPublicKeySpec, but here only
            // the encoded spec is accepted.
            if (!(keySpec is spec.X509EncodedKeySpec x)) throw new spec.InvalidKeySpecException("Only X509EncodedKeySpec supported for public keys");
            AsymmetricKeyParameter p;
            try { p = PublicKeyFactory.CreateKey(x.getEncoded()); }
            catch (Exception e) { throw new spec.InvalidKeySpecException(e.Message); }
            check(p);
            return BcKey.publicKey(p);
        }

        public PrivateKey generatePrivate(spec.KeySpec keySpec)
        {
            if (!(keySpec is spec.PKCS8EncodedKeySpec k)) throw new spec.InvalidKeySpecException("Only PKCS8EncodedKeySpec supported for private keys");
            AsymmetricKeyParameter p;
            try { p = PrivateKeyFactory.CreateKey(k.getEncoded()); }
            catch (Exception e) { throw new spec.InvalidKeySpecException(e.Message); }
            check(p);
            return BcKey.privateKey(p);
        }
    }

    public class Signature : java.lang.Object
    {
        private readonly string algorithm;
        private readonly ISigner signer;
        /// <summary>
        /// One flag covers both modes, so sign after initVerify, or verify after initSign, reaches
        /// the BouncyCastle signer instead of throwing SignatureException as Java does.
        /// </summary>
        private bool initialized;

        private Signature(string algorithm, ISigner signer)
        {
            this.algorithm = algorithm;
            this.signer = signer;
        }

        public static Signature getInstance(string algorithm)
        {
            if (algorithm == null) throw new java.lang.NullPointerException("null algorithm name");
            try { return new Signature(algorithm, SignerUtilities.GetSigner(algorithm)); }
            catch (SecurityUtilityException) { throw new NoSuchAlgorithmException(algorithm + " Signature not available"); }
        }

        private static AsymmetricKeyParameter paramsOf(Key key)
        {
            if (key is BcKey k) return k.parameters;
            if (key == null) throw new InvalidKeyException("Key must not be null");
            try
            {
                return key is PrivateKey ? PrivateKeyFactory.CreateKey(key.getEncoded()) : PublicKeyFactory.CreateKey(key.getEncoded());
            }
            catch (Exception e) { throw new InvalidKeyException(e.Message); }
        }

        public void initSign(PrivateKey privateKey)
        {
            try { signer.Init(true, paramsOf(privateKey)); }
            catch (ArgumentException e) { throw new InvalidKeyException(e.Message); }
            initialized = true;
        }

        public void initVerify(PublicKey publicKey)
        {
            try { signer.Init(false, paramsOf(publicKey)); }
            catch (ArgumentException e) { throw new InvalidKeyException(e.Message); }
            initialized = true;
        }

        public void update(byte[] data)
        {
            if (!initialized) throw new SignatureException("object not initialized for signature or verification");
            signer.BlockUpdate(data, 0, data.Length);
        }

        public byte[] sign()
        {
            if (!initialized) throw new SignatureException("object not initialized for signing");
            try { return signer.GenerateSignature(); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw new SignatureException(e.Message); }
        }

        public bool verify(byte[] signature)
        {
            if (!initialized) throw new SignatureException("object not initialized for verification");
            try { return signer.VerifySignature(signature); }
            catch (Exception e) when (!(e is java.lang.Throwable)) { throw new SignatureException(e.Message); }
        }

        public override string toString() => "Signature object: " + algorithm + (initialized ? "" : "<not initialized>");
    }

    public interface PrivilegedExceptionAction
    {
        object run();
    }

    public sealed class AccessController : java.lang.Object
    {
        private AccessController() { }

        // Runs the action; a checked exception it throws comes back wrapped in
        // PrivilegedActionException, unchecked ones pass through.
        public static object doPrivileged(PrivilegedExceptionAction action, ikvm.@internal.CallerID callerID)
        {
            // The callerID is ignored and no privileged context is set up, so the action simply
            // runs, whereas Java runs it with the permissions of the caller's protection domain.
            try { return action.run(); }
            catch (java.lang.RuntimeException) { throw; }
            catch (java.lang.Exception e) { throw new PrivilegedActionException(e); }
        }
    }

    public class PrivilegedActionException : java.lang.Exception
    {
        private readonly java.lang.Exception exception;

        public PrivilegedActionException(java.lang.Exception exception) : base(null, exception) { this.exception = exception; }

        public virtual java.lang.Exception getException() => exception;
    }

    public class GeneralSecurityException : java.lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string msg) : base(msg) { }
    }

    public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException(string msg) : base(msg) { }
    }

    public class KeyException : GeneralSecurityException
    {
        public KeyException(string msg) : base(msg) { }
    }

    public class InvalidKeyException : KeyException
    {
        public InvalidKeyException(string msg) : base(msg) { }
    }

    public class SignatureException : GeneralSecurityException
    {
        public SignatureException(string msg) : base(msg) { }
    }
}
