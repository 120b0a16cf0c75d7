/*
 * Holds the shared state and text output for one extendable node of a protocol segment: its index,
 * parent segment arguments, node definition, loaded flag and untyped value. Subclasses supply the
 * length, value text, serialized length, load, serialize and setExtendValue, and the base methods
 * build descriptions, XML views and trace records on top of them. In CNodeExtendBinary, load calls
 * traceLoad when call tracing is on and then setLoaded once the value is stored. Every trace path
 * here is gated by the per-node flag given at construction together with the tracer's level
 * filter, except the buffer dump inside traceLoad, which checks only the tracer.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// Classe abstraite pour les noeuds de type extendable.
	/// </summary>
	[Implements(new string[] 
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public abstract class CNodeExtend : java.lang.Object, IDescriber, ITraceDescriber
	{
		internal const string AVAILABLE_LIB = "Available";
		internal const string LIB_EXTEND = "EXTEND BUFFER";
		internal const string LIB_METHOD_LOAD = "load";
		internal const string LIB_METHOD_SETEXTVALUE = "setExtendValue";
		internal const string LIB_SIZE_AVAILABLE = "SizeAvailable";
		internal const string LIB_SIZE_OF_EXTEND = "SizeOfExtend";
		internal const string LOADED_LIB = "Loaded";
		internal const string MESS_CLASS_NOT_VALID = "[%s] is not a valid class to set a [%s] argument.";
		internal const string METHOD_LOAD_LIB = "load";
		internal const string METHOD_SETLOADED_LIB = "setLoaded";
		internal const string OFFSET_LIB = "Offset";
		// Matches the four-byte length prefix that CNodeExtendBinary.load requires before it reads
		// any value bytes.
		public const int STREAM_LENGTH_MINI = 4;
		// Position of this node, set by the constructor and returned by getIdx.
		internal int pIdx = 0;
		internal bool pLoaded = false;
		internal int pNbNullBytes = 0;
		protected internal CDefNodeExtend pNodeDefinitionExtend;
		internal CSegmentArgs pParentSegmentArgs;
		internal ITracer pTracer;
		internal bool pTraceThisExtendOn;
		protected internal int pRemoteProtocolNum;
		// Untyped value where null means no value; hasValue reports this and CNodeExtendBinary
		// turns it into a length of -1.
		internal object pValue = null;

		[LineNumberTable(new byte[]
		{
			159, 
			114, 
			98, 
			115, 
			117, 
			39, 
			135
		})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// The length comes from the subclass, so for a binary node without a value this
			// records -1.
			aTB.appendDescr("len", getLength());
			// The type text is passed to appendDescr as a one-element array.
			string[] s = {
				pNodeDefinitionExtend.getTypeInString()
			};
			aTB.appendDescr("typ", s);
			return aTB;
		}

		// Stands for an abstract member: subclasses override it, and this body only throws
		// AbstractMethodError.
		[IKVM.Attributes.Modifiers(Modifiers.Abstract)]
		internal virtual int getLength()
		{
			throw new java.lang.AbstractMethodError("com.lornetro.x3.comm.protocol.CNodeExtend.getLength()I");
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			66,
			116,
			104,
			38,
			134,
			106
		})]
		internal virtual java.lang.StringBuilder addXmlTagStartInSB(java.lang.StringBuilder aSB)
		{
			// Builds the opening tag with a len attribute, for example a 3-byte value gives an ext
			// tag carrying len 3, and closes it with '>' only after the attribute.
			aSB.append('<').append("ext");
			CStringFacilities.addInStringAttributs(aSB, "len", getLength());
			aSB.append('>');
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			66,
			127,
			3
		})]
		internal virtual java.lang.StringBuilder addXmlTagEndInSB(java.lang.StringBuilder aSB)
		{
			// Closing ext tag that pairs with the one from addXmlTagStartInSB.
			aSB.append('<').append('/').append("ext");
			aSB.append('>');
			return aSB;
		}

		[IKVM.Attributes.Modifiers(Modifiers.Abstract)]
		internal virtual string getValue()
		{
			throw new java.lang.AbstractMethodError("com.lornetro.x3.comm.protocol.CNodeExtend.getValue()Ljava.lang.String;");
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			130,
			110
		})]
		internal virtual java.lang.StringBuilder addXmlValueInSB(java.lang.StringBuilder aSB)
		{
			// The value is escaped for XML through getXmlValue, so a null value text depends on
			// how stringToXmlValue treats null.
			aSB.append(getXmlValue());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			97,
			67,
			233,
			28,
			200,
			200,
			232,
			88,
			232,
			69,
			105,
			104,
			104,
			104,
			105,
			105
		})]
		internal CNodeExtend(ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
		{
			// Every field is reset to its default before the arguments are assigned, so a new node
			// always starts unloaded and without a value.
			bool _aTraceThisExtendOn = aTraceThisExtendOn;
			pIdx = 0;
			pLoaded = false;
			pNbNullBytes = 0;
			pValue = null;
			pRemoteProtocolNum = protocolVersion;
			pTracer = aTracer;
			pTraceThisExtendOn = _aTraceThisExtendOn;
			pIdx = aIdx;
			pParentSegmentArgs = aSegmentArgs;
			pNodeDefinitionExtend = aNodeDefinitionExtend;
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			137,
			138,
			137
		})]
		internal virtual java.lang.StringBuilder addXmlViewInSB(java.lang.StringBuilder aSB)
		{
			// All three steps append into the same builder; only the value step's returned builder
			// is kept.
			addXmlTagStartInSB(aSB);
			aSB = addXmlValueInSB(aSB);
			addXmlTagEndInSB(aSB);
			return aSB;
		}

		[LineNumberTable(221)]
		internal bool isLoaded()
		{
			return pLoaded;
		}

		[LineNumberTable(168)]
		internal virtual int getIdx()
		{
			return pIdx;
		}

		[LineNumberTable(190)]
		public virtual int getLengthOfDescr()
		{
			// Capacity hint for toStringDescr: 32 characters plus three per value byte, so a
			// 10-byte value gives 62 and a missing value (length -1) gives 29.
			return 32 + getLength() * 3;
		}

		[LineNumberTable(new byte[]
		{
			159,
			117,
			98,
			104,
			38,
			134,
			109,
			38,
			134
		})]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "len", getLength());
			CStringFacilities.addInStringDescr(aSB, "typ", pNodeDefinitionExtend.getTypeInString());
			return aSB;
		}

		[LineNumberTable(175)]
		internal virtual string getInfo()
		{
			return pNodeDefinitionExtend.getInfo();
		}

		[LineNumberTable(194)]
		public virtual CSegmentArgs getParentSegmentArgs()
		{
			return pParentSegmentArgs;
		}

		[IKVM.Attributes.Modifiers(Modifiers.Abstract)]
		internal virtual int getSerializedLength()
		{
			throw new java.lang.AbstractMethodError("com.lornetro.x3.comm.protocol.CNodeExtend.getSerializedLength()I");
		}

		[LineNumberTable(203)]
		internal virtual string getTypeInString()
		{
			return pNodeDefinitionExtend.getTypeInString();
		}

		[LineNumberTable(217)]
		internal virtual bool hasValue()
		{
			// True exactly when pValue is not null.
			return (pValue == null ? 0 : 1) != 0;
		}

		[LineNumberTable(250)]
		private bool isTraceOn(int aLevel)
		{
			// Both the per-node flag and the tracer's level filter must pass; the callers below
			// use level 10 for buffers, 1 for calls and 9 for debug.
			return pTraceThisExtendOn && pTracer.traceLevelFilter(aLevel);
		}

		[LineNumberTable(228)]
		internal virtual bool isTraceBufferOn()
		{
			return isTraceOn(10);
		}

		[LineNumberTable(235)]
		internal virtual bool isTraceCallsOn()
		{
			return isTraceOn(1);
		}

		[LineNumberTable(242)]
		internal virtual bool isTraceDebugOn()
		{
			return isTraceOn(9);
		}

		// Abstract; CNodeExtendBinary's override reads from aStream at aOffset with aAvailable
		// bytes left and returns the offset just past what it consumed.
		[IKVM.Attributes.Modifiers(Modifiers.Abstract)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			throw new java.lang.AbstractMethodError("com.lornetro.x3.comm.protocol.CNodeExtend.load([BIII)I");
		}

		[LineNumberTable(new byte[]
		{
			159,
			72,
			130,
			136,
			126,
			109,
			109,
			115,
			117,
			39,
			135,
			112,
			175
		})]
		internal virtual void setLoaded()
		{
			// The flag is set before tracing so the record shows Loaded as true.
			pLoaded = true;
			if (pTraceThisExtendOn && pTracer.traceLevelFilter(9))
			{
				// Takes a trace buffer with popTraceBuffer and hands it back with pushTraceBuffer
				// once the record is traced.
				CTraceBuffer a = pTracer.popTraceBuffer();
				a.appendMethodName("setLoaded");
				a.appendDescr("Loaded", pLoaded);
				string[] s = {
					pNodeDefinitionExtend.getTypeInString()
				};
				a.appendDescr("typ", s);
				pTracer.trace(this, 9, a);
				pTracer.pushTraceBuffer(a);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			68,
			98,
			104
		})]
		public virtual void setParentSegmentArgs(CSegmentArgs pParentSegmentArgs)
		{
			this.pParentSegmentArgs = pParentSegmentArgs;
		}

		[IKVM.Attributes.Modifiers(Modifiers.Abstract)]
		internal virtual int serialize(byte[] aStream, int aOffset)
		{
			throw new java.lang.AbstractMethodError("com.lornetro.x3.comm.protocol.CNodeExtend.serialize([BI)I");
		}

		[IKVM.Attributes.Modifiers(Modifiers.Abstract)]
		internal virtual void setExtendValue(object aValue, int protocolVersion)
		{
			throw new java.lang.AbstractMethodError("com.lornetro.x3.comm.protocol.CNodeExtend.setExtendValue(Ljava.lang.Object;I)V");
		}

		[LineNumberTable(new byte[]
		{
			159,
			62,
			162,
			105,
			100,
			174,
			109,
			110,
			111,
			115,
			117,
			39,
			135,
			111,
			105,
			143,
			112,
			104,
			109,
			145,
			176,
			100,
			143
		})]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		internal virtual void traceLoad(CTraceBuffer aTB, byte[] aStream, int aOffset, int aAvailable, int aExtendSize)
		{
			// A buffer popped here is pushed back at the end; a buffer supplied by the caller is
			// neither pushed back nor cleared here except for the dump step below.
			bool bufferGiven = aTB != null;
			if (!bufferGiven)
				aTB = pTracer.popTraceBuffer();
			aTB.appendMethodName("load");
			aTB.appendDescr("Offset", aOffset);
			aTB.appendDescr("Available", aAvailable);
			// Loaded is read at trace time; CNodeExtendBinary traces before setLoaded, so a first
			// load shows false here.
			aTB.appendDescr("Loaded", isLoaded());
			string[] s = {
				pNodeDefinitionExtend.getTypeInString()
			};
			aTB.appendDescr("typ", s);
			aTB.appendDescr("len", aExtendSize);
			addDescrInTB(aTB);
			// The call record goes out at level 1, and only if the tracer also passes level 10
			// does a second record with the raw bytes follow.
			pTracer.trace(this, 1, aTB);
			if (pTracer.traceLevelFilter(10))
			{
				// The buffer is cleared so the dump carries only its label and aExtendSize bytes
				// from aOffset in hex, which for a binary node includes the four length bytes.
				aTB.delete();
				aTB.appendMethodName("EXTEND BUFFER");
				aTB.append(CBytesFacilities.byteBufferBin2Hexa(aStream, aOffset, aExtendSize));
				pTracer.trace(this, 9, aTB);
			}
			if (!bufferGiven)
				pTracer.pushTraceBuffer(aTB);
		}

		[LineNumberTable(213)]
		public virtual string getXmlValue()
		{
			return CXmlFacilities.stringToXmlValue(getValue());
		}

		[LineNumberTable(309)]
		public virtual string toStringDescr()
		{
			// The builder is presized with getLengthOfDescr before the description is appended.
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
	}
}
