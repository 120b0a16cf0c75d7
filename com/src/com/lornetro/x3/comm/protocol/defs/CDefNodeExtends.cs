using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using com.lornetro.util;
using System;
using System.Runtime.CompilerServices;
using java.util;

namespace com.lornetro.x3.comm.protocol.defs
{
	/// <summary>
	/// List of extension definitions; the elements are expected to be CDefNodeExtend, and the casts
	/// below rely on that.
	/// </summary>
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
			add(aExtend);
		}
		
		// Writes nb and len, then one entry per element keyed by its index. If reading an element
		// throws, the error is written under that index and the remaining elements are skipped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 114, 114, 136, 131, 101, 
			110, 142, 247, 69, 3, 99, 159, 31
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "nb", size());
			CStringFacilities.addInStringDescr(aSB, "len", getLengthOfExtends());
			int num = size();
			int num2 = 0;
			CDefNodeExtend cDefNodeExtend;
			try
			{
				while (true)
				{
					if (num2 >= num)
					{
						break;
					}
					cDefNodeExtend = (CDefNodeExtend)get(num2);
					CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(num2), cDefNodeExtend);
					num2++;
				}
			}
			catch (System.Exception ex)
			{
				System.Exception i = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				CStringFacilities.addInStringDescr(aSB, java.lang.String.valueOf(num2), new StringBuilder().append(CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(i))).append(" : ").append(java.lang.Throwable.instancehelper_getMessage(i)).toString());
			}
			return aSB;
		}
		
		// Trace-buffer version of addDescrInSB, with the same error handling.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 115, 115, 136, 131, 101, 
			110, 111, 247, 69, 3, 99, 159, 41
		})]
		public virtual tracecli.CTraceBuffer addDescrInTB(tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("nb", size());
			aTB.appendDescr("len", getLengthOfExtends());
			int num = size();
			int num2 = 0;
			CDefNodeExtend cDefNodeExtend;
			try
			{
				while (true)
				{
					if (num2 >= num)
					{
						break;
					}
					cDefNodeExtend = (CDefNodeExtend)get(num2);
					aTB.appendDescr(java.lang.String.valueOf(num2), cDefNodeExtend);
					num2++;
				}
			}
			catch (System.Exception ex)
			{
				System.Exception i = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aTB.appendDescr(java.lang.String.valueOf(num2), new string[1] { new StringBuilder().append(CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(i))).append(" : ").append(java.lang.Throwable.instancehelper_getMessage(i)).toString() });
			}
			return aTB;
		}
		
		// The result is overwritten on each pass, so it is the last element's capacity (128) or 32
		// when the list is empty, not a sum.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 130, 100, 104, 99, 101, 115, 
			135
		})]
		public virtual int getLengthOfDescr()
		{
			int num = 32;
			int num2 = size();
			int num3 = 0;
			while (true)
			{
				if (num3 >= num2)
				{
					return num;
				}
				num = ((IDescriber)get(num3)).getLengthOfDescr();
				
				num3++;
			}
		}
		
		// Same as getLengthOfDescr: the last element's value, or 32 for an empty list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 98, 100, 104, 99, 101, 115, 
			135
		})]
		internal virtual int getLengthOfXml()
		{
			int num = 32;
			int num2 = size();
			int num3 = 0;
			while (true)
			{
				if (num3 >= num2)
				{
					break;
				}
				num = ((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)get(num3)).getLengthOfXml();
				
				num3++;
			}
			return num;
		}
		
		// Sum of element lengths. With only extensions this is minus the count, for example three
		// elements give -3; an empty list gives 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 99, 104, 99, 101, 117, 
			135
		})]
		internal virtual int getLengthOfExtends()
		{
			int num = 0;
			int num2 = size();
			int num3 = 0;
			while (true)
			{
				if (num3 >= num2)
				{
					break;
				}
				num += ((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)get(num3)).getLength();
				
				num3++;
			}
			return num;
		}
		
		// Appends each element's self-closing ext tag in list order, with no wrapper element.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 98, 104, 99, 101, 116, 135
		})]
		internal virtual StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			int num = size();
			int num2 = 0;
			while (true)
			{
				if (num2 >= num)
				{
					return aSB;
				}
				((com.lornetro.x3.comm.protocol.defs.CDefNodeExtend)get(num2)).addXmlViewInBuffer(aSB);
				num2++;
			}
		}
		
		// One length per element, in list order; an empty list gives an empty array.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 66, 104, 104, 99, 101, 117, 
			135
		})]
		internal virtual int[] getLengthsInIntArray()
		{
			int num = size();
			int[] array = new int[num];
			int num2 = 0;
			while (true)
			{
				if (num2 >= num)
				{
					return array;
				}
				array[num2] = ((CDefNodeExtend)get(num2)).getLength();
				
				num2++;
			}
		}
		
		// Comma-separated lengths, for example "-1,-1"; an empty list gives "".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 103, 98, 103, 104, 99, 101, 110, 
			121, 135
		})]
		public virtual string getLengthsInString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = size();
			int num2 = 0;
			while (true)
			{
				if (num2 >= num)
				{
					return stringBuilder.toString();
				}
				if (num2 > 0)
				{
					stringBuilder.append(',');
				}
				stringBuilder.append(((CDefNodeExtend)get(num2)).getLength());
				
				num2++;
			}
		}
		
		// Reads element 0, so it throws on an empty list.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(173)]
		public virtual bool isFisrtBinary()
		{
			return ((CDefNodeExtend)get(0)).isBinary();
		}
	}
}
