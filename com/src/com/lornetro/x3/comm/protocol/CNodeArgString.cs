#if !DO_NOT_USE_CUSTOM_ATTRIBUTES
#pragma warning disable 1591
namespace com.lornetro.x3.comm.protocol
{
	using global::com.lornetro.tracecli;
	using global::com.lornetro.util;
	using global::com.lornetro.util.xml;
	using global::com.lornetro.x3.comm.util;
	using global::ikvm.@internal;
	using global::java.io;
	using global::java.lang;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using global::IKVM.Attributes;
	using global::IKVM.Runtime;
	using global::System;
	#nullable enable
	
	[Implements(new string[] {
	"com.lornetro.util.IDescriber",
	"com.lornetro.tracecli.ITraceDescriber"})]
	public class CNodeArgString : CNodeArg, IDescriber, ITraceDescriber
	{
		internal CNodeArgString(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static int STRING_NBBYTES_LENGTH;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static int STRING_NBCHARS_LENGTH;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static int STRING_HEADER_UTF8_LENGTH;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static int STRING_HEADER_UTF16_LENGTH;

		[LineNumberTable(184)]
		public override string getStringValue()
		{
			return pStringValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 106, 97, 67, 163, byte.MaxValue, 1, 73, 227, 57, 162, 146, 105, 201, 169, 145, 105, 110, 120, 116, 111, 112, 201 })]
		internal static int getSerializedLengthUTF8([In][Out] ITracer aTracer, bool aTraceThisArgOn, [In][Out] string aValue)
		{
			int serializedLength = 0;
			try
			{
				serializedLength = java.lang.String.instancehelper_getBytes(aValue, "UTF-8").Length;
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, "getStringLengthWhenUTF8", e);
				aValue = global::java.lang.Throwable.instancehelper_getMessage(e);
				serializedLength = java.lang.String.instancehelper_getBytes(aValue).Length;
			}
			serializedLength += STRING_HEADER_UTF8_LENGTH;
			if (aTraceThisArgOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("getSerializedLengthUTF8");
				cTraceBuffer.appendDescr("aValue", new string[] { aValue });
				cTraceBuffer.appendDescr("aValue.length", java.lang.String.instancehelper_length(aValue));
				cTraceBuffer.appendDescr("wSerializedStringLength", serializedLength);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return serializedLength;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 126, 66, 163, 252, 72, 227, 58, 162, 146, 136 })]
		internal static int getStringLengthWhenEnCoding([In][Out] ITracer aTracer, [In][Out] string aValue, [In][Out] string aEncoding)
		{
			int result = 0;
			try
			{
				result = java.lang.String.instancehelper_getBytes(aValue, aEncoding).Length;
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, "getStringLengthWhenEnCoding", e);
				result = java.lang.String.instancehelper_length(aValue);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 73, 130, 101, 167, 137, 137, 100, 167, 105, 169, 159, 10, 131 })]
		internal static string loadStringUTF8([In][Out] byte[] aStream, int aOffset, int aNbBytesOfArg)
		{
			if (aNbBytesOfArg == 2)
			{
				return "";
			}
			int lengthOffset = aOffset + CBytesFacilities.LEN_OF_SHORT;
			int stringLength = CBytesFacilities.bytesToShort(aStream, lengthOffset);
			if (stringLength == 0)
			{
				return "";
			}
			int stringOffset = lengthOffset + CBytesFacilities.LEN_OF_SHORT;
			int nbBytes = aNbBytesOfArg - CBytesFacilities.LEN_OF_SHORT;
			try
			{
				return java.lang.String.newhelper(aStream, stringOffset, nbBytes, "UTF-8");
			}
			catch (UnsupportedEncodingException ex)
			{
				UnsupportedEncodingException e = ByteCodeHelper.MapException<UnsupportedEncodingException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				return CException.eMiniInString(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 58, 98, 106, 132, 199, 105, 165, 159, 12, 131 })]
		internal static string loadStringUTF16([In][Out] byte[] aStream, int aOffset, int aNbBytesOfArg)
		{
			int lengthByte = CBytesFacilities.unsignedByteToInt(aStream[aOffset]);
			if (lengthByte == 0)
			{
				return "";
			}
			int stringOffset = aOffset + CBytesFacilities.LEN_OF_BYTE;
			int nbBytes = aNbBytesOfArg - 2;
			try
			{
				return java.lang.String.newhelper(aStream, stringOffset, nbBytes, "UTF-16BE");
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				return CException.eMiniInString(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 51, 162, 137, 143, byte.MaxValue, 29, 72, 227, 60, 130, 115, 136 }), Throws(new string[] { "java.lang.Throwable" })]
		internal override void setArgValue([In][Out] object aValue)
		{
			try
			{
				if (aValue is string)
				{
					pStringValue = (string)aValue;
					return;
				}
				string s = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, global::java.lang.Object.instancehelper_getClass(aValue).getName(), CStringFacilities.getClasseName(global::java.lang.Object.instancehelper_getClass(this)));
				throw new ClassCastException(s);
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				pTracer.trace(this, LIB_METHOD_SETARGVALUE, e);
				throw e;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(388)]
		internal override int serialize([In][Out] byte[] aStream, int aOffset)
		{
			return serializeStringUTF8(pTracer, pTraceThisArgOn, aStream, aOffset, pStringValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 43, 65, 73, 163, byte.MaxValue, 1, 70, 227, 60, 130, 105, 201, 148, 105, 110, 121, 117, 112, 112, 111, 112, 201, 110, 113 })]
		internal static int serializeStringUTF8([In][Out] ITracer aTracer, bool aTraceThisArgOn, [In][Out] byte[] aStream, int aOffset, [In][Out] string aValue)
		{
			byte[] bytes = null;
			try
			{
				bytes = java.lang.String.instancehelper_getBytes(aValue, "UTF-8");
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aValue = CException.eMiniInString(e);
				bytes = java.lang.String.instancehelper_getBytes(aValue);
			}
			if (aTraceThisArgOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("serializeStringUTF8");
				cTraceBuffer.appendDescr("aValue", new string[] { aValue });
				cTraceBuffer.appendDescr("aValue.length", java.lang.String.instancehelper_length(aValue));
				cTraceBuffer.appendDescr("SerializedLength", bytes.Length);
				cTraceBuffer.appendDescr("BufferSize", aStream.Length);
				cTraceBuffer.appendDescr(OFFSET_LIB, aOffset);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			aOffset = CBytesFacilities.appendShortInBuffer(aStream, aOffset, bytes.Length + 2);
			aOffset = CBytesFacilities.appendShortInBuffer(aStream, aOffset, java.lang.String.instancehelper_length(aValue));
			return CBytesFacilities.appendBytesInBuffer(aStream, aOffset, bytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 33, 65, 73, 163, byte.MaxValue, 1, 70, 227, 60, 130, 105, 201, 148, 105, 110, 121, 117, 112, 112, 111, 112, 201, 113, 107, 139 })]
		internal static int serializeStringUTF16BE([In][Out] ITracer aTracer, bool aTraceThisArgOn, [In][Out] byte[] aStream, int aOffset, [In][Out] string aValue)
		{
			byte[] bytes = null;
			try
			{
				bytes = java.lang.String.instancehelper_getBytes(aValue, "UTF-16BE");
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aValue = CException.eMiniInString(e);
				bytes = java.lang.String.instancehelper_getBytes(aValue);
			}
			if (aTraceThisArgOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("serializeStringUTF16");
				cTraceBuffer.appendDescr("aValue", new string[] { aValue });
				cTraceBuffer.appendDescr("aValue.length", java.lang.String.instancehelper_length(aValue));
				cTraceBuffer.appendDescr("SerializedLength", bytes.Length);
				cTraceBuffer.appendDescr("BufferSize", aStream.Length);
				cTraceBuffer.appendDescr(OFFSET_LIB, aOffset);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			aOffset = CBytesFacilities.appendByteInBuffer(aStream, aOffset, java.lang.String.instancehelper_length(aValue));
			aOffset = CBytesFacilities.appendBytesInBuffer(aStream, aOffset, bytes);
			aOffset = CBytesFacilities.appendShortInBuffer(aStream, aOffset, 0);
			return aOffset;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 93, 98, 140, 99, 233, 69, 132, 108, 103, 233, 71, 137, 229, 70, 143, 231, 70, 144, 239, 69, 137, 172, 134 }), Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal virtual int load([In][Out] byte[] aStream, int aOffset, int aAvailable)
		{
			if (aAvailable >= CNodeArgShort.STREAM_LENGTH)
			{
				int argSize = 0;
				int stringLength = CBytesFacilities.bytesToShort(aStream, aOffset);
				if (stringLength == 0)
				{
					pStringValue = "";
					setLoaded();
					argSize = CNodeArgShort.STREAM_LENGTH;
				}
				else
				{
					argSize = stringLength + CNodeArgShort.STREAM_LENGTH;
					if (aAvailable >= argSize)
					{
						pStringValue = loadStringUTF8(aStream, aOffset, stringLength);
						setLoaded();
						if (argSize == 4 && CBytesFacilities.bytesToShort(aStream, aOffset + 2) == 0)
						{
							pNbNullBytes += 2;
						}
					}
				}
				if (isTraceDebugOn())
				{
					traceLoad(null, aStream, aOffset, aAvailable, argSize);
				}
				aOffset += argSize;
			}
			return aOffset;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(474), Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		internal override int load([In][Out] byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			return load(aStream, aOffset, aAvailable);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(54)]
		internal override int getSerializedLength()
		{
			return getSerializedLengthUTF8(pTracer, pTraceThisArgOn, pStringValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(86)]
		internal static int getStringLengthWhenUTF16BE([In][Out] ITracer aTracer, [In][Out] string aValue)
		{
			return getStringLengthWhenEnCoding(aTracer, aValue, "UTF-16BE");
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 118, 65, 67, 163, byte.MaxValue, 1, 73, 227, 57, 162, 146, 105, 169, 169, 145, 105, 110, 120, 116, 111, 112, 201 })]
		internal static int getSerializedLengthUTF16BE([In][Out] ITracer aTracer, bool aTraceThisArgOn, [In][Out] string aValue)
		{
			int serializedLength = 0;
			try
			{
				serializedLength = java.lang.String.instancehelper_getBytes(aValue, "UTF-16BE").Length;
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, "getSerializedLengthUTF16", e);
				aValue = global::java.lang.Throwable.instancehelper_getMessage(e);
				serializedLength = java.lang.String.instancehelper_getBytes(aValue).Length;
			}
			serializedLength += STRING_HEADER_UTF16_LENGTH;
			if (aTraceThisArgOn && aTracer.traceLevelFilter(10))
			{
				CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("getSerializedLengthUTF16BE");
				cTraceBuffer.appendDescr("aValue", new string[] { aValue });
				cTraceBuffer.appendDescr("aValue.length", java.lang.String.instancehelper_length(aValue));
				cTraceBuffer.appendDescr("wSerializedStringLength", serializedLength);
				aTracer.trace(ClassLiteral<CNodeArgString>.Value, 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return serializedLength;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(135)]
		internal static int getStringLengthWhenUTF8([In][Out] ITracer aTracer, [In][Out] string aValue)
		{
			return getStringLengthWhenEnCoding(aTracer, aValue, "UTF-8");
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(257)]
		internal static string loadStringUTF8([In][Out] byte[] aStream, int aOffset)
		{
			return loadStringUTF8(aStream, aOffset, (int)CBytesFacilities.bytesToShort(aStream, aOffset));
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 159, 64, 130, 138 })]
		internal static string loadStringUTF16([In][Out] byte[] aStream, int aOffset)
		{
			int lengthByte = CBytesFacilities.unsignedByteToInt(aStream[aOffset]);
			return loadStringUTF16(aStream, aOffset, (lengthByte + 1) * CCharFacilities.LEN_OF_CHAR_UTF16BE);
		}

		[LineNumberTable(new byte[] { 159, 135, 66, 203, 203, 209 })]
		static CNodeArgString()
		{
			STRING_NBBYTES_LENGTH = CBytesFacilities.LEN_OF_SHORT;
			STRING_NBCHARS_LENGTH = CBytesFacilities.LEN_OF_SHORT;
			STRING_HEADER_UTF8_LENGTH = STRING_NBBYTES_LENGTH + STRING_NBCHARS_LENGTH;
			STRING_HEADER_UTF16_LENGTH = CBytesFacilities.LEN_OF_BYTE + CBytesFacilities.LEN_OF_SHORT;
		}
	}
}
#pragma warning restore 1591
#endif
