/*
 * Holds the settings of the adxwhat trace channel as properties on a CCommConfig, under the three
 * key constants below. Each setter stores the given string unchanged through setProperty. Each
 * getter reads it back through the base class's typed readers as a boolean, a string or an int.
 * The constructors either start with no parameters or load them from a Properties object or a
 * parameter string, and the loading forms declare CCommException. Constructors given no tracer use
 * the shared CTracerNull instance.
 */
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using java.util;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.lornetro.x3.comm.client.adxwhat
{
	[Serializable]
	public class CAdxwhatConfig : CCommConfig
	{
		private const long serialVersionUID = 3545795494321469750L;

		/// <summary>
		/// The setters and getters repeat these key values as literals instead of using the
		/// constants, so changing a constant alone does not change what they read or write.
		/// </summary>
		public const string ADXWHAT_TRACE_CHANEL_ON_KEY = "x3client.adxwhat.trace.chanel.on";

		public const string ADXWHAT_TRACE_CHANEL_LEVEL_KEY = "x3client.adxwhat.trace.chanel.level";

		public const string ADXWHAT_TRACE_CHANEL_NAME_KEY = "x3client.adxwhat.trace.chanel.name";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 66, 106 })]
		public CAdxwhatConfig(ITracer aTracer)
			: base(aTracer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 112, 98, 110 })]
		public virtual void setTraceOn(string aValue)
		{
			// The value is kept as text here and only converted when getTraceOn reads it back
			// through getBoolParam.
			this.setProperty("x3client.adxwhat.trace.chanel.on", aValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 98, 110 })]
		public virtual void setTraceLevel(string aValue)
		{
			// The level is stored as a string and parsed back to an int by getTraceLevel through
			// getIntParam.
			this.setProperty("x3client.adxwhat.trace.chanel.level", aValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 114, 98, 110 })]
		public virtual void setTraceName(string aValue)
		{
			this.setProperty("x3client.adxwhat.trace.chanel.name", aValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(97)]
		public virtual bool getTraceOn()
		{
			return this.getBoolParam("x3client.adxwhat.trace.chanel.on");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(89)]
		public virtual string getTraceName()
		{
			return this.getStrParam("x3client.adxwhat.trace.chanel.name");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(81)]
		public virtual int getTraceLevel()
		{
			return this.getIntParam("x3client.adxwhat.trace.chanel.level");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 126, 66, 107 })]
		public CAdxwhatConfig(ITracer aTracer, Properties aParams)
			: base(aTracer, aParams)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 124, 98, 107 })]
		public CAdxwhatConfig(ITracer aTracer, string aParamString)
			: base(aTracer, aParamString)
		{
		}

		/// <summary>
		/// Uses the shared null tracer so that a configuration can be built without a tracer at
		/// hand.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 162, 110 })]
		public CAdxwhatConfig()
			: base(CTracerNull.getInstance())
		{
		}

		/// <summary>
		/// Loads parameters from a string with the null tracer and declares CCommException from the
		/// base constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 129, 98, 111 })]
		public CAdxwhatConfig(string aParamString)
			: base(CTracerNull.getInstance(), aParamString)
		{
		}

		/// <summary>
		/// Deserialization constructor: it passes the serialized state to the base class and adds
		/// no fields of its own.
		/// </summary>
		[HideFromJava]
		protected CAdxwhatConfig(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
