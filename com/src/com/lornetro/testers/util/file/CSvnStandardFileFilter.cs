/*
 * A java.io FileFilter that lets a file listing skip Subversion metadata: accept rejects any file
 * or directory whose name contains the text .svn.
 */
using System.Runtime.CompilerServices;
using global::java.io;
using global::java.lang;
using global::IKVM.Attributes;

namespace com.lornetro.testers.util.@file
{
	[SourceFile("CTesterSync.java")]
	internal class CSvnStandardFileFilter : Object,  FileFilter
	{
		private const string SVN_DIR_NAME = ".svn";

		[LineNumberTable(148)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isNotSvnDir(File aFile)
		{
			// lastIndexOf returns -1 only when the text is absent anywhere in the name, so both
			// .svn and a.svn-base are rejected.
			return String.instancehelper_lastIndexOf(aFile.getName(), SVN_DIR_NAME) == -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 162, 105
		})]
		public CSvnStandardFileFilter()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(139)]
		public virtual bool accept(File aFile)
		{
			return isNotSvnDir(aFile);
		}
	}
}
