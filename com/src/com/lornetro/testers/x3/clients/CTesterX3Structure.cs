/*
 * Runs an interactive console tester in which every line it writes through addLine gets a
 * time-stamp prefix. The "liststruct" command scans configs/structure under the working directory
 * for .xml files, prints each one's stem with a running index and records the stem once in
 * plistStructure. "loadstruct" is accepted but does nothing further, and any other command returns
 * false. Progress callbacks from the nested listener and segment callbacks both end up as console
 * output lines.
 */
using System;
using java.util;

using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.x3.comm.protocol;

using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.testers.x3.clients
{
	public class CTesterX3Structure : CConsoleTester, ISegmentListner
	{
		/// <summary>
		/// Activity listener that prints each progress report through the tester it was given, so
		/// the report also gets the time-stamp prefix.
		/// </summary>
		internal class CActivityistner : java.lang.Object, ISadfsqActivityListner
		{
			internal CTesterX3Structure pTester;
			internal CTesterX3Structure outerInstance;

			internal CActivityistner(CTesterX3Structure outerInstance, CTesterX3Structure aTester)
			{
				this.outerInstance = outerInstance;
				this.pTester = aTester;
			}

			/// <summary>
			/// For "Loading" at 40 the printed line is "Loading : [40/100]". It always returns
			/// true.
			/// </summary>
			public virtual bool listenActivity(string aActivityLib, int aPercent)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(aActivityLib);
				stringBuilder.append(java.lang.String.format(" : [%d/100]", new object[]
				{
					java.lang.Integer.valueOf(aPercent)
				}));
				this.pTester.addLine(stringBuilder.ToString());
				return true;
			}
		}

		/// <summary>
		/// File filter that accepts only names ending in lowercase ".js", matched case-sensitively.
		/// </summary>
		internal class FileJs : java.lang.Object, java.io.FileFilter 
		{
		  internal CTesterX3Structure outerInstance;

		  internal FileJs(CTesterX3Structure outerInstance)
		  {
				this.outerInstance = outerInstance;
		  }

		  public virtual bool accept(java.io.File pathname)
		  {
				return pathname.getName().EndsWith(".js", StringComparison.Ordinal);
		  }
		}

		/// <summary>
		/// Holds structure names as .xml file names with ".xml" removed. listStructure adds to it
		/// and never clears it, so names persist across repeated listings.
		/// </summary>
		internal java.util.List plistStructure;
		internal java.util.Map pLoadedStructure;
	
		internal const string FOLDER_CONFIGS = "configs";
		internal const string FOLDER_STRUCTURE = "structure";
		internal const string CMD_LISTSTRUCTUREXML = "liststruct";
		internal const string CMD_LISTLOADSTRUCTURE = "listloadedstruct";
		internal const string CMD_LOADSTRUCTURE = "loadstruct";
		internal const string CMD_DUMPSTRUCTURE = "dumpstruct";

		/// <summary>
		/// Puts the time string and one space in front of every line before the base class prints
		/// it.
		/// </summary>
		public override void addLine(string aLine)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(CStringFacilities.getTimeStringMMSSmmm());
			stringBuilder.append(' ');
			stringBuilder.append(aLine);
			base.addLine(stringBuilder.ToString());
		}

		public CTesterX3Structure(string[] aArgs) : base(aArgs)
		{
			this.plistStructure = new ArrayList();
			this.pLoadedStructure = new HashMap();
		}

		/// <summary>
		/// Appends the absolute configs folder under the user.dir property and returns the same
		/// builder, so calls can be chained.
		/// </summary>
		public virtual StringBuilder addConfigPathInSB(StringBuilder aSB)
		{
			aSB.append(java.lang.System.getProperty("user.dir"));
			aSB.append(java.io.File.separatorChar);
			aSB.append(FOLDER_CONFIGS);
			return aSB;
		}

		/// <summary>
		/// Uses a relative path, which java.io.File resolves against the working directory, and
		/// does nothing if the folder is missing or is not a directory.
		/// </summary>
		private void listStructure(bool display)
		{
			java.io.File structureDir = new java.io.File(new StringBuilder().append(FOLDER_CONFIGS).append(java.io.File.separatorChar).append(FOLDER_STRUCTURE).ToString());
			if (structureDir.exists() && structureDir.isDirectory())
			{
				// Counts only the .xml entries, so printed indexes run 0, 1, 2… with no gaps for
				// other files. listFiles does not guarantee order, so an index can differ between
				// runs.
				int xmlIndex = 0;
				java.io.File[] files = structureDir.listFiles();
				for (int i = 0; i < files.Length; i++)
				{
					java.io.File entry = files[i];
					// The match is case-sensitive, so a file named "A.XML" is skipped.
					if (entry.getAbsolutePath().EndsWith(".xml", StringComparison.Ordinal))
					{
						if (display)
						{
							StringBuilder stringBuilder = new StringBuilder().append(xmlIndex).append(" ");
							string name = entry.getName();
							// Removes every ".xml" in the name, not only the suffix; "a.xml.xml"
							// becomes "a", so "orders.xml" prints as "0 orders".
							stringBuilder.append(name.Replace(".xml", ""));
							this.addLine(stringBuilder.ToString());
						}
						// The contains check keeps each stem in the list only once, even across
						// repeated runs of the command.
						if (!this.plistStructure.contains(entry.getName().Replace(".xml", "")))
						{
							this.plistStructure.add(entry.getName().Replace(".xml", ""));
						}
						xmlIndex++;
					}
				}
			}
		}

		public static void main(string[] args)
		{
			try
			{
				CConsoleTester.main(new CTesterX3Structure(args));
			}
			catch (Exception ex)
			{
				java.lang.System.@out.println("main(): EXCEPTION\n");
				java.lang.System.@out.println(CException.eInString(ex));
				// Exits with status 1 after printing the exception.
				java.lang.System.exit(1);
			}
		}

		/// <summary>
		/// With "structure", the builder ends in
		/// "&lt;user.dir&gt;&lt;sep&gt;configs&lt;sep&gt;structure". The separator depends on the
		/// platform.
		/// </summary>
		public virtual StringBuilder addSubConfigPathInSB(StringBuilder aSB, string aSubFolder)
		{
			return this.addConfigPathInSB(aSB).append(java.io.File.separatorChar).append(aSubFolder);
		}

		protected internal override void buildHelp(StringBuilder aHelp)
		{
			base.buildHelp(aHelp);
		}

		/// <summary>
		/// Command names are matched ignoring case. Returning true means the command was handled
		/// here.
		/// </summary>
		public override bool monitorCommand(string aCommand, string aLine, StringTokenizer aST)
		{
			if (string.Equals(aCommand, CMD_LISTSTRUCTUREXML, StringComparison.OrdinalIgnoreCase))
			{
				this.listStructure(true);
				return true;
			}
			if (string.Equals(aCommand, CMD_LOADSTRUCTURE, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return false;
		}

		public virtual bool listenSegment(CSegment aSegment)
		{
			this.addLine(1, aSegment.toStringDescr());
			return true;
		}

		public override string[] getCorrections()
		{
			return null;
		}

		public override string getVersion()
		{
			return "X3WebJuliet";
		}

		/// <summary>
		/// Passes the runtime class, so a subclass reports its own type rather than this one.
		/// </summary>
		public virtual string whichListnerAmI()
		{
		  return CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this));
		}
	}
}
