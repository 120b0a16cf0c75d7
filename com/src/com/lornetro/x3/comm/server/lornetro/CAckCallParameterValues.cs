/*
 * Keeps the per-element values of one call parameter as a list of CAckCallParameterValue.
 * initValues appends received results taken from a flat array. setValue grows the list with
 * placeholders when writing past its end. addModifiedParamsInTbl turns each modified entry into a
 * CStructParam tagged with the remote protocol number given at construction. The remaining methods
 * build trace and string descriptions of the list.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.lornetro.x3.comm.server.lornetro
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	[Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/server/lornetro/CAckCallParameterValue;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;")]
	[Serializable]
	public class CAckCallParameterValues : java.util.ArrayList, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		private const long serialVersionUID = -4240869277113655414L;

		private com.lornetro.tracecli.ITracer pTracer;

		// Passed into every CStructParam that addModifiedParamsInTbl builds.
		private int pRemoteProtocolNum;

		internal const string FORMAT_VALUE = "Value(%d)=[%s]";

		internal const string LIB_SIZE = "size";

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 105, 104, 104, 144, 109, 104, 105,
			112, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CAckCallParameterValues(com.lornetro.tracecli.ITracer aTracer, int aRemoteProtocolNum)
		{
			pTracer = aTracer;
			pRemoteProtocolNum = aRemoteProtocolNum;
			// The level-9 trace borrows a buffer and returns it. The list is still empty here, so
			// the trace shows size 0.
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 130, 104, 99, 133, 180, 99, 159, 13,
			167
		})]
		[Signature("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;I)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addModifiedParamsInTbl(java.util.ArrayList aModifiedParamsTbl, int aNumParam)
		{
			int count = size();
			for (int i = 0; i < count; i++)
			{
				// Received values that were never changed are skipped; both edited values and
				// padding placeholders are included.
				if (((com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue)get(i)).isModified())
				{
					int index = i;
					// The list position i becomes the element index of the CStructParam, so each
					// value keeps its place within the parameter.
					aModifiedParamsTbl.add(new com.lornetro.x3.comm.protocol.CStructParam(pTracer, aNumParam, index, ((com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue)get(i)).getResu(), pRemoteProtocolNum));
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 97, 67, 104, 99, 133, 115, 101, 137,
			127, 6, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void dumpInfosInTB(com.lornetro.tracecli.CTraceBuffer aTB, char aSeparator)
		{
			char c = aSeparator;
			int count = size();
			for (int i = 0; i < count; i++)
			{
				com.lornetro.x3.comm.protocol.CStructResu cStructResu = ((com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue)get(i)).getResu();
				// Each entry is prefixed with the separator unless the separator is zero. With a
				// newline, every Value(i)=[...] entry starts on its own line.
				if (c > '\0')
				{
					aTB.append((char)c);
				}
				aTB.appendText("Value(%d)=[%s]", new object[2]
				{
					java.lang.Integer.valueOf(i),
					cStructResu.getValue()
				});
			}
		}

		[LineNumberTable(new byte[] { 159, 92, 66, 106, 154 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getJavaValue(int aIdx)
		{
			// An index at or past the end gives null instead of throwing, unlike getResu, which
			// goes straight to get.
			if (aIdx < size())
			{
				return ((com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue)get(aIdx)).getResu().getJavaValue();
			}
			return null;
		}

		[LineNumberTable(214)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			// Allows 64 characters per entry as a capacity hint; the owning parameter adds its own
			// 32 on top.
			return 64 * size();
		}

		[LineNumberTable(223)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.x3.comm.protocol.CStructResu getResu(int aIdx)
		{
			return ((com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue)get(aIdx)).getResu();
		}

		[LineNumberTable(new byte[] { 159, 84, 130, 99, 133, 103, 116, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int initValues(com.lornetro.x3.comm.protocol.CStructResu[] aValues, int aOffset, int aNbval)
		{
			// Appends aNbval consecutive results starting at aOffset and does not clear existing
			// entries. For example, offset 4 with 3 values reads slots 4, 5 and 6 and returns 7,
			// which the caller can use to continue with the next parameter.
			for (int i = 0; i < aNbval; i++)
			{
				com.lornetro.x3.comm.protocol.CStructResu aStructResu = aValues[aOffset + i];
				add(new com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue(pTracer, aStructResu));
			}
			return aOffset + aNbval;
		}

		[LineNumberTable(new byte[] { 159, 80, 130, 108, 168, 117 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setValue(object aValue, int aIdx)
		{
			// Writing past the end pads the list first. With size 2 and index 4, placeholders are
			// added at 2, 3 and 4; index 4 then receives the value, while 2 and 3 remain RESU_NULL
			// placeholders.
			if (aIdx > size() - 1)
			{
				addEmptyValues(aIdx);
			}
			((com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue)get(aIdx)).setValue(aValue);
		}

		[LineNumberTable(new byte[] { 159, 111, 66, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("size", size());
			return aTB;
		}

		[LineNumberTable(new byte[] { 159, 109, 98, 101, 104, 133, 115, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void addEmptyValues(int aToIdx)
		{
			// The target count is one more than the wanted index, and nothing is added if the list
			// is already that long.
			int nbWanted = aToIdx + 1;
			int nbValues = size();
			while (true)
			{
				if (nbValues >= nbWanted)
				{
					break;
				}
				add(new com.lornetro.x3.comm.server.lornetro.CAckCallParameterValue(pTracer));
				nbValues++;
			}
		}

		[LineNumberTable(new byte[] { 159, 114, 66, 146 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "size", size());
			return aSB;
		}

		[LineNumberTable(new byte[] { 159, 100, 130, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void dumpInfosInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			// The default separator is a newline, as in the owning parameter's dump.
			dumpInfosInTB(aTB, '\n');
		}

		[LineNumberTable(264)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			// Presizes the builder with 64 characters per entry and then writes only the size
			// label.
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}

		[HideFromJava]
		protected CAckCallParameterValues(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
