// Stand-in for ikvm.lang.IterableEnumerator: lets .NET foreach walk a java.lang.Iterable.
using System.Collections;

namespace ikvm.lang
{
	public sealed class IterableEnumerator : IEnumerator
	{
		private readonly java.lang.Iterable src;
		private java.util.Iterator iter;
		private object current;

		public IterableEnumerator(java.lang.Iterable src)
		{
			this.src = src;
		}

		public object Current => current;

		public bool MoveNext()
		{
			if (iter == null)
			{
				iter = src.iterator();
			}
			if (iter.hasNext())
			{
				current = iter.next();
				return true;
			}
			current = null;
			return false;
		}

		public void Reset()
		{
			iter = null;
			current = null;
		}
	}
}
