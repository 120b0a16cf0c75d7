/*
 * Hands out script engines made by a CXJsScriptFactory, in one of two modes fixed at construction
 * from the factory. In multithreaded mode one engine is created on demand and shared: get returns
 * it without removing it, and free stores an engine only if the pool is empty. Otherwise get takes
 * an idle engine, creates new ones until capacity is reached, then blocks until free returns one.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;

namespace com.lornetro.scripting
{
	public class CXJsScriptEnginePool : Object
	{
		private const int DEFAULT_SIZE = 10;

		private LinkedList pool;

		/// <summary>
		/// Engines created in single-threaded mode; never decremented, so capacity caps total
		/// creations.
		/// </summary>
		private int engines;

		private int capacity;

		private CXJsScriptFactory factory;

		private bool isMultithreaded;

		public CXJsScriptEnginePool(CXJsScriptFactory factory, int capacity)
		{
			this.pool = new LinkedList();
			this.engines = 0;
			this.capacity = 0;
			this.isMultithreaded = false;
			this.factory = factory;
			this.capacity = capacity;
			this.isMultithreaded = factory.isMultiThreaded();
		}

		public virtual bool isMultithreadingSupported()
		{
			return this.isMultithreaded;
		}

		public virtual void waiting()
		{
			try
			{
				Object.instancehelper_wait(this);
			}
			catch (InterruptedException)
			{
			}
		}

		public CXJsScriptEnginePool(CXJsScriptFactory factory)
			: this(factory, DEFAULT_SIZE)
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void free(CXJsEngine eng)
		{
			if (!this.isMultithreaded || this.pool.isEmpty())
			{
				this.pool.add(eng);
			}
			Object.instancehelper_notifyAll(this);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual CXJsEngine get()
		{
			if (this.isMultithreadingSupported())
			{
				if (this.pool.isEmpty())
				{
					this.pool.add(this.factory.getScriptEngine());
				}
				return (CXJsEngine)this.pool.getFirst();
			}
			if (!this.pool.isEmpty())
			{
				return (CXJsEngine)this.pool.removeFirst();
			}
			if (this.engines < this.capacity)
			{
				this.engines++;
				return this.factory.getScriptEngine();
			}
			// Loops because free wakes every waiter and another thread may take the returned
			// engine first.
			while (this.pool.isEmpty())
			{
				this.waiting();
			}
			return (CXJsEngine)this.pool.removeFirst();
		}
	}
}
