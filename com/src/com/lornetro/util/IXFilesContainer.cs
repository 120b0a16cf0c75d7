/*
 * Declares how a file container is listed. getMyFiles returns an ArrayList of File matching a
 * FileFilter, and the three scan methods fill and return a CXSortListFiles; each can throw an
 * Exception. WITH_SUBDIRS, WITH_DIRS and WITH_TEXTFILE name the true value for the boolean flags
 * of these calls, and NO_FILTER is the shared filter constant.
 */
using IKVM.Attributes;
using java.io;
using java.util;

namespace com.lornetro.util
{
	public interface IXFilesContainer
	{
		/// <summary>
		/// __Fields repeats the same constants, and its static constructor copies NO_FILTER from
		/// the interface.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			public const bool WITH_SUBDIRS = true;

			public const bool WITH_DIRS = true;

			public const bool WITH_TEXTFILE = true;

			public static readonly FileFilter NO_FILTER;

			static __Fields()
			{
				NO_FILTER = IXFilesContainer.NO_FILTER;
			}
		}

		public const bool WITH_SUBDIRS = true;

		public const bool WITH_DIRS = true;

		public const bool WITH_TEXTFILE = true;

		public static readonly FileFilter NO_FILTER;

		[Throws(new string[] { "java.lang.Exception" })]
		[Signature("(Ljava/io/FileFilter;ZZ)Ljava/util/ArrayList<Ljava/io/File;>;")]
		ArrayList getMyFiles(FileFilter aFilter, bool aWithDirs, bool aInstanciateTxtFiles);

		[Throws(new string[] { "java.lang.Exception" })]
		CXSortListFiles scanAll(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles);

		[Throws(new string[] { "java.lang.Exception" })]
		CXSortListFiles scanAllFiles(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles);

		[Throws(new string[] { "java.lang.Exception" })]
		CXSortListFiles scanAllDirs(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles);
	}
}
