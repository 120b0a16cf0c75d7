/*
 * Console-tester command handlers for a print-server client, plus helpers that parse tokens, read
 * configuration, expand script includes and marshal function arguments. The handlers share the
 * pX3ImpClient connection and the pX3ImpConfigDocument loaded by the conf command. Create opens
 * the connection, and destroy or a failed connect clears it. The other handlers report "no
 * connection opened" while pX3ImpClient is null. Each handler builds a placeholder reply, replaces
 * it with the client's reply or marks it NOTOK on a Java exception, then prints it and traces it
 * at level 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.lornetro.testers.x3.clients
{
	public partial class CTesterX3Clients : com.lornetro.util.tester.CConsoleTester, com.lornetro.x3.comm.protocol.ISegmentListner
	{
		/// <summary>
		/// Reads up to four tokens in the order volume, directory, file name, extension. A token
		/// starting with '-' counts as absent (null), so "-" can skip a position. For example,
		/// "testB - - -" gives a null volume, and the testB branch then fills the directory, file
		/// name and extension with fixed values.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private com.lornetro.x3.comm.client.sadfsq.CSadFsqFile buildSadfsq(java.util.StringTokenizer aST)
		{
			string volume = null;
			if (aST.hasMoreTokens())
			{
				volume = aST.nextToken();
			}
			if (volume != null && volume.Length > 0)
			{
				if (volume[0] == '-')
				{
					volume = null;
				}
			}
			string directory = null;
			if (aST.hasMoreTokens())
			{
				directory = aST.nextToken();
			}
			if (directory != null && directory.Length > 0)
			{
				if (directory[0] == '-')
				{
					directory = null;
				}
			}
			// With volume "path" (any case), only the directory is used, and the tokens after it
			// are left unread in aST.
			if (volume != null && volume.Equals("path", StringComparison.OrdinalIgnoreCase))
			{
				return new com.lornetro.x3.comm.client.sadfsq.CSadFsqFile(directory);
			}
			string fileName = null;
			if (aST.hasMoreTokens())
			{
				fileName = aST.nextToken();
			}
			if (fileName != null && fileName.Length > 0)
			{
				if (fileName[0] == '-')
				{
					fileName = null;
				}
			}
			string extension = null;
			if (aST.hasMoreTokens())
			{
				extension = aST.nextToken();
			}
			if (extension != null && extension.Length > 0)
			{
				if (extension[0] == '-')
				{
					extension = null;
				}
			}
			// The testA, testB and testC presets overwrite all four parts, whatever tokens were
			// given for them.
			if (volume != null && volume.Equals("testA", StringComparison.OrdinalIgnoreCase))
			{
				volume = "X3_PUB";
				directory = "SUPERV/GEN/ALL/WEBS";
				fileName = "QLFWSADD";
				extension = "xml";
			}
			else if (volume != null && volume.Equals("testB", StringComparison.OrdinalIgnoreCase))
			{
				volume = null;
				directory = "tmp/";
				fileName = "cre_apl_TST140";
				extension = "log";
			}
			else if (volume != null && volume.Equals("testC", StringComparison.OrdinalIgnoreCase))
			{
				volume = "X3_PUB";
				directory = "SUPERV/GEN/FRA/FENW";
				fileName = "WIMBIPP1";
				extension = "xml";
			}
			return new com.lornetro.x3.comm.client.sadfsq.CSadFsqFile(volume, directory, fileName, extension);
		}

		/// <summary>
		/// Tries the config file first and the resource second, returning the first that reads. If
		/// neither reads, the file error is thrown in preference to the resource error.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private string readConfig(string aFolder, string aFileName)
		{
			global::java.lang.Exception fileException = null;
			string result;
			try
			{
				result = readConfigFile(aFolder, aFileName);
				return result;
			}
			catch (global::System.Exception ex)
			{
				// A null mapping means the exception is not a java.lang.Exception, so it is
				// rethrown as is and the resource fallback is not tried.
				global::java.lang.Exception mapped = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				fileException = mapped;
			}
			global::java.lang.Exception resourceException;
			try
			{
				result = readConfigResource(aFolder, aFileName);
				return result;
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception mapped = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				resourceException = mapped;
			}
			throw (fileException == null) ? resourceException : fileException;
		}

		/// <summary>
		/// Names that are empty or not numeric pass through unchanged. A numeric name such as "2"
		/// selects entry 2 of listJs() and returns that file's name.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private string buildScriptName(string aString)
		{
			if ((aString == null || aString.Length == 0) || !isScriptNameNumeric(aString))
			{
				return aString;
			}
			int scriptIndex = global::java.lang.Integer.parseInt(aString);
			addLineDescr("Def index", global::java.lang.String.valueOf(scriptIndex));
			java.util.List scriptFiles = listJs();
			return ((java.io.File)scriptFiles.get(scriptIndex)).getName();
		}

		/// <summary>
		/// Reads a script from the scripts config folder and replaces each include tag with the
		/// fully expanded text of the named script, recursing through loadJs.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private string loadJs(string aScriptName)
		{
			addLine(new global::java.lang.StringBuilder().append("loadJs (").append(aScriptName).append("): begin")
				.toString());
			com.lornetro.util.CXFileText scriptFile = new com.lornetro.util.CXFileText(getSubConfigPath(getScriptsFolderName()), aScriptName);
			addLineDescr("ScriptFilePath", scriptFile.getAbsolutePath());
			string script = scriptFile.readAll();
			int includePos = script.IndexOf(INCLUDE_START, StringComparison.Ordinal);
			while (includePos > -1)
			{
				string includeTag = getIncludeTag(script, includePos);
				addLineDescr("IncludeTag", includeTag);
				string includeName = getIncludeName(script, includePos);
				addLineDescr("IncludeName", includeName);
				// The included text is wrapped so that a block comment is closed before it and
				// reopened after it.
				global::java.lang.StringBuilder replacement = new global::java.lang.StringBuilder();
				replacement.append(" -- */\n");
				replacement.append(loadJs(includeName));
				replacement.append("\n/* -- ");
				// Every occurrence of the same tag is replaced at once. The search then restarts
				// from the beginning of the new text, so the loop ends only when no INCLUDE_START
				// remains.
				script = com.lornetro.util.CXStringUtils.strReplaceAll(script, includeTag, replacement.toString());
				includePos = script.IndexOf(INCLUDE_START, StringComparison.Ordinal);
			}
			return script;
		}

		/// <summary>
		/// Loads the import config document that displayX3ImpCreate later reads. It uses the
		/// default file name unless a token names another file.
		/// </summary>
		private void displayX3ImpConfig(java.util.StringTokenizer aST)
		{
			addLine(1, "conf START");
			try
			{
				string configFileName = "astragale_14i.xml";
				if (aST.hasMoreTokens())
				{
					configFileName = aST.nextToken();
				}
				pX3ImpConfigDocument = loadConfig("configsx3imp", configFileName);
				addLine(1, "load document ok");
				// In auto-exec mode no prompt is shown on success. A failure always prompts with
				// the exception text.
				if (!pExecAuto)
				{
					addLineAndPrompt(1, "conf END OK");
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception exception = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				addLineAndPrompt(1, new global::java.lang.StringBuilder().append("conf END NOTOK\n").append(com.lornetro.util.CException.eInString(exception)).toString());
			}
		}

		/// <summary>
		/// Opens the print-server connection. It loads the default config document if the conf
		/// command has not run. An existing live connection is left untouched and reported NOTOK.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual void displayX3ImpCreate(java.util.StringTokenizer aST)
		{
			addLine(1, "imp create START");
			com.lornetro.x3.comm.client.printsrv.CX3ImpReply reply = new com.lornetro.x3.comm.client.printsrv.CX3ImpReply(pTracer, 1, "LOC_CONNECT");
			if (pX3ImpClient != null && pX3ImpClient.isServerConnected())
			{
				reply.setStatusNOTOK(new global::java.lang.Exception("connection already opened"));
			}
			else
			{
				if (pX3ImpConfigDocument == null)
				{
					pX3ImpConfigDocument = loadConfig("configsx3imp", "astragale_14i.xml");
				}
				CTesterConfigX3ImpClient testerConfig = new CTesterConfigX3ImpClient(pTracer, pX3ImpConfigDocument);
				com.lornetro.x3.comm.client.printsrv.CX3ImpContext x3ImpContext = testerConfig.getX3ImpContext();
				addLine(1, new global::java.lang.StringBuilder().append("X3ImpContext").append(x3ImpContext.toStringDescr()).toString());
				com.lornetro.x3.comm.client.printsrv.CX3ImpConfig defaultConfig = com.lornetro.x3.comm.client.printsrv.CX3ImpConfig.getDefaultConfig(pTracer);
				// The language from the context is copied into the default config before the
				// client is created from that config.
				defaultConfig.setProperty("session.language", x3ImpContext.getLanguage());
				addLine(1, new global::java.lang.StringBuilder().append("X3ImpConfig").append(defaultConfig.toStringDescr()).toString());
				pX3ImpClient = new com.lornetro.x3.comm.client.printsrv.CX3impClient(pTracer, defaultConfig);
				reply = pX3ImpClient.connect(x3ImpContext);
				if (!reply.isOk())
				{
					// Dropping a client that failed to connect lets the next create retry, and
					// makes the other commands report "no connection opened".
					pX3ImpClient = null;
				}
			}
			addLine(1, reply.toStringDescr());
			if (pTracer.traceLevelFilter(1))
			{
				// The trace buffer is taken from the tracer and pushed back after use. The same
				// pop, trace, push pairing is repeated in each handler below.
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("displayX3ImpCreate");
				traceBuffer.append("REPLY\n");
				reply.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Closes the connection and forgets the client.
		/// </summary>
		internal virtual void displayX3ImpDestroy(java.util.StringTokenizer aST)
		{
			addLine(1, "imp destroy START");
			pTracer.trace(this, 9, ".displayX3ImpDestroy\t");
			com.lornetro.x3.comm.client.printsrv.CX3ImpReply reply = new com.lornetro.x3.comm.client.printsrv.CX3ImpReply(pTracer, 1075, "SRV_FIN_APPL");
			if (pX3ImpClient == null)
			{
				reply.setStatusNOTOK(new global::java.lang.Exception("no connection opened"));
			}
			else
			{
				try
				{
					// If deconnect throws a non-Java exception, that exception is rethrown before
					// the client field is cleared.
					reply = pX3ImpClient.deconnect();
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (exception == null)
					{
						throw;
					}
					pTracer.trace(this, ".displayLornetroDestroy", exception);
					reply.setStatusNOTOK(exception);
				}
				// The client is cleared even when deconnect threw a Java exception, so a later
				// create starts fresh.
				pX3ImpClient = null;
			}
			addLine(1, reply.toStringDescr());
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("doActionClose");
				traceBuffer.append("REPLY\n");
				reply.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Dispatches aWhat to one of the client's query calls. If aWhat matches none of the
		/// command constants, the placeholder reply is printed unchanged.
		/// </summary>
		internal virtual void displayX3ImpGetUi(string aWhat, java.util.StringTokenizer aST)
		{
			addLine(1, new global::java.lang.StringBuilder().append("imp ").append(aWhat).append(" START")
				.toString());
			pTracer.trace(this, 9, ".displayX3ImpGetUi\t");
			com.lornetro.x3.comm.client.printsrv.CX3ImpReply reply = new com.lornetro.x3.comm.client.printsrv.CX3ImpReply(pTracer, 1075, "SRV_FIN_APPL");
			if (pX3ImpClient == null)
			{
				reply.setStatusNOTOK(new global::java.lang.Exception("no connection opened"));
			}
			else
			{
				try
				{
					if (aWhat.Equals(CMDE_X3IMP_COMP))
					{
						reply = pX3ImpClient.callGetUiComputerName();
					}
					else if (aWhat.Equals(CMDE_X3IMP_PING))
					{
						reply = pX3ImpClient.callGetUiPing();
					}
					else if (aWhat.Equals(CMDE_X3IMP_VERIF))
					{
						reply = pX3ImpClient.callGetUiVerifyAppli("GX3APP;printhost.example;1940");
					}
					else if (aWhat.Equals(CMDE_X3IMP_VERS))
					{
						reply = pX3ImpClient.callGetUiVers();
					}
					else if (aWhat.Equals(CMDE_X3IMP_FILEVERS))
					{
						reply = pX3ImpClient.callGetUiFileVers();
					}
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (exception == null)
					{
						throw;
					}
					pTracer.trace(this, ".displayX3ImpGetUi", exception);
					reply.setStatusNOTOK(exception);
				}
			}
			addLine(1, reply.toStringDescr());
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("displayX3ImpGetUi");
				traceBuffer.append("REPLY\n");
				reply.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Starts a report job named "TEST" with parameters loaded from the reports config folder.
		/// The state and result commands query that same job name, so the report must be launched
		/// before they are used.
		/// </summary>
		internal virtual void displayX3ImpLaunchReport(java.util.StringTokenizer aST)
		{
			addLine(1, "imp launch START");
			pTracer.trace(this, 9, ".displayX3ImpLaunchReport");
			int reqSize = 200;
			com.lornetro.x3.comm.client.printsrv.CX3ImpReply reply = new com.lornetro.x3.comm.client.printsrv.CX3ImpReply(pTracer, reqSize, "LOC_PRINT");
			if (pX3ImpClient == null)
			{
				reply.setStatusNOTOK(new global::java.lang.Exception("no connection opened"));
			}
			else
			{
				try
				{
					com.lornetro.util.xml.CLDomDocument reportDocument = loadConfig("reports", "tabcountry_geode.xml");
					com.lornetro.x3.comm.client.printsrv.CReportParams reportParams = new com.lornetro.x3.comm.client.printsrv.CReportParams(pTracer, reportDocument);
					reply = pX3ImpClient.callNewReport("TEST", reportParams);
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (exception == null)
					{
						throw;
					}
					pTracer.trace(this, ".displayX3ImpGetJobInfos", exception);
					reply.setStatusNOTOK(exception);
				}
			}
			addLine(1, reply.toStringDescr());
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("displayX3ImpGetReportState");
				traceBuffer.append("REPLY\n");
				reply.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Asks the server for the state of the "TEST" job started by displayX3ImpLaunchReport.
		/// </summary>
		internal virtual void displayX3ImpGetReportState(java.util.StringTokenizer aST)
		{
			addLine(1, "imp state START");
			pTracer.trace(this, 9, ".displayX3ImpGetReportState");
			int reqSize = 201;
			com.lornetro.x3.comm.client.printsrv.CX3ImpReply reply = new com.lornetro.x3.comm.client.printsrv.CX3ImpReply(pTracer, reqSize, "LOC_GET_PRINT_STATE");
			if (pX3ImpClient == null)
			{
				reply.setStatusNOTOK(new global::java.lang.Exception("no connection opened"));
			}
			else
			{
				try
				{
					reply = pX3ImpClient.callGetReportState("TEST");
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (exception == null)
					{
						throw;
					}
					pTracer.trace(this, ".displayX3ImpGetJobInfos", exception);
					reply.setStatusNOTOK(exception);
				}
			}
			addLine(1, reply.toStringDescr());
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("displayX3ImpGetReportState");
				traceBuffer.append("REPLY\n");
				reply.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Fetches the output of the "TEST" job into a file under the working directory.
		/// </summary>
		internal virtual void displayX3ImpGetReportResult(java.util.StringTokenizer aST)
		{
			addLine("imp result START");
			pTracer.trace(this, 9, ".displayX3ImpGetReportResult");
			int reqSize = 202;
			com.lornetro.x3.comm.client.printsrv.CX3ImpReply reply = new com.lornetro.x3.comm.client.printsrv.CX3ImpReply(pTracer, reqSize, "LOC_GET_PRINT_RESULT");
			if (pX3ImpClient == null)
			{
				reply.setStatusNOTOK(new global::java.lang.Exception("no connection opened"));
			}
			else
			{
				try
				{
					// The target path is user.dir, then FOLDER_CONFIGS, then "temp", then
					// "test.pdf", joined with the platform separator.
					global::java.lang.StringBuffer pathBuffer = new global::java.lang.StringBuffer();
					pathBuffer.append(global::java.lang.System.getProperty("user.dir"));
					pathBuffer.append(global::java.io.File.separatorChar);
					pathBuffer.append(FOLDER_CONFIGS);
					pathBuffer.append(global::java.io.File.separatorChar);
					pathBuffer.append("temp");
					pathBuffer.append(global::java.io.File.separatorChar);
					pathBuffer.append("test.pdf");
					global::java.io.File resultFile = new global::java.io.File(pathBuffer.toString());
					com.lornetro.util.CBytesBufferFile resultBuffer = new com.lornetro.util.CBytesBufferFile(pTracer, resultFile, 131072);
					reply = pX3ImpClient.callGetReportResult("TEST", resultBuffer);
				}
				catch (global::System.Exception ex)
				{
					global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (exception == null)
					{
						throw;
					}
					pTracer.trace(this, ".displayX3ImpGetJobInfos", exception);
					reply.setStatusNOTOK(exception);
				}
			}
			addLine(reply.toStringDescr());
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("displayX3ImpGetReportResult");
				traceBuffer.append("REPLY\n");
				reply.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		/// <summary>
		/// Adds one parameter definition, and then its values, to aLornetroSpgmArgs for each
		/// argument, in argument order, and returns the same object it was given.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private com.lornetro.x3.comm.client.lornetro.CLornetroSpgmArgs funextBuildSpgmArgs(com.lornetro.x3.comm.client.lornetro.CLornetroSpgmArgs aLornetroSpgmArgs, params object[] aArgs)
		{
			int argCount = aArgs.Length;
			for (int i = 0; i < argCount; i++)
			{
				object arg = aArgs[i];
				bool isArray = ikvm.runtime.Util.getClassFromObject(arg).isArray();
				// An array argument's dimension is its element count, and any other argument
				// counts as 1. For example, a String[] of three items gives dimension 3 and an
				// array_index_size of 3.
				int dimension = (isArray ? ((object[])arg).Length : 1);
				int array_index_size = dimension;
				// The X3 type comes from the argument's runtime class, and the size comes from the
				// instance together with that type.
				int x3Type = com.lornetro.x3.comm.protocol.CStructResu.javaClassToX3Typ(ikvm.runtime.Util.getClassFromObject(arg));
				traceFuncextBuildSpgmArgs(arg, x3Type);
				int x3Size = com.lornetro.x3.comm.protocol.CStructResu.objectInstToX3Size(arg, x3Type);
				aLornetroSpgmArgs.addOneParamDef(dimension, array_index_size, x3Size, x3Type);
				funextAddParamValues(aLornetroSpgmArgs, arg);
			}
			return aLornetroSpgmArgs;
		}

		public virtual com.lornetro.x3.comm.client.lornetro.CLornetroClient getLornetroClient()
		{
			return pLornetroClient;
		}

		/// <summary>
		/// Copies each returned parameter back into the caller's argument whose index matches its
		/// parameter number.
		/// </summary>
		[Throws(new string[] { "java.lang.Exception" })]
		private void funextRecupParams(com.lornetro.x3.comm.client.lornetro.CLornetroSpgmResult aSpgmResult, params object[] aArgs)
		{
			traceFuncextrecupParams(aSpgmResult, aArgs);
			java.util.ArrayList tblParam = aSpgmResult.getTblParam();
			int size = tblParam.size();
			for (int i = 0; i < size; i++)
			{
				com.lornetro.x3.comm.protocol.CStructParam structParam = (com.lornetro.x3.comm.protocol.CStructParam)tblParam.get(i);
				// A parameter number outside the argument list is logged rather than thrown. For
				// example, with two arguments, paramNum 2 only prints "Can't recup".
				if (structParam.getParamNum() < aArgs.Length)
				{
					funextRecupParam(structParam, aArgs[structParam.getParamNum()]);
				}
				else
				{
					addLineFormated("Can't recup paramNum=[%d] because Args size=[%d]", global::java.lang.Integer.valueOf(structParam.getParamNum()), global::java.lang.Integer.valueOf(aArgs.Length));
				}
			}
		}

		/// <summary>
		/// Traces the value's runtime class name and the result structure, but only when the tracer
		/// accepts level 1.
		/// </summary>
		private void traceFuncextAddParamValue(object aValue, com.lornetro.x3.comm.protocol.CStructResu aResu)
		{
			if (pTracer.traceLevelFilter(1))
			{
				com.lornetro.tracecli.CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("funcextAddParamValue");
				traceBuffer.appendDescr("ValueClassName", ikvm.runtime.Util.getClassFromObject(aValue).getName());
				aResu.addDescrInTB(traceBuffer);
				pTracer.trace(this, 1, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}
	}
}
