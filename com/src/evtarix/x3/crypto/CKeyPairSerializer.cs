/*
 * Loads and stores asymmetric keys from files in two formats: PEM text parsed with Bouncy Castle,
 * and raw DER bytes handled through the standard KeyFactory and encoded key specs. The PEM readers
 * take only the first PEM object, convert it and close the parser in a finally block. The DER
 * helpers build each path as directory, separator character and file name, and read into a buffer
 * sized from the file length. Two wrappers take their paths from configuration getters instead of
 * a parameter. The saveKey overloads write the DER layouts that LoadKey, LoadPrivKey and the
 * "file" mode of LoadPubKey decode.
 */
using System;
using org.bouncycastle.asn1;
using org.bouncycastle.asn1.x509;
using org.bouncycastle.openssl;
using org.bouncycastle.openssl.jcajce;

namespace evtarix.x3.crypto
{
	/// <summary>
	/// All members are static; the public constructor creates an instance with no state.
	/// </summary>
	public class CKeyPairSerializer : global::java.lang.Object
	{
		/// <summary>
		/// Expects the first PEM object to be a public key block (SubjectPublicKeyInfo) and always
		/// decodes it as RSA. Any other first object fails the cast, and an empty file makes
		/// readObject return null so getEncoded throws. Closing the parser in finally also closes
		/// the FileReader it wraps.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 119, 130, 99, 178, 141, 140, 110, 175, 135, 4, 227, 61 })]
		public static global::java.security.PublicKey getPublicKey(string fullkeypath)
		{
			string pathname = fullkeypath;
			global::org.bouncycastle.openssl.PEMParser pEMParser = new global::org.bouncycastle.openssl.PEMParser(new global::java.io.FileReader(new global::java.io.File(pathname)));
			try
			{
				global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo subjectPublicKeyInfo = (global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo)pEMParser.readObject();
				global::java.security.KeyFactory instance = global::java.security.KeyFactory.getInstance("RSA");
				global::java.security.spec.X509EncodedKeySpec keySpec = new global::java.security.spec.X509EncodedKeySpec(subjectPublicKeyInfo.getEncoded());
				return instance.generatePublic(keySpec);
			}
			finally
			{
				pEMParser.close();
			}
		}

		[global::IKVM.Attributes.LineNumberTable(29)]
		public CKeyPairSerializer()
		{
		}

		/// <summary>
		/// Reads the file named by CConfig.getPathSYRASVR1Private and accepts only an unencrypted
		/// PEM key pair. An encrypted pair or any other object ends in a PEMException naming the
		/// file. Only the private half of the converted pair is returned.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 134, 66, 103, 104, 141, 136, 104, 110, 105,
			139, 191, 17, 100, 104, 110, 108, 142, 103, 36, 3
		})]
		public static global::java.security.PrivateKey geSYRASVR1PrivateKey()
		{
			string privateFile = global::com.lornetro.util.CConfig.getPathSYRASVR1Private();
			global::java.io.File privateKey = new global::java.io.File(privateFile);
			global::org.bouncycastle.openssl.PEMParser pEMParser = new global::org.bouncycastle.openssl.PEMParser(new global::java.io.FileReader(privateKey));
			try
			{
				object pemObject = pEMParser.readObject();
				global::org.bouncycastle.openssl.jcajce.JcePEMDecryptorProviderBuilder jcePEMDecryptorProviderBuilder = new global::org.bouncycastle.openssl.jcajce.JcePEMDecryptorProviderBuilder();
				jcePEMDecryptorProviderBuilder.setProvider("SunJCE");
				global::org.bouncycastle.openssl.PEMKeyPair pEMKeyPair;
				if (pemObject is global::org.bouncycastle.openssl.PEMKeyPair)
				{
					pEMKeyPair = (global::org.bouncycastle.openssl.PEMKeyPair)pemObject;
				}
				else
				{
					string message = new global::java.lang.StringBuilder().append("File ").append(privateFile).append(" does not contain private key")
						.toString();
					throw new global::org.bouncycastle.openssl.PEMException(message);
				}
				global::java.security.KeyPair keyPair = null;
				global::org.bouncycastle.openssl.jcajce.JcaPEMKeyConverter jcaPEMKeyConverter = new global::org.bouncycastle.openssl.jcajce.JcaPEMKeyConverter();
				jcaPEMKeyConverter.setProvider("SunJSSE");
				keyPair = jcaPEMKeyConverter.getKeyPair(pEMKeyPair);
				return keyPair.getPrivate();
			}
			finally
			{
				pEMParser.close();
			}
		}

		/// <summary>
		/// Accepts an encrypted or a plain PEM key pair, testing the encrypted form first; anything
		/// else raises a PEMException naming the file, and only the private half is returned.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 128, 130, 99, 104, 141, 136, 104, 110, 105,
			107, 101, 145, 107, 38, 141, 107, 139, 191, 17, 100,
			104, 110, 108, 142, 103, 36, 3
		})]
		public static global::java.security.PrivateKey getPrivateKey(string fullkeypath, string EncPassphrase, string hostname, string user)
		{
			string pathname = fullkeypath;
			global::java.io.File privateKey = new global::java.io.File(pathname);
			global::org.bouncycastle.openssl.PEMParser pEMParser = new global::org.bouncycastle.openssl.PEMParser(new global::java.io.FileReader(privateKey));
			try
			{
				object pemObject = pEMParser.readObject();
				global::org.bouncycastle.openssl.jcajce.JcePEMDecryptorProviderBuilder jcePEMDecryptorProviderBuilder = new global::org.bouncycastle.openssl.jcajce.JcePEMDecryptorProviderBuilder();
				jcePEMDecryptorProviderBuilder.setProvider("SunJCE");
				global::org.bouncycastle.openssl.PEMKeyPair pEMKeyPair;
				if (pemObject is global::org.bouncycastle.openssl.PEMEncryptedKeyPair)
				{
					// The passphrase arrives encrypted and is first decrypted by Encryptor.decrypt
					// with the host name and user as further inputs; a null result stops here with
					// a plain exception before any key decryption is tried.
					string passphrase = global::evtarix.x3.crypto.Encryptor.decrypt(hostname, user, EncPassphrase);
					if (passphrase == null)
					{
						string message = "passphrase can't be uncrypted";
						throw new global::java.lang.Exception(message);
					}
					pEMKeyPair = ((global::org.bouncycastle.openssl.PEMEncryptedKeyPair)pemObject).decryptKeyPair(jcePEMDecryptorProviderBuilder.build(global::java.lang.String.instancehelper_toCharArray(passphrase)));
				}
				else
				{
					if (!(pemObject is global::org.bouncycastle.openssl.PEMKeyPair))
					{
						string notKeyMessage = new global::java.lang.StringBuilder().append("File ").append(pathname).append(" does not contain private key")
							.toString();
						throw new global::org.bouncycastle.openssl.PEMException(notKeyMessage);
					}
					pEMKeyPair = (global::org.bouncycastle.openssl.PEMKeyPair)pemObject;
				}
				global::java.security.KeyPair keyPair = null;
				global::org.bouncycastle.openssl.jcajce.JcaPEMKeyConverter jcaPEMKeyConverter = new global::org.bouncycastle.openssl.jcajce.JcaPEMKeyConverter();
				jcaPEMKeyConverter.setProvider("SunJSSE");
				keyPair = jcaPEMKeyConverter.getKeyPair(pEMKeyPair);
				return keyPair.getPrivate();
			}
			finally
			{
				pEMParser.close();
			}
		}

		/// <summary>
		/// Same parsing as getPublicKey with the path from CConfig.getPathSYRASVR1Public, so that
		/// file must hold an RSA public key block.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(90)]
		public static global::java.security.PublicKey getSYRASVR1PublicKey()
		{
			string fullkeypath = global::com.lornetro.util.CConfig.getPathSYRASVR1Public();
			return getPublicKey(fullkeypath);
		}

		/// <summary>
		/// Reads two DER files from one directory, the public key as X.509 SubjectPublicKeyInfo and
		/// the private key as PKCS#8. Both go through one KeyFactory, so they must share the given
		/// algorithm (e.g. "RSA"). Path "keys" plus "pub.der" gives "keys/pub.der" where the
		/// separator is '/'.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 113, 66, 127, 13, 127, 13, 110, 137, 199,
			127, 13, 127, 13, 111, 138, 199, 105, 137, 108, 106,
			140
		})]
		public static global::java.security.KeyPair LoadKey(string path, string aFilePubKey, string aFilePrivKey, string algorithm)
		{
			global::java.io.File pubFile = new global::java.io.File(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aFilePubKey)
				.toString());
			global::java.io.FileInputStream fileInputStream = new global::java.io.FileInputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aFilePubKey)
				.toString());
			// The File object only sizes the buffer; the bytes come from the separate stream
			// opened on the same path.
			byte[] pubBytes = new byte[(int)pubFile.length()];
			fileInputStream.read(pubBytes);
			fileInputStream.close();
			global::java.io.File privFile = new global::java.io.File(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aFilePrivKey)
				.toString());
			fileInputStream = new global::java.io.FileInputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aFilePrivKey)
				.toString());
			byte[] privBytes = new byte[(int)privFile.length()];
			fileInputStream.read(privBytes);
			fileInputStream.close();
			// The algorithm name is checked only here, after both files have been read;
			// KeyFactory.getInstance throws NoSuchAlgorithmException if no installed provider
			// supports it.
			global::java.security.KeyFactory keyFactory = global::java.security.KeyFactory.getInstance(algorithm);
			global::java.security.spec.X509EncodedKeySpec pubKeySpec = new global::java.security.spec.X509EncodedKeySpec(pubBytes);
			global::java.security.PublicKey publicKey = keyFactory.generatePublic(pubKeySpec);
			global::java.security.spec.PKCS8EncodedKeySpec privKeySpec = new global::java.security.spec.PKCS8EncodedKeySpec(privBytes);
			global::java.security.PrivateKey privateKey = keyFactory.generatePrivate(privKeySpec);
			return new global::java.security.KeyPair(publicKey, privateKey);
		}

		/// <summary>
		/// Same path building and PKCS#8 decoding as the private half of LoadKey, without opening
		/// any public key file.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 105, 98, 127, 13, 127, 13, 110, 137, 103,
			136, 105, 139
		})]
		public static global::java.security.PrivateKey LoadPrivKey(string path, string aFilePrivKey, string algorithm)
		{
			global::java.io.File file = new global::java.io.File(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aFilePrivKey)
				.toString());
			global::java.io.FileInputStream fileInputStream = new global::java.io.FileInputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aFilePrivKey)
				.toString());
			byte[] keyBytes = new byte[(int)file.length()];
			fileInputStream.read(keyBytes);
			fileInputStream.close();
			global::java.security.KeyFactory keyFactory = global::java.security.KeyFactory.getInstance(algorithm);
			global::java.security.spec.PKCS8EncodedKeySpec keySpec = new global::java.security.spec.PKCS8EncodedKeySpec(keyBytes);
			return keyFactory.generatePrivate(keySpec);
		}

		/// <summary>
		/// type is compared case-insensitively. "file" decodes a DER X.509 SubjectPublicKeyInfo
		/// file with the given algorithm. "cert" reads an X.509 certificate and takes its public
		/// key, leaving algorithm unused. Any other value, including null, returns null without
		/// touching the file system.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 101, 162, 131, 119, 127, 13, 127, 13, 110,
			137, 135, 105, 137, 107, 156, 109, 159, 21, 191, 3,
			3, 99, 195
		})]
		public static global::java.security.PublicKey LoadPubKey(string path, string aFilePubKey, string algorithm, string type)
		{
			global::java.security.PublicKey result = null;
			if (type != null && global::java.lang.String.instancehelper_equalsIgnoreCase(type, "file"))
			{
				global::java.io.File file = new global::java.io.File(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
					.append(aFilePubKey)
					.toString());
				global::java.io.FileInputStream fileInputStream = new global::java.io.FileInputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
					.append(aFilePubKey)
					.toString());
				byte[] keyBytes = new byte[(int)file.length()];
				fileInputStream.read(keyBytes);
				fileInputStream.close();
				global::java.security.KeyFactory keyFactory = global::java.security.KeyFactory.getInstance(algorithm);
				global::java.security.spec.X509EncodedKeySpec keySpec = new global::java.security.spec.X509EncodedKeySpec(keyBytes);
				result = keyFactory.generatePublic(keySpec);
			}
			else if (type != null && global::java.lang.String.instancehelper_equalsIgnoreCase(type, "cert"))
			{
				// Here any java.lang.Exception, such as a file that cannot be opened or a
				// malformed certificate, becomes a null return, whereas the "file" branch lets its
				// exceptions propagate.
				try
				{
					global::java.security.cert.CertificateFactory certificateFactory = global::java.security.cert.CertificateFactory.getInstance("X.509");
					global::java.security.cert.Certificate certificate = certificateFactory.generateCertificate(new global::java.io.FileInputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
						.append(aFilePubKey)
						.toString()));
					result = certificate.getPublicKey();
				}
				catch (global::System.Exception ex)
				{
					// MapException converts the caught exception to its Java form; null means it
					// is not a java.lang.Exception, so the original is rethrown rather than turned
					// into null.
					global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					return null;
				}
			}
			return result;
		}

		/// <summary>
		/// Wrapping in PKCS8EncodedKeySpec and calling getEncoded leaves the bytes unchanged, so
		/// the file holds key.getEncoded() as is; LoadPrivKey reads it back when that encoding is
		/// PKCS#8. An existing file is overwritten.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 93, 130, 163, 109, 127, 13, 109, 137 })]
		public static void saveKey(string path, string aPrivFileName, global::java.security.PrivateKey key)
		{
			global::java.security.spec.PKCS8EncodedKeySpec pKCS8EncodedKeySpec = new global::java.security.spec.PKCS8EncodedKeySpec(key.getEncoded());
			global::java.io.FileOutputStream fileOutputStream = new global::java.io.FileOutputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aPrivFileName)
				.toString());
			fileOutputStream.write(pKCS8EncodedKeySpec.getEncoded());
			fileOutputStream.close();
		}

		/// <summary>
		/// Public counterpart: writes the X.509 encoding, the form LoadPubKey reads with type
		/// "file".
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 90, 130, 163, 130, 140, 159, 13, 141, 137 })]
		public static void saveKey(string path, string aPubFileName, global::java.security.PublicKey key)
		{
			global::java.security.spec.X509EncodedKeySpec x509EncodedKeySpec = new global::java.security.spec.X509EncodedKeySpec(key.getEncoded());
			global::java.io.FileOutputStream fileOutputStream = new global::java.io.FileOutputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aPubFileName)
				.toString());
			fileOutputStream.write(x509EncodedKeySpec.getEncoded());
			fileOutputStream.close();
		}

		/// <summary>
		/// Writes the public file first, then the private one, each replacing any existing file; if
		/// the private write fails, the new public file is already on disk. LoadKey with the same
		/// names reads the pair back.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 83, 98, 136, 168, 130, 140, 159, 13, 141,
			199, 110, 127, 13, 110, 105
		})]
		public static void saveKey(string path, string aPubFileName, string aPrivFileName, global::java.security.KeyPair keyPair)
		{
			global::java.security.PrivateKey privateKey = keyPair.getPrivate();
			global::java.security.PublicKey publicKey = keyPair.getPublic();
			global::java.security.spec.X509EncodedKeySpec x509EncodedKeySpec = new global::java.security.spec.X509EncodedKeySpec(publicKey.getEncoded());
			global::java.io.FileOutputStream fileOutputStream = new global::java.io.FileOutputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aPubFileName)
				.toString());
			fileOutputStream.write(x509EncodedKeySpec.getEncoded());
			fileOutputStream.close();
			global::java.security.spec.PKCS8EncodedKeySpec pKCS8EncodedKeySpec = new global::java.security.spec.PKCS8EncodedKeySpec(privateKey.getEncoded());
			fileOutputStream = new global::java.io.FileOutputStream(new global::java.lang.StringBuilder().append(path).append(global::java.io.File.separatorChar)
				.append(aPrivFileName)
				.toString());
			fileOutputStream.write(pKCS8EncodedKeySpec.getEncoded());
			fileOutputStream.close();
		}
	}
}
