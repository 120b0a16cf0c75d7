/*
 * Maps string names to values in a HashMap and converts between that map and JSON text. The string
 * constructor drives a private Reader that keeps a position in the text and descends through
 * readObject, readArray, readValue and readString, storing each member with put. Output goes
 * through valueToString into writeValue, which recurses by the runtime kind of each value and uses
 * newLine for optional indentation. Since put drops a name whose value is null, a JSON null is
 * held as the NULL marker. All getters go through opt.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.json
{
	/// <summary>
	/// A JSON object: names mapped to values (string, number, boolean, JSONObject, list of values
	/// or NULL). It reads JSON text with the JSONObject(string) constructor and writes it with
	/// toString(), compact, or toString(indent), one member a line.
	/// </summary>
	public class JSONObject : java.lang.Object
	{
		/// <summary>
		/// The JSON null value, kept in place of a null so that the name stays in the object.
		/// </summary>
		public static readonly object NULL = new JSONNull();

		/// <summary>
		/// Values are never null here, because put removes the name instead. Member order in the
		/// output follows the HashMap's iteration order, not the order the text was read in.
		/// </summary>
		private java.util.HashMap pMap;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSONObject()
		{
			pMap = new java.util.HashMap();
		}

		/// <summary>
		/// Reads the JSON text of an object; JSONException when the text is not one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public JSONObject(string aSource)
			: this()
		{
			Reader reader = new Reader(aSource);
			// Leading white space is allowed before the '{'.
			reader.skipSpaces();
			if (reader.peek() != '{')
			{
				throw reader.error("A JSONObject text must begin with '{'");
			}
			reader.readObject(this);
			// Only white space may follow the object. For example, "{} x" fails with "at character
			// 3".
			reader.skipSpaces();
			if (!reader.atEnd())
			{
				throw reader.error("Unexpected text after the JSONObject");
			}
		}

		public virtual java.util.Set keySet()
		{
			return pMap.keySet();
		}

		public virtual int length()
		{
			return pMap.size();
		}

		public virtual bool has(string aKey)
		{
			return pMap.containsKey(aKey);
		}

		/// <summary>
		/// Sets the value of aKey; a null value removes the name.
		/// </summary>
		public virtual JSONObject put(string aKey, object aValue)
		{
			if (aKey == null)
			{
				throw new JSONException("Null key.");
			}
			// After a null value, has(aKey) is false. To keep the name with a JSON null, pass NULL
			// instead.
			if (aValue == null)
			{
				pMap.remove(aKey);
			}
			else
			{
				pMap.put(aKey, aValue);
			}
			return this;
		}

		public virtual JSONObject put(string aKey, int aValue)
		{
			// The value is boxed so that writeValue and getInt can pick the case by its runtime
			// type.
			return put(aKey, (object)aValue);
		}

		public virtual JSONObject put(string aKey, long aValue)
		{
			return put(aKey, (object)aValue);
		}

		public virtual JSONObject put(string aKey, bool aValue)
		{
			return put(aKey, (object)aValue);
		}

		public virtual JSONObject put(string aKey, double aValue)
		{
			return put(aKey, (object)aValue);
		}

		/// <summary>
		/// Puts the value under a new name; under a name that has a value already, the values are
		/// gathered in a list.
		/// </summary>
		public virtual JSONObject accumulate(string aKey, object aValue)
		{
			// Repeated calls build a list. accumulate("a",1) gives 1, then accumulate("a",2) gives
			// [1,2], then accumulate("a",3) appends to give [1,2,3]. A value that is already a
			// list, even one put directly, is appended to. A null first value goes to put and
			// leaves the name absent; later nulls are stored as NULL.
			object current = opt(aKey);
			if (current == null)
			{
				return put(aKey, aValue);
			}
			if (current is java.util.List)
			{
				((java.util.List)current).add(aValue ?? NULL);
				return this;
			}
			java.util.ArrayList arrayList = new java.util.ArrayList();
			arrayList.add(current);
			arrayList.add(aValue ?? NULL);
			return put(aKey, arrayList);
		}

		public virtual object opt(string aKey)
		{
			// A null key yields null without being passed to the map.
			return (aKey != null) ? pMap.get(aKey) : null;
		}

		public virtual object get(string aKey)
		{
			object value = opt(aKey);
			// NULL counts as present and is returned, so only an absent name throws.
			if (value == null)
			{
				throw new JSONException(new java.lang.StringBuilder().append("JSONObject[").append(quote(aKey)).append("] not found.").toString());
			}
			return value;
		}

		public virtual bool isNull(string aKey)
		{
			object value = opt(aKey);
			// True both for an absent name and for an explicit JSON null.
			return value == null || value == NULL;
		}

		/// <summary>
		/// The value as a string; JSONException when it is not a string.
		/// </summary>
		public virtual string getString(string aKey)
		{
			object value = get(aKey);
			if (value is string)
			{
				return (string)value;
			}
			throw new JSONException(new java.lang.StringBuilder().append("JSONObject[").append(quote(aKey)).append("] not a string.").toString());
		}

		public virtual string optString(string aKey)
		{
			return optString(aKey, "");
		}

		public virtual string optString(string aKey, string aDefault)
		{
			object value = opt(aKey);
			if (value == null || value == NULL)
			{
				return aDefault;
			}
			// A non-string value comes back as its compact JSON text. For example, 5 gives "5" and
			// a nested object gives "{...}".
			return (value is string) ? ((string)value) : valueToString(value, 0, 0);
		}

		/// <summary>
		/// The value as an int: a number, or a string holding a number.
		/// </summary>
		public virtual int getInt(string aKey)
		{
			object value = get(aKey);
			try
			{
				if (value is string)
				{
					// A string is parsed as a double and then truncated. "3.9" gives 3, and "3.5"
					// gives 3.
					return (int)double.Parse((string)value, CultureInfo.InvariantCulture);
				}
				if (value is int || value is long || value is double)
				{
					// Convert.ToInt32 rounds a double to the nearest even integer, so 3.5 gives 4
					// while the string "3.5" gives 3. A value out of int range raises
					// OverflowException, which ends in the JSONException below.
					return Convert.ToInt32(value, CultureInfo.InvariantCulture);
				}
			}
			catch (FormatException)
			{
			}
			catch (OverflowException)
			{
			}
			// Reached for booleans, objects, lists, unparsable strings and overflowing numbers.
			throw new JSONException(new java.lang.StringBuilder().append("JSONObject[").append(quote(aKey)).append("] is not an int.").toString());
		}

		public override string toString()
		{
			return valueToString(this, 0, 0);
		}

		/// <summary>
		/// The JSON text with one member a line, each level indented by aIndent more spaces.
		/// </summary>
		public virtual string toString(int aIndent)
		{
			// An indent of 0 or less gives the compact form, since newLine then writes nothing.
			return valueToString(this, aIndent, 0);
		}

		public override string ToString()
		{
			// .NET ToString gives the same compact JSON text.
			return toString();
		}

		/// <summary>
		/// The text in double quotes, with the JSON escapes.
		/// </summary>
		public static string quote(string aString)
		{
			if (aString == null)
			{
				// A null string is written as an empty quoted string.
				return "\"\"";
			}
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(aString.Length + 2);
			stringBuilder.Append('"');
			char previous = '\0';
			foreach (char ch in aString)
			{
				switch (ch)
				{
				case '"':
				case '\\':
					stringBuilder.Append('\\').Append(ch);
					break;
				case '/':
					// The output never contains "</", because "</x" is written as "<\/x".
					if (previous == '<')
					{
						stringBuilder.Append('\\');
					}
					stringBuilder.Append(ch);
					break;
				case '\b':
					stringBuilder.Append("\\b");
					break;
				case '\t':
					stringBuilder.Append("\\t");
					break;
				case '\n':
					stringBuilder.Append("\\n");
					break;
				case '\f':
					stringBuilder.Append("\\f");
					break;
				case '\r':
					stringBuilder.Append("\\r");
					break;
				default:
					if (ch < ' ' || (ch >= '\u0080' && ch < '\u00a0') || (ch >= '\u2000' && ch < '\u2100'))
					{
						stringBuilder.Append("\\u").Append(((int)ch).ToString("x4"));
					}
					else
					{
						stringBuilder.Append(ch);
					}
					break;
				}
				previous = ch;
			}
			stringBuilder.Append('"');
			return stringBuilder.ToString();
		}

		private static void newLine(System.Text.StringBuilder aSB, int aIndent, int aLevel)
		{
			if (aIndent > 0)
			{
				// With indent 2 at level 3, this writes a line break and 6 spaces.
				aSB.Append('\n').Append(' ', aIndent * aLevel);
			}
		}

		private static string valueToString(object aValue, int aIndent, int aLevel)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			writeValue(stringBuilder, aValue, aIndent, aLevel);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The order of the tests matters. NULL is caught before the java.lang.Object case, which
		/// would otherwise quote its toString "null". JSONObject must also be tested before that
		/// catch-all. Any other object ends up as a quoted string of its text.
		/// </summary>
		private static void writeValue(System.Text.StringBuilder aSB, object aValue, int aIndent, int aLevel)
		{
			if (aValue == null || aValue == NULL)
			{
				aSB.Append("null");
			}
			else if (aValue is JSONObject)
			{
				JSONObject jSONObject = (JSONObject)aValue;
				aSB.Append('{');
				java.util.Iterator iterator = jSONObject.keySet().iterator();
				bool first = true;
				while (iterator.hasNext())
				{
					string key = (string)iterator.next();
					if (!first)
					{
						aSB.Append(',');
					}
					first = false;
					// Each member goes on its own line one level deeper. With indent 2, {"a":1} is
					// written as "{", then "  \"a\": 1", then "}".
					newLine(aSB, aIndent, aLevel + 1);
					aSB.Append(quote(key)).Append(':');
					if (aIndent > 0)
					{
						aSB.Append(' ');
					}
					writeValue(aSB, jSONObject.opt(key), aIndent, aLevel + 1);
				}
				// An empty object gets no line break and prints as "{}".
				if (!first)
				{
					newLine(aSB, aIndent, aLevel);
				}
				aSB.Append('}');
			}
			else if (aValue is java.util.List)
			{
				java.util.List list = (java.util.List)aValue;
				aSB.Append('[');
				int size = list.size();
				for (int i = 0; i < size; i++)
				{
					if (i > 0)
					{
						aSB.Append(',');
					}
					newLine(aSB, aIndent, aLevel + 1);
					writeValue(aSB, list.get(i), aIndent, aLevel + 1);
				}
				// An empty list stays "[]".
				if (size > 0)
				{
					newLine(aSB, aIndent, aLevel);
				}
				aSB.Append(']');
			}
			else if (aValue is bool)
			{
				aSB.Append(((bool)aValue) ? "true" : "false");
			}
			else if (aValue is int || aValue is long || aValue is short || aValue is byte)
			{
				aSB.Append(Convert.ToString(aValue, CultureInfo.InvariantCulture));
			}
			else if (aValue is double || aValue is float)
			{
				double number = Convert.ToDouble(aValue, CultureInfo.InvariantCulture);
				// JSON has no literal for NaN or Infinity, so these throw instead of writing
				// invalid text.
				if (double.IsNaN(number) || double.IsInfinity(number))
				{
					throw new JSONException("JSON does not allow non-finite numbers.");
				}
				// The round-trip format "R" reads back as the same double. For example, 0.1 is
				// written as "0.1".
				aSB.Append(number.ToString("R", CultureInfo.InvariantCulture));
			}
			else if (aValue is JSONString)
			{
				aSB.Append(((JSONString)aValue).toJSONString());
			}
			else if (aValue is java.lang.Object)
			{
				aSB.Append(quote(((java.lang.Object)aValue).toString()));
			}
			else
			{
				aSB.Append(quote(aValue.ToString()));
			}
		}

		/// <summary>
		/// The JSON null.
		/// </summary>
		private sealed class JSONNull : java.lang.Object
		{
			public override string toString()
			{
				return "null";
			}
		}

		/// <summary>
		/// Reads JSON text: objects, arrays (as lists), strings, numbers, true, false and null.
		/// </summary>
		private sealed class Reader
		{
			private readonly string pText;

			private int pPos;

			internal Reader(string aText)
			{
				// A null source reads as empty text. The constructor then fails at character 0,
				// because peek gives '\0'.
				pText = aText ?? "";
				pPos = 0;
			}

			internal bool atEnd()
			{
				return pPos >= pText.Length;
			}

			internal char peek()
			{
				// At the end of the text this returns '\0', which matches no expected character,
				// so callers raise a JSONException instead of indexing past the end.
				return atEnd() ? '\0' : pText[pPos];
			}

			internal JSONException error(string aMessage)
			{
				// The position in the message is wherever pPos stands at the time of the call.
				return new JSONException(new java.lang.StringBuilder().append(aMessage).append(" at character ").append(pPos).toString());
			}

			internal void skipSpaces()
			{
				while (!atEnd() && char.IsWhiteSpace(pText[pPos]))
				{
					pPos++;
				}
			}

			private void expect(char aChar)
			{
				// White space is skipped before every expected delimiter.
				skipSpaces();
				if (peek() != aChar)
				{
					throw error(new java.lang.StringBuilder().append("Expected '").append(aChar).append("'").toString());
				}
				pPos++;
			}

			internal void readObject(JSONObject aObject)
			{
				expect('{');
				skipSpaces();
				if (peek() == '}')
				{
					pPos++;
					return;
				}
				while (true)
				{
					skipSpaces();
					if (peek() != '"')
					{
						throw error("A JSONObject name must be a string");
					}
					string aKey = readString();
					expect(':');
					object value = readValue();
					// The check runs after the value is read, so the reported position is past the
					// duplicate's value.
					if (aObject.has(aKey))
					{
						throw error(new java.lang.StringBuilder().append("Duplicate key ").append(quote(aKey)).toString());
					}
					aObject.put(aKey, value);
					skipSpaces();
					char c = peek();
					pPos++;
					if (c == '}')
					{
						return;
					}
					if (c != ',')
					{
						// Stepping back makes the error point at the offending character rather
						// than past it.
						pPos--;
						throw error("Expected ',' or '}'");
					}
				}
			}

			private java.util.ArrayList readArray()
			{
				expect('[');
				java.util.ArrayList arrayList = new java.util.ArrayList();
				skipSpaces();
				if (peek() == ']')
				{
					pPos++;
					return arrayList;
				}
				while (true)
				{
					arrayList.add(readValue());
					skipSpaces();
					char c = peek();
					pPos++;
					if (c == ']')
					{
						return arrayList;
					}
					if (c != ',')
					{
						pPos--;
						throw error("Expected ',' or ']'");
					}
				}
			}

			private object readValue()
			{
				skipSpaces();
				char c = peek();
				switch (c)
				{
				case '"':
					return readString();
				case '{':
				{
					JSONObject jSONObject = new JSONObject();
					readObject(jSONObject);
					return jSONObject;
				}
				case '[':
					return readArray();
				default:
				{
					int start = pPos;
					// An unquoted token runs until white space or one of these delimiters. For
					// example, in "12]" the token is "12".
					while (!atEnd() && ",:]}/\\\"[{;=#".IndexOf(pText[pPos]) < 0 && !char.IsWhiteSpace(pText[pPos]))
					{
						pPos++;
					}
					string token = pText.Substring(start, pPos - start);
					if (token.Length == 0)
					{
						throw error("Missing value");
					}
					if (token == "true")
					{
						return true;
					}
					if (token == "false")
					{
						return false;
					}
					if (token == "null")
					{
						return NULL;
					}
					long longValue;
					// Integers within int range become int, and larger ones long. Anything else
					// goes to double. "12" gives an int, "3000000000" a long, and "1e3" and
					// "99999999999999999999" give doubles.
					if (long.TryParse(token, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out longValue))
					{
						if (longValue >= int.MinValue && longValue <= int.MaxValue)
						{
							return (int)longValue;
						}
						return longValue;
					}
					double doubleValue;
					if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
					{
						return doubleValue;
					}
					// Resetting to the token start makes the error point at the bad value.
					pPos = start;
					throw error(new java.lang.StringBuilder().append("Bad value [").append(token).append("]").toString());
				}
				}
			}

			private string readString()
			{
				expect('"');
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				while (true)
				{
					if (atEnd())
					{
						throw error("Unterminated string");
					}
					char c = pText[pPos++];
					if (c == '"')
					{
						return stringBuilder.ToString();
					}
					if (c != '\\')
					{
						stringBuilder.Append(c);
						continue;
					}
					if (atEnd())
					{
						throw error("Unterminated string");
					}
					char escaped = pText[pPos++];
					switch (escaped)
					{
					case 'b':
						stringBuilder.Append('\b');
						break;
					case 't':
						stringBuilder.Append('\t');
						break;
					case 'n':
						stringBuilder.Append('\n');
						break;
					case 'f':
						stringBuilder.Append('\f');
						break;
					case 'r':
						stringBuilder.Append('\r');
						break;
					case 'u':
					{
						int codePoint;
						if (pPos + 4 > pText.Length || !int.TryParse(pText.Substring(pPos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out codePoint))
						{
							throw error("Illegal escape");
						}
						stringBuilder.Append((char)codePoint);
						pPos += 4;
						break;
					}
					case '"':
					// Besides the JSON escapes, \' is also accepted and gives a plain apostrophe.
					case '\'':
					case '/':
					case '\\':
						stringBuilder.Append(escaped);
						break;
					default:
						throw error("Illegal escape");
					}
				}
			}
		}
	}
}
