/*
 * Holds an ordered list of CDefNodeArg elements and renders it as a text description, a
 * trace-buffer entry or an XML view by handing each element the shared output in index order. Both
 * description forms first write the element count and the summed element lengths, then one entry
 * per element keyed by its index. The length methods supply initial capacities for builders.
 * Elements are appended through addArg, and the protected constructor supports .NET serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using java.util;
using com.lornetro.tracecli;
using com.lornetro.util;

namespace com.lornetro.x3.comm.protocol.defs;

[Serializable]
[Implements(new string[]
{
	"com.lornetro.util.IDescriber",
	"com.lornetro.tracecli.ITraceDescriber"
})]
[Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/defs/CDefNodeArg;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
public class CDefNodeArgs : ArrayList, IDescriber, ITraceDescriber
{
	// Fixed serialization version; changing it makes earlier serialized instances unreadable.
	private const long serialVersionUID = 3258133552863654194L;

	// Writes "nb" with the element count, then "nb" with getLengthOfArgs, then each element's
	// description keyed by its index as a string. If any step in the loop throws, including a
	// failed cast to CDefNodeArg, the loop stops and one entry under the failing index records the
	// exception class name and message, while entries already written stay in the builder.
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 134, 98, 114, 114, 136, 131, 101, 110, 110,
		247, 69, 3, 99, 159, 31
	})]
	public virtual StringBuilder addDescrInSB(StringBuilder aSB)
	{
		CStringFacilities.addInStringDescr(aSB, "nb", this.size());
		CStringFacilities.addInStringDescr(aSB, "nb", this.getLengthOfArgs());
		int count = this.size();
		int idx = 0;
		try
		{
			for (idx = 0; idx < count; idx++)
			{
				CDefNodeArg pValue = (CDefNodeArg)this.get(idx);
				CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(idx), (IDescriber)pValue);
			}
		}
		catch (System.Exception t)
		{
			CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(idx), CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(t)) + " : " + Throwable.instancehelper_getMessage(t));
		}
		return aSB;
	}

	// Follows the same sequence as addDescrInSB but writes to a trace buffer, with the error text
	// wrapped in a one-element string array.
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 128, 66, 115, 115, 136, 131, 101, 110, 111,
		247, 69, 3, 99, 159, 41
	})]
	public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		aTB.appendDescr("nb", this.size());
		aTB.appendDescr("nb", this.getLengthOfArgs());
		int count = this.size();
		int idx = 0;
		try
		{
			for (idx = 0; idx < count; idx++)
			{
				CDefNodeArg traceDescr = (CDefNodeArg)this.get(idx);
				aTB.appendDescr(java.lang.String.valueOf(idx), (ITraceDescriber)traceDescr);
			}
		}
		catch (System.Exception t)
		{
			aTB.appendDescr(java.lang.String.valueOf(idx), new string[]
			{
				CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(t)) + " : " + Throwable.instancehelper_getMessage(t)
			});
		}
		return aTB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 115, 98, 100, 104, 99, 101, 115, 135
	})]
	public virtual int getLengthOfDescr()
	{
		// For an empty list the hint stays 32; otherwise each iteration replaces it, so the
		// returned value is the last element's length.
		int len = 32;
		int count = this.size();
		for (int i = 0; i < count; i++)
		{
			len = ((IDescriber)this.get(i)).getLengthOfDescr();
		}
		return len;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 111, 66, 100, 104, 99, 101, 115, 135
	})]
	internal virtual int getLengthOfXml()
	{
		// Same pattern as getLengthOfDescr: 32 when empty, otherwise the last element's XML
		// length.
		int len = 32;
		int count = this.size();
		for (int i = 0; i < count; i++)
		{
			len = ((CDefNodeArg)this.get(i)).getLengthOfXml();
		}
		return len;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 119, 130, 99, 104, 99, 101, 117, 135
	})]
	internal virtual int getLengthOfArgs()
	{
		// Sums each element's getLength, giving 0 when empty; for example, lengths 3 and 5 give 8.
		int len = 0;
		int count = this.size();
		for (int i = 0; i < count; i++)
		{
			len += ((CDefNodeArg)this.get(i)).getLength();
		}
		return len;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable((ushort)15)]
	public CDefNodeArgs()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 136, 98, 105
	})]
	internal virtual void addArg(CDefNodeArg aArg)
	{
		// Appends at the end, so the index keys used in descriptions follow insertion order.
		this.add(aArg);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 122, 66, 104, 99, 101, 116, 135
	})]
	internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
	{
		// Each element writes its own XML into the same builder in index order, with nothing added
		// between elements.
		int count = this.size();
		for (int i = 0; i < count; i++)
		{
			((CDefNodeArg)this.get(i)).addXmlViewInBuffer(aSB);
		}
		return aSB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable((ushort)139)]
	public virtual string toStringDescr()
	{
		// getLengthOfDescr only sets the builder's starting capacity; the builder grows if the
		// text is longer.
		return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
	}

	// Deserialization constructor that passes the stored state to the base list.
	[HideFromJava]
	protected CDefNodeArgs(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}
