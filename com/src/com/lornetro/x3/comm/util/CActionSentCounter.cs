/*
 * Counts actions for the whole process through one shared instance, which the static constructor
 * creates and every static entry point calls into. Each add raises a running total and a count for
 * the current one-second window, and keeps the largest window count seen. putInfos copies the
 * total, elapsed seconds, average rate, current-window count and peak into an IActionsInfos. raz
 * resets every counter and restarts both clocks.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using ikvm.lang;
using java.lang;

namespace com.lornetro.x3.comm.util
{
    public class CActionSentCounter : Object
    {
        /// <summary>
        /// The shared instance that every static method dereferences; the static constructor
        /// assigns it before any static member can run.
        /// </summary>
        private static CActionSentCounter sActionSentCounter;

        private long pNbAction;

        /// <summary>
        /// Number of add calls counted in the window that began at pStartLastSec.
        /// </summary>
        private long pNbActionLastSec;

        private long pPeakOfNbActionsInSec;

        /// <summary>
        /// Start of the current one-second window, in milliseconds from currentTimeMillis.
        /// </summary>
        private long pStartLastSec;

        /// <summary>
        /// Start of the whole measurement, in milliseconds; getDuration measures from here.
        /// </summary>
        private long pStartTime;

        [LineNumberTable(new byte[] {159, 122, 130, 106})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addOne()
        {
            // Counts one action, so the total and the window count each grow by one.
            add(1);
            return;
        }

        [LineNumberTable(new byte[]
        {
            159, 115, 130, 109, 109, 109, 109, 111
        })]
        [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
        private void putInfos(IActionsInfos aActionsInfos)
        {
            // Runs under the instance lock, which add and getNb also take, so no add can land
            // between the five reads and the values describe one moment.
            aActionsInfos.setNbActions(getNb());
            aActionsInfos.setDurationSecs(getDurationSecs());
            aActionsInfos.setNbActionsPerSec(getNbActionsPerSec());
            aActionsInfos.setNbActionsLastSec(getNbActionsLastSec());
            aActionsInfos.setPeakNbActionsInSec(getPeakOfNbActionsInSec());
            return;
        }

        [LineNumberTable(121)]
        [MethodImpl(MethodImplOptions.Synchronized)]
        private long getNb()
        {
            return pNbAction;
        }

        [LineNumberTable(30)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long getNbAction()
        {
            return sActionSentCounter.getNb();
        }

        [LineNumberTable(new byte[]
        {
            159, 107, 130, 105, 108, 109, 105, 105
        })]
        [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
        private void raz()
        {
            pNbAction = 0L;
            // Both clocks take the same instant, so the first window and the total duration start
            // together.
            pStartTime = java.lang.System.currentTimeMillis();
            pStartLastSec = pStartTime;
            pNbActionLastSec = 0L;
            pPeakOfNbActionsInSec = 0L;
        }

        [LineNumberTable(new byte[]
        {
            159, 126, 130, 112, 103, 113, 105, 138, 
            112, 111, 141
        })]
        [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
        private void add(int aNb)
        {
            // The total grows by aNb, but the window count grows by one per call. Windows are
            // fixed, not sliding. A call more than 1000 ms after the window start opens a new
            // window that counts this call as 1. Otherwise the window count grows and may raise
            // the peak. For example, with a window starting at t=0, calls at 400 and 900 leave a
            // count of 2, and a call at 1001 restarts it at 1.
            pNbAction += aNb;
            var currentTimeMillis = java.lang.System.currentTimeMillis();
            if (currentTimeMillis - pStartLastSec > 1000L)
            {
                pNbActionLastSec = 1L;
                pStartLastSec = currentTimeMillis;
            }
            else
            {
                pNbActionLastSec++;
                if (pNbActionLastSec > pPeakOfNbActionsInSec) pPeakOfNbActionsInSec = pNbActionLastSec;
            }
        }

        [LineNumberTable(96)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long getDuration()
        {
            return java.lang.System.currentTimeMillis() - pStartTime;
        }

        [LineNumberTable(103)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int getDurationSecs()
        {
            // Integer division truncates to whole seconds, so 2999 ms gives 2.
            return new Long(getDuration() / 1000L).intValue();
        }

        [LineNumberTable(128)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long getNbActionsPerSec()
        {
            var nb = getNb();
            var durationSecs = getDurationSecs();
            long result;
            // Before a full second has passed, the total comes back negated, so 5 actions gives
            // -5. After that it is integer division, so 250 actions over 10 s gives 25.
            if (durationSecs == 0L)
                result = -nb;
            else
                result = nb / durationSecs;

            return result;
        }

        [LineNumberTable(89)]
        private long getNbActionsLastSec()
        {
            return pNbActionLastSec;
        }

        [LineNumberTable(135)]
        private long getPeakOfNbActionsInSec()
        {
            return pPeakOfNbActionsInSec;
        }

        [LineNumberTable(new byte[]
        {
            159, 128, 130, 105, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CActionSentCounter()
        {
            // Starts the clocks at construction, so the duration counts from when the shared
            // instance is created.
            raz();
        }

        [LineNumberTable(new byte[]
        {
            159, 138, 66, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void addOneAction()
        {
            sActionSentCounter.addOne();
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 162, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void putActionsInfos(IActionsInfos aActionsInfos)
        {
            sActionSentCounter.putInfos(aActionsInfos);
        }

        [LineNumberTable(38)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string getNbActionToLog(int aSize)
        {
            // The current total as a decimal string, passed with the width aSize to
            // CStringFacilities.alignStringToRight.
            return CStringFacilities.alignStringToRight(java.lang.String.valueOf(getNbAction()), aSize);
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 98, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void razCounters()
        {
            sActionSentCounter.raz();
        }

        [LineNumberTable(10)]
        static CActionSentCounter()
        {
            sActionSentCounter = new CActionSentCounter();
        }
    }
}
