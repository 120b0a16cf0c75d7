/*
 * Holds the retry rules for failed pool requests as one process-wide instance.
 * initPoolRequestConfigTry builds it from configuration, and getPoolRequestConfigTry hands it out,
 * returning null before the first build. The rules are a JSON object whose keys are error patterns
 * and whose values are retry limits. A value of "default" is replaced by the configured default
 * limit. If reading the rules fails, a built-in set of three rules is used instead.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public class CPoolRequestTryConfig : java.lang.Object
	{
		/// <summary>
		/// Replaced on each call to initPoolRequestConfigTry; each controller takes whatever
		/// instance is current when it is constructed.
		/// </summary>
		private static CPoolRequestTryConfig sConfigTry;

		private static string PARAMETER_ERR;

		private static string PARAMETER_MAX;

		private static string DEFAULT;

		private int pDefaultMaxRetry;

		private com.lornetro.util.json.JSONObject pJSon;

		private com.lornetro.util.IFormatedLog pLogger;

		[LineNumberTable(new byte[]
		{
			159,
			119,
			98,
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void initPoolRequestConfigTry(com.lornetro.util.IFormatedLog aLogger, com.lornetro.util.CConfigBase aConfig)
		{
			CPoolRequestTryConfig.sConfigTry = new CPoolRequestTryConfig(aLogger, aConfig);
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			104
		})]
		public virtual void setDefaultMaxRetry(int aDefaultMax)
		{
			this.pDefaultMaxRetry = aDefaultMax;
		}

		[LineNumberTable(33)]
		public virtual int getDefaultMaxRetry()
		{
			return this.pDefaultMaxRetry;
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			130,
			135,
			114,
			114,
			223,
			5,
			3,
			98,
			159,
			8
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private com.lornetro.util.json.JSONObject newDefaultConfigSecure()
		{
			// Built only when reading the configured rules fails. If a rule cannot be added, the
			// failure is logged and the partly filled object is still returned.
			com.lornetro.util.json.JSONObject jSONObject = new com.lornetro.util.json.JSONObject();
			try
			{
				jSONObject.accumulate("100", "8");
				jSONObject.accumulate("8", "2");
				jSONObject.accumulate("SocketException", "8");
			}
			catch (Exception jex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(jex, ByteCodeHelper.MapFlags.None);
				this.pLogger.logLine(this, "CREATE DEFAULT JSON CONFIG", new com.lornetro.util.CException(-1, "Unable to add rule.", new object[]
				{
					e
				}));
			}
			return jSONObject;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			98,
			233,
			39,
			136,
			232,
			88,
			104,
			178,
			178,
			127,
			7,
			121,
			148,
			216,
			227,
			61,
			99,
			127,
			9,
			141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CPoolRequestTryConfig(com.lornetro.util.IFormatedLog aLogger, com.lornetro.util.CConfigBase aConfig)
		{
			// The default limit is read before the JSON rules because the loop below substitutes
			// it for "default" values. For example, with a default of 5,
			// {"SocketException":"default"} becomes {"SocketException":5}.
			this.pDefaultMaxRetry = -1;
			this.pJSon = null;
			this.pLogger = aLogger;
			this.setDefaultMaxRetry(aConfig.getIntParam(CPoolRequestTryConfig.PARAMETER_MAX));
			try
			{
				this.pJSon = aConfig.getJSonParam(CPoolRequestTryConfig.PARAMETER_ERR);
				java.util.Iterator iterator = this.pJSon.keySet().iterator();
				while (iterator.hasNext())
				{
					string key = (string)iterator.next();
					if (object.Equals(this.pJSon.get(key), CPoolRequestTryConfig.DEFAULT))
					{
						this.pJSon.put(key, this.getDefaultMaxRetry());
					}
				}
			}
			catch (Exception jex)
			{
				// Only failures that map to java.lang.Exception are logged and answered with the
				// built-in rules; any other exception is rethrown. A failure partway through the
				// loop discards the partly read rules, because pJSon is replaced wholesale.
				java.lang.Exception jex3 = ByteCodeHelper.MapException<java.lang.Exception>(jex, ByteCodeHelper.MapFlags.None);
				if (jex3 == null)
				{
					throw;
				}
				this.pLogger.logLine(this, "LECTURE JSON CONFIG", new com.lornetro.util.CException(-1, "can't initialize CPoolRequestConfigTry", new object[]
				{
					jex3
				}));
				this.pJSon = this.newDefaultConfigSecure();
			}
		}

		[LineNumberTable(37)]
		public virtual com.lornetro.util.json.JSONObject getJSonObject()
		{
			return this.pJSon;
		}

		[LineNumberTable(98)]
		internal static CPoolRequestTryConfig getPoolRequestConfigTry()
		{
			return CPoolRequestTryConfig.sConfigTry;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			135,
			139,
			139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static CPoolRequestTryConfig()
		{
			CPoolRequestTryConfig.sConfigTry = null;
			// Names of the two configuration parameters the constructor reads, and the marker
			// value that asks for the default limit.
			CPoolRequestTryConfig.PARAMETER_ERR = "socket.err.retry";
			CPoolRequestTryConfig.PARAMETER_MAX = "socket.err.default.maxretry";
			CPoolRequestTryConfig.DEFAULT = "default";
		}
	}
}
