/*
 * Holds HTTP proxy settings: host, TCP port, and an optional user and password. The values are
 * normalised when the object is built. From them it produces a Basic authorization value and a
 * description with the password masked. isValid needs a non-empty host and a positive port, while
 * hasAuthentication needs a non-empty user. getEncodedAuthorization relies on hasAuthentication to
 * decide whether to produce anything. Copies go through the protected copy constructor, which
 * clone uses.
 */
#pragma warning disable 1591

using IKVM.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.rsrc
{
	[Implements(new string[] {"java.lang.Cloneable"})]
	public class CXHttpProxy : CXDescrUtil, java.lang.Cloneable.__Interface
	{
		private string pHostName;

		private int pTcpPort;

		private string pAuthUser;

		private string pAuthPassword;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void om()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 162, 233, 47, 104, 104, 104, 232, 79, 100, 109, 109, 109, 141})]
		protected internal CXHttpProxy(CXHttpProxy aProxy)
		{
			pHostName = null;
			pTcpPort = 0;
			pAuthUser = null;
			pAuthPassword = null;
			// A null aProxy leaves null strings and port 0, so the copy reports isValid false and
			// hasAuthentication false.
			pHostName = ((aProxy != null) ? aProxy.pHostName : null);
			pTcpPort = ((aProxy != null) ? aProxy.pTcpPort : 0);
			pAuthUser = ((aProxy != null) ? aProxy.pAuthUser : null);
			pAuthPassword = ((aProxy != null) ? aProxy.pAuthPassword : null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 130, 233, 56, 104, 104, 104, 232, 70, 109, 104, 119, 116})]
		public CXHttpProxy(string aHostName, int aTcpPort, string aAuthUser, string aAuthPassword)
		{
			pHostName = null;
			pTcpPort = 0;
			pAuthUser = null;
			pAuthPassword = null;
			// Host and user are trimmed. A null user becomes "" and a null password becomes "",
			// but the password is not trimmed, so any spaces in it are kept.
			pHostName = java.lang.String.instancehelper_trim(aHostName);
			pTcpPort = aTcpPort;
			pAuthUser = ((aAuthUser != null) ? java.lang.String.instancehelper_trim(aAuthUser) : "");
			pAuthPassword = aAuthPassword ?? "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(45)]
		public virtual bool isValid()
		{
			// A host of "  " is trimmed to "" by the constructor and fails this check. Ports of 0
			// or below also fail.
			return pHostName != null && java.lang.String.instancehelper_length(pHostName) != 0 && pTcpPort > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(76)]
		public virtual bool hasAuthentication()
		{
			// After the public constructor the user is never null, so this test comes down to the
			// trimmed user being non-empty.
			return pAuthUser != null && java.lang.String.instancehelper_length(pAuthUser) != 0;
		}

		[LineNumberTable(50)]
		public virtual string getHostName()
		{
			return pHostName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(55)]
		public virtual string getTcpPortStr()
		{
			// The port is rendered as a decimal string, for example 8080 gives "8080".
			return java.lang.String.valueOf(pTcpPort);
		}

		[LineNumberTable(60)]
		public virtual int getTcpPort()
		{
			return pTcpPort;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 98, 137, 127, 3, 109, 114, 127, 4})]
		public virtual string getEncodedAuthorization()
		{
			// With no user there is no header value, so callers receive null.
			if (!hasAuthentication())
			{
				return null;
			}
			// Joins user and password with a colon, for example "bob" and "" give "bob:".
			// getBytes() with no argument uses the platform's default charset.
			java.lang.StringBuilder val = new java.lang.StringBuilder(pAuthUser).append(":").append(pAuthPassword);
			com.lornetro.util.encoder.CBase64Encoder val2 = new com.lornetro.util.encoder.CBase64Encoder(java.lang.String.instancehelper_getBytes(val.toString()));
			// Prefixes the encoded text with "Basic ", in the form of the HTTP Basic authorization
			// scheme.
			return new java.lang.StringBuilder().append("Basic ").append(val2.getString()).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		public virtual CXHttpProxy clone()
		{
			return new CXHttpProxy(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"java.lang.CloneNotSupportedException"})]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(8)]
		public virtual object __n5a29863c39811c002e3c2751()
		{
			// Hidden from editors; returns the typed clone() result as object.
			return clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 119, 130, 105, 115, 115, 115, 115})]
		public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
		{
			// The base class writes its own description first, and the proxy properties are
			// appended to the same builder.
			java.lang.StringBuilder val = base.descrToBuilder(aSB);
			descrAddProp(val, "ProxyHostName", getHostName());
			descrAddLine(val, "ProxyPort", getTcpPort());
			descrAddProp(val, "ProxyAuthUser", getAuthUser());
			// A null or empty password is shown as it is, and any other password is replaced by
			// eight asterisks, so its length is not revealed.
			descrAddLine(val, "ProxyAuthPwd", (getAuthPwd() == null || getAuthPwd().Length == 0) ? getAuthPwd() : "********");
			return val;
		}

		[LineNumberTable(81)]
		public virtual string getAuthUser()
		{
			return pAuthUser;
		}

		[LineNumberTable(86)]
		public virtual string getAuthPwd()
		{
			return pAuthPassword;
		}
	}
}
