/*
 * Reads connection settings for a server from an XML document and turns them into a client context
 * plus two kinds of connection configuration. All reading happens in the constructor. It stores
 * the tracer and the document first, because every lookup goes through getConfigParam, which uses
 * both. It then copies required values into a new CLornetroContext and reads the secure flag,
 * session weight and optional protocol number with fallbacks. getLornetroConfig and
 * getSadfsqConfig build a fresh configuration on each call from that stored state. Both pass it
 * through setSpecificProtocolNum, so a configured protocol number is applied to either kind.
 */
using System;

using Console = System.Console;
using CLornetroConfig = com.lornetro.x3.comm.client.lornetro.CLornetroConfig;
using CLornetroContext = com.lornetro.x3.comm.client.lornetro.CLornetroContext;
using CCommConfig = com.lornetro.x3.comm.util.CCommConfig;
using CLDomDocument = com.lornetro.util.xml.CLDomDocument;
using CLDomNode = com.lornetro.util.xml.CLDomNode;
using CSadfsqConfig = com.lornetro.x3.comm.client.sadfsq.CSadfsqConfig;
using CStringFacilities = com.lornetro.util.CStringFacilities;
using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
using CTraceCli = com.lornetro.tracecli.CTraceCli;
using Environment = System.Environment;
using IKVM.Attributes;
using IKVM.Runtime;
using ITracer = com.lornetro.tracecli.ITracer;
using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
using Throwable = java.lang.Throwable;


namespace com.lornetro.testers.x3.clients
{
	internal class CTesterConfigLornetroClient : java.lang.Object
	{
		internal CLornetroContext pLornetroContext;

		internal ITracer pTracer;

		internal CLDomDocument pXmlDocument;

		/// <summary>
		/// Stays 21 unless the constructor reads a parseable integer at //x3server/session/weight.
		/// </summary>
		private int pSessionWeight = 21;

		/// <summary>
		/// Defaults to true, and only the constructor changes it.
		/// </summary>
		private bool pSecure = true;

		/// <summary>
		/// Null or empty means no protocol number was configured. In that case
		/// setSpecificProtocolNum leaves a configuration untouched.
		/// </summary>
		private string pConfigProtocolNum = null;

		[LineNumberTable(new byte[]{159, 68, 130, 143, 109, 109, 119, 111, 173}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private string getConfigParam(string aPath)
		{
		  // Traces the looked-up path at level 1. The trace buffer is taken from the tracer and
		  // handed back after use.
		  if (pTracer.traceLevelFilter(1))
		  {
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("getConfigParam");
				traceBuffer.appendDescr("aPath", aPath);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
		  }
		  // Has no fallback of its own: any exception raised by the lookup reaches the caller.
		  // This makes each direct call in the constructor a required setting.
		  return pXmlDocument.selectSingleNode(aPath).getTextValue();
		}

		[LineNumberTable(new byte[]{159, 87, 161, 67, 158, 130}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private bool getConfigBoolParam(string aPath, bool aDefaultValue)
		{
		  try
		  {
				// Any exception from the lookup yields aDefaultValue, but a present value never
				// does. Boolean.parseBoolean returns true only for "true" in any letter case, so
				// "yes" or "1" gives false, not the default.
				return getConfigBoolParam(aPath);
		  }
		  catch (Exception e)
		  {
				ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
		  }
		  return aDefaultValue;
		}

		[LineNumberTable(new byte[]{159, 91, 66, 158, 130}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private int getConfigIntParam(string aPath, int aDefaultValue)
		{
		  try
		  {
				// A missing node, or text that Integer.parseInt rejects such as "21.5" or "abc",
				// falls back to aDefaultValue. A value of "30" returns 30.
				return getConfigIntParam(aPath);
		  }
		  catch (Exception e)
		  {
				ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
		  }
		  return aDefaultValue;
		}

		[LineNumberTable(264), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private string getConfigParamOptional(string aPath)
		{
		  // Null is the fallback, which hasConfigProtocolNum treats as unset.
		  return getConfigParamOptional(aPath, null);
		}

		[LineNumberTable(new byte[]{159, 109, 66, 108, 104, 111, 109, 109, 119, 111, 141, 138}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private void setSpecificProtocolNum(CCommConfig aCommConfig)
		{
		  // With no configured number, the given configuration keeps whatever protocol number it
		  // already had.
		  if (hasConfigProtocolNum())
		  {
				string configProtNum = getConfigProtocolNum();
				if (pTracer.traceLevelFilter(1))
				{
					CTraceBuffer traceCli = pTracer.popTraceBuffer();
					traceCli.appendMethodName("setSpecificProtocolNum");
					traceCli.appendDescr("ProtocolNum", configProtNum);
					pTracer.trace(this, 1, traceCli);
					pTracer.pushTraceBuffer(traceCli);
				}
				aCommConfig.setConfigProtocolNum(configProtNum);
		  }
		}

		[LineNumberTable(105), MethodImpl]
		private bool hasConfigProtocolNum()
		{
		  // An empty string counts as unset, the same as null.
		  return pConfigProtocolNum != null && pConfigProtocolNum.Length > 0;
		}

		[LineNumberTable(191)]
		internal virtual string getConfigProtocolNum()
		{
		  return pConfigProtocolNum;
		}

		[LineNumberTable(60)]
		internal virtual bool isSecure()
		{
		  return pSecure;
		}

		[LineNumberTable(239), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private int getConfigIntParam(string aPath)
		{
		  return java.lang.Integer.parseInt(getConfigParam(aPath));
		}

		[LineNumberTable(252), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private bool getConfigBoolParam(string aPath)
		{
		  return java.lang.Boolean.parseBoolean(getConfigParam(aPath));
		}

		[LineNumberTable(new byte[]{159, 73, 130, 158, 130, 109, 109, 127, 1, 111, 109}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		private string getConfigParamOptional(string aPath, string aDefault)
		{
		  Exception exception;
		  try
		  {
				return getConfigParam(aPath);
		  }
		  catch (Exception e)
		  {
				exception = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
		  }
		  // Reached only when the lookup failed. The exception message is traced at level 1
		  // without the traceLevelFilter check that getConfigParam makes, and then the default is
		  // returned.
		  CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
		  traceBuffer.appendMethodName("getConfigParamOptional");
		  traceBuffer.appendText("Optional param [%s] reading  => [%s]", aPath, Throwable.instancehelper_getMessage(exception));
		  pTracer.trace(this, 1, traceBuffer);
		  pTracer.pushTraceBuffer(traceBuffer);
		  return aDefault;
		}

		[LineNumberTable(new byte[]{159, 125, 98, 233, 41, 169, 168, 232, 82, 104, 104, 140, 119, 151, 115, 119, 119, 119, 119, 119, 119, 145, 116, 142, 114}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		public CTesterConfigLornetroClient(ITracer aTracer, CLDomDocument aXmlDocument)
		{
		  pTracer = aTracer;
		  pXmlDocument = aXmlDocument;
		  pLornetroContext = new CLornetroContext();
		  // Host, port, OS credentials, folder, user, password and language are read without
		  // defaults. A document lacking any of them makes construction fail with the lookup's
		  // exception.
		  pLornetroContext.setX3ServerHostname(getConfigParam("//x3server/adxd/host"));
		  pLornetroContext.setX3ServerPort(getConfigParam("//x3server/adxd/port"));
		  // Secure stays true when the node is missing; getConfigBoolParam describes how a present
		  // value is read.
		  pSecure = getConfigBoolParam("//x3server/os/secure", true);
		  pLornetroContext.setOSUserId(getConfigParam("//x3server/os/user"));
		  pLornetroContext.setOSPassword(getConfigParam("//x3server/os/password"));
		  pLornetroContext.setX3Folder(getConfigParam("//x3server/x3/folder"));
		  pLornetroContext.setX3UserId(getConfigParam("//x3server/x3/user"));
		  pLornetroContext.setX3Password(getConfigParam("//x3server/x3/password"));
		  pLornetroContext.setX3Language(getConfigParam("//x3server/x3/lang"));
		  pLornetroContext.setX3Date(CStringFacilities.getValueTimeStringAAAAMMJJ());
		  // The weight is stored both in the field, for getSessionWeight, and in the context.
		  pSessionWeight = getConfigIntParam("//x3server/session/weight", 21);
		  pLornetroContext.setX3SessionWeight(pSessionWeight);
		  // This value is read last and is optional, so its absence never stops construction.
		  pConfigProtocolNum = getConfigParamOptional("//x3server/protocol/num");
		}

		[LineNumberTable(97)]
		public virtual CLornetroContext getLornetroContext()
		{
		  return pLornetroContext;
		}

		[LineNumberTable(new byte[]{159, 114, 162, 173, 135, 136}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		internal virtual CLornetroConfig getLornetroConfig()
		{
		  // Builds a new default configuration on each call. setSpecificProtocolNum runs after
		  // setFrenchDefaultParams, so a configured protocol number is the last value set.
		  CLornetroConfig lornetroConfig = CLornetroConfig.getDefaultConfig(pTracer);
		  lornetroConfig.setFrenchDefaultParams();
		  setSpecificProtocolNum(lornetroConfig);
		  return lornetroConfig;
		}

		[LineNumberTable(new byte[]{159, 105, 162, 210, 200, 135, 114, 178, 137, 201, 114, 178}), MethodImpl]
		[Throws(new string[]{"java.lang.Exception"})]
		internal virtual CSadfsqConfig getSadfsqConfig()
		{
		  CSadfsqConfig.ft();
		  CSadfsqConfig sadfsqConfig = new CSadfsqConfig(pTracer);
		  setSpecificProtocolNum(sadfsqConfig);
		  sadfsqConfig.setStandardTimeOuts();
		  // Host and port come from the context filled by the constructor, not from a second read
		  // of the document.
		  sadfsqConfig.setHost(pLornetroContext.getServerHostname());
		  sadfsqConfig.setPort(pLornetroContext.getX3ServerPort());
		  // Insecure mode skips the OS credentials. In secure mode, the user and password read
		  // from //x3server/os are passed on.
		  if (!isSecure())
				sadfsqConfig.setUnSecureConnexion();
		  else
		  {
				sadfsqConfig.setOsUser(pLornetroContext.getOSUserId());
				sadfsqConfig.setOsPass(pLornetroContext.getOSPassword());
		  }
		  return sadfsqConfig;
		}

		[LineNumberTable(184)]
		internal virtual int getSessionWeight()
		{
		  return pSessionWeight;
		}
	}
}
