/*
 * Runs construct() on a daemon thread that the constructor creates and start() launches, stores
 * the result, then schedules finished() on the Swing event thread with invokeLater. ThreadVar
 * holds that thread under its own lock. It is cleared when construct ends or interrupt is called,
 * and get() joins until then before returning the stored result. The result is read and written
 * under the worker's lock because it passes from the worker thread to other threads.
 */
namespace com.lornetro.gui
{
	using System.Runtime.CompilerServices;

	public abstract class CSwingWorker : java.lang.Object
	{
		private object @value;
		
		private ThreadVar threadVar;
		
		private const System.String THREAD_NAME_PREFIXE = "X3_SwingWorker_";
		
        /// <summary>
        /// Locked on this worker, paired with getValue, so a value written on the worker thread is
        /// seen by readers on other threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
		private  void  setValue(System.Object @x)
		{
			@value = x;
		}
		
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal virtual object getValue()
		{
			return @value;
		}
		
		/// <summary>
		/// Clearing the thread makes later get calls return the current value at once and later
		/// start calls do nothing.
		/// </summary>
		public virtual void  interrupt()
		{
			java.lang.Thread t = threadVar.get();
            if (t != null)
            {
                t.interrupt();
            }
            threadVar.clear();
		}
		
        /// <summary>
        /// Each pass re-reads the thread and returns the stored value once it has been cleared. If
        /// the waiting thread is interrupted, its interrupt flag is set again and null is returned.
        /// </summary>
        public virtual object get()
        {
			for (; ; )
			{
				java.lang.Thread t = threadVar.get();
                if (t == null)
                {
                    return getValue();
                }
                try
                {
                    t.join();
                }
                catch (java.lang.InterruptedException)
                {
                    java.lang.Thread.currentThread().interrupt(); // propagate
                    return null;
                }
			}
		}
		
		public abstract object construct();
		
		
		public virtual void  finished()
		{
		}
		
		public CSwingWorker()
		{
			// The construct runnable holds the finished runnable and schedules it only after
			// construct returns.
			java.lang.Runnable doFinished = new FinishedRunnable(this);
			java.lang.Runnable doConstruct = new ConstructRunnable(this, doFinished);
			java.lang.Thread t = new java.lang.Thread(doConstruct);
			// Daemon, so a running worker does not keep the JVM alive.
			t.setDaemon(true);
			t.setName("X3_SwingWorker_" + java.lang.System.nanoTime());
			threadVar = new ThreadVar(t);
		}
		
		public virtual void  start()
		{
			java.lang.Thread t = threadVar.get();
			if (t != null)
			{
				t.start();
			}
		}
		
		internal class FinishedRunnable : java.lang.Object, java.lang.Runnable
        {
            internal readonly CSwingWorker worker;

            internal FinishedRunnable(CSwingWorker worker)
            {
                this.worker = worker;
            }

            public virtual void run()
            {
                worker.finished();
            }
        }

        internal class ConstructRunnable : java.lang.Object, java.lang.Runnable
        {
            internal readonly java.lang.Runnable doFinished;

            internal readonly CSwingWorker worker;

            internal ConstructRunnable(CSwingWorker worker, java.lang.Runnable doFinished)
            {
                this.worker = worker;
                this.doFinished = doFinished;
            }

            public virtual void run()
            {
                // If construct throws, finally still clears the thread so get stops waiting. The
                // exception then leaves run before invokeLater, so finished is not scheduled and
                // the value stays unchanged.
                try
                {
                    worker.setValue(worker.construct());
                }
                finally
                {
                    worker.threadVar.clear();
                }
                // Runs finished on the event thread only after the value is stored and the thread
                // cleared.
                javax.swing.SwingUtilities.invokeLater(doFinished);
            }
        }

		internal class ThreadVar : java.lang.Object
        {
            private java.lang.Thread thread;

            [MethodImpl(MethodImplOptions.Synchronized)]
            internal virtual java.lang.Thread get()
            {
                return thread;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            internal virtual void clear()
            {
                thread = null;
            }

            internal ThreadVar(java.lang.Thread t)
            {
                thread = t;
            }
        }
	}
}
