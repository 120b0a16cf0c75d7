/*
 * Represents an HTTP proxy configuration path as a resource URI directory built on CXRsrcUriDir.
 * It is created from a plain path, by copying an existing instance, or through newInstance, which
 * joins a base directory and a suffix with concat and getPath before wrapping the result. clone
 * goes through the copy constructor.
 */
#pragma warning disable 1591

using IKVM.Attributes;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.rsrc
{
	public class CXHttpCfgProxyPath : CXRsrcUriDir
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ol()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 98, 106})]
		public CXHttpCfgProxyPath(string aPath)
			: base(aPath)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 130, 106})]
		public CXHttpCfgProxyPath(CXHttpCfgProxyPath aPath)
			: base((CXRsrcUriDir)aPath)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(26)]
		public virtual CXHttpCfgProxyPath clone()
		{
			return new CXHttpCfgProxyPath(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(33)]
		public static CXHttpCfgProxyPath newInstance(string aPath, string aSuffix)
		{
			// Wraps the string in a CXRsrcUriDir first so that both overloads share the joining
			// logic below.
			return newInstance(new CXRsrcUriDir(aPath), aSuffix);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(38)]
		public static CXHttpCfgProxyPath newInstance(CXRsrcUriDir aPath, string aSuffix)
		{
			// A null base skips concat and passes a null path to the constructor; otherwise the
			// suffix is joined and the resulting path string is used.
			return new CXHttpCfgProxyPath((aPath == null) ? null : aPath.concat(aSuffix).getPath());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"java.lang.CloneNotSupportedException"})]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(6)]
		public override object __n5a29863c39811c002e3c2751()
		{
			return clone();
		}
	}
}
