/*
 * Holds a resource directory path as a normalized string plus its array of name parts. Any input
 * string is trimmed and split on either slash or backslash, and empty parts are dropped. The parts
 * are then rejoined with '/', with a leading and trailing separator added as the two flags ask.
 * Every method that derives another directory (parent, sub-range, concatenation) builds a plain
 * string and sends it back through the same normalization with this object's flags. Queries such
 * as startsWith, isSubDirOf and indexOf compare the part arrays, while equals compares the
 * normalized strings.
 */
using System;
using System.Collections.Generic;

namespace com.lornetro.util.rsrc
{
	public class CXRsrcUriDir : CXDescrUtil, java.lang.Cloneable.__Interface
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void pv()
		{
		}

		public const string SEPARATORS = "/\\";
		public const char SEPARATOR = '/';
		public const string SEPARATOR_STR = "/";
		public const char BAD_SEPARATOR = '\\';

		/// <summary>
		/// Normalized text built by initPath, for example "/a/b/"; isEmpty treats both "" and "/"
		/// as the empty directory.
		/// </summary>
		private string pPath;
		/// <summary>
		/// Non-empty names between separators, in order; "/a/b/" gives [a, b]. Methods index into
		/// it directly.
		/// </summary>
		private string[] pPathArray;
		/// <summary>
		/// Whether the normalized path starts and ends with a separator; every derived directory
		/// inherits these two flags.
		/// </summary>
		private bool pStartWithSep;
		private bool pEndWithSep;

		/// <summary>
		/// The null path plus both flags normalize to "/", an empty directory.
		/// </summary>
		public CXRsrcUriDir() : this((string)null, true, true)
		{
		}

		public CXRsrcUriDir(string aPath) : this(aPath, true, true)
		{
		}

		public CXRsrcUriDir(string aPath, bool aStartWithSep, bool aEndWithSep)
		{
			pPath = null;
			pPathArray = null;
			pStartWithSep = aStartWithSep;
			pEndWithSep = aEndWithSep;
			initPath(aPath);
		}

		/// <summary>
		/// Copy constructor: a valid source has its parts array cloned, so the copy and the source
		/// never share it. A null or invalid source gives "" with no parts and both flags set.
		/// </summary>
		public CXRsrcUriDir(CXRsrcUriDir aPath)
		{
			pPath = null;
			pPathArray = null;
			pStartWithSep = true;
			pEndWithSep = true;
			if (aPath != null && aPath.isValid())
			{
				pPath = aPath.pPath;
				pPathArray = (string[])aPath.pPathArray.Clone();
				pStartWithSep = aPath.pStartWithSep;
				pEndWithSep = aPath.pEndWithSep;
			}
			else
			{
				pPath = "";
				pPathArray = new string[0];
			}
		}

		/// <summary>
		/// Example with both flags: "  a\\b//c " trims to "a\\b//c", tokens a, b, c, giving
		/// "/a/b/c/" and parts [a, b, c]. With neither flag it gives "a/b/c". An empty input gives
		/// "/" if either flag is set, else "".
		/// </summary>
		private void initPath(string aPath)
		{
			List<string> parts = new List<string>();
			string path = aPath == null ? "" : java.lang.String.instancehelper_trim(aPath);
			if (path.Length != 0)
			{
				java.lang.StringBuilder sb = new java.lang.StringBuilder();
				if (pStartWithSep)
					sb.append(SEPARATOR);
				bool first = true;
				java.util.StringTokenizer tokens = new java.util.StringTokenizer(path, SEPARATORS, false);
				while (tokens.hasMoreTokens())
				{
					string token = tokens.nextToken();
					if (token.Length != 0)
					{
						if (!first)
							sb.append(SEPARATOR);
						else
							first = false;
						sb.append(token);
						parts.Add(token);
					}
				}
				// Input made only of separators, such as "//", yields no tokens; the length check
				// then stops a second '/' after the leading one.
				if (pEndWithSep)
				{
					int len = sb.length();
					if (len == 0 || sb.charAt(len - 1) != SEPARATOR)
						sb.append(SEPARATOR);
				}
				path = sb.toString();
			}
			else if (pEndWithSep || pStartWithSep)
			{
				path = SEPARATOR_STR;
			}
			pPath = path;
			pPathArray = parts.ToArray();
		}

		public virtual string getPath()
		{
			return pPath;
		}

		public virtual bool isValid()
		{
			return pPath != null;
		}

		public virtual bool isEmpty()
		{
			return pPath != null && (pPath.Length == 0 || (pPath.Length == 1 && pPath[0] == getSepChar()));
		}

		/// <summary>
		/// Rebuilds the string from every part except the last and normalizes it again, so
		/// "/a/b/c/" gives "/a/b/". Directories with one part or none get the empty directory.
		/// </summary>
		public virtual CXRsrcUriDir getParent()
		{
			if (!isValid() || isEmpty() || getNbPart() <= 1)
				return newRsrcUriDir(null);
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (int i = 0; i < pPathArray.Length - 1; i++)
				sb.append(SEPARATOR).append(pPathArray[i]);
			return newRsrcUriDir(sb.toString());
		}

		/// <summary>
		/// Adds or strips the outer separators on request without changing this object. With both
		/// flags set, "/a/b/" and (false, false) drops the first char and then the last, giving
		/// "a/b".
		/// </summary>
		public virtual string getPath(bool aForceStartSep, bool aForceEndSep)
		{
			if (isEmpty())
				return (aForceStartSep || aForceEndSep) ? SEPARATOR_STR : "";
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			if (aForceStartSep)
			{
				if (!pStartWithSep)
					sb.append(SEPARATOR);
				sb.append(pPath);
			}
			else if (pPath != null && pPath.Length != 0)
			{
				if (pStartWithSep)
					sb.append(pPath.Substring(1));
				else
					sb.append(pPath);
			}
			if (aForceEndSep)
			{
				if (!pEndWithSep)
					sb.append(SEPARATOR);
			}
			else if (sb.length() > 0 && pEndWithSep)
			{
				return sb.substring(0, sb.length() - 1);
			}
			return sb.toString();
		}

		public virtual string getUrlPath(string aResourceId)
		{
			return new java.lang.StringBuilder(getUrlPath()).append(aResourceId != null ? aResourceId : "").toString();
		}

		public virtual char getSepChar()
		{
			return SEPARATOR;
		}

		public virtual char getBadSepChar()
		{
			return BAD_SEPARATOR;
		}

		/// <summary>
		/// The parts of aDir must match this path's parts starting at index aStartFrom, and this
		/// path must have at least one more part after them. So "/a/b/c/" is a subdirectory of
		/// "/a/b/", but not of itself.
		/// </summary>
		public virtual bool isSubDirOf(CXRsrcUriDir aDir, int aStartFrom, bool aIgnoreCase)
		{
			if (aDir == null || aDir.isEmpty() || aStartFrom < 0 || aDir.pPathArray.Length + aStartFrom >= pPathArray.Length)
				return false;
			for (int i = 0; i < aDir.pPathArray.Length; i++)
			{
				bool same = aIgnoreCase
					? java.lang.String.instancehelper_equalsIgnoreCase(aDir.pPathArray[i], pPathArray[aStartFrom + i])
					: string.Equals(aDir.pPathArray[i], pPathArray[aStartFrom + i]);
				if (!same)
					return false;
			}
			return true;
		}

		public virtual bool isSubDirOf(CXRsrcUriDir aDir, bool aIgnoreCase)
		{
			return isSubDirOf(aDir, 0, aIgnoreCase);
		}

		/// <summary>
		/// Linear scan from aFromIdx; returns -1 for a null name or an out-of-range start instead
		/// of throwing.
		/// </summary>
		public virtual int indexOf(string aDirName, int aFromIdx, bool aIgnoreCase)
		{
			if (aDirName == null || pPathArray.Length == 0 || aFromIdx < 0 || aFromIdx >= pPathArray.Length)
				return -1;
			for (int i = aFromIdx; i < pPathArray.Length; i++)
			{
				bool same = aIgnoreCase
					? java.lang.String.instancehelper_equalsIgnoreCase(pPathArray[i], aDirName)
					: string.Equals(pPathArray[i], aDirName);
				if (same)
					return i;
			}
			return -1;
		}

		public virtual int indexOf(string aDirName, bool aIgnoreCase)
		{
			return indexOf(aDirName, 0, aIgnoreCase);
		}

		public virtual bool startsWith(CXRsrcUriDir aDir, bool aIgnoreCase)
		{
			if (aDir == null || !aDir.isValid() || aDir.pPathArray.Length > pPathArray.Length)
				return false;
			int idx = 0;
			for (int i = 0; i < aDir.pPathArray.Length; i++)
			{
				// The parts of aDir must appear at the same positions at the head of this path:
				// "/a/b/x/" starts with "/a/b/", but "/a/x/b/" does not.
				idx = indexOf(aDir.pPathArray[i], i, aIgnoreCase);
				if (idx != i)
					return false;
				idx++;
			}
			return true;
		}

		/// <summary>
		/// Builds a new directory with this object's flags, so strings built with a leading '/' are
		/// reshaped to match this instance.
		/// </summary>
		private CXRsrcUriDir newRsrcUriDir(string aPath)
		{
			return new CXRsrcUriDir(aPath, pStartWithSep, pEndWithSep);
		}

		/// <summary>
		/// The copy made by clone(), returned as object for the generic cloning contract.
		/// </summary>
		public virtual object __n5a29863c39811c002e3c2751()
		{
			return clone();
		}

		public virtual CXRsrcUriDir clone()
		{
			return new CXRsrcUriDir(this);
		}

		/// <summary>
		/// An empty or null argument yields a copy, so callers always get a new object.
		/// </summary>
		public virtual CXRsrcUriDir concat(CXRsrcUriDir aToAppend)
		{
			if (aToAppend != null && !aToAppend.isEmpty())
				return newRsrcUriDir(concatToAsString(aToAppend));
			return clone();
		}

		/// <summary>
		/// The string is normalized with this object's flags before joining, so backslashes in it
		/// become '/'.
		/// </summary>
		public virtual CXRsrcUriDir concat(string aToAppend)
		{
			if (aToAppend != null && aToAppend.Length != 0)
				return concat(newRsrcUriDir(aToAppend));
			return clone();
		}

		public virtual CXRsrcUriPath concat(CXRsrcUriPath aToAppend)
		{
			return new CXRsrcUriPath(this, aToAppend);
		}

		/// <summary>
		/// The file's absolute path goes through the string overload, whose tokenizer turns
		/// backslashes into '/'.
		/// </summary>
		public virtual CXRsrcUriDir concat(CXFileDir aToAppend)
		{
			if (aToAppend != null)
				return concat(aToAppend.getAbsolutePath());
			return clone();
		}

		/// <summary>
		/// Joins the two normalized strings with one separator between them: "/a/" plus "/b/" gives
		/// "/a/b/". If either side is empty or invalid, the other side's path is returned.
		/// </summary>
		private string concatToAsString(CXRsrcUriDir aToAppend)
		{
			if (aToAppend == null || aToAppend.isEmpty() || !aToAppend.isValid())
				return getPath();
			if (isEmpty() || !isValid())
				return aToAppend.getPath();
			java.lang.StringBuilder sb = new java.lang.StringBuilder(pPath != null ? pPath : "");
			if (pEndWithSep)
			{
				if (aToAppend.pStartWithSep)
					sb.append(aToAppend.getPath().Substring(1));
				else
					sb.append(aToAppend.getPath());
			}
			else
			{
				if (aToAppend.pStartWithSep)
					sb.append(aToAppend.getPath());
				else
					sb.append(SEPARATOR).append(aToAppend.getPath());
			}
			return sb.toString();
		}

		public virtual int getNbPart()
		{
			return pPathArray.Length;
		}

		public virtual string getPathPart(int aIdx)
		{
			return (aIdx >= pPathArray.Length || aIdx < 0) ? null : pPathArray[aIdx];
		}

		/// <summary>
		/// Keeps the parts from aIdx onward: "/a/b/c/" with 1 gives "/b/c/". An index at or past
		/// the end gives the empty directory, and an index of 0 or less gives a copy.
		/// </summary>
		public virtual CXRsrcUriDir getPathFromPart(int aIdx)
		{
			if (aIdx <= 0)
				return clone();
			if (aIdx > pPathArray.Length)
				return newRsrcUriDir(null);
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (int i = aIdx; i < pPathArray.Length; i++)
				sb.append(SEPARATOR).append(pPathArray[i]);
			return newRsrcUriDir(sb.toString());
		}

		/// <summary>
		/// Case-sensitive search from the first part; unlike indexOf it also returns -1 for an
		/// empty name.
		/// </summary>
		public virtual int getFirstPartIdx(string aUrlPart)
		{
			if (aUrlPart == null || aUrlPart.Length == 0)
				return -1;
			for (int i = 0; i < pPathArray.Length; i++)
			{
				if (string.Equals(aUrlPart, pPathArray[i]))
					return i;
			}
			return -1;
		}

		public virtual string getParentDirName()
		{
			return getNbPart() <= 1 ? null : getPathPart(getNbPart() - 1);
		}

		/// <summary>
		/// Gives the path without a leading separator but always with a trailing one ("a/b/"),
		/// ready for a resource id to be appended. Empty and invalid directories give "".
		/// </summary>
		public virtual string getUrlRelativePath()
		{
			if (!isValid())
				return "";
			if (isEmpty())
				return "";
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			if (pStartWithSep)
				sb.append(pPath.Substring(1));
			else
				sb.append(pPath);
			if (!pEndWithSep)
				sb.append(SEPARATOR);
			return sb.toString();
		}

		public virtual string getUrlRelativePath(string aResourceId)
		{
			return new java.lang.StringBuilder(getUrlRelativePath()).append(aResourceId != null ? aResourceId : "").toString();
		}

		/// <summary>
		/// Always has both outer separators ("/a/b/"); an empty directory gives "/" and an invalid
		/// one "".
		/// </summary>
		public virtual string getUrlPath()
		{
			if (!isValid())
				return "";
			if (isEmpty())
				return SEPARATOR_STR;
			if (pStartWithSep && pEndWithSep)
				return pPath;
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			if (!pStartWithSep)
				sb.append(SEPARATOR);
			sb.append(pPath);
			if (!pEndWithSep)
				sb.append(SEPARATOR);
			return sb.toString();
		}

		/// <summary>
		/// When aCopie is false the internal array itself is returned, so the caller must not
		/// change it.
		/// </summary>
		protected internal virtual string[] getPartsArray(bool aCopie)
		{
			if (pPathArray == null)
				return null;
			return aCopie ? (string[])pPathArray.Clone() : pPathArray;
		}

		public virtual string[] getPartsArray()
		{
			return getPartsArray(true);
		}

		/// <summary>
		/// Compares the normalized text exactly, so the same names with different flags ("a/b" and
		/// "/a/b/") are not equal. A string argument is compared as given, without normalization.
		/// </summary>
		public override bool equals(object obj)
		{
			if (obj == null || pPath == null)
				return false;
			if (obj is string)
				return string.Equals(pPath, (string)obj);
			if (obj is CXRsrcUriDir)
				return string.Equals(pPath, ((CXRsrcUriDir)obj).pPath);
			return false;
		}

		public virtual bool equalsIgnoreCase(object obj)
		{
			if (obj == null || pPath == null)
				return false;
			if (obj is string)
				return java.lang.String.instancehelper_equalsIgnoreCase(pPath, (string)obj);
			if (obj is CXRsrcUriDir)
				return java.lang.String.instancehelper_equalsIgnoreCase(pPath, ((CXRsrcUriDir)obj).pPath);
			return false;
		}

		/// <summary>
		/// Adds a "Path" line to the description built by the base class, with DESCR_NONE when
		/// there is no path.
		/// </summary>
		public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
		{
			java.lang.StringBuilder sb = base.descrToBuilder(aSB);
			CXDescrUtil.descrAddLine(sb, "Path", pPath != null ? pPath : DESCR_NONE);
			return sb;
		}
	}
}
