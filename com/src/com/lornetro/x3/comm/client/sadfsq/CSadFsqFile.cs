/*
 * Parses and holds a file reference made of folder, path, name, extension, volume and server
 * parts, and renders it as one canonical string. The describer constructor chooses between two
 * parsers. A string holding a comma is split into up to six comma-separated parts, which setPart
 * stores by position. Any other string is split as a path at its last separator and last dot. The
 * four-argument constructor stores the parts directly, turning null or empty into the empty
 * default. buildFileDescr assembles the canonical form from the fields, and toStringDescr,
 * getCanonicalPath and addDescrInTB all reuse it.
 */
namespace com.lornetro.x3.comm.client.sadfsq
{
	using System;

	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
	using ThrowsAttribute = IKVM.Attributes.ThrowsAttribute;
	using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
	using IKVM.Runtime;
	using Object = java.lang.Object;
	using String = java.lang.String;
	using StringBuilder = java.lang.StringBuilder;


	public class CSadFsqFile : Object, ITraceDescriber
	{
		private const string LIB_CANONICAL = "canonical";
		private const string LIB_ID = "id";
		/// <summary>
		/// Empty default that every field starts from. validInfo returns it for null or empty
		/// input, and validPath compares against it to skip slash conversion.
		/// </summary>
		private string NODEF;
		private string pAdxFolder;
		private string pAdxServer;
		private string pAdxVol;
		private string pFileExt;
		private string pFileName;
		private string pFilePath;
		private string pFileDescriber;
		/// <summary>
		/// Separator of the canonical describer parts; the parsing methods here use the ',' literal
		/// directly.
		/// </summary>
		internal const string CANONICAL_SEPARATOR = ",";

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 129, 130, 233, 43, 140, 141, 141, 141, 141, 141, 173, 237, 72, 106, 138, 200, 106}), Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		public CSadFsqFile(string aFileDescriber)
		{
			NODEF = "";
			pAdxFolder = NODEF;
			pAdxServer = NODEF;
			pAdxVol = NODEF;
			pFileExt = NODEF;
			pFileName = NODEF;
			pFilePath = NODEF;
			pFileDescriber = NODEF;
			// A single comma anywhere selects canonical parsing, so a plain path that contains a
			// comma is parsed as parts. A null describer makes isCanonicalDescriber throw before
			// either parser runs.
			if (isCanonicalDescriber(aFileDescriber))
				initWithCanonicalDescriber(aFileDescriber);
			else
				initWithPathDescriber(aFileDescriber);
			// The raw describer is kept after parsing. This makes hasFileDescriber true for any
			// non-empty input and switches toStringDescr to its describer form.
			setFileDescriber(aFileDescriber);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 95, 162, 233, 159, 98, 140, 141, 141, 141, 141, 141, 173, 237, 160, 144, 142, 142, 142, 111})]
		public CSadFsqFile(string aX3Folder, string aFilePath, string aFileName, string aFileExt)
		{
			NODEF = "";
			pAdxFolder = NODEF;
			pAdxServer = NODEF;
			pAdxVol = NODEF;
			pFileExt = NODEF;
			pFileName = NODEF;
			pFilePath = NODEF;
			pFileDescriber = NODEF;
			// These parts are normalized: null or empty becomes the empty default, and backslashes
			// in folder and path become forward slashes. Describer, server and volume stay empty.
			pAdxFolder = validPath(aX3Folder);
			pFilePath = validPath(aFilePath);
			pFileName = validInfo(aFileName);
			pFileExt = validInfo(aFileExt);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 24, 130, 105, 105, 114, 109, 148, 114, 114, 114, 114, 109, 146})]
		public virtual string toStringDescr()
		{
			StringBuilder sb = new StringBuilder(64);
			// Objects built from a describer show it next to the canonical form; objects built
			// from separate parts list each part instead.
			if (hasFileDescriber())
			{
				CStringFacilities.addInStringDescr(sb, "Describer", getFileDescriber());
				sb.append(" => ");
				CStringFacilities.addInStringDescr(sb, "Cannonical", buildFileDescr());
			}
			else
			{
				CStringFacilities.addInStringDescr(sb, "Folder", pAdxFolder);
				CStringFacilities.addInStringDescr(sb, "FilePath", pFilePath);
				CStringFacilities.addInStringDescr(sb, "FileName", pFileName);
				CStringFacilities.addInStringDescr(sb, "FileExt", pFileExt);
				sb.append(" => ");
				CStringFacilities.addInStringDescr(sb, "Cannonical", buildFileDescr());
			}
			return sb.toString();
		}

		public virtual string getFileNameExt()
		{
			StringBuilder sb = new StringBuilder();
			sb.append(getFileName());
			// Only a non-empty extension adds the dot, so name "f" with an extension of "" or null
			// yields just "f".
			if (hasFileExt())
				sb.append('.').append(getFileExt());
			return sb.toString();
		}

		public virtual string getFileName()
		{
			return pFileName;
		}

		public virtual string getFileExt()
		{
			return pFileExt;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(397)]
		public virtual bool hasAdxFolder()
		{
			return pAdxFolder != null && pAdxFolder.Length > 0;
		}

		[LineNumberTable(new byte[]{159, 31, 66, 104})]
		public virtual void setAdxFolder(string aAdxFolder)
		{
			// Stored as given, without the null-to-empty or slash normalization that the
			// four-argument constructor applies.
			pAdxFolder = aAdxFolder;
		}

		public virtual string getAdxServer()
		{
			return pAdxServer;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 99, 66, 100, 179}), Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		private bool isCanonicalDescriber(string aFileDescriber)
		{
			if (aFileDescriber == null)
				throw new CCommException(CCommException.SADFSQ_BAD_FILE, "file describer can't be null.");
			return aFileDescriber.IndexOf(',') > -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"}), LineNumberTable(new byte[]{159, 124, 66, 100, 179, 136, 100, 243, 70, 108, 179, 99, 99, 99, 101, 139, 101, 113, 135, 112, 229, 70, 101, 211})]
		private void initWithCanonicalDescriber(string aFileDescriber)
		{
			if (aFileDescriber == null)
				throw new CCommException(CCommException.SADFSQ_BAD_FILE, "canonical describer is null.");
			int len = aFileDescriber.Length;
			if (len == 0)
				throw new CCommException(CCommException.SADFSQ_BAD_FILE, "canonical describer is empty.");
			// A leading comma would leave the path part empty, and it is refused here rather than
			// stored as null.
			if (aFileDescriber[0] == ',')
				throw new CCommException(CCommException.SADFSQ_BAD_FILE, "no path in canonical describer.");
			int idxPart = 0;
			int j = 0;
			int idxComma = 0;
			// Each pass takes the text up to the next comma and hands it to setPart, which stores
			// it by position and returns the next position. A trailing comma ends the loop without
			// adding an empty final part.
			while (j < len)
			{
				idxComma = aFileDescriber.IndexOf(',', j);
				if (idxComma != -1)
				{
					idxPart = setPart(idxPart, aFileDescriber.Substring(j, idxComma - j));
					j = idxComma + 1;
				}
				else
				{
					idxPart = setPart(idxPart, aFileDescriber.Substring(j));
					j = len;
				}
			}
			// idxPart now counts the stored parts, so only a single part fails here. "dir," stores
			// "dir" and stops at 1, while "dir,f" reaches 2 and passes. More than six parts
			// already made setPart throw.
			if (idxPart < 2)
				throw new CCommException(CCommException.SADFSQ_BAD_FILE, "canonical describer must have 3 parts");
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 104, 130, 137, 121, 103, 113, 135, 143, 124, 127, 1})]
		private void initWithPathDescriber(string aFileDescriber)
		{
			int idx = getPosOfLastSeparator(aFileDescriber);
			// Without any separator the path becomes null, not the empty default, and the whole
			// describer becomes the name.
			pFilePath = idx <= -1 ? null : aFileDescriber.Substring(0, idx).Replace('\\', '/');
			pFileName = idx <= -1 ? aFileDescriber : aFileDescriber.Substring(idx + 1);
			// The extension starts after the last dot, so "x.tar.gz" gives name "x.tar" and
			// extension "gz"; setFileName splits at the first dot instead.
			idx = pFileName.LastIndexOf('.');
			pFileExt = idx <= -1 ? null : pFileName.Substring(idx + 1);
			pFileName = idx <= -1 ? pFileName : pFileName.Substring(0, idx);
		}

		[LineNumberTable(new byte[]{159, 47, 66, 104})]
		private void setFileDescriber(string aFileDescriber)
		{
			pFileDescriber = aFileDescriber;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 112, 66, 108, 132, 159, 2, 104, 131, 104, 131, 104, 131, 104, 131, 104, 131, 104, 131, 211}), Throws(new string[]{"com.lornetro.x3.comm.util.CCommException"})]
		private int setPart(int aPartIdx, string aValue)
		{
			// Empty parts, such as the text between two adjacent commas, are stored as null.
			if (aValue != null && aValue.Length == 0)
				aValue = null;
			// Positions run path, name, extension, folder, volume, server; a seventh part reaches
			// the default branch and throws.
			switch (aPartIdx)
			{
				case 0: 
					setFilePath(aValue);
					break;
				case 1: 
					// setFileName may take an extension from a dot in the name; a following
					// extension part then overwrites it.
					setFileName(aValue);
					break;
				case 2: 
					setFileExt(aValue);
					break;
				case 3: 
					pAdxFolder = aValue;
					break;
				case 4: 
					pAdxVol = aValue;
					break;
				case 5: 
					pAdxServer = aValue;
					break;
				default: 
					throw new CCommException(CCommException.SADFSQ_BAD_FILE, "too many parts in canonical describer (max 6).");
			}
			return aPartIdx + 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 35, 162, 100, 141, 104})]
		public virtual void setFilePath(string aFilePath)
		{
			if (aFilePath != null)
				aFilePath = aFilePath.Replace('\\', '/');
			pFilePath = aFilePath;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 30, 162, 112, 101, 111, 146, 168})]
		public virtual void setFileName(string aFileName)
		{
			// Splits at the first dot, so "a.b.c" gives name "a" and extension "b.c". A name
			// without a dot leaves the current extension unchanged.
			int idx = aFileName == null ? -1 : aFileName.IndexOf('.');
			if (idx > -1)
			{
				pFileName = aFileName.Substring(0, idx);
				setFileExt(aFileName.Substring(idx + 1));
			}
			else
			{
				pFileName = aFileName;
			}
		}

		[LineNumberTable(new byte[]{159, 26, 98, 104})]
		public virtual void setFileExt(string aFileExt)
		{
			pFileExt = aFileExt;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 57, 162, 106, 101, 106})]
		private int getPosOfLastSeparator(string aFileFullPath)
		{
			// A backslash wins over a slash even when the slash comes later: in "a\b/c" the
			// separator is the backslash, so the name becomes "b/c".
			int idx = aFileFullPath.LastIndexOf('\\');
			if (idx == -1)
				idx = aFileFullPath.LastIndexOf('/');
			return idx;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 16, 162, 106})]
		private string validPath(string aPath)
		{
			aPath = validInfo(aPath);
			return aPath == NODEF ? aPath : aPath.Replace('\\', '/');
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(497)]
		private string validInfo(string aInfo)
		{
			return aInfo != null && aInfo.Length > 0 ? aInfo : NODEF;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 85, 130, 140, 155, 118, 142, 140, 106, 119, 213, 105, 104, 115, 169, 233, 72, 115, 234, 69, 137, 174, 169, 118, 142})]
		internal virtual string buildFileDescr()
		{
			// The layout is [server]@path/ or @[folder.]path/, followed by the name and then the
			// extension. For folder "X3", path "a/b", name "f" and extension "txt" the result is
			// "@X3.a/b/f$txt".
			StringBuilder sb = new StringBuilder(128);
			// A path starting with "!" puts the server before the '@' and leaves the folder out.
			// Path "!tmp" with server "srv" gives "srv@tmp/" before the name.
			if (hasFilePath() && pFilePath.StartsWith("!", StringComparison.Ordinal))
			{
				if (pAdxServer != null && pAdxServer.Length != 0)
					sb.append(pAdxServer);
				sb.append('@');
			}
			else
			{
				sb.append('@');
				if (pAdxFolder != null && pAdxFolder.Length > 0)
					sb.append(pAdxFolder).append('.');
			}
			if (hasFilePath())
			{
				string path = pFilePath;
				if (pFilePath.StartsWith("!", StringComparison.Ordinal))
					path = path.Substring(1);
				sb.append(path);
			}
			// Ensures a slash before the name even when no path was added, so an object with no
			// folder and no path begins with "@/".
			if (sb.charAt(sb.length() - 1) != '/')
				sb.append('/');
			if (hasFileName())
				sb.append(pFileName);
			 // This tests for null rather than emptiness, so the empty default extension from the
			 // four-argument constructor still appends the '$' separator. Without a name, the
			 // extension follows a '.' instead.
			 if (pFileExt != null)
			 {
				 sb.append(!hasFileName() ? '.' : '$');
				 sb.append(pFileExt);
			 }
			 return sb.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(424)]
		public virtual bool hasFilePath()
		{
			return pFilePath != null && pFilePath.Length > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(415)]
		public virtual bool hasFileName()
		{
			return pFileName != null && pFileName.Length > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(406)]
		public virtual bool hasFileExt()
		{
			return pFileExt != null && pFileExt.Length > 0;
		}

		[LineNumberTable(353)]
		public virtual string getAdxFolder()
		{
			return pAdxFolder;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(362)]
		public virtual bool hasFileDescriber()
		{
			return pFileDescriber != null && pFileDescriber.Length > 0;
		}

		[LineNumberTable(371)]
		public virtual string getFileDescriber()
		{
			return pFileDescriber;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{159, 89, 66, 124, 156})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Traces the canonical form under "canonical" and the bare file name, without
			// extension, under "id".
			aTB.appendDescr(LIB_CANONICAL, new string[]{this.buildFileDescr()});
			aTB.appendDescr(LIB_ID, new string[]{this.getFileName()});
			return aTB;
		}

		[LineNumberTable(311)]
		public virtual string getFilePath()
		{
			return pFilePath;
		}

		[LineNumberTable(325)]
		public virtual string getAdxVol()
		{
			return pAdxVol;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(335)]
		public virtual string getCanonicalPath()
		{
			return buildFileDescr();
		}

		[MethodImpl(MethodImplOptions.NoInlining), Obsolete, LineNumberTable(388)]
		public virtual string getX3Folder()
		{
			return getAdxFolder();
		}
	}
}
