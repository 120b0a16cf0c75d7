/*
 * Holds the settings of a session: folder, date, profile, language, user, server host and port,
 * VIP state, runtime trace options and a session weight. Some of these are kept here and others
 * are delegated to CCommContext accessors. Values come from setters or, through the string
 * constructor, from an XML description parsed by CLornetroConntextDocHandler. The folder and the
 * application host are linked: a folder written as host@folder supplies the host, and
 * getX3FolderCnx, getX3FolderId and setX3ServerAppliHostname split or rebuild that form. The
 * change methods store a value only when it is non-empty and different, and report whether they
 * did.
 */
using System;

namespace com.lornetro.x3.comm.client.lornetro
{
	using CXmlParser = com.lornetro.util.xml.CXmlParser;
	using CXmlSaxHandler = com.lornetro.util.xml.CXmlSaxHandler;
	using IDescriber = com.lornetro.util.IDescriber;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using Integer = java.lang.Integer;
	using RuntimeException = java.lang.RuntimeException;
	using StringBuilder = java.lang.StringBuilder;
	using CCommContext = com.lornetro.x3.comm.util.CCommContext;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using Object = java.lang.Object;
	using Throwable = java.lang.Throwable;
	using String = java.lang.String;

	/// <summary>
	/// Classe permettant d'acceder au contexte de la session Lornetro
	/// <para>
	/// Fonctions : </para>
	/// <para>
	/// - <u>setX</u> : set la valeur de attribut associe </para>
	/// <para>
	/// - <u>getX</u> : <br>
	/// &nbsp(1) renvoi la valeur de l'attribut associe
	/// </br>
	/// </para>
	/// <para>
	/// &nbsp Si l'attribut est null ou de longueur 0 :
	/// </para>
	/// <para>
	/// &nbsp(2) valeur par defaut, si indique (attribut <u>defaut</u>) </para>
	/// <para>
	/// &nbsp(3) null </para>
	/// </summary>
	public class CLornetroContext : CCommContext, IDescriber, ITraceDescriber
	{
		/// <summary>
		/// *********************************************
		/// ** Literals ***********************************
		/// *********************************************
		/// </summary>
		public const string ATTR_VIPHOST = "host";
		public const string ATTR_VIPPORT = "port";

		/// <summary>
		/// Formatage de la trace en sortie </summary>
		private const string LIB_ADXAPPSRVHOSTNAME = "AdxAppliSrvHostname";
		private const string LIB_ADXDATE = "AdxDate";
		private const string LIB_ADXFOLDER = "AdxFolder";
		private const string LIB_ADXLANG = "AdxLanguage";
		private const string LIB_ADXPASS = "AdxPassword";
		private const string LIB_ADXSESSIONWEIGHT = "AdxSessionWeight";
		private const string LIB_ADXSRVHOSTNAME = "AdxServerHostname";
		private const string LIB_ADXSRVPORT = "AdxServerPort";
		private const string LIB_ADXUSERID = "AdxUserId";
		private const string LIB_OSPASS = "OSPassword";
		private const string LIB_OSUSERID = "OSUserId";

		/// <summary>
		/// *********************************************
		/// ** Variables ***********************************
		/// *********************************************
		/// </summary>
				internal const string TAG_ADONIXSERVERHOSTNAME = "serverhostname";
				internal const string TAG_ADONIXSERVERPORT = "serverport";
				public const string TAG_VIPDEFINITION = "vipdefinition";
				internal const string TAG_X3DATE = "adxdate";
				internal const string TAG_X3FOLDER = "adxfolder";
				internal const string TAG_X3LANGUAGE = "language";
				internal const string TAG_X3PASSWORD = "password";
				internal const string TAG_X3USERID = "userid";

		/// <summary>
		/// Null until set; while null, getX3Date returns a freshly computed date string instead.
		/// </summary>
		private string pX3Date;
		private string pX3Folder;
		private string pX3Profil;
		/// <summary>
		/// Application host, taken from the part of a folder before '@' or set directly. It can
		/// differ from the connection host held by the base class.
		/// </summary>
		private string pX3ServerAppliHostname;
		/// <summary>
		/// Starts at 11 in the constructor; isSessionWeightCP1 compares it with 41.
		/// </summary>
		private int pX3SessionWeight;
		private string x3RuntimeTraceOptions;
		/// <summary>
		/// Set to true only by setVipInforations(string,int); nothing in this file sets it back to
		/// false.
		/// </summary>
		private bool pHasVip;

		/// <summary>
		/// *********************************************
		/// ** Set Methods ********************************
		/// *********************************************
		/// </summary>
		public CLornetroContext() : base()
		{
			pX3Date = null;
			pX3Folder = null;
			pX3Profil = null;
			pX3ServerAppliHostname = null;
			pX3SessionWeight = 11;
			pHasVip = false;
		}

		public virtual void setX3ServerHostname(string aX3ServerHostname)
		{
			setServerHostname(aX3ServerHostname);
		}

		/// <summary>
		/// Parses the text and forwards it to the int overload. Any parse failure, including a null
		/// argument, stores -999 instead of throwing: "1801" gives 1801, "18a" gives -999.
		/// </summary>
		public virtual void setX3ServerPort(string aX3ServerPort)
		{
			try
			{
				setX3ServerPort(Integer.parseInt(aX3ServerPort));
			}
			catch (java.lang.Exception)
			{
				setX3ServerPort(-999);
			}
		}

		public virtual void setX3Folder(string aX3Folder)
		{
			// The folder is stored exactly as given, '@' part included. When it contains '@', the
			// text before the first '@' also becomes the application host, so "srv1@SEED" gives
			// "srv1". A folder without '@' leaves any earlier application host in place.
			pX3Folder = aX3Folder;
			if (aX3Folder != null)
			{
				int atIdx = String.instancehelper_indexOf(aX3Folder, '@');
				if (atIdx != -1)
				{
					pX3ServerAppliHostname = String.instancehelper_substring(aX3Folder, 0, atIdx);
				}
			}
		}

		public virtual void setX3UserId(string aX3UserId)
		{
			setUserId(aX3UserId);
		}

		public virtual void setX3Password(string aX3Password)
		{
			setPassword(aX3Password);
		}

		public virtual void setX3Language(string aX3Language)
		{
			setLanguage(aX3Language);
		}

		public virtual void setX3Date(string aX3Date)
		{
			pX3Date = aX3Date;
		}

		public virtual void setX3SessionWeight(int aSessionWeight)
		{
			pX3SessionWeight = aSessionWeight;
		}

		/// <summary>
		/// *********************************************
		/// ** Get Methods ********************************
		/// *********************************************
		/// </summary>
		public virtual int getX3ServerPort()
		{
			return getServerPort();
		}

		public override string toStringDescr()
		{
			// Presizes the buffer with getLengthOfDescr and leaves the content to addDescrInSB.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		public virtual void setX3ServerPort(int aX3ServerPort)
		{
			setServerPort(aX3ServerPort);
		}

		public virtual void setX3Profil(string aX3Profil)
		{
			pX3Profil = aX3Profil;
		}

		public override string toStringDescr(string aSeparator)
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr()), aSeparator).toString();
		}

		/// <summary>
		/// *********************************************
		/// ** Get/Change Methods *************************
		/// *********************************************
		/// </summary>
		internal virtual string getLornetroAppliId()
		{
			return getLornetroAppliId(',');
		}

		public virtual int getX3SessionWeight()
		{
			return pX3SessionWeight;
		}

		/// <summary>
		/// All four change methods follow one rule. They store the value and return true only when
		/// it is non-null, non-empty and not equal (case-sensitively) to the current value;
		/// otherwise they return false and leave the context as it is.
		/// </summary>
		internal virtual bool changeX3UserId(string aX3UserId)
		{
			bool changed = aX3UserId != null && String.instancehelper_length(aX3UserId) > 0 && !String.instancehelper_equals(aX3UserId, getUserId());
			if (changed)
			{
				setUserId(aX3UserId);
			}
			return changed;
		}

		internal virtual bool changeX3Language(string aX3Language)
		{
			bool changed = aX3Language != null && String.instancehelper_length(aX3Language) > 0 && !String.instancehelper_equals(aX3Language, getX3Language());
			if (changed)
			{
				setX3Language(aX3Language);
			}
			return changed;
		}

		internal virtual bool changeX3Profil(string aProfilId)
		{
			if (aProfilId != null && String.instancehelper_length(aProfilId) > 0)
			{
				// Only the text before the first '^' is kept, so "ADMIN^2" becomes "ADMIN". A '^'
				// at position 0 leaves an empty string, which is then rejected as no change.
				int caretIdx = String.instancehelper_indexOf(aProfilId, '^');
				if (caretIdx > -1)
				{
					aProfilId = String.instancehelper_substring(aProfilId, 0, caretIdx);
				}
			}
			bool changed = aProfilId != null && String.instancehelper_length(aProfilId) > 0 && !String.instancehelper_equals(aProfilId, getX3Profil());
			if (changed)
			{
				setX3Profil(aProfilId);
			}
			return changed;
		}

		internal virtual bool changeX3Date(string aX3Date)
		{
			// Compares with getX3Date, so when no date is stored the comparison is against the
			// date generated at this call.
			bool changed = aX3Date != null && String.instancehelper_length(aX3Date) > 0 && !String.instancehelper_equals(aX3Date, getX3Date());
			if (changed)
			{
				setX3Date(aX3Date);
			}
			return changed;
		}

		public virtual string getX3ServerCnxHostname()
		{
			return getServerHostname();
		}

		public virtual string getX3Language()
		{
			return getLanguage();
		}

		public virtual string getX3FolderCnx()
		{
			// The folder is returned unchanged when it is null, when no application host is known,
			// or when it already carries a host@ prefix.
			if (pX3Folder == null || pX3ServerAppliHostname == null || String.instancehelper_indexOf(pX3Folder, '@') != -1)
			{
				return pX3Folder;
			}
			// No prefix is added when the application host equals the connection host, ignoring
			// case.
			if (String.instancehelper_equalsIgnoreCase(pX3ServerAppliHostname, getServerHostname()))
			{
				return pX3Folder;
			}
			// Otherwise the host is prefixed: application host "srv2", folder "SEED" and
			// connection host "srv1" give "srv2@SEED".
			return (new StringBuilder()).append(pX3ServerAppliHostname).append('@').append(pX3Folder).toString();
		}

		public virtual string getX3UserId()
		{
			return getUserId();
		}

		public virtual string getX3Password()
		{
			return getPassword();
		}

		public virtual string getX3Date()
		{
			if (pX3Date != null)
			{
				return pX3Date;
			}
			// Computed at each call, so two calls made without a stored date may return different
			// values.
			return com.lornetro.util.CStringFacilities.getValueTimeStringAAAAMMJJ();
		}

		internal virtual bool isSessionWeightCP1()
		{
			return getX3SessionWeight() == 41;
		}

		public virtual string getX3Folder()
		{
			return pX3Folder;
		}

		public virtual string getX3ServerAppliHostname()
		{
			// With a VIP, the connection host set by setVipInforations takes precedence over any
			// host taken from the folder. Without one, the application host is used, falling back
			// to the connection host when none is known.
			if (hasVip())
			{
				return getServerHostname();
			}
			return pX3ServerAppliHostname != null?pX3ServerAppliHostname:getX3ServerCnxHostname();
		}

		public virtual string getX3RuntimeTraceOptions()
		{
			// A null value is reported as an empty string.
			return x3RuntimeTraceOptions != null?x3RuntimeTraceOptions:"";
		}

		public virtual void setVipInforations(string aHost, string aPort)
		{
			try
			{
				setVipInforations(aHost, Integer.valueOf(aPort).intValue());
			}
			catch (java.lang.Exception ex)
			{
				// A null or non-numeric port ends up here and is rethrown as a RuntimeException.
				// The context is unchanged, because the int overload is never reached.
				string message = String.format("Unable to set Vip informations using [%s][%s] %s", new object[]{aHost, aPort, Object.instancehelper_getClass(ex).getSimpleName(), Throwable.instancehelper_getMessage(ex)});
				throw new RuntimeException(message);
			}
		}

		public virtual void setX3RuntimeTraceOptions(string x3RuntimeFlags)
		{
			x3RuntimeTraceOptions = x3RuntimeFlags;
		}

		public virtual bool hasVip()
		{
			return pHasVip;
		}

		public virtual string getX3Profil()
		{
			return pX3Profil;
		}

		internal virtual string getLornetroAppliId(char aSep)
		{
			// Joins the application host, the port and the raw folder with aSep. With the default
			// ',', host "srv1", port 1801 and folder "SEED" give "srv1,1801,SEED".
			StringBuilder buffer = new StringBuilder();
			buffer.append(getX3ServerAppliHostname());
			buffer.append(aSep);
			buffer.append(getX3ServerPort());
			buffer.append(aSep);
			buffer.append(getX3Folder());
			return buffer.toString();
		}

		public virtual void setVipInforations(string aHost, int aPort)
		{
			// The VIP host and port replace the connection host and port, so
			// getX3ServerCnxHostname and getX3ServerPort return them from then on.
			setX3ServerHostname(aHost);
			setX3ServerPort(aPort);
			pHasVip = true;
		}

		public virtual string getX3FolderId()
		{
			// Returns the part after the first '@', so "srv1@SEED" gives "SEED". A folder without
			// '@', or a null folder, is returned as it is.
			if (pX3Folder != null)
			{
				int atIdx = String.instancehelper_indexOf(pX3Folder, '@');
				if (atIdx != -1)
				{
					return String.instancehelper_substring(pX3Folder, atIdx + 1);
				}
			}
			return pX3Folder;
		}

		/// <summary>
		/// Each entry is followed by aSeparator when it is non-null, except the last one, the
		/// session weight; with a null separator the entries run together. The VIP flag appears
		/// only when a VIP is set, and both passwords are written as SHOWN_PASSWORD rather than
		/// their stored values.
		/// </summary>
		public override StringBuilder addDescrInSB(StringBuilder aSB, string aSeparator)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_ADXFOLDER, getX3Folder());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXLANG, getX3Language());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXDATE, getX3Date());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXUSERID, getX3UserId());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXPASS, SHOWN_PASSWORD);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			if (hasVip())
			{
				CStringFacilities.addInStringDescr(aSB, "hasVip", hasVip());
				if (aSeparator != null)
				{
					aSB.append(aSeparator);
				}
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXSRVHOSTNAME, getX3ServerCnxHostname());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXAPPSRVHOSTNAME, getX3ServerAppliHostname());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXSRVPORT, getX3ServerPort());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_OSUSERID, getOSUserId());
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_OSPASS, SHOWN_PASSWORD);
			if (aSeparator != null)
			{
				aSB.append(aSeparator);
			}
			CStringFacilities.addInStringDescr(aSB, LIB_ADXSESSIONWEIGHT, CLornetroClient.sessionWeightToString(pX3SessionWeight));
			return aSB;
		}

		/// <summary>
		/// *********************************************
		/// ** constructors ******************************
		/// *********************************************
		/// </summary>
		public CLornetroContext(string aXmlFlow) : this()
		{
			// The default constructor runs first, so any element missing from the XML keeps its
			// default. The handler then applies each recognised element in document order.
			CLornetroConntextDocHandler handler = new CLornetroConntextDocHandler(this);
			CXmlParser parser = new CXmlParser(handler);
			parser.parse(aXmlFlow);
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Lists the same settings as addDescrInSB, but puts the application host before the
			// connection host and has no VIP entry.
			aTB.appendDescr(LIB_ADXFOLDER, new string[]{getX3Folder()});
			aTB.appendDescr(LIB_ADXLANG, new string[]{getX3Language()});
			aTB.appendDescr(LIB_ADXDATE, new string[]{getX3Date()});
			aTB.appendDescr(LIB_ADXUSERID, new string[]{getX3UserId()});
			aTB.appendDescr(LIB_ADXPASS, new string[]{SHOWN_PASSWORD});
			aTB.appendDescr(LIB_ADXAPPSRVHOSTNAME, new string[]{getX3ServerAppliHostname()});
			aTB.appendDescr(LIB_ADXSRVHOSTNAME, new string[]{getX3ServerCnxHostname()});
			aTB.appendDescr(LIB_ADXSRVPORT, getX3ServerPort());
			aTB.appendDescr(LIB_OSUSERID, new string[]{getOSUserId()});
			aTB.appendDescr(LIB_OSPASS, new string[]{SHOWN_PASSWORD});
			aTB.appendDescr(LIB_ADXSESSIONWEIGHT, new string[]{CLornetroClient.sessionWeightToString(pX3SessionWeight)});
			return aTB;
		}

		public virtual void setX3ServerAppliHostname(string host)
		{
			if (host != null)
			{
				// A host that is empty or only whitespace is treated as null.
				host = String.instancehelper_trim(host);
				if (String.instancehelper_length(host) == 0)
				{
					host = null;
				}
			}
			if (pX3Folder != null)
			{
				// Only a folder with a host@ prefix is rewritten. For host "srv2", "srv1@SEED"
				// becomes "srv2@SEED"; for a null host it becomes "SEED". A folder without '@' is
				// left unchanged.
				string folderId = getX3FolderId();
				if (!String.instancehelper_equals(folderId, pX3Folder))
				{
					pX3Folder = host != null?(new StringBuilder()).append(host).append('@').append(folderId).toString():folderId;
				}
			}
			pX3ServerAppliHostname = host;
		}
	}

}
