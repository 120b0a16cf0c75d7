/*
 * Abstract base for protocol segments that gather raw bytes into a growable buffer, track how
 * complete they are, and describe themselves for text, trace and XML output. Incoming bytes arrive
 * through the addStream overloads, which all end in the offset/length variant that grows pStream
 * and advances pSize. Subclasses can instead set the buffer directly with setStream, or
 * preallocate it with initStream, and then report progress with setReadyState or
 * setReadyStateComplete. The ready state is an int from 0 to 2 that isEmpty, isComplete and
 * readyStateToString all read. A build timer starts in the constructor and stops in
 * storeCreateDuration, and subclasses supply getStream, which dump and getXmlValue read.
 */
namespace com.lornetro.x3.comm.protocol
{
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using CArrayUtils = com.lornetro.util.CArrayUtils;
	using CBytesFacilities = com.lornetro.util.CBytesFacilities;
	using CXmlFacilities = com.lornetro.util.xml.CXmlFacilities;
	using IDescriber = com.lornetro.util.IDescriber;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using ITracer = com.lornetro.tracecli.ITracer;
	using System;
	using IKVM.Attributes;
	using List = java.util.List;
	using StringBuilder = java.lang.StringBuilder;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Top class of segment library. Declare all methods available for all segments type.
	/// </summary>
	[Implements(new string[] {"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	public abstract class CSegment : java.lang.Object, IDescriber, ITraceDescriber
	{
		public const int WHY_ERR_SEG_PROTOCOL = 200;

		// These LABEL_ and LIB_ strings match the keys that the describe and trace methods below
		// write, but those methods use the literals directly, so changing a constant here does not
		// change their output.
		internal const string LABEL_COMPLETE = "isComplete";
		internal const string LABEL_KIND = "Kind";
		internal const string LABEL_NUM = "Num";
		internal const string LABEL_SEGACTION = "SEGACTION";
		internal const string LABEL_SEGBIN = "SEGBIN";
		internal const string LABEL_SEGFLOW = "SEGFLOW";
		internal const string LABEL_SEGLAUNCH = "SEGLAUNCH";
		internal const string LABEL_SEGLINE = "SEGLINE";
		internal const string LABEL_SEGNODE = "SEGNODE";
		internal const string LABEL_SIZE = "Size";
		internal const string LABEL_TIME = "Time";
		internal const string LABEL_TRACABLE = "Traçable";
		internal const string LIB_ADDED_STREAM_LENGTH = "Added.Stream.length";
		internal const string LIB_AVAILABLE = "AvailableBytes";
		internal const string LIB_CURRENT_STREAM_LENGTH = "Current.Stream.length";
		internal const string LIB_DUMP_PARTIAL = "PartialDump";
		internal const string LIB_INFO_LIMIT_READ = " LIMIT len to read:";
		internal const string LIB_LEN = "Len";
		internal const string LIB_LENGTH_TO_ADD = "LenToAdd";
		internal const string LIB_LENGTH_TO_READ = "LenToRead";
		internal const string LIB_METHODE_ADDSTREAM = "addStream";
		internal const string LIB_METHOD_ADDSTREAM = "addStream";
		internal const string LIB_METHOD_GSL = "getSerializedLength";
		internal const string LIB_METHOD_INITSTREAM = "iniStream";
		internal const string LIB_METHOD_SERIALIZE = "serialize";
		internal const string LIB_OFFSET = "Offset";
		internal const string LIB_READ_OFFSET = "ReadOffset";
		internal const string LIB_SERIALLEN = "SerializedLen";
		internal const string LIB_WHEN = "When";
		internal const string LIB_WHEN_AFTER_ARGS = "After Args";
		internal const string LIB_WHEN_AFTER_EXTS = "After Exts";
		internal const string LIB_WHEN_AFTER_PREFIX = "After Prefix";
		internal const string LIB_WHEN_BEFORE_ARGS = "Before Args";
		internal const string LLABEL_STREAM_LENGTH = "StreamLength";
		internal const string NB_READ_BYTES_LIB = "NbReadBytes";
		internal const string NO_USED_BYTES_LIB = "NO BYTES USED";
		// Ready states: 0 is empty, 1 is partial and 2 is complete. isEmpty, isComplete and
		// setReadyStateComplete compare against the literals 0 and 2, not against these constants.
		internal const int STATE_COMPLETE = 2;
		internal const string STATE_COMPLETE_LIB = "COMPLETE";
		internal const int STATE_EMPTY = 0;
		internal const string STATE_EMPTY_LIB = "EMPTY";
		internal const int STATE_PARTIAL = 1;
		internal const string STATE_PARTIAL_LIB = "PARTIAL";
		internal const string USED_BYTES_LIB = "BYTES USED";

		// Holds the build timer's duration once storeCreateDuration has run, and stays 0 until
		// then.
		private double pBuildDuration;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CTraceTimer pBuildTimer;
		private double pDispatchDuration;
		// Set only through setNbBytesUsed by subclasses; this class only stores and returns it.
		private int pNbBytesUsed;
		private int pReadyState;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ESegmentKind pSegKind;
		// Assigned through setSegNum and left at 0 until then; shown in the full descriptions
		// under "Num".
		private long pSegNum;
		// Count of valid bytes in pStream, which can be smaller than the array length: after
		// initStream(8), pSize is 0 while the array holds 8 bytes. getSize and getStreamSize
		// return this count, while getStreamLength and size return the array length.
		private int pSize;
		// Null before any data arrives, after initStream with a length of 0 or less, and after
		// dispose.
		protected internal byte[] pStream;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private long pTimeCreate;
		protected internal ITracer pTracer;
		// Per-segment trace switch; a trace is written only when this is true and the tracer's
		// level filter also passes.
		protected internal bool pTraceThisSegmentOn;

		[LineNumberTable(new byte[]
			                {
				                159, 87, 65, 67, 233, 159, 189, 237, 74, 237, 69, 232, 69, 232, 83, 232, 93, 104, 104,
				                104, 140, 108, 238, 72
			                }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal CSegment(ITracer aTracer, bool aTraceThisSegmentOn, ESegmentKind aSegKind)
		{
			pBuildDuration = (double) 0.0F;
			pDispatchDuration = (double) 0.0F;
			pNbBytesUsed = 0;
			pReadyState = 0;
			pSize = 0;
			pTracer = aTracer;
			pTraceThisSegmentOn = aTraceThisSegmentOn;
			pSegKind = aSegKind;
			// The creation time and the build timer are both taken at construction, so the "Time"
			// field and the build duration share one starting point.
			pTimeCreate = java.lang.System.currentTimeMillis();
			pBuildTimer = new CTraceTimer();
			pBuildTimer.start();
		}

		[LineNumberTable(390), ThrowsAttribute(typeof(CCommException)), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int addStream(CConnectionBuffer aConnectionBuffer)
		{
			// Only reads the connection buffer's offset and available count; this call does not
			// move the buffer's read offset. The return value is the number of bytes appended, or
			// 0 when the append was rejected.
			return addStream(aConnectionBuffer.getBuffer(), aConnectionBuffer.getReadOffset(),
				aConnectionBuffer.getAvailableBytes());
		}

		[LineNumberTable(new byte[] {159, 62, 98, 108}), ThrowsAttribute(typeof(CCommException)),
		 MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addStream(byte[] aStream)
		{
			// Appends the whole array. The count returned by the inner call is dropped, so a
			// rejected append goes unnoticed here, and a null array throws on aStream.Length.
			addStream(aStream, 0, aStream.Length);
		}

		[IKVM.Attributes.LineNumberTableAttribute(617)]
		public virtual bool isComplete()
		{
			return pReadyState == 2;
		}

		[LineNumberTable(new byte[] {158, 209, 130, 104})]
		internal virtual void setSegNum(long aSegNum)
		{
			pSegNum = aSegNum;
		}

		[LineNumberTable(new byte[] {158, 197, 98, 108, 115}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void storeCreateDuration()
		{
			// Stops the timer and saves its duration, so getBuildDuration stays 0 until this is
			// called.
			pBuildTimer.stop();
			pBuildDuration = (double) pBuildTimer.getDuration();
		}

		[LineNumberTable(new byte[] {159, 71, 98, 114, 114, 105, 146, 114}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Short description; the stream length is added only while the segment is incomplete,
			// to show how much has been buffered so far.
			CStringFacilities.addInStringDescr(aSB, "Size", getSize());
			CStringFacilities.addInStringDescr(aSB, "isComplete", isComplete());
			if (!isComplete())
				CStringFacilities.addInStringDescr(aSB, "StreamLength", getStreamLength());
			CStringFacilities.addInStringDescr(aSB, "Traçable", pTraceThisSegmentOn);
			return aSB;
		}

		[IKVM.Attributes.LineNumberTableAttribute(817), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			// Sizes the builder with getLengthOfDescr, which is 128 here, so a subclass that
			// writes longer descriptions can override it to avoid regrowth.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		[IKVM.Attributes.LineNumberTableAttribute(483), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDescr()
		{
			// Always starts from a capacity of 128, unlike toStringDescr, which asks
			// getLengthOfDescr.
			return addDescrInSB(new StringBuilder(128)).toString();
		}

		[IKVM.Attributes.LineNumberTableAttribute(540)]
		public virtual long getSegNum()
		{
			return pSegNum;
		}

		[IKVM.Attributes.LineNumberTableAttribute(557)]
		public virtual int getStreamLength()
		{
			// Returns the array length, not pSize, so a preallocated but still empty buffer
			// reports its full capacity.
			return pStream == null ? 0 : pStream.Length;
		}

		[IKVM.Attributes.LineNumberTableAttribute(455), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string dump()
		{
			// Dumps the subclass's getStream result rather than pStream, unlike dumpInSB and
			// dump(aPrefix).
			return CUtils.byteStreamToHexString(getStream());
		}

		[LineNumberTable(new byte[] {159, 67, 162, 115, 115, 137, 211, 115}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Trace-buffer counterpart of addDescrInSB with the same keys and the same rule for
			// the stream length.
			aTB.appendDescr("Size", getSize());
			aTB.appendDescr("isComplete", isComplete());
			if (!isComplete())
				aTB.appendDescr("StreamLength", getStreamLength());
			aTB.appendDescr("Traçable", pTraceThisSegmentOn);
			return aTB;
		}

		[LineNumberTable(new byte[]
			                {
				                159, 75, 98, 124, 115, 115, 127, 2
			                }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrFullInTB(CTraceBuffer aTB, int aDescrLevel)
		{
			// Writes kind, size, sequence number and creation time, the same fields as
			// addDescrFullInSB.
			aTB.appendDescr("Kind", new string[] {getKindInString()});
			aTB.appendDescr("Size", getSize());
			aTB.appendDescr("Num", pSegNum);
			aTB.appendDescr("Time", new string[] {CStringFacilities.time2StringMMSSmmm(pTimeCreate)});
			return aTB;
		}

		[IKVM.Attributes.LineNumberTableAttribute(673), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentNode()
		{
			return pSegKind.isSegmentNode();
		}

		[IKVM.Attributes.LineNumberTableAttribute(633), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentAction()
		{
			return pSegKind.isSegmentAction();
		}

		[IKVM.Attributes.LineNumberTableAttribute(243), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrFullInSB(StringBuilder aSB)
		{
			// Defaults to the single-line form.
			return addDescrFullInSB(aSB, false);
		}

		[LineNumberTable(new byte[] {158, 218, 98, 106})]
		internal virtual void setDispatchDuration(double aDispatchDuration)
		{
			pDispatchDuration = (double) (double) aDispatchDuration;
		}

		[IKVM.Attributes.LineNumberTableAttribute(641), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentBinary()
		{
			return pSegKind.isSegmentBinary();
		}

		[IKVM.Attributes.LineNumberTableAttribute(545)]
		public virtual int getSize()
		{
			return pSize;
		}

		[IKVM.Attributes.LineNumberTableAttribute(478)]
		internal virtual double getBuildDuration()
		{
			return pBuildDuration;
		}

		[IKVM.Attributes.LineNumberTableAttribute(501)]
		internal virtual double getDispatchDuration()
		{
			return pDispatchDuration;
		}

		[LineNumberTable(new byte[] {159, 79, 98, 114, 114, 114, 119}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrFullInSB(StringBuilder aSB, bool aMultiLine)
		{
			// Writes the same four fields as addDescrFullInTB.
			CStringFacilities.addInStringDescr(aSB, "Kind", getKindInString());
			CStringFacilities.addInStringDescr(aSB, "Size", getSize());
			CStringFacilities.addInStringDescr(aSB, "Num", pSegNum);
			CStringFacilities.addInStringDescr(aSB, "Time", CStringFacilities.time2StringMMSSmmm(pTimeCreate));
			return aSB;
		}

		[LineNumberTable(509), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getKindInString()
		{
			// The enum constant's name, as written under "Kind".
			return pSegKind.name();
		}

		[LineNumberTable(new byte[]
			                {
				                159, 59, 98, 158, 109, 109, 115, 111, 110, 110, 112, 237, 70, 140, 227, 73, 145, 207,
				                106, 245, 69, 200, 149, 143
			                }), ThrowsAttribute(typeof(CCommException)), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int addStream(byte[] aStream, int aReadOffset, int aAvailableBytes)
		{
			CTraceBuffer traceBuffer;
			// This is the same condition that isTraceBufferOn checks, written inline.
			if (pTraceThisSegmentOn && pTracer.traceLevelFilter(10))
			{
				traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("addStream");
				traceBuffer.appendDescr("Current.Stream.length", getStreamLength());
				traceBuffer.appendDescr("Added.Stream.length", aStream.Length);
				traceBuffer.appendDescr("ReadOffset", aReadOffset);
				traceBuffer.appendDescr("LenToRead", aAvailableBytes);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}

			// Rejects the append and returns 0, changing nothing, when the request is negative or
			// runs past the end of the source. For example, with a 10-byte source, offset 4 and a
			// request of 7, only 6 bytes remain, so the result is 0. A request of 0 passes and
			// appends nothing.
			if (aStream.Length - aReadOffset < aAvailableBytes || aAvailableBytes < 0)
				return 0;
			// Grows the buffer to exactly pSize plus the new count only when the current array is
			// too small. For example, with pSize 5 in a 5-byte array and 3 bytes added, an 8-byte
			// array is made. After initStream(8), adding 3 and then 5 bytes fits with no
			// reallocation.
			if (pSize + aAvailableBytes > getStreamLength())
			{
				byte[] destination = new byte[pSize + aAvailableBytes];
				// Old bytes are copied only when some are held, which also skips the copy when
				// pStream is still null before the first append.
				if (pSize > 0)
					IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(pStream, 0, destination, 0, pSize);
				pStream = destination;
			}
			// New bytes go right after the valid ones, at index pSize, so capacity beyond pSize is
			// filled in order.
			IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(aStream, aReadOffset, pStream, pSize, aAvailableBytes);
			pSize += aAvailableBytes;
			return aAvailableBytes;
		}

		[IKVM.Attributes.LineNumberTableAttribute(562)]
		protected internal virtual int getStreamSize()
		{
			return pSize;
		}

		[LineNumberTable(465), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder dumpInSB(StringBuilder aSB)
		{
			// Passes the whole pStream array, which is not cut down to pSize.
			return CUtils.addByteStreamToHexInSB(aSB, pStream);
		}

		[LineNumberTable(new byte[] {159, 38, 66, 123}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual StringBuilder addXmlTagStartInSB(StringBuilder aSB)
		{
			aSB.append('<').append("seg").append('>');
			return aSB;
		}

		[LineNumberTable(new byte[]
			                {
				                159, 36, 98, 148, 106, 109, 106, 106, 110, 138, 138, 137, 127, 3
			                }), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual StringBuilder addXmlValueInSB(StringBuilder aSB)
		{
			// Writes <dump sz="N">hex</dump>, where N is the valid byte count pSize. For example,
			// 3 buffered bytes give sz="3" followed by the hex dump.
			aSB.append('<').append("dump").append(' ');
			aSB.append("sz");
			aSB.append('=');
			aSB.append('"');
			aSB.append(getStreamSize());
			aSB.append('"');
			aSB.append('>');
			dumpInSB(aSB);
			aSB.append('<').append('/').append("dump").append('>');
			return aSB;
		}

		[LineNumberTable(new byte[] {159, 41, 162, 127, 3}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual StringBuilder addXmlTagEndInSB(StringBuilder aSB)
		{
			aSB.append('<').append('/').append("seg").append('>');
			return aSB;
		}

		[IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 31, 66, 137, 138, 137}),
		 MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addXmlViewInSB(StringBuilder aSB)
		{
			// Start tag, value and end tag are separate virtual steps, so a subclass can change
			// one part and keep the others.
			addXmlTagStartInSB(aSB);
			aSB = addXmlValueInSB(aSB);
			addXmlTagEndInSB(aSB);
			return aSB;
		}

		[IKVM.Attributes.LineNumberTableAttribute(460), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string dump(string aPrefix)
		{
			return CUtils.byteStreamToHexString(aPrefix, pStream);
		}

		[IKVM.Attributes.LineNumberTableAttribute(470), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder dumpInSB(StringBuilder aSB, string aPrefix)
		{
			return CUtils.addByteStreamToHexInSB(aSB, aPrefix, pStream);
		}

		[IKVM.Attributes.LineNumberTableAttribute(488), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDescrFull()
		{
			return getDescrFull(false);
		}


		[IKVM.Attributes.LineNumberTableAttribute(525)]
		internal virtual int getNbBytesUsed()
		{
			return pNbBytesUsed;
		}

		[IKVM.Attributes.LineNumberTableAttribute(530)]
		internal virtual int getReadyState()
		{
			return pReadyState;
		}

		[IKVM.Attributes.LineNumberTableAttribute(535), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getReadyStateInString()
		{
			return readyStateToString(pReadyState);
		}

		[IKVM.Attributes.LineNumberTableAttribute(567)]
		internal virtual ITracer getTracer()
		{
			return pTracer;
		}

		[IKVM.Attributes.LineNumberTableAttribute(576), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXmlValue()
		{
			// Turns getStream's bytes into text with Java's String byte constructor, which uses
			// the platform default charset, then escapes the result for XML.
			return CXmlFacilities.stringToXmlValue(java.lang.String.newhelper(getStream()));
		}

		[IKVM.Attributes.LineNumberTableAttribute(584)]
		protected internal virtual bool hasStream()
		{
			return pStream != null;
		}

		[LineNumberTable(new byte[] {158, 250, 66, 106}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void initStream()
		{
			// A length of 0 leaves pStream null and pSize at 0.
			initStream(0);
		}

		[IKVM.Attributes.LineNumberTableAttribute(625)]
		public virtual bool isEmpty()
		{
			return pReadyState == 0;
		}

		[IKVM.Attributes.LineNumberTableAttribute(649), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentFlow()
		{
			return pSegKind.isSegmentFlow ();
		}

		[IKVM.Attributes.LineNumberTableAttribute(657), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentLaunch()
		{
			return pSegKind.isSegmentLaunch();
		}

		[IKVM.Attributes.LineNumberTableAttribute(665), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentLine()
		{
			return pSegKind.isSegmentLine();
		}

		[IKVM.Attributes.LineNumberTableAttribute(682), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentNode(int aNodeId)
		{
			// Relies on every node-kind segment being a CSegmentNode. The && stops any segment
			// that is not a node before it reaches the cast.
			return isSegmentNode() && ((CSegmentNode) this).isNode(aNodeId);
		}

		[IKVM.Attributes.LineNumberTableAttribute(690), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentReplyByte()
		{
			return pSegKind.isSegmentReplyByte();
		}

		[IKVM.Attributes.LineNumberTableAttribute(698), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentReplyProperties()
		{
			return pSegKind.isSegmentReplyProperties();
		}

		[IKVM.Attributes.LineNumberTableAttribute(706), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isSegmentReplyShort()
		{
			return pSegKind.isSegmentReplyShort();
		}

		[LineNumberTable(new byte[] {158, 216, 98, 104})]
		protected internal virtual void setNbBytesUsed(int aNbBytesUsed)
		{
			pNbBytesUsed = aNbBytesUsed;
		}

		[LineNumberTable(new byte[] {158, 214, 98, 104})]
		internal virtual void setReadyState(int aState)
		{
			// The value is stored without a range check; readyStateToString reports any value
			// outside 1 and 2 as EMPTY.
			pReadyState = aState;
		}

		[LineNumberTable(new byte[] {158, 212, 97, 67, 132, 138, 136})]
		internal virtual void setReadyStateComplete(bool aComplete)
		{
			// true sets complete (2) and false sets partial (1); this method never puts the
			// segment back to empty.
			if (aComplete)
				pReadyState = 2;
			else
				pReadyState = 1;
		}

		[LineNumberTable(new byte[] {158, 207, 129, 68, 109, 106, 110})]
		protected internal virtual void setStream(byte aByte)
		{
			// Replaces any buffered data with a single byte and sets pSize to 1.
			pStream = new byte[1];
			pStream[0] = aByte;
			pSize = pStream.Length;
		}

		[LineNumberTable(new byte[] {158, 204, 66, 104, 110})]
		protected internal virtual void setStream(byte[] aStream)
		{
			// Uses the caller's array itself as the buffer and counts every byte in it as valid; a
			// null array throws on pStream.Length.
			pStream = aStream;
			pSize = pStream.Length;
		}

		[IKVM.Attributes.LineNumberTableAttribute(797)]
		public virtual int size()
		{
			// Same result as getStreamLength: the array length, or 0 when there is no buffer.
			return pStream == null ? 0 : pStream.Length;
		}

		[LineNumberTable(new byte[]
			                {
				                158, 191, 66, 140, 109, 109, 100, 151, 110, 111, 127, 0, 112, 143
			                }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceSerialize(string aWhen, byte[] aStream, int aOffset, int aLen)
		{
			// Traces a hex dump of aLen bytes from aOffset in the given stream. The trace buffer
			// is taken from the tracer and given back after use.
			if (isTraceBufferOn())
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("serialize");
				if (aWhen != null)
					traceBuffer.appendDescr("When", new string[] {aWhen});
				traceBuffer.appendDescr("Offset", aOffset);
				traceBuffer.appendDescr("Len", aLen);
				traceBuffer.appendDescr("PartialDump", new string[]
					{CBytesFacilities.byteBufferBin2Hexa(aStream, aOffset, aLen)});
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		[LineNumberTable(new byte[]
			                {
				                158, 186, 98, 137, 109, 109, 100, 151, 110, 112, 143
			                }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void traceSerialize(string aWhen, int aOffset)
		{
			// Offset-only form of the serialize trace, for steps with no byte range to show.
			if (isTraceBufferOn())
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("serialize");
				if (aWhen != null)
					traceBuffer.appendDescr("When", new string[] {aWhen});
				traceBuffer.appendDescr("Offset", aOffset);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		[LineNumberTable(new byte[]
			                {
				                158, 248, 66, 116, 104, 137, 109, 109, 127, 0, 112, 143
			                }), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void initStream(int aLength)
		{
			// A length above 0 allocates a zero-filled array but resets pSize to 0, so later
			// addStream calls fill it from the start without reallocating until the capacity is
			// passed. The trace shows -1 when no array was made.
			pStream = aLength <= 0 ? null : new byte[aLength];
			pSize = 0;
			if (isTraceBufferOn())
			{
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("iniStream");
				traceBuffer.appendDescr("Current.Stream.length", pStream == null ? -1 : pStream.Length);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
		}

		[IKVM.Attributes.LineNumberTableAttribute(713), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool isTraceBufferOn()
		{
			return pTraceThisSegmentOn && pTracer.traceLevelFilter(10);
		}

		[IKVM.Attributes.LineNumberTableAttribute(520)]
		public virtual int getLengthOfDescr()
		{
			// Capacity that toStringDescr gives its builder; subclasses may override it.
			return 128;
		}

		[LineNumberTable(new byte[] {159, 96, 162, 104})]
		public virtual void dispose()
		{
			// Drops only the buffer; pSize, the ready state and the counters keep their values,
			// while getStreamLength and size then return 0.
			pStream = null;
		}

		[LineNumberTable(new byte[] {159, 44, 130, 127, 5}), ThrowsAttribute(typeof(CCommException)),
		 Signature("(Ljava/util/List<Ljava/lang/Byte;>;)V"), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addStream(List aStream)
		{
			// Unboxes the list of Bytes into a primitive array through CArrayUtils, then appends
			// it whole, with the same silent result on rejection as addStream(byte[]).
			addStream(CArrayUtils.toPrimitive((java.lang.Byte[]) aStream.toArray(new java.lang.Byte[aStream.size()])));
		}

		[LineNumberTable(new byte[] {159, 43, 162, 111})]
		protected internal virtual void addToStreamSize(int aSize)
		{
			// Advances the valid-byte count without touching the array, for subclasses that write
			// into pStream directly. The caller must keep pSize within the array length.
			pSize += aSize;
		}

		[LineNumberTable(new byte[] {159, 19, 97, 67}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDescrFull(bool aMultiLine)
		{
			// Capacity is 256 plus the buffer length, so a 100-byte stream starts with 356.
			return addDescrFullInSB(new StringBuilder(256 + getStreamLength()), aMultiLine).toString();
		}

		[LineNumberTable(new byte[] {159, 108, 98, 179, 135, 135})]
		internal static string readyStateToString(int aState)
		{
			// 0, and any value other than 1 or 2, falls through to EMPTY; for example, 5 gives
			// "EMPTY".
			switch (aState)
			{
				case 0:
					break;
				case 1:
					return STATE_PARTIAL_LIB;
				case 2:
					return STATE_COMPLETE_LIB;
			}
			return STATE_EMPTY_LIB;
		}

		// Subclasses supply the byte form that dump() and getXmlValue render.
		public abstract byte[] getStream();
	}
}
