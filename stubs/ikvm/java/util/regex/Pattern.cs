// Stand-in for java.util.regex.Pattern and Matcher of the Java class library, over
// System.Text.RegularExpressions (Java replacement syntax is turned into .NET's).
using System.Text;
using System.Text.RegularExpressions;

namespace java.util.regex
{
	public sealed class Pattern : java.lang.Object
	{
		public const int UNIX_LINES = 1;
		public const int CASE_INSENSITIVE = 2;
		public const int COMMENTS = 4;
		public const int MULTILINE = 8;
		public const int DOTALL = 32;
		public const int UNICODE_CASE = 64;

		private readonly string source;
		private readonly int flagBits;
		internal readonly Regex regex;
		internal readonly Regex whole;

		private Pattern(string regex, int flags)
		{
			source = regex;
			flagBits = flags;
			// UNIX_LINES and UNICODE_CASE are ignored here, and IgnoreCase folds Unicode case,
			// whereas Java's CASE_INSENSITIVE without UNICODE_CASE matches only US-ASCII letters
			// case-insensitively.
			RegexOptions o = RegexOptions.None;
			if ((flags & CASE_INSENSITIVE) != 0)
				o |= RegexOptions.IgnoreCase;
			if ((flags & COMMENTS) != 0)
				o |= RegexOptions.IgnorePatternWhitespace;
			if ((flags & MULTILINE) != 0)
				o |= RegexOptions.Multiline;
			if ((flags & DOTALL) != 0)
				o |= RegexOptions.Singleline;
			try
			{
				// The pattern goes to .NET as written, so Java syntax that .NET lacks, such as
				// possessive quantifiers, ends in PatternSyntaxException here.
				this.regex = new Regex(regex, o);
				whole = new Regex("\\A(?:" + regex + ")\\z", o);
			}
			catch (System.ArgumentException e)
			{
				// The index is always -1 here; Java reports where in the pattern the error lies.
				throw new PatternSyntaxException(e.Message, regex, -1);
			}
		}

		public static Pattern compile(string regex)
		{
			return new Pattern(regex, 0);
		}

		public static Pattern compile(string regex, int flags)
		{
			return new Pattern(regex, flags);
		}

		public static bool matches(string regex, java.lang.CharSequence input)
		{
			return compile(regex).matcher(input).matches();
		}

		public Matcher matcher(java.lang.CharSequence input)
		{
			return new Matcher(this, input.toString());
		}

		public string pattern()
		{
			return source;
		}

		public int flags()
		{
			return flagBits;
		}

		public override string toString()
		{
			return source;
		}
	}

	public interface MatchResult
	{
		int start();
		int end();
		string group();
		string group(int group);
		int groupCount();
	}

	public sealed class Matcher : java.lang.Object, MatchResult
	{
		private readonly Pattern pattern;
		private readonly string text;
		private Match match;
		private int from;

		internal Matcher(Pattern pattern, string text)
		{
			this.pattern = pattern;
			this.text = text;
		}

		public bool matches()
		{
			match = pattern.whole.Match(text);
			from = match.Success ? text.Length : 0;
			return match.Success;
		}

		// Searches on from the end of the previous match (one further after an empty match).
		public bool find()
		{
			if (from > text.Length)
			{
				match = null;
				return false;
			}
			match = pattern.regex.Match(text, from);
			if (!match.Success)
			{
				from = text.Length + 1;
				return false;
			}
			from = match.Length == 0 ? match.Index + 1 : match.Index + match.Length;
			return true;
		}

		private Match current()
		{
			if (match == null || !match.Success)
				throw new java.lang.IllegalStateException("No match found");
			return match;
		}

		public int start()
		{
			return current().Index;
		}

		public int end()
		{
			Match m = current();
			return m.Index + m.Length;
		}

		public string group()
		{
			return current().Value;
		}

		public string group(int group)
		{
			Group g = current().Groups[group];
			return g.Success ? g.Value : null;
		}

		public int groupCount()
		{
			return pattern.regex.GetGroupNumbers().Length - 1;
		}

		// The current match, unaffected by later find() calls.
		public MatchResult toMatchResult()
		{
			Matcher copy = new Matcher(pattern, text);
			copy.match = match;
			copy.from = from;
			return copy;
		}

		public string replaceAll(string replacement)
		{
			return pattern.regex.Replace(text, toNetReplacement(replacement));
		}

		// Java: $n / ${name} are groups, \x is the literal x. .NET: ${n} / ${name}, $$ is a literal $.
		private static string toNetReplacement(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\')
				{
					if (++i >= s.Length)
						throw new java.lang.IllegalArgumentException("character to be escaped is missing");
					sb.Append(s[i] == '$' ? "$$" : s[i].ToString());
				}
				else if (c == '$')
				{
					if (++i >= s.Length)
						throw new java.lang.IllegalArgumentException("Illegal group reference: group index is missing");
					if (s[i] == '{')
					{
						int close = s.IndexOf('}', i);
						if (close < 0)
							throw new java.lang.IllegalArgumentException("named capturing group is missing trailing '}'");
						sb.Append("${").Append(s, i + 1, close - i - 1).Append('}');
						i = close;
					}
					else if (char.IsDigit(s[i]))
					{
						int st = i;
						// Every following digit is taken, so $12 always means group 12; Java stops
						// adding digits once the number would exceed the pattern's group count.
						while (i + 1 < s.Length && char.IsDigit(s[i + 1]))
							i++;
						sb.Append("${").Append(s, st, i - st + 1).Append('}');
					}
					else
						throw new java.lang.IllegalArgumentException("Illegal group reference");
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public class PatternSyntaxException : java.lang.IllegalArgumentException
	{
		private readonly string desc;
		private readonly string pattern;
		private readonly int index;

		public PatternSyntaxException(string desc, string regex, int index) : base(desc + (index >= 0 ? " near index " + index : "") + "\n" + regex)
		{
			this.desc = desc;
			pattern = regex;
			this.index = index;
		}

		public virtual string getDescription()
		{
			return desc;
		}

		public virtual string getPattern()
		{
			return pattern;
		}

		public virtual int getIndex()
		{
			return index;
		}
	}
}
