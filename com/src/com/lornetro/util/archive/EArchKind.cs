/*
 * Defines a fixed set of archive kinds, each tied to a lowercase file extension. A kind can be
 * looked up from a full path by suffix match or from a bare extension by exact match. Both lookups
 * scan the kinds in declaration order and return null when nothing matches.
 */
using System;
using System.Text;
using ikvm.@internal;

namespace com.lornetro.util.archive
{
	[Serializable]
	public sealed class EArchKind : java.lang.Enum
	{		
		public bool match(string aPath)
		{
			// Case-insensitive suffix test. Example: archive.TAR.GZ lowers to archive.tar.gz,
			// which ends with .tar.gz but not with .tar, so only TGZ matches.
			return !(null == aPath) && aPath.Length != 0 && aPath.ToLower().EndsWith(this.getExt(), StringComparison.Ordinal);
		}
		
		/// <summary>
		/// Returns the first kind whose extension ends the path, or null for a null, empty or
		/// unmatched path.
		/// </summary>
		public static EArchKind getArchiveKind(string aPath)
		{
			EArchKind result;
			if (aPath != null && aPath.Length > 0)
			{
				EArchKind[] array = EArchKind.values();
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					var eArchKind = array[i];
					if (eArchKind.match(aPath))
					{
						result = eArchKind;
						return result;
					}
				}
			}
			result = null;
			return result;
		}
		
		public string getExt()
		{
			return this.pExt;
		}
		
		public static EArchKind[] values()
		{
			// Returns a copy so callers cannot reorder or replace entries in the shared array.
			return (EArchKind[])EArchKind.allKinds.Clone();
		}

		public static EArchKind valueOf(string name)
		{
			return (EArchKind)(object)java.lang.Enum.valueOf(ClassLiteral<EArchKind>.Value, name);
		}
		
		private EArchKind(string str, int i, string aExt) : base(str, i)
		{
			// The extension is stored lowercase so that match and matchExt can compare it against
			// lowercased input.
			this.pExt = aExt.ToLower();
		}
		
		static EArchKind()
		{
			EArchKind eArchKind = EArchKind.jarKind = new EArchKind("JAR", 0, ".jar");
			EArchKind eArchKind2 = EArchKind.tarKind = new EArchKind("TAR", 1, ".tar");
			EArchKind eArchKind3 = EArchKind.tgzKind = new EArchKind("TGZ", 2, ".tar.gz");
			EArchKind eArchKind4 = EArchKind.zipKind = new EArchKind("ZIP", 3, ".zip");
			EArchKind.allKinds = new EArchKind[]
			{
				eArchKind,
				eArchKind2,
				eArchKind3,
				eArchKind4
			};
		}
				
		/// <summary>
		/// Lowercases the input, adds a leading dot if it is absent, then requires equality.
		/// Examples: ZIP becomes .zip and matches ZIP; tar.gz becomes .tar.gz and matches TGZ.
		/// </summary>
		private bool matchExt(string aExt)
		{
			bool result;
			if (null == aExt || aExt.Length == 0)
			{
				result = false;
			}
			else
			{
				aExt = aExt.ToLower();
				if ('.' != aExt[0])
				{
					aExt = new StringBuilder().Append('.').Append(aExt).ToString();
				}
				result = this.pExt.Equals(aExt);
			}
			return result;
		}
		
		public static EArchKind extensionToKind(string aExt)
		{
			EArchKind result;
			if (aExt != null && aExt.Length > 0)
			{
				EArchKind[] array = EArchKind.values();
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					var eArchKind = array[i];
					if (eArchKind.matchExt(aExt))
					{
						result = eArchKind;
						return result;
					}
				}
			}
			result = null;
			return result;
		}
		
		public static bool isArchive(string aPath)
		{
			return null != getArchiveKind(aPath);
		}

		public static EArchKind JAR
		{
			get { return jarKind; }
		}

		public static EArchKind TAR
		{
			get { return tarKind; }
		}

		public static EArchKind TGZ
		{
			get { return tgzKind; }
		}

		public static EArchKind ZIP
		{
			get { return zipKind; }
		}

		internal static EArchKind lc
		{
			get { return tarKind; }
		}
		internal static EArchKind ld
		{
			get { return tgzKind; }
		}
        internal static EArchKind jarKind;

        internal static EArchKind tarKind;

        internal static EArchKind tgzKind;

        internal static EArchKind zipKind;

		private string pExt;

        private static EArchKind[] allKinds;
    }
}
