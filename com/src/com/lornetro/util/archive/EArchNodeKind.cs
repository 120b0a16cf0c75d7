/*
 * Defines three node kinds, FILE, ARCH and DIR, as a Java-style enum with a name and an ordinal,
 * exposed through static properties and values().
 */
using System;
using ikvm.@internal;

namespace com.lornetro.util.archive
{
	[Serializable]
	public sealed class EArchNodeKind : java.lang.Enum
	{		
		public static EArchNodeKind[] values()
		{
			// Returns a copy so callers cannot change the shared array.
			return (EArchNodeKind[])EArchNodeKind.allKinds.Clone();
		}

		public static EArchNodeKind valueOf(string name)
		{
			// Looks a kind up by its declared name, such as DIR.
			return (EArchNodeKind)(object)java.lang.Enum.valueOf(ClassLiteral<EArchNodeKind>.Value, name);
		}
		
		private EArchNodeKind(string str, int i) : base(str, i)
		{
		}
		
		/// <summary>
		/// Returns a boxed true only for DIR; FILE and ARCH both give false.
		/// </summary>
		public java.lang.Boolean isDir()
		{
			return java.lang.Boolean.valueOf(this == EArchNodeKind.dirKind);
		}

		static EArchNodeKind()
		{
			EArchNodeKind eArchNodeKind = EArchNodeKind.fileKind = new EArchNodeKind("FILE", 0);
			EArchNodeKind eArchNodeKind2 = EArchNodeKind.archKind = new EArchNodeKind("ARCH", 1);
			EArchNodeKind eArchNodeKind3 = EArchNodeKind.dirKind = new EArchNodeKind("DIR", 2);
			EArchNodeKind.allKinds = new EArchNodeKind[]
			{
				eArchNodeKind,
				eArchNodeKind2,
				eArchNodeKind3
			};
		}

		public static EArchNodeKind FILE
		{
			get { return fileKind; }
		}

		public static EArchNodeKind ARCH
		{
			get { return archKind; }
		}

		public static EArchNodeKind DIR
		{
			get { return dirKind; }
		}

        internal static EArchNodeKind fileKind;

        internal static EArchNodeKind archKind;

        internal static EArchNodeKind dirKind;

        private static EArchNodeKind[] allKinds;
    }
}
