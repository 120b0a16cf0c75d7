/*
 * Configuration type based on CCommConfig, serializable and with a deserialization constructor.
 * The constructors only pass their tracer and parameters to the base. Defaults are applied only
 * through getDefaultConfig, which calls initDefaultConfig. That sets both timeout keys to the
 * string "999000" and sets the protocol number to CCommConfig.ok unless it already equals 150068.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.tracecli;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.client.printsrv
{
	[Serializable]
	public class CX3ImpConfig : CCommConfig
	{
		
		/// <summary>
		/// Factory that returns a new config with the defaults from initDefaultConfig already
		/// applied; none of the constructors apply them.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 133, 162,
			136, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CX3ImpConfig getDefaultConfig(ITracer aTracer)
		{
			CX3ImpConfig b = new CX3ImpConfig(aTracer);
			b.initDefaultConfig();
			return b;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 124, 130,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ImpConfig(ITracer aTracer) : base(aTracer)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159, 130, 130, 114,
			178, 142, 191, 4,
			3, 194
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void initDefaultConfig()
		{
			// Both timeouts get the same value, stored as a string.
			setProperty(TIMEOUT_SEQUENCE_KEY, "999000");
			setProperty(TIMEOUT_REPLY_KEY, "999000");
			// The protocol number is set only when the current value differs from 150068.
			if (150068 != getConfigProtocolNum())
			{
				try
				{
					// Any java.lang.Exception from setConfigProtocolNum is caught and ignored, so
					// initDefaultConfig still returns normally.
					setConfigProtocolNum(CCommConfig.ok);
				}
				catch (java.lang.Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// Uses the CTracerNull instance when no tracer is given.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 162, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ImpConfig() : base(CTracerNull.getInstance())
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159, 122, 162,
			107
		})]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ImpConfig(ITracer aTracer, java.util.Properties aParams) : base(aTracer, aParams)
		{
		}
		
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 119, 66, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3ImpConfig(ITracer aTracer, string aParamString) : base(aTracer, aParamString)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void fq()
		{
		}
		
		public const string SESSION_LANGUAGE = "session.language";
		
		private const long serialVersionUID = 3257845480716318256L;

		/// <summary>
		/// Runs CCommConfig.ol once, before this class is first used.
		/// </summary>
		[HideFromJava]
		static CX3ImpConfig()
		{
			CCommConfig.ol();
		}

		/// <summary>
		/// Deserialization constructor that passes the serialized data straight to the base.
		/// </summary>
		[HideFromJava]
		protected CX3ImpConfig(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
