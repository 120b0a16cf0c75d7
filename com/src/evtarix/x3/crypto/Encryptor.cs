/*
 * Turns a string into Base64 AES ciphertext and back, deriving both the 128-bit key and the IV
 * from two caller strings. encrypt and decrypt build their key material the same way, so a value
 * round-trips only when both calls get the same two strings, matched case-insensitively because
 * both are upper-cased first. Any failure is printed and returned as null.
 */
using System;
using javax.crypto;
using javax.crypto.spec;
using com.lornetro.util.encoder;

namespace evtarix.x3.crypto
{
    public class Encryptor
    {
        public static string decrypt(String key1, String key2, String encrypted)
        {
            try
            {
                var key = java.lang.String.instancehelper_toUpperCase(key1);
                var initVector = java.lang.String.instancehelper_toUpperCase(key2);

                byte[] iv = new byte[16];
                byte[] encKey = new byte[16];
                // Each 16-byte array is filled by cycling over the upper-cased string's UTF-8
                // bytes: "ab" becomes "AB" and yields 0x41,0x42 repeated eight times, while a
                // string longer than 16 bytes is cut to its first 16. An empty string makes the
                // modulo divide by zero, which lands in the catch and returns null.
                for(int i=0; i < 16; i++)
                {
                    iv[i] = java.lang.String.instancehelper_getBytes(initVector, "UTF-8")[i % java.lang.String.instancehelper_getBytes(initVector, "UTF-8").Length];
                    encKey[i] = java.lang.String.instancehelper_getBytes(key, "UTF-8")[i % java.lang.String.instancehelper_getBytes(key, "UTF-8").Length];
                }

                IvParameterSpec ivspec = new IvParameterSpec(iv);
                SecretKeySpec skeySpec = new SecretKeySpec(encKey, "AES");

                // PKCS5 padding lets encrypt take plaintext of any length; in decrypt, doFinal
                // throws on malformed padding, and that is returned as null.
                Cipher cipher = Cipher.getInstance("AES/CBC/PKCS5PADDING");
                cipher.init(Cipher.DECRYPT_MODE, skeySpec, ivspec);

                var decrypted = cipher.doFinal(CBase64.decode(encrypted));
                var ret = java.lang.String.newhelper(decrypted);

                return ret;
            }
            catch (Exception ex)
            {
                java.lang.Throwable.instancehelper_printStackTrace(ex);
                return null;
            }
        }

        public static String encrypt(String key1, String key2, String value)
        {
            try
            {
                var key = java.lang.String.instancehelper_toUpperCase(key1);
                var initVector = java.lang.String.instancehelper_toUpperCase(key2);

                byte[] iv = new byte[16];
                byte[] encKey = new byte[16];
                for (int i = 0; i < 16; i++)
                {
                    iv[i] = java.lang.String.instancehelper_getBytes(initVector, "UTF-8")[i % java.lang.String.instancehelper_getBytes(initVector, "UTF-8").Length];
                    encKey[i] = java.lang.String.instancehelper_getBytes(key, "UTF-8")[i % java.lang.String.instancehelper_getBytes(key, "UTF-8").Length];
                }

                IvParameterSpec ivspec = new IvParameterSpec(iv);
                SecretKeySpec skeySpec = new SecretKeySpec(encKey, "AES");

                Cipher cipher = Cipher.getInstance("AES/CBC/PKCS5PADDING");
                cipher.init(Cipher.ENCRYPT_MODE, skeySpec, ivspec);

                // Plaintext bytes come from the platform default charset, as does decrypt's
                // rebuilt string, so both sides need the same default.
                var encrypted = cipher.doFinal(java.lang.String.instancehelper_getBytes(value));
                java.lang.System.@out.println("encrypted string:" + CBase64.encodeBytes(encrypted));

                return CBase64.encodeBytes(encrypted);
            }
            catch (Exception ex)
            {
                java.lang.Throwable.instancehelper_printStackTrace(ex);
                return null;
            }
        }
    }
}
