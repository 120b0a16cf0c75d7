/*
 * Keeps an ordered list of extend entries for a node and renders it as a description, a trace
 * entry, XML, or a comma-separated list of lengths. Entries are appended with addExtend and read
 * back by index with casts to CDefNodeExtend or IDescriber, so an element of another type raises a
 * cast error in those readers. Description and trace output start with the entry count and the
 * summed length, then list each entry keyed by its index. A failure while reading entries is
 * written under the failing index instead of propagating.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using com.lornetro.util;
using System;
using System.Runtime.CompilerServices;
using java.util;

namespace com.lornetro.x3.comm.protocol.defs
{
	[Serializable]
	[Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/defs/CDefNodeExtend;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CDefNodeExtends : ArrayList, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		private const long serialVersionUID = 3257007665690654259L;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(181)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		public CDefNodeExtends()
			: base()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 98, 105
		})]
		internal virtual void addExtend(CDefNodeExtend aExtend)
		{
			// Appends at the end, so insertion order is the index order used by every renderer.
			add(aExtend);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 114, 114, 136, 131, 101, 
			110, 142, 247, 69, 3, 99, 159, 31
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "nb", size());
			// Sum of the element lengths; each CDefNodeExtend reports -1, so three entries give
			// -3.
			CStringFacilities.addInStringDescr(aSB, "len", getLengthOfExtends());
			int count = size();
			int idx = 0;
			CDefNodeExtend cDefNodeExtend;
			// An exception ends the loop; its class name and message are written under the index
			// reached, so earlier entries stay in the output and later ones are dropped.
			try
			{
				while (true)
				{
					if (idx >= count)
					{
						break;
					}
					cDefNodeExtend = (CDefNodeExtend)get(idx);
					CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(idx), cDefNodeExtend);
					idx++;
				}
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(idx), new StringBuilder().append(CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(e))).append(" : ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString());
			}
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 115, 115, 136, 131, 101, 
			110, 111, 247, 69, 3, 99, 159, 41
		})]
		public virtual tracecli.CTraceBuffer addDescrInTB(tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("nb", size());
			// Mirrors addDescrInSB key for key, including the error entry written under the
			// failing index.
			aTB.appendDescr("len", getLengthOfExtends());
			int count = size();
			int idx = 0;
			CDefNodeExtend cDefNodeExtend;
			try
			{
				while (true)
				{
					if (idx >= count)
					{
						break;
					}
					cDefNodeExtend = (CDefNodeExtend)get(idx);
					aTB.appendDescr(java.lang.String.valueOf(idx), cDefNodeExtend);
					idx++;
				}
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aTB.appendDescr(java.lang.String.valueOf(idx), new string[1] { new StringBuilder().append(CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(e))).append(" : ").append(java.lang.Throwable.instancehelper_getMessage(e)).toString() });
			}
			return aTB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 130, 100, 104, 99, 101, 115, 
			135
		})]
		public virtual int getLengthOfDescr()
		{
			// Starts at 32, which an empty list returns; each pass replaces len with the current
			// element's value, so the result is the last element's capacity (128 for a
			// CDefNodeElement).
			int len = 32;
			int count = size();
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					return len;
				}
				len = ((IDescriber)get(idx)).getLengthOfDescr();
				
				idx++;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 98, 100, 104, 99, 101, 115, 
			135
		})]
		internal virtual int getLengthOfXml()
		{
			// Same scheme as getLengthOfDescr: 32 when empty, otherwise the last entry's XML
			// capacity.
			int len = 32;
			int count = size();
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					break;
				}
				len = ((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)get(idx)).getLengthOfXml();
				
				idx++;
			}
			return len;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 99, 104, 99, 101, 117, 
			135
		})]
		internal virtual int getLengthOfExtends()
		{
			// Starts at 0, so an empty list reports a total length of 0.
			int len = 0;
			int count = size();
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					break;
				}
				len += ((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)get(idx)).getLength();
				
				idx++;
			}
			return len;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 98, 104, 99, 101, 116, 135
		})]
		internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			// Appends each entry's ext element in list order, with no separator or enclosing
			// element.
			int count = size();
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					return aSB;
				}
				((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)get(idx)).addXmlViewInBuffer(aSB);
				idx++;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 66, 104, 104, 99, 101, 117, 
			135
		})]
		internal virtual int[] getLengthsInIntArray()
		{
			int count = size();
			// One slot per entry in list order; an empty list gives an empty array.
			int[] lengths = new int[count];
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					return lengths;
				}
				lengths[idx] = ((CDefNodeExtend)get(idx)).getLength();
				
				idx++;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 103, 98, 103, 104, 99, 101, 110, 
			121, 135
		})]
		public virtual string getLengthsInString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int count = size();
			int idx = 0;
			while (true)
			{
				if (idx >= count)
				{
					return stringBuilder.toString();
				}
				// A comma goes only between entries, so two extends give "-1,-1" and an empty list
				// gives "".
				if (idx > 0)
				{
					stringBuilder.append(',');
				}
				stringBuilder.append(((CDefNodeExtend)get(idx)).getLength());
				
				idx++;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(173)]
		public virtual bool isFisrtBinary()
		{
			// Looks only at index 0; on an empty list get(0) throws IndexOutOfBoundsException, so
			// callers need at least one entry.
			return ((CDefNodeExtend)get(0)).isBinary();
		}
	}
}
