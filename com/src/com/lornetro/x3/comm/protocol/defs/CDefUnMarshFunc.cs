/*
 * Describes one unmarshalling function: an id, an info text, a call name, an optional argument
 * list and an optional reply node. The description can be written as XML, as a plain description
 * string or into a trace buffer. Each writer outputs the three fields first, then hands the same
 * buffer to the argument node and then to the reply node when they exist. The length methods give
 * a starting capacity for those buffers, and toStringDescr uses one of them to size its
 * StringBuilder.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using Debug = System.Diagnostics.Debug;

namespace com.lornetro.x3.comm.protocol.defs
{
	[Implements(new string[] {"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	public class CDefUnMarshFunc : CDefStringId, IDescriber, ITraceDescriber
	{
		// Returned by both getDefId and getId, and written under the "id" label.
		private string pId;

		private string pInfo;

		// Stays null when the object is built through the two-argument constructor.
		private string pCall;

		// Null until the first addDefinitionArg call; hasDefinitionArgs guards every use.
		private CDefNodeArgs pDefNodeArgs;

		// Null until addDefinitionResult is called; hasDefinitionResult guards every use.
		private CDefNodeReply pDefNodeReply;

		[LineNumberTable(147)]
		public override string getDefId()
		{
			return pId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			99,
			162,
			103,
			122,
			122
		})]
		public virtual int getLengthOfDescr()
		{
			// A fixed 128 covers this object's own fields, and each child's estimate is added to
			// it. With an args estimate of 200 and no reply, the result is 328. It is only a
			// buffer capacity, since a StringBuilder still grows past it.
			int length = 128;
			length += ((pDefNodeArgs != null) ? pDefNodeArgs.getLengthOfDescr() : 0);
			length += ((pDefNodeReply != null) ? pDefNodeReply.getLengthOfDescr() : 0);
			return length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			96,
			130,
			103,
			122,
			122
		})]
		public virtual int getLengthOfXml()
		{
			// Same scheme as getLengthOfDescr, but it sums the children's XML estimates.
			int length = 128;
			length += ((pDefNodeArgs != null) ? pDefNodeArgs.getLengthOfXml() : 0);
			length += ((pDefNodeReply != null) ? pDefNodeReply.getLengthOfXml() : 0);
			return length;
		}

		[LineNumberTable(156)]
		public virtual CDefNodeArgs getDefinitionArgs()
		{
			return pDefNodeArgs;
		}

		[LineNumberTable(139)]
		internal virtual string getId()
		{
			return pId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			106,
			141,
			114,
			114,
			114,
			138,
			150,
			214,
			106,
			106,
			109,
			106
		})]
		internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			// Produces <defunmarsh id=.. inf=.. call=..>, then the child elements, then the
			// closing tag. The attribute text itself is formatted by CStringFacilities.
			aSB.append('<');
			aSB.append("defunmarsh");
			CStringFacilities.addInStringAttributs(aSB, "id", pId);
			CStringFacilities.addInStringAttributs(aSB, "inf", pInfo);
			CStringFacilities.addInStringAttributs(aSB, "call", pCall);
			aSB.append('>');
			// Arguments are always written before the reply, so readers of this XML see that
			// order.
			if (hasDefinitionArgs())
			{
				pDefNodeArgs.addXmlViewInBuffer(aSB);
			}
			if (hasDefinitionResult())
			{
				pDefNodeReply.addXmlViewInBuffer(aSB);
			}
			aSB.append('<');
			aSB.append('/');
			aSB.append("defunmarsh");
			aSB.append('>');
			return aSB;
		}

		[LineNumberTable(164)]
		public virtual CDefNodeReply getDefinitionResult()
		{
			return pDefNodeReply;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			233,
			49,
			200,
			232,
			76,
			104,
			104,
			168
		})]
		internal CDefUnMarshFunc(string aId, string aInfo, string aCall)
		{
			pDefNodeArgs = null;
			pDefNodeReply = null;
			pId = aId;
			pInfo = aInfo;
			pCall = aCall;
		}

		[LineNumberTable(197)]
		internal virtual bool hasDefinitionArgs()
		{
			return pDefNodeArgs != null;
		}

		[LineNumberTable(205)]
		internal virtual bool hasDefinitionResult()
		{
			return pDefNodeReply != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			98,
			114,
			114,
			114,
			118,
			150
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Uses the same field and child order as the XML and trace writers.
			CStringFacilities.addInStringDescr(aSB, "id", pId);
			CStringFacilities.addInStringDescr(aSB, "inf", pInfo);
			CStringFacilities.addInStringDescr(aSB, "call", pCall);
			if (hasDefinitionArgs())
			{
				pDefNodeArgs.addDescrInSB(aSB);
			}
			if (hasDefinitionResult())
			{
				pDefNodeReply.addDescrInSB(aSB);
			}
			return aSB;
		}

		// Leaves the call name null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			140
		})]
		public CDefUnMarshFunc(string aId, string aInfo) : this(aId, aInfo, (string)null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			127,
			162,
			105,
			140,
			118
		})]
		public virtual void addDefinitionArg(string aType, string aInfo, string aId)
		{
			// The argument node is created on the first argument, which keeps hasDefinitionArgs
			// false for functions with no arguments.
			if (pDefNodeArgs == null)
			{
				pDefNodeArgs = new CDefNodeArgs();
			}
			// The parameters are passed on reordered as (id, type, info) to match CDefNodeArg's
			// constructor.
			pDefNodeArgs.addArg(new CDefNodeArg(aId, aType, aInfo));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			124,
			162,
			110
		})]
		public virtual void addDefinitionResult(string aType, string aInfo)
		{
			// Only one reply is kept, and a later call replaces the earlier one.
			pDefNodeReply = new CDefNodeReply(aType, aInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			98,
			124,
			124,
			124,
			118,
			118
		})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Each field is passed as a one-element array to appendDescr.
			aTB.appendDescr("id", new string[]
			{
				pId
			});
			aTB.appendDescr("inf", new string[]
			{
				pInfo
			});
			aTB.appendDescr("call", new string[]
			{
				pCall
			});
			if (hasDefinitionArgs())
			{
				pDefNodeArgs.addDescrInTB(aTB);
			}
			if (hasDefinitionResult())
			{
				pDefNodeReply.addDescrInTB(aTB);
			}
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(215)]
		public virtual string toStringDescr()
		{
			// The description length estimate is used as the initial capacity.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
	}
}
