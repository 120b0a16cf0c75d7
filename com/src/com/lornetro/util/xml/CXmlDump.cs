/*
 * Turns a DOM element into XML text through CDomFacilities.toXml and turns failures into unchecked
 * exceptions.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;

namespace com.lornetro.util.xml
{
	public class CXmlDump : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		public CXmlDump()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 162, 159, 3, 98
		})]
		public static string serialised(org.w3c.dom.Element aElemt, bool indent)
		{
			try
			{
				return CDomFacilities.toXml(aElemt);
			}
			catch (global::System.Exception ex)
			{
				// A Java exception is printed and rethrown wrapped in RuntimeException; any other
				// throwable is rethrown unchanged.
				global::java.lang.Exception mappedEx = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx != null)
				{
					mappedEx.printStackTrace();
					throw new global::java.lang.RuntimeException((global::System.Exception)mappedEx);
				}
				throw;
			}
		}
	}
}
