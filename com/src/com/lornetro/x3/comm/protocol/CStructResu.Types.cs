/*
 * Converts values between X3 protocol types and Java classes, and sets the typed internal fields
 * of a result structure. The private setters each fill a group of fields (pValue, pIntValue,
 * pDecimalValue, pBlobValue, pDateValue, pTimeValue); when a conversion fails they put an error
 * text in pValue and record it with setDebugInfo instead of throwing. The static helpers map type
 * codes, classes and '^'-separated typed strings to X3 types, then dispatch to per-type converters
 * or factory calls. setValueWithResu copies one result's fields into another, and addDescrFullInTB
 * adds the numeric fields to a trace buffer.
 */
using ikvm.@internal;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
    using CBytesFacilities = com.lornetro.util.CBytesFacilities;
    using CCommException = com.lornetro.x3.comm.util.CCommException;
    using CStringFacilities = com.lornetro.util.CStringFacilities;
    using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
    using CTracerNull = com.lornetro.tracecli.CTracerNull;
    using Class = java.lang.Class;
    using Exception = java.lang.Exception;
    using Integer = java.lang.Integer;
    using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
    using ITracer = com.lornetro.tracecli.ITracer;
    using IDescriber = com.lornetro.util.IDescriber;
    using Object = java.lang.Object;
    using Signature = IKVM.Attributes.SignatureAttribute;
    using String = java.lang.String;
    using Throwable = java.lang.Throwable;
    using Throws = IKVM.Attributes.ThrowsAttribute;

    public partial class CStructResu : Object, java.lang.Cloneable.__Interface, IDescriber, ITraceDescriber
    {
        /// <summary>
        /// Builds the not-valid-type message from the type name and aInfo, records it as debug
        /// info, and traces it with a protocol CCommException at level 1. All of this happens only
        /// while call tracing is on, so the debug info is not set otherwise. The trace buffer is
        /// taken from the tracer and handed back after use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceNotValidTyp(int aTypeX3, string aInfo)
        {
            if (this.pTracer.isTraceCallsOn())
            {
                var builder = new java.lang.StringBuilder();
                builder.append(String.format(NOT_VALID_TYP, new object[] { CStructResu.x3typeToString(aTypeX3) }));
                builder.append(' ');
                builder.append(aInfo);
                var message = builder.ToString();
                this.setDebugInfo(message);
                CTraceBuffer buffer = this.pTracer.popTraceBuffer();
                buffer.appendMethodName(LIB_METHOD_SETVALUE);
                buffer.append(message);
                buffer.appendThrowableDescr(new CCommException(CCommException.ERR_RESU_PROTOCOL, message));
                this.pTracer.trace(this, 1, buffer);
                this.pTracer.pushTraceBuffer(buffer);
            }
        }

        /// <summary>
        /// Stores an int as a blob: pIntValue keeps the number, pBlobValue gets a fresh array of
        /// LEN_OF_INT bytes written from offset 0, and pValue becomes the MIME_APP_STREAM marker.
        /// If the write throws, pValue holds an error text naming the exception class instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setInternalValueBlob(int aBlobValue)
        {
            this.pIntValue = aBlobValue;
            this.pBlobValue = new byte[CBytesFacilities.LEN_OF_INT];
            try
            {
                CBytesFacilities.appendIntInBuffer(this.pBlobValue, 0, aBlobValue);
                this.pValue = MIME_APP_STREAM;
                return;
            }
            catch (Exception ex)
            {
                this.pValue = new java.lang.StringBuilder().append("Can't set Blob value with [").append(aBlobValue).append("]. ").append(CStringFacilities.getClasseName(Object.instancehelper_getClass(ex))).ToString();
                this.setDebugInfo(this.pValue);
            }
        }

        /// <summary>
        /// Chooses the blob setter from the string's form: file references go to
        /// setInternalValueBlobFile, strings that start with BLOB_PREFIX_EMPTY leave every field
        /// unchanged, and any other string is stored as blob text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setInternalValueBlob(string aBlobValue)
        {
            if (CStructResu.isBlobValueInFile(aBlobValue))
            {
                this.setInternalValueBlobFile(aBlobValue);
                return;
            }
            if (!String.instancehelper_startsWith(aBlobValue, BLOB_PREFIX_EMPTY))
            {
                this.setInternalValueBlobText(aBlobValue);
            }
        }

        /// <summary>
        /// Sets a decimal from an int and clears the date and time fields. Because the BigDecimal
        /// is built from the int, pIntValue equals aDcbValue and pValue is its plain decimal text;
        /// for example 42 gives "42".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setInternalValueDcb(int aDcbValue)
        {
            this.pDateValue = null;
            this.pTimeValue = 0L;
            this.pDecimalValue = new java.math.BigDecimal(aDcbValue);
            this.pIntValue = this.pDecimalValue.intValue();
            this.pValue = Integer.toString(aDcbValue);
        }

        /// <summary>
        /// A date given as an int goes through its decimal text to the string date setter, so both
        /// forms share one parsing path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setInternalValueDate(int aDateValue)
        {
            this.setInternalValueDate(Integer.toString(aDateValue));
        }

        /// <summary>
        /// Only strings of type X3TYP_STRU are limited to 255 characters, and other types pass
        /// through unchanged. A 300-character STRU value is cut to its first 255 characters, and
        /// the debug info reports 300.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string extractStrValueFronValue(string aValue, int aType)
        {
            if (aType == CStructResu.X3TYP_STRU && String.instancehelper_length(aValue) > 255)
            {
                var message = String.format("CStrucResu can't accept the string value. The size of the value [%d characters] is longer than 255.", new object[] { Integer.valueOf(String.instancehelper_length(aValue)) });
                this.setDebugInfo(message);
                return String.instancehelper_substring(aValue, 0, 255);
            }
            return aValue;
        }

        /// <summary>
        /// Parses a decimal string into pDecimalValue, pIntValue and pValue, after clearing the
        /// date and time fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setInternalValueDcb(string aDcbValue)
        {
            this.pDateValue = null;
            this.pTimeValue = 0L;
            try
            {
                if (String.instancehelper_length(aDcbValue) > 0)
                {
                    this.pDecimalValue = new java.math.BigDecimal(aDcbValue);
                    this.pIntValue = this.pDecimalValue.intValue();
                }
                else
                {
                    // An empty string is read as the shared zero decimal instead of being passed
                    // to BigDecimal, which would throw on "".
                    this.pDecimalValue = sharedDecimal;
                    this.pIntValue = 0;
                }
                // pValue is "0" whenever the decimal compares equal to zero; otherwise it is the
                // BigDecimal string form, so scale is kept (for example "1.50").
                this.pValue = (this.pDecimalValue.compareTo(sharedDecimal) != 0) ? this.pDecimalValue.ToString() : "0";
            }
            catch (Exception ex)
            {
                // On a parse failure the numeric fields are set to -1, and pValue carries an error
                // text with the input and the exception class name.
                this.pDecimalValue = new java.math.BigDecimal(-1);
                this.pIntValue = -1;
                this.pValue = new java.lang.StringBuilder().append("Can't set DCB value with [").append(aDcbValue).append("]. ").append(CStringFacilities.getClasseName(Object.instancehelper_getClass(ex))).ToString();
                this.setDebugInfo(this.pValue);
            }
        }

        /// <summary>
        /// Lists the Java classes accepted for X3 values: first the class of each X3 type plus
        /// CClob and CBlob, then, in the same order, the matching zero-length array class of each,
        /// so 18 entries in all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()[Ljava/lang/Class<*>;")]
        private static Class[] initX3Classes()
        {
            java.util.ArrayList classes = new java.util.ArrayList();
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_LIBELLE));
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_SHORT));
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_INT));
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_DCB));
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_DATE));
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_STRU));
            classes.add(ClassLiteral<CClob>.Value);
            classes.add(CStructResu.x3TypeToJavaClass(X3TYP_BLOB));
            classes.add(ClassLiteral<CBlob>.Value);
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_LIBELLE), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_SHORT), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_INT), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_DCB), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_DATE), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_STRU), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(ClassLiteral<CClob>.Value, 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(X3TYP_BLOB), 0)));
            classes.add(Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(ClassLiteral<CBlob>.Value, 0)));
            return (Class[])classes.toArray(new Class[0]);
        }

        /// <summary>
        /// Maps a one-letter type code to an X3 type by its character value. For example 'I' (73)
        /// gives X3TYP_INT and 'S' (83) gives X3TYP_SHORT. Any letter not listed, 'N' (78)
        /// included, ends at 0, the null result type.
        /// </summary>
        internal static int codeTypeX3ToTypeX3(char aCodeTypeX3)
        {
            switch ((int)aCodeTypeX3)
            {
                case 65:
                    return X3TYP_LIBELLE;
                case 66:
                    return X3TYP_BLOB;
                case 67:
                    return X3TYP_CLOB;
                case 68:
                    return X3TYP_DCB;
                case 69:
                    return X3TYP_DATE;
                case 70:
                    return X3TYP_STRU;
                case 71:
                case 72:
                case 74:
                case 76:
                case 77:
                case 79:
                case 81:
                case 82:
                default:
                    return 0;
                case 73:
                    return X3TYP_INT;
                case 78:
                    break;
                case 83:
                    return X3TYP_SHORT;
            }
            return 0;
        }

        /// <summary>
        /// Normalises a Java value before it is stored. Boolean, Long, Double, Float, Character and
        /// Date values each go to their own converter, and a byte array is found by its simple
        /// class name "byte[]" and turned into a Base64 string. Any other value, null included, is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object convertIn(object aValue)
        {
            if (aValue is java.lang.Boolean)
            {
                return CStructResu.convertBoolean(aValue);
            }
            if (aValue is java.lang.Long)
            {
                return CStructResu.convertLong(aValue);
            }
            if (aValue is java.lang.Double)
            {
                return CStructResu.convertDouble(aValue);
            }
            if (aValue is java.lang.Float)
            {
                return CStructResu.convertFloat(aValue);
            }
            if (aValue is java.lang.Character)
            {
                return CStructResu.convertCharacter(aValue);
            }
            if (aValue is java.util.Date)
            {
                return CStructResu.convertDate(aValue);
            }
            if (aValue != null && String.instancehelper_equals(Object.instancehelper_getClass(aValue).getSimpleName(), "byte[]"))
            {
                return CBytesFacilities.byteBufferBin2Base64((byte[])aValue);
            }
            return aValue;
        }

        /// <summary>
        /// Converts a stored value to the requested class, picking the converter from the X3 type
        /// of the value's runtime class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<*>;Ljava/lang/Object;)Ljava/lang/Object;")]
        [Throws(new string[] { "java.lang.InstantiationException", "java.lang.IllegalAccessException", "java.text.ParseException" })]
        public static object convertOut(Class aDstClass, object aValue)
        {
            // A null destination class skips all conversion and returns aValue unchanged.
            if (aDstClass != null)
            {
                if (aValue == null)
                {
                    // A null value has no class from which to find a type, so it is handed to the
                    // STRU converter.
                    return CStructResu.convertSTRU(aDstClass, aValue);
                }
                int x3Type = CStructResu.objectInstToX3Type(aValue);

                switch (x3Type)
                {
                    case X3TYP_LIBELLE:
                        return CStructResu.convertLIB(aDstClass, aValue);
                    case X3TYP_SHORT:
                        return CStructResu.convertSHORT(aDstClass, aValue);
                    case X3TYP_INT:
                        return CStructResu.convertINT(aDstClass, aValue);
                    case X3TYP_DCB:
                        return CStructResu.convertDCB(aDstClass, aValue);
                    case X3TYP_DATE:
                        return CStructResu.convertDATE(aDstClass, aValue);
                    case X3TYP_STRU:
                        return CStructResu.convertSTRU(aDstClass, aValue);
                    case X3TYP_BLOB:
                        return CStructResu.convertBLOB(aDstClass, aValue);
                    case X3TYP_CLOB:
                        return CStructResu.convertCLOB(aDstClass, aValue);
                }
            }
            // Values whose type matches no case also reach here and are returned unchanged.
            return aValue;
        }

        /// <summary>
        /// Returns the data after the first '^' (character 94) of a typed string. For example
        /// "3^abc" gives "abc", "a^b^c" gives "b^c", "3^" gives an empty string, and a string with
        /// no separator comes back whole.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getDataFromTypedString(string aValue)
        {
            int sepIndex = String.instancehelper_indexOf(aValue, 94);
            if (sepIndex > -1)
            {
                if (sepIndex + 1 < String.instancehelper_length(aValue))
                {
                    return String.instancehelper_substring(aValue, sepIndex + 1);
                }
                return "";
            }
            return aValue;
        }

        /// <summary>
        /// Reads the type prefix before the first '^' and maps it to a result type. It returns -1
        /// when there is no separator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int getResuTypFromTypedString(ITracer aTracer, string aValue)
        {
            int resuTyp = -1;
            int sepIndex = String.instancehelper_indexOf(aValue, '^');
            if (sepIndex > -1)
            {
                int tdoNum = -1;
                // A single-character prefix such as "D^..." is decoded as a type character; longer
                // prefixes are read as a decimal number, for example "12^x" gives 12.
                if (sepIndex == 1)
                {
                    tdoNum = CStructResu.tdoCharToTdoNum(String.instancehelper_charAt(aValue, 0));
                }
                else
                {
                    string tdoStr = null;

                    try
                    {
                        tdoStr = String.instancehelper_substring(aValue, 0, sepIndex);
                        tdoNum = Integer.parseInt(tdoStr);
                    }
                    catch (Exception ex)
                    {
                        // A prefix that is not a number, or an empty one as in "^x", leaves tdoNum
                        // at -1. The failure is only traced, at level 1, and the -1 is still
                        // passed to tdoNumToResuTyp.
                        if (aTracer.traceLevelFilter(1))
                        {
                            CTraceBuffer buffer = aTracer.popTraceBuffer();
                            buffer.appendMethodName("getResuTypFromTypedString");
                            buffer.appendDescr(LIB_BAD_TDO, new string[] { tdoStr });
                            buffer.appendDescr(LIB_TYPEDVALUE, new string[] { aValue });
                            buffer.appendDescr(LIB_EXCEPTION, new string[] { ex.getLocalizedMessage() });
                            aTracer.trace((object)ClassLiteral<CStructResu>.Value, 1, buffer);
                            aTracer.pushTraceBuffer(buffer);
                        }
                    }
                }
                resuTyp = CStructResu.tdoNumToResuTyp(aTracer, tdoNum);
            }
            return resuTyp;
        }

        /// <summary>
        /// A result built with only a tracer is the null result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CStructResu getResuNull(ITracer aTracer)
        {
            return new CStructResu(aTracer);
        }

        [Signature("()[Ljava/lang/Class<*>;")]
        public static Class[] getX3AllJavaClasses()
        {
            return CStructResu.JAVACLASSES_ALL;
        }

        [Signature("()[Ljava/lang/Class<*>;")]
        public static Class[] getX3BaseJavaClasses()
        {
            return CStructResu.JAVACLASSES_BASE;
        }

        /// <summary>
        /// Type 0 marks the null result, as codeTypeX3ToTypeX3 and newResu also use it.
        /// </summary>
        public static bool isResuNullType(int aType)
        {
            return 0 == aType;
        }

        /// <summary>
        /// Accepts a class if it is an X3 type class or a Java primitive. Beyond those, it accepts
        /// the boxed Boolean, Long, Double, Float and Character classes, or arrays of boolean,
        /// short, int, long, double, float and char, together with arrays of their listed boxed
        /// forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<*>;)Z")]
        public static bool isX3Primitive(Class aClass)
        {
            if (CStructResu.isX3Type(aClass))
            {
                return true;
            }
            if (aClass.isPrimitive())
            {
                return true;
            }
            if (!aClass.isArray())
            {
                if (aClass == ClassLiteral<java.lang.Boolean>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Long>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Double>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Float>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Character>.Value)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (aClass == ClassLiteral<bool[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Boolean[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<short[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<int[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<long[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Long[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<double[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<float[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Double[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Float[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<char[]>.Value)
                {
                    return true;
                }
                if (aClass == ClassLiteral<java.lang.Character[]>.Value)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Both sides are compared after aTyp is normalised through toX3Typ, so aX3Typ must already
        /// be in normalised form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isX3Typ(int aX3Typ, int aTyp)
        {
            return aX3Typ == CStructResu.toX3Typ(aTyp);
        }

        /// <summary>
        /// Maps a Java class to the class used for its X3 type. For an array whose element type is
        /// known, it returns the zero-length array class of the X3 element class, so array-ness is
        /// kept. For an unknown array type (0), it falls back to the plain mapping of type 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<*>;)Ljava/lang/Class<*>;")]
        public static Class javaClassToX3Class(Class aClass)
        {
            int x3Typ = CStructResu.javaClassToX3Typ(aClass);
            if (!aClass.isArray())
            {
                return CStructResu.x3TypeToJavaClass(x3Typ);
            }
            if (x3Typ != 0)
            {
                return Object.instancehelper_getClass(java.lang.reflect.Array.newInstance(CStructResu.x3TypeToJavaClass(x3Typ), 0));
            }
            return CStructResu.x3TypeToJavaClass(x3Typ);
        }

        /// <summary>
        /// Creates a result holding the default value of the type: "0" for label and numeric types,
        /// DATE_ZERO for dates, an empty string for STRU and CLOB, and an empty byte array for
        /// BLOB. Type 0 gives an empty null result, and any other code throws with the type in the
        /// message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public static CStructResu newResu(ITracer aTracer, int aX3Typ)
        {
            if (aX3Typ == 0)
            {
                return CStructResu.newResu(aTracer, 0, "");
            }
            switch (aX3Typ)
            {
                case X3TYP_LIBELLE:
                case X3TYP_SHORT:
                case X3TYP_INT:
                case X3TYP_DCB:
                    return CStructResu.newResu(aTracer, aX3Typ, "0");
                case X3TYP_DATE:
                    return CStructResu.newResu(aTracer, aX3Typ, DATE_ZERO);
                case X3TYP_STRU:
                case X3TYP_CLOB:
                    return CStructResu.newResu(aTracer, aX3Typ, "");
                case X3TYP_BLOB:
                    return CStructResu.newResu(aTracer, aX3Typ, new byte[0]);
                default:
                    string message = CStringFacilities.toStringDescr(LIB_UNKNOWN_RESU_TYPE, aX3Typ);
                    throw new Exception(message);
            }
        }

        /// <summary>
        /// Finds the X3 type from the runtime class of the value, then delegates to the
        /// two-argument size overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        public static int objectInstToX3Size(object aValue)
        {
            return CStructResu.objectInstToX3Size(aValue, CStructResu.javaClassToX3Typ(Object.instancehelper_getClass(aValue)));
        }

        /// <summary>
        /// Fills a table of 16 entries with getPowerTwo for exponents 0 to 15, so callers can look
        /// them up instead of computing them again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int[] iniPowerTwo()
        {
            int size = 16;
            int[] powers = new int[size];
            for (int i = 0; i < size; i++)
            {
                powers[i] = CStructResu.getPowerTwo(i);
            }
            return powers;
        }

        /// <summary>
        /// With no tracer given, the null tracer is used.
        /// </summary>
        public CStructResu() :
            this(CTracerNull.getInstance())
        {
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored date. pDateValue must not be null;
        /// setValueWithResu checks this before calling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual java.util.Date getDateValue()
        {
            return (java.util.Date)this.pDateValue.clone();
        }

        /// <summary>
        /// Wraps the stored bytes and pValue, which holds the MIME marker or an error text after
        /// the blob setters, in a new CBlob.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CBlob geBlobValue()
        {
            return new CBlob(this.pBlobValue, this.pValue);
        }

        public virtual string getMimeType()
        {
            return this.pMimeType;
        }

        /// <summary>
        /// Makes this result a copy of aResu. The type is copied first, and then the fields are
        /// taken according to that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setValueWithResu(CStructResu aResu)
        {
            this.pTypeX3 = aResu.pTypeX3;
            switch (this.pTypeX3)
            {
                case 0:
                    // Copying a null result clears all values through razValue.
                    this.razValue();
                    break;
                case X3TYP_LIBELLE:
                case X3TYP_SHORT:
                case X3TYP_INT:
                case X3TYP_DCB:
                case X3TYP_DATE:
                case X3TYP_STRU:
                case X3TYP_BLOB:
                case X3TYP_CLOB:
                    // The date is cloned, but the byte array and the other references are assigned
                    // directly, so both results share the same pBlobValue array.
                    this.pByteValue = aResu.pByteValue;
                    this.pIntValue = aResu.pIntValue;
                    this.pDateValue = ((aResu.pDateValue != null) ? aResu.getDateValue() : null);
                    this.pTimeValue = aResu.pTimeValue;
                    this.pDecimalValue = aResu.pDecimalValue;
                    this.pValue = aResu.pValue;
                    this.pBlobValue = aResu.pBlobValue;
                    this.pMimeType = aResu.pMimeType;
                    break;
                default:
                    // For an unknown type, pTypeX3 still holds the copied value while the other
                    // fields are left as they were, and a protocol exception is traced.
                    this.pTracer.trace(this, LIB_METHOD_SETVALUE_WITH_RESU, new CCommException(CCommException.ERR_RESU_PROTOCOL, aResu.toStringDescr()));
                    break;
            }
        }

        /// <summary>
        /// Adds the base description and then only the fields that are set: the int when it is not
        /// -1, the decimal when it is not null, and the time when it is positive. The same buffer
        /// is returned so calls can be chained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CTraceBuffer addDescrFullInTB(CTraceBuffer aTB)
        {
            this.addDescrInTB(aTB);
            if (this.pIntValue != -1)
            {
                aTB.appendDescr(LIB_INT, this.pIntValue);
            }
            if (this.pDecimalValue != null)
            {
                aTB.appendDescr(LIB_DCB, new string[]
                {
          String.valueOf(this.pDecimalValue)
                });
            }
            if (this.pTimeValue > 0L)
            {
                aTB.appendDescr(LIB_TIME, this.pTimeValue);
            }
            return aTB;
        }

        /// <summary>
        /// Turns a type character into its number with the shared static helpers, then into a
        /// result type, tracing through this instance's tracer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int tdoCharToResuTyp(char aTDO)
        {
            return CStructResu.tdoNumToResuTyp(this.pTracer, CStructResu.tdoCharToTdoNum(aTDO));
        }
    }
}
