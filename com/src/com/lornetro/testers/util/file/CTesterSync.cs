using System;

namespace com.lornetro.testers.util.file
{
	using CXFile = com.lornetro.util.CXFile;
	using CXFileBase = com.lornetro.util.CXFileBase;
	using CXFileDir = com.lornetro.util.CXFileDir;
	using CXFileDirSynchronizer = com.lornetro.util.CXFileDirSynchronizer;
	using IXLogBase = com.lornetro.util.IXLogBase;
	using FileFilter = java.io.FileFilter;

	/// <summary>
	/// Directory synchronizer that only reports what it would do: every add, delete and sync step
	/// is written through the logger, and because isSimulator returns true for every file, no
	/// directory is created and no file is copied.
	/// </summary>
	public class CTesterSync : CXFileDirSynchronizer
	{
		/// <summary>
		/// Absolute paths of the source and target roots, cached once so that each log line can
		/// show paths relative to them.
		/// </summary>
		private string pFromPath;
		private string pTargetPath;

		/// <exception cref="Exception"> </exception>
		protected internal CTesterSync(IXLogBase aLogger, CXFileDir targetDir, CXFileDir fromDir) : base(targetDir,fromDir)
		{
			// The logger is set before the paths are read, and the paths come from the base class,
			// which already holds both directories once its constructor has run.
			setLogger(aLogger);
			pFromPath = getFromDir().getAbsolutePath();
			pTargetPath = getTargetDir().getAbsolutePath();
		}

		internal virtual string getTargetPath()
		{
			return pTargetPath;
		}

		/// <summary>
		/// Strips the root prefix when the path starts with it and otherwise returns the path
		/// unchanged; for example "/root/a/b.txt" with start "/root" gives "/a/b.txt", and a null
		/// path is returned as null.
		/// </summary>
		private string getSubPath(string aAbsolutePath, string aStartPath)
		{
			if(aAbsolutePath != null && aAbsolutePath.StartsWith(aStartPath))
			{
				aAbsolutePath = aAbsolutePath.Substring(aStartPath.Length);
			}
			return aAbsolutePath;
		}

		/// <summary>
		/// The "target-&gt;" and "from---&gt;" tags have the same length, so target and source
		/// paths line up in the log.
		/// </summary>
		private string getSubTargetPath(string aAbsolutePath)
		{
			return ("target->" + getSubPath(aAbsolutePath, getTargetPath()));
		}

		internal virtual string getFromPath()
		{
			return pFromPath;
		}

		private string getSubFromPath(string aAbsolutePath)
		{
			return ("from--->" + getSubPath(aAbsolutePath, getFromPath()));
		}

		private string getSubTargetPath(CXFileBase aTarget)
		{
			return getSubTargetPath(aTarget.getAbsolutePath());
		}

		private string getSubFromPath(CXFileBase aFrom)
		{
			return getSubFromPath(aFrom.getAbsolutePath());
		}


		private bool isSimulator(CXFile aFrom)
		{
			return true;
		}

		/// <summary>
		/// Both sides get the same kind of filter, so the source and target listings that the base
		/// class compares are chosen by the same rules.
		/// </summary>
		protected internal override FileFilter getFileFiletFrom()
		{
			return new CSvnStandardFileFilter();
		}

		protected internal override FileFilter getFileFiletTarget()
		{
			return new CSvnStandardFileFilter();
		}

		/// <exception cref="Exception"> </exception>
		protected internal override void doAddOne(CXFile aFrom, string aKey, CXFileDir aTargetDir)
		{
			// Directories and files take separate branches: a directory would become a new
			// hierarchy under the target, and a file would be copied over any existing file of the
			// same name.
			if(aFrom.isDirectory())
			{
				logWrite("addOneDir=[%s] in [%s] from [%s].", new object[]
					{
						aKey, 
						getSubTargetPath(aTargetDir), 
						getSubFromPath(aFrom)
					});
				CXFileDir target = new CXFileDir(aTargetDir,aKey);
				// The "createHierarchy" line is logged whether or not the creation ran, so the log
				// looks the same in simulation and in real mode.
				if(! isSimulator(aFrom))
				{
					target.createHierarchy();
				}
				logWrite(" - createHierarchy=[%s]", new object[]
					{
						getSubTargetPath(target)
					});
			}
			else
			{
				logWrite("addOneFile=[%s] in [%s].", new object[]
					{
						aKey, 
						getSubTargetPath(aTargetDir)
					});
				CXFile CXFile = new CXFile(aTargetDir,aKey);
				if(! isSimulator(aFrom))
				{
					aFrom.copyTo(CXFile,true);
				}
				logWrite(" - copyTo [%s]", new object[]
					{
						getSubTargetPath(CXFile)
					});
			}
		}

		/// <exception cref="Exception"> </exception>
		protected internal override void doDeleteOne(CXFile aTarget)
		{
			// Only non-directory targets are logged, and nothing is deleted in either case.
			if(! aTarget.isDirectory())
			{
				logWrite("doDeleteOne=[%s] in [%s].", new object[]
					{
						aTarget.getName(), 
						getSubTargetPath(aTarget.getParent())
					});
			}
		}

		/// <exception cref="Exception"> </exception>
		protected internal override void doSyncOne(CXFile aFrom, CXFile aTarget)
		{
			if(! aFrom.isDirectory())
			{
				// A copy is reported only when the source is strictly newer; equal timestamps are
				// treated as already in sync, and directories are skipped.
				if(aFrom.lastModified() > aTarget.lastModified())
				{
					logWrite("doSyncOne=[%s] in [%s] from [%s].", new object[]
						{
							aTarget.getName(), 
							getSubTargetPath(aTarget.getParent()), 
							getSubFromPath(aFrom)
						});
					if(! isSimulator(aFrom))
					{
						aFrom.copyTo(aTarget,true);
					}
					logWrite(" - copyTo [%s]", new object[]
						{
							getSubTargetPath(aTarget)
						});
				}
			}
		}
	}

}

namespace com.lornetro.testers.util.file
{
	using CXFile = com.lornetro.util.CXFile;
	using CXFileDir = com.lornetro.util.CXFileDir;
	using CException = com.lornetro.util.CException;
	using CConsoleTester = com.lornetro.util.tester.CConsoleTester;
	using CTesterException = com.lornetro.util.tester.CTesterException;
	using File = java.io.File;
	using FilenameFilter = java.io.FilenameFilter;
	using StringBuilder = java.lang.StringBuilder;
	using StringTokenizer = java.util.StringTokenizer;
	using ZipEntry = java.util.zip.ZipEntry;
	using ZipFile = java.util.zip.ZipFile;

	/// <summary>
	/// Console tester with two commands: "ls" lists the .jar files in the lib folder under a fixed
	/// Axis2 path, and "dp" dumps the package directories inside those jars.
	/// </summary>
	public class CTestersAxis2Jars : CConsoleTester
	{
		internal class CFilterJar : FilenameFilter
		{
			internal CFilterJar(CTestersAxis2Jars aTester)
			{
				pTester = aTester;
			}

			/// <summary>
			/// The check is case-sensitive, so a name ending in ".JAR" is rejected.
			/// </summary>
			public virtual bool accept(File dir, string name)
			{
				return name.EndsWith(SUFFIX_JAR);
			}

			internal CTestersAxis2Jars pTester;
		}

		/// <exception cref="com.lornetro.util.tester.CTesterException"> </exception>
		public CTestersAxis2Jars(string[] aArgs) : base(aArgs)
		{
		}


		private CXFileDir getAxis2Dir()
		{
			return new CXFileDir(AXIS2PATH);
		}

		private CXFileDir getAxis2LibDir()
		{
			return new CXFileDir(getAxis2Dir(),"lib");
		}

		/// <summary>
		/// Turns the filtered names into file objects in the same order, so an index into the
		/// result matches an index into the name list.
		/// </summary>
		private CXFile[] getJarsFile(CXFileDir aDir)
		{
			string[] jarNames = getJarsFileName(aDir);
			int nbJars = jarNames.Length;
			CXFile[] jars = new CXFile[nbJars];
			{
				for(int i = 0; (i < nbJars); i++)
				{
					jars[i] = new CXFile(aDir,jarNames[i]);
				}
			}
			return jars;
		}

		private string[] getJarsFileName(CXFileDir aDir)
		{
			return aDir.list(new CFilterJar(this));
		}

		/// <summary>
		/// Any exception is printed as text, and "ls END" with the prompt is written whether or not
		/// the listing succeeded.
		/// </summary>
		private void displayListFiles(string aCommandLine)
		{
			addLine("ls START");
			try
			{
				string[] jarNames = getJarsFileName(getAxis2LibDir());
				int nbJars = jarNames.Length;
				addLineFormated("Nb Jars [%d] in the path [%s]",new object[]{java.lang.Integer.valueOf(nbJars), getAxis2LibDir().getAbsolutePath()});
				{
					for(int j = 0; (j < nbJars); j++)
					{
						addLineFormated(" - file(%d)=[%s]",new object[]{java.lang.Integer.valueOf(j), jarNames[j]});
					}
				}
			}
			catch(Exception e)
			{
				addLine(CException.eInString(e));
			}
			addLineAndPrompt("ls END");
		}

		/// <summary>
		/// Lists each non-META-INF directory entry of every jar as tab-separated columns: jar
		/// index, jar name, running entry number, entry name.
		/// </summary>
		private void displayDumpPackages(string aCommandLine)
		{
			addLine("dp START");
			try
			{
				CXFile[] jars = getJarsFile(getAxis2LibDir());
				int nbJars = jars.Length;
				// The counter is not reset per jar, so numbering runs across all jars; if the
				// first jar yields two entries (0 and 1), the second jar starts at 2.
				int count = 0;
				{
					for(int i = 0; (i < nbJars); i++)
					{
						ZipFile zp = new ZipFile(jars[i]);
						var entries = zp.entries();
						while (entries.hasMoreElements())
						{
							ZipEntry entry = (ZipEntry) entries.nextElement();
							// The inner if is the whole body of the outer one, so only directory
							// entries are tested against the META-INF prefix.
							if(entry.isDirectory())
								if(! entry.getName().StartsWith("META-INF"))
								{
									addLineFormated("%d\t%s\t%d\t%s",new object[]{java.lang.Integer.valueOf(i), jars[i].getName(), java.lang.Integer.valueOf(count), entry.getName()});
									count++;
								}
						}
					}
				}
			}
			catch(Exception e)
			{
				addLine(CException.eInString(e));
			}
			addLineAndPrompt("dp END");
		}

		private const string AXIS2PATH = "D:\\_devs_zenvirio\\X3RuntimeJULIET\\__LIBS\\LIB_AXIS2";

		/// <summary>
		/// On a startup failure the exception is printed to standard output and the process exits
		/// with status 1.
		/// </summary>
		public static void main(string[] args)
		{
			try
			{
				main(new CTestersAxis2Jars(args));
			}
			catch(Exception e)
			{
				java.lang.System.@out.println("com.lornetro.testers.util.file.CTestersAxis2Jars.main(): EXCEPTION\n");
				java.lang.System.@out.println(CException.eInString(e));
				java.lang.System.exit(1);
			}
		}

		protected internal override void buildHelp(StringBuilder aHelp)
		{
			base.buildHelp(aHelp);
			aHelp.append("ls ").append('\n');
		}


		public override void disposeTester()
		{
			base.disposeTester();
		}

		// ////////////////////////////////////////////////////
		// STATIC

		private static string[] CORRECTIONS = new string[]{"2007/10/23: Création"};
		/// <summary>
		/// Read once when the class is loaded, so later changes to the working-directory property
		/// are not seen by getCurrentDir.
		/// </summary>
		private static string CURRENTPATH = java.lang.System.getProperty("user.dir");

		public override string[] getCorrections()
		{
			return CORRECTIONS;
		}

		internal virtual CXFileDir getCurrentDir()
		{
			return new CXFileDir(CURRENTPATH);
		}

		protected internal override string getTraceClientName()
		{
			return "JARS";
		}

		private const string VERSION = "2001/07/06,12:00:00,000";

		public override string getVersion()
		{
			return VERSION;
		}

		/// <summary>
		/// With no arguments, a single argument is built that carries the inherited test parameter
		/// with the value "testvalue"; any given arguments are returned unchanged.
		/// </summary>
		public override string[] initArgs(string[] args)
		{
			if(args.Length == 0)
			{
				StringBuilder argsInit = new StringBuilder();
				base.addOneArgsParam(argsInit, CMDE_TEST, "testvalue");
				args = new string[]{argsInit.ToString()};
			}
			return args;
		}

		/// <exception cref="com.lornetro.util.CException"> </exception>
		public override void initTester()
		{
			// The base initialization runs first, and the configuration is built from the
			// arguments before it is displayed.
			base.initTester();
			setConfig(new CConfigTesterFile(getArgs()));
			displayConfig();
		}


		private const string CMDE_DP = "dp";
		private const string CMDE_LS = "ls";

		/// <summary>
		/// Command names match without regard to case; the result is true only for "ls" or "dp",
		/// and any other command is left unhandled here.
		/// </summary>
		public override bool monitorCommand(string aCommand, string aLine, StringTokenizer aST)
		{
			bool ret = false;
			if(CMDE_LS.Equals(aCommand, StringComparison.OrdinalIgnoreCase))
			{
				ret = true;
				displayListFiles(aLine);
			}
			else
			{
				if(CMDE_DP.Equals(aCommand, StringComparison.OrdinalIgnoreCase))
				{
					ret = true;
					displayDumpPackages(aLine);
				}
			}
			return ret;
		}


		private const string SUFFIX_JAR = ".jar";
	}

}

namespace com.lornetro.testers.util.timer
{
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using DecimalFormat = java.text.DecimalFormat;

	/// <summary>
	/// Measures the resolution of CTraceTimer: a warm-up loop runs first, then five timings of a 1
	/// ms sleep are printed with exactly three decimals.
	/// </summary>
	public class HRTimerResolution : object
	{

		/// <exception cref="Exception"> </exception>
		public static void main(string[] args)
		{
			DecimalFormat formatter = new DecimalFormat();
			formatter.setMinimumFractionDigits(3);
			formatter.setMaximumFractionDigits(3);
			CTraceTimer timer = new CTraceTimer();
			{
				// The warm-up results are discarded, so that the timed runs are not skewed by
				// first-call cost.
				for(int i = 0; (i < 3000); i++)
				{
					timer.start();
					timer.stop();
					timer.getDuration();
					timer.reset();
				}
			}

			{
				for(int i = 0; (i < 5); i++)
				{
					timer.start();
					java.lang.Thread.sleep(1L);
					timer.stop();
					java.lang.System.@out.println(("duration = " + formatter.format(timer.getDuration()) + " ms"));
					// The reset clears the timer between runs, so each printed duration covers
					// only one sleep.
					timer.reset();
				}
			}
		}
	}

}

namespace com.lornetro.testers.util.timer
{
	/// <summary>
	/// Shows the step size of the millisecond system clock by waiting for the value to change and
	/// printing each jump.
	/// </summary>
	public class SystemTimerResolution : object
	{

		public static void main(string[] args)
		{
			{
				// Warm-up calls whose results are discarded, so the first measured call does not
				// carry one-time cost.
				for(int i = 0; (i < 3000); i++)
				{
					java.lang.System.currentTimeMillis();
				}
			}
			long now = java.lang.System.currentTimeMillis();
			long previous = now;
			{
				for(int i = 0; (i < 5); i++)
				{
					while (now == previous) now = java.lang.System.currentTimeMillis();
					// The loop above spins until the clock value changes, so each delta is one
					// clock step; if the clock advances in 16 ms steps, each line reads "delta =
					// 16 ms".
					java.lang.System.@out.println(("delta = " + (now - previous) + " ms"));
					previous = now;
				}
			}
		}
	}

}

namespace com.lornetro.testers.util.xml
{
	using CConfigTester = com.lornetro.util.tester.CConfigTester;

	[Serializable]
	public class CConfigTesterXml : CConfigTester
	{
		public CConfigTesterXml(string[] aArgs) : base(aArgs)
		{
		}

		/// <summary>
		/// Fixed serialization identifier, so serialized instances stay compatible as long as the
		/// value is unchanged.
		/// </summary>
		private const long serialVersionUID = 3689070629811009073L;
	}

}
