/*
 * Static helpers that answer three kinds of platform questions: operating system checks, temp
 * directory lookup, and a printed report of system properties. Temp lookup runs as a chain.
 * getTempPathWithouSeparatorChar picks a directory through a series of fallbacks, getTempPath
 * appends a trailing separator, and getTempPath(aSubPath) adds a subfolder on top. getTempDir
 * turns the same path into a File and creates it if it is missing. printSystemProps sends each
 * property through displaySystemProperty to formatSystemProperty, which lays out aligned columns.
 * line.separator first goes through propertyToHexa, since its raw value is control characters. The
 * OS checks come in two kinds: isUnix/isWindows compare File.separatorChar, while the isOsWindows*
 * methods search os.name for fixed substrings.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;

namespace com.lornetro.util
{
	public class COsFacilities : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 104, 162, 135, 150, 156
		})]
		public static string getTempPath()
		{
			string tempPathWithouSeparatorChar = COsFacilities.getTempPathWithouSeparatorChar();
			if (global::java.lang.String.instancehelper_charAt(tempPathWithouSeparatorChar, global::java.lang.String.instancehelper_length(tempPathWithouSeparatorChar) - 1) != File.separatorChar)
			{
				tempPathWithouSeparatorChar = new StringBuilder().append(tempPathWithouSeparatorChar).append(File.separator).toString();
			}
			return tempPathWithouSeparatorChar;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 104, 104, 138,
			139, 105, 104, 137, 106, 138,
			139, 105, 109, 107
		})]
		internal static void formatSystemProperty(PrintStream aPrintStream, string title, string val)
		{
			// Pads the title to column 20, then the quoted value to column 50, then prints the
			// value again in lower case. With title "os.name" (7 chars) and value "Linux" (5), 13
			// spaces follow the title; column then reaches 26 after adding the value length, so 24
			// spaces follow. A title of 20 or more characters gets no padding.
			int column = global::java.lang.String.instancehelper_length(title);
			aPrintStream.print(title);
			while (column++ < 20)
			{
				aPrintStream.print(' ');
			}
			aPrintStream.print('"');
			aPrintStream.print(val);
			aPrintStream.print('"');
			// column is one past the title padding here because the post-increment runs once more on
			// the failing test, and the quote characters are not counted.
			column += global::java.lang.String.instancehelper_length(val);
			while (column++ < 50)
			{
				aPrintStream.print(' ');
			}
			aPrintStream.print('"');
			aPrintStream.print(global::java.lang.String.instancehelper_toLowerCase(val));
			aPrintStream.println('"');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 39, 130, 135, 141, 140,
			133, 138, 255, 1, 58, 231,
			73
		})]
		private static string propertyToHexa(string aValue)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (aValue != null && global::java.lang.String.instancehelper_length(aValue) > 0)
			{
				for (int i = 0; i < global::java.lang.String.instancehelper_length(aValue); i++)
				{
					if (i > 0)
					{
						stringBuilder.append(',');
					}
					stringBuilder.append("0x").append(Integer.toString((int)global::java.lang.String.instancehelper_charAt(aValue, i), 16));
				}
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 100, 130, 140, 204, 135,
			204, 172
		})]
		public static string getTempPathWithouSeparatorChar()
		{
			string tempDir = global::java.lang.System.getProperty("java.io.tmpdir");
			if (tempDir == null || global::java.lang.String.instancehelper_length(tempDir) == 0)
			{
				tempDir = COsFacilities.getTempAbsolutePath();
				if (tempDir == null || global::java.lang.String.instancehelper_length(tempDir) == 0)
				{
					tempDir = global::java.lang.System.getProperty("user.dir");
				}
			}
			return tempDir;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 98, 227, 72, 113,
			104, 255, 0, 70, 227, 61,
			130, 145
		})]
		private static string getTempAbsolutePath()
		{
			string result = null;
			try
			{
				// The suffix "txt" is passed without a dot, so the generated name ends in "txt"
				// directly.
				File file = File.createTempFile("dummy", "txt");
				result = file.getParent();
				file.delete();
			}
			catch (global::System.Exception e)
			{
				// Exceptions that map to java.lang.Exception are printed to standard output, and
				// null is returned. Anything else is rethrown.
				global::java.lang.Exception ex = ByteCodeHelper.MapException<global::java.lang.Exception>(e, ByteCodeHelper.MapFlags.NoRemapping);
				if (ex == null)
				{
					throw;
				}
				global::java.lang.System.@out.println(ex.getMessage());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 91, 162, 135, 136, 137,
			168
		})]
		public static File getTempDir(bool aCreate)
		{
			string tempPathWithouSeparatorChar = COsFacilities.getTempPathWithouSeparatorChar();
			File file = new File(tempPathWithouSeparatorChar);
			if (!file.exists())
			{
				file.mkdirs();
			}
			return file;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 83, 161, 67
		})]
		public static string getTempDirPath(bool aCreate)
		{
			return COsFacilities.getTempDir(aCreate).getAbsolutePath();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(295)]
		public static bool isUnix()
		{
			return File.separatorChar == '/';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(122)]
		public static string getOsName()
		{
			return global::java.lang.System.getProperty("os.name");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(314)]
		public static bool isOsWindows2000(string aOsName)
		{
			return global::java.lang.String.instancehelper_indexOf(aOsName, "2000") > -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(328)]
		public static bool isOsWindows2003(string aOsName)
		{
			return global::java.lang.String.instancehelper_indexOf(aOsName, "2003") > -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(299)]
		public static bool isWindows()
		{
			return !COsFacilities.isUnix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(372)]
		public static bool isOsWindowsXP(string aOsName)
		{
			return global::java.lang.String.instancehelper_indexOf(aOsName, "XP") > -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(358)]
		public static bool isOsWindowsNT(string aOsName)
		{
			return global::java.lang.String.instancehelper_indexOf(aOsName, "NT") > -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 43, 130, 108, 108, 108,
			108, 108, 108, 108, 108, 110
		})]
		public static void printSystemProps(PrintStream ps)
		{
			COsFacilities.displaySystemProperty(ps, "os.name");
			COsFacilities.displaySystemProperty(ps, "os.arch");
			COsFacilities.displaySystemProperty(ps, "os.version");
			COsFacilities.displaySystemProperty(ps, "java.vendor");
			COsFacilities.displaySystemProperty(ps, "java.class.version");
			COsFacilities.displaySystemProperty(ps, "java.version");
			COsFacilities.displaySystemProperty(ps, "file.separator");
			COsFacilities.displaySystemProperty(ps, "path.separator");
			COsFacilities.displaySystemPropertyHexa(ps, "line.separator");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 112
		})]
		private static void displaySystemProperty(PrintStream aPrintStream, string aProperty)
		{
			COsFacilities.formatSystemProperty(aPrintStream, aProperty, global::java.lang.System.getProperty(aProperty));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 130, 117
		})]
		private static void displaySystemPropertyHexa(PrintStream aPrintStream, string aProperty)
		{
			// The hex string is what formatSystemProperty pads and then prints in lower case.
			COsFacilities.formatSystemProperty(aPrintStream, aProperty, COsFacilities.propertyToHexa(global::java.lang.System.getProperty(aProperty)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(17)]
		public COsFacilities()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(196)]
		public static File getTempDir()
		{
			return COsFacilities.getTempDir(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(227)]
		public static string getTempDirPath()
		{
			return COsFacilities.getTempDirPath(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 80, 98, 140, 109, 137,
			150, 141
		})]
		public static string getTempPath(string aSubPath)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			stringBuilder.append(COsFacilities.getTempPath());
			stringBuilder.append(aSubPath);
			if (stringBuilder.charAt(stringBuilder.length() - 1) != File.separatorChar)
			{
				stringBuilder.append(File.separatorChar);
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(265)]
		public static string getUserDirPath()
		{
			return global::java.lang.System.getProperty("user.dir");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(272)]
		public static File getUserDirFile()
		{
			return new File(global::java.lang.System.getProperty("user.dir"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(285)]
		public static bool isOsUnixFamily()
		{
			return COsFacilities.isUnix();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(307)]
		public static bool isOsWindows2000()
		{
			return COsFacilities.isOsWindows2000(COsFacilities.getOsName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(321)]
		public static bool isOsWindows2003()
		{
			return COsFacilities.isOsWindows2003(COsFacilities.getOsName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[LineNumberTable(337)]
		public static bool isOsWindowsFamily()
		{
			return COsFacilities.isWindows();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(344)]
		public static bool isOsWindowsFamily(string aOsName)
		{
			// True as soon as any of the XP, 2000, 2003 or NT substrings is present. Otherwise the
			// NT test decides. "Windows 10" contains none of them, so it gives false.
			bool result;
			if (!COsFacilities.isOsWindowsXP(aOsName) && !COsFacilities.isOsWindows2000(aOsName) && !COsFacilities.isOsWindows2003(aOsName))
			{
				result = COsFacilities.isOsWindowsNT(aOsName);
			}
			else
			{
				result = true;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(351)]
		public static bool isOsWindowsNT()
		{
			return COsFacilities.isOsWindowsNT(COsFacilities.getOsName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(365)]
		public static bool isOsWindowsXP()
		{
			return COsFacilities.isOsWindowsXP(COsFacilities.getOsName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 47, 98, 117, 171, 255,
			3, 70, 227, 60, 130, 112,
			140
		})]
		public static void main(string[] args)
		{
			global::java.lang.System.@out.println(ClassLiteral<COsFacilities>.Value.getName());
			global::java.lang.System.@out.println();
			try
			{
				COsFacilities.printSystemProps(global::java.lang.System.@out);
			}
			catch (global::System.Exception e)
			{
				global::java.lang.Exception ex = ByteCodeHelper.MapException<global::java.lang.Exception>(e, ByteCodeHelper.MapFlags.NoRemapping);
				if (ex == null)
				{
					throw;
				}
				global::java.lang.System.@out.println("couldn't write to System.out.");
				global::java.lang.System.@out.println(ex);
			}
		}

		/// <summary>
		/// Used as the temp-file suffix in getTempAbsolutePath, without a leading dot.
		/// </summary>
		private const string FILE_EXT_TXT = "txt";

		private const string FILE_NAME_DUMMY = "dummy";

		private const string HEXA_PREFIX = "0x";

		private const string OSKEY_WIN2000 = "2000";

		private const string OSKEY_WIN2003 = "2003";

		private const string OSKEY_WINNT = "NT";

		private const string OSKEY_WINXP = "XP";

		/// <summary>
		/// The public SYS_PROPERTY_* keys name standard Java system properties. printSystemProps
		/// uses its own literals rather than these constants, and it never prints file.encoding.
		/// </summary>
		public const string SYS_PROPERTY_FILEENCODING = "file.encoding";

		public const string SYS_PROPERTY_FILESEP = "file.separator";

		public const string SYS_PROPERTY_OSNAME = "os.name";

		public const string SYS_PROPERTY_OSVERS = "os.version";

		public const string SYS_PROPERTY_OSARCH = "os.arch";

		public const string SYS_PROPERTY_TMPDIR = "java.io.tmpdir";

		public const string SYS_PROPERTY_USERDIR = "user.dir";

		public const string SYS_PROPERTY_PATHSEP = "path.separator";

		public const string SYS_PROPERTY_LINESEP = "line.separator";

		public const string SYS_PROPERTY_JAVAVENDOR = "java.vendor";

		public const string SYS_PROPERTY_JAVACLASSVERS = "java.class.version";

		public const string SYS_PROPERTY_JAVAVERS = "java.version";
	}
}
