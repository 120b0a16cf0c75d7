/*
 * Holds one parameter of a protocol message: a number, a position and a CStructResu that carries
 * the value. It is built either from raw bytes, reading two or three leading shorts depending on
 * protocolVersion, or from given values, and serialize writes the same layout back.
 * getSerializedLength and getStreamSize must agree with that layout. The descriptions for trace
 * buffers, string builders, DOM and XML text each write the number and position and then hand over
 * to the result, and most value getters simply forward to it.
 */
using System;


using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.lornetro.util;

using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new System.String[]{"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	public partial class CStructParam:System.Object, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal const int LEN_OF_DESCR = 32;
		internal const System.String LIB_HASVALUE = "hasValue";
		internal const System.String LIB_PARAM_NUM = "ParamIdx";
		internal const System.String LIB_PARAM_POSTE = "ParamPosteIdx";
		internal const System.String LIB_PARAM_RESU = "ParamResu";
		[LineNumberTable(new byte[]{159, 85, 66, 115, 115, 110, 109, 132, 206})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			
			// Number and position come first, then the result's own fields; hasValue is appended
			// only when it is true, so a false value is left out rather than written.
			aTB.appendDescr("num", pParamNum);
			aTB.appendDescr("poste", pParamPoste);
			pResu.addDescrInTB(aTB);
			var hasValue_ = (pResu.hasValue()?1:0);
			if (hasValue_ != 0)
			{
				aTB.appendDescr(LIB_HASVALUE, (hasValue_ != 0));
			}
			return aTB;
		}
		[LineNumberTable(new byte[]{159, 90, 98, 114, 114, 110, 109, 132, 141})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			
			// Same order and rule as the trace buffer form, so the two descriptions line up.
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "num", pParamNum);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "poste", pParamPoste);
			pResu.addDescrInSB(aSB);
			var hasValue_ = (pResu.hasValue()?1:0);
			if (hasValue_ != 0)
			{
				com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_HASVALUE, (hasValue_ != 0));
			}
			return aSB;
		}
		[LineNumberTable(new byte[]{159, 29, 66, 109, 119, 119, 116})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual org.w3c.dom.Element toDomElement(org.w3c.dom.Document aDom)
		{
			
			// The result's element becomes the only child, e.g. num 3 and poste 1 give a param
			// element with num="3" and poste="1" wrapping the result element.
			org.w3c.dom.Element element = aDom.createElement("param");
			element.setAttribute("num", java.lang.String.valueOf(pParamNum));
			element.setAttribute("poste", java.lang.String.valueOf(pParamPoste));
			((org.w3c.dom.Node) element).appendChild((org.w3c.dom.Node) pResu.toDomElement(aDom));
			
			return element;
		}
		[LineNumberTable(new byte[]
			{
				159, 81, 162, 148, 106, 109, 106, 106, 110, 106, 106, 109, 106, 106, 110, 106, 
				138, 142, 127, 3
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addXmlViewInSB(java.lang.StringBuilder aSB)
		{
			
			aSB.append('<').append("param");
			aSB.append(' ');
			aSB.append("num");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pParamNum);
			aSB.append('"');
			aSB.append(' ');
			aSB.append("poste");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pParamPoste);
			aSB.append('"');
			aSB.append('>');
			pResu.addXmlViewInSB(aSB);
			aSB.append('<').append('/').append("param").append('>');
			return aSB;
		}
		[LineNumberTable((ushort) 276)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			
			// The fixed 32 covers this parameter's own fields, and the result adds its own
			// estimate; the sum is only used as a builder capacity hint.
			return LEN_OF_DESCR + pResu.getLengthOfDescr();
		}
		[LineNumberTable(new byte[]{159, 53, 66, 99, 113, 112, 109, 109, 110, 147, 112, 141, 131, 137})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getSerializedLength()
		{
			
			// The header is two shorts (num, poste), or three for protocol versions from 150068,
			// where a level short comes first; this must match what serialize writes and what
			// getStreamSize skips.
			int nbshorts = 2;
			if (protocolVersion >= 150068)
			{
				if (pTracer.traceLevelFilter(9))
				{
					com.lornetro.tracecli.CTraceBuffer localTB = pTracer.popTraceBuffer();
					localTB.appendMethodName("getSerializedLength");
					localTB.appendDescr("nbshort", 3);
					localTB.appendDescr("protocolVersion", protocolVersion);
					pTracer.trace(this, 9, localTB);
					pTracer.pushTraceBuffer(localTB);
				}
				nbshorts = 3;
			}
			int i = nbshorts * CNodeArgShort.STREAM_LENGTH;
			// The total is the header bytes plus the result's own serialized length.
			return i + pResu.getSerializedLength();
		}
		[LineNumberTable((ushort) 347)]
		public virtual CStructResu getResu()
		{
			
			return pResu;
		}
		[LineNumberTable((ushort) 299)]
		public virtual int getParamPoste()
		{
			
			return pParamPoste;
		}
		[LineNumberTable((ushort) 285)]
		internal virtual int getNbNullBytes()
		{
			
			return pResu.getNbNullBytes();
		}
		[LineNumberTable((ushort) 378)]
		internal virtual System.String getTruncatedPrintableValue()
		{
			
			return pResu.getTruncatedPrintableValue();
		}
		[LineNumberTable((ushort) 340)]
		public virtual System.Object getObjectValue()
		{
			
			return pResu.getObjectValue();
		}
		[LineNumberTable((ushort) 292)]
		public virtual int getParamNum()
		{
			
			return pParamNum;
		}
		[LineNumberTable(new byte[]{159, 33, 130, 104})]
		public virtual void setParamNum(int aParamNum)
		{
			
			this.pParamNum = aParamNum;
		}
		[LineNumberTable((ushort) 394)]
		public virtual System.String getXmlValue()
		{
			
			// 256 is only a starting capacity; the builder grows if the XML is longer.
			return addXmlViewInSB(new java.lang.StringBuilder(256)).toString();
		}
		[LineNumberTable((ushort) 386)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual System.String getValue()
		{
			
			return pResu.getValue();
		}
		[LineNumberTable((ushort) 466)]
		public virtual System.String toStringDescr()
		{
			
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
		[LineNumberTable(new byte[]{159, 129, 66, 101, 163, 105, 144})]
		internal static int getStreamSize(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			
			// Returns -1 when fewer than 5 bytes are available, meaning the size can't be known
			// yet.
			if (aAvailable < 5)
				return - 1;
			if (protocolVersion >= 150068)
			{
				// The header is 6 bytes here and 4 below; e.g. offset 10 with 40 available
				// measures the result from offset 16 with 34 available and adds 6.
				return 6 + com.lornetro.x3.comm.protocol.CStructResu.getStreamSize(aStream, aOffset + 6, aAvailable - 6);
			}
			else
			{
				return 4 + com.lornetro.x3.comm.protocol.CStructResu.getStreamSize(aStream, aOffset + 4, aAvailable - 4);
			}
		}
		// These short forms always turn tracing of the parameter and result on.
		[LineNumberTable(new byte[]{159, 107, 130, 115})]
		public CStructParam(com.lornetro.tracecli.ITracer aTracer, int aNum, int aPoste, int aTypeX3, System.String aValue, int protocolVersion):this(aTracer, true, aNum, aPoste, aTypeX3, aValue, protocolVersion)
		{
		}
		[LineNumberTable(new byte[]{159, 101, 162, 113})]
		public CStructParam(com.lornetro.tracecli.ITracer aTracer, int aNum, int aPoste, CStructResu aStructResu, int protocolVersion):this(aTracer, true, aNum, aPoste, aStructResu, protocolVersion)
		{
		}
		[Obsolete]
		[LineNumberTable((ushort) 313)]
		public virtual int getParamPosteIdx()
		{
			
			// Shifts the position down by one, e.g. poste 3 gives 2; getParamIdx does the same
			// with the number.
			return getParamPoste() - 1;
		}
		[Obsolete]
		[LineNumberTable((ushort) 322)]
		public virtual int getParamIdx()
		{
			
			return getParamNum() - 1;
		}
		[Obsolete]
		[LineNumberTable((ushort) 332)]
		public virtual System.Object getParamValue()
		{
			
			return getObjectValue();
		}
		// Filled only by the stream constructor for versions from 150068; stays 0 otherwise.
		private int pParamLevel;
		private int pParamNum;
		private int pParamPoste;
		private CStructResu pResu;
		private com.lornetro.tracecli.ITracer pTracer;
		private bool pTraceThisParamOn;
		// Chooses the header layout in the stream constructor, getSerializedLength and serialize.
		protected internal int protocolVersion;
		[LineNumberTable(new byte[]{159, 118, 97, 67, 137, 105, 104, 104, 106, 111, 113, 113, 185, 111, 113, 247, 71, 158, 109, 104, 115, 115, 127, 2, 112, 175})]
		internal CStructParam(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, byte[] aStream, int aOffset, int aSizeOfArg, int protocolVersion)
		{
			
			var traceThisResuOn_ = aTraceThisResuOn?1:0;
			this.protocolVersion = protocolVersion;
			pTracer = aTracer;
			pTraceThisParamOn = (traceThisResuOn_ != 0);
			// Example for the newer layout at offset 100: level at 100, num at 102, poste at 104,
			// and the result parses from 106 with aSizeOfArg reduced by 6.
			if (protocolVersion >= 150068)
			{
				pParamLevel = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset);
				pParamNum = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset + 2);
				pParamPoste = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset + 4);
				pResu = new CStructResu(aTracer, (traceThisResuOn_ != 0), aStream, aOffset + 6, aSizeOfArg - 6);
			}
			else
			{
				pParamNum = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset);
				pParamPoste = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset + 2);
				pResu = new CStructResu(aTracer, (traceThisResuOn_ != 0), aStream, aOffset + 4, aSizeOfArg - 4);
			}
			// The trace buffer is taken from the tracer and pushed back after the trace so it can
			// be reused.
			if (pTraceThisParamOn)
			{
				if (pTracer.traceLevelFilter(10))
				{
					com.lornetro.tracecli.CTraceBuffer localTB = pTracer.popTraceBuffer();
					localTB.appendConstructorName();
					localTB.appendDescr(LIB_PARAM_NUM, pParamNum);
					localTB.appendDescr(LIB_PARAM_POSTE, pParamPoste);
					localTB.appendDescr(LIB_PARAM_RESU, new System.String[]{pResu.toStringDescr()});
					pTracer.trace(this, 9, localTB);
					pTracer.pushTraceBuffer(localTB);
				}
			}
		}
		// The value is given typed, and held in a result of that X3 type.
		public CStructParam(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, int aNum, int aPoste, int aTypeX3, System.String aValue, int protocolVersion):this(aTracer, aTraceThisResuOn, aNum, aPoste, new CStructResu(aTracer, aTraceThisResuOn, aTypeX3, aValue), protocolVersion)
		{
		}
		// Builds from given values; pParamLevel is left at 0 and protocolVersion is kept for later
		// serialization.
		[LineNumberTable(new byte[]{159, 98, 97, 67, 105, 104, 104, 104, 105, 105, 169, 158, 109, 104, 115, 115, 127, 2, 112, 175})]
		public CStructParam(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, int aNum, int aPoste, CStructResu aStructResu, int protocolVersion)
		{
			
			var localBoolean = aTraceThisResuOn?1:0;
			pTracer = aTracer;
			pTraceThisParamOn = (localBoolean != 0);
			pParamNum = aNum;
			pParamPoste = aPoste;
			pResu = aStructResu;
			this.protocolVersion = protocolVersion;
			if (pTraceThisParamOn)
			{
				if (pTracer.traceLevelFilter(10))
				{
					com.lornetro.tracecli.CTraceBuffer localTB = pTracer.popTraceBuffer();
					localTB.appendConstructorName();
					localTB.appendDescr(LIB_PARAM_NUM, pParamNum);
					localTB.appendDescr(LIB_PARAM_POSTE, pParamPoste);
					localTB.appendDescr(LIB_PARAM_RESU, new System.String[]{pResu.toStringDescr()});
					pTracer.trace(this, 9, localTB);
					pTracer.pushTraceBuffer(localTB);
				}
			}
		}
		[LineNumberTable(new byte[]{159, 42, 130, 112, 109, 109, 147, 112, 141, 142, 112, 109, 109, 147, 112, 141, 203, 144, 144})]
		internal virtual int serialize(byte[] aStream, int aOffset)
		{
			
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer localTB = pTracer.popTraceBuffer();
				localTB.appendMethodName("serialize");
				localTB.appendDescr("protocolVersion", protocolVersion);
				pTracer.trace(this, 9, localTB);
				pTracer.pushTraceBuffer(localTB);
			}
			// Shorts are written in the order the stream constructor reads them, and each
			// appendShortInBuffer returns the offset just after what it wrote.
			if (protocolVersion >= 150068)
			{
				if (pTracer.traceLevelFilter(9))
				{
					com.lornetro.tracecli.CTraceBuffer localTB = pTracer.popTraceBuffer();
					localTB.appendMethodName("serializeLevel");
					localTB.appendDescr("protocolVersion", protocolVersion);
					pTracer.trace(this, 9, localTB);
					pTracer.pushTraceBuffer(localTB);
				}
				// The level slot is always written as 0, not the stored pParamLevel.
				aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, 0);
			}
			aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, pParamNum);
			aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, pParamPoste);
			// The offset returned is the one after the result's bytes, ready for the next item.
			return pResu.serialize(aStream, aOffset);
		}
	}
}
