// Stand-in for java.lang.Object: the Java root class (toString/equals/hashCode/clone/finalize and
// the monitor methods) and the static instancehelper_* methods IKVM code calls on any object.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace java.lang
{
	[Serializable]
	public class Object
	{
		private static readonly ConcurrentDictionary<Type, bool> finalizes = new ConcurrentDictionary<Type, bool>();

		public Object()
		{
			// Only classes that override finalize() are left for the finalizer thread.
			if (!finalizes.GetOrAdd(GetType(), HasFinalize))
			{
				GC.SuppressFinalize(this);
			}
		}

		private static bool HasFinalize(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				if (t.GetMethod("finalize", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
				{
					return true;
				}
			}
			return false;
		}

		~Object()
		{
			try
			{
				finalize();
			}
			catch (global::System.Exception)
			{
			}
		}

		public virtual void finalize()
		{
		}

		public virtual object clone()
		{
			if (!(this is Cloneable.__Interface))
			{
				throw new CloneNotSupportedException(getClass().getName());
			}
			return MemberwiseClone();
		}

		public virtual string toString()
		{
			return getClass().getName() + "@" + Integer.toHexString(hashCode());
		}

		public virtual bool equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public virtual int hashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return toString();
		}

		public override bool Equals(object obj)
		{
			return equals(obj);
		}

		public override int GetHashCode()
		{
			return hashCode();
		}

		public Class getClass()
		{
			return Class.forType(GetType());
		}

		public void wait()
		{
			instancehelper_wait(this);
		}

		public void wait(long timeout)
		{
			instancehelper_wait(this, timeout);
		}

		public void wait(long timeout, int nanos)
		{
			instancehelper_wait(this, timeout, nanos);
		}

		public void notify()
		{
			instancehelper_notify(this);
		}

		public void notifyAll()
		{
			instancehelper_notifyAll(this);
		}

		public static Class instancehelper_getClass(object obj)
		{
			if (obj == null)
			{
				throw new NullPointerException();
			}
			return Class.forType(obj.GetType());
		}

		public static string instancehelper_toString(object obj)
		{
			switch (obj)
			{
				case null:
					throw new NullPointerException();
				case Object o:
					return o.toString();
				case Throwable t:
					return t.toString();
				case string s:
					return s;
				case global::System.Exception e:
					return Throwable.instancehelper_toString(e);
				case bool _:
				case int _:
				case long _:
				case short _:
				case byte _:
				case sbyte _:
				case char _:
				case float _:
				case double _:
					return String.valueOf(obj);
			}
			return obj.ToString();
		}

		public static bool instancehelper_equals(object obj, object other)
		{
			if (obj == null)
			{
				throw new NullPointerException();
			}
			return obj.Equals(other);
		}

		public static int instancehelper_hashCode(object obj)
		{
			switch (obj)
			{
				case null:
					throw new NullPointerException();
				case Object o:
					return o.hashCode();
				case string s:
					return String.instancehelper_hashCode(s);
			}
			return obj.GetHashCode();
		}

		public static object instancehelper_clone(object obj)
		{
			switch (obj)
			{
				case null:
					throw new NullPointerException();
				case Object o:
					return o.clone();
				case Array a:
					return a.Clone();
				case ICloneable c:
					return c.Clone();
			}
			throw new CloneNotSupportedException(obj.GetType().FullName);
		}

		public static void instancehelper_finalize(object obj)
		{
			(obj as Object)?.finalize();
		}

		public static void instancehelper_wait(object obj)
		{
			instancehelper_wait(obj, 0L);
		}

		public static void instancehelper_wait(object obj, long timeout)
		{
			if (obj == null)
			{
				throw new NullPointerException();
			}
			if (timeout < 0)
			{
				throw new IllegalArgumentException("timeout value is negative");
			}
			if (!Monitor.IsEntered(obj))
			{
				throw new IllegalMonitorStateException();
			}
			try
			{
				if (timeout == 0)
				{
					Monitor.Wait(obj);
				}
				else
				{
					// Timeouts above int.MaxValue milliseconds (about 24.8 days) are capped here,
					// unlike Java's Object.wait, which waits the full long timeout.
					Monitor.Wait(obj, TimeSpan.FromMilliseconds(global::System.Math.Min(timeout, int.MaxValue)));
				}
			}
			catch (ThreadInterruptedException)
			{
				throw new InterruptedException();
			}
		}

		public static void instancehelper_wait(object obj, long timeout, int nanos)
		{
			// nanos is not range-checked in this stub; Java throws IllegalArgumentException when
			// nanos is below 0 or above 999999, while here any positive value just adds one
			// millisecond.
			instancehelper_wait(obj, timeout + (nanos > 0 ? 1 : 0));
		}

		public static void instancehelper_notify(object obj)
		{
			if (obj == null)
			{
				throw new NullPointerException();
			}
			if (!Monitor.IsEntered(obj))
			{
				throw new IllegalMonitorStateException();
			}
			Monitor.Pulse(obj);
		}

		public static void instancehelper_notifyAll(object obj)
		{
			if (obj == null)
			{
				throw new NullPointerException();
			}
			if (!Monitor.IsEntered(obj))
			{
				throw new IllegalMonitorStateException();
			}
			Monitor.PulseAll(obj);
		}
	}
}
