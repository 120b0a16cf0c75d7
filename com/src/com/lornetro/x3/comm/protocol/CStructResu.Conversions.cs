/*
 * Converts values between Java boxed types and X3 result types, and maps between type codes, Java
 * classes, fixed byte lengths and MIME types. The lowercase convertX helpers turn a Java value
 * into its X3 form: a Boolean becomes a byte, a Long becomes an int, a Double or Float becomes a
 * BigDecimal, and a Date becomes yyyyMMdd text. The uppercase convertX helpers turn a received
 * value into the requested destination class, and most of them replace null with a default value.
 * Constructors start every field at a default value, and the newResu factories raise a
 * CCommException when construction recorded debug info.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.protocol
{
	public partial class CStructResu : java.lang.Object, java.lang.Cloneable.__Interface, IDescriber, ITraceDescriber
	{
		/// <summary>
		/// Tests the HTML, XML and RTF prefixes in that order and returns the first match, so a
		/// value matching none keeps aDefaultMimeType.
		/// </summary>
		private static string calcMimeType(string aValue, string aDefaultMimeType)
		{
		    if (startsWithPrefix(aValue, PREFIX_CLOB_HTML))
		    {
		        return MIME_TEXT_HTML;
		    }
		    if (startsWithPrefix(aValue, PREFIX_CLOB_XML))
		    {
		        return MIME_TEXT_XML;
		    }
		    if (startsWithPrefix(aValue, PREFIX_CLOB_RTF))
		    {
		        return MIME_TEXT_RTF;
		    }
		    return aDefaultMimeType;
		}

		/// <summary>
		/// Matches aPrefix at the first non-strippable character rather than at index 0. The second
		/// check also requires at least one character after the prefix: a stripped value of
		/// "&lt;x&gt;" against the prefix "&lt;x&gt;" gives 0+3 &gt; 2, so it returns false.
		/// </summary>
		private static bool startsWithPrefix(string aValue, string aPrefix)
		{
		    // A null prefix gives -1 and an empty one gives 0, and both are rejected by the check
		    // below.
		    int prefixLen = aPrefix == null ? -1 : aPrefix.Length;
		    if (prefixLen < 1 || aValue == null || aValue.Length < prefixLen)
		    {
		        return false;
		    }
		    var indsFirstNoStripableChar = indexOfFirstNoStripableChar(aValue);
		    if (indsFirstNoStripableChar < 0 || indsFirstNoStripableChar+prefixLen > aValue.Length - 1)
		    {
		        return false;
		    }
		    return aPrefix.Equals((object)aValue.Substring(indsFirstNoStripableChar, prefixLen));
		}
		
		/// <summary>
		/// Encodes true as byte 2 and false as byte 1, which is the 2-means-true rule that
		/// convertLIB and convertINT read back. A value that is not a java.lang.Boolean fails the
		/// cast.
		/// </summary>
		private static object convertBoolean(object aValue)
		{
		    if (((java.lang.Boolean)aValue).booleanValue())
		    {
		        return new java.lang.Byte((byte)2);
		    }
		    return new java.lang.Byte((byte)1);
		}
		
		/// <summary>
		/// intValue keeps only the low 32 bits, so 4294967297L becomes 1.
		/// </summary>
		private static object convertLong(object aValue)
		{
		    return new java.lang.Integer(((java.lang.Long)aValue).intValue());
		}
		
		/// <summary>
		/// Building the BigDecimal from the decimal text keeps 0.1 as exactly 0.1 instead of the
		/// binary expansion that new BigDecimal(0.1) would give.
		/// </summary>
		private static object convertDouble(object aValue)
		{
		    return new java.math.BigDecimal(java.lang.@Object.instancehelper_toString(aValue));
		}
		
		private static object convertFloat(object aValue)
		{
		    return new java.math.BigDecimal(java.lang.@Object.instancehelper_toString(aValue));
		}
		
		/// <summary>
		/// String.valueOf(Object) yields the character as a one-character string.
		/// </summary>
		private static object convertCharacter(object aValue)
		{
		    return java.lang.@String.valueOf(aValue);
		}
		
		/// <summary>
		/// Writes the eight-digit form that convertDATE parses back when it receives a string of
		/// length 8. Formatting uses the default time zone.
		/// </summary>
		private static object convertDate(object aValue)
		{
		    java.text.SimpleDateFormat format = new java.text.SimpleDateFormat("yyyyMMdd");
			return format.format(aValue);
		}
		
		/// <summary>
		/// Integral and boolean destinations parse the text with 0 as the fallback and then pass
		/// through convertINT, so "2" becomes Boolean true and text that yields 0 becomes false. A
		/// Date destination goes to convertDATE. A char destination takes the first character, or a
		/// space for null or empty text, and any other destination gets the text, with null turned
		/// into "".
		/// </summary>
		private static object convertSTRU(java.lang.Class aDstClass, object aValue)
		{
		    if (aDstClass.Equals(java.lang.Integer.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Integer>.Value) || aDstClass.Equals(java.lang.Long.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Long>.Value) || aDstClass.Equals(java.lang.Short.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Short>.Value) || aDstClass.Equals(java.lang.Boolean.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Boolean>.Value))
		    {
		        aValue = convertINT(aDstClass, java.lang.Integer.valueOf((CXStringUtils.strToInt((string)aValue, 0))));
		    }
		    else
		    {
		        if (aDstClass.Equals(ikvm.@internal.ClassLiteral<java.util.Date>.Value))
		        {
		            aValue = convertDATE(aDstClass, aValue);
		        }
		        else
		        {
		            // This replacement applies only on the non-numeric, non-date branch.
		            if (aValue == null)
		            {
		                aValue = "";
		            }
		            if (aDstClass.Equals(java.lang.Character.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Character>.Value))
		            {
		                if (((string)aValue).Length != 0)
		                {
		                    return java.lang.Character.valueOf(((string)aValue)[0]);
		                }
		                return java.lang.Character.valueOf(' ');
		            }
		        }
		    }
		    return aValue;
		}

		/// <summary>
		/// The order of the tests matters: a string of at most LEN_OF_MAX_STRU characters is STRU,
		/// and only a longer one falls through to CLOB. A Long, Boolean, Double or Character is not
		/// matched and yields 0 unless it was first passed through its lowercase convert helper.
		/// </summary>
		public static int objectInstToX3Type(object aValue)
		{
		    if ((aValue is java.lang.Byte))
		    {
		        return X3TYP_LIBELLE;
		    }
		    if ((aValue is java.lang.Short))
		    {
		        return X3TYP_SHORT;
		    }
		    if ((aValue is java.lang.Integer))
		    {
		        return X3TYP_INT;
		    }
		    if ((aValue is java.util.Date))
		    {
		        return X3TYP_DATE;
		    }
		    if ((aValue is java.math.BigDecimal))
		    {
		        return X3TYP_DCB;
		    }
		    if ((aValue is string) && ((string)aValue).Length <= LEN_OF_MAX_STRU)
		    {
		        return X3TYP_STRU;
		    }
		    if ((aValue is string) || (aValue is CClob))
		    {
		        return X3TYP_CLOB;
		    }
		    if ((aValue is byte[]) || (aValue is CBlob))
		    {
		        return X3TYP_BLOB;
		    }
		    return 0;
		}
		
		/// <summary>
		/// Byte 2 maps to true and every other byte maps to false. Destinations other than Boolean
		/// receive the value unchanged.
		/// </summary>
		private static object convertLIB(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        aValue = java.lang.Integer.valueOf(-1);
		    }
		    if (aDstClass.Equals(java.lang.Boolean.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Boolean>.Value))
		    {
		        if (((java.lang.Byte)aValue).intValue() == 2)
		        {
		            return new java.lang.Boolean(true);
		        }
		        return new java.lang.Boolean(false);
		    }
		    return aValue;
		}

		/// <summary>
		/// Null becomes the Integer -1, and any other value passes through whatever the destination
		/// is.
		/// </summary>
		private static object convertSHORT(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        aValue = java.lang.Integer.valueOf(-1);
		    }
		    return aValue;
		}

		/// <summary>
		/// Narrows to Short by keeping the low 16 bits, so 70000 becomes 4464, and widens to Long
		/// without loss. For a Boolean destination 2 is true and anything else, including the -1
		/// used for null, is false.
		/// </summary>
		private static object convertINT(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        aValue = java.lang.Integer.valueOf(-1);
		    }
		    if (aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Short>.Value) || aDstClass.Equals(java.lang.Short.TYPE))
		    {
		        return java.lang.Short.valueOf(((java.lang.Integer)aValue).shortValue());
		    }
		    if (aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Long>.Value) || aDstClass.Equals(java.lang.Long.TYPE))
		    {
		        return new java.lang.Long((long)((java.lang.Integer)aValue).intValue());
		    }
		    if (aDstClass.Equals(java.lang.Boolean.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Boolean>.Value))
		    {
		        if (((java.lang.Integer)aValue).intValue() == 2)
		        {
		            return new java.lang.Boolean(true);
		        }
		        return new java.lang.Boolean(false);
		    }
		    return aValue;
		}

		/// <summary>
		/// A null value becomes -1. The conversion to Double or Float can round, because those
		/// types cannot hold every BigDecimal exactly.
		/// </summary>
		private static object convertDCB(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        aValue = new java.math.BigDecimal(-1L);
		    }
		    if (aDstClass.Equals(java.lang.Double.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Double>.Value))
		    {
		        return java.lang.Double.valueOf(((java.math.BigDecimal)aValue).doubleValue());
		    }
		    if (aDstClass.Equals(java.lang.Float.TYPE) || aDstClass.Equals(ikvm.@internal.ClassLiteral<java.lang.Float>.Value))
		    {
		        return java.lang.Float.valueOf(((java.math.BigDecimal)aValue).floatValue());
		    }
		    return aValue;
		}
		
		private static object convertDATE(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        // A null value is replaced by a new instance of the target class, which the text
		        // check below leaves as it is.
		        aValue = aDstClass.newInstance();
		    }
		    // Only a Date destination with exactly eight characters of text is parsed. Any other
		    // value is returned as it is, and text the pattern cannot read makes parse throw.
		    if (aDstClass.Equals(ikvm.@internal.ClassLiteral<java.util.Date>.Value) && (aValue is string) && ((string)aValue).Length == 8)
		    {
		        java.text.SimpleDateFormat format = new java.text.SimpleDateFormat("yyyyMMdd");
			    aValue = format.parse((string)aValue);
		    }
		    return aValue;
		}
		
		/// <summary>
		/// Null becomes an empty string, and any other value is returned untouched.
		/// </summary>
		private static object convertCLOB(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        aValue = "";
		    }
		    return aValue;
		}
		
		/// <summary>
		/// Null becomes an empty array of boxed Bytes, and any other value is returned untouched.
		/// </summary>
		private static object convertBLOB(java.lang.Class aDstClass, object aValue)
		{
		    if (aValue == null)
		    {
		        aValue = new java.lang.Byte[0];
		    }
		    return aValue;
		}
		
		/// <summary>
		/// Tracing for this result is on by default.
		/// </summary>
		public CStructResu(com.lornetro.tracecli.ITracer aTracer) : this(aTracer, true)
		{
		}
		
		/// <summary>
		/// Starts each field at its neutral value: -1 for the numeric fields, null for the object
		/// values, MIME_ADX_UNKNOWN for the MIME type and 0 for the X3 type.
		/// </summary>
		internal CStructResu(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisResuOn)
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
			pTypeX3 = 0;
		}
		
		/// <summary>
		/// Subtracts the code of '0' (48), so '7' gives 7. Characters above '9' continue upward, so
		/// ':' gives 10, and characters below '0' give a negative number.
		/// </summary>
		private static int tdoCharToTdoNum(char aTDO)
		{
		    int c = (int)aTDO;
		    return c - 48;
		}
		
		/// <summary>
		/// TDO codes 1 and 3 both map to INT, and codes 4 to 6 all map to DCB. An unknown code is
		/// traced at level 1 when the tracer accepts that level and then returns -1. The trace
		/// buffer is taken from the tracer and handed back after use.
		/// </summary>
		public static int tdoNumToResuTyp(com.lornetro.tracecli.ITracer aTracer, int aTDO)
		{
		    switch (aTDO)
		    {
		        case 0:
		            return 0;
		        case 1:
		            return X3TYP_INT;
		        case 2:
		            return X3TYP_SHORT;
		        case 3:
		            return X3TYP_INT;
		        case 4:
		        case 5:
		        case 6:
		            return X3TYP_DCB;
		        case 8:
		            return X3TYP_DATE;
		        case 7:
		            return X3TYP_STRU;
		        case 9:
		            return X3TYP_BLOB;
		        case 10:
		            return X3TYP_CLOB;
		        default:
		            if (aTracer != null && aTracer.traceLevelFilter(1))
		            {
		                CTraceBuffer buffer = aTracer.popTraceBuffer();
		                buffer.appendMethodName(LIB_METHOD_TDO_TO_RESUTYP);
		                buffer.appendDescr(LIB_BAD_TDO, aTDO);
		                aTracer.trace(ikvm.@internal.ClassLiteral<CStructResu>.Value, 1, buffer);
		                aTracer.pushTraceBuffer(buffer);
		            }
		            break;
		    }
		    return -1;
		}
		
		/// <summary>
		/// Gives the fixed wire length in bytes: NULL is 0, LIBELLE 1, SHORT 2, DATE 3 and INT 4.
		/// Variable-length types return -1.
		/// </summary>
		private static int x3typeToLength(int aType)
		{
		    if (aType == X3TYP_NULL)
		    {
		        return 0;
		    }
		    if (aType == X3TYP_LIBELLE)
		    {
		        return 1;
		    }
		    if (aType == X3TYP_SHORT)
		    {
		        return 2;
		    }
		    if (aType == X3TYP_INT)
		    {
		        return 4;
		    }
		    if (aType == X3TYP_DATE)
		    {
		        return 3;
		    }
			return -1;
		}

		/// <summary>
		/// A null string gives a length of -1, so the loop is skipped and the result is -1.
		/// Comparison is by UTF-16 code unit, so "  a" with ' ' returns 2.
		/// </summary>
		private static int indexOfFirstCharGreaterThan(string aStr, char aChar)
		{
		    int strLen = aStr == null ? -1 : aStr.Length;
		    for (int count = 0; count < strLen; count++)
		    {
		        if (((char)aStr[count]) > aChar)
		        {
		            return count;
		        }
		    }
		    return -1;
		}

		/// <summary>
		/// Goes through a double, so 10 gives 1024, a negative aN gives 0 because 0.5 truncates,
		/// and aN of 31 or more saturates at Integer.MAX_VALUE.
		/// </summary>
		private static int getPowerTwo(int aN)
		{
		    return new java.lang.Double(java.lang.Math.pow(2.0, (double)aN)).intValue();
		}
		
		/// <summary>
		/// STRU and CLOB both map to String, so this is not a one-to-one inverse of
		/// objectInstToX3Type. Unknown codes give null.
		/// </summary>
		public static java.lang.Class x3TypeToJavaClass(int aType)
		{
		    if (aType == X3TYP_LIBELLE)
		    {
		        return ikvm.@internal.ClassLiteral<java.lang.Byte>.Value;
		    }
		    if (aType == X3TYP_SHORT)
		    {
		        return ikvm.@internal.ClassLiteral<java.lang.Short>.Value;
		    }
		    if (aType == X3TYP_INT)
		    {
		        return ikvm.@internal.ClassLiteral<java.lang.Integer>.Value;
		    }
		    if (aType == X3TYP_DATE)
		    {
		        return ikvm.@internal.ClassLiteral<java.util.Date>.Value;
		    }
		    if (aType == X3TYP_DCB)
		    {
		        return ikvm.@internal.ClassLiteral<java.math.BigDecimal>.Value;
		    }
		    if (aType == X3TYP_STRU)
		    {
		        return ikvm.@internal.ClassLiteral<java.lang.String>.Value;
		    }
		    if (aType == X3TYP_CLOB)
		    {
		        return ikvm.@internal.ClassLiteral<java.lang.String>.Value;
		    }
		    if (aType == X3TYP_BLOB)
		    {
		        return ikvm.@internal.ClassLiteral<byte[]>.Value;
		    }
		    return null;
		}
		
		public static bool isX3Type(java.lang.Class aClass)
		{
		    return isClassInClasses(aClass, X3CLASSES);
		}
		
		/// <summary>
		/// Codes above OFFSET_FOR_RESUTYP are moved back down by 256, so a code shifted up by 0x100
		/// returns to its X3 type, and codes at or below the offset are returned unchanged.
		/// </summary>
		public static int toX3Typ(int aTyp)
		{
		    if (aTyp > OFFSET_FOR_RESUTYP)
		    {
		        aTyp += -0x100;
		    }
		    return aTyp;
		}
		
		/// <summary>
		/// Matching uses equals, an empty list gives false, and a null aClass throws on the first
		/// comparison.
		/// </summary>
		private static bool isClassInClasses(java.lang.Class aClass, params java.lang.Class[] aClasses)
		{
		    int classCount = aClasses.Length;
		    for (int count = 0; count < classCount; count++)
		    {
		        if (aClass.Equals(aClasses[count]))
		        {
		            return true;
		        }
		    }
		    return false;
		}

		/// <summary>
		/// Scans POWERTWO from index MAX_POWERTWO down to 0, so the table needs at least
		/// MAX_POWERTWO+1 entries. The first entry below aCoef, at index k, gives k+1. An exact
		/// match gives k, or k+1 when wPlusGrand is set. If no entry is at or below aCoef, the
		/// result stays MAX_POWERTWO, and it is always capped at MAX_POWERTWO.
		/// </summary>
		private static int findBiggestPowerTwo(int aCoef, bool wPlusGrand)
		{
		    int inc = wPlusGrand ? 1 : 0;
		    int res = MAX_POWERTWO;
		    for (int count = MAX_POWERTWO; count > -1; count += -1)
		    {
		        int element = POWERTWO[count];
		        int cdiff = aCoef - element;
		        if (cdiff > 0)
		        {
		            res = count + 1;
		            break;
		        }
		        if (cdiff == 0)
		        {
		            res = (inc == 0) ? count : count + 1;
		            break;
		        }
		    }
		    return java.lang.Math.min(MAX_POWERTWO, res);
		}

		/// <summary>
		/// The constructor records a bad value in the debug info instead of throwing, and this
		/// factory turns that record into a CCommException.
		/// </summary>
		public static CStructResu newResu(com.lornetro.tracecli.ITracer aTracer, int aX3Typ, string aValue)
		{
		    CStructResu res = new CStructResu(aTracer, aX3Typ, aValue);
		    if (res.hasDebugInfo())
		    {
		        throw new CCommException(CCommException.ERR_RESU_VALUE, res.getDebugInfo());
		    }
		    return res;
		}
		
		public static CStructResu newResu(com.lornetro.tracecli.ITracer aTracer, int aX3Typ, byte[] aValue)
		{
		    CStructResu res = new CStructResu(aTracer, aX3Typ, aValue);
		    if (res.hasDebugInfo())
		    {
		        throw new CCommException(CCommException.ERR_RESU_VALUE, res.getDebugInfo());
		    }
		    return res;
		}
		
		/// <summary>
		/// Any non-null debug info counts, including an empty string.
		/// </summary>
		public virtual bool hasDebugInfo()
		{
		    return (pDebugInfo != null ? 1 : 0) != 0;
		}

		public virtual string getDebugInfo()
		{
		    return pDebugInfo;
		}
		
		public CStructResu(com.lornetro.tracecli.ITracer aTracer, int aTypeX3, byte[] aValue) : this(aTracer, true, aTypeX3, aValue)
		{
		}
		
		/// <summary>
		/// Gives the byte count of a CBlob or a byte array. Any other type throws with its class
		/// name in the message.
		/// </summary>
		private static int objectBlobToLen(object aValue)
		{
		    int res = 0;
		    if (aValue is CBlob)
		    {
		        res = ((CBlob) aValue).size();
		    }
		    else
		    {
		        if ((aValue is byte[]))
		        {
		            res = ((byte[])aValue).Length;
		        }
		        else
		        {
		            string msg = java.lang.@String.format(MESS_CANTGETBLOBSIZE, new object[] { java.lang.@Object.instancehelper_getClass(aValue).getName() });
		            throw new CCommException(CCommException.ERR_RESU_VALUE, msg);
		        }
		    }
		    return res;
		}
		
		/// <summary>
		/// Accepts any CharSequence, strings included, and counts UTF-16 code units.
		/// </summary>
		private static int objectClobToLen(object aValue)
		{
		    int res = 0;
		    if (java.lang.CharSequence.IsInstance(aValue))
		    {
		        java.lang.CharSequence charSequence = java.lang.CharSequence.Cast(aValue);
		        res = charSequence.length();
		    }
		    else
		    {
		        string msg = java.lang.@String.format(MESS_CANTGETCLOBSIZE, new object[] { java.lang.@Object.instancehelper_getClass(aValue).getName() });
		        throw new CCommException(CCommException.ERR_RESU_VALUE, msg);
		    }
		    return res;
		}
		
		/// <summary>
		/// For an array, the size comes from its longest element, so {"ab","abcde"} gives a length
		/// of 5 and an empty array gives 0. The length is then turned into a result size by
		/// lengthToResuSize.
		/// </summary>
		private static int objectClobToX3Size(object aValue)
		{
		    int length = 0;
		    if (aValue.GetType().IsArray)
			{
		        object[] multipleValues = (object[])aValue;
		        int valueCount = multipleValues.Length;
		        for (int index = 0; index < valueCount; index++)
		        {
		            length = java.lang.Math.max(length, objectClobToLen(multipleValues[index]));
		        }
		    }
		    else
		    {
		        length = objectClobToLen(aValue);
		    }
		    return lengthToResuSize(length);
		}
	}
}
