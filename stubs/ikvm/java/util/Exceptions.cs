// Stand-in for the java.util exceptions of the Java class library.
namespace java.util
{
	public class NoSuchElementException : java.lang.RuntimeException
	{
		public NoSuchElementException()
		{
		}

		public NoSuchElementException(string s) : base(s)
		{
		}
	}

	public class ConcurrentModificationException : java.lang.RuntimeException
	{
		public ConcurrentModificationException()
		{
		}

		public ConcurrentModificationException(string s) : base(s)
		{
		}
	}

	public class EmptyStackException : java.lang.RuntimeException
	{
		public EmptyStackException()
		{
		}
	}

	public class MissingResourceException : java.lang.RuntimeException
	{
		private readonly string className;
		private readonly string key;

		public MissingResourceException(string s, string className, string key) : base(s)
		{
			this.className = className;
			this.key = key;
		}

		public virtual string getClassName()
		{
			return className;
		}

		public virtual string getKey()
		{
			return key;
		}
	}

	public class InvalidPropertiesFormatException : java.io.IOException
	{
		public InvalidPropertiesFormatException(string message) : base(message)
		{
		}

		public InvalidPropertiesFormatException(java.lang.Throwable cause) : base(cause)
		{
		}
	}
}
