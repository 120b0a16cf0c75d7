/*
 * Splits a duration, a Float count of milliseconds, into a whole-millisecond part and a nanosecond
 * remainder once at construction. Each sleep call then blocks the current thread for that time.
 * The usage string, the duration and both parts are written the same way into either a
 * StringBuilder or a trace buffer to describe the sleeper.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

using java.lang;

using com.lornetro.util;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{

  [Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
  public class CConnSleeper : Object, IDescriber, ITraceDescriber
  {
    
    // Number of nanoseconds in one millisecond; it scales the fractional part of the duration.
    private const int NANO_TO_MILLI = 1000000;
    
    
    [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
    private Float pDuration;
    
    [Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
    private string pUsage;
    
    // Whole milliseconds of pDuration, truncated toward zero by longValue.
    private long pMilliseconds;
    
    private int pNanoseconds;
    
    [LineNumberTable(new byte[]
    {
      159, 137, 162, 105, 104, 104, 106
    })]
    internal CConnSleeper(Float aDuration, string aUsage)
    {
      
      this.pDuration = aDuration;
      this.pUsage = aUsage;
      init(aDuration);
    }

    [LineNumberTable(new byte[]
    {
      159, 133, 66, 114, 119, 114, 114
    })]
    public virtual StringBuilder addDescrInSB(StringBuilder aSB)
    {
      CStringFacilities.addInStringDescr(aSB, "SleeperUsage", this.pUsage);
      CStringFacilities.addInStringDescr(aSB, "SleaperDuration", getDuration().toString());
      CStringFacilities.addInStringDescr(aSB, "Milliseconds", getMilliseconds());
      CStringFacilities.addInStringDescr(aSB, "Nanoseconds", getNanoseconds());
      return aSB;
    }

    [LineNumberTable(new byte[]
    {
      159, 115, 130, 124, 127, 2, 115, 115
    })]
    public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
    {
      aTB.appendDescr("SleeperUsage", new string[] { this.pUsage });
      aTB.appendDescr("SleaperDuration", new string[] { getDuration().toString() });
      aTB.appendDescr("Milliseconds", getMilliseconds());
      aTB.appendDescr("Nanoseconds", getNanoseconds());
      return aTB;
    }

    [LineNumberTable(new byte[]
    {
      159, 121, 98, 191, 10, 3, 162
    })]
    internal virtual void sleep()
    {
      try
      {
        // Java's Thread.sleep takes an extra nanosecond count from 0 to 999999 on top of the
        // milliseconds.
        Thread.sleep(getMilliseconds(), getNanoseconds());
      }
      catch (global::System.Exception ex)
      {
        // Any Java exception, such as an interruption, is swallowed and sleep just returns. Only
        // exceptions with no Java mapping propagate.
        if (ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
        {
          throw;
        }
      }
    }

    [LineNumberTable(new byte[]
    {
      159, 123, 66, 109, 127, 3
    })]
    private void init(Float aDuration)
    {
      this.pMilliseconds = aDuration.longValue();
      // Example: a duration of 2.75 gives 2 milliseconds and (2.75 - 2) * 1000000 = 750000
      // nanoseconds. The int cast drops any fraction of a nanosecond.
      this.pNanoseconds = (int)((aDuration.floatValue() - this.pMilliseconds) * NANO_TO_MILLI);
    }

    [LineNumberTable(47)]
    internal virtual Float getDuration()
    {
      return this.pDuration;
    }

    [LineNumberTable(62)]
    internal virtual long getMilliseconds()
    {
      return this.pMilliseconds;
    }

    [LineNumberTable(69)]
    internal virtual int getNanoseconds()
    {
      return this.pNanoseconds;
    }

    [LineNumberTable(55)]
    public virtual int getLengthOfDescr()
    {
      // Used as the initial StringBuilder capacity in toStringDescr; longer descriptions still fit
      // because the builder grows.
      return 64;
    }

    [LineNumberTable(98)]
    public virtual string toStringDescr()
    {
      return addDescrInSB((new StringBuilder(getLengthOfDescr()))).toString();
    }
  }
}
