/*
 * Wraps a directory path in a CXFileBase subclass and offers listing, recursive scanning, copy,
 * move, removal and charset conversion over its tree. getMyFiles and getMySortedFiles do the
 * listing: they turn each java.io.File entry into a CXFile, CXFileText or CXFileDir through the
 * overridable newFile and newFileDir factories. The scan, copy, move, remove and process methods
 * walk the tree by recursing into those CXFileDir entries. A scan listener and a scan level are
 * per-instance state; scanAllFiles hands them down to each child so that only the level-zero call
 * reports the end of the scan. Static factories build extension, sub-path, name and Svn filters
 * that chain through a sub-filter, and two static directories (temp and user) are resolved once
 * when the class is first used.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.util;
using com.lornetro.util.rsrc;
using ikvm.runtime;
using IKVM.Attributes;
using java.io;
using java.nio.charset;
using java.util;
using Boolean = System.Boolean;
using Integer = System.Int32;
using Long = System.Int64;
using Class = java.lang.Class;
using String = System.String;

namespace com.lornetro.util
{
	/// <summary>
	/// A directory handle on CXFileBase. Listing builds a fresh CXFileDir for every subdirectory,
	/// so state set on one instance (listener, scan level) reaches a child only where a method
	/// copies it over.
	/// </summary>
	[Serializable]
	[Implements(new String[]{"com.lornetro.util.IXFilesContainer"})]
	public class CXFileDir : CXFileBase, IXFilesContainer
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void iz()
		{
		}

		private const Long serialVersionUID = 3257562910606570550L;

		// Optional receiver of one notification per entry built by getMyFiles or getMySortedFiles,
		// and of the end-of-scan call in scanAllFiles. Null means no notifications are sent.
		private IXDirScanListener pDirScanListener;

		// Depth of this instance within a scanAllFiles walk. The directory the scan starts on
		// keeps 0 and each child gets its parent's level + 1. The value is passed to the listener
		// and decides which call sends listenEndScan.
		private Integer pScanLevel;

		// Shared temp directory, built once in the static constructor. If getTempAbsolutePath
		// fails it returns null, and checkPath passes that null straight to the base constructor.
		private static CXFileDir sTempDir;

		// Shared handle on the Java "user.dir" system property, the working directory of the
		// process at class initialisation.
		private static CXFileDir sUserDir;

		// <init>(Ljava.lang.String;)V
		[LineNumberTable(new byte[]{159, 136, 98, 239, 160, 167, 232, 160, 221, 232, 158, 125})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileDir(string aFullPath)
			: base(checkPath(aFullPath))
		
		{
			// A new instance starts with no listener and at level 0. checkPath in the constructor
			// call has already dropped one trailing separator from the path.
			pDirScanListener = null;
			pScanLevel = 0;
		}

		// <init>(Lcom.lornetro.util.CXFileDir;Ljava.lang.String;)V
		[LineNumberTable(new byte[]{159, 135, 162, 240, 160, 161, 232, 160, 221, 232, 158, 131})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileDir(CXFileDir aParentDir, string aSubDir)
			: base(aParentDir, checkPath(aSubDir))
		
		{
			// The sub-path is normalised by checkPath before the base constructor joins it to the
			// parent directory.
			pDirScanListener = null;
			pScanLevel = 0;
		}

		// <static_init>()V
		[LineNumberTable(new byte[]{158, 158, 71, 240, 85})]
		static CXFileDir()
		{
			// Both shared directories are built when the class is first used. Every caller of
			// getTempDir and getUserDir then gets these same two instances.
			sTempDir = new CXFileDir(CXFileDir.getTempAbsolutePath());
			sUserDir = new CXFileDir(java.lang.System.getProperty("user.dir"));
		}

		// getUserDir()Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(989)]
		public static CXFileDir getUserDir()
		{
			// The same instance is returned on every call, so a listener set on it is seen by
			// every other caller.
			return CXFileDir.sUserDir;
		}

		// getFilterExtension(Ljava.lang.String;)Ljava.io.FileFilter;
		[LineNumberTable(819)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterExtension(string aListExt)
		{
			// A null sub-filter means the extension filter works alone, with no filter chained
			// behind it.
			return getFilterExtension(aListExt, null);
		}

		// getExcluderSubPath(Ljava.lang.String;Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(872)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderSubPath(string aListSubPath, java.io.FileFilter aSubFileFilter)
		{
			// The third argument false selects the excluding variant. Each getFilterX factory
			// passes true to the same filter class.
			return new CXFileFilterSubPath(aListSubPath, aSubFileFilter, false);
		}

		// scanAllFiles(Ljava.io.FileFilter;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 43, 129, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllFiles(java.io.FileFilter aFilter, Boolean aSubDirs)
		{
			// A null list makes the four-argument overload allocate a fresh CXSortListFiles. false
			// keeps file entries as plain CXFile objects.
			return scanAllFiles(null, aFilter, aSubDirs, false);
		}

		// getExcluderName(Ljava.lang.String;)Ljava.io.FileFilter;
		[LineNumberTable(903)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderName(string aListRegExp)
		{
			return getExcluderName(aListRegExp, null);
		}

		// getFilterExtension(Ljava.lang.String;Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(830)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterExtension(string aListExt, java.io.FileFilter aSubFileFilter)
		{
			// true makes the filter keep matching extensions; getExcluderExtension builds the same
			// class with false.
			return new CXFileFilterExtension(aListExt, aSubFileFilter, true);
		}

		// getMyFiles(Ljava.io.FileFilter;Z)Ljava.util.ArrayList;
		[LineNumberTable(new byte[]{159, 69, 129, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ArrayList getMyFiles(java.io.FileFilter aFilter, Boolean aWithDirs)
		{
			// false builds plain CXFile entries rather than CXFileText.
			return getMyFiles(aFilter, aWithDirs, false);
		}

		// getFilterName(Ljava.lang.String;)Ljava.io.FileFilter;
		[LineNumberTable(945)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterName(string aListRegExp)
		{
			return getFilterName(aListRegExp, null);
		}

		// setScanListner(Lcom.lornetro.util.IXDirScanListener;)V
		[LineNumberTable(new byte[]{159, 93, 66, 104})]
		public virtual void setScanListner(IXDirScanListener aDirScanListener)
		{
			// The listener is stored on this instance only. scanAllFiles copies it into each
			// subdirectory it recurses into; scanAll, scanAllDirs, processAllFiles and copy or
			// move do not.
			pDirScanListener = aDirScanListener;
		}

		// scanAllDirs(Lcom.lornetro.util.CXSortListFiles;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 11, 97, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllDirs(CXSortListFiles aList, Boolean aSubDirs)
		{
			// The true flag makes getMyFiles build CXFileText objects for files, but scanAllDirs
			// adds only directories, so it does not change the result.
			return scanAllDirs(aList, null, aSubDirs, true);
		}

		// scanAll(Ljava.io.FileFilter;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{158, 252, 65, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAll(java.io.FileFilter aFilter, Boolean aSubDirs)
		{
			return scanAll(null, aFilter, aSubDirs, false);
		}

		// createHierarchy()Z
		[LineNumberTable(new byte[]{159, 64, 130, 107, 136, 108})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Boolean createHierarchy()
		{
			// Returns false whenever the path already exists, whether as a directory or as a file,
			// so false can also mean that nothing needed creating.
			if (exists())
			{
				return false;
			}
			// mkdirs creates any missing parent directories as well.
			Boolean flag = mkdirs();
			if (!flag)
			{
				// When mkdirs reports failure, the result is taken from polling whether the
				// directory shows up anyway. With seconds = 1, waitFor polls for about 3.2 seconds
				// before giving up.
				flag = CXFileDir.waitFor(this, 1);
			}
			return flag;
		}

		// failIfNotExist()V
		[LineNumberTable(new byte[]{159, 116, 130, 127, 30})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void failIfNotExist()
		{
			// getMyFiles and getMySortedFiles call this first, so listing a missing directory
			// throws instead of going on to listFiles.
			if (!exists())
			{
				java.lang.StringBuilder stringBuilder = 
					new java.lang.StringBuilder().append("Directory not found [");
				String absolutePath = getAbsolutePath();
				String message = stringBuilder.append(absolutePath).append("]").toString();

				// IOException is a checked Java exception, but here it propagates undeclared to
				// callers of every listing and scanning method.
				java.io.IOException exception = new java.io.IOException(message);
				throw exception;
			}
		}

		// checkPath(Ljava.lang.String;)Ljava.lang.String;
		[LineNumberTable(new byte[]{159, 121, 162, 102, 107, 105, 138, 153})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static String checkPath(String aPath)
		{
			// Null passes through unchanged, so the constructors hand null on to the base class.
			if (aPath == null)
			{
				return null;
			}
			// An empty path is returned before the last-character test, which would otherwise
			// index position -1.
			if (aPath.Length == 0)
			{
				return aPath;
			}
			aPath = CXFileBase.checkSeparator(aPath);
			int lastIndex = aPath.Length - 1;
			// Only the last character is tested, so at most one trailing separator is removed.
			// With '/' as separator, "a/b/" becomes "a/b" and "a//" becomes "a/".
			if (aPath[lastIndex] == File.separatorChar)
			{
				aPath = aPath.Substring(0, lastIndex);
			}
			return aPath;
		}

		// newFile(Ljava.lang.String;Z)Lcom.lornetro.util.CXFile;
		[LineNumberTable(new byte[]{159, 99, 161, 67, 100, 138})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CXFile newFile(String aPath, Boolean aInstanciateTxtFiles)
		{
			// Entry factory used by both listing methods. Subclasses can override it to return
			// other CXFile types. The flag picks CXFileText over CXFile.
			CXFile result;
			if (aInstanciateTxtFiles)
			{
				result = new CXFileText(aPath);

			}
			else
			{
				result = new CXFile(aPath);
			}
			return result;
		}

		// hasScanListener()Z
		[LineNumberTable(206)]
		private Boolean hasScanListener()
		{
			return this.pDirScanListener != null;
		}

		// getScanListener()Lcom.lornetro.util.IXDirScanListener;
		[LineNumberTable(201)]
		private IXDirScanListener getScanListener()
		{
			return this.pDirScanListener;
		}

		// getScanLevel()I
		[LineNumberTable(417)]
		private Integer getScanLevel()
		{
			return this.pScanLevel;
		}

		// newFileDir(Ljava.lang.String;)Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(188)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CXFileDir newFileDir(String aPath)
		{
			// Directory entry factory. The new instance has no listener and level 0 until
			// scanAllFiles sets them.
			return new CXFileDir(aPath);
		}

		// getMyFiles(Ljava.io.FileFilter;ZZ)Ljava.util.ArrayList;
		[LineNumberTable(new byte[]{159, 78, 161, 69, 167, 100, 170, 137, 142, 109, 135, 106, 145, 127, 3, 106, 111, 144, 127, 3, 234, 52, 236, 81})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ArrayList getMyFiles(java.io.FileFilter aFilter, Boolean aWithDirs, Boolean aInstanciateTxtFiles)
		{
			// Only existence is checked here. A missing directory throws IOException before any
			// listing starts.
			failIfNotExist();
			File[] array;
			// A non-null filter is applied to directories as well as files, so a filter that
			// rejects a directory also stops every scan method from recursing into it.
			if (aFilter == null)
			{
				array = listFiles();

			}
			else
			{
				array = listFiles(aFilter);
			}
			// Capacity equals the raw entry count. The result can be shorter when directories are
			// left out or an entry is neither a file nor a directory.
			ArrayList result = new ArrayList(array.Length);
			int i = 0;
			while (true)
			{
				if (i >= array.Length)
				{
					break;
				}
				File file = array[i];
				// isFile and isDirectory query the disk again. An entry removed after listing is
				// neither, and is skipped silently.
				if (file.isFile())
				{
					CXFile newfile = newFile(file.getAbsolutePath(), aInstanciateTxtFiles);
					if (hasScanListener())
					{
						// The index passed to the listener is the position the entry is about to
						// take in result, because size is read before add.
						getScanListener().listenOneFile(getScanLevel(), result.size(), newfile);
					}
					result.add(newfile);
				}
				else
				{
					// Directories are only kept when aWithDirs is true. Every recursive method
					// here passes true, because it needs them.
					if (aWithDirs)
					{
						if (file.isDirectory())
						{
							CXFileDir newfile = newFileDir(file.getAbsolutePath());
							if (hasScanListener())
							{
								getScanListener().listenOneFile(getScanLevel(), result.size(), newfile);

							}
							result.add(newfile);
						}
					}
				}
				i++;
			}
			// The order is whatever listFiles returned, and java.io.File gives no ordering
			// guarantee. Use getMySortedFiles when order matters.
			return result;
		}
		// getMySortedFiles(Ljava.io.FileFilter;ZZ)Ljava.util.ArrayList;
		[LineNumberTable(new byte[]{159, 88, 129, 69, 199, 100, 138, 137, 135, 142, 109, 135, 106, 145, 127, 3, 106, 111, 144, 127, 3, 234, 52, 236, 81})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ArrayList getMySortedFiles(java.io.FileFilter aFilter, Boolean aWithDirs, Boolean aInstanciateTxtFiles)
		{
			failIfNotExist();
			File[] array;
			// java.io.File compares by abstract pathname, so the sort below orders entries by full
			// path. The comparison is case-insensitive on Windows and case-sensitive on Unix.
			if (aFilter == null)
			{
				array = listFiles();

			}
			else
			{
				array = listFiles(aFilter);
			}
			// The sort runs before the CX objects are built, so the listener sees entries in
			// sorted order.
			Arrays.sort(array);
			ArrayList result = new ArrayList(array.Length);
			int i = 0;
			while (true)
			{
				if (i >= array.Length)
				{
					break;
				}
				File file = array[i];
				if (file.isFile())
				{
					CXFile newfile = newFile(file.getAbsolutePath(), aInstanciateTxtFiles);
					if (hasScanListener())
					{
						getScanListener().listenOneFile(getScanLevel(), result.size(), newfile);
					}
					result.add(newfile);
				}
				else
				{
					if (aWithDirs)
					{
						if (file.isDirectory())
						{
							CXFileDir newfile = newFileDir(file.getAbsolutePath());
							if (hasScanListener())
							{
								getScanListener().listenOneFile(getScanLevel(), result.size(), newfile);
							}
							result.add(newfile);
						}
					}
				}
				i++;
			}
			return result;
		}

		// waitFor(Ljava.io.File;I)Z
		[LineNumberTable(new byte[]{159, 60, 162, 99, 99, 108, 106, 99, 171, 223, 13, 230, 61, 163, 6, 99, 163})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Boolean waitFor(File file, Integer seconds)
		{
			// Polls every 100 ms until the file exists or the time runs out. Returns true when the
			// file is seen.
			Integer elapsedSeconds = 0;
			Integer ticks = 0;
			while (true)
			{
				if (file.exists())
				{
					break;
				}
				// Every 11th pass (once ticks has reached 10) resets ticks and counts one elapsed
				// unit. With seconds = 1, the checks see elapsedSeconds 0, 1 and then 2; only 2 >
				// 1 returns false. That happens after 32 sleeps, about 3.2 s.
				if (ticks++ >= 10)
				{
					ticks = 0;
					// The post-increment compares the old value, so the loop runs two more units
					// than seconds before failing.
					if (elapsedSeconds++ > seconds)
					{
						return false;
					}
				}
				try
				{
					// An interrupted sleep is ignored and polling goes on. Any other exception
					// ends the wait and reports true even though the file was never seen.
					java.lang.Thread.sleep(100L);
				}
				catch (java.lang.InterruptedException)
				{
				}
				catch (java.lang.Exception)
				{
					break;
				}
			}
			// Reached when the file exists or when the sleep threw something other than an
			// interruption.
			return true;
		}

		// scanAllFiles(Lcom.lornetro.util.CXSortListFiles;Ljava.io.FileFilter;ZZ)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 32, 97, 70, 139, 112, 108, 109, 105, 107, 140, 154, 116, 145, 134, 124})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllFiles(CXSortListFiles aList, java.io.FileFilter aFilter, Boolean aSubDirs, Boolean aInstanciateTxtFiles)
		{
			// A caller may pass a list in to gather results across calls. The recursion passes
			// this same list down, so files from the whole tree end up in one list.
			if (aList == null)
			{
				aList = new CXSortListFiles();
			}
			// Directories are always listed here, because the recursion needs them. They are not
			// added to aList. The filter also decides which subdirectories get visited.
			java.util.Iterator iterator = getMyFiles(aFilter, true, aInstanciateTxtFiles).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				// Directory entries come from newFileDir, so the cast to CXFileDir below holds.
				File file = (File)iterator.next();
				if (file.isFile())
				{
					aList.add(file);
				}
				else
				{
					if (file.isDirectory())
					{
						if (aSubDirs)
						{
							if (hasScanListener())
							{
								((CXFileDir)file).setScanListner(getScanListener());
							}
							((CXFileDir)file).setScanLevel(getScanLevel() + 1);
							((CXFileDir)file).scanAllFiles(aList, aFilter, aSubDirs, aInstanciateTxtFiles);
						}
					}
				}
			}
			// Each child runs at level ≥ 1 and skips this step. The end notification is sent once,
			// after the whole tree under the level-zero directory is done.
			if (hasScanListener() && isScanLevelZero())
			{
				getScanListener().listenEndScan();
			}
			return aList;
		}

		// scanAllTextFiles(Ljava.io.FileFilter;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 52, 65, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllTextFiles(java.io.FileFilter aFilter, Boolean aSubDirs)
		{
			// Same walk as scanAllFiles, but files are built as CXFileText.
			return scanAllFiles(null, aFilter, aSubDirs, true);
		}

		// setScanLevel(I)V
		[LineNumberTable(new byte[]{159, 37, 130, 104})]
		private void setScanLevel(Integer aScanLevel)
		{
			this.pScanLevel = aScanLevel;
		}

		// isScanLevelZero()Z
		[LineNumberTable(427)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Boolean isScanLevelZero()
		{
			// A level of 0 marks the directory the scan was started on.
			return getScanLevel() == 0;
		}

		// processAllFiles(Lcom.lornetro.util.IXFileProcessor;ZLjava.io.FileFilter;)Z
		[LineNumberTable(new byte[]{159, 22, 161, 67, 131, 112, 108, 141, 105, 123, 99})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Boolean processAllFiles(IXFileProcessor aXFileProcessor, Boolean aWithSubDirs, java.io.FileFilter aFilter)
		{
			// Processing goes on only while the processor keeps returning true. The first false
			// stops the loop at this level and is passed up to callers.
			bool goOn = true;
			java.util.Iterator iterator = getMyFiles(aFilter, true, false).iterator();
			while (true)
			{
				if (!goOn || !iterator.hasNext())
				{
					break;
				}
				File file = (File)iterator.next();
				// Directories are passed to the processor too, before their contents, giving a
				// pre-order walk.
				goOn = aXFileProcessor.processFile(file);
				if (file.isDirectory() && aWithSubDirs)
				{

					// The recursive call comes before "&& goOn", so it runs even when processFile
					// just returned false for this directory. Example: processFile returns false
					// for subdirectory D; D's contents are still processed, and then this loop
					// stops.
					goOn = ((CXFileDir)file).processAllFiles(aXFileProcessor, aWithSubDirs, aFilter) && goOn;
				}
			}
			// true only when every processed entry, at every depth, returned true.
			return goOn;
		}

		// scanAllDirs(Lcom.lornetro.util.CXSortListFiles;Ljava.io.FileFilter;ZZ)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 4, 97, 70, 107, 112, 105, 109, 105, 105, 148, 99})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllDirs(CXSortListFiles aList, java.io.FileFilter aFilter, Boolean aSubDirs, Boolean aInstanciateTxtFiles)
		{
			// Same list-sharing rule as scanAllFiles. The listener and scan level are not handed
			// to subdirectories here.
			if (aList == null)
			{
				aList = new CXSortListFiles();
			}
			// File entries are still built by getMyFiles but are then ignored; only directories
			// are collected.
			java.util.Iterator iterator = getMyFiles(aFilter, true, aInstanciateTxtFiles).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				File file = (File)iterator.next();
				if (file.isDirectory())
				{
					// Each directory is added before its own subdirectories, so the list is in
					// pre-order by directory.
					aList.add(file);
					if (aSubDirs)
					{

						((CXFileDir)file).scanAllDirs(aList, aFilter, aSubDirs, aInstanciateTxtFiles);

					}
				}
			}
			return aList;
		}

		// scanAll(Lcom.lornetro.util.CXSortListFiles;Ljava.io.FileFilter;ZZ)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{158, 248, 65, 70, 107, 112, 105, 141, 105, 156, 99})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAll(CXSortListFiles aList, java.io.FileFilter aFilter, Boolean aSubDirs, Boolean aInstanciateTxtFiles)
		{
			if (aList == null)
			{
				aList = new CXSortListFiles();
			}
			// Files and directories both go into the list. Each directory comes right before its
			// own contents.
			java.util.Iterator iterator = getMyFiles(aFilter, true, aInstanciateTxtFiles).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				File file = (File)iterator.next();
				aList.add(file);
				if (file.isDirectory())
				{
					if (aSubDirs)
					{

						((CXFileDir)file).scanAll(aList, aFilter, aSubDirs, aInstanciateTxtFiles);
					}
				}
			}
			return aList;
		}

		// remove()I
		[LineNumberTable(778)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer remove()
		{
			// Deletes all contents, then the directory itself. It throws CException if the
			// directory cannot be deleted.
			return remove(true, IXFilesContainer.NO_FILTER);
		}

		// copyTo(Lcom.lornetro.util.CXFileDir;Ljava.io.FileFilter;ZZ)I
		[LineNumberTable(new byte[]{158, 232, 65, 70, 139, 144, 99, 111, 108, 110, 106, 119, 103, 106, 159, 6, 102, 142})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer copyTo(CXFileDir aDstDir, java.io.FileFilter aFilter, Boolean aDeleteExinstingFiles, Boolean aCreateEmptyDir)
		{
			int result;
			// A missing source returns 0 and leaves the destination untouched.
			if (!exists())
			{
				result = 0;

			}
			else
			{
				if (!aDstDir.exists())
				{
					// The mkdirs result is not checked. If creation fails, the per-file copies are
					// what fail.
					aDstDir.mkdirs();
				}
				int count = 0;
				// Files are listed as plain CXFile objects, which is what the cast to CXFile below
				// needs.
				java.util.Iterator iterator = getMyFiles(aFilter, true).iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					File file = (File)iterator.next();
					if (file.isFile())
					{

						((CXFile)file).copyTo(aDstDir, file.getName(), aDeleteExinstingFiles);
						// One is counted per file copy call, whatever that call did with an
						// existing destination file.
						count++;
					}
					else
					{
						if (file.isDirectory())
						{
							// The child is copied into a same-named subdirectory of the
							// destination, and its count is added. That child call may itself
							// delete its own empty destination.
							count += ((CXFileDir)file).copyTo(
								new CXFileDir(aDstDir.getAbsolutePath(),
									file.getName()), aFilter, aDeleteExinstingFiles, aCreateEmptyDir);
						}
					}
				}
				// When nothing was copied and empty directories are not wanted, the newly created
				// destination is removed again. delete only succeeds on an empty directory, so
				// existing content stays.
				if (count == 0 && !aCreateEmptyDir)
				{

					aDstDir.delete();

				}
				// Number of files copied across the whole tree. Directories are not counted.
				result = count;
			}
			return result;
		}

		// <init>(Ljava.lang.String;Ljava.lang.String;)V
		[LineNumberTable(new byte[]{159, 123, 66, 245, 160, 116, 232, 160, 221, 232, 158, 177})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileDir(String aParentDir, String aSubDir)
			: base(checkPath(aParentDir), checkPath(aSubDir))
		
		{
			// Both parts go through checkPath before the base constructor joins them, so trailing
			// separators are dropped from each.
			pDirScanListener = null;
			pScanLevel = 0;
		}

		// moveTo(Lcom.lornetro.util.CXFileDir;Ljava.io.FileFilter;ZZ)I
		[LineNumberTable(new byte[]{158, 220, 97, 70, 139, 144, 99, 106, 105, 109, 111, 106, 119, 103, 106, 159, 6, 134, 142, 144})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer moveTo(CXFileDir aDstDir, java.io.FileFilter aFilter, Boolean aDeleteExinstingFiles, Boolean aCreateEmptyDir)
		{
			int result;
			if (!exists())
			{
				// As in copyTo, a missing source gives 0 with no change at the destination.
				result = 0;

			}
			else
			{
				if (!aDstDir.exists())
				{
					aDstDir.mkdirs();
				}
				int count = 0;
				ArrayList myFiles = getMyFiles(aFilter, true);
				java.util.Iterator iterator = myFiles.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					File file = (File)iterator.next();
					if (file.isFile())
					{

						((CXFile)file).moveTo(aDstDir, file.getName(), aDeleteExinstingFiles);
						// As in copyTo, files are counted per move call, not by their outcome.
						count++;
					}
					else
					{
						if (file.isDirectory())
						{
							// Children run the same logic, so empty source subdirectories are
							// deleted bottom-up before this level checks its own emptiness.
							count += ((CXFileDir)file).moveTo(
								new CXFileDir(aDstDir.getAbsolutePath(),
									file.getName()), aFilter, aDeleteExinstingFiles, aCreateEmptyDir);
						}
					}
				}
				if (count == 0 && !aCreateEmptyDir)
				{

					aDstDir.delete();
				}
				// The source directory is deleted only if nothing is left in it. Entries the
				// filter skipped keep it, and its path, in place.
				if (isEmpty())
				{
					delete();
				}
				result = count;
			}
			return result;
		}

		// isEmpty()Z
		[LineNumberTable(168)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Boolean isEmpty()
		{
			// Counts every entry with no filter, so a directory that holds only filtered-out
			// entries is not empty.
			return listFiles().Length == 0;
		}

		// clean(Ljava.io.FileFilter;)I
		[LineNumberTable(766)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer clean(java.io.FileFilter aFileFilter)
		{
			// Keeps this directory but empties it. Subdirectories are still removed entirely,
			// because remove recurses with true.
			return remove(false, aFileFilter);
		}

		// remove(ZLjava.io.FileFilter;)I
		[LineNumberTable(new byte[]{158, 201, 97, 67, 99, 108, 111, 108, 109, 105, 109, 109, 135, 105, 145, 102, 100, 105, 101, 122, 127, 6, 165})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Integer remove(Boolean aRemoveMe, java.io.FileFilter aFileFilter)
		{
        
			// The count covers deleted files plus deleted directories. Example: remove(true, null)
			// on a directory with 2 files and 1 empty subdirectory returns 2 + 1 (subdirectory) +
			// 1 (itself) = 4.
			int count = 0;
        
			
			// A missing directory returns 0 without throwing.
			if (exists())
			{
				java.util.Iterator iterator = getMyFiles(aFileFilter, true).iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					File file = (File)iterator.next();
					if (file.isFile())
					{
						// The filter has already been applied by the listing. It is applied again
						// here, so a filter whose answer changes between calls can still skip a
						// file.
						if (aFileFilter == null || aFileFilter.accept(file))
						{

							((CXFile)file).delete();
							// Counted whether or not the delete succeeded.
							count++;
						}
					}

					else if (file.isDirectory())
					{

						// Subdirectories are always asked to delete themselves, even under clean,
						// so an undeletable subdirectory throws CException out of the whole call.
						count += ((CXFileDir)file).remove(true, aFileFilter);
					}

				}
				if (aRemoveMe)
				{
					// A directory that cannot be deleted, for example one still holding files the
					// filter left out, raises CException with code -2. The exception reports
					// canWrite and isEmpty to help diagnose the failure.
					Boolean flag = delete();
					if (!flag)
					{
						String absolutePath = getAbsolutePath();
						Boolean writable = this.canWrite();
						Boolean empty = this.isEmpty();
						String format = "Unable to delete [%s]. canWrite=[%b]. isEmpty=[%b]";
						object[] array = new object[]
							{
								absolutePath,
								java.lang.Boolean.valueOf(writable),
								java.lang.Boolean.valueOf(empty)
							};

						throw new CException(-2, format, array);
					}
					// The directory itself counts as one removed item.
					count++;

				}

			}
        
			return count;
        
		}

		// getExcluderExtension(Ljava.lang.String;Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(851)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderExtension(string aListExt, java.io.FileFilter aSubFileFilter)
		{
			// Excluding counterpart of the extension filter; it drops matching extensions.
			return new CXFileFilterExtension(aListExt, aSubFileFilter, false);
		}

		// getFilterSubPath(Ljava.lang.String;Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(893)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterSubPath(string aListSubPath, java.io.FileFilter aSubFileFilter)
		{
			// true keeps entries that match the sub-paths; getExcluderSubPath is the false
			// variant.
			return new CXFileFilterSubPath(aListSubPath, aSubFileFilter, true);
		}

		// getExcluderName(Ljava.lang.String;Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(914)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderName(string aListRegExp, java.io.FileFilter aSubFileFilter)
		{
			// false makes the name filter drop entries that match the expressions.
			return new CXFileFilterName(aListRegExp, aSubFileFilter, false);
		}

		// getExcluderSvn(Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(927)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderSvn(java.io.FileFilter aSubFileFilter)
		{
			// Excluding variant of the Svn filter; getFilterSvn passes true.
			return new CXFileFilterSvn(aSubFileFilter, false);
		}

		// getFilterSvn(Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(935)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterSvn(java.io.FileFilter aSubFileFilter)
		{
			return new CXFileFilterSvn(aSubFileFilter, true);
		}

		// getFilterName(Ljava.lang.String;Ljava.io.FileFilter;)Ljava.io.FileFilter;
		[LineNumberTable(956)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterName(string aListRegExp, java.io.FileFilter aSubFileFilter)
		{
			// Including variant of the name filter, matching names against the expressions in
			// aListRegExp.
			return new CXFileFilterName(aListRegExp, aSubFileFilter, true);
		}

		// newInstance(Lcom.lornetro.util.CXFileDir;[Ljava.lang.Object;)Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(new byte[]{158, 149, 162, 110, 103, 110, 116, 118, 110, 107, 121, 234, 59, 234, 73})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXFileDir newInstance(CXFileDir aRoot, params Object[] aArgs)
		{
			// Builds a path by joining the string forms of the arguments, then resolves it against
			// aRoot when one is given.
			if (aArgs != null)
			{
				// An empty argument array is treated the same as null and yields an empty path.
				if (aArgs.Length == 0)
				{
					aArgs = null;
				}
			}
			// Example: if the trimmed parts are "a" and "/b", the builder holds File.separator +
			// "a/b". Parts that trim to null or empty add nothing.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			if (aArgs != null)
			{
				if (aArgs.Length != 0)
				{
					Object[] array = aArgs;
					int argCount = array.Length;
					int i = 0;
					while (true)
					{
						if (i >= argCount)
						{
							break;
						}
						Object arg = array[i];
						// Any object can be a part; its ToString result is used. A null argument
						// is skipped.
						String text = CXStringUtils.strFullTrim((arg == null) ? null : arg.ToString());
						if (text != null && text.Length != 0)
						{
							// A part that starts with '/' or '\' supplies its own separator. Every
							// other part gets File.separatorChar in front.
							switch (text[0])
							{
								case '/':
								case '\\':
									break;
								default:
									stringBuilder.append(File.separatorChar);
									break;
							}
							
							stringBuilder.append(text);

						}
						i++;

					}
				}

			}
			CXFileDir dir;
			// With a root, the built string goes through the (CXFileDir, String) constructor and
			// checkPath. Without one it becomes the whole path.
			if (aRoot != null)
			{
				dir = new CXFileDir(aRoot, stringBuilder.toString());



			}
			else
			{
				dir = new CXFileDir(stringBuilder.toString());
			}
			return dir;
		}

		// dirToUtf8(Lcom.lornetro.util.CXFileDir;Ljava.io.FileFilter;Ljava.nio.charset.Charset;Z)J
		[LineNumberTable(new byte[]{158, 141, 161, 67, 100, 127, 24, 111, 108, 109, 108, 112, 106, 127, 32, 109, 127, 24, 116, 114, 159, 18, 145, 143, 102, 99, 159, 24, 127, 2, 102})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Long dirToUtf8(CXFileDir dir, java.io.FileFilter filter, java.nio.charset.Charset aDefCharset, Boolean verbose)
		{
			// Counts only files that were rewritten. ASCII and UTF-8 files are skipped and not
			// counted.
			long count = 0L;
			if (verbose)
			{
				java.lang.System.@out.println(new java.lang.StringBuilder().append("Convert directory [").append(dir.getAbsolutePath()).append("]").toString());
			}
			// getMyFiles throws IOException for a missing directory, so dirToUtf8 has no existence
			// check of its own.
			java.util.Iterator iterator = dir.getMyFiles(filter, true).iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				File file = (File)iterator.next();
				if (file.isFile())
				{
					CXRsrcTextReadInfo resourceToRead;
					// aDefCharset is handed to the reader along with the stream. The returned info
					// tells whether the content is ASCII or UTF-8.
					resourceToRead = CXRsrcTextUnicodeReader.readAll(
						new java.io.FileInputStream((java.io.File)file), (String)null,
						(java.nio.charset.Charset)aDefCharset);

					if (resourceToRead.isAscii())
					{
						if (verbose)
						{
							java.lang.System.@out.println(new java.lang.StringBuilder().append("--> Skip ascii file [").append(file.getName()).append("]").toString());
						}
					}
					else
					{
						if (!resourceToRead.isUtf8())
						{
							if (verbose)
							{
								java.lang.System.@out.println(new java.lang.StringBuilder().append("--> Convert file [").append(file.getName()).append("]").toString());
							}
							// The target is the same name in the same directory, so the source
							// file is replaced in place.
							CXFileUtf8 utf8File = 
								new CXFileUtf8(dir, file.getName());

							// The target has the same name as the source file, so the old copy is
							// deleted before the converted content is written in its place.
							if (utf8File.exists())
							{
								((CXFile)utf8File).delete();
							}
							// Files with the extensions java and properties, compared without
							// case, are written without a BOM. Every other file is written through
							// writeAll.
							if (!String.Equals(utf8File.getExtension().ToLower(), "java") && 
								!String.Equals(utf8File.getExtension().ToLower(), "properties"))
							{
								utf8File.writeAll(resourceToRead.getContent());
							}
							else
							{
								utf8File.writeAllNoBOM(resourceToRead.getContent());
							}

							// One is counted per converted file.
							count += 1L;
						}
						else
						{
							if (verbose)
							{
								java.lang.System.@out.println(new java.lang.StringBuilder().append("--> Skip utf-8 file [").append(file.getName()).append("]").toString());
							}
						}
					}

					continue;
				}
				// Directories are converted recursively with the same filter and charset, and
				// their counts are added.
				if (file.isDirectory())
				{
					count += dirToUtf8(new CXFileDir(file.getAbsolutePath()), filter, aDefCharset, verbose);
				}
			}
			return count;
		}

		// getTempAbsolutePath()Ljava.lang.String;
		[LineNumberTable(new byte[]{158, 157, 66, 131, 113, 104, 191, 0, 3, 98, 145})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static String getTempAbsolutePath()
		{
			// Creates and deletes a real temporary file only to learn its parent directory.
			// createTempFile uses the suffix as given, so the name ends in "txt" with no dot. On
			// failure, the message is printed and null is returned.
			string result = null;
			try
			{
				File file = File.createTempFile(TMP, "txt");
				result = file.getParent();
				file.delete();
			}
			catch (java.lang.Exception ex)
			{
				java.lang.System.@out.println(ex.getMessage());
			}
			return result;
		}

		// createDir(Ljava.lang.String;)Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(new byte[]{159, 132, 98, 99, 131, 158, 110, 127, 0, 102, 114, 110, 131, 103, 105, 179, 100, 100, 110, 159, 9, 106, 124, 233, 59, 236, 72})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXFileDir createDir(String aFilePath)
		{
			// Creates every missing level of the path, from the root down, and returns the handle
			// for the deepest level. aFilePath must not be null.
			String root = null;
			String relativePath = aFilePath;
			String[] path;
			// Drive-style path: "C:\a/b\c" splits into root "C:" and rest "a/b\c". The rest is
			// turned into "a\b\c" and split into a, b and c. Text must follow ":\", because
			// path[1] is read.
			if (aFilePath.Contains(":\\"))
			{
				// String.split takes a regular expression; ":\\\\" in the C# source is the regex
				// ":\\", which matches the literal text ":\".
				path = java.lang.String.instancehelper_split(aFilePath, ":\\\\");
				root = new java.lang.StringBuilder().append(path[0]).append(":").toString();
				relativePath = path[1];

				relativePath = java.lang.String.instancehelper_replaceAll(relativePath, "/", "\\\\");
				path = java.lang.String.instancehelper_split(relativePath, "\\\\");
			}
			else
			{
				// Any other path is split on the platform separator and joined level by level
				// after a root of "/". The path must not be empty, since Substring(1) is taken.
				root = "/";
				relativePath = relativePath.Substring(1);
				path = java.lang.String.instancehelper_split(aFilePath, java.lang.Character.toString(File.separatorChar));
			}
			String currentPath = root;
			CXFileDir dir = null;
			int index = 0;
			while (true)
			{
				if (index >= path.Length)
				{
					break;
				}
				currentPath = new java.lang.StringBuilder().append(currentPath).append(File.separatorChar).append(
						path[index]).toString();

				// Each level's path is the previous one plus a separator and the next part. The
				// mkdir results are not checked.
				dir = new CXFileDir(currentPath);
				// mkdir is also called when the path exists but is not a directory. That call
				// cannot replace the file, so the returned level may not be a directory.
				if (!dir.exists() || dir.exists() && !dir.isDirectory())
				{
					dir.mkdir();
				}
				index++;
			}
			return dir;
		}

		// getPath(Z)Ljava.lang.String;
		[LineNumberTable(new byte[]{159, 106, 65, 67, 104, 110, 100, 131, 147, 100, 158})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual String getPath(Boolean aEndWithSep)
		{
			// Adds or removes one trailing separator as asked. Example: "/tmp/x" with true gives
			// "/tmp/x/"; a drive root like "C:\" with false gives "C:".
			String getAbsolutePathResult = getAbsolutePath();
			String result;
			if (getAbsolutePathResult.EndsWith(File.separator, StringComparison.Ordinal))
			{
				if (aEndWithSep)
				{
					result = getAbsolutePathResult;

				}
				else
				{
					result = getAbsolutePathResult.Substring(0, getAbsolutePathResult.Length - 1);
				}
			}
			else
			{
				if (aEndWithSep)
				{
					result = new java.lang.StringBuilder().append(getAbsolutePathResult).append(
							File.separatorChar).toString();
				}
				else
				{
					result = getAbsolutePathResult;
				}
			}
			return result;
		}

		// getParentDirectory()Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(161)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXFileDir getParentDirectory()
		{
			// Wraps getParent in a new handle. The new instance does not inherit this one's
			// listener or scan level.
			return new CXFileDir(getParent());
		}

		// getMySortedFiles(Ljava.io.FileFilter;Z)Ljava.util.ArrayList;
		[LineNumberTable(new byte[]{159, 67, 97, 67, 139})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ArrayList getMySortedFiles(java.io.FileFilter aFilter, Boolean aWithDirs)
		{
			// Sorted listing with plain CXFile entries.
			return getMySortedFiles(aFilter, aWithDirs, false);
		}

		// scanAllTextFiles()Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(352)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllTextFiles()
		{
			// Whole tree, no filter, files built as CXFileText, in a new list.
			return scanAllFiles(null, null, true, true);
		}

		// scanAllTextFiles(Ljava.lang.String;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 50, 97, 67, 100, 145})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllTextFiles(String aListeExtensions, Boolean aSubDirs)
		{
			CXSortListFiles result;
			if (aListeExtensions != null)
			{
				// A null extension list means no filter at all, not a filter that matches nothing.
				result = scanAllTextFiles(getFilterExtension(aListeExtensions), aSubDirs);

			}
			else
			{
				result = scanAllTextFiles(default(java.io.FileFilter), aSubDirs);
			}
			return result;
		}

		// scanAllFiles()Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(379)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllFiles()
		{
			// Whole tree, no filter, plain CXFile entries, in a new list.
			return scanAllFiles(null, null, true, false);
		}

		// scanAllFiles(Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 45, 129, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllFiles(Boolean aWithSubDirs)
		{
			return scanAllFiles(null, null, aWithSubDirs, false);

		}

		// scanAllFiles(Ljava.lang.String;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 41, 129, 67, 100, 145})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllFiles(String aListeExtensions, Boolean aSubDirs)
		{
			CXSortListFiles result;

			if (aListeExtensions != null)
			{
				// Same null handling as scanAllTextFiles(String, Boolean), but files are plain
				// CXFile.
				result = scanAllFiles(getFilterExtension(aListeExtensions), aSubDirs);
			}
			else
			{
				result = scanAllFiles(default(java.io.FileFilter), aSubDirs);

			}
			return result;
		}

		// isMetaInf()Z
		[LineNumberTable(431)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Boolean isMetaInf()
		{
			// Exact, case-sensitive match of the last path element against META_INF.
			return getName().Equals(META_INF);
		}

		// processAllFiles(Lcom.lornetro.util.IXFileProcessor;)Z
		[LineNumberTable(469)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Boolean processAllFiles(IXFileProcessor aXFileProcessor)
		{
			// Walks the whole tree with IXFilesContainer.NO_FILTER.
			return processAllFiles(aXFileProcessor, true, IXFilesContainer.NO_FILTER);
		}

		// scanAllDirs()Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(502)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllDirs()
		{
			// Whole tree of directories only. The text-file flag has no effect on the result.
			return scanAllDirs(null, null, true, true);
		}

		// scanAllDirs(Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 14, 97, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllDirs(Boolean aSubDirs)
		{
			return scanAllDirs(null, null, aSubDirs, true);
		}

		// scanAllDirs(Ljava.io.FileFilter;Z)Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(new byte[]{159, 8, 97, 67})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAllDirs(java.io.FileFilter aFilter, Boolean aSubDirs)
		{
			return scanAllDirs(null, aFilter, aSubDirs, true);
		}

		// scanAll()Lcom.lornetro.util.CXSortListFiles;
		[LineNumberTable(572)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXSortListFiles scanAll()
		{
			// Whole tree, files and directories mixed, no filter.
			return scanAll(null, null, true, false);
		}

		// copyTo(Lcom.lornetro.util.CXFileDir;)I
		[LineNumberTable(new byte[]{158, 243, 66, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer copyTo(CXFileDir aDstDir)
		{
			// The destination directory itself is deleted first, and CException is thrown if that
			// fails. The copy then recreates it, overwriting files and keeping empty directories.
			aDstDir.remove();
			return copyTo(aDstDir, null, true, true);
		}

		// copyTo(Lcom.lornetro.util.CXFileDir;Ljava.io.FileFilter;)I
		[LineNumberTable(new byte[]{158, 240, 130, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer copyTo(CXFileDir aDstDir, java.io.FileFilter aFilter)
		{
			// Same as copyTo(aDstDir), but only entries passing aFilter are copied, and the filter
			// also limits which subdirectories are entered.
			aDstDir.remove();
			return copyTo(aDstDir, aFilter, true, true);
		}

		// copyTo(Lcom.lornetro.util.CXFileDir;Z)I
		[LineNumberTable(new byte[]{158, 236, 97, 67, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer copyTo(CXFileDir aDstDir, Boolean aDeleteExinstingContent)
		{
			if (aDeleteExinstingContent)
			{
				// When the flag is false, existing destination files are overwritten but extra
				// ones stay.
				aDstDir.remove();

			}
			return copyTo(aDstDir, null, true, true);

		}

		// moveTo(Lcom.lornetro.util.CXFileDir;)I
		[LineNumberTable(new byte[]{158, 226, 66, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer moveTo(CXFileDir aDstDir)
		{
			// The destination is cleared entirely before the move, as in copyTo(aDstDir). The
			// source is deleted if the move leaves it empty.
			aDstDir.remove();
			return moveTo(aDstDir, null, true, true);

		}

		// moveTo(Lcom.lornetro.util.CXFileDir;Ljava.io.FileFilter;)I
		[LineNumberTable(new byte[]{158, 224, 130, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer moveTo(CXFileDir aDstDir, java.io.FileFilter aFilter)
		{
			// Filtered move into a destination that is cleared first. Entries the filter skips
			// stay in the source.
			aDstDir.remove();
			return moveTo(aDstDir, aFilter, true, true);
		}

		// addSubDir(Ljava.lang.String;)Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(743)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXFileDir addSubDir(String aSubDir)
		{
			// Only builds a handle; nothing is created on disk.
			return new CXFileDir(getAbsolutePath(), aSubDir);
		}

		// clean()I
		[LineNumberTable(755)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Integer clean()
		{
			// A null filter deletes every file and subdirectory but keeps this directory.
			return clean(null);
		}

		// getExcluderExtension(Ljava.lang.String;)Ljava.io.FileFilter;
		[LineNumberTable(840)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderExtension(string aListExt)
		{
			return getExcluderExtension(aListExt, null);
		}

		// getExcluderSubPath(Ljava.lang.String;)Ljava.io.FileFilter;
		[LineNumberTable(861)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderSubPath(string aListSubPath)
		{
			return getExcluderSubPath(aListSubPath, null);
		}

		// getFilterSubPath(Ljava.lang.String;)Ljava.io.FileFilter;
		[LineNumberTable(882)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterSubPath(string aListSubPath)
		{
			return getFilterSubPath(aListSubPath, null);
		}

		// getExcluderSvn()Ljava.io.FileFilter;
		[LineNumberTable(923)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getExcluderSvn()
		{
			return getExcluderSvn(null);
		}

		// getFilterSvn()Ljava.io.FileFilter;
		[LineNumberTable(931)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.io.FileFilter getFilterSvn()
		{
			return getFilterSvn(null);
		}

		// getTempDir()Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(977)]
		public static CXFileDir getTempDir()
		{
			// Returns the shared instance built at class initialisation. It wraps a null path if
			// the temp lookup failed.
			return sTempDir;
		}

		// newInstance([Ljava.lang.Object;)Lcom.lornetro.util.CXFileDir;
		[LineNumberTable(994)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXFileDir newInstance(params Object[] aArgs)
		{
			// Same as newInstance with no root, so the joined parts form the whole path.
			return newInstance((CXFileDir)null, aArgs);
		}

		// dirToUtf8ByExt(Lcom.lornetro.util.CXFileDir;Ljava.lang.String;Ljava.lang.String;Z)J
		[LineNumberTable(new byte[]{158, 144, 65, 67, 108, 127, 32, 115, 121, 136, 115, 124, 107, 127, 19})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Long dirToUtf8ByExt(CXFileDir srcDir, String extList, String aDefCharset, Boolean verbose)
		{
			// Checks the arguments before any conversion and throws java.lang.Exception for a null
			// or missing source. A null source is reported as "null".
			if (srcDir == null || !srcDir.exists())
			{
				String srcPath;
				if (srcDir != null)
				{
					srcPath = srcDir.getAbsolutePath();
				}
				else
				{
					srcPath = "null";
				}
				throw new java.lang.Exception(new java.lang.StringBuilder().append("srcDir not found [").append(srcPath).append("]").toString());
			}
			if (extList != null)
			{
				// The list is trimmed first, so a list of only spaces is rejected as empty.
				extList = extList.Trim();

			}
			else
			{
				extList = "";
			}
			if (extList.Length == 0)
			{
				
				throw new java.lang.Exception("Files extensions list is empty (separator is ';')");
			}
			// The one-argument constructor parses extList. The error message above names ';' as
			// the separator between extensions.
			CXFileFilterExtension cXFileFilterExtension = new CXFileFilterExtension(extList);
			if (aDefCharset != null)
			{
				aDefCharset = aDefCharset.Trim();

			}
			else
			{
				aDefCharset = "";
			}
			Charset charset;
			if (aDefCharset.Length != 0)
			{
				// A trimmed, non-empty name selects the fallback charset that is passed to
				// dirToUtf8.
				charset = Charset.forName(aDefCharset);

			}
			else
			{
				// When no charset is given, undetected files are read as ISO-8859-1. An unknown
				// charset name makes Charset.forName throw.
				charset = Charset.forName("ISO-8859-1");
			}
			// The total comes from the recursive walk and counts only the files rewritten as
			// UTF-8.
			Long count = CXFileDir.dirToUtf8(srcDir, cXFileFilterExtension, charset, verbose);
			if (verbose)
			{
				java.lang.System.@out.println(new java.lang.StringBuilder().append("dirToUtf8 : ").append(count).append(" files have been converted to utf-8").toString());
			}

			return count;
		}
	}
}
