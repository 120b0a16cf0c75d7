/*
 * Loads and saves a key/value configuration as a text file of name=value lines, storing entries
 * through the inherited put and writing them back with the inherited toStringStored. A path can be
 * given per call, or kept by the two-argument constructor, which reads the file at once; the
 * parameterless read and save reuse it. Both file operations trace at level 9 and turn a mapped
 * failure into a CFacilitiesException carrying the path.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

#pragma warning disable 109, 1591

namespace com.lornetro.util
{
	[Serializable]
	public class CConfigFile : CConfig
	{
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void hg()
		{
		}

		private new const long serialVersionUID = 3257566196240298808L;

		/// <summary>
		/// Set only by the two-argument constructor in this class; it stays null after the
		/// one-argument constructor and is what read(), save() and getFilePath use.
		/// </summary>
		internal string pDestFilePath;

		[LineNumberTable(new byte[] {
			159, 126, 130, 144, 109, 109, 119, 112,
			237, 69, 136, 237, 69, 140, 104, 107,
			134, 108, 126, byte.MaxValue, 9, 71,
			227, 61, 131, 159, 31
		})]
		[Throws(new string[] {
			"com.lornetro.util.CFacilitiesException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void read(string aFilePath)
		{
			// The buffer popped from the tracer is pushed back after tracing, so pop and push must
			// stay paired; tracing runs outside the try, so its failures are not wrapped.
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("load");
				cTraceBuffer.appendDescr("FilePath", new string[1]
				{
					aFilePath
				});
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				string fileDataString = CFileFacilities.getFileDataString(aFilePath);
				// StringTokenizer skips empty tokens, so blank lines never reach the loop; a
				// trailing carriage return stays in the line and so in the value.
				java.util.StringTokenizer stringTokenizer = new java.util.StringTokenizer(fileDataString, "\n");
				while (stringTokenizer.hasMoreTokens())
				{
					string line = stringTokenizer.nextToken();
					int eqPos = java.lang.String.instancehelper_indexOf(line, 61);
					// A line without '=' gives -1 and one starting with '=' gives 0, so both are
					// skipped; nothing is trimmed. Example: "port=80" puts ("port", "80"), and
					// "port=" puts ("port", "").
					if (eqPos > 0)
					{
						put(java.lang.String.instancehelper_substring(line, 0, eqPos), ((eqPos >= java.lang.String.instancehelper_length(line) - 1) ? "" : java.lang.String.instancehelper_substring(line, eqPos + 1)));
					}
				}
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// If no Java exception maps from the caught one, it is rethrown unchanged;
				// otherwise it becomes code 103 with the path, including failures raised by put.
				if (mappedEx == null)
				{
					throw;
				}
				throw new CFacilitiesException(103, new java.lang.StringBuilder().append("can't read [").append(aFilePath).append("]\t").append(CException.eMiniInString(mappedEx)).toString());
			}
		}

		[LineNumberTable(new byte[] {
			159, 114, 162, 144, 109, 109, 119, 112,
			237, 69, byte.MaxValue, 5, 69, 227, 61, 130,
			159, 30
		})]
		[Throws(new string[] {
			"com.lornetro.util.CFacilitiesException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void save(string aFilePath)
		{
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("save");
				cTraceBuffer.appendDescr("FilePath", new string[1]
				{
					aFilePath
				});
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			try
			{
				CFileFacilities.putFileData(aFilePath, toStringStored());
			}
			catch (Exception ex)
			{
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				// Same wrapping as read, with code 104.
				throw new CFacilitiesException(104, new java.lang.StringBuilder().append("can't save [").append(aFilePath).append("]\t").append(CException.eMiniInString(mappedEx)).toString());
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 234, 58, 232, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConfigFile(com.lornetro.tracecli.ITracer aTracer)
			: base(aTracer)
		{
			pDestFilePath = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 234, 50, 232, 79, 104,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"com.lornetro.util.CFacilitiesException"
		})]
		public CConfigFile(com.lornetro.tracecli.ITracer aTracer, string aDestFilePath)
			: base(aTracer)
		{
			pDestFilePath = null;
			pDestFilePath = aDestFilePath;
			// Reading here means this constructor throws CFacilitiesException when the file can't
			// be read.
			read(pDestFilePath);
		}

		[LineNumberTable(50)]
		public virtual string getFilePath()
		{
			return pDestFilePath;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 98, 111
		})]
		[Throws(new string[] {
			"com.lornetro.util.CFacilitiesException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void read()
		{
			read(pDestFilePath);
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 130, 111
		})]
		[Throws(new string[] {
			"com.lornetro.util.CFacilitiesException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void save()
		{
			save(pDestFilePath);
		}

		[HideFromJava]
		static CConfigFile()
		{
			CConfig.hc();
		}

		[HideFromJava]
		protected CConfigFile(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
