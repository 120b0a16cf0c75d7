using System;
using StringBuilder = java.lang.StringBuilder;
namespace com.lornetro.util.rsrc
{
	/// <summary>
	/// Base for protocol-specific addresses; subclasses supply the protocol and its default port.
	/// </summary>
	public abstract class CXRsrcUrlAddress : CXDescrUtil, java.lang.Cloneable.__Interface
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void px()
		{
		}

		public const string PROT_SEP = "://";

		public const string PORT_SEP = ":";

		public const char URL_SEP = '/';

		private string pDomainName;

		private int pTcpPort;

		private string pAddress;

		public virtual bool isValid()
		{
			// Only the constructors set pAddress, so validity is fixed once construction ends.
			return !(pAddress != null && pAddress.Length != 0) ? false : true;
		}

		protected internal abstract string getProtocol();

		protected internal abstract int getDefaultPort();

		/// <summary>
		/// The copy made by clone(), returned as object for the generic cloning contract.
		/// </summary>
		public virtual object __n5a29863c39811c002e3c2751()
		{
			return clone();
		}

		public abstract CXRsrcUrlAddress clone();

		public virtual string getAddress()
		{
			return pAddress;
		}

		protected internal CXRsrcUrlAddress(CXRsrcUrlAddress aAddr)
		{
			pDomainName = null;
			pTcpPort = 0;
			pAddress = null;
			// A null source leaves the copy with no address, so the copy is invalid.
			if (aAddr != null)
			{
				pDomainName = aAddr.pDomainName;
				pTcpPort = aAddr.pTcpPort;
				pAddress = aAddr.pAddress;
			}
		}

		public CXRsrcUrlAddress(string aDomainName, int aPort)
		{
			pDomainName = null;
			pTcpPort = 0;
			pAddress = null;
			// A blank or whitespace-only domain becomes null, but a domain that is kept is stored
			// untrimmed.
			pDomainName = ((aDomainName != null && aDomainName.Trim().Length != 0) ? aDomainName : null);
			pTcpPort = aPort;
			// A null domain or a port of zero or less leaves pAddress null. For example, domain
			// "host" with port 8080 and default port 80 gives "<protocol>://host:8080". When the
			// port equals the default, the ":port" suffix is left out.
			if (pDomainName != null && pTcpPort > 0)
			{
				StringBuilder stringBuilder = new StringBuilder(getProtocol()).append(PROT_SEP).append(pDomainName);
				if (pTcpPort != getDefaultPort())
				{
					stringBuilder.append(":").append(java.lang.String.valueOf(pTcpPort));
				}
				pAddress = stringBuilder.ToString();
			}
		}

		public virtual bool isSecured()
		{
			return false;
		}

		/// <summary>
		/// An invalid address reports an empty domain and port 0 rather than the stored values.
		/// </summary>
		public virtual string getDomainName()
		{
			return (!isValid()) ? "" : pDomainName;
		}

		public virtual int getTcpPort()
		{
			return (!isValid()) ? 0 : pTcpPort;
		}

		/// <summary>
		/// The path is appended as-is, so it should begin with a slash.
		/// </summary>
		public virtual string getUrlPath(string aPath)
		{
			if (aPath == null || aPath.Length == 0)
			{
				// For an invalid instance this returns null, because pAddress is null.
				return pAddress;
			}
			return new StringBuilder().append(pAddress).append(aPath).ToString();
		}

		public virtual string getUrlPath(CXRsrcUriPath aResourcePath)
		{
			if (aResourcePath == null)
			{
				return pAddress;
			}
			return new StringBuilder().append(pAddress).append(aResourcePath.getFullPath()).ToString();
		}

		public virtual string getUrlPath(CXRsrcUriDir aDir)
		{
			if (aDir == null || aDir.isEmpty())
			{
				return pAddress;
			}
			return new StringBuilder().append(pAddress).append(aDir.getPath(true, true)).ToString();
		}

		public virtual string getUrlPath(CXRsrcUriDir aDir, string aResourceId)
		{
			if (aDir == null || aDir.isEmpty())
			{
				if (aResourceId == null || aResourceId.Length == 0)
				{
					return getAddress();
				}
				// With no directory, a single slash joins the address and the id.
				return new StringBuilder().append(pAddress).append(URL_SEP).append(aResourceId).ToString();
			}
			// The directory builds its own part of the path, including the resource id.
			return new StringBuilder().append(pAddress).append(aDir.getUrlPath(aResourceId)).ToString();
		}

		public override StringBuilder descrToBuilder(StringBuilder aSB)
		{
			StringBuilder sb = base.descrToBuilder(aSB);
			descrAddProp(sb, "DomainName", (pDomainName != null) ? pDomainName : DESCR_NONE);
			descrAddProp(sb, "TcpPort", (long)pTcpPort);
			descrAddProp(sb, "Address", (pAddress != null) ? pAddress : DESCR_NONE);
			return sb;
		}
	}
}
