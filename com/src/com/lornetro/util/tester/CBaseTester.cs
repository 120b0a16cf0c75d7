/*
 * Serves as the abstract base for test programs. The constructor stores the command-line arguments
 * after passing them through the overridable initArgs. initTester later turns those same arguments
 * into a CConfigTester held in pConfig. The addOneArgsParam overloads build the name=value& text
 * that CConfigTester parses. A group of private helpers formats JVM system properties as one
 * report line each, and displaySystemInfos concatenates them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using com.lornetro.util;
using com.lornetro.util.tester;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;


namespace com.lornetro.util.tester
{
	[Implements(new string[] { })]
	public abstract class CBaseTester : java.lang.Object
	{
		public string EMPTY;

		public string CR;

		// Holds whatever initArgs returned, so it is null only if an override returns null.
		private string[] pArgs;

		// Stays null until initTester or setConfig runs, so getConfig returns null before then.
		private CConfigTester pConfig;

		public abstract string[] getCorrections();

		public abstract string getVersion();

		// Called from the base constructor before any subclass constructor body has run, so an
		// override cannot rely on fields the subclass sets there. The base version keeps the
		// arguments unchanged.
		[LineNumberTable(168)]
		[ThrowsAttribute(new string[] { "com.lornetro.util.tester.CTesterException" })]
		public virtual string[] initArgs([In] string[] args)
		{
			return args;
		}

		// Appends name=value followed by '&', the separator CConfigTester splits on, with no
		// escaping. For example, ("a", true) then ("n", 3) give "a=yes&n=3&"; the trailing '&'
		// produces no extra pair when parsed.
		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 129, 66, 125 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addOneArgsParam([In] StringBuilder aSB, [In] string aName, [In] string aValue)
		{
			aSB.append(aName).append('=').append(aValue)
				.append('&');
		}

		[LineNumberTable(99)]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string displaySystemProperty([In] string aProperty, [In] string aComment)
		{
			return this.displayProperty(aProperty, java.lang.System.getProperty(aProperty), aComment);
		}

		// Replaces each path separator with a newline and wraps the result in newlines, so a
		// classpath such as a.jar:b.jar shows each entry on its own line inside the brackets.
		[LineNumberTable(new byte[] { 159, 119, 98, 127, 24 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string displayPathProperty([In] string aProperty, [In] string aComment)
		{
			string string3 = new StringBuilder().append("\n").append(java.lang.String.instancehelper_replace(java.lang.System.getProperty(aProperty), File.pathSeparatorChar, '\n'))
				.append("\n")
				.toString();
			return this.displayProperty(aProperty, string3, aComment);
		}

		// Runs the raw value through CStringFacilities.stringBin2Hexa instead of inserting it
		// directly, because line.separator consists of control characters.
		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 121, 162, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string displayBinaryProperty([In] string aProperty, [In] string aComment)
		{
			string string3 = CStringFacilities.stringBin2Hexa(java.lang.System.getProperty(aProperty));
			return this.displayProperty(aProperty, string3, aComment);
		}

		// Builds one line of the form "- name=[value] comment\n". The comments passed in begin
		// with a tab, which sets them apart from the closing bracket.
		[LineNumberTable(new byte[] { 159, 116, 66, 103, 109, 105, 109, 105, 109, 105, 
			109 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string displayProperty([In] string aProperty, [In] string aValue, [In] string aComment)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("- ");
			stringBuilder.append(aProperty);
			stringBuilder.append("=[");
			stringBuilder.append(aValue);
			stringBuilder.append("] ");
			stringBuilder.append(aComment);
			stringBuilder.append("\n");
			return stringBuilder.toString();
		}

		[LineNumberTable(138)]
		public virtual string[] getArgs()
		{
			return this.pArgs;
		}

		[LineNumberTable(new byte[] { 159, 98, 130, 104 })]
		public virtual void setConfig([In] CConfigTester aConfig)
		{
			this.pConfig = aConfig;
		}

		[LineNumberTable(new byte[] { 159, 136, 130, 233, 55, 140, 140, 136, 200, 110 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.util.tester.CTesterException" })]
		public CBaseTester([In] string[] args)
			: base()
		{


			this.EMPTY = "";
			this.CR = "\n";
			this.pArgs = null;
			this.pConfig = null;
			// pArgs was reset to null just above and gets its final value here, from the possibly
			// overridden initArgs.
			this.pArgs = this.initArgs(args);
		}

		// Writes booleans as "yes" or "no" rather than true or false, then reuses the string
		// overload.
		[LineNumberTable(new byte[] { 159, 134, 97, 67, 100, 137, 103, 108 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addOneArgsParam([In] StringBuilder aSB, [In] string aName, [In] bool aValue)
		{
			string aValue2;
			if (aValue)
			{
				aValue2 = "yes";
			}
			else
			{
				string text = "no";
				aValue2 = text;
			}
			this.addOneArgsParam(aSB, aName, aValue2);
		}

		// String.valueOf turns 3 into "3" before the string overload adds the '&' separator; the
		// long overload works the same way.
		[LineNumberTable(new byte[] { 159, 132, 130, 113 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addOneArgsParam([In] StringBuilder aSB, [In] string aName, [In] int aValue)
		{
			this.addOneArgsParam(aSB, aName, java.lang.String.valueOf(aValue));
		}

		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 131, 162, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addOneArgsParam([In] StringBuilder aSB, [In] string aName, [In] long aValue)
		{
			this.addOneArgsParam(aSB, aName, java.lang.String.valueOf(aValue));
		}

		// Concatenates fifteen report lines in a fixed order. The classpath entry spans several
		// lines, and line.separator is shown through the hex helper.
		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 128, 98, 103, 120, 120, 120, 120, 120, 120,
			120, 120, 120, 120, 120, 120, 120, 120, 120 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string displaySystemInfos()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(this.displaySystemProperty("file.separator", "\tFile separator, for example='/'"));
			stringBuilder.append(this.displayPathProperty("java.class.path", "\tJava classpath"));
			stringBuilder.append(this.displaySystemProperty("java.class.version", "\tJava class version number"));
			stringBuilder.append(this.displaySystemProperty("java.home", "\tJava installation directory"));
			stringBuilder.append(this.displaySystemProperty("java.vendor", "\tJava vendor-specific string"));
			stringBuilder.append(this.displaySystemProperty("java.vendor.url", "\tJava vendor URL"));
			stringBuilder.append(this.displaySystemProperty("java.version", "\tJava version number"));
			stringBuilder.append(this.displayBinaryProperty("line.separator", "\tLine separator"));
			stringBuilder.append(this.displaySystemProperty("os.arch", "\tOperating system architecture"));
			stringBuilder.append(this.displaySystemProperty("os.name", "\tOperating system name"));
			stringBuilder.append(this.displaySystemProperty("os.version", "\tOperating system version"));
			stringBuilder.append(this.displaySystemProperty("path.separator", "\tPath separator, for example=':'"));
			stringBuilder.append(this.displaySystemProperty("user.dir", "\tUser's current working directory"));
			stringBuilder.append(this.displaySystemProperty("user.home", "\tUser home directory"));
			stringBuilder.append(this.displaySystemProperty("user.name", "\tUser account name"));
			return stringBuilder.toString();
		}

		[HideFromJava]
		[LineNumberTable(82)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string displayJavaContext()
		{
			return CXJvmUtils.appendJavaContextInSB(new StringBuilder(512)).toString();
		}

		[LineNumberTable(121)]
		public virtual string getArg([In] int aIdx)
		{
			return this.pArgs[aIdx];
		}

		// Parses the argument as a decimal int, so a non-numeric value raises
		// NumberFormatException.
		[LineNumberTable(130)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getArgInt([In] int aIdx)
		{
			return Integer.parseInt(this.pArgs[aIdx]);
		}

		// Tests for null before the length, so it returns false for both a null array and an empty
		// one.
		[LineNumberTable(146)]
		public virtual bool hasArgs()
		{
			return this.pArgs != null && this.pArgs.Length > 0;
		}

		[LineNumberTable(154)]
		public virtual CConfigTester getConfig()
		{
			return this.pConfig;
		}

		// Replaces any configuration given earlier through setConfig with one parsed from the
		// stored arguments. For example, args {"a=1&b=2"} give a config with a=1 and b=2.
		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 99, 98, 121 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CException" })]
		public virtual void initTester()
		{
			this.setConfig(new CConfigTester(this.getArgs()));
		}

		[LineNumberTable(161)]
		public virtual int getNbArgs()
		{
			return this.pArgs.Length;
		}
	}
}
