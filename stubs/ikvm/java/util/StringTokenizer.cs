// Stand-in for java.util.StringTokenizer of the Java class library: splits a string on delimiter
// characters, optionally returning the delimiters as tokens.
namespace java.util
{
	public class StringTokenizer : java.lang.Object, Enumeration
	{
		private readonly string str;
		private string delimiters;
		private readonly bool retDelims;
		private int pos;

		/// <summary>
		/// A null string is only noticed here at the first call that reads it, unlike Java, which
		/// throws NullPointerException in the constructor.
		/// </summary>
		public StringTokenizer(string str, string delim, bool returnDelims)
		{
			this.str = str;
			delimiters = delim;
			retDelims = returnDelims;
		}

		public StringTokenizer(string str, string delim) : this(str, delim, false)
		{
		}

		public StringTokenizer(string str) : this(str, " \t\n\r\f", false)
		{
		}

		private bool isDelim(char c)
		{
			return delimiters.IndexOf(c) >= 0;
		}

		private int skipDelimiters(int p)
		{
			if (!retDelims)
				while (p < str.Length && isDelim(str[p]))
					p++;
			return p;
		}

		private int scanToken(int p)
		{
			int start = p;
			while (p < str.Length && !isDelim(str[p]))
				p++;
			if (retDelims && start == p && p < str.Length)
				p++;
			return p;
		}

		public virtual bool hasMoreTokens()
		{
			return skipDelimiters(pos) < str.Length;
		}

		public virtual string nextToken()
		{
			pos = skipDelimiters(pos);
			if (pos >= str.Length)
				throw new NoSuchElementException();
			int start = pos;
			pos = scanToken(pos);
			return str.Substring(start, pos - start);
		}

		public virtual string nextToken(string delim)
		{
			delimiters = delim;
			return nextToken();
		}

		public virtual int countTokens()
		{
			int count = 0;
			int p = pos;
			while (true)
			{
				p = skipDelimiters(p);
				if (p >= str.Length)
					break;
				p = scanToken(p);
				count++;
			}
			return count;
		}

		public virtual bool hasMoreElements()
		{
			return hasMoreTokens();
		}

		public virtual object nextElement()
		{
			return nextToken();
		}
	}
}
