/*
 * Supplies fixed default connection settings through one shared instance, which the static
 * constructor creates and getInstance returns. Each getter returns a constant. The two description
 * methods write six named values, each preceded by a count of 6, into a StringBuilder or a trace
 * buffer. toStringDescr sizes its builder with getLengthOfDescr and fills it through addDescrInSB.
 */
using IKVM.Attributes;

using System;

using com.lornetro.tracecli;
using com.lornetro.util;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.x3.comm.protocol.IConnConfig" })]
	public class CConnConfigDefault : java.lang.Object, IConnConfig
	{
		// Assigned in the static constructor, which runs before getInstance can be called.
		private static IConnConfig sConnConfig;
		
		[LineNumberTable(20)]
		internal static IConnConfig getInstance()
		{
			return sConnConfig;
		}
		
		[LineNumberTable(119)]
		public virtual float getSleepDurationMini()
		{
			return 0.2f;
		}
		
		[LineNumberTable(130)]
		public virtual float getSleepDurationNoSeg()
		{
			return 1f;
		}
		
		[LineNumberTable(140)]
		public virtual float getSleepDurationOnErr()
		{
			return 5f;
		}
		
		[LineNumberTable(109)]
		public virtual int getReadSegDuration()
		{
			return 60000;
		}
		
		[LineNumberTable(99)]
		public virtual int getNbToleratedLengthErr()
		{
			return 120;
		}
		
		[LineNumberTable(89)]
		public virtual int getMaxCycleAcceptedLengthErr()
		{
			return 10;
		}
		
		[LineNumberTable(78)]
		public virtual int getLengthOfDescr()
		{
			// Only the starting capacity of the builder in toStringDescr; a longer description
			// still fits because the builder grows.
			return 128;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 130, 141, 104, 43, 134, 104, 43, 134, 104, 43, 166, 104, 43, 166, 104, 43, 134, 104, 43, 134 })]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			// The leading count must equal the number of pairs that follow, so adding a parameter
			// means changing 6 here and in addDescrInTB.
			CStringFacilities.addInStringDescr(aSB, "CConnConfigDefault: NbParams", 6);
			// Float values go through String.valueOf, so 0.2f is written as "0.2".
			CStringFacilities.addInStringDescr(aSB, "SleepDurationMini", java.lang.String.valueOf(getSleepDurationMini()));
			CStringFacilities.addInStringDescr(aSB, "SleepDurationNoSeg", java.lang.String.valueOf(getSleepDurationNoSeg()));
			CStringFacilities.addInStringDescr(aSB, "SleepDurationOnErr", java.lang.String.valueOf(getSleepDurationOnErr()));
			CStringFacilities.addInStringDescr(aSB, "ReadSegDuration", java.lang.String.valueOf(getReadSegDuration()));
			CStringFacilities.addInStringDescr(aSB, "NbToleratedLengthErr", java.lang.String.valueOf(getNbToleratedLengthErr()));
			CStringFacilities.addInStringDescr(aSB, "MaxCycleAcceptedLengthErr", java.lang.String.valueOf(getMaxCycleAcceptedLengthErr()));
			// Returns the caller's builder so further appends can be chained.
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(12)]
		public CConnConfigDefault()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 130, 142, 127, 2, 127, 2, 159, 2, 159, 2, 127, 2, 127, 2 })]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Writes the same six pairs as addDescrInSB, so the two outputs must be kept in step.
			aTB.appendDescr("CConnConfigDefault: NbParams", 6);
			// appendDescr takes its values as an array, so each value is wrapped in a one-element
			// array.
			aTB.appendDescr("SleepDurationMini", new string[] { java.lang.String.valueOf(getSleepDurationMini()) });
			aTB.appendDescr("SleepDurationNoSeg", new string[] { java.lang.String.valueOf(getSleepDurationNoSeg()) });
			aTB.appendDescr("SleepDurationOnErr", new string[] { java.lang.String.valueOf(getSleepDurationOnErr()) });
			aTB.appendDescr("ReadSegDuration", new string[] { java.lang.String.valueOf(getReadSegDuration()) });
			aTB.appendDescr("NbToleratedLengthErr", new string[] { java.lang.String.valueOf(getNbToleratedLengthErr()) });
			aTB.appendDescr("MaxCycleAcceptedLengthErr", new string[] { java.lang.String.valueOf(getMaxCycleAcceptedLengthErr()) });
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(150)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
		
		[LineNumberTable(156)]
		public virtual int getConfigProtocolNum()
		{
			// Not part of either description, so it does not count toward the six parameters.
			return 0;
		}
		
		[LineNumberTable(14)]
		static CConnConfigDefault()
		{
			sConnConfig = new CConnConfigDefault();
		}
		
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ii()
		{
		}
	}
}
