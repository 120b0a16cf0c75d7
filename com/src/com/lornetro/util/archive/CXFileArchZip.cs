/*
 * Reads ZIP archives from a file on disk through a buffered stream handed to Commons Compress.
 * Listing, entry lookup and extraction each open a fresh streaming reader and walk the entries in
 * stored order. Reading one entry as bytes uses a random-access ZipFile instead. Extraction writes
 * each selected entry under a target directory only after getEntryFile confirms that the resolved
 * path stays inside it.
 */
using System;
using System.Runtime.Serialization;
using java.io;
using java.util;
using org.apache.commons.compress.archivers.zip;

namespace com.lornetro.util.archive
{
	[Serializable]
	public class CXFileArchZip : CXFileArch
	{
		public CXFileArchZip(string aFullPath) : base(aFullPath)
		{
		}
		
		/// <summary>
		/// Each call opens a new file stream, so the caller owns the returned reader and must close
		/// it. getInternalIS supplies the underlying bytes.
		/// </summary>
		protected internal virtual ZipArchiveInputStream getZipInputStream()
		{
			return new ZipArchiveInputStream(this.getInternalIS());
		}
		
		protected internal virtual InputStream getInternalIS()
		{
			return new BufferedInputStream(new FileInputStream(this.getAbsolutePath()));
		}
		
		/// <summary>
		/// Resolves an entry name against the canonical base and throws IOException unless the
		/// canonical result is the base itself or lies beneath it. Example: base /tmp/out with
		/// entry ../etc/x resolves to /tmp/etc/x, which lacks the prefix /tmp/out/ and is rejected;
		/// entry a/b.txt gives /tmp/out/a/b.txt and passes.
		/// </summary>
		private static File getEntryFile(string aBaseCanonicalPath, string aEntryName)
		{
			File file = new File(aBaseCanonicalPath, aEntryName);
			string canonicalPath = file.getCanonicalPath();
			// The separator is appended so that a sibling such as /tmp/outside cannot pass a plain
			// prefix test against /tmp/out.
			string prefix = aBaseCanonicalPath.EndsWith(File.separator, StringComparison.Ordinal) ? aBaseCanonicalPath : aBaseCanonicalPath + File.separator;
			if (!canonicalPath.Equals(aBaseCanonicalPath) && !canonicalPath.StartsWith(prefix, StringComparison.Ordinal))
			{
				throw new IOException("entry is outside of the target directory: " + aEntryName);
			}
			return file;
		}
		
		public CXFileArchZip(CXFileDir parentDir, string fileName) : base(parentDir, fileName)
		{
		}
		
		public CXFileArchZip(File aFile) : base(aFile)
		{
		}
		
		public override void decompress(CXFileDir aDir, string entrySubPath)
		{
			string message = "not implemented";
			throw new java.lang.Exception(message);
		}
		
		public override void decompressAll(CXFileDir aDir)
		{
			ZipArchiveInputStream zipInputStream = this.getZipInputStream();
			try
			{
				ZipArchiveEntry nextZipEntry;
				while (null != (nextZipEntry = zipInputStream.getNextZipEntry()))
				{
					File file = CXFileArchZip.getEntryFile(aDir.getCanonicalPath(), nextZipEntry.getName());
					if (file.exists())
					{
						file.delete();
					}
					// Directory entries only create the directory and copy no bytes.
					if (nextZipEntry.isDirectory())
					{
						file.mkdirs();
						continue;
					}
					file.getParentFile().mkdirs();
					BufferedOutputStream bufferedOutputStream = new BufferedOutputStream(new FileOutputStream(file));
					try
					{
						try
						{
							byte[] array = new byte[8192];
							int count;
							// The streaming reader returns -1 at the end of the current entry, not
							// at the end of the archive, so this loop copies exactly one entry in
							// 8192-byte chunks.
							while (-1 != (count = zipInputStream.read(array)))
							{
								bufferedOutputStream.write(array, 0, count);
							}
						}
						finally
						{
							bufferedOutputStream.close();
						}
					}
					catch (IOException)
					{
						// A failed copy removes the partly written file before rethrowing; the
						// outer finally still closes the reader.
						file.delete();
						throw;
					}
				}
			}
			finally
			{
				zipInputStream.close();
			}
		}
		
		public override EArchKind getArchKind()
		{
			return CXFileArchZip.archKind;
		}
		
		/// <summary>
		/// Looks the entry up by exact name and passes its declared size to readOneFile. The
		/// ZipFile is closed only after that helper returns.
		/// </summary>
		public override byte[] getDataEntryInBytes(string aEntrySubPath)
		{
			ZipFile zipFile = new ZipFile(this);
			try
			{
				ZipArchiveEntry entry = zipFile.getEntry(aEntrySubPath);
				InputStream inputStream = zipFile.getInputStream(entry);
				java.lang.Long entrySize = java.lang.Long.valueOf(entry.getSize());
				return CXFileArch.readOneFile(inputStream, entrySize);
			}
			finally
			{
				zipFile.close();
			}
		}
		
		/// <summary>
		/// Makes one pass over all entries and appends to wList, then returns that same list.
		/// Accepted file entries are added only when aWithFiles is set, and accepted directory
		/// entries only when aWithDirs is set.
		/// </summary>
		public override List getFiles(List wList, FileFilter aFilter, bool aWithFiles, bool aWithDirs, bool aInstanciateTxtFiles)
		{
			ZipArchiveInputStream zipInputStream = this.getZipInputStream();
			ZipArchiveEntry zipArchiveEntry = zipInputStream.getNextZipEntry();
			while (zipArchiveEntry != null)
			{
				if (this.isArchEntryAccepted(zipArchiveEntry, aFilter))
				{
					if (!zipArchiveEntry.isDirectory())
					{
						if (aWithFiles)
						{
							wList.add(this.newFileArchNode(zipArchiveEntry.getName(), aInstanciateTxtFiles));
						}
					}
					else
					{
						if (aWithDirs)
						{
							wList.add(new CXFileArchNodeD(this, this.getArchCompositePath(), zipArchiveEntry.getName()));
						}
					}
				}
				zipArchiveEntry = zipInputStream.getNextZipEntry();
			}
			zipInputStream.close();
			return wList;
		}
		
		/// <summary>
		/// Advances until an entry name equals aEntrySubPath exactly and returns the reader
		/// positioned at that entry's data. If nothing matches, the reader is returned past the
		/// last entry. The caller must close it.
		/// </summary>
		public override InputStream getInputStreamEntry(string aEntrySubPath)
		{
			ZipArchiveInputStream zipInputStream = this.getZipInputStream();
			ZipArchiveEntry zipArchiveEntry = zipInputStream.getNextZipEntry();
			for (;;)
			{
				if (zipArchiveEntry == null)
				{
					break;
				}
				if (zipArchiveEntry.getName().Equals(aEntrySubPath))
				{
					break;
				}
				zipArchiveEntry = zipInputStream.getNextZipEntry();
			}
			return zipInputStream;
		}
		
		/// <summary>
		/// Extracts only the entries whose names start with entrySubPath + entry, using the same
		/// per-entry steps as decompressAll. The test is a plain string prefix, so docs/ plus img
		/// also selects docs/images/x.
		/// </summary>
		public override void decompress(CXFileDir aDir, string entrySubPath, string entry)
		{
			ZipArchiveInputStream zipInputStream = this.getZipInputStream();
			try
			{
				ZipArchiveEntry nextZipEntry;
				while (null != (nextZipEntry = zipInputStream.getNextZipEntry()))
				{
					if (!nextZipEntry.getName().StartsWith(entrySubPath + entry, StringComparison.Ordinal))
					{
						continue;
					}
					File file = CXFileArchZip.getEntryFile(aDir.getCanonicalPath(), nextZipEntry.getName());
					if (file.exists())
					{
						file.delete();
					}
					if (nextZipEntry.isDirectory())
					{
						file.mkdirs();
						continue;
					}
					file.getParentFile().mkdirs();
					BufferedOutputStream bufferedOutputStream = new BufferedOutputStream(new FileOutputStream(file));
					try
					{
						try
						{
							byte[] array = new byte[8192];
							int count;
							while (-1 != (count = zipInputStream.read(array)))
							{
								bufferedOutputStream.write(array, 0, count);
							}
						}
						finally
						{
							bufferedOutputStream.close();
						}
					}
					catch (IOException)
					{
						file.delete();
						throw;
					}
				}
			}
			finally
			{
				zipInputStream.close();
			}
		}
		
		public static EArchKind ARCHKIND
		{
			get
			{
				return CXFileArchZip.archKind;
			}
		}
		
		static CXFileArchZip()
		{
			CXFileArchZip.archKind = EArchKind.ZIP;
		}
		
		internal static EArchKind archKind;
		private const long serialVersionUID = 7968691218803793772L;
		
		protected CXFileArchZip(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
