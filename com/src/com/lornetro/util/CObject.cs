/*
 * Base object that carries an id, a parent link, a tracer and a timer started at construction. The
 * public constructors funnel into one private constructor, which replaces a null parent with the
 * shared NULLFATHER sentinel. Child constructors take the parent's tracer and, when no id is
 * given, its id too. Every trace overload ends in the six-argument one, which checks the tracer's
 * level filter, fills a CTraceBuffer taken from the tracer and hands it back. Both description
 * forms emit only the Id.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber",
		"com.lornetro.util.IIdentifiable"
	})]
	public class CObject : java.lang.Object, IDescriber, com.lornetro.tracecli.ITraceDescriber, IIdentifiable
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public static void hv()
		{
		}

		// aFather must be non-null, because its tracer is read before the private constructor
		// runs. A parentless object goes through CObject(ITracer, string) instead.
		[LineNumberTable(new byte[]
		{
			159,
			119,
			162,
			145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CObject(CObject aFather, string aId) : this(aFather, aFather.getTracer(), aId)
		{
		}

		[Signature("(Ljava/lang/String;Ljava/lang/Class<*>;)Ljava/lang/String;")]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			105,
			132,
			144,
			110,
			132,
			153
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static string buildObjectId(string aId, java.lang.Class aClass)
		{
			// With an id the result is id_SimpleName_hash, for example conn_Socket_12345, where
			// the hash comes from a newly created Object and not from the arguments. Without an id
			// it is just the simple class name.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(32);
			if (aId != null)
			{
				stringBuilder.append(aId).append('_');
			}
			stringBuilder.append(aClass.getSimpleName());
			if (aId != null)
			{
				stringBuilder.append('_').append(java.lang.Object.instancehelper_hashCode(new java.lang.Object()));
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159,
			63,
			98,
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void trace(string aMethod, string aId, string aValue, string aId2, string aValue2)
		{
			// Level 1 is the default for traces without an explicit level.
			this.trace(aMethod, aId, aValue, aId2, aValue2, 1);
		}

		[LineNumberTable(new byte[]
		{
			159,
			59,
			66,
			144,
			109,
			105,
			132,
			147,
			133,
			149,
			112,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void trace(string aMethod, string aId, string aValue, string aId2, string aValue2, int aLevel)
		{
			// pTracer is used without a null check, so a tracer must be set. Nothing is built when
			// the level filter rejects aLevel.
			if (this.pTracer.traceLevelFilter(aLevel))
			{
				com.lornetro.tracecli.CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName(aMethod);
				// Each pair is added only when its label is non-null. A null value under a
				// non-null label is still passed on.
				if (aId != null)
				{
					ctraceBuffer.appendDescr(aId, new string[]
					{
						aValue
					});
				}
				if (aId2 != null)
				{
					ctraceBuffer.appendDescr(aId2, new string[]
					{
						aValue2
					});
				}
				// popTraceBuffer and pushTraceBuffer bracket every use of the buffer in this
				// method.
				this.pTracer.trace(this, aLevel, ctraceBuffer);
				this.pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			67,
			162,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void trace(string aMethod, string aId, string aValue, int aLevel)
		{
			this.trace(aMethod, aId, aValue, null, null, aLevel);
		}

		[LineNumberTable(new byte[]
		{
			159,
			70,
			130,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void trace(string aMethod, string aId, string aValue)
		{
			this.trace(aMethod, aId, aValue, null, null);
		}

		[LineNumberTable(new byte[]
		{
			159,
			54,
			130,
			123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceEndConstructor()
		{
			// Level 9 trace of the elapsed time since construction. getFormatedDuration stops the
			// timer as a side effect.
			this.trace("<init>", CObject.LIB_DURATION, this.getFormatedDuration(), 9);
		}

		[LineNumberTable(new byte[]
		{
			159,
			73,
			130,
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void trace(string aMethod, int aLevel)
		{
			this.trace(aMethod, null, null, null, null, aLevel);
		}

		[LineNumberTable(new byte[]
		{
			159,
			76,
			162,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void trace(string aMethod)
		{
			this.trace(aMethod, null, null, null, null);
		}

		[LineNumberTable(new byte[]
		{
			159,
			85,
			162,
			104
		})]
		protected internal virtual void setTracer(com.lornetro.tracecli.ITracer aTracer)
		{
			this.pTracer = aTracer;
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			130,
			233,
			159,
			164,
			232,
			160,
			93,
			108,
			108,
			114,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CObject(CObject aFather, com.lornetro.tracecli.ITracer aTracer, string aId)
		{
			// The timer starts before the other fields are set, so their setup counts toward the
			// duration.
			this.pFather = null;
			this.pTraceTimer = new com.lornetro.tracecli.CTraceTimer();
			this.pTraceTimer.start();
			// A null parent becomes the NULLFATHER sentinel, so pFather is non-null after this
			// constructor and hasFather has to test for both cases.
			this.pFather = ((aFather == null) ? CObject.NULLFATHER : aFather);
			this.setTracer(aTracer);
			this.pId = aId;
		}

		[LineNumberTable(new byte[]
		{
			159,
			101,
			162,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual double getDuration()
		{
			// Stops the timer before reading its duration, on every call.
			this.pTraceTimer.stop();
			return this.pTraceTimer.getDuration();
		}

		[LineNumberTable(190)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getFormatedDuration()
		{
			// The DecimalFormat ####.## keeps at most two fraction digits and does not cap integer
			// digits: 1234.567 becomes 1234.57 and 3.5 stays 3.5.
			return CObject.sDurationFormatter.format(this.getDuration());
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			233,
			159,
			177,
			232,
			160,
			80,
			108,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CObject()
		{
			// Used for the NULLFATHER sentinel. The timer is created but not started, the tracer
			// is the CTracerNull instance and the id is empty.
			this.pFather = null;
			this.pTraceTimer = new com.lornetro.tracecli.CTraceTimer();
			this.setTracer(com.lornetro.tracecli.CTracerNull.getInstance());
			this.pId = "";
		}

		[Signature("(Ljava/lang/Class<*>;)Ljava/lang/String;")]
		[LineNumberTable(59)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static string buildObjectId(java.lang.Class aClass)
		{
			return CObject.buildObjectId(null, aClass);
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CObject(com.lornetro.tracecli.ITracer aTracer, string aId) : this(null, aTracer, aId)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			117,
			162,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CObject(string aId) : this(null, com.lornetro.tracecli.CTracerNull.getInstance(), aId)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CObject(CObject aFather) : this(aFather, aFather.getId())
		{
		}

		[LineNumberTable(207)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			// Capacity hint for toStringDescr: 16 plus the id length, so the id abc gives 19.
			return (this.pId == null) ? 16 : (16 + this.pId.Length);
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			66,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Id", this.pId);
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Id", new string[]
			{
				this.pId
			});
			return aTB;
		}

		[LineNumberTable(176)]
		public virtual CObject getFather()
		{
			return this.pFather;
		}

		[LineNumberTable(198)]
		public virtual string getId()
		{
			return this.pId;
		}

		[LineNumberTable(182)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getIdObservable()
		{
			// Delegates to getId, so an override of getId also changes this value.
			return this.getId();
		}

		[LineNumberTable(215)]
		public virtual com.lornetro.tracecli.ITracer getTracer()
		{
			return this.pTracer;
		}

		[LineNumberTable(223)]
		public virtual bool hasFather()
		{
			// False both for null and for the sentinel set by the private constructor.
			return this.pFather != null && this.pFather != CObject.NULLFATHER;
		}

		[LineNumberTable(239)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool hasTracer()
		{
			return this.getTracer() != null;
		}

		[LineNumberTable(248)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool hasTracerOpened()
		{
			// True only when a tracer exists and its call tracing is on.
			return this.hasTracer() && this.getTracer().isTraceCallsOn();
		}

		[LineNumberTable(257)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			203
		})]
		static CObject()
		{
		}

		private const string DURATION_FORMAT = "####.##";

		public const string EMPTY = "";

		public const string LABEL_ID = "Id";

		public const string LIB_DURATION = "duration";

		// Shared parent sentinel, built with the protected no-argument constructor.
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Private)]
		private static CObject NULLFATHER = new CObject();

		protected internal const string NOFATHER = "NOFATHER";

		private static java.text.DecimalFormat sDurationFormatter = new java.text.DecimalFormat("####.##");

		private CObject pFather;

		private string pId;

		protected internal com.lornetro.tracecli.ITracer pTracer;

		protected internal com.lornetro.tracecli.CTraceTimer pTraceTimer;
	}
}
