/*
 * Extends a file path object with whole-file operations: copying, moving, overwriting one file's
 * bytes with another's, and reading or writing a whole file in one call. The overloads that take a
 * directory and a name fall back to this file's parent when the directory is null, call
 * failIfNotExist on it, then pass a new CXFile to the overload that takes a destination file.
 * Reading goes through getInputStream and appending through getOutputStream(true), and both call
 * assertExist first, which throws an IOException naming the action and path. The virtual close is
 * empty here and is called before copying, moving and deleting, and on finalization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.util
{
	[Serializable]
	public class CXFile : CXFileBase
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ix()
		{
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public static void __clinit__()
		{
		}

		[HideFromJava]
		protected CXFile(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		/// <summary>
		/// Equals true, the value that makes copyTo and moveTo overwrite an existing destination.
		/// </summary>
		public const bool DELETE_IF_EXIST = true;

		public const string sepExtension = ".";

		public const char sepExtensionChar = '.';

		private const long serialVersionUID = 4122260644587321138L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			66,
			104
		})]
		public CXFile(string aFullPath)
			: base(aFullPath)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			162,
			105
		})]
		public CXFile(CXFileDir aParentDir, string aFileName)
			: base(aParentDir, aFileName)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			104
		})]
		public CXFile(java.io.File aFile)
			: base(aFile)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			105
		})]
		public CXFile(string aParentDir, string aFileName)
			: base(aParentDir, aFileName)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			97,
			67,
			99,
			100,
			104,
			103,
			105
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFile copyTo(CXFileDir aDir, string aName, bool aDeleteIfExists)
		{
			// A null directory puts the destination beside this file, e.g. copyTo(null, "b.txt",
			// false) on /data/a.txt targets /data/b.txt.
			CXFileDir directory = aDir ?? getParentDirectory();
			directory.failIfNotExist();
			return copyTo(new CXFile(directory, aName), aDeleteIfExists);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			115,
			161,
			67,
			108,
			103,
			154,
			104,
			105,
			104,
			104,
			100,
			100,
			106,
			134,
			110,
			108,
			138,
			103,
			199
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFile copyTo(CXFile aDestFile, bool aDeleteIfExists)
		{
			// Throws before anything else if the source is missing, and close runs only after that
			// check passes.
			assertExist("copy");
			close();
			// Canonical paths catch the same file reached through different spellings, such as a
			// relative path or a ".." segment; opening the output stream without append would
			// truncate that shared file and leave nothing to copy.
			if (java.lang.String.instancehelper_equals(getCanonicalPath(), aDestFile.getCanonicalPath()))
			{
				return aDestFile;
			}
			// An existing destination is overwritten only when aDeleteIfExists is true; otherwise
			// nothing is copied and the untouched destination is still returned without an
			// exception, unlike moveTo.
			if (!aDestFile.exists() || (aDestFile.exists() && aDeleteIfExists))
			{
				java.io.FileInputStream fileInputStream = getInputStream();
				java.io.FileOutputStream outputStream = aDestFile.getOutputStream(false);
				// The byte count is taken once from available() on the freshly opened stream and
				// bounds the loop; with full reads a 10000-byte file is copied as 4096, 4096 and
				// 1808 bytes.
				int total = fileInputStream.available();
				int bufferSize = 4096;
				int copied = 0;
				int read = 0;
				byte[] buffer = new byte[bufferSize];
				while (copied < total)
				{
					read = fileInputStream.read(buffer, 0, bufferSize);
					outputStream.write(buffer, 0, read);
					copied += read;
				}
				outputStream.close();
				fileInputStream.close();
			}
			return aDestFile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			130,
			105,
			127,
			38
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		private void assertExist(string aAction)
		{
			if (!exists())
			{
				// The message names the attempted action, e.g. "Can't move file '/data/a.txt'."
				// followed by a not-found line.
				throw new java.io.IOException("Can't " + aAction + " file '" + getAbsolutePath() + "'.\nFile not found.");
			}
		}

		/// <summary>
		/// Does nothing here, but it is virtual, so an override runs at each point where copyTo,
		/// moveTo, delete and finalize call it.
		/// </summary>
		[LineNumberTable(103)]
		public virtual void close()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			94,
			98,
			108
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual java.io.FileInputStream getInputStream()
		{
			assertExist("open (read)");
			return new java.io.FileInputStream(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			89,
			97,
			67,
			100,
			108
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual java.io.FileOutputStream getOutputStream(bool aAppend)
		{
			// Appending needs an existing file, while a non-append stream creates the file or
			// truncates it to zero length.
			if (aAppend)
			{
				assertExist("open (append)");
			}
			return new java.io.FileOutputStream(getAbsolutePath(), aAppend);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(223)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFileDir getParentDirectory()
		{
			// The parent comes from the absolute path, so a CXFile built from a relative path
			// still yields its real containing directory.
			return new CXFileDir(getParentFile().getAbsolutePath());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(230)]
		public virtual bool hasExtension()
		{
			// This searches the file name only, so a dot in a folder name does not count.
			return !(java.lang.String.instancehelper_indexOf(getName(), ".") == -1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(185)]
		public virtual string getExtension()
		{
			// Takes the text after the last dot of the file name.
			return CXStringUtils.strRightBack(getName(), ".");
		}

		[LineNumberTable(new byte[]
		{
			159,
			100,
			66,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool delete()
		{
			// Runs close before the underlying file-system delete.
			close();
			return base.delete();
		}

		[LineNumberTable(new byte[]
		{
			159,
			71,
			66,
			109,
			105,
			109,
			108,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		private static CXFile replaceContentBy(CXFile aDestFile, CXFile aContentFile)
		{
			// The whole source is read into memory before the destination is opened, so the same
			// file can serve as both source and destination.
			byte[] content = aContentFile.readAllBytes();
			// Read-write mode creates the file when it is missing; the public callers assert
			// existence before reaching here.
			java.io.RandomAccessFile randomAccessFile = new java.io.RandomAccessFile(aDestFile, "rw");
			try
			{
				// Truncating first keeps old trailing bytes from surviving: a 100-byte destination
				// given 40 bytes of content ends at 40 bytes, not 100.
				randomAccessFile.setLength(0L);
				randomAccessFile.write(content);
				// Forces the written bytes to the storage device before the file is closed.
				randomAccessFile.getFD().sync();
			}
			finally
			{
				// Closed in finally so the handle is released even when a write or the sync
				// throws.
				randomAccessFile.close();
			}
			return aDestFile;
		}

		[LineNumberTable(336)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual byte[] readAllBytes()
		{
			// With int.MaxValue as the limit, the size of the result is set by available() alone.
			return readAllBytes(int.MaxValue);
		}

		[LineNumberTable(new byte[]
		{
			159,
			80,
			65,
			67,
			108,
			135,
			137,
			132,
			202,
			191,
			43,
			138,
			159,
			43
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFile moveTo(CXFile aDestFile, bool aDeleteIfExists)
		{
			assertExist("move");
			close();
			// An existing destination is deleted when aDeleteIfExists is true and otherwise causes
			// an IOException, before any rename is tried.
			if (aDestFile.exists())
			{
				if (aDeleteIfExists)
				{
					aDestFile.delete();
				}
				else
				{
					throw new java.io.IOException("Can't move file '" + getAbsolutePath() + "' to '" + aDestFile.getAbsolutePath() + "'.\nDestination file already exists.");
				}
			}
			// renameTo reports failure only through its return value, so a false result is turned
			// into an IOException naming both paths.
			if (!renameTo(aDestFile))
			{
				throw new java.io.IOException("Can't move file '" + getAbsolutePath() + "' to '" + aDestFile.getAbsolutePath() + "'.\nMethode \"renameTo\" return false.");
			}
			return aDestFile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			56,
			98,
			137,
			104,
			104,
			111,
			105,
			103,
			163
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual byte[] readAllBytes(int aCount)
		{
			// A file that cannot be read ends in the IOException below rather than in the
			// existence check of getInputStream.
			if (canRead())
			{
				java.io.FileInputStream inputStream = getInputStream();
				int available = inputStream.available();
				// The array holds the smaller of aCount and available(): asking for 10 bytes of a
				// 3-byte file yields a 3-byte array.
				byte[] bytes = new byte[(aCount > available) ? available : aCount];
				inputStream.read(bytes);
				inputStream.close();
				return bytes;
			}
			throw new java.io.IOException("File not opened - Can't read file '" + getAbsolutePath() + "'");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			106
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public static CXFile createTempFile(string aPref, string aSuff, CXFileDir aParentDir)
		{
			// java.io.File.createTempFile creates the file on disk with a generated name built
			// from aPref and aSuff inside aParentDir; a null aParentDir uses the system temporary
			// directory and a null aSuff gives ".tmp".
			java.io.File tempFile = java.io.File.createTempFile(aPref, aSuff, aParentDir);
			// Only the path of the created file is carried into the new CXFile.
			return new CXFile(tempFile.getPath());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(159)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual bool createParentDirectories()
		{
			// Builds the parent as a CXFileDir and returns whatever its createHierarchy reports.
			return getParentDirectory().createHierarchy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			98,
			130,
			105
		})]
		public override void finalize()
		{
			// Finalization leads into close, so an override of close also runs when the object is
			// collected.
			close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			92,
			98,
			105,
			148
		})]
		public virtual string getNameWithoutExtension()
		{
			// A name with no dot is returned whole, e.g. "README" stays "README".
			if (hasExtension())
			{
				return CXStringUtils.strLeftBack(getName(), ".");
			}
			return getName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(238)]
		public virtual bool hasExtension(string aExtension)
		{
			// The comparison is case-sensitive and made against the text after the dot, so
			// "report.TXT" matches "TXT" but neither "txt" nor ".TXT".
			return hasExtension() && java.lang.String.instancehelper_equals(getExtension(), aExtension);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			73,
			66,
			140,
			140
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFile replaceContentBy(CXFile aContentFile)
		{
			// This file is the destination and aContentFile the source; both must already exist
			// before this file's bytes are replaced by the other's.
			assertExist("replaceContentBy");
			aContentFile.assertExist("replaceContentBy");
			return replaceContentBy(this, aContentFile);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			67,
			65,
			67,
			140,
			140,
			168,
			172
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFile duplicateIn(CXFile aDestFile, bool aCreateIfNotExists)
		{
			// Works the opposite way from replaceContentBy(CXFile): this file is the source and
			// aDestFile receives its bytes.
			assertExist("duplicateIn");
			if (aCreateIfNotExists && !aDestFile.exists())
			{
				// When allowed, a missing destination is first created empty so the check below
				// passes; without aCreateIfNotExists a missing destination throws.
				aDestFile.createNewFile();
			}
			aDestFile.assertExist("duplicateIn");
			return replaceContentBy(aDestFile, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			62,
			161,
			67,
			99,
			100,
			104,
			103,
			105
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual CXFile moveTo(CXFileDir aDir, string aName, bool aDeleteIfExists)
		{
			// Uses the same directory fallback as the directory overload of copyTo, and the file
			// overload of moveTo then does the rename.
			CXFileDir directory = aDir ?? getParentDirectory();
			directory.failIfNotExist();
			return moveTo(new CXFile(directory, aName), aDeleteIfExists);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			52,
			162,
			132,
			105,
			104,
			137
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void writeAll(byte[] aData)
		{
			// A null array leaves the file untouched; otherwise the file is created or truncated
			// and then holds exactly aData.
			if (aData != null)
			{
				java.io.FileOutputStream outputStream = getOutputStream(false);
				outputStream.write(aData);
				outputStream.close();
			}
		}
	}
}
