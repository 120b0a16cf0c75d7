/*
 * Models a resource path as a parent directory plus a final name. Backslashes are turned into
 * slashes, and the full path is built by the parent directory. Constructors either split a string
 * at its last slash or join a parsed path to a given directory. Null or invalid input leaves the
 * fields null, which isValid reports. The extension, the name without extension, the MIME type and
 * the parts array are computed on first request and cached.
 */
using System;
using StringBuilder = java.lang.StringBuilder;
namespace com.lornetro.util.rsrc
{
	public class CXRsrcUriPath : CXDescrUtil, java.lang.Cloneable.__Interface
	{
		 private CXRsrcUriDir pParent;

		 private string pName;

		 private string pNameNoExt;

		 private string pFullPath;

		 private string pExt;

		 private CXMimeType pMimeType;

		 private string[] pPartArray;

		/// <summary>
		/// Parses aPath on its own first, then hands it to the constructor that joins it to
		/// aParentDir.
		/// </summary>
		public CXRsrcUriPath(CXRsrcUriDir aParentDir, string aPath) : this(aParentDir, new CXRsrcUriPath(aPath))
		{
		}

		public virtual CXRsrcUriDir getParent()
		{
			return pParent;
		}

		public virtual bool hasName()
		{
			return (pName != null && pName.Length != 0) ? true : false;
		}

		/// <summary>
		/// Equality rests only on the full path. A null, foreign or invalid argument gives false,
		/// and this object's own validity is not checked.
		/// </summary>
		public override bool equals(object o)
		{
			if (o == null || !(o is CXRsrcUriPath))
			{
				return false;
			}
			CXRsrcUriPath xRsrcUriPath = (CXRsrcUriPath)o;
			if (!xRsrcUriPath.isValid())
			{
				return false;
			}
			return string.Equals(pFullPath, xRsrcUriPath.pFullPath);
		}

		public virtual bool equalsIgnoreCase(object o)
		{
			if (o == null || !(o is CXRsrcUriPath))
			{
				return false;
			}
			CXRsrcUriPath xRsrcUriPath = (CXRsrcUriPath)o;
			if (!xRsrcUriPath.isValid())
			{
				return false;
			}
			return string.Equals(pFullPath, xRsrcUriPath.pFullPath, StringComparison.OrdinalIgnoreCase);
		}

		public virtual string getFullPath()
		{
			return pFullPath;
		}

		public virtual string getName()
		{
			return pName;
		}

		public CXRsrcUriPath(CXRsrcUriDir aParentDir, CXRsrcUriPath aPath)
		{
			pParent = null;
			pName = null;
			pNameNoExt = null;
			pFullPath = null;
			pExt = null;
			pMimeType = null;
			if (aPath != null && aPath.isValid())
			{
				pName = aPath.getName();
				// The parsed path's own directory is joined onto aParentDir, so a relative path
				// with folders keeps them under the given directory.
				pParent = ((aParentDir != null) ? aParentDir.concat(aPath.getParent()) : aPath.getParent());
				pFullPath = pParent.getUrlPath(pName);
			}
		}

		public virtual CXMimeType getMimeType()
		{
			if (pMimeType == null)
			{
				// If no type matches the extension, the field stays null and the lookup runs again
				// on the next call.
				pMimeType = CXMimeType.getMimeTypeFromExt(getExtension());
			}
			return pMimeType;
		}

		public virtual bool hasMimeType()
		{
			return (getMimeType() != null) ? true : false;
		}

		public virtual string getUrlStr(string aAddress)
		{
			// With no address, the stored full path is returned. Otherwise the result is the
			// address, then the parent path, then the name.
			if (aAddress == null || aAddress.Length == 0)
			{
				return pFullPath;
			}
			StringBuilder stringBuilder = new StringBuilder(aAddress);
			if (pParent != null)
			{
				stringBuilder.append(pParent.getPath(true, true));
			}
			return stringBuilder.append(pName).ToString();
		}

		public CXRsrcUriPath(string aPath)
		{
			pParent = null;
			pName = null;
			pNameNoExt = null;
			pFullPath = null;
			pExt = null;
			pMimeType = null;
			if (aPath != null)
			{
				string path = aPath.Trim();
				if (path.IndexOf('\\') != -1)
				{
					path = path.Replace('\\', '/');
				}
				// For "docs/a.txt", sepPos is 4 and then 5, so the name is "a.txt" and the parent
				// is "docs/". For "docs/" the name stays null, so the path is invalid. With no
				// slash, the whole string is the name under an empty directory.
				int sepPos = path.LastIndexOf('/');
				if (sepPos == -1)
				{
					pName = path;
					pParent = new CXRsrcUriDir();
				}
				else
				{
					sepPos++;
					if (sepPos < path.Length)
					{
						pName = path.Substring(sepPos);
					}
					pParent = new CXRsrcUriDir(path.Substring(0, sepPos));
				}
				pFullPath = pParent.getUrlPath(pName);
			}
		}

		public virtual bool isValid()
		{
			return !(pFullPath != null && pParent != null && pParent.isValid() && pName != null) ? false : true;
		}

		/// <summary>
		/// Used by clone. The parent reference is shared, while the name without extension and the
		/// parts array are left to be recomputed.
		/// </summary>
		private CXRsrcUriPath(CXRsrcUriPath aPath)
		{
			pParent = null;
			pName = null;
			pNameNoExt = null;
			pFullPath = null;
			pExt = null;
			pMimeType = null;
			if (aPath != null && aPath.isValid())
			{
				pParent = aPath.pParent;
				pName = aPath.pName;
				pFullPath = aPath.pFullPath;
				pExt = aPath.pExt;
				pMimeType = aPath.pMimeType;
			}
		}

		public virtual string getNameNoExt()
		{
			// A null pNameNoExt marks that the split has not run yet. With a null name it stays
			// null, so the split is retried on every call.
			if (pNameNoExt == null)
			{
				splitExt();
			}
			return pNameNoExt;
		}

		private void splitExt()
		{
			if (pName != null)
			{
				// "a.tar.gz" gives ext "gz" and base "a.tar". "a." gives a null ext and base "a".
				// ".cfg" gives ext "cfg" and an empty base.
				int dotPos = pName.LastIndexOf('.');
				if (dotPos != -1)
				{
					pExt = pName.Substring(dotPos + 1);
					if (pExt.Length == 0)
					{
						pExt = null;
					}
					pNameNoExt = pName.Substring(0, dotPos);
				}
				else
				{
					pExt = null;
					pNameNoExt = pName;
				}
			}
		}

		public virtual string getExtension()
		{
			if (pNameNoExt == null)
			{
				splitExt();
			}
			return pExt;
		}

		public virtual int getNbPart()
		{
			return getPartsArray().Length;
		}

		public virtual string[] getPartsArray()
		{
			if (pPartArray != null)
			{
				return pPartArray;
			}
			// Parent parts ["a","b"] with name "c.txt" give ["a","b","c.txt"]. The cached array
			// itself is returned, so callers share it.
			string[] array = ((pParent == null) ? null : pParent.getPartsArray(false));
			pPartArray = ((array != null) ? ((string[])java.util.Arrays.copyOf((object[])array, array.Length + 1)) : new string[1]);
			pPartArray[pPartArray.Length - 1] = pName;
			return pPartArray;
		}

		public virtual string getPathPart(int aIdx)
		{
			int nbPart = getNbPart();
			return (aIdx < 0 || aIdx >= nbPart) ? null : getPartsArray()[aIdx];
		}

		public virtual CXRsrcUriPath getRsrcPathFromPart(string aUrlPart, int aOffset)
		{
			// The part's index in the parent plus one plus aOffset gives the start index. The
			// overload with offset -1 keeps the matched part, and getRsrcPathFromPartNotInclude
			// starts just after it.
			int firstPartIdx = pParent.getFirstPartIdx(aUrlPart);
			if (firstPartIdx == -1)
			{
				return null;
			}
			return getRsrcPathFromPart(firstPartIdx + 1 + aOffset);
		}

		public virtual CXRsrcUriPath getRsrcPathFromPart(int aIdx)
		{
			if (aIdx < 0)
			{
				return null;
			}
			// Indices at or past the part count, which counts the name, yield a path of just the
			// name.
			if (aIdx >= getNbPart())
			{
				return new CXRsrcUriPath(pName);
			}
			return new CXRsrcUriPath(pParent.getPathFromPart(aIdx), pName);
		}

		public virtual bool hasExtension()
		{
			return (getExtension() != null) ? true : false;
		}

		/// <summary>
		/// Appends "." and the extension to both the name and the full path. It is called only from
		/// newInstanceWithExt.
		/// </summary>
		private void setExt(string aDefExt)
		{
			pExt = aDefExt;
			pName = new StringBuilder(pName).append('.').append(aDefExt).ToString();
			pFullPath = new StringBuilder(pFullPath).append('.').append(aDefExt).ToString();
		}

		public virtual CXRsrcUriPath clone()
		{
			return new CXRsrcUriPath(this);
		}

		public CXRsrcUriPath(string aParentDir, string aPath) : this((aParentDir != null) ? new CXRsrcUriDir(aParentDir) : null, new CXRsrcUriPath(aPath))
		{
		}

		public virtual CXRsrcUriDir clone2Dir()
		{
			return pParent.concat(getNameNoExt());
		}

		public virtual string getLastDirName()
		{
			// Parent parts ["a","b"] give index 1, so the result is "b". A parent with one part or
			// fewer gives null.
			int num = ((pParent == null) ? (-1) : (pParent.getNbPart() - 1));
			return (num <= 0) ? null : getPathPart(num);
		}

		public virtual CXRsrcUriPath getRsrcPathFromPart(string aUrlPart)
		{
			return getRsrcPathFromPart(aUrlPart, -1);
		}

		public virtual CXRsrcUriPath getRsrcPathFromPartNotInclude(string aUrlPart)
		{
			int firstPartIdx = pParent.getFirstPartIdx(aUrlPart);
			if (firstPartIdx == -1)
			{
				return null;
			}
			return getRsrcPathFromPart(firstPartIdx + 1);
		}

		public override StringBuilder descrToBuilder(StringBuilder aSB)
		{
			StringBuilder sb = base.descrToBuilder(aSB);
			descrAddLine(sb, "Path", (pFullPath != null) ? pFullPath : DESCR_NONE);
			return sb;
		}

		public static CXRsrcUriPath newInstanceWithExt(CXRsrcUriDir aParentDir, string aPath, string aDefExt)
		{
			CXRsrcUriPath xRsrcUriPath = new CXRsrcUriPath(aParentDir, aPath);
			// The default extension is added only to a valid path that has none of its own.
			if (xRsrcUriPath.isValid() && !xRsrcUriPath.hasExtension() && aDefExt != null)
			{
				xRsrcUriPath.setExt(aDefExt);
			}
			return xRsrcUriPath;
		}
	}
}
