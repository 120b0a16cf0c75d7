/*
 * Builds a trace configuration from XML and holds it as one optional server entry plus two tables
 * of file and channel entries keyed by id. The constructor uses the XML text it is given or, when
 * that is null, reads TraceServer.xml from the working directory, then runs CXmlParser with a
 * CTraceConfigSaxHandler that is given this instance. Read and parse failures are only traced, so
 * construction always returns and the tables may be partly filled or empty. The static
 * getConfigModel reads a resource bundled beside this class and returns it as a single string.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.trace
{
	/// <summary>
	/// Lookups return null for an unknown id, and adding an entry whose id is already stored
	/// replaces the earlier one, since both tables are plain Hashtables.
	/// </summary>
	[Signature("Ljava/lang/Object;Lcom/lornetro/tracecli/ITraceConfig;")]
	[SourceFile("CTraceConfig.java")]
	public class CTraceConfig : Object
	{
		/// <summary>
		/// Resource name resolved relative to this class's package by getResourceAsStream in
		/// getConfigModel.
		/// </summary>
		private const string TRACECONFIG_MODEL_ID = "CTraceConfig.xml.properties";

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/trace/CTraceConfigChanel;>;")]
		private Hashtable pChanels;

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/trace/CTraceConfigFile;>;")]
		private Hashtable pFiles;

		private ITracer pTracer;

		/// <summary>
		/// Joined to the user.dir system property only when the constructor receives no XML text.
		/// </summary>
		private string FILE_CONFIG;

		/// <summary>
		/// Stays null until setTraceConfigServer is called; setServerStorageFilePath and ToString
		/// both check for that.
		/// </summary>
		private CTraceConfigServer pServer;

		[LineNumberTable(new byte[]
		{
			159, 135, 162, 233, 53, 108, 104, 108, 236, 73,
			104, 115, 127, 1, 244, 69, 135, 108, 191, 10,
			116, 123, 149, 170, 111, 106, 105, 106, 255, 8,
			72, 227, 59, 163, 180
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceConfig(ITracer aTracer, string aXmlConfig)
		{
			this.FILE_CONFIG = "TraceServer.xml";
			this.pServer = null;
			this.pFiles = new Hashtable();
			this.pChanels = new Hashtable();
			this.pTracer = aTracer;
			// The trace line records only whether XML was passed, never its content.
			StringBuilder stringBuilder = new StringBuilder(64).append(".<init>\t");
			stringBuilder.append(" hasConfig=[").append(aXmlConfig != null).append(']');
			this.pTracer.trace(this, 1, stringBuilder.toString());
			try
			{
				if (aXmlConfig == null)
				{
					string userDir = java.lang.System.getProperty("user.dir");
					// With user.dir "/opt/app" on a Unix system this yields
					// "/opt/app/TraceServer.xml".
					string configFileName = new StringBuilder(64).append(userDir).append(File.separatorChar)
						.append(this.FILE_CONFIG)
						.toString();
					StringBuilder fileNameMessage = new StringBuilder(64).append(".<init>\t");
					fileNameMessage.append("ConfigFileName=[").append(configFileName).append(']');
					this.pTracer.trace(this, 1, fileNameMessage.toString());
					// getContent throws CException when the file cannot be read, which jumps to
					// the catch below and skips parsing.
					aXmlConfig = this.getContent(configFileName);
				}
				CTraceConfigSaxHandler cTraceConfigSaxHandler = new CTraceConfigSaxHandler(this.pTracer, this);
				CXmlParser cXmlParser = new CXmlParser(cTraceConfigSaxHandler);
				cXmlParser.parse(aXmlConfig);
				// Errors gathered by the handler become one CException, so they end in the same
				// catch as a failed file read.
				if (cTraceConfigSaxHandler.isExistError())
				{
					throw new CException(10, cTraceConfigSaxHandler.errorsToString());
				}
			}
			catch (System.Exception ex)
			{
				// The mapped exception is traced and then dropped; the object keeps whatever
				// entries were stored before the failure.
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.pTracer.trace(this, ".<init>\tERROR", e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 66, 136, 132, 108, 122, 244, 72
		})]
		[Throws(new string[]
		{
			"com.lornetro.trace.CException"
		})]
		private string getContent(string aFilePath)
		{
			string fileDataString = CTraceUtil.getFileDataString(aFilePath);
			// A null result from CTraceUtil is turned into a CException whose message names the
			// path.
			if (fileDataString == null)
			{
				StringBuilder stringBuilder = new StringBuilder(".getContent\t");
				stringBuilder.append("FilePath=[").append(aFilePath).append(']');
				throw new CException(10, stringBuilder.toString());
			}
			return fileDataString;
		}

		[LineNumberTable(119)]
		public virtual CTraceConfigServer getTraceConfigServer()
		{
			return this.pServer;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 162, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceConfig(ITracer aTracer) : this(aTracer, null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 162, 118, 136, 140, 137, 104, 100, 99,
			176, 159, 8, 131, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getConfigModel(ITracer aTracer)
		{
			try
			{
				// If the resource is absent, getResourceAsStream returns null and the
				// InputStreamReader constructor throws, which the catch below handles.
				InputStreamReader inputStreamReader = new InputStreamReader(ClassLiteral<CTraceConfig>.Value.getResourceAsStream(TRACECONFIG_MODEL_ID));
				BufferedReader bufferedReader = new BufferedReader(inputStreamReader);
				StringBuilder stringBuilder = new StringBuilder(16384);
				// ready() ends the loop once no input is buffered; a null from readLine also ends
				// it.
				while (bufferedReader.ready())
				{
					string line = bufferedReader.readLine();
					if (line == null)
					{
						break;
					}
					// readLine drops line ends and nothing is appended between lines, so the model
					// comes back as one line.
					stringBuilder.append(CTraceUtil.stripRightWhiteAndControl(line));
				}
				return stringBuilder.ToString();
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					// An exception that does not map is rethrown unchanged.
					throw;
				}
				aTracer.trace(ClassLiteral<CTraceConfig>.Value, "getConfigModel", e);
				// On failure the caller receives the exception text in place of the model, with
				// the same return type.
				return CException.eToString(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 119
		})]
		internal virtual void setServerStorageFilePath(string aStorageFilePath)
		{
			// With no server set, the path is silently ignored.
			if (this.pServer != null)
			{
				this.pServer.setPath(aStorageFilePath);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 162, 104
		})]
		public virtual void setTraceConfigServer(CTraceConfigServer aTraceConfigServer)
		{
			this.pServer = aTraceConfigServer;
		}

		[LineNumberTable(136)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceConfigFile getTraceConfigFile(string aFileId)
		{
			return (CTraceConfigFile)this.pFiles.get(aFileId);
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 98, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addTraceConfigFile(CTraceConfigFile aTraceConfigFile)
		{
			// The entry's own id becomes the key, so two files with the same id keep only the last
			// one added.
			this.pFiles.put(aTraceConfigFile.getId(), aTraceConfigFile);
		}

		[LineNumberTable(146)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceConfigChanel getTraceConfigChanel(string aChanelId)
		{
			return (CTraceConfigChanel)this.pChanels.get(aChanelId);
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 162, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addTraceConfigChanel(CTraceConfigChanel aTraceConfigChanel)
		{
			this.pChanels.put(aTraceConfigChanel.getId(), aTraceConfigChanel);
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 98, 135, 159, 5, 109, 109, 137, 159,
			2, 109, 109, 137, 191, 2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// With no server set, "null" is printed in its place.
			CTraceConfigServer cTraceConfigServer = this.getTraceConfigServer();
			stringBuilder.append("SERVER:\n").append((cTraceConfigServer == null) ? "null" : cTraceConfigServer.ToString()).append('\n');
			stringBuilder.append("FILES:\n");
			// Hashtable enumeration order is unspecified, so entries may print in a different
			// order from the XML.
			Enumeration enumeration = this.pFiles.elements();
			while (enumeration.hasMoreElements())
			{
				CTraceConfigFile cTraceConfigFile = (CTraceConfigFile)enumeration.nextElement();
				// ToString is virtual, so the cast does not change which override runs; file
				// entries print through the sized-element text.
				stringBuilder.append(((CTraceConfigElementSized)cTraceConfigFile).ToString()).append('\n');
			}
			stringBuilder.append("CHANELS:\n");
			enumeration = this.pChanels.elements();
			while (enumeration.hasMoreElements())
			{
				CTraceConfigChanel cTraceConfigChanel = (CTraceConfigChanel)enumeration.nextElement();
				stringBuilder.append(cTraceConfigChanel.ToString()).append('\n');
			}
			return stringBuilder.ToString();
		}
	}
}
