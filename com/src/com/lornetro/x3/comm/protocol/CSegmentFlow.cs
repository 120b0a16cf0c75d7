/*
 * Text-flow segment. It either holds the bytes of a string or byte array as its stream, or sets up
 * a buffer sized ahead for incoming data. The write-side constructors all lead into the (tracer,
 * flag, byte[]) constructor, which appends the whole array at once. Every successful append sets
 * ready state 2. getContent turns the stored bytes back into text, using a named charset when one
 * is given and the platform default otherwise. Charset failures in encoding or decoding are not
 * thrown; the error text is put inside the returned bytes or string instead.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.x3.comm.protocol
{
	public partial class CSegmentFlow : CSegment
	{
		[LineNumberTable(new byte[] { 159, 121, 130, 139, 136 })]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int addStream(byte[] aStream, int aReadOffset, int aLenToRead)
		{
			int result = base.addStream(aStream, aReadOffset, aLenToRead);
			// The state is set only after base.addStream returns, so a failed append leaves the
			// earlier state. Every successful append sets 2, whatever the byte count.
			setReadyState(2);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 162, 158, 130, 127, 6 })]
		private static byte[] stringToBytes(string aData, string aCharset)
		{
			try
			{
                return java.lang.String.instancehelper_getBytes(aData, aCharset);
			}
			catch (System.Exception caught)
			{
				System.Exception ex = ByteCodeHelper.MapException<System.Exception>(caught, ByteCodeHelper.MapFlags.None);
				// When the charset name is rejected, the bytes become a short error text, a
				// newline and the data, encoded with the platform default charset, so construction
				// still succeeds.
				aData = new java.lang.StringBuilder().append(CException.eMiniInString(ex)).append('\n').append(aData).toString();
				return java.lang.String.instancehelper_getBytes(aData);
			}
		}

		[LineNumberTable(123)]
		public override byte[] getStream()
		{
			// Returns the internal array itself, so any change the caller makes to it changes the
			// segment's content.
			return pStream;
		}

		[LineNumberTable(new byte[] { 159, 127, 98, 108 })]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSegmentFlow(ITracer aTracer, byte[] aStream) : this(aTracer, true, aStream)
		{
		}

		[LineNumberTable(new byte[] { 159, 125, 130, 113 })]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSegmentFlow(ITracer aTracer, string aData) : this(aTracer, true, java.lang.String.instancehelper_getBytes(aData))
		{
		}

		[LineNumberTable(new byte[] { 159, 122, 98, 114 })]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSegmentFlow(ITracer aTracer, string aData, string aCharset) : this(aTracer, true, stringToBytes(aData, aCharset))
		{
		}

		// Segment to write: holds the given bytes and is complete at once.
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public CSegmentFlow(ITracer aTracer, bool aTraceThisSegmentOn, byte[] aStream) : base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGFLOW)
		{
			// aStream must not be null, because its Length is read here. The whole array is added,
			// from offset 0.
			addStream(aStream, 0, aStream.Length);
		}

		// Segment to read: the buffer is sized ahead to the bytes available for it.
		public CSegmentFlow(ITracer aTracer, bool aTraceThisSegmentOn, int aAvailableBytes) : base(aTracer, aTraceThisSegmentOn, ESegmentKind.SEGFLOW)
		{
			initStream(aAvailableBytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 118, 162, 208, 159, 4, 130, 255, 15, 69 })]
		public virtual string getContent(string aCharset)
		{
			// A null or empty charset falls back to decoding with the platform default.
			if (aCharset != null && aCharset.Length > 0)
			{
				string result;
				try
				{
					result = java.lang.String.newhelper(getStream(), aCharset);
				}
				catch (System.Exception caught)
				{
					System.Exception ex = ByteCodeHelper.MapException<System.Exception>(caught, ByteCodeHelper.MapFlags.None);
					// With a bad charset, the returned text is the short error, a newline, then
					// the bytes decoded with the default charset.
					return new java.lang.StringBuilder().append(CException.eMiniInString(ex)).append('\n').append(java.lang.String.newhelper(getStream())).toString();
				}
				return result;
			}
			return java.lang.String.newhelper(getStream());
		}
	}
}
