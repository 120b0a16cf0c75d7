using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using Object = java.lang.Object;
using String = java.lang.String;

namespace com.lornetro.traceserver
{
	/// <summary>
	/// Holds the key/value pairs from a query string such as "a=1&amp;b=2". For a repeated key, the
	/// last value wins.
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Super)]
	[Signature("Ljava/lang/Object;")]
	public class CParamsTable : Object
	{
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 109, 99, 131, 106, 105,
			101, 102, 116, 133, 105, 101, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getUrlDecode(string aIn)
		{
			StringBuilder sb = new StringBuilder(String.instancehelper_length(aIn));
			int num = 0;
			int num2 = 0;
			while (num < String.instancehelper_length(aIn))
			{
				// Each '%' (37) is followed by two hex digits that give one char, so "%41" becomes
				// 'A'. '+' is kept as it is.
				int num3 = (int)String.instancehelper_charAt(aIn, num);
				num++;
				if (num3 == 37)
				{
					// A '%' with fewer than two chars after it, or with digits that are not hex,
					// throws.
					num3 = (int)((char)Integer.parseInt(String.instancehelper_substring(aIn, num, num + 2), 16));
					num += 2;
				}
				sb.append((char)num3);
				num2++;
			}
			return sb.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 162, 233, 58, 236, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CParamsTable()
		{
			this.pParams = new Hashtable();
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getValue(string aKey)
		{
			// Returns null for a key that was never set.
			return (string)this.pParams.get(aKey);
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 141, 108, 142, 106, 101,
			138, 108, 142, 104, 144, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setParams(string aParamsString)
		{
			StringTokenizer stringTokenizer = new StringTokenizer(aParamsString, "&");
			while (stringTokenizer.hasMoreTokens())
			{
				// Each pair is decoded before it is split. So an encoded "%3D" in a key becomes
				// '=' and moves the split point.
				string urlDecode = this.getUrlDecode(stringTokenizer.nextToken());
				int num = String.instancehelper_indexOf(urlDecode, 61);
				// Pairs with no '=' or with an empty key are skipped without error.
				if (num > 0)
				{
					string text = String.instancehelper_substring(urlDecode, 0, num);
					string text2;
					if (num < String.instancehelper_length(urlDecode) - 1)
					{
						text2 = String.instancehelper_substring(urlDecode, num + 1);
					}
					else
					{
						// "key=" stores an empty string rather than null, because the table cannot
						// hold null values.
						text2 = "";
					}
					this.pParams.put(text, text2);
				}
			}
		}

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/lang/String;>;")]
		private Hashtable pParams;
	}
}
