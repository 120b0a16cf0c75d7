/*
 * Abstract base for a byte buffer that implements IBytesBuffer, IDescriber and ITraceDescriber.
 * Subclasses supply the storage operations: length, adding or inserting an array slice, reading
 * all bytes, deleting, allocating and closing. The overloads here turn null arrays, single ints
 * and strings into those slice calls. Static newBytesBuffer factories build either a
 * CBytesBufferMemory or a CBytesBufferFile, substituting CTracerNull's instance when no tracer is
 * given. The description methods report only the current length, and the internal trace helpers
 * build a debug entry in a trace buffer borrowed from the tracer.
 */
using com.lornetro.tracecli;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using System;
using java.lang.reflect;
using System.Runtime.CompilerServices;
using System.Text;

namespace com.lornetro.util
{
	[Implements(new string[] {
		"com.lornetro.util.IBytesBuffer",
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"})]
	public abstract class CBytesBuffer : global::java.lang.Object, com.lornetro.util.IBytesBuffer, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		public const int UNKNOWN_SIZE = -1;
		public const int BLOCSIZE_128KO = 131072;
		
		// Set once by the constructor and dereferenced without a null check by every trace helper,
		// so it must not be null; the factories that take no tracer pass CTracerNull.getInstance()
		// for this reason.
		internal com.lornetro.tracecli.ITracer pTracer;
		
		public abstract long getLength();
		
		[Throws(new string[] {
			"java.lang.Exception"})]
		public abstract long addBytes(byte[] barr, int i1, int i2);
		
		[Throws(new string[] {
			"java.lang.Exception"})]
		public abstract byte[] getBytes();
		
		[Throws(new string[] {
			"java.lang.Exception"})]
		public abstract long insertBytes(long l, byte[] barr, int i1, int i2);
		
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void allocate(long p0);
		
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract void close();
		
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract long delete();
		
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract long delete(long p0, long p1);
		
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract bool isUTF8();
		
		private const string LABEL_LENGTH = "Length";
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(new byte[] {159, 111, 130, 100, 106})]
		public virtual long addBytes(byte[] aBuffer)
		{
			// A null array counts as nothing to add: no subclass call is made and the current
			// length is returned instead of throwing.
			if (aBuffer == null)
				return getLength();
			return addBytes(aBuffer, 0, aBuffer.Length);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(new byte[] {159, 114, 162, 104, 112})]
		public virtual long addByte(int aBuffer)
		{
			byte[] array = new byte[1];
			// byteValue keeps only the low 8 bits of the int, so 0x41 stores 0x41, 256 stores 0
			// and 0x1FF stores 0xFF; the sbyte-to-byte cast keeps that bit pattern unchanged.
			array[0] = ((byte)(sbyte)new java.lang.Integer((int)aBuffer).byteValue());
			return addBytes(array);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(new byte[] {159, 81, 162, 100, 106})]
		public virtual long insertBytes(long aPos, byte[] aBuffer)
		{
			// As in addBytes, a null array leaves the content unchanged and returns the current
			// length, whatever aPos is.
			if (aBuffer == null)
				return getLength();
			return insertBytes(aPos, aBuffer, 0, aBuffer.Length);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(146)]
		public virtual long addBytes(string aBuffer)
		{
			// Encodes with the platform default charset, so the stored bytes can differ between
			// machines; use the overload with a charset when the encoding must be fixed.
			return addBytes(java.lang.String.instancehelper_getBytes(aBuffer));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(156)]
		public virtual long addBytes(string aBuffer, string aCharset)
		{
			// An unknown charset name makes Java's getBytes throw UnsupportedEncodingException
			// before anything is added.
			return addBytes(java.lang.String.instancehelper_getBytes(aBuffer, aCharset));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(67)]
		public static IBytesBuffer newBytesBuffer(com.lornetro.tracecli.ITracer aTracer, long aBufferSize, int aDefaultBlocSize)
		{
			// Memory-backed buffer that traces through the caller's tracer; the size and block
			// size are passed through unchanged.
			return new com.lornetro.util.CBytesBufferMemory(aTracer, aBufferSize, aDefaultBlocSize);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(37)]
		public static IBytesBuffer newBytesBuffer(File aFile, int aDefaultBlocSize)
		{
			// No tracer is supplied here, so the null tracer fills the slot that traceAddBytes and
			// traceDelete rely on.
			return new com.lornetro.util.CBytesBufferFile(com.lornetro.tracecli.CTracerNull.getInstance(), aFile, aDefaultBlocSize);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(54)]
		public static IBytesBuffer newBytesBuffer(com.lornetro.tracecli.ITracer aTracer, File aFile, int aDefaultBlocSize)
		{
			return new com.lornetro.util.CBytesBufferFile(aTracer, aFile, aDefaultBlocSize);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(83)]
		public static IBytesBuffer newBytesBuffer(com.lornetro.tracecli.ITracer aTracer, string aFilePath, int aDefaultBlocSize)
		{
			// Wraps the path in a java.io.File and otherwise behaves like the File overload that
			// takes a tracer.
			return new com.lornetro.util.CBytesBufferFile(aTracer, new java.io.File(aFilePath), aDefaultBlocSize);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(94)]
		public static IBytesBuffer newBytesBuffer(long aBufferSize, int aDefaultBlocSize)
		{
			return new com.lornetro.util.CBytesBufferMemory(com.lornetro.tracecli.CTracerNull.getInstance(), aBufferSize, aDefaultBlocSize);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(195)]
		public virtual string getHexa()
		{
			// Converts the whole content, so getBytes materialises every byte, which can be costly
			// for a large file-backed buffer.
			return CBytesFacilities.byteBufferBin2Hexa(getBytes());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 98, 98, 115})]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			// The description holds a single Length entry, taken from the subclass's getLength at
			// call time.
			aTB.appendDescr(LABEL_LENGTH, getLength());
			return aTB;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 101, 98, 114})]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LABEL_LENGTH, getLength());
			return aSB;
		}
		
		[LineNumberTable(209)]
		public virtual int getLengthOfDescr()
		{
			// Used only as the initial StringBuilder capacity in toStringDescr; a longer
			// description still fits because the builder grows.
			return 128;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(227)]
		public virtual string getString(string aEncoding)
		{
			// Decodes the entire buffer at once; getString() without an argument uses the platform
			// default charset instead.
			return java.lang.String.newhelper(getBytes(), aEncoding);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(218)]
		public virtual string getString()
		{
			return java.lang.String.newhelper(getBytes());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(new byte[] {159, 83, 66, 104, 112})]
		public virtual long insertByte(long aPos, int aBuffer)
		{
			byte[] array = new byte[1];
			// Same low-8-bit truncation as addByte: 300 (0x12C) is inserted as 0x2C.
			array[0] = ((byte)(sbyte)new java.lang.Integer((int)aBuffer).byteValue());
			return insertBytes(aPos, array);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(266)]
		public virtual long insertBytes(long aPos, string aBuffer)
		{
			return insertBytes(aPos, java.lang.String.instancehelper_getBytes(aBuffer));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.lang.Exception"})]
		[LineNumberTable(277)]
		public virtual long insertBytes(long aPos, string aBuffer, string aCharset)
		{
			return insertBytes(aPos, java.lang.String.instancehelper_getBytes(aBuffer, aCharset));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(286)]
		public virtual bool isEmpty()
		{
			// True only when the subclass reports a length of exactly 0.
			return getLength() == 0;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(295)]
		public virtual string toStringDescr()
		{
			// Builds the description by sizing a StringBuilder with getLengthOfDescr and filling
			// it through addDescrInSB, so overriding either method changes this output.
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 116, 98, 105, 104})]
		internal CBytesBuffer(com.lornetro.tracecli.ITracer aTracer)
		{
			this.pTracer = aTracer;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 66, 66, 110, 109, 109, 110, 105, 112, 143})]
		internal virtual void traceAddBytes(byte[] aBuffer, int aOffset, int aLen)
		{
			// The debug check comes first, so when debugging is off no trace buffer is borrowed
			// and no description is built.
			if (pTracer.isTraceDebugOn())
			{
				// The buffer taken from the tracer is handed back with pushTraceBuffer once trace
				// has consumed it, so each pop here is paired with a push below.
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("AddBytes");
				cTraceBuffer.appendDescr("added.len", aLen);
				// Appends the buffer's Length as it is when this helper runs, alongside the number
				// of bytes added.
				addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 59, 98, 110, 109, 109, 110, 110, 105, 112, 
			143})]
		internal virtual void traceDelete(long aOffset, long aLen)
		{
			if (pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("delete");
				// The offset and length are recorded exactly as given by the caller; they are not
				// checked against the current length.
				cTraceBuffer.appendDescr("deleted.offset", aOffset);
				cTraceBuffer.appendDescr("deleted.len", aLen);
				addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 63, 162, 110, 109, 109, 109, 112, 143})]
		internal virtual void traceDelete()
		{
			if (pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("delete");
				// Unlike the ranged variant, this entry records neither a range nor the buffer's
				// length, only the method name and the word all.
				cTraceBuffer.append(" all");
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
	}
}
