/*
 * A console tester that adds file and folder commands to the CConsoleTester shell. monitorCommand
 * matches each entered command word and sends it to one display method. ls, ld, rm, md and compare
 * get the raw line, and the other commands get the token stream. Each method prints its result and
 * ends with a prompt, or "OK"/"KO" for most of them. ls, ld, rm and md work relative to
 * pCurrentDir, which only cd changes. isutf, lff and sync always resolve paths from the JVM
 * user.dir property.
 */
using System;
using System.Text;

namespace com.lornetro.testers.util.file
{
	using File = java.io.File;
	using FileFilter = java.io.FileFilter;
	using FilenameFilter = java.io.FilenameFilter;
	using StringTokenizer = java.util.StringTokenizer;
	using List = java.util.List;
	using ArrayList = java.util.ArrayList;
	using Iterator = java.util.Iterator;
	using Integer = java.lang.Integer;

	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CXFileDir = com.lornetro.util.CXFileDir;
	using CXFileUtf8 = com.lornetro.util.CXFileUtf8;
	using CXSortListFiles = com.lornetro.util.CXSortListFiles;
	using CException = com.lornetro.util.CException;
	using IFileFilterDisplay = com.lornetro.util.IFileFilterDisplay;
	using CFileFacilities = com.lornetro.util.CFileFacilities;
	using CXFileBase = com.lornetro.util.CXFileBase;
	using IXDirScanListener = com.lornetro.util.IXDirScanListener;
	using CConsoleTester = com.lornetro.util.tester.CConsoleTester;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;

	/// <summary>
	/// Cette classe implemente les commandes de manipulations de fichiers et de dossiers
	/// </summary>
	public class CTesterFile : CConsoleTester, IFileFilterDisplay
	{

		/// <summary>
		/// Cette classe ecoute les messages generes par le parcours de fichiers<br>
		/// Permettant ainsi de suivre le deroulement de la procedure de scan.
		/// </summary>
		internal class CDirScanListener : IXDirScanListener
		{
			/// <summary>
			/// Called once per scanned file: appends one dot to the pending line and counts the
			/// file in pIdx.
			/// </summary>
			virtual public void listenOneFile(int aScanLevel, int aIdx, CXFileBase aFile)
			{
				// The buffer is created lazily, so after a flush the next file starts a fresh dot
				// line.
				if (pSB == null)
				{
					pSB = new StringBuilder();
				}
				pSB.Append('.');
				++pIdx;

				// Every 40 files one line is printed and the buffer dropped; for example, after
				// the 80th file the output is "[80]" followed by 40 dots in brackets.
				if ((pIdx % 40) == 0)
				{
					outerInstance.addLineFormated("[%d][%s]", new object[]{Integer.valueOf(pIdx), pSB.ToString()});
					pSB = null;
				}
			}

			/// <summary>
			/// Flushes any partial line at the end of a scan; with 95 files, lines print at 40 and
			/// 80, and this call prints "[95]" with 15 dots. With an exact multiple of 40, pSB is
			/// already null and nothing prints.
			/// </summary>
			virtual public void listenEndScan()
			{
				if (pSB != null)
				{
					outerInstance.addLineFormated("[%d][%s]", new object[]{Integer.valueOf(pIdx), pSB.ToString()});
					pSB = null;
				}
			}

			/// <summary>
			/// pIdx is never reset, so the count runs across every scan this listener instance
			/// hears; ltf creates a new listener per command.
			/// </summary>
			internal CDirScanListener(CTesterFile outerInstance)
			{
				this.outerInstance = outerInstance;
				pIdx = 0;
				pSB = null;
			}

			private CTesterFile outerInstance;
			private int pIdx;
			private StringBuilder pSB;
		}

		/// <summary>
		/// File name filter used by isutf to pick the files it reads.
		/// </summary>
		internal class CTextFileFilter : FilenameFilter
		{
			/// <summary>
			/// Matching is a plain case-sensitive suffix test, so "NOTES.TXT" is rejected while
			/// "notes.txt" is accepted.
			/// </summary>
			internal string[] EXTS = {".txt", ".xml", ".xls", ".cfg", ".evt", ".java"};
			internal int MAX;

			/// <summary>
			/// Returns true on the first extension that ends the name; the directory argument is
			/// not consulted.
			/// </summary>
			public virtual bool accept(File aDir, string aName)
			{
				for(int i = 0; i < MAX; i++)
				{
					if(aName.EndsWith(EXTS[i]))
					{
						return true;
					}
				}
				return false;
			}

			internal CTextFileFilter(CTesterFile outerInstance)
			{
				// MAX caches the array length that accept loops over.
				MAX = EXTS.Length;
			}
		}
		private string VERSION = "2009/09/01,12:00:00,000";
		private static string[] CORRECTIONS = {"2009/09/01: reprise du help et ajout sync", "2001/07/06: gestion dec commandes cd et md", "2001/03/24: gestion des commandes ls et rm", "2001/03/24: Creation"};
		/// <summary>
		/// Command words compared against the typed command in monitorCommand; they also head the
		/// help lines.
		/// </summary>
		private const string CMDE_LS = "ls";
		private const string CMDE_LD = "ld";
		private const string CMDE_RM = "rm";
		private const string CMDE_CD = "cd";
		private const string CMDE_MD = "md";
		private const string CMDE_CMP = "compare";
		private const string CMDE_ISUTF = "isutf";
		private const string CMDE_LIST_TOOL_FILES = "ltf";
		private const string CMDE_LIST_FILTER_FILES = "lff";
		private const string CMDE_SYNC = "sync";
		/// <summary>
		/// Working directory for ls, ld, rm and md; it starts as user.dir and only displayChangeDir
		/// replaces it, after checking that the folder exists.
		/// </summary>
		private string pCurrentDir;

		/// <summary>
		/// Returns the index of the next space after aPosStart, or only when no space follows at
		/// all, the next '-'; -1 if neither. For "-N*.txt-R" with the option at 0, no space
		/// follows, so the '-' at 7 ends the value.
		/// </summary>
		public virtual int indexOfSep(string aLine, int aPosStart)
		{
		 int pos;

		 // Searching from aPosStart + 1 skips the option's own leading '-', which would otherwise
		 // be returned as the separator.
		 pos = aLine.IndexOf(' ', aPosStart + 1);
		 if (pos > -1)
		 {
		 return pos;
		 }
		 pos = aLine.IndexOf('-', aPosStart + 1);
		 return pos;
		}

		/// <summary>
		/// Collects up to three option values ("-&gt;", "-&lt;", and "-N" or "-n") into one
		/// space-separated filter string for CFileFacilities. Example: "ls -&gt;abc -N*.txt" finds
		/// "-&gt;" at 3 and a space at 8, giving "&gt;abc". It finds "-N" at 9 with no separator
		/// after it, giving "*.txt". The result is "&gt;abc *.txt".
		/// </summary>
		private string buildFilter(string aCommandLine)
		{
		 StringBuilder sb = new StringBuilder();
		 int pos;
		 int idxEnd;
		 string filter;

		 // The date options skip only the '-', so the comparison sign stays in the value passed on
		 // ("->x" yields ">x").
		 pos = aCommandLine.IndexOf("->");
		 if (pos > -1)
		 {
		 idxEnd = indexOfSep(aCommandLine, pos);
		 if (idxEnd == -1)
		 {
		 filter = aCommandLine.Substring(pos + 1);
		 }
		 else
		 {
		 filter = aCommandLine.Substring(pos + 1, (idxEnd) - (pos + 1));
		 }
		 if (sb.Length > 0)
		 {
		 sb.Append(' ');
		 }
		 sb.Append(filter);
		 }
		 // Only the first occurrence of each option is used; a second "-<" on the line is ignored.
		 pos = aCommandLine.IndexOf("-<");
		 if (pos > -1)
		 {
		 idxEnd = indexOfSep(aCommandLine, pos);
		 if (idxEnd == -1)
		 {
		 filter = aCommandLine.Substring(pos + 1);
		 }
		 else
		 {
		 filter = aCommandLine.Substring(pos + 1, (idxEnd) - (pos + 1));
		 }
		 if (sb.Length > 0)
		 {
		 sb.Append(' ');
		 }
		 sb.Append(filter);
		 }
		 // "-N" is searched first, and "-n" only when no "-N" exists, so at most one name filter
		 // is taken.
		 pos = aCommandLine.IndexOf("-N");
		 if (pos == -1)
		 {
		 pos = aCommandLine.IndexOf("-n");
		 }
		 if (pos > -1)
		 {
		 idxEnd = indexOfSep(aCommandLine, pos);
		 if (idxEnd == -1)
		 {
		 // The name option drops both characters, so "-N*.bak" contributes "*.bak".
		 filter = aCommandLine.Substring(pos + 2);
		 }
		 else
		 {
		 filter = aCommandLine.Substring(pos + 2, (idxEnd) - (pos + 2));
		 }
		 if (sb.Length > 0)
		 {
		 sb.Append(' ');
		 }
		 sb.Append(filter);
		 }
		 return sb.ToString();
		}

		/// <summary>
		/// Builds one output line in the order day, time, name, with each date part followed by a
		/// space; both date parts come from the file's last-modified time, and the name is the
		/// absolute path or just the last path element.
		/// </summary>
		private string displayOneFile(File aFile, bool aWithFullName, bool aWithDay, bool aWithTime)
		{
		 int withDay = aWithDay ? 1 : 0;
		 int withTime = aWithTime ? 1 : 0;
		 int withFullName = aWithFullName ? 1 : 0;
		 StringBuilder sb = new StringBuilder();

		 if (withDay != 0)
		 {
		 sb.Append(CStringFacilities.time2StringJJMMAAAA(aFile.lastModified())).Append(' ');
		 }
		 if (withTime != 0)
		 {
		 sb.Append(CStringFacilities.time2StringHHMMSS(aFile.lastModified())).Append(' ');
		 }
		 if (withFullName != 0)
		 {
		 sb.Append(aFile.getAbsolutePath());
		 }
		 else
		 {
		 sb.Append(aFile.getName());
		 }
		 return sb.ToString();
		}

		/// <summary>
		/// Prints the list size, then one line per entry numbered from 1 with its absolute path;
		/// every entry is cast to File.
		/// </summary>
		private void logFileList(List aFileList)
		{
		 addLineFormated("FileList.size=[%d]", new object[]{Integer.valueOf(aFileList.size())});
		 File iter;
		 Iterator it = aFileList.iterator();
		 int i = 0;

		 while (it.hasNext())
		 {
		 i++;
		 iter = (File)it.next();
		 addLineFormated("  - (%d)  [%s]", new object[]{Integer.valueOf(i), iter.getAbsolutePath()});
		 }
		}

		/// <summary>
		/// Formats the result of Java String.compareTo on the two values, for example
		/// "'src'.compareTo('pac')=(3)", the difference of the first differing characters; only the
		/// values appear in the text.
		/// </summary>
		private string displayResultCompare(string aNameA, string aValueA, string aNameB, string aValueB)
		{
		 StringBuilder res = new StringBuilder();
		 res.Append(java.lang.String.format("'%s'.compareTo('%s')=(%d)", new object[]{aValueA, aValueB, Integer.valueOf(java.lang.String.instancehelper_compareTo(aValueA, aValueB))}));
		 return res.ToString();
		}

		/// <summary>
		/// The working directory starts at the JVM user.dir.
		/// </summary>
		public CTesterFile(string[] aArgs) : base(aArgs)
		{
		 pCurrentDir = java.lang.System.getProperty("user.dir");
		}

		/// <summary>
		/// Reads every matching text file in a folder through CXFileUtf8.readAll and prints each
		/// file's index, name and read length. Any read error or missing folder ends the command
		/// with the exception and "KO".
		/// </summary>
		private void displayIsUTF(StringTokenizer aST)
		{
		 string currentDir;
		 string strFile;
		 try
		 {
		 currentDir = java.lang.System.getProperty("user.dir");
		 if (aST.hasMoreTokens())
		 {
		 strFile = aST.nextToken();
		 // A "./x" argument is appended to user.dir with its slash kept (Substring(1) drops only
		 // the dot); any other argument replaces the path entirely. pCurrentDir is not used here.
		 if (strFile.StartsWith("./"))
		 {
		 currentDir = new StringBuilder().Append(currentDir).Append(strFile.Substring(1)).ToString();
		 }
		 else
		 {
		 currentDir = strFile;
		 }
		 }
		 addLineFormated("Test text files in path [%s]", new object[]{currentDir});
		 CXFileDir fileDir = new CXFileDir(currentDir);
		 if (!fileDir.exists())
		 {
		 string msg = java.lang.String.format("path [%s] does'nt exist.", new object[]{currentDir});
		 throw new java.lang.Exception(msg);
		 }
		 // Only direct children accepted by CTextFileFilter are read; subfolders are not descended
		 // into.
		 File[] fileList = fileDir.listFiles(new CTextFileFilter(this));
		 int nb = fileList.Length;
		 string texte;
		 CXFileUtf8 file = null;
		 for(int i = 0; i < nb; i++)
		 {
		 // A new reader is created per file, and its text length is what gets reported.
		 file = new CXFileUtf8(fileList[i].getAbsolutePath());
		 texte = file.readAll();
		 addLineFormated("File(%d) [%s], length=[%d]", new object[]{Integer.valueOf(i),file.getName(),Integer.valueOf(texte.Length)});
		 }
		 addLineAndPrompt("OK");
		}
		catch (System.Exception e)
		{
		 addLine(e);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Runs four fixed filter demonstrations on the FILES folder under the user directory. Each
		/// demonstration builds a filter chain by passing the previous filter into the next factory
		/// call, prints the chain's ToString, scans, and logs the resulting list.
		/// </summary>
		private void displayListFilteredFiles(StringTokenizer aST)
		{
		 CXFileDir rootFolder;
		 FileFilter fileFilter;

		 try
		 {
		 // The tokenizer is not read; every path and pattern here is fixed.
		 rootFolder = new CXFileDir(CXFileDir.getUserDir(), "FILES");

		 // Semicolons separate several values in one pattern string, as in "class;tar.gz".
		 fileFilter = CXFileDir.getFilterExtension("class;tar.gz");
		 fileFilter = CXFileDir.getExcluderSubPath(".svn", fileFilter);
		 addLineFormated("Filter def:\n%s", new object[]{fileFilter});
		 ArrayList tlistF = rootFolder.scanAllFiles(fileFilter, true);
		 logFileList(tlistF);

		 fileFilter = CXFileDir.getExcluderName(".*\\$.*");
		 fileFilter = CXFileDir.getFilterExtension("class", fileFilter);
		 fileFilter = CXFileDir.getExcluderSubPath(".svn", fileFilter);
		 addLineFormated("Filter def:\n%s", new object[]{fileFilter});
		 tlistF = rootFolder.scanAllFiles(fileFilter, true);
		 logFileList(tlistF);

		 fileFilter = CXFileDir.getExcluderName(".*in.*");
		 fileFilter = CXFileDir.getFilterExtension("xml", fileFilter);
		 addLineFormated("Filter def:\n%s", new object[]{fileFilter});
		 // This pass uses getMyFiles with false instead of scanAllFiles with true.
		 tlistF = rootFolder.getMyFiles(fileFilter, false);
		 logFileList(tlistF);

		 fileFilter = CXFileDir.getFilterName(".*in.*;.*test_.*");
		 fileFilter = CXFileDir.getFilterExtension("xml;js", fileFilter);
		 fileFilter = CXFileDir.getExcluderSubPath("dir2", fileFilter);
		 addLineFormated("Filter def:\n%s", new object[]{fileFilter});
		 tlistF = rootFolder.scanAllFiles(fileFilter, true);
		 addLine(fileFilter.ToString());
		 logFileList(tlistF);

		 addLineAndPrompt("OK");
		}
		catch (Exception ex)
		{
		 addLine(ex);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Handles ls: builds the filter, reads the flags, lists files from pCurrentDir
		/// (recursively with -R/-r), and prints one displayOneFile line per entry; a null result
		/// and an empty result each get their own message.
		/// </summary>
		private void displayListFiles(string aCommandLine)
		{
		 string filter;
		 int isR;
		 int withFullName;
		 int withDay;
		 int withTime;
		 ArrayList tlistF;
		 int dim;
		 int i;
		 File file;

		 try
		 {
		 if (aCommandLine == null)
		 {
		 aCommandLine = "";
		 }
		 filter = buildFilter(aCommandLine);
		 // Flags are found by substring search anywhere in the line, so a letter pair inside a
		 // name filter also counts; for example, "-Nfoo-r.txt" turns recursion on.
		 isR = ((aCommandLine.IndexOf("-R") > -1) || (aCommandLine.IndexOf("-r") > -1)) ? 1 : 0;
		 withFullName = ((aCommandLine.IndexOf("-F") > -1) || (aCommandLine.IndexOf("-f") > -1)) ? 1 : 0;
		 withDay = ((aCommandLine.IndexOf("-D") > -1) || (aCommandLine.IndexOf("-d") > -1)) ? 1 : 0;
		 withTime = ((aCommandLine.IndexOf("-T") > -1) || (aCommandLine.IndexOf("-t") > -1)) ? 1 : 0;
		 // The filter string built above is passed as-is to both the flat and the recursive
		 // listing.
		 if (isR == 0)
		 {
		 tlistF = CFileFacilities.listFiles(pCurrentDir, filter);
		 }
		 else
		 {
		 tlistF = CFileFacilities.listFilesRecursive(pCurrentDir, filter);
		 }
		 if (tlistF == null)
		 {
		 addLine("file[] null !!!");
		 }
		 else
		 {
		 if (tlistF.size() == 0)
		 {
		 addLine("0 file !!!");
		 }
		 else
		 {
		 dim = tlistF.size();
		 for(i = 0; i < dim; i++)
		 {
		 file = (File)tlistF.get(i);
		 addLine(displayOneFile(file, withFullName != 0, withDay != 0, withTime != 0));
		 }
		 }
		 }
		 addLineAndPrompt("OK");
		}
		catch (Exception ex)
		{
		 addLine(ex);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Handles ld: scans folders under pCurrentDir into a CXSortListFiles collection and prints
		/// each entry with the same display flags as ls; it takes no name or date filter.
		/// </summary>
		private void displayListDirs(string aCommandLine)
		{
		 int isR;
		 int withFullName;
		 int withDay;
		 int withTime;
		 int withSortDate;
		 CXFileDir rootFolder;
		 CXSortListFiles col;
		 Iterator it;

		 try
		 {
		 if (aCommandLine == null)
		 {
		 aCommandLine = "";
		 }
		 isR = ((aCommandLine.IndexOf("-R") > -1) || (aCommandLine.IndexOf("-r") > -1)) ? 1 : 0;
		 withFullName = ((aCommandLine.IndexOf("-F") > -1) || (aCommandLine.IndexOf("-f") > -1)) ? 1 : 0;
		 withDay = ((aCommandLine.IndexOf("-D") > -1) || (aCommandLine.IndexOf("-d") > -1)) ? 1 : 0;
		 withTime = ((aCommandLine.IndexOf("-T") > -1) || (aCommandLine.IndexOf("-t") > -1)) ? 1 : 0;
		 // The flag passed to CXSortListFiles is true by default and becomes false only when "-SD"
		 // or "-sd" appears on the line.
		 withSortDate = 1;
		 if ((aCommandLine.IndexOf("-SD") > -1) || (aCommandLine.IndexOf("-sd") > -1))
		 {
		 withSortDate = 0;
		 }
		 rootFolder = new CXFileDir(pCurrentDir);
		 // scanAllDirs receives the collection and returns the one that is iterated, so the result
		 // is read from its return value.
		 col = new CXSortListFiles(withSortDate != 0);
		 col = rootFolder.scanAllDirs(col, isR != 0);
		 it = col.iterator();
		 while (it.hasNext())
		 {
		 addLine(displayOneFile((File)it.next(), withFullName != 0, withDay != 0, withTime != 0));
		 }
		 addLineAndPrompt("OK");
		}
		catch (Exception ex)
		{
		 addLine(ex);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Handles rm like ls but through the delete calls; all output, including an exception's
		/// text, is gathered in one buffer with newlines between entries.
		/// </summary>
		private void displayRemoveFiles(string aCommandLine)
		{
		 StringBuilder sb = new StringBuilder(1024);
		 string filter;
		 int isR;
		 int withFullName;
		 int withDay;
		 int withTime;
		 ArrayList tlistF;
		 int dim;
		 int i;
		 File file;

		 try
		 {
		 if (aCommandLine == null)
		 {
		 aCommandLine = "";
		 }
		 filter = buildFilter(aCommandLine);
		 isR = ((aCommandLine.IndexOf("-R") > -1) || (aCommandLine.IndexOf("-r") > -1)) ? 1 : 0;
		 withFullName = ((aCommandLine.IndexOf("-F") > -1) || (aCommandLine.IndexOf("-f") > -1)) ? 1 : 0;
		 withDay = ((aCommandLine.IndexOf("-D") > -1) || (aCommandLine.IndexOf("-d") > -1)) ? 1 : 0;
		 withTime = ((aCommandLine.IndexOf("-T") > -1) || (aCommandLine.IndexOf("-t") > -1)) ? 1 : 0;
		 if (isR == 0)
		 {
		 tlistF = CFileFacilities.delFiles(pCurrentDir, filter);
		 }
		 else
		 {
		 tlistF = CFileFacilities.delFilesRecursive(pCurrentDir, filter);
		 }
		 if (tlistF == null)
		 {
		 sb.Append("file[] null !!!");
		 }
		 else
		 {
		 if (tlistF.size() == 0)
		 {
		 sb.Append("0 file !!!");
		 }
		 else
		 {
		 dim = tlistF.size();
		 for(i = 0; i < dim; i++)
		 {
		 if (i > 0)
		 {
		 sb.Append('\n');
		 }
		 file = (File)tlistF.get(i);
		 sb.Append(displayOneFile(file, withFullName != 0, withDay != 0, withTime != 0));
		 }
		 }
		 }
		}
		catch (Exception ex)
		{
		 sb.Append(CException.eInString(ex));
		}
		 // A single prompt line is emitted whether the work succeeded or threw.
		 base.addLineAndPrompt(1, sb.ToString());
		}

		/// <summary>
		/// Resolves the cd argument into a candidate path and adopts it only if CFileFacilities
		/// reports that the folder exists; an empty candidate leaves pCurrentDir unchanged. The
		/// current directory is printed in every case that does not throw.
		/// </summary>
		private void displayChangeDir(StringTokenizer aST)
		{
		 string cd;
		 int pos;
		 int idxSep;
		 try
		 {
		 cd = "";
		 if (aST.hasMoreTokens())
		 {
		 cd = aST.nextToken();
		 }
		 // Two keywords, matched ignoring case, stand for fixed paths: one for a hard-coded
		 // folder, and "user" for the JVM user.dir.
		 if (string.Equals(cd, "xxx", StringComparison.OrdinalIgnoreCase))
		 {
		 cd = "D:\\+x3webDev\\tool";
		 }
		 else if (string.Equals(cd, "user", StringComparison.OrdinalIgnoreCase))
		 {
		 cd = java.lang.System.getProperty("user.dir");
		 }
		 else if (cd.StartsWith(".."))
		 {
		 // ".." is tested before "." because both start with a dot. With separator '/' and current
		 // dir "/home/user", pos is 5 and differs from the first separator at 0. "cd .." then
		 // gives "/home", and "cd ../tmp" gives "/home/tmp". From "/home" the only separator is
		 // both first and last, so nothing changes.
		 pos = pCurrentDir.LastIndexOf(File.separatorChar);
		 if (pos == -1)
		 {
		 cd = "";
		 }
		 else if (pos != pCurrentDir.IndexOf(File.separatorChar))
		 {
		 idxSep = cd.IndexOf(File.separatorChar);
		 if (idxSep == -1)
		 {
		 cd = pCurrentDir.Substring(0, pos);
		 }
		 else
		 {
		 cd = pCurrentDir.Substring(0, pos) + cd.Substring(idxSep);
		 }
		 }
		 else
		 {
		 cd = "";
		 }
		 }
		 else if (cd.StartsWith("."))
		 {
		 // "./sub" becomes pCurrentDir plus "/sub" (the separator is kept); a lone "." has no
		 // separator and leaves the directory unchanged. The separator test uses
		 // File.separatorChar, so on Windows only '\' counts.
		 pos = cd.IndexOf(File.separatorChar);
		 if (pos == -1)
		 {
		 cd = "";
		 }
		 else
		 {
		 cd = pCurrentDir + cd.Substring(pos);
		 }
		 }
		 // Any other argument, relative or absolute, is tried unchanged as a full path.
		 if (!cd.Equals(""))
		 {
		 if (CFileFacilities.isFolderExist(cd))
		 {
		 pCurrentDir = cd;
		 }
		 else
		 {
		 base.addLine(1, "unknon dir =[" + cd + "] !");
		 }
		 }
		 base.addLineAndPrompt(1, "current dir =[" + pCurrentDir + "]");
		}
		catch (Exception ex)
		{
		 base.addLineAndPrompt(1, CException.eInString(ex));
		}
		}

		/// <summary>
		/// Handles md: sets the last-modified time of files matched by the filter under
		/// pCurrentDir, optionally recursively, to the timestamp given by -M/-m, then prints each
		/// returned file.
		/// </summary>
		private void displayMofifyFile(string aCommandLine)
		{
		 StringBuilder sb = new StringBuilder(1024);
		 string filter;
		 int isR;
		 int withFullName;
		 int withDay;
		 int withTime;
		 string strTime;
		 long timeModified;
		 int posDate;
		 int idxEnd;
		 java.lang.StringBuilder sbParam;
		 ArrayList tlistF;
		 int dim;
		 int i;
		 File file;

		 try
		 {
		 strTime = null;
		 timeModified = 0;

		 if (aCommandLine == null)
		 {
		 aCommandLine = "";
		 }
		 // A line ending in "xxx" is replaced by a fixed sample command line before any parsing.
		 if (aCommandLine.EndsWith("xxx"))
		 {
		 aCommandLine = "md -R -N*.bak -D -T -F -M20010702111111";
		 }

		 filter = buildFilter(aCommandLine);

		 // As with -N, the uppercase form wins, and the value runs from after the two option
		 // characters up to indexOfSep's separator.
		 posDate = aCommandLine.IndexOf("-M");
		 if (posDate == -1)
		 {
		 posDate = aCommandLine.IndexOf("-m");
		 }
		 if (posDate != -1)
		 {
		 idxEnd = indexOfSep(aCommandLine, posDate);
		 if (idxEnd == -1)
		 {
		 strTime = aCommandLine.Substring(posDate + 2);
		 }
		 else
		 {
		 strTime = aCommandLine.Substring(posDate + 2, (idxEnd) - (posDate + 2));
		 }
		 // The value is expected as 14 digits, year to second, in the AAAAmmjjhhmmss order shown
		 // in the message below.
		 timeModified = CStringFacilities.stringTimeAAAAmmjjhhmmssToLong(strTime);
		 }
		 // A result of 0 (no -M/-m, or a value the parser returns 0 for) stops the command before
		 // any file is touched and only prints a message.
		 if (timeModified == 0)
		 {
		 sb.Append("can't find a date 'AAAAmmjjhhmmss' in the command [" + aCommandLine + "] \n");
		 }
		 else
		 {
		 isR = ((aCommandLine.IndexOf("-R") > -1) || (aCommandLine.IndexOf("-r") > -1)) ? 1 : 0;
		 withFullName = ((aCommandLine.IndexOf("-F") > -1) || (aCommandLine.IndexOf("-f") > -1)) ? 1 : 0;
		 withDay = ((aCommandLine.IndexOf("-D") > -1) || (aCommandLine.IndexOf("-d") > -1)) ? 1 : 0;
		 withTime = ((aCommandLine.IndexOf("-T") > -1) || (aCommandLine.IndexOf("-t") > -1)) ? 1 : 0;
		 sbParam = new java.lang.StringBuilder(256);
		 CStringFacilities.addInStringDescr(sbParam, "CommandLine", aCommandLine);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "Filter", filter);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "Recursive", isR != 0);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "WithFullName", withFullName != 0);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "WithDay", withDay != 0);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "WithTime", withTime != 0);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "Date", strTime);
		 sbParam.append(13);
		 CStringFacilities.addInStringDescr(sbParam, "TimeStamp", (long)timeModified);
		 sbParam.append(13);
		 base.addLine(1, sb.ToString());

		 // The filter and timestamp go to the flat or recursive setter, whose returned list is
		 // displayed like rm's.
		 if (isR == 0)
		 {
		 tlistF = CFileFacilities.setFilesLastModified(pCurrentDir, filter, timeModified);
		 }
		 else
		 {
		 tlistF = CFileFacilities.setFilesLastModifiedRecursive(pCurrentDir, filter, timeModified);
		 }
		 if (tlistF == null)
		 {
		 sb.Append("file[] null !!!");
		 }
		 else
		 {
		 if (tlistF.size() == 0)
		 {
		 sb.Append("0 file !!!");
		 }
		 else
		 {
		 dim = tlistF.size();
		 for(i = 0; i < dim; i++)
		 {
		 if (i > 0)
		 {
		 sb.Append('\n');
		 }
		 file = (File)tlistF.get(i);
		 sb.Append(displayOneFile(file, withFullName != 0, withDay != 0, withTime != 0));
		 }
		 }
		 }
		 }
		}
		catch (Exception ex)
		{
		 sb.Append(CException.eInString(ex));
		}
		 base.addLineAndPrompt(1, sb.ToString());
		}

		/// <summary>
		/// Prints Java compareTo results for fixed string pairs. Equal strings give 0 ("bin"
		/// against "bin"), and "AAA" against "src" is negative because uppercase letters sort
		/// before lowercase.
		/// </summary>
		private void displayCompare(string aCommandLine)
		{
		 string w1;
		 string w2;
		 string w3;
		 string w4;
		 string w5;
		 string w6;
		 string w7;

		 try
		 {
		 w1 = "src";
		 w2 = "pac";
		 w3 = "MET";
		 w4 = "FIL";
		 w5 = "bin";
		 w6 = "bin";
		 w7 = "AAA";
		 addLine(displayResultCompare("w1", w1, "w2", w2));
		 addLine(displayResultCompare("w2", w2, "w3", w3));
		 addLine(displayResultCompare("w3", w3, "w4", w4));
		 addLine(displayResultCompare("w4", w4, "w5", w5));
		 addLine(displayResultCompare("w5", w5, "w6", w6));
		 addLine(displayResultCompare("w6", w6, "w7", w7));
		 addLine(displayResultCompare("w7", w7, "w1", w1));
		 addLineAndPrompt("OK");
		}
		catch (System.Exception ex)
		{
		 addLine(ex);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Handles ltf: scans a fixed folder recursively with an extension filter and a sub-path
		/// excluder, timing only the scan call, then numbers each found file from 1.
		/// </summary>
		private void displayListFiles(StringTokenizer aST)
		{
		 string sPath;
		 CTraceTimer timer;
		 CXFileDir rootFolder;
		 CXSortListFiles list;
		 FileFilter filterAll;
		 FileFilter filter;

		 try
		 {
		 timer = new CTraceTimer();
		 sPath = @"D:/X3WebJuliet/AWIS/tool";
		 addLineFormated("List Files in [%s]", new object[]{sPath});

		 rootFolder = new CXFileDir(sPath);
		 // The listener attached here prints progress dots during the scan, so the dot lines
		 // appear before the duration line.
		 rootFolder.setScanListner(new CDirScanListener(this));
		 filterAll = CXFileDir.getFilterExtension("mdl");
		 filter = CXFileDir.getExcluderSubPath(@"\SOFTS", filterAll);
		 // The timer wraps only scanAllFiles, so printing the listing is not included in the
		 // reported duration.
		 timer.start();
		 list = rootFolder.scanAllFiles(filter, true);
		 timer.stop();
		 addLineFormated("Duration=[%s]", new object[]{timer.getFormatedDuration()});

		 int i = 0;
		 Iterator it = list.iterator();
		 while (it.hasNext())
		 {
		 File file = (File)it.next();
		 addLineFormated("File(%d)=[%s]", new object[]{Integer.valueOf(++i), file.getAbsolutePath()});
		 }
		 addLineAndPrompt("OK");
		}
		catch (System.Exception ex)
		{
		 addLine(ex);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Builds the source and target folders under user.dir and runs CTesterSync on them with
		/// this tester's log; any exception is printed and ends with "KO".
		/// </summary>
		private void displaySync(StringTokenizer aST)
		{
		 CXFileDir currentDir;
		 CXFileDir dirA;
		 CXFileDir dirB;
		 CTesterSync sync;

		 try
		 {
		 currentDir = new CXFileDir(java.lang.System.getProperty("user.dir"));
		 dirA = new CXFileDir(currentDir, "/FILES/test_sync/dirsFrom");
		 dirB = new CXFileDir(currentDir, "/FILES/test_sync/dirsTarget");
		 sync = new CTesterSync(getConsoleTesterLog(), dirA, dirB);
		 sync.exec();
		 addLineAndPrompt("OK");
		}
		catch (System.Exception ex)
		{
		 addLine(ex);
		 addLineAndPrompt("KO");
		}
		}

		/// <summary>
		/// Construit la ligne d'aide generale a afficher sur un ecran de saisie
		/// </summary>
		/// <param name="aHelp"> StringBuffer le buffer de construction de la chaine d'aide. </param>
		protected internal override void buildHelp(java.lang.StringBuilder aHelp)
		{
		 // The base help comes first and the file commands are appended after it; this text is
		 // display only, and the option parsing lives in the display methods.
		 base.buildHelp(aHelp);
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_CD, "[path|id]"});
		 addHelpSubLine(aHelp, new string[]{"Change directory"});
		 addHelpSubLine(aHelp, new string[]{"cd path => current_dir = path"});
		 addHelpSubLine(aHelp, new string[]{"cd .. => up one level"});
		 addHelpSubLine(aHelp, new string[]{"cd ./sub_path => current_dir = current_dir + sub_path )"});
		 addHelpSubLine(aHelp, new string[]{"cd user => current_dir = current java system user.dir )"});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_LS, "[-Rr] [-Pp] [-Dd] [-Tt] [-Nn*.*] [->20000101] [-<20001212]"});
		 addHelpSubLine(aHelp, new string[]{"List files"});
		 addHelpSubLine(aHelp, new string[]{"-Rr recursive"});
		 addHelpSubLine(aHelp, new string[]{"-Ee directories"});
		 addHelpSubLine(aHelp, new string[]{"-Dd with date"});
		 addHelpSubLine(aHelp, new string[]{"-Tt with time"});
		 addHelpSubLine(aHelp, new string[]{"-Ff with full name"});
		 addHelpSubLine(aHelp, new string[]{"-Nn name filter"});
		 addHelpSubLine(aHelp, new string[]{"-< modified date less filter"});
		 addHelpSubLine(aHelp, new string[]{"-> modified date greater filter"});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_LD, "[-Rr] [-Pp] [-Dd] [-Tt] [-SA] [-SD]"});
		 addHelpSubLine(aHelp, new string[]{"List directory"});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_RM, "[-Rr] [-Pp] [-Dd] [-Tt] [-Nn*.*] [->20000101] [-<20001212]"});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_MD, "[-Rr] [-Pp] [-Dd] [-Tt] [-N*.*] [->20000101] [-<20001212] [-Mm20010705130000]"});
		 addHelpSubLine(aHelp, new string[]{"make directory"});
		 addHelpSubLine(aHelp, new string[]{"-Mm modified date "});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_ISUTF, "[path]"});
		 addHelpSubLine(aHelp, new string[]{"Teste si les fichiers presents dans le dossier courant sont encodes en UTF-8."});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_LIST_TOOL_FILES});
		 addHelpSubLine(aHelp, new string[]{"Liste les fichiers *.mdl presents dans le dossier D:/X3WebJuliet/AWIS/tool"});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_LIST_FILTER_FILES});
		 addHelpSubLine(aHelp, new string[]{"Liste les fichiers  presents dans le dossier ./FILES en appliquant des filtres."});
		 aHelp.append('\n');
		 addHelpLine(aHelp, new string[]{CMDE_SYNC});
		 addHelpSubLine(aHelp, new string[]{"Synchronise les dossiers ./FILES/test_sync/dirsFrom et ./FILES/test_sync/dirsTarget"});
		 aHelp.append('\n');
		}

		/// <summary>
		/// Filter display callback: prints one line per tested file with its name, whether it was
		/// accepted, and the two running counts supplied by the caller.
		/// </summary>
		public virtual void displayTestedFile(File aFile, bool aAccepted, int aNbFiles, int aNbAcceptedFile)
		{
		 int accepted = aAccepted ? 1 : 0;
		 java.lang.StringBuilder sb = new java.lang.StringBuilder(128);
		 CStringFacilities.addInStringDescr(sb, "File", aFile.ToString());
		 CStringFacilities.addInStringDescr(sb, "Accepted", accepted != 0);
		 CStringFacilities.addInStringDescr(sb, "NbFiles", aNbFiles);
		 CStringFacilities.addInStringDescr(sb, "NbAcceptedFile", aNbAcceptedFile);
		 base.addLine(1, sb.toString());
		 return;
		}

		/// <summary>
		/// Cette methode est appelee juste avant la mort du Testeur.
		/// </summary>
		public override void disposeTester()
		{
		 base.disposeTester();
		 return;
		}

		/// <summary>
		/// Cette methode initialise le testeur
		/// </summary>
		/// <exception cref="CException"> si une exception se produit. </exception>
		public override void initTester()
		{
		 // The order matters: the base setup runs first, then the CConfigTesterFile built from the
		 // arguments is installed, and only then is the configuration displayed.
		 base.initTester();
		 base.setConfig(new CConfigTesterFile(getArgs()));
		 displayConfig();
		 return;
		}

		/// <summary>
		/// Retourne le nom du trace pour les messages lies a ce <code>CTester</code><br>
		/// La valeur retournee peuvent etre DEV,FILE,CLI,SRV,REQ
		/// </summary>
		/// <returns> le nom du client de messages pour teser la classe fille </returns>
		protected internal override string getTraceClientName()
		{
		 return "FILE";
		}

		/// <summary>
		/// Methode publique utilise pour recuperer les informations de Corrections
		/// </summary>
		/// <returns> le tableau des lignes de correction </returns>
		public override string[] getCorrections()
		{
		 return CORRECTIONS;
		}

		/// <summary>
		/// Methode publique utilise pour recuperer la derniere information de Version<br>
		/// Cette chaine represente la date de modification la plus recente du testeur
		/// </summary>
		/// <returns> la chaine de version </returns>
		public override string getVersion()
		{
		 return VERSION;
		}

		/// <summary>
		/// Cette methode est redefinie, afin de verifier la presence des arguments obligatoires.</br>
		/// Si sont absents, alors ceux ci sont generes par analyse des parametres systemes
		/// </summary>
		/// <param name="args"> les argument d'initialisation </param>
		/// <returns> les arguments corrects </returns>
		public override string[] initArgs(string[] args)
		{
		 // With no arguments, a single default argument is built from the inherited CMDE_TEST key
		 // and a fixed value; non-empty arguments are returned unchanged.
		 if (args.Length == 0)
		 {
		 java.lang.StringBuilder sb = new java.lang.StringBuilder();
		 base.addOneArgsParam(sb, CMDE_TEST, "testvalue");
		 args = new string[1];
		 args[0] = sb.toString();
		 }
		 return args;
		}

		/// <summary>
		/// Methode main de cette classe
		/// </summary>
		/// <param name="args"> les arguments d'entree </param>
		public static void main(string[] args)
		{
		 // Any exception during tester startup or its run is printed, and the process exits with
		 // status 1.
		 try
		 {
		 CConsoleTester.main(new CTesterFile(args));
		}
		catch (System.Exception ex)
		{
		 Console.Out.WriteLine("com.lornetro.testers.util.file.CTesterFile.main(): EXCEPTION\n");
		 Console.Out.WriteLine(CException.eInString(ex));
		 java.lang.System.exit(1);
		}
		 return;
		}

		/// <summary>
		/// Cette methode analyse la ligne saisie par l'utilisateur
		/// </summary>
		/// <param name="aCommand"> la commande saisie </param>
		/// <param name="aLine"> la ligne saisie (uniquement si aST est invalide </param>
		/// <param name="aST"> le parcoureur de tokens, ou null </param>
		/// <returns> <code>true</code> si commande traitee par le testeur sinon <code>false</code> </returns>
		public override bool monitorCommand(string aCommand, string aLine, StringTokenizer aST)
		{
		 // The first matching word wins. isutf, lff, ls, ld, rm, cd, md and compare must match
		 // exactly in case; ltf and sync ignore case. cd, isutf, lff, ltf and sync get the
		 // tokenizer, while the others get the raw line. An unmatched word leaves retVal at 0.
		 int retVal = 0;
		 if (CMDE_ISUTF.Equals(aCommand))
		 {
		 retVal = 1;
		 displayIsUTF(aST);
		 }
		 else if (CMDE_LIST_FILTER_FILES.Equals(aCommand))
		 {
		 retVal = 1;
		 displayListFilteredFiles(aST);
		 }
		 else if (aCommand.Equals(CMDE_LS))
		 {
		 retVal = 1;
		 displayListFiles(aLine);
		 }
		 else if (aCommand.Equals(CMDE_LD))
		 {
		 retVal = 1;
		 displayListDirs(aLine);
		 }
		 else if (aCommand.Equals(CMDE_RM))
		 {
		 retVal = 1;
		 displayRemoveFiles(aLine);
		 }
		 else if (aCommand.Equals(CMDE_CD))
		 {
		 retVal = 1;
		 displayChangeDir(aST);
		 }
		 else if (aCommand.Equals(CMDE_MD))
		 {
		 retVal = 1;
		 displayMofifyFile(aLine);
		 }
		 else if (aCommand.Equals(CMDE_CMP))
		 {
		 retVal = 1;
		 displayCompare(aLine);
		 }
		 else if (string.Equals(CMDE_LIST_TOOL_FILES, aCommand, StringComparison.OrdinalIgnoreCase))
		 {
		 retVal = 1;
		 displayListFiles(aST);
		 }
		 else if (string.Equals(CMDE_SYNC, aCommand, StringComparison.OrdinalIgnoreCase))
		 {
		 retVal = 1;
		 displaySync(aST);
		 }
		 return retVal != 0;
		}
	}

}
