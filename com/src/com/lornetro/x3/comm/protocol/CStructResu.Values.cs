/*
 * Holds one typed result value and converts it between forms: a byte stream read by the internal
 * constructor and sized by getStreamSize, and strings, ints or objects given to the setValue
 * overloads and setValueWithObject. It writes the value out as XML text, a DOM element, CDATA text
 * or a trace description. The type code pTypeX3 decides which of the shared fields (pIntValue,
 * pByteValue, pValue, pDecimalValue, pBlobValue and others) carry meaning, and code 0 stands for a
 * null result. The typed setValue overloads store the code first and call razValue before filling
 * fields, and readers such as hasValue, getIntValue and equals switch on that same code.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace com.lornetro.x3.comm.protocol
{
	public partial class CStructResu : Object, Cloneable.__Interface, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		/// <summary>
		/// Stores a string under the given type code. A null string turns the result into type 0,
		/// so aTypeX3 is ignored. Numeric types parse the text. STRU and CLOB derive text, int and
		/// mime type from it. BLOB, DCB and DATE hand the string to their own setters, and unknown
		/// codes are only traced.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 155, 164, 66, 100, 164, 136, 135, 159, 74, 198, 110, 250, 76, 227, 53, 162, 104, 104, 147, 44, 135, 136, 141, 238, 69, 109, 250, 75, 230, 54, 163, 104, 148, 44, 136, 137, 141, 230, 70, 148, 147, 109, 163, 104, 163, 104, 163, 104, 163, 104, 120, 142, 175 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setValue(int aTypeX3, string aValue)
		{
			if (aValue == null)
			{
				aTypeX3 = 0;
			}

			pTypeX3 = aTypeX3;
			razValue();
			switch (pTypeX3)
			{
				case 0: 
					/* empty */ 
					break;

				case X3TYP_LIBELLE: 
				case X3TYP_SHORT: 
				case X3TYP_INT: 
					// For LIBELLE the text is first parsed as a signed byte, but the int parse
					// below still runs for all three types, so pIntValue and pValue end up from
					// parseInt. Example: "200" fails the byte parse, so pByteValue is 255 and
					// debug info is set, yet parseInt then gives pIntValue 200 and pValue "200".
					if (pTypeX3 == X3TYP_LIBELLE)
					{
						try
						{
							pByteValue = global::java.lang.Byte.parseByte(aValue);
							pValue = aValue;
						}
						catch (global::System.Exception __e)
						{
							global::System.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(__e, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
							pByteValue = unchecked((byte) (- 1));
							pIntValue = - 1;
							string msg = java.lang.String.format("CStrucResu can't accept the string value. The the value [%s] does'nt contain a byte value. %s.", new object [] {aValue, java.lang.Object.instancehelper_getClass(e).getSimpleName()});
							pValue = msg;
							setDebugInfo(pValue);
						}

						// Sign-extends the stored byte, so the failure value 255 becomes -1 here.
						pIntValue = (sbyte) pByteValue;
					}

					try
					{
						pIntValue = global::java.lang.Integer.parseInt(aValue);
						pValue = aValue;
					}
					catch (global::System.Exception __e)
					{
						global::System.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(__e, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						// -1 marks the lack of a number, and pValue holds the error text instead
						// of the input, which is also kept as debug info.
						pIntValue = - 1;
						string msg = java.lang.String.format("CStrucResu can't accept the string value. The the value [%s] does'nt contain a int value. %s.", new object [] {aValue, java.lang.Object.instancehelper_getClass(e).getSimpleName()});
						pValue = msg;
						setDebugInfo(pValue);
					}

					break;

				case X3TYP_STRU: 
				case X3TYP_CLOB: 
					// The int is derived from the extracted text rather than from aValue, so
					// pValue must be set first. The mime type is computed from the raw argument.
					pValue = extractStrValueFronValue(aValue, pTypeX3);
					pIntValue = extractIntValueFronValue(pValue);
					pMimeType = calcMimeType(aValue);
					break;

				case X3TYP_BLOB: 
					setInternalValueBlob(aValue);
					break;

				case X3TYP_DCB: 
					setInternalValueDcb(aValue);
					break;

				case X3TYP_DATE: 
					setInternalValueDate(aValue);
					break;

				default: 
					StringBuilder sb = new StringBuilder();
					com.lornetro.util.CStringFacilities.addInStringDescr(sb, LIB_TYPE, x3typeToString(pTypeX3));
					com.lornetro.util.CStringFacilities.addInStringDescr(sb, LIB_TYPEDVALUE, aValue);
					traceNotValidTyp(aTypeX3, sb.toString());
					break;
			}
		}

		[IKVM.Attributes.LineNumberTable(1403)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isTdoTypedString(string aTdoTypedString)
		{
			// A string counts as typed as soon as it contains at least one '^', wherever it
			// appears.
			return com.lornetro.util.CStringFacilities.countChar('^', aTdoTypedString) > 0;
		}

		[IKVM.Attributes.LineNumberTable(2926)]
		public virtual int getResuTyp()
		{
			return pTypeX3;
		}

		/// <summary>
		/// Appends a short description: any debug info first, then the type code with its name,
		/// then the value cut by getTruncatedPrintableValue, and the full length only when that cut
		/// happened. Returns the same builder for chaining.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 157, 59, 162, 105, 149, 120, 38, 134, 104, 38, 134, 105, 146 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			if (hasDebugInfo())
			{
				aSB.append(pDebugInfo).append(' ');
			}

			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_TYPE, String.valueOf(pTypeX3), x3typeToString(pTypeX3));
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "val", getTruncatedPrintableValue());
			if (isPrintableValueTruncated())
			{
				com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "len", getValueLength());
			}

			return aSB;
		}

		[IKVM.Attributes.LineNumberTable(3200)]
		public virtual bool isNotNullResu()
		{
			// Only code 0 is the null result, so any other code, even one no switch handles,
			// counts as not null.
			return pTypeX3 != 0;
		}

		/// <summary>
		/// Prepares pValue for a CDATA section by splitting each "]]&gt;". Example: "a]]&gt;b"
		/// becomes "a]]]]&gt;&lt;![CDATA[&gt;]]&gt;&lt;![CDATA[b". Once wrapped in &lt;![CDATA[ ...
		/// ]]&gt;, this reads back as CDATA "a]]", then "&gt;", then "b", giving the original text.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 156, 244, 66, 105, 232, 74 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCDataValue()
		{
			string ret;
			if (!hasCDataEndTag())
			{
				ret = pValue;
			}
			else
			{
				ret = pValue.Replace("]]>", "]]]]><![CDATA[>]]><![CDATA[");
			}

			return ret;
		}

		/// <summary>
		/// Tells whether the result holds a non-zero or non-empty value for its type, so a stored 0
		/// counts as no value. Null and unknown codes give false.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 156, 130, 162, 159, 65, 207, 174, 191, 2, 206, 188, 202 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasValue()
		{
			switch (pTypeX3)
			{
				case 0: 
					return false;

				case X3TYP_LIBELLE: 
					return pByteValue != 0;

				case X3TYP_SHORT: 
				case X3TYP_INT: 
					return pIntValue != 0;

				case X3TYP_DCB: 
					// compareTo ignores scale, so 0.00 counts as zero and as no value.
					return pDecimalValue != null && pDecimalValue.compareTo(new java.math.BigDecimal(0)) != 0 ? true : false;

				case X3TYP_DATE: 
					return pIntValue != 0;

				case X3TYP_BLOB: 
					return hasBlobValue();

				case X3TYP_STRU: 
				case X3TYP_CLOB: 
					return pValue != null && pValue.Length > 0 ? true : false;

				default: 
					return false;

			}
		}

		[IKVM.Attributes.LineNumberTable(3162)]
		public virtual bool isClob()
		{
			return pTypeX3 == X3TYP_CLOB;
		}

		[IKVM.Attributes.LineNumberTable(2685)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CClob getClobValue()
		{
			// Wraps the current text whatever the type code is, without checking isClob.
			return new CClob(pValue);
		}

		/// <summary>
		/// Builds a "resu" element carrying the type name. A BLOB puts its Base64 content in CDATA
		/// with the blob's own mime and size. Other types put getValue text in CDATA, add mime only
		/// for CLOB, and take size from getValueLength.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 155, 75, 66, 109, 119, 105, 104, 116, 114, 119, 99, 116, 105, 146, 151 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::org.w3c.dom.Element toDomElement(global::org.w3c.dom.Document aDom)
		{
			global::org.w3c.dom.Element e = aDom.createElement("resu");
			e.setAttribute(LIB_TYPE, x3typeToString(pTypeX3));
			if (isBlob())
			{
				CBlob blob = geBlobValue();
				e.appendChild(aDom.createCDATASection(blob.getValueBase64()));
				e.setAttribute("mime", blob.getMime());
				e.setAttribute("size", String.valueOf(blob.size()));
			}
			else
			{
				e.appendChild(aDom.createCDATASection(getValue()));
				if (isClob())
				{
					e.setAttribute("mime", getMimeType());
				}

				e.setAttribute("size", String.valueOf(getValueLength()));
			}

			return e;
		}

		/// <summary>
		/// Null results give 0 and numeric types give pIntValue. STRU text is parsed again on each
		/// call. Unparsable text and every other type, DATE and DCB included, give -999.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 156, 224, 98, 159, 18, 195, 200, 127, 3, 98, 231, 69 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getIntValue()
		{
			switch (pTypeX3)
			{
				case 0: 
					return 0;

				case X3TYP_LIBELLE: 
				case X3TYP_SHORT: 
				case X3TYP_INT: 
					return pIntValue;

				case X3TYP_STRU: 
					try
					{
						return global::java.lang.Integer.parseInt(pValue);
					}
					catch (global::System.Exception)
					{
						return - 999;
					}

				default: 
					return - 999;

			}
		}

		/// <summary>
		/// Compares the blob's leading bytes with each header constant in a fixed order and returns
		/// the first match. When none matches, it falls back to MIME_APP_STREAM.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 16, 98, 105, 103, 105, 103, 105, 103, 105, 103, 105, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string calcMimeType(byte[] aBlobValue)
		{
			if (isBlobImgGif(aBlobValue))
			{
				return MIME_IMG_GIF;
			}

			if (isBlobImgJpg(aBlobValue))
			{
				return MIME_IMG_JPEG;
			}

			if (isBlobImgBMP(aBlobValue))
			{
				return MIME_IMG_BMP;
			}

			if (isBlobImgPng(aBlobValue))
			{
				return MIME_IMG_PNG;
			}

			if (isBlobImgTiff(aBlobValue))
			{
				return MIME_IMG_TIFF;
			}

			return MIME_APP_STREAM;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 157, 50, 130, 148, 106, 109, 106, 106, 110, 106, 115, 106, 138, 147, 127, 3 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addXmlViewInSB(StringBuilder aSB)
		{
			aSB.append('<').append("resu");
			aSB.append(' ');
			aSB.append(LIB_TYPE);
			aSB.append('=');
			aSB.append('"');
			aSB.append(pTypeX3);
			aSB.append(',');
			aSB.append(x3typeToString(pTypeX3));
			aSB.append('"');
			aSB.append('>');
			aSB.append(com.lornetro.util.xml.CXmlFacilities.stringToXmlValue(pValue));
			aSB.append('<').append('/').append("resu").append('>');
			return aSB;
		}

		[IKVM.Attributes.LineNumberTable(2853)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLengthOfDescr()
		{
			// Adds pValue's length to the fixed LEN_OF_DESCR, and null text adds 0.
			return LEN_OF_DESCR + (pValue == null ? 0 : pValue.Length);
		}

		[IKVM.Attributes.LineNumberTable(3077)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXmlValue()
		{
			// OFFSET_FOR_RESUTYP is only the builder's starting capacity, which grows as text is
			// appended.
			return addXmlViewInSB(new StringBuilder(OFFSET_FOR_RESUTYP)).toString();
		}

		/// <summary>
		/// Returns how many bytes the result at aOffset takes in the stream, or -1 when aAvailable
		/// is too small for the header that case reads. Byte 0 holds the type, and byte 1 or a
		/// 4-byte int at offset 2 gives the length.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 158, 137, 98, 101, 227, 69, 197, 100, 227, 70, 134, 101, 163, 108, 233, 76, 139, 101, 163, 107, 229, 70, 136, 101, 167 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int getStreamSize(byte[] aStream, int aOffset, int aAvailable)
		{
			if (aAvailable < 1)
			{
				return - 1;
			}

			// The type byte is read signed, as the constructor does, so both map the same byte to
			// the same code.
			int typ = (sbyte) aStream[aOffset];
			switch (typ)
			{
				case 0: 
					return 2;

				case X3TYP_STRU: 
					if (aAvailable < 2)
					{
						return - 1;
					}

					// Byte 1 is an unsigned count. Example: a count of 3 gives 2 + 4 * 2 = 10
					// bytes.
					int tiles = com.lornetro.util.CBytesFacilities.unsignedByteToInt(aStream[aOffset + 1]);
					return 2 + (tiles + 1) * 2;

				case X3TYP_CLOB: 
				case X3TYP_BLOB: 
					if (aAvailable < 6)
					{
						return - 1;
					}

					// The 4-byte length follows the 2-byte header, so a length of 100 gives 106
					// bytes.
					int lg = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset + 2);
					return 6 + lg;

				default: 
					// Fixed-size types take their length from x3typeToLength. -1 means the length
					// is read from byte 1 as a signed byte, and 2 header bytes are added.
					int llen = x3typeToLength(typ);
					if (llen == - 1)
					{
						llen = (sbyte) aStream[aOffset + 1];
					}

					return 2 + llen;

			}
		}

		/// <summary>
		/// Decodes one result from aStream at aOffsetResu. Fixed-size values start two bytes after
		/// the type byte. aResuLength is kept as pUnserializeLen and passed to the type-specific
		/// readers.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 157, 115, 97, 67, 233, 159, 186, 136, 136, 136, 136, 136, 136, 140, 136, 233, 72, 136, 232, 109, 104, 136, 235, 70, 137, 159, 74, 166, 141, 115, 114, 198, 113, 114, 198, 113, 114, 163, 108, 163, 108, 163, 108, 163, 108, 163, 236, 69, 124, 109, 104, 126, 124, 115, 127, 18, 127, 5, 39, 135, 127, 7, 39, 135, 112, 143 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
		internal CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, byte[] aStream, int aOffsetResu, int aResuLength)
		{
			// Defaults are set before decoding, so fields the type does not use keep their
			// no-value markers: -1 for int and time, null for objects.
			this.pBlobValue = null;
			this.pByteValue = 0;
			this.pDateValue = null;
			this.pDebugInfo = null;
			this.pDecimalValue = null;
			this.pIntValue = - 1;
			this.pMimeType = MIME_ADX_UNKNOWN;
			this.pNbNullBytes = 0;
			this.pTimeValue = - 1L;
			this.pUnserializeLen = - 1;
			this.pValue = null;
			this.pTracer = aTracer;
			this.pTraceThisResuOn = aTraceThisResuOn;
			this.pTypeX3 = (sbyte) aStream[aOffsetResu];
			this.pUnserializeLen = aResuLength;
			switch (pTypeX3)
			{
				case 0: 
					break;

				case X3TYP_LIBELLE: 
					// The byte is read as unsigned here, so 200 stays 200, unlike the signed
					// handling in setValue(int, string).
					pByteValue = aStream[aOffsetResu + 2];
					pIntValue = com.lornetro.util.CBytesFacilities.unsignedByteToInt(this.pByteValue);
					pValue = java.lang.String.valueOf(pIntValue);
					break;

				case X3TYP_SHORT: 
					pIntValue = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffsetResu + 2);
					pValue = java.lang.String.valueOf(pIntValue);
					break;

				case X3TYP_INT: 
					pIntValue = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffsetResu + 2);
					pValue = java.lang.String.valueOf(pIntValue);
					break;

				case X3TYP_DCB: 
					unSerializeDCB(aStream, aOffsetResu, aResuLength);
					break;

				case X3TYP_DATE: 
					unSerializeDate(aStream, aOffsetResu, aResuLength);
					break;

				case X3TYP_STRU: 
					unSerializeStrU(aStream, aOffsetResu, aResuLength);
					break;

				case X3TYP_BLOB: 
					unSerializeBlob(aStream, aOffsetResu, aResuLength);
					break;

				case X3TYP_CLOB: 
					unSerializeClob(aStream, aOffsetResu, aResuLength);
					break;

				// Unknown codes keep the defaults and raise no error.
				default: 
					break;

			}

			// pTracer is only touched when aTraceThisResuOn is true. The buffer taken from the
			// tracer is filled, traced and then pushed back so it can be reused.
			if (pTraceThisResuOn && pTracer.isTraceBufferOn())
			{
				com.lornetro.tracecli.CTraceBuffer tb = pTracer.popTraceBuffer();
				tb.appendConstructorName();
				tb.appendDescr(LIB_TYPE, pTypeX3, x3typeToString(pTypeX3));
				tb.appendDescr("val", new string [] {pValue});
				tb.appendDescr("len", getValueLength());
				tb.appendDescr(LIB_INT, new string [] {pIntValue == - 1 ? LIB_NO_VALUE : java.lang.String.valueOf(pIntValue)});
				tb.appendDescr(LIB_DCB, new string [] {pDecimalValue == null ? LIB_NO_VALUE : java.lang.String.valueOf(pDecimalValue)});
				tb.appendDescr(LIB_TIME, new string [] {pTimeValue == - 1L ? LIB_NO_VALUE : java.lang.String.valueOf(pTimeValue)});
				pTracer.trace(this, 9, tb);
				pTracer.pushTraceBuffer(tb);
			}
		}

		[IKVM.Attributes.LineNumberTable(2864)]
		internal virtual int getNbNullBytes()
		{
			return pNbNullBytes;
		}

		[IKVM.Attributes.LineNumberTable(1200)]
		internal static bool isAcceptedObject(object aValue)
		{
			// Lists the value kinds an object may have; a null argument gives false because "is"
			// is false for null.
			return aValue is string || aValue is global::java.lang.Byte || aValue is global::java.util.Date || aValue is global::java.lang.Short || aValue is global::java.lang.Integer || aValue is global::java.math.BigDecimal || aValue is global::java.util.Calendar || aValue is CClob || aValue is CBlob || aValue is byte[];
		}

		/// <summary>
		/// Sets the same defaults as the stream constructor, then lets setValueWithObject choose
		/// the type from the object.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 157, 86, 129, 67, 233, 159, 69, 136, 136, 136, 136, 136, 136, 140, 136, 233, 72, 136, 232, 160, 162, 104, 104, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn, object aValue)
		{
			this.pBlobValue = null;
			this.pByteValue = 0;
			this.pDateValue = null;
			this.pDebugInfo = null;
			this.pDecimalValue = null;
			this.pIntValue = - 1;
			this.pMimeType = MIME_ADX_UNKNOWN;
			this.pNbNullBytes = 0;
			this.pTimeValue = - 1L;
			this.pUnserializeLen = - 1;
			this.pValue = null;
			this.pTracer = aTracer;
			this.pTraceThisResuOn = aTraceThisResuOn;
			setValueWithObject(aValue);
		}

		/// <summary>
		/// Public form of the int constructor, with per-result tracing always switched on.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 157, 74, 130, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CStructResu(com.lornetro.tracecli.ITracer aTracer, int aTypeX3, int aValue) : this(aTracer, true, aTypeX3, aValue)
		{
		}

		/// <summary>
		/// Results are equal only with the same type code. Each type then compares the field it
		/// decodes into. DCB uses BigDecimal.equals, which unlike the compareTo in hasValue treats
		/// 1.0 and 1.00 as different. STRU, CLOB and unknown codes compare text.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 157, 32, 98, 99, 131, 100, 104, 101, 104, 105, 136, 136, 111, 136, 159, 71, 99, 166, 114, 166, 112, 195, 112, 163, 115, 227, 69, 110, 227, 69, 243, 71 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object aObject)
		{
			bool ret;
			if (aObject == null)
			{
				ret = false;
			}
			else if (this == aObject)
			{
				ret = true;
			}
			else if (!(aObject is CStructResu))
			{
				ret = false;
			}
			else
			{
				CStructResu sr = (CStructResu) aObject;
				if (pTypeX3 != sr.pTypeX3)
				{
					ret = false;
				}
				else
				{
					switch (pTypeX3)
					{
						case 0: 
							ret = true;
							break;

						case X3TYP_LIBELLE: 
							ret = pByteValue == sr.pByteValue;
							break;

						case X3TYP_SHORT: 
							ret = pIntValue == sr.pIntValue;
							break;

						case X3TYP_INT: 
							ret = pIntValue == sr.pIntValue;
							break;

						case X3TYP_DCB: 
							ret = pDecimalValue.equals(sr.pDecimalValue);
							break;

						case X3TYP_DATE: 
							ret = pIntValue == sr.pIntValue;
							break;

						case X3TYP_BLOB: 
							ret = compareBlob(sr.getBytesValue());
							break;

						case X3TYP_STRU: 
						case X3TYP_CLOB: 
						default: 
							ret = pValue.Equals(sr.pValue);
							break;

					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Stores an int under the given type code. STRU and CLOB keep the number's decimal text.
		/// For LIBELLE only the low 8 bits go to pByteValue while pIntValue keeps the full int, so
		/// 300 gives byte 44 and int 300.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 155, 175, 130, 136, 135, 159, 50, 163, 239, 70, 104, 109, 163, 104, 163, 104, 163, 104, 163, 207 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setValue(int aTypeX3, int aValue)
		{
			pTypeX3 = aTypeX3;
			razValue();
			switch (pTypeX3)
			{
				case 0: 
					/* empty */ 
					break;

				case X3TYP_LIBELLE: 
				case X3TYP_SHORT: 
				case X3TYP_INT: 
				case X3TYP_STRU: 
				case X3TYP_CLOB: 
					if (pTypeX3 == X3TYP_LIBELLE)
					{
						pByteValue = (byte) (aValue & 255);
					}

					pIntValue = aValue;
					pValue = java.lang.String.valueOf(aValue);
					break;

				case X3TYP_BLOB: 
					setInternalValueBlob(aValue);
					break;

				case X3TYP_DCB: 
					setInternalValueDcb(aValue);
					break;

				case X3TYP_DATE: 
					setInternalValueDate(aValue);
					break;

				default: 
					// Unknown codes are only traced, with SETVALUE_INT naming the setter.
					traceNotValidTyp(aTypeX3, SETVALUE_INT);
					break;

			}
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 155, 142, 66, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setValue(string aValue)
		{
			// Reuses the current type code, so on a null result (code 0) the string is not stored.
			setValue(pTypeX3, aValue);
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 158, 151, 161, 67 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static CStructResu getResuNull(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn)
		{
			// Builds a new instance on every call rather than sharing one.
			return new CStructResu(aTracer, aTraceThisResuOn);
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 156, 152, 162, 104, 100, 159, 18 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getTruncatedPrintableValue()
		{
			// Text longer than LEN_OF_DESCR is cut to its first LEN_OF_DESCR characters followed
			// by "...". A null printable value yields the NULL constant.
			string val = getPrintableValue();
			if (val != null)
			{
				return val.Length <= LEN_OF_DESCR ? val : val.Substring(0, LEN_OF_DESCR) + "...";
			}
			else
			{
				return NULL;
			}
		}

		/// <summary>
		/// Each image test only checks with startWith whether the blob begins with one header
		/// constant.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(1275)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isBlobImgGif(byte[] aBlobValue)
		{
			return com.lornetro.util.CBytesFacilities.startWith(aBlobValue, HEADER_GIF);
		}

		[IKVM.Attributes.LineNumberTable(1286)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isBlobImgJpg(byte[] aBlobValue)
		{
			return com.lornetro.util.CBytesFacilities.startWith(aBlobValue, HEADER_JPEG);
		}

		[IKVM.Attributes.LineNumberTable(1218)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isBlobImgBMP(byte[] aBlobValue)
		{
			return com.lornetro.util.CBytesFacilities.startWith(aBlobValue, HEADER_BMP);
		}

		[IKVM.Attributes.LineNumberTable(1326)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isBlobImgPng(byte[] aBlobValue)
		{
			return com.lornetro.util.CBytesFacilities.startWith(aBlobValue, HEADER_PNG);
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 158, 60, 98, 116, 44 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isBlobImgTiff(byte[] aBlobValue)
		{
			// TIFF is recognised by either of two header constants.
			return com.lornetro.util.CBytesFacilities.startWith(aBlobValue, HEADER_TIFF_PC) || com.lornetro.util.CBytesFacilities.startWith(aBlobValue, HEADER_TIFF_MAC);
		}
	}
}
