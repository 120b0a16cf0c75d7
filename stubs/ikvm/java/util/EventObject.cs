// Stand-in for java.util.EventObject of the Java class library: an event and the object it came from.
namespace java.util
{
	public class EventObject : java.lang.Object
	{
		[System.NonSerialized]
		protected internal object source;

		public EventObject(object source)
		{
			if (source == null)
				throw new java.lang.IllegalArgumentException("null source");
			this.source = source;
		}

		protected EventObject(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		}

		public virtual object getSource()
		{
			return source;
		}

		public override string toString()
		{
			return GetType().FullName + "[source=" + CollectionHelper.str(source) + "]";
		}
	}
}
