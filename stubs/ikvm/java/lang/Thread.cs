// Stand-in for java.lang.Thread, ThreadLocal and ThreadGroup over System.Threading: Java threads
// run run() on a .NET thread, report uncaught exceptions instead of ending the process, and keep
// Java's interrupt flag.
using System;
using System.Collections.Generic;
using System.Threading;

namespace java.lang
{
	public class Thread : Object, Runnable
	{
		public const int MIN_PRIORITY = 1;
		public const int NORM_PRIORITY = 5;
		public const int MAX_PRIORITY = 10;

		private static readonly List<Thread> live = new List<Thread>();
		private static int counter;
		private static long ids;
		[ThreadStatic]
		private static Thread current;
		private static UncaughtExceptionHandler defaultHandler;

		private readonly Runnable target;
		private readonly ThreadGroup group;
		private readonly long id = Interlocked.Increment(ref ids);
		private string name;
		private bool daemon;
		private int priority = NORM_PRIORITY;
		private volatile bool interruptFlag;
		private volatile bool started;
		private global::System.Threading.Thread native;
		private UncaughtExceptionHandler handler;
		private ClassLoader contextClassLoader;

		public Thread()
			: this(null, null, null)
		{
		}

		public Thread(Runnable target)
			: this(null, target, null)
		{
		}

		public Thread(string name)
			: this(null, null, name)
		{
		}

		public Thread(Runnable target, string name)
			: this(null, target, name)
		{
		}

		public Thread(ThreadGroup group, Runnable target)
			: this(group, target, null)
		{
		}

		public Thread(ThreadGroup group, string name)
			: this(group, null, name)
		{
		}

		public Thread(ThreadGroup group, Runnable target, string name)
			: this(group, target, name, 0L)
		{
		}

		/// <summary>
		/// stackSize is ignored here, and unnamed threads are numbered from Thread-1, where Java
		/// starts at Thread-0.
		/// </summary>
		public Thread(ThreadGroup group, Runnable target, string name, long stackSize)
		{
			this.target = target;
			this.name = name ?? "Thread-" + Interlocked.Increment(ref counter);
			Thread parent = current;
			this.group = group ?? parent?.group ?? ThreadGroup.Main;
			if (parent != null)
			{
				daemon = parent.daemon;
				priority = parent.priority;
				contextClassLoader = parent.contextClassLoader;
			}
		}

		// The Java thread of a .NET thread that Java code did not start (the main thread, pools).
		private Thread(global::System.Threading.Thread native)
		{
			this.native = native;
			name = native.Name ?? (native.ManagedThreadId == 1 ? "main" : "Thread-" + Interlocked.Increment(ref counter));
			daemon = native.IsBackground;
			group = ThreadGroup.Main;
			started = true;
		}

		public static Thread currentThread()
		{
			return current ?? (current = new Thread(global::System.Threading.Thread.CurrentThread));
		}

		public virtual void run()
		{
			target?.run();
		}

		public virtual void start()
		{
			lock (this)
			{
				if (started)
				{
					throw new IllegalThreadStateException();
				}
				started = true;
				native = new global::System.Threading.Thread(Body);
				native.IsBackground = daemon;
				native.Name = name;
				native.Priority = NativePriority(priority);
			}
			lock (live)
			{
				live.Add(this);
			}
			native.Start();
		}

		private void Body()
		{
			current = this;
			try
			{
				run();
			}
			catch (global::System.Exception e)
			{
				Throwable t = (Throwable)IKVM.Runtime.ByteCodeHelper.Map(e);
				try
				{
					// With neither a handler of its own nor a default set, the thread's group is
					// never asked, unlike Java, which falls back to the group's uncaughtException,
					// so an overriding ThreadGroup subclass is not called.
					UncaughtExceptionHandler h = getUncaughtExceptionHandler();
					if (h != null)
					{
						h.uncaughtException(this, t);
					}
					else
					{
						System.err.print("Exception in thread \"" + name + "\" ");
						Throwable.instancehelper_printStackTrace(t);
					}
				}
				catch (global::System.Exception)
				{
				}
			}
			finally
			{
				lock (live)
				{
					live.Remove(this);
				}
				lock (this)
				{
					Monitor.PulseAll(this);
				}
			}
		}

		private static ThreadPriority NativePriority(int p)
		{
			if (p <= 2) return ThreadPriority.Lowest;
			if (p <= 4) return ThreadPriority.BelowNormal;
			if (p <= 6) return ThreadPriority.Normal;
			if (p <= 8) return ThreadPriority.AboveNormal;
			return ThreadPriority.Highest;
		}

		public static void sleep(long millis)
		{
			if (millis < 0)
			{
				throw new IllegalArgumentException("timeout value is negative");
			}
			Thread t = currentThread();
			if (t.interruptFlag)
			{
				t.interruptFlag = false;
				throw new InterruptedException("sleep interrupted");
			}
			try
			{
				global::System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(global::System.Math.Min(millis, int.MaxValue)));
			}
			catch (ThreadInterruptedException)
			{
				t.interruptFlag = false;
				throw new InterruptedException("sleep interrupted");
			}
		}

		public static void sleep(long millis, int nanos)
		{
			// Only nanos of 500000 or more add a millisecond, so sleep(0, 1) does not sleep, where
			// Java sleeps one millisecond; nanos are not range-checked as Java does.
			sleep(millis + (nanos >= 500000 ? 1 : 0));
		}

		public static void yield()
		{
			global::System.Threading.Thread.Yield();
		}

		public static bool interrupted()
		{
			Thread t = currentThread();
			bool was = t.interruptFlag;
			t.interruptFlag = false;
			return was;
		}

		public static bool holdsLock(object obj)
		{
			if (obj == null)
			{
				throw new NullPointerException();
			}
			return Monitor.IsEntered(obj);
		}

		public static int activeCount()
		{
			lock (live)
			{
				// Counts every started thread still running plus one for the caller, across all
				// groups, where Java counts the caller's group only.
				return live.Count + 1;
			}
		}

		public static int enumerate(Thread[] tarray)
		{
			List<Thread> all = new List<Thread>();
			Thread self = currentThread();
			lock (live)
			{
				all.AddRange(live);
			}
			if (!all.Contains(self))
			{
				all.Insert(0, self);
			}
			int n = global::System.Math.Min(all.Count, tarray.Length);
			all.CopyTo(0, tarray, 0, n);
			return n;
		}

		public static void dumpStack()
		{
			Throwable.instancehelper_printStackTrace(new Exception("Stack trace"));
		}

		public virtual void interrupt()
		{
			interruptFlag = true;
			global::System.Threading.Thread n = native;
			if (n != null && n != global::System.Threading.Thread.CurrentThread && n.IsAlive)
			{
				n.Interrupt();
			}
		}

		public virtual bool isInterrupted() => interruptFlag;

		public bool isAlive()
		{
			global::System.Threading.Thread n = native;
			return n != null && n.IsAlive;
		}

		public void join()
		{
			join(0);
		}

		public void join(long millis)
		{
			if (millis < 0)
			{
				throw new IllegalArgumentException("timeout value is negative");
			}
			global::System.Threading.Thread n = native;
			if (n == null)
			{
				return;
			}
			try
			{
				if (millis == 0)
				{
					n.Join();
				}
				else
				{
					n.Join(TimeSpan.FromMilliseconds(global::System.Math.Min(millis, int.MaxValue)));
				}
			}
			catch (ThreadInterruptedException)
			{
				currentThread().interruptFlag = false;
				throw new InterruptedException();
			}
		}

		public void join(long millis, int nanos)
		{
			join(millis + (nanos > 0 ? 1 : 0));
		}

		public void setDaemon(bool on)
		{
			if (isAlive())
			{
				throw new IllegalThreadStateException();
			}
			daemon = on;
		}

		public bool isDaemon() => daemon;

		public void setName(string name)
		{
			if (name == null)
			{
				throw new NullPointerException("name cannot be null");
			}
			this.name = name;
		}

		public string getName() => name;

		public long getId() => id;

		public void setPriority(int newPriority)
		{
			// The value is not clamped to the group's maximum priority, which Java applies.
			if (newPriority < MIN_PRIORITY || newPriority > MAX_PRIORITY)
			{
				throw new IllegalArgumentException();
			}
			priority = newPriority;
			global::System.Threading.Thread n = native;
			if (n != null && n.IsAlive)
			{
				n.Priority = NativePriority(newPriority);
			}
		}

		public int getPriority() => priority;

		public ThreadGroup getThreadGroup() => isAlive() || !started ? group : null;

		public ClassLoader getContextClassLoader() => contextClassLoader ?? ClassLoader.getSystemClassLoader();

		public void setContextClassLoader(ClassLoader cl)
		{
			contextClassLoader = cl;
		}

		public virtual StackTraceElement[] getStackTrace()
		{
			// Another thread's stack is always empty here, where Java returns its frames.
			return this == currentThread() ? Throwable.instancehelper_getStackTrace(new Exception()) : new StackTraceElement[0];
		}

		public State getState()
		{
			global::System.Threading.Thread n = native;
			if (!started || n == null)
			{
				return State.NEW;
			}
			global::System.Threading.ThreadState s = n.ThreadState;
			if ((s & global::System.Threading.ThreadState.Stopped) != 0 || (s & global::System.Threading.ThreadState.Aborted) != 0)
			{
				return State.TERMINATED;
			}
			if ((s & global::System.Threading.ThreadState.Unstarted) != 0)
			{
				return State.NEW;
			}
			// Every waiting, sleeping, joining or lock-blocked thread reads as TIMED_WAITING;
			// BLOCKED and WAITING are never returned, unlike Java.
			if ((s & global::System.Threading.ThreadState.WaitSleepJoin) != 0)
			{
				return State.TIMED_WAITING;
			}
			return State.RUNNABLE;
		}

		public UncaughtExceptionHandler getUncaughtExceptionHandler() => handler ?? defaultHandler;

		public void setUncaughtExceptionHandler(UncaughtExceptionHandler eh)
		{
			handler = eh;
		}

		public static UncaughtExceptionHandler getDefaultUncaughtExceptionHandler() => defaultHandler;

		public static void setDefaultUncaughtExceptionHandler(UncaughtExceptionHandler eh)
		{
			defaultHandler = eh;
		}

		public override string toString()
		{
			return "Thread[" + name + "," + priority + "," + (group == null ? "" : group.getName()) + "]";
		}

		public interface UncaughtExceptionHandler
		{
			void uncaughtException(Thread t, global::System.Exception e);
		}

		[Serializable]
		public sealed class State : Enum
		{
			public static readonly State NEW = new State("NEW", 0);
			public static readonly State RUNNABLE = new State("RUNNABLE", 1);
			public static readonly State BLOCKED = new State("BLOCKED", 2);
			public static readonly State WAITING = new State("WAITING", 3);
			public static readonly State TIMED_WAITING = new State("TIMED_WAITING", 4);
			public static readonly State TERMINATED = new State("TERMINATED", 5);

			private State(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			public static State[] values() => new[] { NEW, RUNNABLE, BLOCKED, WAITING, TIMED_WAITING, TERMINATED };

			public static State valueOf(string name) => (State)Enum.valueOf(Class.forType(typeof(State)), name);
		}
	}

	public class ThreadGroup : Object, Thread.UncaughtExceptionHandler
	{
		internal static readonly ThreadGroup Main = new ThreadGroup(null, "main");

		private readonly ThreadGroup parent;
		private readonly string name;
		private int maxPriority = Thread.MAX_PRIORITY;
		private bool daemon;

		public ThreadGroup(string name)
			: this(Thread.currentThread().getThreadGroup(), name)
		{
		}

		public ThreadGroup(ThreadGroup parent, string name)
		{
			this.parent = parent;
			this.name = name;
		}

		public string getName() => name;

		public ThreadGroup getParent() => parent;

		public int getMaxPriority() => maxPriority;

		public void setMaxPriority(int pri)
		{
			// Any value is stored, where Java leaves the maximum unchanged for values outside 1 to
			// 10.
			maxPriority = pri;
		}

		public bool isDaemon() => daemon;

		public void setDaemon(bool daemon)
		{
			this.daemon = daemon;
		}

		public virtual void uncaughtException(Thread t, global::System.Exception e)
		{
			if (parent != null)
			{
				parent.uncaughtException(t, e);
				return;
			}
			System.err.print("Exception in thread \"" + t.getName() + "\" ");
			Throwable.instancehelper_printStackTrace(e);
		}

		public override string toString() => GetType().FullName + "[name=" + name + ",maxpri=" + maxPriority + "]";
	}

	public class ThreadLocal : Object
	{
		private readonly global::System.Threading.ThreadLocal<Holder> values;

		private sealed class Holder
		{
			internal object Value;
		}

		public ThreadLocal()
		{
			values = new global::System.Threading.ThreadLocal<Holder>();
		}

		protected virtual object initialValue() => null;

		public virtual object get()
		{
			Holder h = values.Value;
			if (h == null)
			{
				h = new Holder { Value = initialValue() };
				values.Value = h;
			}
			return h.Value;
		}

		public virtual void set(object value)
		{
			Holder h = values.Value;
			if (h == null)
			{
				values.Value = new Holder { Value = value };
			}
			else
			{
				h.Value = value;
			}
		}

		public virtual void remove()
		{
			values.Value = null;
		}
	}

	/// <summary>
	/// Values are not copied into threads started later, unlike Java's InheritableThreadLocal,
	/// which hands the parent's values to each child thread.
	/// </summary>
	public class InheritableThreadLocal : ThreadLocal
	{
	}
}
