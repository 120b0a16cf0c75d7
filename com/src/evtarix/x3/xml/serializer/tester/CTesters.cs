/*
 * Standalone helpers: getSignature signs a challenge for a user with an RSA private key loaded
 * from a key path and returns the result as one-line Base64, and main round-trips a value through
 * Encryptor.encrypt and decrypt.
 */
using IKVM.Runtime;

using evtarix.x3.crypto;

namespace evtarix.x3.xml.serializer.tester
{
	public class CTesters : java.lang.Object
	{
		public CTesters() : base()
		{
		}
		
		public static string getSignature(string user, string Challenge, string keypath, string osUser, string hostname, string encPassphrase)
		{
		    try
		    {
		        java.security.Signature signature = java.security.Signature.getInstance("SHA256withRSA");
		        // getPrivateKey takes its arguments in a different order from this method's
		        // parameters: keypath, passphrase, hostname, then osUser.
		        signature.initSign(CKeyPairSerializer.getPrivateKey(keypath, encPassphrase, hostname, osUser));
		        // The signed bytes are the UTF-8 form of user, a NUL character, then Challenge;
		        // for user "U" and challenge "c", that is three bytes: U, 0, c.
		        byte[] bytes = java.lang.String.instancehelper_getBytes(new java.lang.StringBuilder().append(user).append('\0').append(Challenge).toString(), "UTF-8");
		        signature.update(bytes);
		        byte[] sign = signature.sign();
		        com.lornetro.util.encoder.CBase64Encoder cBase64Encoder = new com.lornetro.util.encoder.CBase64Encoder(sign);
		        return cBase64Encoder.getString().Replace("\n", "");
		    }
		    catch (System.Exception e)
		    {
		        // Exceptions with no Java mapping are rethrown unchanged; mapped ones are wrapped
		        // in an unchecked RuntimeException.
		        java.lang.Exception error = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
		        if (error == null)
		            throw;
		        throw new java.lang.RuntimeException(error);
		    }
		}
		
		public static void main(string[] args)
		{
			string encrypted = Encryptor.encrypt("demo-host.example", "demo-host\\demouser", "<password>");
		    java.lang.System.@out.println(new java.lang.StringBuilder().append("pass ").append(encrypted).toString());
			java.lang.System.@out.println(Encryptor.decrypt("demo-host.example", "demo-host\\demouser", encrypted));
		}
	}
}
