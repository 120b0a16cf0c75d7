/*
 * Times an interval with System.nanoTime and reports it in milliseconds, either as a double or as
 * a formatted string. start records a tick, and stop stores the elapsed ticks and marks the timer
 * as stopped. A duration is reported only when both a start tick and a stop exist, and otherwise
 * it is 0.
 */
using System;
using java.lang;
using java.text;

namespace com.lornetro.tracecli
{
    public class CTraceTimer : java.lang.Object, ITraceTimer
    {
        private const string DURATION_FORMAT = "######.###";
        internal const string JAVA_VENDOR = "java.vendor";
        internal const string JAVA_VENDOR_SUN = "sun microsystems";
        internal const string JAVA_VERSION = "java.version";
        internal const string JAVA_VERSION_14 = "1.4.";

        private static global::java.text.DecimalFormat sDurationFormatter;
        private long pNbNanoTicks;
        private long pStartNanoTick;
        private bool pStoped;

        static CTraceTimer()
        {
            // The pattern allows up to three fraction digits and drops trailing zeros, so 2.5 ms
            // prints as "2.5".
            CTraceTimer.sDurationFormatter = new global::java.text.DecimalFormat(DURATION_FORMAT);
        }

        public CTraceTimer()
        {
            this.pStoped = false;
            this.reset();
        }

        public virtual void start()
        {
            this.pStartNanoTick = java.lang.System.nanoTime();
        }

        public virtual void stop()
        {
            // If stop runs without a start, this measures from 0. getDuration still returns 0,
            // because isStarted is false.
            this.pNbNanoTicks = java.lang.System.nanoTime() - this.pStartNanoTick;
            this.pStoped = true;
        }

        public virtual string getFormatedDuration()
        {
            double num = this.getDuration();
            try
            {
                return CTraceTimer.sDurationFormatter.format(this.getDuration());
            }
            catch (global::java.lang.Exception exception)
            {
                // On failure the exception message is returned, followed by the raw double value.
                return new StringBuilder().append(exception.getMessage()).append(' ').append(num).toString();
            }
        }

        public virtual void reset()
        {
            // reset leaves pStoped as it is. After reset and start, getDuration therefore returns
            // 0 until stop runs again.
            this.pStartNanoTick = 0L;
            this.pNbNanoTicks = 0L;
        }

        public static CTraceTimer newStartedTimer()
        {
            CTraceTimer cTraceTimer = new CTraceTimer();
            cTraceTimer.reset();
            cTraceTimer.start();
            return cTraceTimer;
        }

        [Obsolete]
        public virtual bool isSunPerfAvailable()
        {
            return true;
        }

        public override string toString()
        {
            string formatedDuration = this.getFormatedDuration();
            return formatedDuration;
        }

        public virtual double getDuration()
        {
            return !this.isAvalable() ? 0.0f : this.calcDuration();
        }

        private double calcDuration()
        {
            // For example, 2,500,000 ns gives 2.5 ms.
            return this.pNbNanoTicks / 1000000.0;
        }

        public virtual bool isStarted()
        {
            // A start tick of exactly 0 counts as never started.
            return this.pStartNanoTick != 0L;
        }

        private bool isStoped()
        {
            return this.pStoped;
        }

        private bool isAvalable()
        {
            return this.isStarted() && this.isStoped();
        }
    }
}
