/*
 * Wraps the inherited configuration store with typed accessors for the file-access client, where
 * each getter or setter reads or writes one fixed property key. The old and new buffer-size
 * setters and the Min/Max shortcuts all write the same key, so whichever runs last wins, and
 * getBufferSize and getFileGetBufferSize read that same value back. Trace on, level and name are
 * stored as text. Constructors that take no tracer pass the shared null tracer to the base class.
 */
using System;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using com.lornetro.tracecli;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.sadfsq
{
	[Serializable]
	public class CSadfsqConfig : CCommConfig
	{
		private const long serialVersionUID = 3617854166346051633L;

		/// <summary>
		/// The methods below repeat these key strings as literals instead of using the constants,
		/// so changing a constant's value alone does not change what they read or write.
		/// </summary>
		public const string SADFSQ_TRACE_CHANEL_ON_KEY = "x3client.sadfsq.trace.chanel.on";

		public const string SADFSQ_TRACE_CHANEL_LEVEL_KEY = "x3client.sadfsq.trace.chanel.level";

		public const string SADFSQ_TRACE_CHANEL_NAME_KEY = "x3client.sadfsq.trace.chanel.name";

		public const string SADFSQ_GETFILE_BUFFER_SIZE = "x3client.sadfsq.getfile.buffer.size";

		/// <summary>
		/// Read by getSessionLang to pick the language for a session.
		/// </summary>
		public const string PARAM_USER_LANG = "user.lang";

		[LineNumberTable(new byte[] { 159, 129, 66, 106 })]
		public CSadfsqConfig(ITracer aTracer) : base(aTracer)
		{
		}

		[LineNumberTable(new byte[] { 159, 81, 129, 67, 124 })]
		public virtual void setTraceOn(bool aTraceOn)
		{
			// The flag is stored as the text on or off, so setTraceOn(true) leaves the same value
			// as setTraceOn("on").
			string traceValue;
			if (aTraceOn)
			{
				traceValue = "on";
			}
			else
			{
				traceValue = "off";
			}
			setProperty("x3client.sadfsq.trace.chanel.on", traceValue);
		}

		[LineNumberTable(new byte[] { 159, 102, 162, 237, 70, 132, 135 })]
		public virtual string getSessionLang()
		{
			string lang = getStrParam("user.lang");
			// An unset language falls back to FRA; any other value is returned as is.
			if (lang == null)
			{
				return "FRA";
			}
			return lang;
		}

		[LineNumberTable(199)]
		public virtual bool getTraceOn()
		{
			return getBoolParam("x3client.sadfsq.trace.chanel.on");
		}

		[LineNumberTable(new byte[] { 159, 121, 66, 107 })]
		public CSadfsqConfig(ITracer aTracer, Properties aParams) : base(aTracer, aParams)
		{
		}

		[LineNumberTable(new byte[] { 159, 124, 98, 107 })]
		public CSadfsqConfig(ITracer aTracer, string aParamString) : base(aTracer, aParamString)
		{
		}

		[LineNumberTable(130)]
		internal virtual int getBufferSize()
		{
			return getIntParam("x3client.sadfsq.getfile.buffer.size");
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 112, 98, 110 })]
		public virtual void setFileGetBufferSize(int aSize)
		{
			// Writes the same key as setBufferSize, so the two setters overwrite each other.
			setParam("x3client.sadfsq.getfile.buffer.size", aSize);
		}

		[LineNumberTable(new byte[] { 159, 105, 162, 110 })]
		public virtual void setBufferSize(int aSize)
		{
			setParam("x3client.sadfsq.getfile.buffer.size", aSize);
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 83, 130, 110 })]
		public virtual void setTraceName(string aName)
		{
			setProperty("x3client.sadfsq.trace.chanel.name", aName);
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 90, 66, 115 })]
		public virtual void setTraceLevel(int aValue)
		{
			// The level is converted to decimal text, so setTraceLevel(5) stores the same value as
			// setTraceLevel("5").
			setProperty("x3client.sadfsq.trace.chanel.level", java.lang.String.valueOf(aValue));
		}

		/// <summary>
		/// Without a tracer argument the shared null tracer is passed on.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 131, 162, 110 })]
		public CSadfsqConfig() : base(CTracerNull.getInstance())
		{
		}

		[LineNumberTable(new byte[] { 159, 127, 130, 111 })]
		public CSadfsqConfig(string aParamString) : base(CTracerNull.getInstance(), aParamString)
		{
		}

		[Obsolete]
		[LineNumberTable(94)]
		internal virtual int getFileGetBufferSize()
		{
			return getIntParam("x3client.sadfsq.getfile.buffer.size");
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 117, 162, 110 })]
		public virtual void setFileGetBufferSizeMin()
		{
			// Writes the same value setBufferSizeMin writes, reached through the older setter.
			setFileGetBufferSize(4096);
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 114, 66, 110 })]
		public virtual void setFileGetBufferSizeMax()
		{
			setFileGetBufferSize(124928);
		}

		[LineNumberTable(new byte[] { 159, 108, 98, 110 })]
		public virtual void setBufferSizeMin()
		{
			setBufferSize(4096);
		}

		[LineNumberTable(new byte[] { 159, 106, 66, 110 })]
		public virtual void setBufferSizeMax()
		{
			setBufferSize(124928);
		}

		[Obsolete]
		[LineNumberTable(182)]
		public virtual int getTraceLevel()
		{
			return getIntParam("x3client.sadfsq.trace.chanel.level");
		}

		[Obsolete]
		[LineNumberTable(191)]
		public virtual string getTraceName()
		{
			return getStrParam("x3client.sadfsq.trace.chanel.name");
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 88, 129, 67, 104, 104, 106 })]
		public virtual void setTrace(bool aTraceOn, string aName, int aLevel)
		{
			// Replaces the on, name and level keys one after another.
			setTraceOn(aTraceOn);
			setTraceName(aName);
			setTraceLevel(aLevel);
		}

		[Obsolete]
		[LineNumberTable(new byte[] { 159, 85, 98, 110 })]
		public virtual void setTraceLevel(string aLevel)
		{
			setProperty("x3client.sadfsq.trace.chanel.level", aLevel);
		}

		[LineNumberTable(new byte[] { 159, 79, 130, 110 })]
		public virtual void setTraceOn(string aValue)
		{
			setProperty("x3client.sadfsq.trace.chanel.on", aValue);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static void ft()
		{
		}

		/// <summary>
		/// Lets serialization rebuild the object; restoring state is left entirely to the base
		/// class.
		/// </summary>
		[HideFromJava]
		protected CSadfsqConfig(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
