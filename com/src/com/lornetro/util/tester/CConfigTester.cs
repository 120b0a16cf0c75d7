/*
 * Turns argument strings of the form name=value&name=value into entries of a java.util.Properties
 * table, and can render the table back as text. The array constructor parses each element in order
 * through the string overload. As a result, a key repeated later, in the same element or a later
 * one, replaces the earlier value. The no-argument and serialization constructors do no parsing.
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
using java.util;


namespace com.lornetro.util.tester
{
	[SourceFile("CConfigTester.java")]
	[Implements(new string[] { })]
    [Serializable]
	public class CConfigTester : Properties
	{
		private const long serialVersionUID = 3257569490463437108L;

		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 135, 98, 105, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConfigTester([In] string[] aArgs)
			: base()
		{
			this.initProperties(aArgs);
		}

		[LineNumberTable(new byte[] { 159, 134, 162, 100, 100, 103, 42, 199 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initProperties([In] string[] aArgs)
		{
			// A null array adds nothing; null or empty elements are skipped by the string
			// overload.
			if (aArgs != null)
			{
				int count = aArgs.Length;
				int i = 0;
				while (true)
				{
					if (i >= count)
					{
						break;
					}
					this.initProperties(aArgs[i]);
					i++;
				}
			}
		}

		// Splits on '&' with StringTokenizer, which skips empty tokens, and divides each token at
		// its first '=' (char code 61). Tokens with no '=' or starting with '=' are dropped. "k="
		// stores an empty value, and "k=a=b" stores "a=b".
		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 131, 98, 243, 69, 109, 140, 136, 106, 101,
			138, 108, 142, 104, 139, 134 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initProperties([In] string aArgs)
		{
			if (aArgs != null && java.lang.String.instancehelper_length(aArgs) > 0)
			{
				StringTokenizer stringTokenizer = new StringTokenizer(aArgs, "&");
				while (stringTokenizer.hasMoreTokens())
				{
					string pair = stringTokenizer.nextToken();
					int eqPos = java.lang.String.instancehelper_indexOf(pair, 61);
					if (eqPos > 0)
					{
						string key = java.lang.String.instancehelper_substring(pair, 0, eqPos);
						string value;
						if (eqPos < java.lang.String.instancehelper_length(pair) - 1)
						{
							value = java.lang.String.instancehelper_substring(pair, eqPos + 1);
						}
						else
						{
							value = "";
						}
						this.put(key, value);
					}
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 136, 98, 105 })]
		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConfigTester()
			: base()
		{


		}

		[HideFromJava]
		protected CConfigTester(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		// Walks propertyNames, which also covers defaults, in the table's unspecified order. It
		// writes one entry per name, with newlines between entries but none after the last.
		[HideFromJava]
		[LineNumberTable(new byte[] { 159, 125, 162, 135, 104, 104, 99, 105, 110, 159,
			0 })]
		public virtual string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder();
			Enumeration enumeration = this.propertyNames();
			int num = 0;
			while (enumeration.hasMoreElements())
			{
				if (num > 0)
				{
					stringBuilder.append('\n');
				}
				// Each name is paired with its own value, looked up by name.
				string name = ByteCodeHelper.MakeGenericType<string>(enumeration.nextElement());
				CStringFacilities.addInStringDescr(stringBuilder, name, this.getProperty(name));
				num++;
			}
			return stringBuilder.toString();
		}
	}
}
