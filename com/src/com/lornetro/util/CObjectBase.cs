/*
 * Extends CObject so each object also carries a logger (IFormatedLog) and a resource set
 * (CResources). There are two ways to build one. The tracer-based constructors take the logger and
 * resources directly. The father-based constructors copy the father's logger and resources at
 * construction time, so a tree of objects starts with one shared logger. A later setLogger or
 * setResources changes only the object it is called on, never its children.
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
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CObjectBase : CObject, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void __n3f1040d18b54b1c2cd1e4b5e()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void hw()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<*>;)Ljava/lang/String;")]
		[LineNumberTable(39)]
		protected internal static string buildObjectBaseId(string aId, global::java.lang.Class aClass)
		{
			return CObject.buildObjectId(aId, aClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 235, 43, 232,
			69, 232, 81, 109, 109
		})]
		public CObjectBase(CObjectBase aFather, string aId)
			: base(aFather, aId)
		{
			// aFather must be non-null, because its getters are called just below.
			this.pLogger = null;
			this.pResources = null;
			// Only the references are copied, once. Replacing the father's logger or resources
			// afterwards does not reach this object.
			this.pLogger = aFather.getLogger();
			this.pResources = aFather.getResources();
		}

		[HideFromJava]
		static CObjectBase()
		{
			CObject.hv();
		}

		[LineNumberTable(130)]
		public virtual IFormatedLog getLogger()
		{
			return this.pLogger;
		}

		[LineNumberTable(138)]
		public virtual CResources getResources()
		{
			return this.pResources;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 98, 236, 16, 232,
			69, 232, 108, 104, 104
		})]
		public CObjectBase(com.lornetro.tracecli.ITracer aTracer, IFormatedLog aLogger, CResources aResources, string aId)
			: base(aTracer, aId)
		{
			this.pLogger = null;
			this.pResources = null;
			this.pLogger = aLogger;
			this.pResources = aResources;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Class<*>;)Ljava/lang/String;")]
		[LineNumberTable(30)]
		protected internal static string buildObjectBaseId(global::java.lang.Class aClass)
		{
			return CObjectBase.buildObjectBaseId(null, aClass);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 112
		})]
		public CObjectBase(CObjectBase aFather)
			: this(aFather, aFather.getId())
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 66, 109
		})]
		public CObjectBase(com.lornetro.tracecli.ITracer aTracer, IFormatedLog aLogger, string aId)
			: this(aTracer, aLogger, null, aId)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 162, 105
		})]
		public override global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 98, 105
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			// Adds nothing beyond the CObject trace description. It returns the same buffer so
			// that calls can be chained.
			base.addDescrInTB(aTB);
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(122)]
		public virtual CObjectBase getFatherBase()
		{
			return (CObjectBase)base.getFather();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(146)]
		public virtual bool hasLogger()
		{
			// Goes through the virtual getter, so a subclass overriding getLogger decides the
			// answer.
			return this.getLogger() != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(153)]
		public virtual bool hasResources()
		{
			return this.getResources() != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 102, 98, 104
		})]
		protected internal virtual void setLogger(IFormatedLog aLogger)
		{
			this.pLogger = aLogger;
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 98, 104
		})]
		public virtual void setResources(CResources aResources)
		{
			this.pResources = aResources;
		}

		protected internal IFormatedLog pLogger;

		protected internal CResources pResources;
	}
}
