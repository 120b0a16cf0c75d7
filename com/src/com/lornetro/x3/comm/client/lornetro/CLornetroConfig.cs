/*
 * Holds a client's connection and session settings as keyed parameters on top of CCommConfig, and
 * turns them into the strings the server side asks for. The constructors and getDefaultConfig
 * create the store. setConnectParams copies connection details from a CLornetroContext, and
 * setFrenchDefaultParams fills the locale keys. buildaAdxCtxParams packs selected keys into one
 * parameter string. getUiParamValue answers UI parameter ids from the same keys, splitting the
 * packed date format and turning "none" separators into empty strings. The session weight is
 * stored under session.weight and cached in pSessionWeight the first time isInteractiveSession
 * needs it.
 */
namespace com.lornetro.x3.comm.client.lornetro
{
	using com.lornetro.tracecli;
	using com.lornetro.util;
	using com.lornetro.x3.comm.util;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java.lang;
	using java.util;
	
	/// <summary>
	/// The four public constructors each set pSessionWeight to -1, which tells isInteractiveSession
	/// that the weight has not been read yet.
	/// </summary>
	[global::System.Serializable]
	public class CLornetroConfig:CCommConfig
	{
		public const string LORNETRO_HOST_KEY = "lornetro.host";
		public const string LORNETRO_OS_PASS_KEY = "lornetro.os.password";
		public const string LORNETRO_OS_USER_KEY = "lornetro.os.user";
		public const string LORNETRO_PORT_KEY = "lornetro.port";
		public const string LORNETRO_SSO_DATA = "lornetro.sso";
		/// <summary>
		/// buildaAdxCtxParams passes this value on under the name "internet".
		/// </summary>
		public const string LORNETRO_VIA_INTERNET_ON = "lornetro.internet";
		public const string LORNETRO_WORKFLOW_DATA = "lornetro.wkf";
		public const string CLIENT_HOME_PATH = "client.local.path";
		public const string CLIENT_REMOTEADDR = "remote.address";
		public const string CLIENT_WEBSRV_CNXID = "webserver.sid";
		public const string DATE_FORMAT_KEY = "date.format";
		public const string DATE_PIVOT_KEY = "date.pivot";
		public const string DEBUG_HOST = "lornetro.debug.host";
		public const string DEBUG_ON = "lornetro.debug.on";
		public const string DEBUG_PORT = "lornetro.debug.port";
		public const string HOUR_SYMBOL_MIN_KEY = "hour.symbol.minute";
		public const string INFO = "info";
		public const string INSTALL_PATCH_KEY = "install.patch";
		public const string INSTALL_VERSION_KEY = "install.version";
		public const string INSTALL_WEBVERSION_KEY = "installpatch";
		public const string INSTALL_VERSNUM_KEY = "install.versnum";
		private const long serialVersionUID = - 3530742558347485041L;
		public const string NUM_SYMBOL_DECIMAL_KEY = "num.symbol.decimal";
		public const string NUM_SYMBOL_THOUSAND_KEY = "num.symbol.thousand";
		public const string PARAM_USER_LANG = "user.lang";
		public const string SESSION_APPHOSTNAME = "session.apphostname";
		public const string SESSION_CNXHOSTNAME = "session.cnxhostname";
		public const string SESSION_COMPUTERNAME = "session.computername";
		public const string SESSION_LANGUAGE = "session.language";
		public const string SESSION_RUNTIME_TRACE_OPTIONS = "session.runtime.trace.options";
		public const string SESSION_USERNAME = "session.username";
		public const string SESSION_WEIGHT_KEY = "session.weight";
		public const string SESSION_X3FOLDER = "session.x3folder";
		public const string UI_1_SEPDATE = "SDate";
		public const string UI_1_SEPDECIMAL = "SDecimal";
		public const string UI_1_SHORTDATE = "SShortDate";
		public const string UI_1_STHOUSAND = "SThousand";
		public const string UI_1_USERNAME = "UserName";
		public const string UI_1_X3FILEVERSION = "X3FileVersion";
		public const string UI_1_X3VERSION = "X3Version";
		public const string UI_1_WEBVERSION = "WebVersion";
		public const string UI_APPHOSTNAME = "AppHostName";
		public const string UI_CNXHOSTNAME = "CnxHostName";
		public const string UI_COMPUTERNAME = "ComputerName";
		public const string UI_IDATE = "IDate";
		/// <summary>
		/// UI parameter ids in a fixed order, eleven in all, each answered by getUiParamValue;
		/// WebVersion is also answered there but is not in this list. UI_INFOIDS returns this same
		/// array, so a change made through it is seen by every caller.
		/// </summary>
		internal static string[] pUiInfoIds;
		public const string UI_NTLMUSER = "NtlmUser";
		public const string WITH_LOGICAL_ERR_DETAILS = "logicalerr.details.on";
		public const string WITH_NODE_COUNTER = "counter.node.on";
		private const string LIB_GETUIREPLY = "getUiParamValue";
		
		private const string LIB_PARAMID = "UiParamId";
		
		private const string LIB_PARAMVALUE = "value";
		
		internal const string REMOTE_SERVER_HOST = "runtimeHost";
		
		internal const string REMOTE_SERVER_ON = "runtimeOn";
		
		internal const string REMOTE_SERVER_PORT = "runtimePort";
		
		internal const string RUNTIME_HOST = "runtime.host";
		
		internal const string RUNTIME_ON = "runtime.on";
		
		internal const string RUNTIME_PORT = "runtime.port";
		
		internal const int RUNTIME_PORT_NOT_AVALABLE = 0;
		
		internal const string SEPDATE_DOT = ".";
		
		internal const string SEPDATE_MOINS = "-";
		
		internal const string SEPDATE_SLASH = "/";
		
		internal const string SYMBOL_DECIMAL = ",";
		
		internal const string SYMBOL_MIN = ":";
		
		internal const string SYMBOL_THOUSAND = ".";
		
		private const string UI_1_UNDEFINED_PARAM = " : undefined param";
		
		private const string UI_UNSUPPORTED_PARAM = " : unsupported param";

		// Short name under which the generated callers read UI_INFOIDS.
		internal static string[] an => pUiInfoIds;

		public static string[] UI_INFOIDS
		{
			[HideFromJava]
			get
			{
				return pUiInfoIds;
			}
			
		}
		
		/// <summary>
		/// Cached copy of session.weight, where -1 means not read yet. Once a non-negative value is
		/// cached, later writes to session.weight through the setters below are not seen by
		/// isInteractiveSession on this instance.
		/// </summary>
		internal int pSessionWeight;
		[LineNumberTable(222)]
		static CLornetroConfig()
		{
            CCommConfig.ol();
            pUiInfoIds = new string[]{UI_COMPUTERNAME, UI_1_USERNAME, UI_1_X3VERSION, UI_IDATE, UI_1_SHORTDATE, UI_1_SEPDATE, UI_1_SEPDECIMAL, UI_1_STHOUSAND, UI_APPHOSTNAME, UI_CNXHOSTNAME, UI_1_X3FILEVERSION};
		}
		/// <summary>
		/// Creates the config with the given tracer and applies initDefaultConfig before returning
		/// it, so the timeouts and protocol number are already set when the caller gets it.
		/// </summary>
		[LineNumberTable(new byte[]{
			159, 82, 98, 136, 135
		})]
		public static CLornetroConfig getDefaultConfig(ITracer aTracer)
		{
			CLornetroConfig lornetroConfig = new CLornetroConfig(aTracer);
			lornetroConfig.initDefaultConfig();
			return lornetroConfig;
		}

		/// <summary>
		/// Date format 11 is split by getUiParamIDATE and getUiParamSEPDATE: 11 / 10 gives IDate 1,
		/// and 11 % 10 gives 1, which selects "/" as the date separator. getUiParamPIVOTDATE
		/// returns the pivot year 1950. Minutes use ":", decimals ",", and thousands ".". The
		/// language goes in through setProperty, the rest through setParam.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 200, 162, 114, 111,
				114, 114, 114, 114
			})]
		public virtual void setFrenchDefaultParams()
		{
			setProperty(CLornetroConfig.SESSION_LANGUAGE, "FRA");
			setParam(CLornetroConfig.DATE_FORMAT_KEY, 11);
			setParam(CLornetroConfig.DATE_PIVOT_KEY, 1950);
			setParam(CLornetroConfig.HOUR_SYMBOL_MIN_KEY, CLornetroConfig.SYMBOL_MIN);
			setParam(CLornetroConfig.NUM_SYMBOL_DECIMAL_KEY, CLornetroConfig.SYMBOL_DECIMAL);
			setParam(CLornetroConfig.NUM_SYMBOL_THOUSAND_KEY, CLornetroConfig.SYMBOL_THOUSAND);
		}
		/// <summary>
		/// Uses the CTracerNull instance so that a config can be built without supplying a tracer.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 79, 130, 238, 58, 232,
				71
			})]
		public CLornetroConfig():base(com.lornetro.tracecli.CTracerNull.getInstance())
		{
			pSessionWeight = - 1;
		}
		
		/// <summary>
		/// Prefers session.language, which setConnectParams fills, and reads user.lang only when
		/// the first lookup gives null; an empty string is returned as it is.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 21, 98, 237, 71, 100,
				141
			})]
		public virtual string getSessionLang()
		{
			string language = getStrParam("session.language");
			if (language == null)
				language = getStrParam("user.lang");
			return language;
		}
		
		/// <summary>
		/// Appends each present key in a fixed order under the name extractSubKey gives it, so
		/// "remote.address" goes in as "address" and "lornetro.sso" as "sso". Absent keys are
		/// skipped.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 63, 98, 231, 69, 110, 115, 38, 230,
				69, 110, 115, 38, 198, 110, 115, 38, 166,
				110, 115, 38, 166, 110, 115, 38, 198, 110,
				115, 38, 166, 110, 115, 38, 134, 115, 38,
				198, 110, 109, 38, 230, 69
			})]
		public virtual string buildaAdxCtxParams()
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (containsKey("remote.address"))
				CStringFacilities.addInStringParams(stringBuilder, extractSubKey("remote.address"), getParam("remote.address"));
			if (containsKey("webserver.sid"))
				CStringFacilities.addInStringParams(stringBuilder, extractSubKey("webserver.sid"), getParam("webserver.sid"));
			if (containsKey("lornetro.internet"))
				CStringFacilities.addInStringParams(stringBuilder, extractSubKey("lornetro.internet"), getParam("lornetro.internet"));
			if (containsKey("lornetro.wkf"))
				CStringFacilities.addInStringParams(stringBuilder, extractSubKey("lornetro.wkf"), getParam("lornetro.wkf"));
			if (containsKey("lornetro.sso"))
				CStringFacilities.addInStringParams(stringBuilder, extractSubKey("lornetro.sso"), getParam("lornetro.sso"));
			if (containsKey("lornetro.debug.on"))
			{
				CStringFacilities.addInStringParams(stringBuilder, extractSubKey("lornetro.debug.on"), getParam("lornetro.debug.on"));
				// getBoolParam decides here, so a debug.on that is present but false is still
				// passed on, while the debug host and port are left out.
				if (getBoolParam("lornetro.debug.on"))
				{
					CStringFacilities.addInStringParams(stringBuilder, extractSubKey("lornetro.debug.host"), getParam("lornetro.debug.host"));
					CStringFacilities.addInStringParams(stringBuilder, extractSubKey("lornetro.debug.port"), getParam("lornetro.debug.port"));
				}
			}
			// "info" has no dot, so it is passed under its full name; extractSubKey would return
			// the same string.
			if (containsKey("info"))
				CStringFacilities.addInStringParams(stringBuilder, "info", getParam("info"));
			return stringBuilder.ToString();
		}
		
		/// <summary>
		/// The connect hostname is written twice, as lornetro.host and as session.cnxhostname, so
		/// the CnxHostName answer in getUiParamValue and the host key both hold it.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 209, 98, 147, 147, 147, 147,
				211, 147, 147, 147, 147, 147, 115
			})]
		internal virtual void setConnectParams(CLornetroContext aLornetroConnect)
		{
			setParam("lornetro.host", aLornetroConnect.getX3ServerCnxHostname());
			setParam("lornetro.port", aLornetroConnect.getX3ServerPort());
			setParam("lornetro.os.user", aLornetroConnect.getOSUserId());
			setParam("session.username", aLornetroConnect.getX3UserId());
			setParam("lornetro.os.password", aLornetroConnect.getOSPassword());
			setParam("session.language", aLornetroConnect.getX3Language());
			setParam("session.x3folder", aLornetroConnect.getX3Folder());
			setParam("session.cnxhostname", aLornetroConnect.getX3ServerCnxHostname());
			setParam("session.apphostname", aLornetroConnect.getX3ServerAppliHostname());
			// Writing session.weight here does not reset pSessionWeight, so a weight already
			// cached by isInteractiveSession stays in use.
			setParam("session.weight", aLornetroConnect.getX3SessionWeight());
			setParam("session.runtime.trace.options", aLornetroConnect.getX3RuntimeTraceOptions());
		}
		
		/// <summary>
		/// Joins install.versnum and install.patch with a dot; for example, versnum "5" and patch
		/// "3" give "5.3". getUiParamX3FILEVERSION differs only in reading install.version instead.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 253, 98, 105, 115, 106,
				115
			})]
		internal virtual string getUiParamTechnicalVersion()
		{
			StringBuilder stringbuffer = new StringBuilder(32);
			stringbuffer.append(getStrParam("install.versnum"));
			stringbuffer.append('.');
			stringbuffer.append(getStrParam("install.patch"));
			return stringbuffer.ToString();
		}
		/// <summary>
		/// Returns an empty string, not the stored host, while runtime.on is false.
		/// </summary>
		[LineNumberTable(427)]
		public virtual string getRuntimeActiveHost()
		{
			return !isRuntimeOn()?"":getRuntimeHost();
		}
		/// <summary>
		/// Gives 0, the same value as RUNTIME_PORT_NOT_AVALABLE, while the runtime is off;
		/// getRuntimePort also uses 0 as its default when reading runtime.port.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 32, 98, 105, 138
			})]
		protected internal virtual int getRuntimeActivePort()
		{
			if (isRuntimeOn())
				return getRuntimePort();
			return 0;
		}
		[LineNumberTable(733)]
		internal virtual bool isRuntimeOn()
		{
			return getBoolParam("runtime.on");
		}
		/// <summary>
		/// Reads session.weight only while the cached value is negative, then treats weights 11, 12
		/// and 31 as interactive. These are the values written by setSessionWebNative,
		/// setSessionWebNativeSecond and setSessionTerminal; 21 from setSessionWebService is not
		/// interactive.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 220, 162, 106, 178
			})]
		public virtual bool isInteractiveSession()
		{
			if (pSessionWeight < 0)
				pSessionWeight = getIntParam("session.weight");
			return pSessionWeight == 11 || pSessionWeight == 12 || pSessionWeight == 31;
		}
		
		/// <summary>
		/// Matches the id ignoring case and takes the first branch whose id matches and whose key,
		/// where one is checked, is present. An id that matches but whose key is absent falls
		/// through to the last branch, so "UserName" with no session.username gives "UserName :
		/// unsupported param".
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 245, 162, 135, 123, 120,
				116, 104, 120, 116, 104, 120,
				110, 115, 116, 104, 120, 110,
				115, 116, 104, 115, 116, 104,
				115, 116, 104, 120, 116, 104,
				117, 110, 112, 110, 144, 179,
				105, 211, 111, 109, 205, 119,
				110, 111, 205
			})]
		public virtual string getUiParamValue(string aUiParamKey)
		{
			StringBuilder stringbuffer = new StringBuilder();
			if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "ComputerName") && containsKey("session.computername"))
				stringbuffer.append(getStrParam("session.computername"));
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "UserName") && containsKey("session.username"))
				stringbuffer.append(getStrParam("session.username"));
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "X3Version") && containsKey("install.version"))
				stringbuffer.append(getStrParam("install.version"));
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "IDate"))
				stringbuffer.append(getUiParamIDATE());
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "SShortDate") && containsKey("date.format"))
				stringbuffer.append(getStrParam("date.format"));
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "SDate"))
				stringbuffer.append(getUiParamSEPDATE());
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "SDecimal") && containsKey("num.symbol.decimal"))
				stringbuffer.append(getUiParamSEPDECIMAL());
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "SThousand") && containsKey("num.symbol.thousand"))
				stringbuffer.append(getUiParamSEPTHOUSAND());
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "AppHostName") && containsKey("session.apphostname"))
				stringbuffer.append(getStrParam("session.apphostname"));
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "CnxHostName") && containsKey("session.cnxhostname"))
				stringbuffer.append(getStrParam("session.cnxhostname"));
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "X3FileVersion"))
				stringbuffer.append(getUiParamX3FILEVERSION());
			else if (java.lang.String.instancehelper_equalsIgnoreCase(aUiParamKey, "WebVersion"))
				stringbuffer.append(getUiParamWEBVERSION());
			else
				stringbuffer.append(aUiParamKey).append(" : unsupported param");
			// An empty result is replaced by a marker. For example, SDecimal stored as "none"
			// becomes "" in getUiParamSEPDECIMAL, so the call returns "SDecimal : undefined
			// param".
			if (stringbuffer.length() == 0)
				stringbuffer.append(aUiParamKey).append(" : undefined param");
			// The trace details are built only when level 5 passes the filter, so nothing is
			// formatted otherwise.
			if (pTracer.traceLevelFilter(5))
			{
				CTraceBuffer ctracebuffer = pTracer.popTraceBuffer();
				ctracebuffer.appendMethodName("getUiParamValue");
				ctracebuffer.appendDescr("UiParamId", new string[]{aUiParamKey});
				ctracebuffer.appendDescr("value", stringbuffer);
				pTracer.trace(this, 5, ctracebuffer);
				pTracer.popTraceBuffer();
			}
			return stringbuffer.ToString();
		}
		
		[LineNumberTable(new byte[]
			{
				159, 77, 98, 234, 51, 232,
				78
			})]
		public CLornetroConfig(ITracer aTracer):base(aTracer)
		{
			pSessionWeight = - 1;
		}
		
		/// <summary>
		/// Both timeouts are stored as the string "999000". The protocol number is changed only
		/// when it differs from 150068. A failure from setConfigProtocolNum that maps to a Java
		/// Exception is dropped, so the config is still returned; any other failure is rethrown.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 225, 98, 146, 210, 142,
				223, 4, 227, 61, 226, 69
			})]
		protected internal virtual void initDefaultConfig()
		{
			setProperty(TIMEOUT_SEQUENCE_KEY, "999000");
			setProperty(TIMEOUT_REPLY_KEY, "999000");
			if (150068 != getConfigProtocolNum())
			{
				try
				{
					setConfigProtocolNum(CCommConfig.ok);
				}
				catch (global::System.Exception exception2)
				{
					Exception exception = ByteCodeHelper.MapException<Exception>(exception2, ByteCodeHelper.MapFlags.None);
					if (exception == null)
						throw;
				}
			}
		}
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				159, 74, 98, 235, 39, 232,
				90
			})]
		public CLornetroConfig(ITracer aTracer, Properties aParams):base(aTracer, aParams)
		{
			pSessionWeight = - 1;
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
			{
				159, 71, 98, 235, 27, 232,
				102
			})]
		public CLornetroConfig(ITracer aTracer, string aParamString):base(aTracer, aParamString)
		{
			pSessionWeight = - 1;
		}
		
		[HideFromJava]
		protected CLornetroConfig(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b)
			: base(a, b)
		{
		}

		[LineNumberTable(386)]
		protected internal virtual string getAdxFolder()
		{
			return getStrParam("session.x3folder");
		}
		
		[LineNumberTable(394)]
		internal virtual string getAdxServerAppliHostname()
		{
			return getStrParam("session.apphostname");
		}
		
		[LineNumberTable(402)]
		internal virtual string getAdxServerAppliPort()
		{
			return getStrParam("lornetro.port");
		}
		
		[LineNumberTable(410)]
		internal virtual string getAdxServerOsPass()
		{
			return getStrParam("lornetro.os.password");
		}
		
		[LineNumberTable(418)]
		internal virtual string getAdxServerOsUser()
		{
			return getStrParam("lornetro.os.user");
		}
		[LineNumberTable(376)]
		protected internal virtual string extractSubKey(string aKey)
		{
			// Returns the part after the first dot. For example, "lornetro.debug.on" gives
			// "debug.on" and "remote.address" gives "address". A key with no dot comes back whole,
			// because indexOf returns -1 and -1 + 1 is 0.
			return java.lang.String.instancehelper_substring(aKey, java.lang.String.instancehelper_indexOf(aKey, 46) + 1);
		}
		
		[LineNumberTable(460)]
		protected internal virtual string getRuntimeHost()
		{
			return getParam("runtime.host");
		}
		
		[LineNumberTable(470)]
		internal virtual int getRuntimePort()
		{
			return getIntParam("runtime.port", 0);
		}
		
		/// <summary>
		/// Returns the tens part of date.format; for example, 23 gives 2.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 11, 98, 144
			})]
		public virtual int getUiParamIDATE()
		{
			return getIntParam("date.format") / 10;
		}
		
		/// <summary>
		/// Uses the units digit of date.format: 1 gives "/", 2 gives "-", 3 gives ".". Any other
		/// digit, 0 included, falls to "/". For 23 the separator is "-".
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 5, 66, 153, 151, 135, 167
			})]
		public virtual string getUiParamSEPDATE()
		{
			int dateFormat = getIntParam("date.format");
			switch (dateFormat % 10)
			{
				case 1:
				default:
					return "/";

				case 2:
					return "-";

				case 3:
					return ".";
			}
		}
		
		/// <summary>
		/// A stored "none" means no separator and comes back as an empty string; any other stored
		/// value is returned unchanged.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 1, 98, 141
			})]
		public virtual string getUiParamSEPDECIMAL()
		{
			string param = getParam("num.symbol.decimal");
			return java.lang.String.instancehelper_equals(param, "none") ? "" : param;
		}
		
		/// <summary>
		/// Works like getUiParamSEPDECIMAL, so a stored "none" makes SThousand come back as an
		/// empty string.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 255, 130, 141
			})]
		public virtual string getUiParamSEPTHOUSAND()
		{
			string param = getParam("num.symbol.thousand");
			return java.lang.String.instancehelper_equals(param, "none") ? "" : param;
		}
		
		/// <summary>
		/// Joins install.version and install.patch with a dot; this is what getUiParamValue returns
		/// for X3FileVersion.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 228, 130, 105, 115, 106,
				115
			})]
		internal virtual string getUiParamX3FILEVERSION()
		{
			StringBuilder stringbuffer = new StringBuilder(32);
			stringbuffer.append(getStrParam("install.version"));
			stringbuffer.append('.');
			stringbuffer.append(getStrParam("install.patch"));
			return stringbuffer.ToString();
		}
		
		/// <summary>
		/// Reads the key "installpatch", which is separate from the "install.patch" key used by the
		/// two version builders above.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 230, 130, 105, 115
			})]
		internal virtual string getUiParamWEBVERSION()
		{
			StringBuilder stringbuffer = new StringBuilder(32);
			stringbuffer.append(getStrParam("installpatch"));
			return stringbuffer.ToString();
		}
		
		[LineNumberTable(502)]
		public virtual int getSessionWeight()
		{
			return getIntParam("session.weight");
		}
		
		[LineNumberTable(534)]
		public virtual int getUiParamPIVOTDATE()
		{
			return getIntParam("date.pivot");
		}
		/// <summary>
		/// Only the presence of lornetro.wkf counts, whatever value it holds.
		/// </summary>
		[LineNumberTable(742)]
		public virtual bool isWorkFlowSession()
		{
			return containsKey("lornetro.wkf");
		}
		/// <summary>
		/// Weight 31 is one of the three values isInteractiveSession accepts as interactive.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 197, 162, 111
			})]
		public virtual void setSessionTerminal()
		{
			setParam("session.weight", 31);
		}
		[LineNumberTable(new byte[]
			{
				158, 195, 130, 111
			})]
		public virtual void setSessionWebNative()
		{
			setParam("session.weight", 11);
		}
		[LineNumberTable(new byte[]
			{
				158, 193, 98, 111
			})]
		public virtual void setSessionWebNativeSecond()
		{
			setParam("session.weight", 12);
		}
		/// <summary>
		/// Weight 21 is not among the values isInteractiveSession accepts, so a web service session
		/// counts as non-interactive.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 191, 66, 111
			})]
		public virtual void setSessionWebService()
		{
			setParam("session.weight", 21);
		}
		
		/// <summary>
		/// Any weight can be stored, but only 11, 12 and 31 count as interactive, and only if
		/// isInteractiveSession has not already cached a weight.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				158, 189, 98, 110
			})]
		public virtual void setSessionWeight(int aWeight)
		{
			setParam("session.weight", aWeight);
		}
		
	}
	
}
