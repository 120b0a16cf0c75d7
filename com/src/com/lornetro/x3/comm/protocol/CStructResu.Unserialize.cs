/*
 * Builds result values for the X3 protocol and decodes their wire form into one set of parallel
 * fields: a display string, an int, a byte, a date and its millisecond time, a BigDecimal, a blob
 * and a MIME type. Each constructor puts every field back to the same defaults, stores the tracer,
 * then hands off to a setter. The unSerialize methods read one result starting at a given offset
 * in a shared stream, fill the fields for their type and, when tracing is on for this result,
 * borrow a trace buffer and give it back. The setters instead fill the fields from typed strings,
 * byte arrays or arbitrary objects.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
namespace com.lornetro.x3.comm.protocol
{
	public partial class CStructResu : java.lang.Object, java.lang.Cloneable.__Interface, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		/// <summary>
		/// Byte-array constructor. pTracer must be set before setValue runs, because setValue can
		/// trace an invalid type through it. The other fields start as null, 0, -1 or
		/// MIME_ADX_UNKNOWN.
		/// </summary>
		public CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, int aTypeX3, byte[] aValue)
		{
			pBlobValue = null;
			pByteValue = 0;
			pDateValue = null;
			pDebugInfo = null;
			pDecimalValue = null;
			pIntValue = -1;
			pMimeType = MIME_ADX_UNKNOWN;
			pNbNullBytes = 0;
			pTimeValue = -1L;
			pUnserializeLen = -1;
			pValue = null;
			pTracer = aTracer;
			pTraceThisResuOn = aTraceThisResuOn;
			setValue(aTypeX3, aValue);
		}
		
		/// <summary>
		/// Int overload. It uses the same defaults and the same order as the byte-array
		/// constructor.
		/// </summary>
		internal CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, int aTypeX3, int aValue)
		{
			pBlobValue = null;
			pByteValue = 0;
			pDateValue = null;
			pDebugInfo = null;
			pDecimalValue = null;
			pIntValue = -1;
			pMimeType = MIME_ADX_UNKNOWN;
			pNbNullBytes = 0;
			pTimeValue = -1L;
			pUnserializeLen = -1;
			pValue = null;
			pTracer = aTracer;
			pTraceThisResuOn = aTraceThisResuOn;
			setValue(aTypeX3, aValue);
		}
		
		/// <summary>
		/// String overload. It uses the same defaults, then stores aValue under type aTypeX3.
		/// </summary>
		public CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, int aTypeX3, string aValue)
		{
			pBlobValue = null;
			pByteValue = 0;
			pDateValue = null;
			pDebugInfo = null;
			pDecimalValue = null;
			pIntValue = -1;
			pMimeType = MIME_ADX_UNKNOWN;
			pNbNullBytes = 0;
			pTimeValue = -1L;
			pUnserializeLen = -1;
			pValue = null;
			pTracer = aTracer;
			pTraceThisResuOn = aTraceThisResuOn;
			setValue(aTypeX3, aValue);
		}
		
		/// <summary>
		/// Takes a string that carries its own type (see setValueWithTypedString) instead of a
		/// separate type code.
		/// </summary>
		internal CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, string aTypedString)
		{
			pBlobValue = null;
			pByteValue = 0;
			pDateValue = null;
			pDebugInfo = null;
			pDecimalValue = null;
			pIntValue = -1;
			pMimeType = MIME_ADX_UNKNOWN;
			pNbNullBytes = 0;
			pTimeValue = -1L;
			pUnserializeLen = -1;
			pValue = null;
			pTracer = aTracer;
			pTraceThisResuOn = aTraceThisResuOn;
			setValueWithTypedString(aTypedString);
		}
		
		/// <summary>
		/// Returns lengthToResuSize of the longest blob. A non-array value is measured alone; for
		/// an array the maximum over its elements is taken. For example, element lengths 3, 10 and
		/// 7 give lengthToResuSize(10).
		/// </summary>
		private static int objectBlobToX3Size(object aValue)
		{
			int maxLen = 0;
			if (!java.lang.Object.instancehelper_getClass(aValue).isArray())
			{
				maxLen = objectBlobToLen(aValue);
			}
			else
			{
				int count = ((object[])aValue).Length;
				for (int i = 0; i < count; i++)
				{
					maxLen = java.lang.Math.max(maxLen, objectBlobToLen(((object[])aValue)[i]));
				}
			}
			return lengthToResuSize(maxLen);
		}
		
		/// <summary>
		/// Counts every character up to and including space as strippable, so the result is the
		/// index of the first character above ' '.
		/// </summary>
		private static int indexOfFirstNoStripableChar(string aStr)
		{
			return indexOfFirstCharGreaterThan(aStr, ' ');
		}
		
		/// <summary>
		/// Decodes a packed decimal. The byte at offset +2 holds the sign in bit 7 (set means
		/// positive) and a biased exponent in the low 7 bits. Each following byte holds two decimal
		/// digits. The text is written to pValue and the parsed number to pDecimalValue.
		/// </summary>
		private void unSerializeDCB(byte[] aStream, int aOffsetResu, int aResuLength)
		{
			int offsetExpo = aOffsetResu + 2;
			int offsetMantise = offsetExpo + 1;
			// The 3 bytes removed are the two header bytes and the exponent byte.
			int lenMantise = aResuLength - 3;
			int positive = ((int)((sbyte)aStream[offsetExpo] & 128) == 0) ? 0 : 1;
			int expo = (int)((sbyte)aStream[offsetExpo] & 127);
			pNbNullBytes = lenMantise;
			// Scans back from the last mantissa byte to drop trailing zero pairs. pNbNullBytes
			// ends up as the number of pairs dropped.
			int pos = offsetMantise + lenMantise - 1;
			while ((int)((sbyte)aStream[pos]) == 0)
			{
				if (pos < offsetMantise)
					break;
				pos--;
			}
			lenMantise = pos - offsetMantise + 1;
			pNbNullBytes -= lenMantise;
			if (pTraceThisResuOn)
			{
				if (pTracer.isTraceBufferOn())
				{
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_DCB);
					traceBuffer.appendDescr(LIB_OFFSET, aOffsetResu);
					traceBuffer.appendDescr(LIB_OFFSET_EXPO, offsetExpo);
					traceBuffer.appendDescr(LIB_POSITIF, positive != 0);
					traceBuffer.appendDescr(LIB_EXPO, expo);
					traceBuffer.appendDescr(LIB_OFFSET_MANTISE, offsetMantise);
					traceBuffer.appendDescr("LenMantise", lenMantise);
					traceBuffer.appendDescr(LIB_NB_NULL_BYTES, pNbNullBytes);
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			}
			// A mantissa made only of zero pairs decodes straight to "0".
			if (lenMantise == 0)
			{
				pValue = "0";
			}
			else
			{
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(128);
				// A negative mantissa is stored complemented. The last kept pair becomes 100 minus
				// its value and each earlier pair becomes 99 minus its value. This is written back
				// into aStream, so after the call the caller's buffer holds the uncomplemented
				// bytes.
				if (positive == 0)
				{
					stringBuilder.append('-');
					if (pos >= offsetMantise)
					{
						aStream[pos] = (byte)(100 - (int)((sbyte)aStream[pos]));
						pos--;
						while (pos >= offsetMantise)
						{
							aStream[pos] = (byte)(99 - (int)((sbyte)aStream[pos]));
							pos--;
						}
					}
					// The exponent bits are complemented as well. For example, 62 ^ 127 gives 65,
					// the same biased exponent a positive value would carry.
					expo ^= 127;
				}
				// Removes the bias of 64. With exponent byte 0xC1 the sign bit is set and the low
				// bits give 65, so power is 1 and exactly one pair goes before the decimal point.
				expo += -64;
				pos = offsetMantise;
				int power = expo;
				int endMantise = offsetMantise + lenMantise;
				// A power of zero or less means the value is below 1. The text gets "0." followed
				// by one DOUBLE_ZEROS for each missing leading pair.
				if (power <= 0)
				{
					stringBuilder.append('0').append('.');
					for (int i = 0; i < -power; i++)
					{
						stringBuilder.append(DOUBLE_ZEROS);
					}
				}
				while (pos < endMantise)
				{
					int digitPair = (int)((sbyte)aStream[pos]);
					// A pair below TDO_CLOB is padded with a '0' so it takes two characters. The
					// only exception is the first pair of a value at or above 1, where a leading
					// zero would be wrong.
					if (digitPair < TDO_CLOB)
					{
						if (pos != offsetMantise || power < 1)
						{
							stringBuilder.append('0');
						}
					}
					stringBuilder.append(digitPair);
					if (pTraceThisResuOn && pTracer.isTraceBufferOn())
					{
						CTraceBuffer digitBuffer = pTracer.popTraceBuffer();
						digitBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_DCB);
						digitBuffer.appendDescr(LIB_POS, pos);
						digitBuffer.appendDescr(LIB_INT, digitPair);
						digitBuffer.appendDescr(LIB_POWER, power);
						digitBuffer.appendDescr(LIB_STR, new string[]{ stringBuilder.toString() });
						pTracer.trace(this, 9, digitBuffer);
						pTracer.pushTraceBuffer(digitBuffer);
					}
					pos++;
					power += -1;
					// The decimal point goes in once the integer pairs are used up. It is left out
					// when no pairs remain, so an integer gets no trailing point.
					if (power == 0)
					{
						if (pos < endMantise)
						{
							stringBuilder.append('.');
						}
					}
				}
				// Pairs that trailing zeros stripped from the integer part are put back as
				// DOUBLE_ZEROS for each remaining power.
				while (power > 0)
				{
					stringBuilder.append(DOUBLE_ZEROS);
					power += -1;
				}
				pValue = stringBuilder.toString();
			}
			pDecimalValue = new java.math.BigDecimal(pValue);
			if (pTraceThisResuOn)
			{
				if (pTracer.isTraceBufferOn())
				{
					CTraceBuffer resultBuffer = pTracer.popTraceBuffer();
					resultBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_DCB);
					resultBuffer.appendDescr(LIB_RESULT, new string[]{ pDecimalValue.toString() });
					resultBuffer.appendDescr("LenMantise", lenMantise);
					resultBuffer.appendDescr(LIB_MANTISE, new string[] { CBytesFacilities.byteBufferBin2Hexa(aStream, offsetMantise, lenMantise) });
					pTracer.trace(this, 9, resultBuffer);
					pTracer.pushTraceBuffer(resultBuffer);
				}
			}
		}
		
		/// <summary>
		/// Reads a day count stored as three unsigned bytes, most significant first, at offset +2.
		/// For example, bytes 0, 1, 0 give 256 days. That count is added to the reference date.
		/// </summary>
		private void unSerializeDate(byte[] aStream, int aResuOffset, int aResuLength)
		{
			int offset = aResuOffset + 2;
			pIntValue = CBytesFacilities.unsignedByteToInt((byte)aStream[offset]) << 16;
			pIntValue += CBytesFacilities.unsignedByteToInt((byte)aStream[offset + 1]) << 8;
			pIntValue += CBytesFacilities.unsignedByteToInt((byte)aStream[offset + 2]);
			java.util.GregorianCalendar lornetroRefDate = CDateTimeFacilities.getLornetroRefDate();
			((java.util.Calendar)lornetroRefDate).@add(5, pIntValue);
			pDateValue = ((java.util.Calendar)lornetroRefDate).getTime();
			pTimeValue = pDateValue.getTime();
			// pValue becomes year*10000 + (month+1)*100 + day, i.e. the date written as YYYYMMDD.
			// Calendar months start at 0, which is why 1 is added.
			long dateNum = (long)((java.util.Calendar)lornetroRefDate).@get(1) * 10000;
			dateNum += (long)(((java.util.Calendar)lornetroRefDate).@get(2) + 1) * 100;
			dateNum += (long)((java.util.Calendar)lornetroRefDate).@get(5);
			pValue = java.lang.String.valueOf(dateNum);
			if (pTraceThisResuOn)
			{
				if (pTracer.isTraceBufferOn())
				{
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_DATE);
					traceBuffer.appendDescr(LIB_NB_DAYS, pIntValue);
					traceBuffer.appendDescr(LIB_DATE, ((java.util.Calendar)lornetroRefDate).@get(1), ((java.util.Calendar)lornetroRefDate).@get(2) + 1, ((java.util.Calendar)lornetroRefDate).@get(5));
					traceBuffer.appendDescr(LIB_DATE, new string[]{ pDateValue.toString() });
					traceBuffer.appendDescr(LIB_VALUE, new string[]{ pValue });
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			}
		}
		
		/// <summary>
		/// Reads a UTF-16 string that starts one byte into the result.
		/// </summary>
		private void unSerializeStrU(byte[] aStream, int aOffset, int aResuLength)
		{
			int offset = aOffset + 1;
			pValue = CNodeArgString.loadStringUTF16(aStream, offset);
			pNbNullBytes = (int)((sbyte)aStream[offset]);
			if (pTraceThisResuOn)
			{
				if (pTracer.isTraceBufferOn())
				{
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_STRU);
					traceBuffer.appendDescr(LIB_OFFSET, offset);
					traceBuffer.appendDescr(LIB_LEN, aResuLength - 1);
					traceBuffer.appendDescr(LIB_VALUE, new string[]{ pValue });
					traceBuffer.appendDescr("", new string[] { CBytesFacilities.byteBufferBin2Hexa(aStream, offset, aResuLength - 1) });
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			}
			// Replaces the byte read above: an empty string counts 2 null bytes and any other
			// string 0.
			pNbNullBytes = (java.lang.String.instancehelper_length(pValue) != 0) ? 0 : 2;
		}
		
		/// <summary>
		/// The blob length is an int at offset +2 and the data starts 4 bytes after it. The check
		/// rejects a length that would run past the end of the stream before anything is allocated.
		/// </summary>
		internal virtual void unSerializeBlob(byte[] aStream, int aResuOffset, int aResuLength)
		{
			int offset = aResuOffset + 2;
			int len = CBytesFacilities.bytesToInt(aStream, offset);
			if (len > 0)
			{
				int srcPos = offset + 4;
				if (srcPos > aStream.Length || len > aStream.Length - srcPos)
				{
					throw new System.ArgumentException("Blob length " + len + " exceeds the available bytes in the stream");
				}
				pBlobValue = new byte[len];
				System.Array.Copy(aStream, srcPos, (System.Array)pBlobValue, 0, len);
				// For a blob, pValue holds the MIME type that calcMimeType detects rather than any
				// text form of the bytes.
				pMimeType = calcMimeType(pBlobValue);
				pValue = pMimeType;
			}
			else
			{
				pBlobValue = new byte[0];
				pMimeType = MIME_APP_STREAM;
				pValue = pMimeType;
			}
		}
		
		/// <summary>
		/// The byte count is an int at offset +2 and the UTF-8 text follows at offset +6.
		/// </summary>
		internal virtual void unSerializeClob(byte[] aStream, int aOffset, int aResuLength)
		{
			int offsetClob = aOffset + 6;
			int nbBytes = CBytesFacilities.bytesToInt(aStream, aOffset + 2);
			if (pTraceThisResuOn)
			{
				if (pTracer.isTraceDebugOn())
				{
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_CLOB);
					traceBuffer.appendDescr(LIB_OFFSET, aOffset);
					traceBuffer.appendDescr(LIB_LENGTH, aResuLength);
					traceBuffer.appendDescr(LIB_OFFSET_CLOB, offsetClob);
					traceBuffer.appendDescr(LIB_NB_BYTES, nbBytes);
					if (pTracer.traceLevelFilter(TDO_CLOB))
					{
						traceBuffer.append('\n');
						traceBuffer.appendDescr("ClobBuffer", new string[] { CBytesFacilities.byteBufferBin2Hexa(aStream, aOffset, aResuLength) });
					}
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			}
			// If decoding fails, the error is traced and its text becomes the value, typed as
			// plain text, so the result is still filled.
			try
			{
				pValue = java.lang.String.newhelper(aStream, offsetClob, nbBytes, "UTF-8");
				pMimeType = calcMimeType(pValue);
			}
			catch (System.Exception ex)
			{
				pTracer.trace(this, LIB_METHOD_UNSERIALIZE_CLOB, ex);
				pValue = CException.eInString(ex);
				pMimeType = MIME_TEXT_PLAIN;
			}
			if (pTraceThisResuOn)
			{
				if (pTracer.isTraceBufferOn())
				{
					CTraceBuffer valueBuffer = pTracer.popTraceBuffer();
					valueBuffer.appendMethodName(LIB_METHOD_UNSERIALIZE_CLOB);
					valueBuffer.append('\n').appendDescr("Value_Utf8", new string[]{ pValue });
					// For comparison, the trace also shows the same bytes decoded with the
					// platform default charset.
					valueBuffer.append('\n').appendDescr("Value_8859", new string[]{ java.lang.String.newhelper(aStream, offsetClob, nbBytes) });
					pTracer.trace(this, 9, valueBuffer);
					pTracer.pushTraceBuffer(valueBuffer);
				}
			}
		}
		
		/// <summary>
		/// Gives the blob length when a blob is held, otherwise the string length, or -1 when
		/// pValue is null.
		/// </summary>
		public virtual int getValueLength()
		{
			if (hasBlobValue())
			{
				return getBlobLength();
			}
			else
			{
				return (pValue == null) ? - 1 : java.lang.String.instancehelper_length(pValue);
			}
		}
		
		/// <summary>
		/// Accepts bytes only for X3TYP_BLOB. For any other type, the invalid type is traced and
		/// nothing is set after razValue. pIntValue holds the blob length, or -1 for null.
		/// </summary>
		public virtual void setValue(int aTypeX3, byte[] aValue)
		{
			pTypeX3 = aTypeX3;
			razValue();
			if (pTypeX3 == X3TYP_BLOB)
			{
				pIntValue = ((aValue == null) ? - 1 : aValue.Length);
				pBlobValue = aValue;
				pMimeType = ((aValue == null) ? MIME_APP_STREAM : calcMimeType(aValue));
				pValue = pMimeType;
			}
			else
			{
				traceNotValidTyp(aTypeX3, SETVALUE_BYTES);
			}
		}
		
		/// <summary>
		/// Chooses the X3 type from the runtime class of aValue, and the order of the checks
		/// matters. CClob is tested before strings. Strings longer than LEN_OF_MAX_STRU become CLOB
		/// before the general string case can catch them.
		/// </summary>
		public virtual void setValueWithObject(object aValue)
		{
			razValue();
			if ((aValue == null) || (aValue == (object)RESU_NULL))
			{
				// Both null and the RESU_NULL marker give type 0.
				pTypeX3 = 0;
			}
			else if (aValue is java.lang.Byte)
			{
				pTypeX3 = X3TYP_LIBELLE;
				pMimeType = calcMimeType(pTypeX3);
				pBlobValue = null;
				pByteValue = ((java.lang.Byte)aValue).byteValue();
				// pIntValue holds the byte as unsigned (0 to 255), while pValue holds it as a
				// single character.
				pIntValue = CBytesFacilities.unsignedByteToInt((byte)pByteValue);
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
				pValue = java.lang.String.valueOf((char)(sbyte)pByteValue);
			}
			else if (aValue is java.lang.Short)
			{
				pTypeX3 = X3TYP_SHORT;
				pMimeType = calcMimeType(pTypeX3);
				pBlobValue = null;
				pByteValue = 0;
				pIntValue = ((java.lang.Short)aValue).intValue();
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
				pValue = java.lang.String.valueOf(pIntValue);
			}
			else if (aValue is java.lang.Integer)
			{
				pTypeX3 = X3TYP_INT;
				pMimeType = calcMimeType(pTypeX3);
				pBlobValue = null;
				pByteValue = 0;
				pIntValue = ((java.lang.Integer)aValue).intValue();
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
				pValue = java.lang.String.valueOf(pIntValue);
			}
			else if (aValue is java.lang.Double)
			{
				pTypeX3 = X3TYP_DCB;
				pMimeType = calcMimeType(pTypeX3);
				pBlobValue = null;
				pByteValue = 0;
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = new java.math.BigDecimal(((java.lang.Double)aValue).doubleValue());
				pIntValue = pDecimalValue.intValue();
				// A zero BigDecimal prints through pIntValue, so it reads "0" even when it has a
				// scale. A double keeps its exact binary value in the BigDecimal.
				pValue = ((pDecimalValue.signum() != 0) ? java.lang.String.valueOf((object)pDecimalValue) : java.lang.String.valueOf(pIntValue));
			}
			else if (aValue is java.math.BigDecimal)
			{
				pTypeX3 = X3TYP_DCB;
				pMimeType = calcMimeType(pTypeX3);
				pBlobValue = null;
				pByteValue = 0;
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = ((java.math.BigDecimal)aValue);
				pIntValue = pDecimalValue.intValue();
				pValue = ((pDecimalValue.signum() != 0) ? java.lang.String.valueOf((object)pDecimalValue) : java.lang.String.valueOf(pIntValue));
			}
			else if (aValue is java.util.Date)
			{
				pTypeX3 = X3TYP_DATE;
				pMimeType = calcMimeType(pTypeX3);
				pBlobValue = null;
				pByteValue = 0;
				pDateValue = ((java.util.Date)aValue);
				pTimeValue = pDateValue.getTime();
				java.util.GregorianCalendar cal = new java.util.GregorianCalendar();
				((java.util.Calendar)cal).setTime(pDateValue);
				pIntValue = CDateTimeFacilities.getNbDaysSinclanteTorRef(cal);
				pValue = CStringFacilities.time2StringAAAAMMJJ(pDateValue.getTime());
			}
			else if (aValue is CClob)
			{
				pTypeX3 = X3TYP_CLOB;
				pBlobValue = null;
				pByteValue = 0;
				pValue = ((CClob)aValue).getValue();
				pMimeType = calcMimeType(pValue);
				// For both CLOB and STRU, pIntValue comes from parsing the text with
				// extractIntValueFronValue.
				pIntValue = extractIntValueFronValue(pValue);
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
			}
			else if ((aValue is string) && (java.lang.String.instancehelper_length((string)aValue) > LEN_OF_MAX_STRU))
			{
				pTypeX3 = X3TYP_CLOB;
				pBlobValue = null;
				pByteValue = 0;
				pValue = ((string)aValue);
				pMimeType = calcMimeType(pValue, MIME_TEXT_PLAIN);
				pIntValue = extractIntValueFronValue(pValue);
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
			}
			else if (aValue is string)
			{
				pTypeX3 = X3TYP_STRU;
				pBlobValue = null;
				pByteValue = 0;
				// Plain strings are run through extractStrValueFronValue for the STRU type before
				// the MIME type and int value are worked out.
				pValue = extractStrValueFronValue((string)aValue, X3TYP_STRU);
				pMimeType = calcMimeType(pValue, MIME_ADX_STRU);
				pIntValue = extractIntValueFronValue(pValue);
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
			}
			else if (aValue is CBlob)
			{
				pTypeX3 = X3TYP_BLOB;
				pBlobValue = ((CBlob)aValue).getValue();
				pByteValue = 0;
				pIntValue = ((CBlob)aValue).size();
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
				// A CBlob supplies its own MIME type; a bare byte[] has its type found by
				// calcMimeType.
				pMimeType = ((CBlob)aValue).getMime();
				pValue = pMimeType;
			}
			else if (aValue is byte[])
			{
				pTypeX3 = X3TYP_BLOB;
				pBlobValue = (byte[])aValue;
				pByteValue = 0;
				pIntValue = ((byte[])aValue).Length;
				pDateValue = null;
				pTimeValue = 0L;
				pDecimalValue = null;
				pMimeType = calcMimeType(pBlobValue);
				pValue = pMimeType;
			}
			else if (aValue is CStructResu)
			{
				setValueWithResu((CStructResu)aValue);
			}
			else if (pTracer.isTraceCallsOn())
			{
				string message = CStringFacilities.sprintf(MESS_CLASS_NOT_CAST, java.lang.Object.instancehelper_getClass(aValue).getName());
				pTracer.trace(this, LIB_METHOD_SETVALUE_WITH_OBJ, new java.lang.ClassCastException(message));
			}
		}
		
		/// <summary>
		/// Splits a typed string of the form type character, caret, text. If
		/// getResuTypFromTypedString recognises the string and it holds a caret, the type is taken
		/// again from the first character and the value is the text after the caret. For example,
		/// with the caret at index 1, the text from index 2 on is kept.
		/// </summary>
		public virtual void setValueWithTypedString(string aValue)
		{
			int resuTyp = getResuTypFromTypedString(pTracer, aValue);
			if (resuTyp != -1)
			{
				int caretPos = java.lang.String.instancehelper_indexOf(aValue, '^');
				if (caretPos > -1)
				{
					resuTyp = tdoCharToResuTyp(java.lang.String.instancehelper_charAt(aValue, 0));
					// Type 0, or a caret as the last character, gives an empty value.
					if ((resuTyp == 0) || (caretPos + 1 == java.lang.String.instancehelper_length(aValue)))
					{
						aValue = "";
					}
					else
					{
						aValue = java.lang.String.instancehelper_substring(aValue, caretPos + 1);
					}
				}
			}
			// A string without a caret, or with a type of -1, is passed on unchanged.
			setValue(resuTyp, aValue);
		}
	}
}
