/*
 * Represents a directory-style resource path built on CXRsrcUriDir, created from a path string
 * with fixed constructor flags or by copying another alias. The newInstance factories append a
 * suffix to a base directory through concat and build the alias from the resulting path string.
 * clone returns a copy made through the copy constructor.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.util.rsrc
{
	public class CXHttpCfgAlias : CXRsrcUriDir
	{
		[LineNumberTable(new byte[] { 159, 138, 130, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXHttpCfgAlias(CXHttpCfgAlias aPath) : base(aPath)
		{
		}

		/// <summary>
		/// A null aPath gives an alias built from a null path instead of throwing. Otherwise
		/// aSuffix is appended with concat, and only the resulting path string is kept.
		/// </summary>
		[LineNumberTable(38)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXHttpCfgAlias newInstance(CXRsrcUriDir aPath, string aSuffix)
		{
			return new CXHttpCfgAlias((aPath != null) ? aPath.concat(aSuffix).getPath() : null);
		}

		[LineNumberTable(new byte[] { 159, 139, 98, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXHttpCfgAlias(string aPath) : base(aPath, true, false)
		{
		}

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXHttpCfgAlias clone()
		{
			return new CXHttpCfgAlias(this);
		}

		/// <summary>
		/// Wraps aPath in a CXRsrcUriDir first, so the string and directory overloads join the
		/// suffix the same way.
		/// </summary>
		[LineNumberTable(33)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CXHttpCfgAlias newInstance(string aPath, string aSuffix)
		{
			return CXHttpCfgAlias.newInstance(new CXRsrcUriDir(aPath), aSuffix);
		}

		/// <summary>
		/// Object-returning clone form that forwards to the typed clone above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.CloneNotSupportedException" }), IKVM.Attributes.ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), IKVM.Attributes.LineNumberTableAttribute(6), EditorBrowsable(EditorBrowsableState.Never)]
		public override object __n5a29863c39811c002e3c2751()
		{
			return this.clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ok()
		{
		}

		[HideFromJava]
		static CXHttpCfgAlias()
		{
			CXRsrcUriDir.pv();
		}
	}
}
