/*
 * Extends java.io.File with path handling shared by its subclasses: normalizing the separators of
 * sub paths, computing a path relative to a root, and comparing two entries with case sensitivity
 * chosen from the platform separator. Constructors that take a parent and a sub path pass the sub
 * path through checkSeparator, while paths given whole are passed on unchanged. traceError writes
 * diagnostics to standard output, and the static constructor sets the end-of-line values that
 * getEOL and getEOLChar return.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;

namespace com.lornetro.util
{
	[Serializable]
	public class CXFileBase : java.io.File
	{
		[HideFromJava]
		protected CXFileBase(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		/// <summary>
		/// Public and mutable; the static constructor sets it to a line feed, and getEOL returns
		/// whatever it holds at call time.
		/// </summary>
		public static string pEOL;

		public static char pEOLChar;

		public const string MANIFEST_MF = "MANIFEST.MF";

		public const string META_INF = "META-INF";

		public const string TMP = "tmp";

		private const long serialVersionUID = 3258131349545432374L;

		[Obsolete]
		[LineNumberTable(71)]
		internal static string calculateAbsolutePath(string aPath)
		{
			// Returns its argument unchanged, yet the constructors and getRelativePath still route
			// paths through it.
			return aPath;
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			162,
			100,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string checkSeparator(string aPath)
		{
			// A null path is passed through as null.
			if (aPath == null)
			{
				return null;
			}
			// Only the separator of the other platform family is swapped: on Windows "a/b" becomes
			// "a\b", elsewhere "a\b" becomes "a/b".
			return java.lang.String.instancehelper_replace(aPath, getBadSeparatorChar(), File.separatorChar);
		}

		[LineNumberTable(134)]
		protected internal virtual bool isPathCaseSensitive()
		{
			// A '/' separator is taken to mean a case-sensitive file system, and equals uses this
			// to choose between exact and case-insensitive comparison.
			return File.separatorChar == '/';
		}

		[LineNumberTable(new byte[]
		{
			159,
			107,
			130,
			106,
			132
		})]
		public static char getBadSeparatorChar()
		{
			if (File.separatorChar == '\\')
			{
				return '/';
			}
			return '\\';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			101,
			66,
			127,
			21,
			135,
			127,
			16,
			159,
			18
		})]
		protected internal virtual void traceError(string aMethod, string aMessage)
		{
			// The path line is always printed; the method and message lines follow only when
			// aMessage is not null.
			java.lang.System.@out.print("FILE ERROR - Path='" + getAbsolutePath() + "'\n");
			if (aMessage != null && aMessage != null)
			{
				java.lang.System.@out.print("--> Method=" + aMethod + "\n");
				java.lang.System.@out.print("--> Message=" + aMessage + "\n");
			}
		}

		/// <summary>
		/// Stores the absolute form of aFile, so a relative File is resolved against the current
		/// working directory at construction time.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			137,
			98,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileBase(File aFile)
			: base(aFile.getAbsolutePath())
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileBase(string aPath)
			: base(calculateAbsolutePath(aPath))
		{
		}

		[LineNumberTable(35)]
		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getPath()
		{
			return base.getPath();
		}

		/// <summary>
		/// The parent's absolute path is used as it is, and only the sub path has its separators
		/// normalized.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			131,
			98,
			117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileBase(CXFileDir aFileDir, string aSubPath)
			: base(aFileDir.getAbsolutePath(), checkSeparator(aSubPath))
		{
		}

		/// <summary>
		/// The parent string is not normalized; only the sub path is.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXFileBase(string aPath, string aSubPath)
			: base(calculateAbsolutePath(aPath), checkSeparator(aSubPath))
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			122,
			162,
			104,
			104,
			136,
			138,
			142,
			142,
			137
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual string getRelativePath(string aRacine)
		{
			// Defaults to the full absolute path, which is kept when the file does not lie under
			// aRacine.
			string relativePath = getAbsolutePath();
			string root = calculateAbsolutePath(aRacine);
			string absolutePath = getAbsolutePath();
			// The prefix must end at a path boundary: with root "/home/a", "/home/a/b.txt"
			// qualifies because a separator follows the prefix, while "/home/ab.txt" does not; a
			// root ending in a separator, or equal to the whole path, also qualifies.
			if (java.lang.String.instancehelper_indexOf(absolutePath, root) == 0 && (java.lang.String.instancehelper_length(absolutePath) == java.lang.String.instancehelper_length(root) || java.lang.String.instancehelper_endsWith(root, File.separator) || java.lang.String.instancehelper_startsWith(absolutePath, File.separator, java.lang.String.instancehelper_length(root))))
			{
				relativePath = java.lang.String.instancehelper_substring(absolutePath, java.lang.String.instancehelper_length(root));
			}
			// Drops the separator left at the start after the cut, so "/home/a/b.txt" under
			// "/home/a" becomes "b.txt", while a path equal to the root gives an empty string.
			if (java.lang.String.instancehelper_startsWith(relativePath, File.separator))
			{
				relativePath = java.lang.String.instancehelper_substring(relativePath, 1);
			}
			return relativePath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			100,
			99,
			159,
			2,
			105,
			149,
			181
		})]
		public virtual bool equals(CXFileBase obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Both entries must be files or both directories, so two paths that do not exist, or a
			// file paired with a directory, never compare equal, whatever their names.
			if ((isFile() && obj.isFile()) || (isDirectory() && obj.isDirectory()))
			{
				if (isPathCaseSensitive())
				{
					return java.lang.String.instancehelper_equals(obj.getAbsolutePath(), getAbsolutePath());
				}
				return java.lang.String.instancehelper_equalsIgnoreCase(obj.getAbsolutePath(), getAbsolutePath());
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			130,
			100,
			112
		})]
		protected internal virtual void traceError(string aMethod, System.Exception aError)
		{
			// A null error prints nothing at all, not even the path line.
			if (aError != null)
			{
				traceError(aMethod, java.lang.Throwable.instancehelper_getMessage(aError));
			}
		}

		[LineNumberTable((ushort)177)]
		public static string getEOL()
		{
			return pEOL;
		}

		[LineNumberTable((ushort)185)]
		public static char getEOLChar()
		{
			return pEOLChar;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			71,
			107
		})]
		static CXFileBase()
		{
			pEOL = "\n";
			pEOLChar = '\n';
		}
	}
}
