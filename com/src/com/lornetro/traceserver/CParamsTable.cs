/*
 * Parses a query string of key=value pairs separated by '&' into a string table, percent-decoding
 * each pair before it is split, and returns values by key. setParams must run before getValue can
 * find anything, and a key that was never loaded yields null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using Object = java.lang.Object;
using String = java.lang.String;

namespace com.lornetro.traceserver
{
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
			int pos = 0;
			int charCount = 0;
			while (pos < String.instancehelper_length(aIn))
			{
				int code = (int)String.instancehelper_charAt(aIn, pos);
				pos++;
				// Code 37 is '%': the next two characters are read as a hex byte and turned into
				// one char, so "%41" becomes 'A', while '+' is kept as is. Each '%' needs two hex
				// digits after it, or the parse or the substring throws.
				if (code == 37)
				{
					code = (int)((char)Integer.parseInt(String.instancehelper_substring(aIn, pos, pos + 2), 16));
					pos += 2;
				}
				sb.append((char)code);
				charCount++;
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
				string pair = this.getUrlDecode(stringTokenizer.nextToken());
				int equalsPos = String.instancehelper_indexOf(pair, 61);
				// A pair with no '=' or with '=' first is skipped, so "a=1&b=&=x" stores a as "1"
				// and b as "". A repeated key keeps its last value.
				if (equalsPos > 0)
				{
					string key = String.instancehelper_substring(pair, 0, equalsPos);
					string value;
					if (equalsPos < String.instancehelper_length(pair) - 1)
					{
						value = String.instancehelper_substring(pair, equalsPos + 1);
					}
					else
					{
						value = "";
					}
					this.pParams.put(key, value);
				}
			}
		}

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/lang/String;>;")]
		private Hashtable pParams;
	}
}
