/*
 * Represents one parameter of an acknowledged call: its declared dimension, normalized type code,
 * size, and a CAckCallParameterValues list that holds one CStructResu per element. Reads and
 * writes go through that list by element index. The type predicates and getParameterClass depend
 * only on the stored type code. setValue checks the index against the dimension and the STRU
 * length limit before handing the value to the list, then marks the parameter modified;
 * addModifiedParamsInTbl later collects the changed elements. The list starts empty, so initValues
 * or setValue must fill it before getResu reads an element.
 */
using IKVM.Attributes;
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.server.lornetro
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CAckCallParameter : java.lang.Object, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		// Starts false and is set only by a setValue call that passes both checks.
		private bool pModified;

		// Declared element count. A value of 1 means scalar; any other value makes getJavaValue
		// and getParameterClass work with arrays.
		private int pDim;

		// Holds the code as normalized by CStructResu.toX3Typ in the constructor, not the raw code
		// passed in.
		private int pX3Type;

		private int pX3Size;

		private com.lornetro.tracecli.ITracer pTracer;

		// Its size is whatever initValues and setValue have built, which need not equal pDim.
		private com.lornetro.x3.comm.server.lornetro.CAckCallParameterValues pValues;

		// Labels written next to each field in trace and string descriptions.
		internal const string LIB_DIM = "Dim";

		internal const string LIB_SIZE = "x3Size";

		internal const string LIB_TYP = "Typ";

		private const string LIB_PARAMIDX = "ParamIdx";

		private const string LIB_NBVALS = "NbVals";

		[LineNumberTable(278)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isDecimal()
		{
			// Like the other is* predicates, this only asks CStructResu whether the stored type
			// code matches one type constant; it never looks at the values.
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_DCB, pX3Type);
		}

		[LineNumberTable(219)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.x3.comm.protocol.CStructResu getResu()
		{
			// Shortcut for element 0, which is the whole value when pDim is 1.
			return getResu(0);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 61, 130, 107 })]
		public virtual void setValue(object aValue)
		{
			// Writes element 0, so the same index and STRU checks as the two-argument form apply.
			setValue(aValue, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 122, 98, 115, 115, 115 })]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			// Lists only the three fixed attributes and no values; the constructor's trace calls
			// this while the value list is still empty.
			aTB.appendDescr("Dim", pDim);
			aTB.appendDescr("Typ", pX3Type);
			aTB.appendDescr("x3Size", pX3Size);
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 97, 67, 133, 102, 139, 169, 110, 115, 115, 126, 147, 112 })]
		public virtual void dumpInfosInTB(com.lornetro.tracecli.CTraceBuffer aTB, int aIdx, char aSeparator)
		{
			char c = aSeparator;
			// A zero separator adds no prefix. A newline also draws a line of five dashes first,
			// which sets each parameter apart in a dump.
			if (c > '\0')
			{
				if (c == '\n')
				{
					aTB.appendLine('-', 5);
				}
				aTB.append((char)c);
			}
			aTB.appendDescr("ParamIdx", aIdx);
			aTB.appendDescr("Dim", pDim);
			aTB.appendDescr("NbVals", getNbValues());
			aTB.appendDescr("Typ", com.lornetro.x3.comm.protocol.CStructResu.x3typeToString(pX3Type), pX3Type);
			aTB.appendDescr("x3Size", pX3Size);
			// The same separator is passed down, so every value line gets the same prefix as this
			// header.
			pValues.dumpInfosInTB(aTB, (char)c);
		}

		[LineNumberTable(211)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNbValues()
		{
			// Counts stored values, which can differ from pDim.
			return pValues.size();
		}

		[Signature("()Ljava/lang/Class<*>;")]
		[LineNumberTable(139)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.lang.Class x3TypeToJavaClass()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.x3TypeToJavaClass(pX3Type);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(158)]
		public virtual object getJavaValue(int aIdx)
		{
			return pValues.getJavaValue(aIdx);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(148)]
		private object newJavaArray()
		{
			// The array length is the declared pDim, not the number of stored values.
			return java.lang.reflect.Array.newInstance(x3TypeToJavaClass(), pDim);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(228)]
		public virtual com.lornetro.x3.comm.protocol.CStructResu getResu(int aIdx)
		{
			return pValues.getResu(aIdx);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 59, 162, 140, 127, 10, 175, 125, 179, 110, 104 })]
		public virtual void setValue(object aValue, int aIdx)
		{
			// Rejects indexes at or past pDim: with pDim 3, index 2 passes and index 3 throws
			// CCommException.
			if (aIdx > pDim - 1)
			{
				string message = java.lang.String.format("index [%d] greater than dim [%d]", new object[2]
				{
					java.lang.Integer.valueOf(aIdx),
					java.lang.Integer.valueOf(pDim)
				});
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_EXEC_ACTION, message);
			}
			// For STRU parameters the value is cast to a string and its length is compared with
			// CStructResu.LEN_OF_MAX_STRU; values of other types skip this check.
			if (pX3Type == com.lornetro.x3.comm.protocol.CStructResu.X3TYP_STRU && java.lang.String.instancehelper_length((string)aValue) > com.lornetro.x3.comm.protocol.CStructResu.LEN_OF_MAX_STRU)
			{
				string message = "Capacity overflow for STRU type";
				throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_EXEC_ACTION, message);
			}
			// The list pads itself with placeholder entries up to aIdx, so a write beyond its
			// current size still lands at aIdx.
			pValues.setValue(aValue, aIdx);
			// Set only after the list accepts the value, so a check that throws leaves the flag
			// unchanged.
			pModified = true;
		}

		[LineNumberTable(203)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			// Capacity hint for toStringDescr: 32 characters for the fixed fields plus 64 per
			// stored value. For example, 3 values give 32 + 192 = 224.
			return 32 + pValues.getLengthOfDescr();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 126, 162, 114, 114, 146 })]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			// Writes the same three fields in the same order as addDescrInTB, but for plain string
			// output.
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Dim", pDim);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Typ", pX3Type);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "x3Size", pX3Size);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 132, 162, 233, 47, 232, 82, 104, 104, 109, 105, 143, 144, 109, 104, 105, 112, 143 })]
		public CAckCallParameter(com.lornetro.tracecli.ITracer aTracer, int aDim, int aX3Type, int aX3Size, int protocolVersion)
		{
			pModified = false;
			pTracer = aTracer;
			pDim = aDim;
			// Normalizes the incoming type code so that the predicates and class lookups all
			// compare against one form.
			pX3Type = com.lornetro.x3.comm.protocol.CStructResu.toX3Typ(aX3Type);
			pX3Size = aX3Size;
			pValues = new com.lornetro.x3.comm.server.lornetro.CAckCallParameterValues(aTracer, protocolVersion);
			// Only when level 9 is enabled, a buffer is borrowed from the tracer, filled, traced,
			// and then handed back with pushTraceBuffer.
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Signature("(Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructParam;>;I)V")]
		[LineNumberTable(new byte[] { 159, 119, 98, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addModifiedParamsInTbl(java.util.ArrayList aModifiedParamsTbl, int aNumParam)
		{
			// Delegates entirely. aNumParam identifies this parameter in each CStructParam the
			// list adds.
			pValues.addModifiedParamsInTbl(aModifiedParamsTbl, aNumParam);
		}

		[LineNumberTable(new byte[] { 159, 116, 162, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void dumpInfosInTB(com.lornetro.tracecli.CTraceBuffer aTB, int aIdx)
		{
			// The default dump separates entries with a newline.
			dumpInfosInTB(aTB, aIdx, '\n');
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 100, 66, 106, 171, 136, 140, 15, 231, 69 })]
		public virtual object getJavaValue()
		{
			object result;
			// A dimension of 1 yields the bare element. Any other dimension, including 0, builds a
			// pDim-length array and fills it element by element.
			if (pDim == 1)
			{
				result = getJavaValue(0);
			}
			else
			{
				result = newJavaArray();
				int idx = 0;
				while (true)
				{
					if (idx >= pDim)
					{
						break;
					}
					// Indexes past the stored values come back from the list as null.
					java.lang.reflect.Array.set(result, idx, getJavaValue(idx));
					idx++;
				}
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 96, 162, 136, 106, 174 })]
		[Signature("()Ljava/lang/Class<*>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.Class getParameterClass()
		{
			java.lang.Class javaClass = x3TypeToJavaClass();
			// For non-scalar parameters, a one-element array is created only to obtain the array
			// class of the element type, so callers get the array class rather than the element
			// class.
			if (pDim != 1)
			{
				javaClass = java.lang.Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(javaClass, 1));
			}
			return javaClass;
		}

		[LineNumberTable(238)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int initValues(com.lornetro.x3.comm.protocol.CStructResu[] aValues, int aOffset, int aNbval)
		{
			// Returns the offset just past the consumed entries, so a caller can pass it to the
			// next parameter.
			return pValues.initValues(aValues, aOffset, aNbval);
		}

		[LineNumberTable(246)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isBlob()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_BLOB, pX3Type);
		}

		[LineNumberTable(254)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isByte()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_LIBELLE, pX3Type);
		}

		[LineNumberTable(262)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isClob()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_CLOB, pX3Type);
		}

		[LineNumberTable(270)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isDate()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_DATE, pX3Type);
		}

		[LineNumberTable(286)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isInt()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_INT, pX3Type);
		}

		[LineNumberTable(294)]
		public virtual bool isModified()
		{
			// Reflects setValue calls on this parameter only; each element keeps its own flag in
			// the value list.
			return pModified;
		}

		[LineNumberTable(302)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isNull()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(0, pX3Type);
		}

		[LineNumberTable(310)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isShort()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_SHORT, pX3Type);
		}

		[LineNumberTable(318)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isStringl()
		{
			return com.lornetro.x3.comm.protocol.CStructResu.isX3Typ(com.lornetro.x3.comm.protocol.CStructResu.X3TYP_STRU, pX3Type);
		}

		[LineNumberTable(356)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			// Presizes the builder with getLengthOfDescr and then fills it with addDescrInSB.
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
	}
}
