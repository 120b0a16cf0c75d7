/*
 * Parses and rebuilds URL-style query strings made of key=value pairs joined by '&'. A subclass
 * supplies the storage: parse calls parseInit to start a fresh container, then passes each
 * decoded, trimmed and case-adjusted pair to parseAdd. toString and containsKey go back through
 * toStringBuilder and getValue. parseName undoes '%XX' escapes and '+', and encodeQs escapes only
 * the two separators.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace com.lornetro.util
{
	[Signature("<ClassKey:Ljava/lang/Object;ClassValue:Ljava/lang/Object;>Ljava/lang/Object;")]
	public abstract class CXQsAbstract : Object
	{
		public const char QS_SEPKEY = '&';

		public const char QS_SEPVALUE = '=';

		/// <summary>
		/// These are the escapes encodeQs writes for '=' and '&amp;', so that character inside a
		/// key or value is not taken as a separator on a later parse.
		/// </summary>
		public const string QS_ENCODE_SEPVALUE = "%3D";

		public const string QS_ENCODE_SEPKEY = "%26";

		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CXQsAbstract()
		{
		}

		protected internal abstract StringBuilder toStringBuilder(StringBuilder sb);

		[Signature("(TClassKey;)TClassValue;")]
		public abstract object getValue(object obj);

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return toStringBuilder(new StringBuilder()).toString();
		}

		[LineNumberTable(31)]
		[Signature("(TClassKey;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsKey(object aKey)
		{
			// A key counts as present only when getValue returns non-null.
			if (getValue(aKey) == null)
			{
				return false;
			}
			return true;
		}

		protected internal abstract void parseInit();

		protected internal abstract void parseAdd(string aKey, string aValue);

		[Signature("()[Ljava/util/Map$Entry<**>;")]
		public abstract Map.Entry[] getEntries();

		[LineNumberTable(42)]
		[Signature("(Ljava/lang/String;)Lcom/lornetro/util/CXQsAbstract<TClassKey;TClassValue;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CXQsAbstract parse(string s)
		{
			return parse(s, ' ', ' ');
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 161, 69, 103, 115, 115, 103, 109, 108,
			104, 171, 102, 105, 138, 113, 152, 106, 127, 2,
			127, 2, 116, 134
		})]
		[Signature("(Ljava/lang/String;CC)Lcom/lornetro/util/CXQsAbstract<TClassKey;TClassValue;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual CXQsAbstract parse(string s, char aKeyCase, char aValCase)
		{
			char keyCase = aKeyCase;
			char valueCase = aValCase;
			if (s != null)
			{
				// For each case flag, ' ' keeps the text, '+' upper-cases it and '-' lower-cases
				// it; any other character is treated as ' '.
				switch (keyCase)
				{
				default:
					keyCase = ' ';
					break;
				case ' ':
				case '+':
				case '-':
					break;
				}
				switch (valueCase)
				{
				default:
					valueCase = ' ';
					break;
				case ' ':
				case '+':
				case '-':
					break;
				}
				// The container is recreated here, so parsing always replaces earlier content; a
				// null string gets an empty container instead.
				parseInit();
				// StringTokenizer skips empty tokens, so "a=1&&b=2" yields just two pairs.
				StringTokenizer stringTokenizer = new StringTokenizer(s, "&");
				while (stringTokenizer.hasMoreTokens())
				{
					string pair = stringTokenizer.nextToken();
					// 61 is '='. Only the first one splits, so "k=a=b" gives key "k" and value
					// "a=b". A pair with no '=' becomes a key with an empty value.
					int eqPos = String.instancehelper_indexOf(pair, 61);
					string key;
					string value;
					if (eqPos == -1)
					{
						key = parseName(pair);
						value = "";
					}
					else
					{
						// Decoding happens after the split, so an escaped "%3D" stays part of the
						// key or value instead of acting as a separator.
						key = parseName(String.instancehelper_substring(pair, 0, eqPos));
						value = parseName(String.instancehelper_substring(pair, eqPos + 1, String.instancehelper_length(pair)));
					}
					// Only the key is trimmed. For example, with key case '-', " Name =Bob" gives
					// key "name" and value "Bob".
					key = String.instancehelper_trim(key);
					key = ((keyCase == ' ') ? key : ((keyCase != '+') ? String.instancehelper_toLowerCase(key) : String.instancehelper_toUpperCase(key)));
					value = ((valueCase == ' ') ? value : ((valueCase != '+') ? String.instancehelper_toLowerCase(value) : String.instancehelper_toUpperCase(value)));
					// Pairs whose key is empty after trimming, such as "=x", are dropped.
					if (!String.instancehelper_isEmpty(key))
					{
						parseAdd(key, value);
					}
				}
			}
			else
			{
				parseInit();
			}
			return this;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 162, 109, 111, 105, 184, 106, 166, 124,
			255, 11, 73, 227, 56, 163, 99, 99, 106, 106,
			143, 131, 233, 42, 234, 90
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string parseName(string s)
		{
			// 37 is '%' and 43 is '+'. For example, "a%3Db+c" becomes "a=b c". Each escape yields
			// one char from its two hex digits.
			StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(s));
			int i;
			for (i = 0; i < String.instancehelper_length(s); i++)
			{
				int ch = String.instancehelper_charAt(s, i);
				if (ch == 37)
				{
					try
					{
						try
						{
							// The two characters after '%' are read as hex, and i then skips them.
							// substring throws when fewer than two characters remain.
							stringBuilder.append((char)Integer.parseInt(String.instancehelper_substring(s, i + 1, i + 3), 16));
							i += 2;
						}
						catch (NumberFormatException)
						{
							// If the two characters are not hex digits, the whole input is
							// returned undecoded, discarding the output built so far.
							return s;
						}
					}
					catch (global::System.Exception ex)
					{
						StringIndexOutOfBoundsException mappedEx = ByteCodeHelper.MapException<StringIndexOutOfBoundsException>(ex, ByteCodeHelper.MapFlags.None);
						if (mappedEx == null)
						{
							throw;
						}
						// A '%' near the end is copied literally with whatever follows it. When
						// that is "%X", i moves past the X so the loop ends.
						string text = String.instancehelper_substring(s, i);
						stringBuilder.append(text);
						if (String.instancehelper_length(text) == 2)
						{
							i++;
						}
					}
				}
				else if (ch == 43)
				{
					stringBuilder.append(' ');
				}
				else
				{
					stringBuilder.append((char)ch);
				}
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 109, 108, 105, 102, 111, 102, 111,
			233, 58, 231, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string encodeQs(string s)
		{
			// Only '&' and '=' are escaped; '%', '+' and spaces pass through unchanged.
			StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(s));
			for (int num = 0; num < String.instancehelper_length(s); num++)
			{
				char c = String.instancehelper_charAt(s, num);
				if (c == '&')
				{
					stringBuilder.append(QS_ENCODE_SEPKEY);
				}
				else if (c == '=')
				{
					stringBuilder.append(QS_ENCODE_SEPVALUE);
				}
				else
				{
					stringBuilder.append(c);
				}
			}
			return stringBuilder.toString();
		}
	}
}
