// Stand-in for java.util.stream.Stream and IntStream of the Java class library, over .NET sequences.
using System.Collections.Generic;
using System.Linq;

namespace java.util.stream
{
	public interface Stream
	{
		long count();
		object[] toArray();
	}

	public interface IntStream
	{
		long count();
		int[] toArray();

		public static IntStream of(params int[] values)
		{
			return new EnumerableIntStream(values);
		}
	}

	/// <summary>
	/// Can be counted or read repeatedly here; a Java stream throws IllegalStateException after its
	/// first terminal operation.
	/// </summary>
	internal sealed class EnumerableStream : java.lang.Object, Stream
	{
		private readonly IEnumerable<object> source;

		internal EnumerableStream(IEnumerable<object> source)
		{
			this.source = source;
		}

		public long count()
		{
			return source.LongCount();
		}

		public object[] toArray()
		{
			return source.ToArray();
		}
	}

	internal sealed class EnumerableIntStream : java.lang.Object, IntStream
	{
		private readonly IEnumerable<int> source;

		internal EnumerableIntStream(IEnumerable<int> source)
		{
			this.source = source;
		}

		public long count()
		{
			return source.LongCount();
		}

		public int[] toArray()
		{
			return source.ToArray();
		}
	}
}
