/*
 * Console tester commands decode a binary result structure and re-encode it, parse splash
 * information, check protocol numbers over fixed inputs and pause the thread. Helpers read
 * configuration text from files or class-path resources, and main is the command-line entry point.
 * Each display method receives a StringTokenizer holding the rest of the command line, reads
 * optional arguments in order, writes output through addLine and ends with addLineAndPrompt
 * reporting OK or NOTOK, catching and printing exceptions. displayLoadResus replays the loadresu
 * command through execLine with fixed inputs. The methods share the partial class's tracer pTracer
 * and trace channel.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using evtarix.x3.comm.protocol.client;
using java.io;
using java.lang;
using java.util;

namespace com.lornetro.testers.x3.clients
{
	public partial class CTesterX3Clients : CConsoleTester, ISegmentListner, IListner
	{
		/// <summary>
		/// Reads an optional hex buffer, an optional expected type token and an optional expected
		/// value token. It decodes the buffer into a CStructResu, prints its description,
		/// serializes it back to bytes, decodes those bytes again and reports whether the
		/// re-encoded hex appears in the input.
		/// </summary>
		private void displayLoadResu(StringTokenizer aST)
		{
			string hexaInput = ".x2F.x07.xC1.x03.x0E.x0F.x5B.x41.x24";
			// The channel level is saved here and forced to 10 for the command; it is restored
			// after the try/catch, so it comes back on both the OK and NOTOK paths.
			int level = getTraceChanel().getLevel();
			getTraceChanel().setLevel(10);
			if (aST.hasMoreTokens())
			{
				hexaInput = aST.nextToken();
			}
			try
			{
				byte[] inputBytes = CBytesFacilities.hexaBufferToBytes(hexaInput);
				addLine(1, CBytesFacilities.byteBufferBin2Hexa(inputBytes));
				CStructResu cStructResu = new CStructResu(pTracer, inputBytes);
				StringBuilder stringBuilder = new StringBuilder(128);
				// The second and third tokens are not parsed, only echoed beside the decoded
				// result, so the caller's expected values can be compared by eye.
				if (aST.hasMoreTokens())
				{
					stringBuilder.append("  input  =  ");
					stringBuilder.append(aST.nextToken());
					if (aST.hasMoreTokens())
					{
						stringBuilder.append(" ").append(aST.nextToken());
					}
					stringBuilder.append("\n  result = ");
				}
				stringBuilder.append(cStructResu.toStringDescr());
				addLine(1, stringBuilder.ToString());
				if (pTracer.traceLevelFilter(1))
				{
					// The trace buffer is borrowed from the tracer and pushed back after use;
					// every pop needs a matching push.
					CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("displayLoadResu");
					cTraceBuffer.append(stringBuilder);
					pTracer.trace(this, 1, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				// Serialization fills a buffer sized exactly by getSerializedLength, starting at
				// offset 0.
				int serializedLength = cStructResu.getSerializedLength();
				byte[] serialized = new byte[serializedLength];
				cStructResu.serialize(serialized, 0);
				string hexaBuffer = CBytesFacilities.byteBufferBin2Hexa(serialized);
				// Both strings skip their first 8 characters, which in the four-character .xHH
				// notation of the default input covers two bytes. The search looks for the
				// serialized tail anywhere in the input from index 8, so extra input bytes after
				// the matching part don't make the result false.
				int sameFlux = java.lang.String.instancehelper_indexOf(hexaInput, java.lang.String.instancehelper_substring(hexaBuffer, 8), 8) <= -1 ? 0 : 1;
				// Decoding the re-serialized bytes again lets the printed "serial" description be
				// compared with the first one.
				cStructResu = new CStructResu(pTracer, CBytesFacilities.hexaBufferToBytes(hexaBuffer));
				addLine(1, "  " + hexaBuffer);
				addLine(1, "  serial = " + cStructResu.toStringDescr() + " same flux  = " + java.lang.Boolean.toString(sameFlux != 0));
				addLineAndPrompt(1, "OK");
			}
			catch (System.Exception ex)
			{
				// CException.eInString formats the exception for the console line.
				addLineAndPrompt(1, "loadresu NOTOK\n" + CException.eInString(ex));
			}
			getTraceChanel().setLevel(level);
		}

		/// <summary>
		/// Runs loadresu once per fixed vector, each as a full command line: a hex buffer, then a
		/// type token and a value token that displayLoadResu only echoes. Each line prints its own
		/// OK or NOTOK, so one failing vector does not stop the rest.
		/// </summary>
		private void displayLoadResus(StringTokenizer aST)
		{
			execLine("loadresu .x2F.x11.xBE.x03.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[.000003]");
			execLine("loadresu .x2F.x11.x41.x61.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[-.000003]");
			execLine("loadresu .x2F.x11.xC1.x02.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[2]");
			execLine("loadresu .x2F.x11.x3E.x62.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[-2]");
			execLine("loadresu .x2F.x11.xC1.x14.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[20]");
			execLine("loadresu .x2F.x11.x3E.x50.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[-20]");
			execLine("loadresu .x2F.x11.xC1.x18.x3A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[24.58]");
			execLine("loadresu .x2F.x11.x3E.x4B.x2A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[-24.58]");
			execLine("loadresu .x2F.x11.xC3.x0A.x0A.x0A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[101010.10]");
			execLine("loadresu .x2F.x11.x3C.x59.x59.x59.x5A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[-101010.10]");
			execLine("loadresu .x2F.x11.xC1.x03.x0E.x0F.x5B.x41.x24.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[3.1415916536]");
			execLine("loadresu .x2F.x11.x7F.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[0]");
			execLine("loadresu .x2F.x11.x82.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47|DCB] val=[0]");
			execLine("loadresu .x33.x11.x02.x40.xC1.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[51|DATE] val=[20040331]");
			execLine("loadresu .x2F.x11.xC4.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[42100000]");
			execLine("loadresu .x2F.x11.xC4.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[4210000]");
			execLine("loadresu .x2F.x11.xC3.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[421000]");
			execLine("loadresu .x2F.x11.xC3.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[42100]");
			execLine("loadresu .x2F.x11.xC2.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[4210]");
			execLine("loadresu .x2F.x11.xC2.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[421]");
			execLine("loadresu .x2F.x11.xC1.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[42.1]");
			execLine("loadresu .x2F.x11.xC1.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[4.21]");
			execLine("loadresu .x2F.x11.xC0.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[0.421]");
			execLine("loadresu .x2F.x11.xC0.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[0.0421]");
			execLine("loadresu .x2F.x11.xBF.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[0.00421]");
			execLine("loadresu .x2F.x11.xBF.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[0.000421]");
			execLine("loadresu .x2F.x11.xBE.x2A.x0A.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[0.0000421]");
			execLine("loadresu .x2F.x11.xBE.x04.x15.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00 typ=[47!DCB] val=[0.00000421]");
		}

		/// <summary>
		/// The first token picks the source: "file" (the default, matched ignoring case) reads a
		/// serial file, and any other word parses a buffer built by CTestNDCOPMENU. The second
		/// token, used only in file mode, names the file.
		/// </summary>
		private void displaySplash(StringTokenizer aST)
		{
			addLine(1, "splash START");
			string mode = "file";
			if (aST.hasMoreTokens())
			{
				mode = aST.nextToken();
			}
			try
			{
				CSplashInfos cSplashInfos;
				if (java.lang.String.instancehelper_equalsIgnoreCase(mode, "file"))
				{
					string serialFileName = "serial_lornetro";
					if (aST.hasMoreTokens())
					{
						serialFileName = aST.nextToken();
					}
					CXFile cXFile = new CXFile(serialFileName);
					// When the name does not exist as given, the same name is looked up once more
					// under FOLDER_SERIALS inside the process working directory (user.dir). The
					// second location is not checked before reading.
					if (!cXFile.exists())
					{
						addLineFormated("SerialFile=[%s] not in [%s]", cXFile.getName(), cXFile.getParent());
						CXFileDir cXFileDir = new CXFileDir(java.lang.System.getProperty("user.dir"), FOLDER_SERIALS);
						cXFile = new CXFile(cXFileDir, serialFileName);
					}
					addLineFormated("SerialFile=[%s]", cXFile.getAbsolutePath());
					byte[] splashData = cXFile.readAllBytes();
					// The boolean passed to CSplashInfos is true for file data and false for the
					// built buffer.
					cSplashInfos = new CSplashInfos(pTracer, true, splashData);
				}
				else
				{
					byte[] buffer = CBytesFacilities.hexaBufferToBytes(CTestNDCOPMENU.buildBufferNDCOPMENU());
					cSplashInfos = new CSplashInfos(pTracer, false, buffer);
				}
				addLine(1, cSplashInfos.toStringDescr());
				// The description is written a second time through a borrowed trace buffer, which
				// is returned at the end.
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cSplashInfos.addDescrInTB(cTraceBuffer);
				addLine(1, cTraceBuffer.ToString());
				pTracer.pushTraceBuffer(cTraceBuffer);
				addLineAndPrompt(1, "splash END OK");
			}
			catch (System.Exception ex)
			{
				addLineAndPrompt(1, "splash END NOTOK\n" + CException.eInString(ex));
			}
		}

		/// <summary>
		/// The optional token is a millisecond count, defaulting to 1. A token that parseInt
		/// rejects, or an interrupted sleep, is reported as NOTOK.
		/// </summary>
		private void displaySleep(StringTokenizer aST)
		{
			addLine(1, "sleep START");
			try
			{
				int millis = 1;
				if (aST.hasMoreTokens())
				{
					millis = Integer.parseInt(aST.nextToken());
				}
				addLine("sleep=[" + millis + "]");
				Thread.sleep(millis);
			}
			catch (System.Exception ex)
			{
				addLineAndPrompt("sleep END NOTOK\n" + CException.eInString(ex));
			}
		}

		/// <summary>
		/// Feeds a fixed list of protocol strings to testProtocolNum in order. The first exception
		/// stops the sequence, so later strings are not tried and the run reports NOTOK.
		/// </summary>
		private void displayProtocolNum(StringTokenizer aST)
		{
			addLine("protocol");
			try
			{
				testProtocolNum("140");
				testProtocolNum("14009");
				testProtocolNum("14065");
				testProtocolNum("150065");
				testProtocolNum("150.65");
				testProtocolNum("150x65");
				testProtocolNum("15000A");
				testProtocolNum("1500XA");
				testProtocolNum("150XYA");
				testProtocolNum("15x00A");
				testProtocolNum("15000b");
				testProtocolNum("15065");
				testProtocolNum("1500A");
				testProtocolNum("150XA");
				testProtocolNum("15x65");
				testProtocolNum("1500b");
				testProtocolNum("14000@");
				testProtocolNum("14000a");
				testProtocolNum("14000Z");
				testProtocolNum("1400xZ");
				testProtocolNum("140XYZ");
				testProtocolNum("150066");
				testProtocolNum("150.66");
				testProtocolNum("15000B");
				testProtocolNum("1500B");
				testProtocolNum("15000C");
				testProtocolNum("999xxB");
				addLineAndPrompt("protocol OK");
			}
			catch (System.Exception anException)
			{
				pTracer.trace(this, "displayScripts", anException);
				addLine(CStringFacilities.toStringDescr("Result", Throwable.instancehelper_getMessage(anException)));
				addLineAndPrompt("protocol NOTOK\n");
			}
		}

		/// <summary>
		/// A name whose second character is ':' is used as a drive path unchanged. Any other name
		/// is placed under the path that addSubConfigPathInSB writes for the sub folder, followed
		/// by '/'. For example, "C:x.cfg" stays as it is, while "x.cfg" becomes that path +
		/// "/x.cfg".
		/// </summary>
		private string readConfigFile(string aSubFolder, string aFileName)
		{
			int isDrivePath = ((aFileName != null && java.lang.String.instancehelper_length(aFileName) > 1 && java.lang.String.instancehelper_charAt(aFileName, 1) == ':') ? 1 : 0);
			if (isDrivePath == 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				addSubConfigPathInSB(stringBuilder, aSubFolder);
				stringBuilder.append('/');
				stringBuilder.append(aFileName);
				aFileName = stringBuilder.ToString();
			}
			byte[] fileBytes = CFileFacilities.getFileData(aFileName);
			// getEncoding runs on the raw bytes before removeBom strips them. The string is then
			// decoded from the stripped bytes with the encoding it found.
			string encoding = CBytesFacilities.getEncoding(fileBytes);
			addLineDescr("File encoding", encoding);
			fileBytes = CBytesFacilities.removeBom(fileBytes);
			return java.lang.String.newhelper(fileBytes, encoding);
		}

		/// <summary>
		/// A name starting with '/' is used as is. Any other name becomes
		/// FOLDER_CONFIGS/aFolder/aResName, resolved through this class's class loader. A missing
		/// resource raises a java.lang.Exception naming the path.
		/// </summary>
		private string readConfigResource(string aFolder, string aResName)
		{
			int isAbsolute = ((aResName != null && java.lang.String.instancehelper_length(aResName) > 0 && java.lang.String.instancehelper_charAt(aResName, 0) == '/') ? 1 : 0);
			if (isAbsolute == 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(FOLDER_CONFIGS);
				stringBuilder.append('/');
				stringBuilder.append(aFolder);
				stringBuilder.append('/');
				stringBuilder.append(aResName);
				aResName = stringBuilder.ToString();
			}
			InputStream resourceAsStream = java.lang.Object.instancehelper_getClass(this).getClassLoader().getResourceAsStream(aResName);
			if (resourceAsStream == null)
			{
				string anExceptionMess = "The InputStream of the resource [" + aResName + "]is null";
				throw new java.lang.Exception(anExceptionMess);
			}
			// available() only sizes the initial output buffer; the resource is read until the
			// end of the stream.
			int available = resourceAsStream.available();
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(available);
			// Reads in 8192-byte chunks until read returns -1.
			byte[] bytes = new byte[8192];
			int readCount;
			while ((readCount = resourceAsStream.read(bytes, 0, bytes.Length)) != -1)
			{
				byteArrayOutputStream.write(bytes, 0, readCount);
			}
			resourceAsStream.close();
			bytes = byteArrayOutputStream.toByteArray();
			// The String(byte[]) constructor decodes with the platform default charset, so unlike
			// readConfigFile no encoding is detected and no BOM is removed.
			return java.lang.String.newhelper(bytes);
		}

		/// <summary>
		/// Reads the whole file at aFilePath into memory through CXFile.
		/// </summary>
		public virtual byte[] readAllFileInBytes(string aFilePath)
		{
			CXFile cXFile = new CXFile(aFilePath);
			return cXFile.readAllBytes();
		}

		/// <summary>
		/// The two connection tests run on every start, after the non-interactive command when
		/// "-nointeractive" is given. Any exception prints its text and exits with status 1.
		/// </summary>
		public static void main(string[] args)
		{
			try
			{
				// With "-nointeractive", the remaining arguments are joined with spaces and passed
				// to displayLornetro as one token stream.
				if (args.Length != 0 && java.lang.String.instancehelper_equals(args[0], "-nointeractive"))
				{
					// In this mode a tester is built with no arguments.
					CTesterX3Clients cTesterX3Clients = new CTesterX3Clients(new string[0]);
					string line = java.lang.String.newhelper();
					// The loop starts at index 1 to skip the flag. For "-nointeractive a b" the
					// line becomes "a b "; StringTokenizer ignores the trailing space.
					for (int i = 1; i < args.Length; i++)
					{
						line = line + args[i] + " ";
					}
					StringTokenizer tokens = new StringTokenizer(line);
					cTesterX3Clients.displayLornetro(tokens);
				}
				testAdxAdminConnection();
				testAdxAdminConnection2();
			}
			catch (System.Exception anException)
			{
				java.lang.System.@out.println("main(): EXCEPTION\n");
				java.lang.System.@out.println(CException.eInString(anException));
				java.lang.System.exit(1);
			}
		}

		/// <summary>
		/// Uses DEFAULT_LORNETRO_CONFIG_FILENAME and client type qh.
		/// </summary>
		public virtual void lornetroCreate()
		{
			lornetroCreate(DEFAULT_LORNETRO_CONFIG_FILENAME, ILornetroClient.ETypeClient.qh);
		}
	}
}
