// Stand-in for java.util.concurrent.ConcurrentHashMap of the Java class library: a thread-safe map whose
// views iterate a snapshot, so changes made while iterating never fail.
using System.Runtime.CompilerServices;

namespace java.util.concurrent
{
	public class ConcurrentHashMap : java.util.AbstractMap
	{
		private readonly java.util.HashStore store = new java.util.HashStore();

		public ConcurrentHashMap()
		{
		}

		/// <summary>
		/// Every call here locks the whole map, so reads wait on writers; Java's retrievals do not
		/// block.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override java.util.MapEntry findEntry(object key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			return store.find(key);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override object putEntry(object key, object value)
		{
			if (key == null || value == null)
				throw new java.lang.NullPointerException();
			object old;
			store.put(key, value, out old);
			return old;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override java.util.MapEntry removeEntry(object key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			return store.remove(key);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal override java.util.MapEntry[] entryArray()
		{
			return store.entries();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override int size()
		{
			return store.Count;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void clear()
		{
			store.clear();
		}
	}
}
