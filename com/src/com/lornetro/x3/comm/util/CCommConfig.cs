/*
 * Stores the client's connection settings as string parameters in the base configuration under the
 * x3server keys, with typed getters and setters converting on each access. The nested
 * SECURITY_MODE enumeration is stored by its constant name, read back ignoring case, and defaults
 * to NONE. The protocol number is validated through CCommProtocolNum before it is stored, and
 * reading it falls back to the static ok when it is absent. The socket tuning values required by
 * IConnConfig are read with the interface's defaults, so a configuration without those keys still
 * gives usable numbers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using IKVM.Attributes;
using ikvm.@internal;

namespace com.lornetro.x3.comm.util
{
	/// <summary>
	/// Settings shared by every client of an X3 server (host, port, OS login, security mode,
	/// time-outs and protocol number), kept as string params in the base config. The
	/// connection reads its socket settings from it through IConnConfig.
	/// </summary>
	[Serializable]
	[Implements(new string[] { "com.lornetro.x3.comm.protocol.IConnConfig" })]
	public class CCommConfig : CConfigBase, IConnConfig
	{
		[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/util/CCommConfig$SECURITY_MODE;>;")]
		[Serializable]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class SECURITY_MODE : global::java.lang.Enum
		{
			/// <summary>
			/// Backing fields om, oo, op and oq hold NONE, SSL, TLS and MUTUAL_TLS. The rest of
			/// this class refers to om directly for NONE.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SECURITY_MODE om;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SECURITY_MODE oo;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SECURITY_MODE op;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SECURITY_MODE oq;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static SECURITY_MODE[] allValues;

			[Signature("()V")]
			private SECURITY_MODE(string aEnumName, int aOrdinal)
				: base(aEnumName, aOrdinal)
			{
				GC.KeepAlive(this);
			}

			public static SECURITY_MODE[] values()
			{
				// Returns a copy, so callers cannot change the shared array that
				// getSecuredConnectionMode iterates.
				return (SECURITY_MODE[])allValues.Clone();
			}

			public static SECURITY_MODE valueOf(string name)
			{
				return (SECURITY_MODE)global::java.lang.Enum.valueOf(ClassLiteral<SECURITY_MODE>.Value, name);
			}

			static SECURITY_MODE()
			{
				// The order gives the ordinals: plain socket first, then the SSL, TLS and mutual
				// TLS launches (server ids 1xx, 2xx and 3xx).
				om = new SECURITY_MODE("NONE", 0);
				oo = new SECURITY_MODE("SSL", 1);
				op = new SECURITY_MODE("TLS", 2);
				oq = new SECURITY_MODE("MUTUAL_TLS", 3);
				allValues = new SECURITY_MODE[] { om, oo, op, oq };
			}

			/// <summary>
			/// The public properties return the same instances as the backing fields, so NONE and
			/// om are the same object.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SECURITY_MODE NONE
			{
				[HideFromJava]
				get
				{
					return om;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SECURITY_MODE SSL
			{
				[HideFromJava]
				get
				{
					return oo;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SECURITY_MODE TLS
			{
				[HideFromJava]
				get
				{
					return op;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SECURITY_MODE MUTUAL_TLS
			{
				[HideFromJava]
				get
				{
					return oq;
				}
			}

			/// <summary>
			/// Lists the four constants in the same order, so the numeric values match the ordinals
			/// 0 to 3.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				NONE,
				SSL,
				TLS,
				MUTUAL_TLS
			}
		}

		private const long serialVersionUID = 3258408426341873459L;

		public const string PROTOCOL_CURENT_VERSION = "150068";

		public const string HOST_KEY = "x3server.host";

		public const string PORT_KEY = "x3server.port";

		public const string OS_USER_KEY = "x3server.os.user";

		public const string OS_PASS_KEY = "x3server.os.password";

		public const string KERBEROS_KEY = "x3server.kerberos";

		public const string SECURITY_MODE_KEY = "x3server.security.mode";

		public const string PROTOCOL_NUM_KEY = "x3server.protocol.num";

		public const string REMOTE_PROTOCOL_NUM_KEY = "x3server.protocol.remote";

		public const string TIMEOUT_SEQUENCE_KEY = "x3server.timeout.sequence";

		public const string TIMEOUT_REPLY_KEY = "x3server.timeout.reply";

		// 120000 ms, that is two minutes, applied to both time-outs by setStandardTimeOuts.
		internal const long TIMEOUT_STANDARD = 120000L;

		internal const int PROTOCOL_NUM_TYPE_IN_ACKCALL = 150065;

		// The highest protocol number this client speaks.
		public static int ok;

		static CCommConfig()
		{
			ok = 150068;
		}

		[SpecialName]
		public static void ol()
		{
		}

		public CCommConfig(ITracer aTracer)
			: base(aTracer)
		{
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public CCommConfig(ITracer aTracer, global::java.util.Properties aParams)
			: base(aTracer, aParams)
		{
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public CCommConfig(ITracer aTracer, string aParamString)
			: base(aTracer, aParamString)
		{
		}

		/// <summary>
		/// Acknowledgement calls carry a type slot per parameter definition from protocol 150065
		/// on, the same limit as CCommClientBase.isTypeInAckCallDefs.
		/// </summary>
		public static bool isAckCallArgsWithType(int aProtocolNum)
		{
			// Example: 150068 gives true and 150064 gives false. 150065 itself is the first
			// protocol with typed slots.
			return aProtocolNum >= PROTOCOL_NUM_TYPE_IN_ACKCALL;
		}

		public virtual string getHost()
		{
			return getStrParam(HOST_KEY);
		}

		public virtual void setHost(string aHost)
		{
			setParam(HOST_KEY, aHost);
		}

		public virtual int getPort()
		{
			return getIntParam(PORT_KEY);
		}

		public virtual void setPort(int aPort)
		{
			setParam(PORT_KEY, aPort);
		}

		public virtual void setPort(string aPort)
		{
			// Takes the port as text and leaves parsing to setIntParam. The int overload above
			// stores the number directly.
			setIntParam(PORT_KEY, aPort);
		}

		public virtual string getOsUser()
		{
			return getStrParam(OS_USER_KEY);
		}

		public virtual void setOsUser(string aUser)
		{
			setParam(OS_USER_KEY, aUser);
		}

		public virtual string getOsPass()
		{
			return getStrParam(OS_PASS_KEY);
		}

		public virtual void setOsPass(string aPass)
		{
			setParam(OS_PASS_KEY, aPass);
		}

		public virtual void setEmptyOsPass()
		{
			// Stores an empty string, which isUnsecureOsUser treats as no password.
			setParam(OS_PASS_KEY, "");
		}

		/// <summary>
		/// An OS user without a password (empty or "none") cannot log on through a secured
		/// launch.
		/// </summary>
		public virtual bool isUnsecureOsUser()
		{
			string osPass = getOsPass();
			// Null, empty and the NO_PASSWORD marker are all treated alike. The comparison with
			// NO_PASSWORD is case-sensitive.
			return osPass == null || osPass.Length == 0 || global::java.lang.String.instancehelper_equals(osPass, NO_PASSWORD);
		}

		public virtual bool getKerberosMode()
		{
			return getBoolParam(KERBEROS_KEY);
		}

		public virtual void setKerberosMode(bool aKerberosMode)
		{
			setParam(KERBEROS_KEY, aKerberosMode);
		}

		/// <summary>
		/// The mode is stored under its constant name; an absent or unknown name gives NONE.
		/// </summary>
		public virtual SECURITY_MODE getSecuredConnectionMode()
		{
			// Example: a stored "tls" matches TLS because names are compared ignoring case, while
			// "tls1" matches nothing and falls through to NONE.
			string param = getStrParam(SECURITY_MODE_KEY);
			if (param != null)
			{
				SECURITY_MODE[] modes = SECURITY_MODE.values();
				for (int i = 0; i < modes.Length; i++)
				{
					if (global::java.lang.String.instancehelper_equalsIgnoreCase(modes[i].name(), param))
					{
						return modes[i];
					}
				}
			}
			return SECURITY_MODE.om;
		}

		public virtual void setSecuredConnectionMode(SECURITY_MODE aMode)
		{
			// Writes name(), for example "MUTUAL_TLS", which the getter above matches back.
			setParam(SECURITY_MODE_KEY, aMode.name());
		}

		public virtual void setUnSecureConnexion()
		{
			setSecuredConnectionMode(SECURITY_MODE.om);
		}

		public virtual long getTimeOutSequence()
		{
			return getLongParam(TIMEOUT_SEQUENCE_KEY);
		}

		public virtual void setTimeOutSequence(long aTimeOut)
		{
			setParam(TIMEOUT_SEQUENCE_KEY, aTimeOut);
		}

		public virtual long getTimeOutReply()
		{
			return getLongParam(TIMEOUT_REPLY_KEY);
		}

		public virtual void setTimeOutReply(long aTimeOut)
		{
			setParam(TIMEOUT_REPLY_KEY, aTimeOut);
		}

		// Sets both time-outs to TIMEOUT_STANDARD. The two time-out getters pass no default,
		// unlike the tuning getters below.
		public virtual void setStandardTimeOuts()
		{
			setTimeOutSequence(TIMEOUT_STANDARD);
			setTimeOutReply(TIMEOUT_STANDARD);
		}

		/// <summary>
		/// Without a stored number the client's own highest protocol is used.
		/// </summary>
		public virtual int getConfigProtocolNum()
		{
			// With no stored value this returns ok, which is 150068 unless ok has been reassigned.
			return getIntParam(PROTOCOL_NUM_KEY, ok);
		}

		/// <summary>
		/// The number is checked as CCommProtocolNum does (six digits, not above the client's
		/// highest protocol) before it is stored.
		/// </summary>
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual void setConfigProtocolNum(int aProtocolNum)
		{
			// The int is converted first, and the result goes to the string overload below, so
			// both setters store the value through the same parsing.
			setConfigProtocolNum(CCommProtocolNum.convertToProtocolNumSrv(pTracer, aProtocolNum));
		}

		/// <summary>
		/// Takes the server's text form ("150068", "15000D") or the plain number.
		/// </summary>
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public virtual void setConfigProtocolNum(string aProtocolNum)
		{
			// Parsing happens before setParam, so any exception from it leaves the stored number
			// unchanged.
			setParam(PROTOCOL_NUM_KEY, CCommProtocolNum.newFromProtocolNum(pTracer, aProtocolNum).getProtocolNum());
		}

		public virtual string getRemoteProtocolNum()
		{
			return getStrParam(REMOTE_PROTOCOL_NUM_KEY);
		}

		public virtual void setRemoteProtocolNum(string aRemoteProtocolNum)
		{
			setParam(REMOTE_PROTOCOL_NUM_KEY, aRemoteProtocolNum);
		}

		public virtual string getServerInfos()
		{
			// Example: host "srv", port 1801, user "u1" and mode TLS give "srv:1801 user=[u1]
			// mode=[TLS]". The port is boxed with Integer.valueOf for the %d format.
			return global::java.lang.String.format("%s:%d user=[%s] mode=[%s]", new object[]
			{
				getHost(),
				global::java.lang.Integer.valueOf(getPort()),
				getOsUser(),
				getSecuredConnectionMode().toString()
			});
		}

		public virtual float getSleepDurationMini()
		{
			// Each tuning value falls back to its IConnConfig default when the key is missing, so
			// these getters never depend on a setter having run.
			return getFloatParam(IConnConfig.X3CLI_SLEEP_MINI, IConnConfig.X3CLI_DEFAULT_SLEEPDURATION_MINI);
		}

		public virtual float getSleepDurationNoSeg()
		{
			return getFloatParam(IConnConfig.X3CLI_SLEEP_NOSEG, IConnConfig.X3CLI_DEFAULT_SLEEPDURATION_NOSEG);
		}

		public virtual float getSleepDurationOnErr()
		{
			return getFloatParam(IConnConfig.X3CLI_SLEEP_ONERR, IConnConfig.X3CLI_DEFAULT_SLEEPDURATION_ONERR);
		}

		public virtual int getReadSegDuration()
		{
			return getIntParam(IConnConfig.X3CLI_MAX_READSEG_DURATION, IConnConfig.X3CLI_DEFAULT_MAX_READSEG_DURATION);
		}

		public virtual int getMaxCycleAcceptedLengthErr()
		{
			return getIntParam(IConnConfig.X3CLI_MAX_CYCLE_ACCEPTED_LENERR, IConnConfig.X3CLI_DEFAULT_MAX_CYCLE_ACCEPTED_LENERR);
		}

		public virtual int getNbToleratedLengthErr()
		{
			return getIntParam(IConnConfig.X3CLI_NB_TOLERATED_LENERR, IConnConfig.X3CLI_DEFAULT_NB_TOLERATED_LENERR);
		}

		[HideFromJava]
		protected CCommConfig(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
