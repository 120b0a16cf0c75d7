/*
 * Builds the candidate class names for an object's management beans. Each name is the fixed
 * package string plus PREFIXNAME and the simple name of a class. The list starts with the object's
 * own class and then adds each superclass up to java.lang.Object. PREFIXNAME and SUFFIXENAME are
 * static fields set in the static constructor, not constants.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ArrayList = java.util.ArrayList;
using Class = java.lang.Class;
using List = java.util.List;

namespace com.lornetro.util.jmx
{
	public class CJmxConstante : object
	{
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CJmxConstante()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			135,
			127,
			23,
			109,
			147,
			127,
			18,
			170
		})]
		[Signature("(Ljava/lang/Object;)Ljava/util/List<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List buildMBeanClassName(object aObject)
		{
			List list = new ArrayList();
			// For example, an instance of Foo extending Bar gives
			// "com.lornetro.x3.comm.util.generate.JMXFoo" then "...JMXBar", most derived first.
			// SUFFIXENAME is not appended.
			list.add("com.lornetro.x3.comm.util.generate." + CJmxConstante.PREFIXNAME + java.lang.Object.instancehelper_getClass(aObject).getSimpleName());
			// The walk stops at the first class whose simple name is "Object", compared
			// case-insensitively, so java.lang.Object itself is never added. Any class simply
			// named "Object" in another package would also end it.
			for (Class superclass = java.lang.Object.instancehelper_getClass(aObject).getSuperclass(); !string.Equals(superclass.getSimpleName(), "Object", StringComparison.OrdinalIgnoreCase); superclass = superclass.getSuperclass())
			{
				list.add("com.lornetro.x3.comm.util.generate." + CJmxConstante.PREFIXNAME + superclass.getSimpleName());
			}
			return list;
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			98,
			139
		})]
		static CJmxConstante()
		{
			// These are mutable static fields, so reassigning PREFIXNAME changes the names that
			// later calls produce.
			CJmxConstante.PREFIXNAME = "JMX";
			CJmxConstante.SUFFIXENAME = "MBean";
		}

		/// <summary>
		/// The method concatenates its own literal copy of this string rather than this constant,
		/// so editing the constant alone leaves the output unchanged.
		/// </summary>
		public const string PACKAGE_COMPIL = "com.lornetro.x3.comm.util.generate.";

		public static string PREFIXNAME;

		public static string SUFFIXENAME;
	}
}
