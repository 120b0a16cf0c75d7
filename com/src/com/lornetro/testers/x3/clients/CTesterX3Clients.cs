/*
 * Console command handlers of a tester that drives a remote-call client and a client pool, reading
 * arguments from a StringTokenizer and printing results through addLine. Each pool command checks
 * that pLornetroPool exists, builds a pool entry id from an optional token and calls one pool
 * method, then prints its XML answer re-indented by CXmlFormater. Call commands resolve a call
 * definition by name or by numeric index into a folder listing, add ".xml" when the name has no
 * dot, parse the file and send its arguments through pLornetroClient or the pool. The client and
 * pool fields must be set before these commands are used. Pool command failures are traced and
 * shown, not rethrown, while the other handlers let java.lang.Exception reach their caller.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.testers.x3.clients
{
	public partial class CTesterX3Clients : com.lornetro.util.tester.CConsoleTester, global::com.lornetro.x3.comm.protocol.ISegmentListner, global::com.lornetro.x3.comm.protocol.IListner
	{
		// State of the tester: the clients and pools opened by the commands, the loaded
		// configuration documents, the automatic-execution flag and the request counter.
		internal global::com.lornetro.x3.comm.client.lornetro.CLornetroClient pLornetroClient;

		internal global::com.lornetro.x3.comm.client.lornetro.pool.CLornetroPool pLornetroPool;

		internal global::com.lornetro.x3.comm.client.sadfsq.CSadfsqClient pSadfsqClient;

		internal global::com.lornetro.x3.comm.client.sadfsq.pool.CSadfsqPool pSadfsqPool;

		internal global::com.lornetro.x3.comm.client.printsrv.CX3impClient pX3ImpClient;

		/// <summary>
		/// Filled lazily by displayLornetroCallArray with the default configuration on first use,
		/// or replaced at any time by lornetroSetConfig.
		/// </summary>
		internal global::com.lornetro.util.xml.CLDomDocument pLornetroConfigDocument;

		internal global::com.lornetro.util.xml.CLDomDocument pX3ImpConfigDocument;

		internal bool pExecAuto;

		/// <summary>
		/// Starts at 0 and is pre-incremented by getRequestId, so the first pool call is sent with
		/// id "1".
		/// </summary>
		internal int pRequestId;

		[LineNumberTable(new byte[] {157, 191, 130, 173, 105, 178, 103, 105, 159, 2, 142, 255, 11, 70, 227, 60, 130, 211})]
		internal virtual void displayLornetroPoolGetInfos(java.util.StringTokenizer aST)
		{
			// The header is printed before the pool check, so it appears even when no pool is
			// open.
			this.addLine(1, "lornetro poolgetinfos START");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					// With no argument "*" is sent; an argument is appended to the fixed prefix,
					// so token "3" gives "EXPLOIT03".
					string poolEntriesId = "*";
					if (aST.hasMoreTokens())
					{
						poolEntriesId = new java.lang.StringBuilder().append("EXPLOIT0").append(aST.nextToken()).toString();
					}
					string s = this.pLornetroPool.admGetPoolInfos(poolEntriesId);
					this.addLine(1, new com.lornetro.util.xml.CXmlFormater().format(s));
				}
				catch (System.Exception ex)
				{
					// IKVM maps the .NET exception to its Java form; a null result means it is not
					// a java.lang.Exception, and that is rethrown unchanged instead of being
					// traced.
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolGetInfo", e);
				}
			}
		}

		[LineNumberTable(new byte[] { 157, 184, 162, 173, 105, 178, 103, 105, 159, 2, 142, 255, 11, 70, 227, 60, 130, 211 })]
		internal virtual void displayLornetroPoolGetState(java.util.StringTokenizer aST)
		{
			// Same token handling and error path as displayLornetroPoolGetInfos, but asks the pool
			// for its state instead of its infos.
			this.addLine(1, "lornetro poolgetstate START");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					string poolEntriesId = "*";
					if (aST.hasMoreTokens())
					{
						poolEntriesId = new java.lang.StringBuilder().append("EXPLOIT0").append(aST.nextToken()).toString();
					}
					string s = this.pLornetroPool.admGetPoolState(poolEntriesId);
					this.addLine(1, new com.lornetro.util.xml.CXmlFormater().format(s));
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolGetState", e);
				}
			}
		}

		[LineNumberTable(new byte[] 
		{ 158, 9, 130, 173, 105, 178, 103, 103, 105, 136, 
		  152, 103, 105, 142, 108, 188, 103, 105, 136, 104, 
		  105, 105, 111, 168, 104, 105, 169, 159, 25, 175, 
		  147, 107, 205, 150, 6, 200, 255, 34, 73, 227, 
		  57, 131, 180, 223, 9 })]
		internal virtual void displayLornetroPoolCall(java.util.StringTokenizer aST)
		{
			this.addLine(1, "lornetro poolcall START");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					// Tokens are read strictly in order (entry number, call definition, user,
					// password, language), so a later value can only be given if every earlier one
					// is given too.
					string poolEntriesId = "EXPLOIT0";
					string entryNumber = "1";
					if (aST.hasMoreTokens())
					{
						entryNumber = aST.nextToken();
					}
					// The entry number defaults to "1", so a bare command targets "EXPLOIT01".
					poolEntriesId = new java.lang.StringBuilder().append(poolEntriesId).append(entryNumber).toString();
					string spgmId = "QLFWSADD";
					if (aST.hasMoreTokens())
					{
						spgmId = this.buildLornetroCallXmlId(aST.nextToken());
					}
					// A name already holding a dot keeps its extension; "QLFWSADD" becomes
					// "QLFWSADD.xml".
					if (spgmId.IndexOf('.') < 0)
					{
						spgmId = new java.lang.StringBuilder().append(spgmId).append(".xml").toString();
					}
					string userId = "*";
					if (aST.hasMoreTokens())
					{
						userId = aST.nextToken();
					}
					string userPass = "";
					if (aST.hasMoreTokens())
					{
						userPass = aST.nextToken();
						// Any password token beginning with "none", such as "none" or "none1", is
						// sent as an empty password, because an empty token cannot be typed.
						if (userPass.StartsWith("none", StringComparison.Ordinal))
						{
							userPass = "";
						}
					}
					string lang = "FRA";
					if (aST.hasMoreTokens())
					{
						lang = aST.nextToken();
					}
					this.addLine(new java.lang.StringBuilder().append("PoolCall=[").append(poolEntriesId).append(',').append(spgmId)
						.append("]")
						.toString());
					// The call definition is read from the directory given by getSgmCallsDir and
					// parsed; CTesterSpgmCall then turns the parsed document into the argument
					// list that sendActionCallRemote takes.
					string file = this.getSgmCallFile(spgmId).readAll();
					com.lornetro.util.xml.CLDomParser cLDomParser = new com.lornetro.util.xml.CLDomParser(this.getTracer());
					CTesterSpgmCall cTesterSpgmCall = new CTesterSpgmCall(this.pTracer, cLDomParser.parse(file));
					// getRequestId is evaluated here, so every attempt that reaches this point
					// uses a new id, even if the send fails.
					com.lornetro.x3.comm.client.lornetro.pool.CLornetroPoolReply result = this.pLornetroPool.sendActionCallRemote(this.getRequestId(), poolEntriesId, spgmId, userId, userPass, lang, cTesterSpgmCall.getSrvCallRemoteFuncArgs());
					this.addLine(1, new java.lang.StringBuilder().append("Resultat:").append(result.toStringDescr()).toString());
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolCall", e);
					// Unlike the other pool commands, this one also prints the exception message,
					// not only the trace.
					this.addLine(1, new java.lang.StringBuilder().append("Exception:").append(e.getMessage()).toString());
				}
			}
		}

		[LineNumberTable(new byte[] { 157, 162, 130, 173, 105, 178, 103, 105, 159, 2, 142, 255, 11, 70, 227, 60, 130, 211 })]
		internal virtual void displayLornetroPoolStop(java.util.StringTokenizer aST)
		{
			this.addLine(1, "lornetro poolstop START");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					string poolEntriesId = "*";
					if (aST.hasMoreTokens())
					{
						poolEntriesId = new java.lang.StringBuilder().append("EXPLOIT0").append(aST.nextToken()).toString();
					}
					// The result of stopping the entries is printed the same way as the read-only
					// commands.
					string s = this.pLornetroPool.admStopPoolEntries(poolEntriesId);
					this.addLine(1, new com.lornetro.util.xml.CXmlFormater().format(s));
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolStop", e);
				}
			}
		}

		[LineNumberTable(new byte[] { 157, 169, 98, 173, 105, 178, 103, 105, 159, 2, 142, 255, 11, 70, 227, 60, 130, 211 })]
		internal virtual void displayLornetroPoolStart(java.util.StringTokenizer aST)
		{
			this.addLine(1, "lornetro poolstart START");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					string poolEntriesId = "*";
					if (aST.hasMoreTokens())
					{
						poolEntriesId = new java.lang.StringBuilder().append("EXPLOIT0").append(aST.nextToken()).toString();
					}
					string s = this.pLornetroPool.admStartPoolEntries(poolEntriesId);
					this.addLine(1, new com.lornetro.util.xml.CXmlFormater().format(s));
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolStart", e);
				}
			}
		}

		[LineNumberTable(new byte[] { 157, 176, 66, 173, 105, 178, 103, 105, 159, 2, 142, 255, 11, 70, 227, 60, 130, 211 })]
		internal virtual void displayLornetroPoolLock(java.util.StringTokenizer aST)
		{
			// The pool is asked to lock the selected entries; token handling matches the other
			// pool commands.
			this.addLine(1, "lornetro poollock STOP");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					string poolEntriesId = "*";
					if (aST.hasMoreTokens())
					{
						poolEntriesId = new java.lang.StringBuilder().append("EXPLOIT0").append(aST.nextToken()).toString();
					}
					string s = this.pLornetroPool.admLockPoolEntries(poolEntriesId);
					this.addLine(1, new com.lornetro.util.xml.CXmlFormater().format(s));
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolLock", e);
				}
			}
		}

		[LineNumberTable(new byte[] { 157, 155, 162, 173, 105, 178, 103, 105, 159, 2, 142, 255, 11, 70, 227, 60, 130, 211 })]
		internal virtual void displayLornetroPoolUnlock(java.util.StringTokenizer aST)
		{
			this.addLine(1, "lornetro poolunlock START");
			if (this.pLornetroPool == null)
			{
				this.addLine(1, "Pool doesn't exists !");
			}
			else
			{
				try
				{
					string poolEntriesId = "*";
					if (aST.hasMoreTokens())
					{
						poolEntriesId = new java.lang.StringBuilder().append("EXPLOIT0").append(aST.nextToken()).toString();
					}
					// The reverse of admLockPoolEntries, with the same entry selection rules.
					string s = this.pLornetroPool.admUnlockPoolEntries(poolEntriesId);
					this.addLine(1, new com.lornetro.util.xml.CXmlFormater().format(s));
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroPoolUnlock", e);
				}
			}
		}

		[LineNumberTable(new byte[] 
		{ 158, 24, 98, 108, 109, 142, 108, 141, 103, 137, 
		  103, 109, 159, 33, 111 })]
		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual void displayLornetroDumpNodes(java.util.StringTokenizer aST)
		{
			this.addLine("lornetro dump START");
			// The current trace level is saved so that it can be set back after the dump is
			// written at level 10.
			int level = this.getTraceChanel().getLevel();
			this.getTraceChanel().setLevel(10);
			// The node definitions are prepared before dumpAllNodes is called.
			com.lornetro.x3.comm.protocol.defs.CDefsNodes.prepareDefs(this.pTracer);
			string dump = com.lornetro.x3.comm.protocol.defs.CDefDumpeOfDefs.dumpAllNodes(this.getTraceChanel());
			com.lornetro.util.xml.CXmlFormater cXmlFormater = new com.lornetro.util.xml.CXmlFormater();
			dump = cXmlFormater.format(dump);
			string path = "D:\\temp\\dump_nodes_defs.xml";
			// The formatted dump is written as UTF-8 to a fixed path and its character count is
			// reported.
			com.lornetro.util.CFileFacilities.putFileData(path, dump, "UTF-8");
			this.addLine(new java.lang.StringBuilder().append("Defs dumped in file=[").append(path).append("] nbChar=[")
				.append(dump.Length)
				.append("]")
				.toString());
			// This restore runs only when no exception came earlier, since it is not in a finally
			// block.
			this.getTraceChanel().setLevel(level);
		}

		[LineNumberTable(new byte[] { 158, 60, 66, 141, 103, 105, 142, 108, 252, 69, 143, 136 })]
		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply displayLornetroCallXml(java.util.StringTokenizer aST)
		{
			this.addLine(1, "lornetro call xml");
			string callFileName = "MONITEUR";
			if (aST.hasMoreTokens())
			{
				// A token whose first character is a digit is taken as an index into the call
				// definitions folder; any other token is used as the file name.
				callFileName = this.buildLornetroCallXmlId(aST.nextToken());
			}
			if (callFileName.IndexOf('.') < 0)
			{
				callFileName = new java.lang.StringBuilder().append(callFileName).append(".xml").toString();
			}
			// The file is loaded from the call definitions folder, and the root element of the
			// parsed document is sent as the call itself.
			com.lornetro.util.xml.CLDomDocument cLDomDocument = this.loadConfig(this.getCallDefsFolder(), callFileName);
			com.lornetro.util.xml.CLDomElement documentElement = cLDomDocument.getDocumentElement();
			return this.pLornetroClient.sendActionCallRemote(documentElement);
		}

		[LineNumberTable(new byte[] 
		{ 158, 80, 66, 105, 103, 115, 174, 103, 105, 142, 
		  108, 188, 110, 136, 146, 149 })]
		[Throws(new string[] { "java.lang.Exception" })]
		internal virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply displayLornetroCallArray(java.util.StringTokenizer aST)
		{
			// The default configuration is loaded only when none was set before; it is kept for
			// later calls.
			if (this.pLornetroConfigDocument == null)
			{
				string configFileName = DEFAULT_LORNETRO_CONFIG_FILENAME;
				this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("FileName", configFileName));
				this.pLornetroConfigDocument = this.loadConfigLornetro(configFileName);
			}
			string callFileName = "QLFXSADD";
			if (aST.hasMoreTokens())
			{
				callFileName = this.buildLornetroCallXmlId(aST.nextToken());
			}
			if (callFileName.IndexOf('.') < 0)
			{
				callFileName = new java.lang.StringBuilder().append(callFileName).append(".xml").toString();
			}
			// The name may come from an index into the call definitions folder, but the file with
			// that name is read from the directory given by getSgmCallsDir.
			string callXml = this.getSgmCallFile(callFileName).readAll();
			// The raw XML is echoed before parsing, so a parse failure still shows what was read.
			this.addLine(callXml);
			com.lornetro.util.xml.CLDomParser cLDomParser = new com.lornetro.util.xml.CLDomParser(this.getTracer());
			CTesterSpgmCall cTesterSpgmCall = new CTesterSpgmCall(this.pTracer, cLDomParser.parse(callXml));
			return this.pLornetroClient.sendActionCallRemote(cTesterSpgmCall.getSrvCallRemoteFuncArgs());
		}

		[LineNumberTable(new byte[] 
		{ 158, 54, 66, 135, 141, 199, 174, 110, 174, 110, 
		  174, 238, 72, 199, 239, 69, 238, 69, 238, 71, 
		  103, 109, 105, 233, 71 })]
		internal virtual com.lornetro.x3.comm.client.lornetro.CLornetroReply displayLornetroCalTest0(java.util.StringTokenizer aST)
		{
			string funcName = "ZZWS:TEST0";
			this.addLine(1, "Appel du sous programme : ZZWS:TEST0");
			// The call argument list holds the function name followed by two integer lists, giving
			// [funcName, [1,1,1,1,1,1], [10,2,0]].
			java.util.ArrayList firstArgs = new java.util.ArrayList();
			firstArgs.add(new java.lang.Integer(1));
			firstArgs.add(new java.lang.Integer(1));
			firstArgs.add(new java.lang.Integer(1));
			firstArgs.add(new java.lang.Integer(1));
			firstArgs.add(new java.lang.Integer(1));
			firstArgs.add(new java.lang.Integer(1));
			java.util.ArrayList secondArgs = new java.util.ArrayList();
			secondArgs.add(new java.lang.Integer(10));
			secondArgs.add(new java.lang.Integer(2));
			secondArgs.add(new java.lang.Integer(0));
			java.util.ArrayList callArgs = new java.util.ArrayList();
			callArgs.add(funcName);
			callArgs.add(firstArgs);
			callArgs.add(secondArgs);
			return this.pLornetroClient.sendActionCallRemote(callArgs);
		}

		[LineNumberTable(new byte[] { 158, 211, 98, 122, 131, 136, 210, 142 })]
		[Throws(new string[] { "java.lang.Exception" })]
		private string buildLornetroCallXmlId(string aString)
		{
			// Only the first character is tested, so "12" is taken as index 12 while "a1" passes
			// through as a name; "1a" reaches parseInt and throws NumberFormatException.
			if (aString == null || aString.Length == 0 || !java.lang.Character.isDigit(aString[0]))
			{
				return aString;
			}
			int index = java.lang.Integer.parseInt(aString);
			this.addLineDescr("Def index", java.lang.String.valueOf(index));
			java.util.ArrayList xmlFilesInConfigFolder = this.getXmlFilesInConfigFolder(this.getCallDefsFolder());
			// The index is zero-based into the list from getXmlFilesInConfigFolder; an index past
			// its end makes ArrayList.get throw, and that exception reaches the caller.
			return ((java.io.File)xmlFilesInConfigFolder.get(index)).getName();
		}

		[LineNumberTable(4122)]
		private com.lornetro.util.CXFileText getSgmCallFile(string aFileName)
		{
			// Wraps the named file inside the directory given by getSgmCallsDir; reading happens
			// later through readAll.
			return new com.lornetro.util.CXFileText(this.getSgmCallsDir(), aFileName);
		}

		[LineNumberTable(new byte[] { 155, 96, 66, 170, 146 })]
		[Throws(new string[] { "java.lang.Exception" })]
		private com.lornetro.util.xml.CLDomDocument loadConfig(string aFolder, string aFileName)
		{
			// A new parser is created for each load, using the tester's tracer.
			string xml = this.readConfig(aFolder, aFileName);
			com.lornetro.util.xml.CLDomParser cLDomParser = new com.lornetro.util.xml.CLDomParser(this.pTracer);
			return cLDomParser.parse(xml);
		}

		[LineNumberTable(new byte[] { 158, 206, 130, 122, 163, 141, 146, 141 })]
		[Throws(new string[] { "java.lang.Exception" })]
		private string buildLornetroConfXmlId(string aString)
		{
			// Same rule as buildLornetroCallXmlId, but the index selects from the configuration
			// folder instead of the call definitions folder.
			if (aString == null || aString.Length == 0 || !java.lang.Character.isDigit(aString[0]))
			{
				return aString;
			}
			// Unlike buildLornetroCallXmlId, the string goes through String.valueOf before
			// parsing; the same first-character test applies.
			int index = java.lang.Integer.parseInt(java.lang.String.valueOf(aString));
			this.addLineDescr("Def index", java.lang.String.valueOf(index));
			java.util.ArrayList xmlFilesInConfigFolder = this.getXmlFilesInConfigFolder(FOLDER_CONF_ADO);
			return ((java.io.File)xmlFilesInConfigFolder.get(index)).getName();
		}

		[LineNumberTable(new byte[] 
		{ 158, 214, 66, 147, 142, 103, 123 })]
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void lornetroSetConfig(string aConfigName)
		{
			this.addLine(1, com.lornetro.util.CStringFacilities.toStringDescr("FileName", aConfigName));
			// Replacing the document here stops displayLornetroCallArray from loading the default
			// configuration.
			this.pLornetroConfigDocument = this.loadConfigLornetro(aConfigName);
			com.lornetro.util.xml.CXmlFormater cXmlFormater = new com.lornetro.util.xml.CXmlFormater();
			// The loaded document is serialized and re-indented so the user sees the configuration
			// that will be used.
			this.addLine(1, cXmlFormater.format(this.pLornetroConfigDocument.serialize()));
		}

		[LineNumberTable(new byte[] 
		{ 157, 65, 66, 141, 104, 131, 101, 110, 127, 23, 
		  135 })]
		[Throws(new string[] { "java.lang.Exception" })]
		private void displayConfigs(java.util.StringTokenizer aST)
		{
			// Lists the configuration files with the zero-based index that buildLornetroConfXmlId
			// accepts in place of a name.
			java.util.ArrayList xmlFilesInConfigFolder = this.getXmlFilesInConfigFolder(FOLDER_CONF_ADO);
			int fileCount = xmlFilesInConfigFolder.size();
			int index = 0;
			// Lists files in the order getXmlFilesInConfigFolder returns them, which is the order
			// the numeric indexes refer to.
			while (true)
			{
				if (index >= fileCount)
				{
					break;
				}
				java.io.File file = (java.io.File)xmlFilesInConfigFolder.get(index);
				this.addLine(new java.lang.StringBuilder().append("Conf ").append(index).append(" : ")
					.append(file.getName())
					.toString());
				index++;
			}
		}

		[LineNumberTable(new byte[] 
		{ 158, 225, 130, 148, 152, 105, 182, 147, 255, 6, 
		  73, 227, 59, 130, 147, 168, 168, 142, 111, 110, 
		  110, 110, 106, 112, 142 })]
		public virtual void lornetroDestroy()
		{
			this.pTracer.trace(this, 9, ".displayLornetroDestroy\t");
			// A reply object is built first so that a status can be reported even when no client
			// is open or the disconnect throws.
			com.lornetro.x3.comm.client.lornetro.CLornetroReply cLornetroReply = new com.lornetro.x3.comm.client.lornetro.CLornetroReply(this.pTracer, 1075, 1);
			if (this.pLornetroClient == null)
			{
				cLornetroReply.setStatusNOTOK(new java.lang.Exception("no connection opened"));
			}
			else
			{
				try
				{
					com.lornetro.x3.comm.client.lornetro.CLornetroRequest cLornetroRequest = new com.lornetro.x3.comm.client.lornetro.CLornetroRequest(this.pLornetroClient, cLornetroReply);
					// On success the reply returned by deconnect replaces the locally built one.
					cLornetroReply = this.pLornetroClient.deconnect(cLornetroRequest);
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					this.pTracer.trace(this, ".displayLornetroDestroy", e);
					// The failure is stored in the locally built reply, so the printed description
					// shows the exception.
					cLornetroReply.setStatusNOTOK(e);
				}
				// The client is dropped whether or not deconnect succeeded, so a second destroy
				// reports "no connection opened".
				this.pLornetroClient = null;
			}
			this.addLine(1, cLornetroReply.toStringDescr());
			if (this.pTracer.traceLevelFilter(1))
			{
				// A trace buffer is taken with popTraceBuffer, filled with the reply description,
				// traced, and handed back with pushTraceBuffer.
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("doActionClose");
				cTraceBuffer.append("REPLY\n");
				cLornetroReply.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(4039)]
		private com.lornetro.util.CXFileText getConfigPoolFile(string aFileName)
		{
			return new com.lornetro.util.CXFileText(this.getConfigsPoolDir(), aFileName);
		}

		[LineNumberTable(new byte[] { 155, 139, 66, 112 })]
		private string getRequestId()
		{
			// The counter is incremented before reading, so ids run "1", "2", "3"; past
			// int.MaxValue it wraps to a negative value.
			this.pRequestId++;
			return java.lang.String.valueOf(this.pRequestId);
		}

		[LineNumberTable(4095)]
		private com.lornetro.util.CXFileDir getInstallDataDir()
		{
			// Both install directories are resolved under getFilesDir, one with FOLDER_DATA and
			// the other with FOLDER_TOOL.
			return new com.lornetro.util.CXFileDir(this.getFilesDir(), FOLDER_DATA);
		}

		[LineNumberTable(4099)]
		private com.lornetro.util.CXFileDir getInstallToolDir()
		{
			return new com.lornetro.util.CXFileDir(this.getFilesDir(), FOLDER_TOOL);
		}

		[LineNumberTable(new byte[] 
		{ 158, 201, 162, 108, 199, 104, 147, 137, 137, 159, 
		  6, 98 })]
		private string buildCallDefsFolderId(string aCmdeArg)
		{
			// A null or empty argument selects FOLDER_CONF_CALLS.
			if (aCmdeArg == null || aCmdeArg.Length == 0)
			{
				return FOLDER_CONF_CALLS;
			}
			try
			{
				// "2" and "3" select the numbered folders and any other number falls back to
				// FOLDER_CONF_CALLS, so "7" gives the default folder.
				int folderNumber = java.lang.Integer.parseInt(aCmdeArg);
				if (folderNumber == 2)
				{
					return FOLDER_CONF_CALLS_2;
				}
				if (folderNumber == 3)
				{
					return FOLDER_CONF_CALLS_3;
				}
				return FOLDER_CONF_CALLS;
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e != null)
				{
					// A non-numeric argument makes parseInt throw a java.lang.Exception, and the
					// argument itself is then returned as the folder name, so "myCalls" is used as
					// given.
					return aCmdeArg;
				}
				throw;
			}
		}

		[LineNumberTable(new byte[] { 155, 34, 98, 104 })]
		private void setCallDefsFolder(string aCallDefsFolder)
		{
			// Stores the folder id as given, with no check that the folder exists.
			this.pCallDefsFolder = aCallDefsFolder;
		}

		[LineNumberTable(new byte[] { 157, 136, 162, 109, 106 })]
		[Throws(new string[] { "java.lang.Exception" })]
		private void displayAdxWhatConfigs(java.util.StringTokenizer aST)
		{
			this.addLine(1, "adxwhat confs START");
			// The tokenizer is passed on, but displayConfigs reads no tokens from it.
			this.displayConfigs(aST);
		}
	}
}
