/*
 * Defines the common base for one argument of a protocol node: it holds the argument's definition,
 * cached type and text value, and provides shared XML, description, trace and binary helpers.
 * Subclasses supply the value-specific parts (getStringValue, getSerializedLength, serialize, load
 * and setArgValue), and the base methods build on them. getSerialized sizes a buffer from
 * getSerializedLength and fills it with serialize, and addXmlViewInSB wraps getXmlValue between
 * the start and end tags. A subclass's load calls setLoaded once its bytes are read and may call
 * traceLoad to log them. Tracing an argument needs both its own flag and the tracer's level filter
 * to pass.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.protocol.defs;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using Array = System.Array;
using Object = System.Object;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public abstract class CNodeArg : java.lang.Object, IDescriber, ITraceDescriber
	{
		
		// Tracer used for level filtering and trace output, and for lending a trace buffer in
		// traceLoad.
		protected internal ITracer pTracer;
		
		// Per-argument switch; isTraceOn also needs this to be true, on top of the tracer's level
		// check.
		protected internal bool pTraceThisArgOn;
		
		// Definition that supplies the id and type text; the constructor dereferences it, so it
		// must not be null.
		protected internal CDefNodeArg pNodeDefinitionArg;
		
		// Type code copied from the definition at construction; isType and getType read this copy.
		protected internal int pType;
		
		// Cached text form of the value; null until a subclass fills it.
		protected internal string pStringValue;
		
		internal const string EMPTY = "";
		
		// Set by setLoaded after a subclass has read its bytes from a stream; nothing in this
		// class clears it.
		protected internal bool pLoaded;
		
		protected internal int pNbNullBytes;
		
		protected internal int pRemoteProtocolNum;
		
		// Initial capacity passed to the StringBuilder in toStringDescr through getLengthOfDescr.
		internal const int LEN_OF_DESCR = 32;
		
		internal const string MESS_CLASS_NOT_VALID = "[%s] is not a valid class to set a [%s] argument.";
		
		internal const string METHOD_LOAD_LIB = "load";
		
		internal const string OFFSET_LIB = "Offset";
		
		internal const string AVAILABLE_LIB = "Available";
		
		internal const string LIB_METHOD_SETARGVALUE = "setArgValue";
		
		internal const string LIB_METHOD_SETONEARGVALUE = "setOneArgValue";
		
		internal const string LOADED_LIB = "Loaded";
		
		internal const string LIB_ARG = "ARG BUFFFER";
		public abstract string getStringValue();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 107, 66, 148, 106, 109, 106, 106, 115, 138, 106, 109, 106, 106, 115, 106, 138})]
		internal virtual StringBuilder addXmlTagStartInSB(StringBuilder aSB)
		{
			// Emits an opening tag of the form <arg id="X" typ="Y">. The id and type text are
			// appended as they are, without the XML escaping that getXmlValue applies to the
			// value.
			aSB.append('<').append("arg");
			aSB.append(' ');
			aSB.append("id");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pNodeDefinitionArg.getId());
			aSB.append('"');
			aSB.append(' ');
			aSB.append("typ");
			aSB.append('=');
			aSB.append('"');
			aSB.append(pNodeDefinitionArg.getTypeInString());
			aSB.append('"');
			aSB.append('>');
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(242)]
		public virtual string getXmlValue()
		{
			// Escapes the subclass's text value for use as XML element content.
			return CXmlFacilities.stringToXmlValue(getStringValue());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(132)]
		internal virtual StringBuilder addXmlTagEndInSB(StringBuilder aSB)
		{
			return aSB.append('<').append('/').append("arg").append('>');
		}
		
		internal abstract int getSerializedLength();
		
		internal abstract int serialize(byte[] aStream, int aOffset);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 94, 66, 109, 106})]
		internal virtual byte[] getSerialized()
		{
			// Allocates exactly getSerializedLength bytes and lets serialize fill them from offset
			// 0, so the two overrides must agree on the size.
			byte[] serialized;
			serialized = new byte[getSerializedLength()];
			serialize(serialized, 0);
			return serialized;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(306)]
		internal virtual bool isTraceOn(int aLevel)
		{
			// True only when this argument's own flag is set and the tracer accepts aLevel.
			return pTraceThisArgOn && pTracer.traceLevelFilter(aLevel) ? true : false;
		}
		
		[LineNumberTable(176)]
		public virtual int getLengthOfDescr()
		{
			// This is only a starting capacity; the builder grows if the description is longer.
			return 32;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 118, 66, 119, 119})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// The description lists the definition's id and type text, not the value; addDescrInTB
			// logs the value instead.
			CStringFacilities.addInStringDescr(aSB, "id", pNodeDefinitionArg.getId());
			CStringFacilities.addInStringDescr(aSB, "typ", pNodeDefinitionArg.getTypeInString());
			return aSB;
		}
		
		[LineNumberTable(258)]
		internal virtual bool isLoaded()
		{
			return pLoaded;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 115, 98, 127, 3})]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// The trace entry pairs the id with the current text value, so getStringValue must be
			// usable at this point.
			aTB.appendDescr(pNodeDefinitionArg.getId(), new string[]{getStringValue()});
			return aTB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 122, 65, 67, 233, 27, 232, 72, 200, 232, 90, 104, 104, 104, 114, 105})]
		internal CNodeArg(ITracer aTracer, bool aTraceThisArgOn, CDefNodeArg aNodeDefinitionArg, int remoteProtocolNum)
		{
			pStringValue = null;
			pLoaded = false;
			pNbNullBytes = 0;
			pTracer = aTracer;
			pTraceThisArgOn = aTraceThisArgOn;
			pNodeDefinitionArg = aNodeDefinitionArg;
			// Caches the type code so that isType and getType don't go back to the definition.
			pType = pNodeDefinitionArg.getType();
			pRemoteProtocolNum = remoteProtocolNum;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]{159, 113, 130, 137, 142, 137})]
		internal virtual StringBuilder addXmlViewInSB(StringBuilder aSB)
		{
			// Start tag, escaped value and end tag are written in this order into the same
			// builder.
			addXmlTagStartInSB(aSB);
			aSB.append(getXmlValue());
			addXmlTagEndInSB(aSB);
			return aSB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(165)]
		public virtual string getId()
		{
			return pNodeDefinitionArg.getId();
		}
		
		[LineNumberTable(184)]
		internal virtual int getNbNullBytes()
		{
			return pNbNullBytes;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(204)]
		internal virtual byte[] getSerializedContent()
		{
			return getSerialized();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(214)]
		internal virtual int getSerializedContentLength()
		{
			return getSerializedLength();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(233)]
		public virtual int getStringValueLength()
		{
			// Length of the text form; this relies on getStringValue not returning null.
			return java.lang.String.instancehelper_length(getStringValue());
		}
		
		[LineNumberTable(250)]
		internal virtual bool canHaveMultipleValues()
		{
			// Single-valued by default; subclasses that pack several values override this to
			// return true.
			return false;
		}
		
		[LineNumberTable(266)]
		internal virtual bool isType(int aType)
		{
			return pType == aType;
		}
		
		[LineNumberTable(274)]
		internal virtual int getType()
		{
			return pType;
		}
		
		[LineNumberTable(282)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getTypeInString()
		{
			return pNodeDefinitionArg.getTypeInString();
		}
		
		[LineNumberTable(291)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isTraceCallsOn()
		{
			return isTraceOn(1);
		}
		
		[LineNumberTable(298)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isTraceDebugOn()
		{
			return isTraceOn(9);
		}
		
		[Obsolete]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal abstract int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion);
		
		[LineNumberTable(new byte[]{159, 60, 130, 104})]
		internal virtual void setLoaded()
		{
			pLoaded = true;
		}
		
		[Throws(new string[] { "java.lang.Throwable" })]
		internal abstract void setArgValue(object aValue);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(347)]
		public virtual string toStringDescr()
		{
			// Builds the description in a fresh builder sized by getLengthOfDescr.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]{159, 53, 162, 147, 137, 100, 174, 109, 110, 111, 115, 
			127, 2, 111, 105, 144, 144, 104, 109, 113, 176, 100, 175})]
		internal virtual void traceLoad(CTraceBuffer aTB, byte[] aStream, int aOffset, int aAvailable, int aArgSize)
		{
			// Nothing is traced unless the tracer passes level 10; the entries themselves are
			// written at level 9.
			if (pTracer.traceLevelFilter(10))
			{
				bool hadBuffer;
				hadBuffer = aTB != null;
				// When the caller passes no buffer, one is borrowed from the tracer and handed
				// back at the end. A buffer supplied by the caller is left for the caller to
				// manage.
				if (!hadBuffer)
				{
					aTB = pTracer.popTraceBuffer();
				}
				aTB.appendMethodName(METHOD_LOAD_LIB);
				aTB.appendDescr(OFFSET_LIB, aOffset);
				aTB.appendDescr(AVAILABLE_LIB, aAvailable);
				aTB.appendDescr(LOADED_LIB, isLoaded());
				aTB.appendDescr("typ", new string[] { pNodeDefinitionArg.getTypeInString() });
				aTB.appendDescr("sz", aArgSize);
				// The first entry holds the method name, offset, available byte count, loaded
				// flag, type and size, then the id and value.
				addDescrInTB(aTB);
				pTracer.trace(this, 9, aTB);
				if (pTracer.traceLevelFilter(10))
				{
					// Clears the buffer and reuses it for a second entry: the aArgSize raw bytes
					// from aOffset, in hexadecimal.
					aTB.delete();
					aTB.appendMethodName(LIB_ARG);
					aTB.append(CBytesFacilities.byteBufferBin2Hexa(aStream, aOffset, aArgSize));
					pTracer.trace(this, 9, aTB);
				}
				if (!hadBuffer)
				{
					pTracer.pushTraceBuffer(aTB);
				}
			}
			return;
		}
	}
}
