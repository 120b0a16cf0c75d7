using java.lang;

namespace com.lornetro.util.regexp
{
	/// <summary>
	/// Node of a compiled regular expression. The nodes of an expression form a chain (prev,
	/// next); advance matches this node at the offset of the state and gives the node to match
	/// next, or null when this node does not match there.
	/// </summary>
	internal abstract class Regexp : java.lang.Object
	{
		internal Regexp prev;

		internal Regexp next;

		internal Regexp(Regexp prev)
		{
			this.prev = prev;
			if (prev != null)
			{
				prev.next = this;
			}
		}

		internal abstract Regexp advance(State state);

		/// <summary>
		/// This node alone, in the syntax of the expression.
		/// </summary>
		public abstract string toStringThis();

		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (Regexp regexp = this; regexp != null; regexp = regexp.next)
			{
				stringBuilder.append(regexp.toStringThis());
			}
			return stringBuilder.toString();
		}
	}

	/// <summary>
	/// Text being matched and the offset reached in it.
	/// </summary>
	internal class State : java.lang.Object
	{
		internal string text;

		internal int offset;

		internal State(string text, int offset)
		{
			this.text = text;
			this.offset = offset;
		}

		/// <summary>
		/// The character at the offset as a code from 0 to 255 (the classes only hold these
		/// codes, so any higher character reads as 255), or 0 past the end of the text.
		/// </summary>
		internal virtual int getchar()
		{
			if (this.offset >= this.text.Length)
			{
				return 0;
			}
			int c = this.text[this.offset];
			return (c > 255) ? 255 : c;
		}
	}

	/// <summary>
	/// An expression that cannot be compiled.
	/// </summary>
	[System.Serializable]
	internal class MalformedRegexpException : RuntimeException
	{
		internal MalformedRegexpException(string message)
			: base(message)
		{
		}
	}
}
