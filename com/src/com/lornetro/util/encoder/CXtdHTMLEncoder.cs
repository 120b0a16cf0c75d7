using java.lang;

namespace com.lornetro.util.encoder
{
	/// <summary>
	/// HTML encoding that CXtdHTMLDecoder reverses: the markup characters become named entities and
	/// every character above 127 a decimal one ("&amp;#233;"). Line breaks and other characters are
	/// kept.
	/// </summary>
	public class CXtdHTMLEncoder : java.lang.Object
	{
		public static string encode(string s)
		{
			if (s == null)
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder(s.Length + 16);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				switch (c)
				{
				case '&':
					stringBuilder.append("&amp;");
					break;
				case '<':
					stringBuilder.append("&lt;");
					break;
				case '>':
					stringBuilder.append("&gt;");
					break;
				case '"':
					stringBuilder.append("&quot;");
					break;
				default:
					if (c > '\u007f')
					{
						stringBuilder.append("&#").append((int)c).append(';');
					}
					else
					{
						stringBuilder.append(c);
					}
					break;
				}
			}
			return stringBuilder.toString();
		}
	}
}
