/*
 * Turns the bytes of an incoming action segment into a CSegmentAction, or into a
 * CSegmentActionExtended when the remote protocol's definition of that action has definition
 * extends; it can also build such a segment directly from an action id. A header is parsed in a
 * fixed order: an IST data block whose length comes from CStructIstDatas.getStreamSize, then a
 * data-size short, then an action-id short. The action id is looked up in the definitions that
 * CProtocolDefs holds for the remote protocol number. The two newSegment overrides delegate here,
 * one working over a CConnectionBuffer's bytes and one reading an InputStream with blocking reads.
 * Debug tracing borrows a buffer from the tracer with popTraceBuffer and hands it back with
 * pushTraceBuffer.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;
using java.io;
using System;
namespace com.lornetro.x3.comm.protocol {
public class CSegmentActionFactory : com.lornetro.x3.comm.protocol.CSegmentFactory {
/// <summary>
/// Builds an action segment around a new IST data object made from the same tracer, trace flag and
/// protocol number, then defers to the five-argument overload.
/// </summary>
public static com.lornetro.x3.comm.protocol.CSegmentAction buildSegmentAction(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, int aActionId) {
bool traceOn = aTraceThisConnOn;
return com.lornetro.x3.comm.protocol.CSegmentActionFactory.buildSegmentAction(aTracer, traceOn, aRemoteProtocolNum, aActionId, new com.lornetro.x3.comm.protocol.CStructIstDatas(aTracer, traceOn, aRemoteProtocolNum));
}
/// <summary>
/// Chooses the segment class from the action definition of aRemoteProtocolNum. A missing definition
/// still yields a plain CSegmentAction, which then carries a null definition.
/// </summary>
public static com.lornetro.x3.comm.protocol.CSegmentAction buildSegmentAction(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, int aActionId, com.lornetro.x3.comm.protocol.CStructIstDatas aIstDatas) {
bool traceOn = aTraceThisConnOn;
if (traceOn && aTracer.isTraceDebugOn()) {
// Each popTraceBuffer is paired with the pushTraceBuffer at the end of the block, which returns
// the buffer to the tracer once the trace has been written.
com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
traceBuffer.appendMethodName(com.lornetro.x3.comm.protocol.CSegmentFactory.LIB_METHOD_BUILDSEGACT);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentFactory.LIB_ACTIONID, aActionId);
// The protocol definition is looked up here only to record whether its definitions were loaded
// when the action was requested.
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentFactory.LIB_DEFSISLOADED, com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).isLoaded());
aIstDatas.addDescrInTB(traceBuffer);
aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.CFactoryOfSegment>.Value, 9, traceBuffer);
aTracer.pushTraceBuffer(traceBuffer);
}
// findAction can return null for an unknown action id. That case is handled by the selection below
// rather than by throwing.
com.lornetro.x3.comm.protocol.defs.CDefAction defAction = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(aTracer, aActionId);
if (traceOn && aTracer.isTraceDebugOn()) {
com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
traceBuffer.appendMethodName(com.lornetro.x3.comm.protocol.CSegmentFactory.LIB_METHOD_BUILDSEGACT);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentFactory.LIB_ACTIONID, aActionId);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentFactory.LIB_HASDEF, defAction != null);
aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.CFactoryOfSegment>.Value, 9, traceBuffer);
aTracer.pushTraceBuffer(traceBuffer);
}
// The null test must come first, or hasDefinitionExtends would be called on a missing definition.
if (defAction == null || !defAction.hasDefinitionExtends()) {
return new com.lornetro.x3.comm.protocol.CSegmentAction(aTracer, traceOn, aRemoteProtocolNum, aActionId, defAction, aIstDatas);
}
return new com.lornetro.x3.comm.protocol.CSegmentActionExtended(aTracer, traceOn, aRemoteProtocolNum, aActionId, defAction, aIstDatas);
}
public CSegmentActionFactory(com.lornetro.tracecli.ITracer aTracer) : base(aTracer) {
}
/// <summary>
/// Parses an action segment header from aBuffer starting at aOffset, with aLong bytes available;
/// the code 12 thrown when the IST data or the header is not all there yet passes through, any
/// other failure surfaces as CCommException code 5.
/// </summary>
internal static com.lornetro.x3.comm.protocol.CSegmentAction buildSegmentAction(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, byte[] aBuffer, int aOffset, int aLong) {
bool traceOn = aTraceThisConnOn;
try {
// Makes sure the base header bytes are present before getStreamSize inspects them. The general
// catch below wraps this exception as CANT_READ unless its code matches LENGTH_ERROR.
if (aLong < com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE) {
throw new com.lornetro.x3.comm.util.CCommException(200, new java.lang.StringBuilder().append("StreamLen [").append(aLong).append("] < SEGACT_HEADER_BASE_SIZE [").append(com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE).append("]").toString());
}
// Reads the length of the IST block that starts at aOffset, looking at no more than aLong bytes. A
// negative result is rejected as LENGTH_ERROR.
int streamSize = com.lornetro.x3.comm.protocol.CStructIstDatas.getStreamSize(aBuffer, aOffset, aLong, aRemoteProtocolNum);
if (streamSize < 0) {
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_NOTENOUGHTBYTES_RE);
}
// The header is the IST block, the data-size field and the action-id field. For example, a 10-byte
// IST block with two-byte size and id fields gives headerSize 10 + 2 + 2 = 14, so aLong must be at
// least 14 before the id can be read.
int headerSize = streamSize + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_LONG_SIZE + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_ACTION_SIZE;
if (aLong < headerSize) {
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_NOTENOUGHTBYTES_AH);
}
// The action id sits directly after the data-size field, at aOffset + streamSize +
// SEGACT_HEADER_LONG_SIZE.
int actionid = com.lornetro.util.CBytesFacilities.bytesToShort(aBuffer, aOffset + streamSize + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_LONG_SIZE);
if (traceOn && aTracer.traceLevelFilter(10)) {
com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
traceBuffer.appendMethodName(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_METHOD_NEWSEG);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_HEADERSIZE, headerSize);
traceBuffer.appendDescr("SizeOfResu", streamSize);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_ACTIONID, actionid);
aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.CFactoryOfSegment>.Value, 9, traceBuffer);
aTracer.pushTraceBuffer(traceBuffer);
}
// The IST data object is built over the first streamSize bytes at aOffset, and the remote protocol
// number is passed in both of its protocol arguments.
com.lornetro.x3.comm.protocol.CStructIstDatas aIstDatas = new com.lornetro.x3.comm.protocol.CStructIstDatas(aTracer, traceOn, aRemoteProtocolNum, aBuffer, aOffset, streamSize, aRemoteProtocolNum);
com.lornetro.x3.comm.protocol.CSegmentAction result = null;
// The data-size field follows the IST block. completeSize adds it to the IST block and the size
// field: streamSize 10, a two-byte size field and dataSize 30 give completeSize 42.
int dataSize = com.lornetro.util.CBytesFacilities.bytesToShort(aBuffer, aOffset + streamSize);
int completeSize = streamSize + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_LONG_SIZE + dataSize;
if (traceOn && aTracer.traceLevelFilter(10)) {
com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
traceBuffer.appendMethodName(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_METHOD_NEWSEG);
traceBuffer.appendDescr("ActionSegDataSize", dataSize);
traceBuffer.appendDescr("wCompleteSize", completeSize);
aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.CFactoryOfSegment>.Value, 9, traceBuffer);
aTracer.pushTraceBuffer(traceBuffer);
}
com.lornetro.x3.comm.protocol.defs.CDefAction action = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(aTracer, actionid);
// Uses the same selection rule as the id-based overload, but here the header and complete sizes
// are also passed so the segment knows its extent in the buffer.
if (action != null && action.hasDefinitionExtends()) {
result = new com.lornetro.x3.comm.protocol.CSegmentActionExtended(aTracer, traceOn, aRemoteProtocolNum, actionid, action, aIstDatas, headerSize, completeSize);
} else {
result = new com.lornetro.x3.comm.protocol.CSegmentAction(aTracer, traceOn, aRemoteProtocolNum, actionid, action, aIstDatas, headerSize, completeSize);
}
return result;
} catch (com.lornetro.x3.comm.util.CCommException ex) when (ex.isWhy(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR)) {
throw;
} catch (System.Exception ex) {
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, ex, "Can't build segmentAction.");
}
}
/// <summary>
/// Blocking variant that reads the header straight from the stream. Any failure surfaces as
/// CCommException code 5.
/// </summary>
internal static com.lornetro.x3.comm.protocol.CSegmentAction buildSegmentActionBlocked(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisConnOn, int aRemoteProtocolNum, InputStream aBuffer) {
bool traceOn = aTraceThisConnOn;
try {
byte[] header = new byte[com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE];
// Only the base header size is read first, because the IST block length is unknown until
// getStreamSize has seen those bytes.
header = com.lornetro.x3.comm.protocol.CSegmentFactory.readByte(aBuffer, com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE);
int streamSize = com.lornetro.x3.comm.protocol.CStructIstDatas.getStreamSize(header, 0, com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE, aRemoteProtocolNum);
if (streamSize < 0) {
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_NOTENOUGHTBYTES_RE);
}
int headerSize = streamSize + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_LONG_SIZE + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_ACTION_SIZE;
byte[] headerArray = new byte[headerSize];
// The rest of the header, headerSize minus the bytes already read, is read next. The two parts are
// joined into headerArray so the offsets below start at 0, where the buffer variant starts at
// aOffset.
byte[] restArray = com.lornetro.x3.comm.protocol.CSegmentFactory.readByte(aBuffer, headerSize - com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE);
System.Array.Copy(header, 0, headerArray, 0, com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE);
System.Array.Copy(restArray, 0, headerArray, com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_BASE_SIZE, restArray.Length);
header = headerArray;
// Same position as in the buffer variant, but relative to 0 because header now holds only this
// segment's header.
int actionid = com.lornetro.util.CBytesFacilities.bytesToShort(header, streamSize + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_LONG_SIZE);
if (traceOn && aTracer.traceLevelFilter(10)) {
com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
traceBuffer.appendMethodName(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_METHOD_NEWSEG);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_HEADERSIZE, headerSize);
traceBuffer.appendDescr("SizeOfResu", streamSize);
traceBuffer.appendDescr(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_ACTIONID, actionid);
aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.CFactoryOfSegment>.Value, 9, traceBuffer);
aTracer.pushTraceBuffer(traceBuffer);
}
com.lornetro.x3.comm.protocol.CStructIstDatas aIstDatas = new com.lornetro.x3.comm.protocol.CStructIstDatas(aTracer, traceOn, aRemoteProtocolNum, header, 0, streamSize, aRemoteProtocolNum);
com.lornetro.x3.comm.protocol.CSegmentAction result = null;
// Only header bytes have been consumed from the stream at this point; completeSize is computed
// from the size field, and no data bytes are read here.
int dataSize = com.lornetro.util.CBytesFacilities.bytesToShort(header, 0 + streamSize);
int completeSize = streamSize + com.lornetro.x3.comm.protocol.CSegmentFactory.SEGACT_HEADER_LONG_SIZE + dataSize;
if (traceOn && aTracer.traceLevelFilter(10)) {
com.lornetro.tracecli.CTraceBuffer traceBuffer = aTracer.popTraceBuffer();
traceBuffer.appendMethodName(com.lornetro.x3.comm.protocol.CSegmentActionFactory.LIB_METHOD_NEWSEG);
traceBuffer.appendDescr("ActionSegDataSize", dataSize);
traceBuffer.appendDescr("wCompleteSize", completeSize);
aTracer.trace(ikvm.@internal.ClassLiteral<com.lornetro.x3.comm.protocol.CFactoryOfSegment>.Value, 9, traceBuffer);
aTracer.pushTraceBuffer(traceBuffer);
}
com.lornetro.x3.comm.protocol.defs.CDefAction defAction = com.lornetro.x3.comm.protocol.defs2.CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(aTracer, actionid);
if (defAction != null && defAction.hasDefinitionExtends()) {
result = new com.lornetro.x3.comm.protocol.CSegmentActionExtended(aTracer, traceOn, aRemoteProtocolNum, actionid, defAction, aIstDatas, headerSize, completeSize);
} else {
result = new com.lornetro.x3.comm.protocol.CSegmentAction(aTracer, traceOn, aRemoteProtocolNum, actionid, defAction, aIstDatas, headerSize, completeSize);
}
return result;
} catch (System.Exception ex) {
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, ex, "Can't build segmentAction.");
}
}
/// <summary>
/// Parses from the connection buffer's current read offset over its available bytes. aSizeOfReadSeg
/// and aNumPreviousSeg are used only for tracing.
/// </summary>
public override com.lornetro.x3.comm.protocol.CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, com.lornetro.x3.comm.protocol.CConnectionBuffer aConnBuffer, int aSizeOfReadSeg, long aNumPreviousSeg) {
bool traceOn = aTraceThisConnOn;
if (traceOn) {
traceNewSegment(aRemoteProtocolNum, aConnBuffer, aSizeOfReadSeg, aNumPreviousSeg);
}
return com.lornetro.x3.comm.protocol.CSegmentActionFactory.buildSegmentAction(pTracer, traceOn, aRemoteProtocolNum, aConnBuffer.getBuffer(), aConnBuffer.getReadOffset(), aConnBuffer.getAvailableBytes());
}
/// <summary>
/// This is the blocking counterpart; the stream's available count is used only for the trace.
/// </summary>
public override com.lornetro.x3.comm.protocol.CSegment newSegment(bool aTraceThisConnOn, int aRemoteProtocolNum, InputStream aConnBuffer, int aSizeOfReadSeg) {
bool traceOn = aTraceThisConnOn;
try {
if (traceOn) {
traceNewSegment(aRemoteProtocolNum, aConnBuffer.available());
}
return com.lornetro.x3.comm.protocol.CSegmentActionFactory.buildSegmentActionBlocked(pTracer, traceOn, aRemoteProtocolNum, aConnBuffer);
} catch (System.Exception ex) {
// java.lang.Error instances are rethrown unchanged, and anything else is wrapped as CANT_READ with
// the original as cause.
if (ex is java.lang.Error) {
throw;
}
throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, ex);
}
}
}
}
