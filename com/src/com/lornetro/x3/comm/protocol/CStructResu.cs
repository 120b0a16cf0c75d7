/*
 * Holds one typed value exchanged as a result. The int type code in pTypeX3 decides which value
 * field is read (pByteValue, pIntValue, pDecimalValue, pDateValue, pBlobValue or the string
 * pValue), and getSerializedLength and serialize both switch on that same code. A caller is
 * expected to size a byte buffer with getSerializedLength before calling serialize, which writes
 * the type byte and then the payload and returns the next free offset. Static helpers map Java
 * classes and objects to type codes and sizes and convert between a power-of-two size exponent and
 * a byte length. Both switches report an unknown type code to the tracer instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using BigDecimal = java.math.BigDecimal;
using Date = java.util.Date;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using StringBuilder = java.lang.StringBuilder;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// TYP / VALUE
	/// <br> - Type can be represent a Resu type or a TDO DataType.
	/// 	<ul>
	/// 		<li> Resu types = X3Typ: -1, 0, 44, 45, 46, 47, 51, 122, 124, 125.
	/// 		<li> TDO types = TDO: 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10.
	/// 	</ul> 
	/// </summary>
	[Implements(new string[] { "java.lang.Cloneable", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public partial class CStructResu : java.lang.Object,
        java.lang.Cloneable.__Interface, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void jx()
		{
		}

		// Gives the byte length for a size exponent: 1024 times 2 to that power, minus 4 bytes.
		// Size 0 gives 1020, size 1 gives 2044 and size 3 gives 8188.
		[LineNumberTable(1821)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int resuSizeToLength(int aResuSize)
		{
			// Math.Pow works in double, so the product is wrapped in a Double and truncated back
			// to int by intValue.
			return java.lang.Double.valueOf(1024 * global::System.Math.Pow(2, aResuSize) - 4).intValue();
		}

		[LineNumberTable(new byte[]
		{
			158, 2, 66, 107, 100, 163,
			123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int lengthToResuSize(int aLength)
		{
			// Adds back the 4 bytes that resuSizeToLength removes and counts whole 1024-byte
			// blocks. For 3000 that is 3004 / 1024 = 2 blocks.
			int nbBlocks = (aLength + 4) / 1024;
			// Any length under 1020 gives no whole block. It maps to size 0, whose length from
			// resuSizeToLength is 1020, so it still fits. For 500, 504 / 1024 = 0.
			if (nbBlocks == 0)
			{
				return 0;
			}
			// Is false only when the length plus 4 is an exact multiple of 1024, such as 1020 or
			// 2044. For 3000 the remainder is 956, so it is true, and findBiggestPowerTwo is told
			// that a partial block is left over.
			bool hasRemainder = (aLength + 4) % 1024 > 0;
			return findBiggestPowerTwo(nbBlocks, hasRemainder);
		}

		// Delegates to the three-argument constructor with its boolean set to true. A string
		// argument binds to the string overload below rather than to this one.
		[LineNumberTable(new byte[]
		{
			157, 69, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CStructResu(com.lornetro.tracecli.ITracer aTracer, object aValue) : this(aTracer, true, aValue)
		{
		}

		// Presizes the builder with getLengthOfDescr so that addDescrInSB can append the
		// description without growing it.
		[LineNumberTable(4388)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
		}

		// Gives the number of bytes serialize writes for the current type, so it can size the
		// buffer first. Both methods switch on pTypeX3, so a type added to one switch must be
		// added to the other.
		[LineNumberTable(new byte[]
		{
			156, 162, 66, 159, 50, 163,
			169, 169, 169, 170, 163, 116,
			39, 194, 170, 213, 117, 43,
			166
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getSerializedLength()
		{
			switch (this.pTypeX3)
			{
				// The 2 bytes are the type byte and the zero byte that serialize writes after it.
				// The libelle, short and int cases add their fixed payload to the same 2.
				case X3TYP_NULL:
					return 2;
				case X3TYP_LIBELLE:
					return 2 + CBytesFacilities.LEN_OF_BYTE;
				case X3TYP_SHORT:
					return 2 + CBytesFacilities.LEN_OF_SHORT;
				case X3TYP_INT:
					return 2 + CBytesFacilities.LEN_OF_INT;
				// serializeDCB receives the offset just past the type byte. The length of the
				// decimal part itself comes from getSerializedDcbLength.
				case X3TYP_DCB:
					return 2 + this.getSerializedDcbLength();
				// A literal 5, equal to the 2 header bytes of the other fixed types plus
				// LEN_OF_DATE.
				case X3TYP_DATE:
					return 5;
				// Only 1 is added here, because serialize writes the type byte itself and then
				// hands all further bytes for a string to serializeStringUTF16BE.
				case X3TYP_STRU:
					return 1 + CNodeArgString.getSerializedLengthUTF16BE(this.pTracer, this.pTraceThisResuOn, this.pValue);
				// 6 bytes of overhead plus the blob bytes. A clob uses the same overhead plus its
				// UTF-8 length, not its UTF-16 length.
				case X3TYP_BLOB:
					return 6 + this.getBlobLength();
				case X3TYP_CLOB:
					return 6 + CNodeArgString.getStringLengthWhenUTF8(this.pTracer, this.pValue);
				// An unknown type is traced as a protocol error instead of being thrown, and 4 is
				// returned as its length.
				default:
					this.pTracer.trace(this, "getSerializedLength", new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_RESU_PROTOCOL, x3typeToString(this.pTypeX3)));
					return 4;
			}
		}

		// Writes the value at aOffset and returns the offset just after the last byte written, so
		// calls can be chained across several results. The caller must supply a buffer with at
		// least getSerializedLength bytes free from aOffset.
		[LineNumberTable(new byte[]
		{
			156, 87, 130, 144, 191, 74,
			172, 107, 178, 107, 177, 107,
			177, 172, 172, 221, 172, 204,
			117, 43, 166
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int serialize(byte[] aStream, int aOffset)
		{
			// The type byte always comes first. Every case below starts from the offset just past
			// it.
			aOffset = CBytesFacilities.appendByteInBuffer(aStream, aOffset, this.pTypeX3);
			switch (this.pTypeX3)
			{
				case X3TYP_NULL:
					// The null type carries no payload beyond this zero byte, which makes two
					// bytes in all.
					return CBytesFacilities.appendByteInBuffer(aStream, aOffset, 0);
				case X3TYP_LIBELLE:
					aOffset = CBytesFacilities.appendByteInBuffer(aStream, aOffset, 0);
					// pByteValue is an unsigned byte and is cast to sbyte only to pass its bit
					// pattern along: 200 goes out as -56, which is the same byte 0xC8.
					return CBytesFacilities.appendByteInBuffer(aStream, aOffset, (sbyte)this.pByteValue);
				case X3TYP_SHORT:
					aOffset = CBytesFacilities.appendByteInBuffer(aStream, aOffset, 0);
					// Short and int values both come from pIntValue. Only the helper used, and so
					// the width written, differs.
					return CBytesFacilities.appendShortInBuffer(aStream, aOffset, this.pIntValue);
				case X3TYP_INT:
					aOffset = CBytesFacilities.appendByteInBuffer(aStream, aOffset, 0);
					return CBytesFacilities.appendIntInBuffer(aStream, aOffset, this.pIntValue);
				case X3TYP_DCB:
					return this.serializeDCB(aStream, aOffset);
				case X3TYP_DATE:
					return this.serializeDate(aStream, aOffset);
				case X3TYP_STRU:
					return CNodeArgString.serializeStringUTF16BE(this.pTracer, this.pTraceThisResuOn, aStream, aOffset, this.pValue);
				case X3TYP_CLOB:
					return this.serializeCLob(aStream, aOffset);
				case X3TYP_BLOB:
					return this.serializeBLob(aStream, aOffset);
				// For an unknown type the error goes to the tracer and the returned offset is the
				// one just past the type byte.
				default:
					this.pTracer.trace(this, "serialize", new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_RESU_PROTOCOL, x3typeToString(this.pTypeX3)));
					return aOffset;
			}
		}

		// Delegates to the three-argument string constructor with its boolean set to true.
		[LineNumberTable(new byte[]
		{
			157, 66, 98, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CStructResu(ITracer aTracer, string aTypedString) : this(aTracer, true, aTypedString)
		{
		}

		// Returns the string field whatever the type is. For a numeric, date or blob result, this
		// is whatever text was kept alongside the typed field.
		[LineNumberTable(3057)]
		public virtual string getValue()
		{
			return this.pValue;
		}

		// Maps a Java class to a type code by testing groups in a fixed order: scalar classes
		// first, then arrays of the same kinds. Matching goes through isClassInClasses, so the
		// Class object must be one listed here; a subclass or an unlisted wrapper falls through.
		[LineNumberTable(new byte[]
		{
			158, 21, 130, 127, 8, 164,
			127, 16, 164, 159, 24, 164,
			119, 164, 127, 16, 164, 127,
			0, 164, 119, 164, 127, 0,
			164, 127, 8, 164, 127, 16,
			164, 159, 24, 164, 119, 164,
			127, 8, 164, 127, 0, 164,
			119, 164, 127, 0, 164
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)I")]
		public static int javaClassToX3Typ(java.lang.Class aClass)
		{
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<java.lang.String>.Value,
				java.lang.Character.TYPE,
				ClassLiteral<java.lang.Character>.Value
			}))
			{
				return X3TYP_STRU;
			}
			// Long and long are mapped to the int type as well, so a long value is sent with the
			// int encoding.
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				java.lang.Integer.TYPE,
				ClassLiteral<java.lang.Integer>.Value,
				java.lang.Long.TYPE,
				ClassLiteral<java.lang.Long>.Value
			}))
			{
				return X3TYP_INT;
			}
			// Float, double and BigDecimal all map to the decimal type.
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				java.lang.Double.TYPE,
				ClassLiteral<java.lang.Double>.Value,
				java.lang.Float.TYPE,
				ClassLiteral<java.lang.Float>.Value,
				ClassLiteral<java.math.BigDecimal>.Value
			}))
			{
				return X3TYP_DCB;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<java.util.Date>.Value
			}))
			{
				return X3TYP_DATE;
			}
			// Boolean is grouped with Byte under the libelle type.
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				java.lang.Byte.TYPE,
				ClassLiteral<java.lang.Byte>.Value,
				java.lang.Boolean.TYPE,
				ClassLiteral<java.lang.Boolean>.Value
			}))
			{
				return X3TYP_LIBELLE;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				java.lang.Short.TYPE,
				ClassLiteral<java.lang.Short>.Value
			}))
			{
				return X3TYP_SHORT;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<CClob>.Value
			}))
			{
				return X3TYP_CLOB;
			}
			// A byte array is treated as blob content, while an array of boxed Byte further down
			// maps to the libelle type.
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<byte[]>.Value,
				ClassLiteral<CBlob>.Value
			}))
			{
				return X3TYP_BLOB;
			}
			// A char array counts as a string, just like a String or Character array.
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<string[]>.Value,
				ClassLiteral<char[]>.Value,
				ClassLiteral<java.lang.Character[]>.Value
			}))
			{
				return X3TYP_STRU;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<int[]>.Value,
				ClassLiteral<java.lang.Integer[]>.Value,
				ClassLiteral<long[]>.Value,
				ClassLiteral<java.lang.Long[]>.Value
			}))
			{
				return X3TYP_INT;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<double[]>.Value,
				ClassLiteral<java.lang.Double[]>.Value,
				ClassLiteral<float[]>.Value,
				ClassLiteral<java.lang.Float[]>.Value,
				ClassLiteral<java.math.BigDecimal[]>.Value
			}))
			{
				return X3TYP_DCB;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<java.util.Date[]>.Value
			}))
			{
				return X3TYP_DATE;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<java.lang.Byte[]>.Value,
				ClassLiteral<bool[]>.Value,
				ClassLiteral<java.lang.Boolean[]>.Value
			}))
			{
				return X3TYP_LIBELLE;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<short[]>.Value,
				ClassLiteral<java.lang.Short[]>.Value
			}))
			{
				return X3TYP_SHORT;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<CClob[]>.Value
			}))
			{
				return X3TYP_CLOB;
			}
			if (isClassInClasses(aClass, new java.lang.Class[]
			{
				ClassLiteral<byte[][]>.Value,
				ClassLiteral<CBlob[]>.Value
			}))
			{
				return X3TYP_BLOB;
			}
			// An unmatched class returns 0, the value of X3TYP_NULL, and not X3TYP_UNKNOWN (-1).
			return 0;
		}

		// Gives the size to declare for a value of the given type. Strings get the fixed
		// LEN_OF_MAX_STRU of 250, clobs and blobs are measured from the object itself, and every
		// other type gives 0.
		[LineNumberTable(new byte[]
		{
			157, 211, 98, 99, 102, 105,
			102, 106, 102, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public static int objectInstToX3Size(object aValue, int aX3Typ)
		{
			int size = 0;
			if (aX3Typ == X3TYP_STRU)
			{
				size = LEN_OF_MAX_STRU;
			}
			else
			{
				if (aX3Typ == X3TYP_CLOB)
				{
					// The clob and blob measures may throw, which is why the method declares
					// java.lang.Exception.
					size = objectClobToX3Size(aValue);
				}
				else
				{
					if (aX3Typ == X3TYP_BLOB)
					{
						size = objectBlobToX3Size(aValue);
					}
				}
			}
			return size;
		}

		[LineNumberTable(new byte[]
		{
			156, 209, 130, 110, 168, 123,
			175, 110, 176, 110, 181, 110,
			168, 110, 168, 110, 175, 110,
			175, 110, 168, 123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"com.lornetro.x3.comm.util.CCommException"
		})]
		/// <summary>
		/// The value held, as the Java object natural to its X3 type: Byte for a libelle, Integer
		/// for a short or an int, BigDecimal, Date, byte[] for a blob and String for the texts;
		/// null for the null type.
		/// </summary>
		public virtual object getObjectValue()
		{
			switch (this.pTypeX3)
			{
				case X3TYP_NULL:
					return null;
				case X3TYP_LIBELLE:
					return java.lang.Byte.valueOf(this.pByteValue);
				case X3TYP_SHORT:
				case X3TYP_INT:
					return java.lang.Integer.valueOf(this.pIntValue);
				case X3TYP_DCB:
					return this.pDecimalValue;
				case X3TYP_DATE:
					return this.pDateValue;
				case X3TYP_BLOB:
					return this.pBlobValue;
				default:
					// Reached by the string and clob types and also by any unknown code, all of
					// which return pValue.
					return this.pValue;
			}
		}

		// Same result as getObjectValue.
		public virtual object getJavaValue()
		{
			return this.getObjectValue();
		}

		// Chooses the field by the requested class alone and ignores pTypeX3. Asking for Integer
		// on a date result returns whatever pIntValue holds. Classes are compared with equals, so
		// primitive classes such as Integer.TYPE and any subclass are not matched and end in the
		// exception.
		[IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)Ljava/lang/Object;")]
		public virtual object getJavaValue(java.lang.Class aClass)
		{
			if (ClassLiteral<java.lang.String>.Value.equals(aClass))
			{
				return this.pValue;
			}
			// A request for Long still gets an Integer, because the value is kept in an int field.
			if (ClassLiteral<java.lang.Integer>.Value.equals(aClass) || ClassLiteral<java.lang.Long>.Value.equals(aClass))
			{
				return java.lang.Integer.valueOf(this.pIntValue);
			}
			if (ClassLiteral<java.lang.Byte>.Value.equals(aClass))
			{
				return java.lang.Byte.valueOf(this.pByteValue);
			}
			if (ClassLiteral<java.util.Date>.Value.equals(aClass))
			{
				return this.pDateValue;
			}
			if (ClassLiteral<java.math.BigDecimal>.Value.equals(aClass))
			{
				return this.pDecimalValue;
			}
			// A new CClob or CBlob wrapper is built on each call. The byte[] case below returns
			// the field itself.
			if (ClassLiteral<CClob>.Value.equals(aClass))
			{
				return new CClob(this.pValue);
			}
			if (ClassLiteral<CBlob>.Value.equals(aClass))
			{
				return new CBlob(this.pBlobValue);
			}
			if (ClassLiteral<byte[]>.Value.equals(aClass))
			{
				return this.pBlobValue;
			}
			// The format fills MESS_CANTGETJAVAVALUE's %s with the class name before it is thrown
			// with the ERR_RESU_VALUE code.
			string message = java.lang.String.format(MESS_CANTGETJAVAVALUE, new object[] { aClass.getName() });
			throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_RESU_VALUE, message);
		}

		[LineNumberTable(new byte[]
		{
			157, 53, 98, 126, 124, 105,
			147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Writes the numeric type together with its label, so unknown codes still show their
			// number.
			aTB.appendDescr(LIB_TYPE, this.pTypeX3, x3typeToString(this.pTypeX3));
			aTB.appendDescr("val", new string[] { this.getTruncatedPrintableValue() });
			// The full length is added only when the printed value was cut short, so the reader
			// can see how much was left out.
			if (this.isPrintableValueTruncated())
			{
				aTB.appendDescr("len", this.getValueLength());
			}
			return aTB;
		}

		[LineNumberTable(new byte[]
		{
			157, 141, 130, 159, 45, 167,
			167, 167, 167, 167, 167, 167,
			167, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string x3typeToString(int aType)
		{
			// Each of the nine known codes has a fixed label. Any other code, including
			// X3TYP_UNKNOWN, gets a text built from LIB_UNKNOWN_RESU_TYPE and the number.
			switch (aType)
			{
				case X3TYP_NULL:
					return LABEL_X3TYP_NULL;
				case X3TYP_LIBELLE:
					return LABEL_X3TYP_LIBELLE;
				case X3TYP_SHORT:
					return LABEL_X3TYP_SHORT;
				case X3TYP_INT:
					return LABEL_X3TYP_INT;
				case X3TYP_DCB:
					return LABEL_X3TYP_DCB;
				case X3TYP_DATE:
					return LABEL_X3TYP_DATE;
				case X3TYP_STRU:
					return LABEL_X3TYP_STRU;
				case X3TYP_BLOB:
					return LABEL_X3TYP_BLOB;
				case X3TYP_CLOB:
					return LABEL_X3TYP_CLOB;
				default:
					return CStringFacilities.toStringDescr(LIB_UNKNOWN_RESU_TYPE, aType);
			}
		}

		// Delegates to the four-argument constructor with its boolean set to true.
		[LineNumberTable(new byte[]
		{
			157, 72, 162, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CStructResu(ITracer aTracer, int aTypeX3, string aValue) : this(aTracer, true, aTypeX3, aValue)
		{
		}

		[LineNumberTable(2738)]
		public virtual java.math.BigDecimal getDecimalValue()
		{
			return this.pDecimalValue;
		}

		// Builds a fresh null result with the empty string as its text, bound to the given tracer.
		// RESU_NULL is built from a different helper, getResuNull.
		[LineNumberTable(1673)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CStructResu newResuNull(ITracer aTracer)
		{
			return new CStructResu(aTracer, X3TYP_NULL, EMPTY);
		}

		// One zero decimal kept at class level.
		internal static java.math.BigDecimal sharedDecimal;

		// The shared zero decimal, the first bytes by which the image formats of a blob are
		// recognised, the powers of two, the classes that map to X3 types and the null result.
		static CStructResu()
		{
			sharedDecimal = new java.math.BigDecimal(0);
			HEADER_BMP = new byte[] { (byte)'B', (byte)'M' };
			HEADER_GIF = new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8' };
			HEADER_JPEG = new byte[] { 0xFF, 0xD8, 0xFF };
			HEADER_PNG = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			HEADER_TIFF_MAC = new byte[] { (byte)'M', (byte)'M', 0x00, 0x2A };
			HEADER_TIFF_PC = new byte[] { (byte)'I', (byte)'I', 0x2A, 0x00 };
			// The remaining tables are filled by helpers, and RESU_NULL is built last, with the
			// null tracer, once the earlier static fields have been set.
			POWERTWO = iniPowerTwo();
			X3CLASSES = initX3Classes();
			RESU_NULL = getResuNull(com.lornetro.tracecli.CTracerNull.getInstance());
		}

		internal const string BLOB_PREFIX_EMPTY = "EMPTY";
		internal const string BLOB_PREFIX_FILE = "FILE=";
		// One letter per X3 type, such as N for null and F for a string.
		internal const char CODE_X3TYP_BLOB = 'B';
		internal const char CODE_X3TYP_CLOB = 'C';
		internal const char CODE_X3TYP_DATE = 'E';
		internal const char CODE_X3TYP_DCB = 'D';
		internal const char CODE_X3TYP_INT = 'I';
		internal const char CODE_X3TYP_LIBELLE = 'A';
		internal const char CODE_X3TYP_NULL = 'N';
		internal const char CODE_X3TYP_SHORT = 'S';
		internal const char CODE_X3TYP_STRU = 'F';
		public const string DATE_ZERO = "15991231";
		private const string DOUBLE_ZEROS = "00";
		public const string EMPTY = "";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] HEADER_BMP;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] HEADER_GIF;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] HEADER_JPEG;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] HEADER_PNG;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] HEADER_TIFF_MAC;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] HEADER_TIFF_PC;

		internal const string LABEL_TDO_ALPHA = "TDO_ALPHA";
		internal const string LABEL_TDO_BLOB = "TDO_BLOB";
		internal const string LABEL_TDO_CLOB = "TDO_CLOB";
		internal const string LABEL_TDO_DATE = "TDO_DATE";
		internal const string LABEL_TDO_DCB = "TDO_DCB";
		internal const string LABEL_TDO_DECI = "TDO_DECI";
		internal const string LABEL_TDO_FLOT = "TDO_FLOT";
		internal const string LABEL_TDO_INT = "TDO_INT";
		internal const string LABEL_TDO_MENLOC = "TDO_MENLOC";
		internal const string LABEL_TDO_NULL = "TDO_NULL";
		internal const string LABEL_TDO_SHORT = "TDO_SHORT";
		internal const string LABEL_X3TYP_BLOB = "BLOB";
		internal const string LABEL_X3TYP_CLOB = "CLOB";
		internal const string LABEL_X3TYP_DATE = "DATE";
		internal const string LABEL_X3TYP_DCB = "DCB";
		internal const string LABEL_X3TYP_INT = "INT";
		internal const string LABEL_X3TYP_LIBELLE = "LIBELLE";
		internal const string LABEL_X3TYP_NULL = "NULL";
		internal const string LABEL_X3TYP_SHORT = "SHORT";
		internal const string LABEL_X3TYP_STRU = "STRU";
		internal const string LABEL_X3TYP_UNKNOWN = "???";
		// The 5 bytes getSerializedLength gives for a date equal the 2 header bytes of the fixed
		// types plus these 3.
		internal const int LEN_OF_DATE = 3;
		internal const int LEN_OF_DESCR = 32;
		internal const int LEN_OF_EMPTY_STRING = 3;
		internal const int LEN_OF_HEADER = 1;
		// The size objectInstToX3Size declares for any string value.
		public const int LEN_OF_MAX_STRU = 250;
		internal const string LIB_BAD_TDO = "Unknown TDO";
		internal const string LIB_DATE = "DateValue";
		internal const string LIB_DATEADX = "DateAAAMMJJ";
		internal const string LIB_DCB = "Decimal";
		internal const string LIB_EXCEPTION = "Exception";
		internal const string LIB_EXCEPTION_NO_DATE = "no date AAAAMMJJ available";
		internal const string LIB_EXPO = "Expo";
		internal const string LIB_INT = "IntTemp";
		internal const string LIB_LEN = "Length";
		internal const string LIB_LEN_MANTISE = "LenMantise";
		internal const string LIB_LENGTH = "ResuLength";
		internal const string LIB_MANTISE = "Mantise";
		internal const string LIB_MANTISE_LEN = "LenMantise";
		internal const string LIB_METHOD_GET_SERIALIZED_LEN = "getSerializedLength";
		internal const string LIB_METHOD_SERIALIZE = "serialize";
		internal const string LIB_METHOD_SERIALIZE_DCB = "serializeDCB";
		internal const string LIB_METHOD_SET_INTERNAL_VALUE_DATE = "setInternalValueDate";
		internal const string LIB_METHOD_SETBLOBFILE = "setInternalValueBlobFile";
		internal const string LIB_METHOD_SETVALUE = "setValue";
		internal const string LIB_METHOD_SETVALUE_WITH_OBJ = "setValueWithObject";
		internal const string LIB_METHOD_SETVALUE_WITH_RESU = "setValueWithResu";
		internal const string LIB_METHOD_TDO_TO_RESUTYP = "tdoToResuTyp";
		internal const string LIB_METHOD_UNSERIALIZE_CLOB = "unSerializeClob";
		internal const string LIB_METHOD_UNSERIALIZE_DATE = "unSerializeDate";
		internal const string LIB_METHOD_UNSERIALIZE_DCB = "unSerializeDCB";
		internal const string LIB_METHOD_UNSERIALIZE_STRU = "unSerializeStrU";
		internal const string LIB_NB_BYTES = "NbBytes";
		internal const string LIB_NB_DAYS = "nbDays";
		internal const string LIB_NB_NULL_BYTES = "nbNullBytes";
		internal const string LIB_NO_VALUE = "n/a";
		internal const string LIB_OFFSET = "Offset";
		internal const string LIB_OFFSET_CLOB = "OffsetClob";
		internal const string LIB_OFFSET_EXPO = "OffsetExpo";
		internal const string LIB_OFFSET_MANTISE = "OffsetMantise";
		internal const string LIB_POS = "Pos";
		internal const string LIB_POSITIF = "Positif";
		internal const string LIB_POWER = "Power";
		internal const string LIB_RESULT = "Result";
		internal const string LIB_STR = "String";
		internal const string LIB_TIME = "TimeValue";
		internal const string LIB_TYPE = "typ";
		internal const string LIB_TYPEDVALUE = "TypedValue";
		internal const string LIB_UNKNOWN_RESU_TYPE = "unknown resu type";
		internal const string LIB_VALUE = "Value";
		private const int MAX_POWERTWO = 15;
		// These messages carry one %s, filled with a class name by String.format.
		internal const string MESS_CANTGETBLOBSIZE = "Unable to get the length of the \"objectBlob\" of the class [%s]";
		internal const string MESS_CANTGETCLOBSIZE = "Unable to get the length of the \"objectClob\" of the class [%s]";
		internal const string MESS_CANTGETJAVAVALUE = "Unable to get the value in the class [%s]";
		internal const string MESS_CLASS_NOT_CAST = "Can't setValue with a [%s]";
		public const string MIME_ADX_DATE = "application/vnd.lornetro.date";
		public const string MIME_ADX_DCB = "application/vnd.lornetro.dcb";
		public const string MIME_ADX_INT = "application/vnd.lornetro.int";
		public const string MIME_ADX_LIBELLE = "application/vnd.lornetro.byte";
		public const string MIME_ADX_NULL = "application/vnd.lornetro.null";
		public const string MIME_ADX_SHORT = "application/vnd.lornetro.short";
		public const string MIME_ADX_STRU = "application/vnd.lornetro.stru";
		public const string MIME_ADX_UNKNOWN = "application/vnd.lornetro.unknown";
		public const string MIME_APP_STREAM = "application/octet-stream";
		public const string MIME_IMG_BMP = "image/bmp";
		public const string MIME_IMG_GIF = "image/gif";
		public const string MIME_IMG_JPEG = "image/jpeg";
		public const string MIME_IMG_PNG = "Image/png";
		public const string MIME_IMG_TIFF = "image/tiff";
		public const string MIME_TEXT_HTML = "text/html";
		public const string MIME_TEXT_PLAIN = "text/plain";
		public const string MIME_TEXT_RTF = "text/rtf";
		public const string MIME_TEXT_XML = "text/xml";
		private const string NOT_VALID_TYP = "The resu typ [%s] is not valid";
		public const string NULL = "null";
		public const int OFFSET_FOR_RESUTYP = 256;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int[] POWERTWO;

		internal const string PREFIX_CLOB_HTML = "<html";
		internal const string PREFIX_CLOB_RTF = "{\\rtf";
		internal const string PREFIX_CLOB_XML = "<?xml";
		public static CStructResu RESU_NULL;
		public const char SEPARATOR_TDO_DATA = '^';
		private const string SETVALUE_BLOB = "to accept a Blob value";
		private const string SETVALUE_BYTES = "to accept a byte[] value";
		private const string SETVALUE_INT = "to accept a Int value";
		public const int TDO_ALPHA = 7;
		public const int TDO_BLOB = 9;
		public const int TDO_CLOB = 10;
		public const int TDO_DATE = 8;
		public const int TDO_DCB = 4;
		public const int TDO_DECI = 5;
		public const int TDO_FLOT = 6;
		public const int TDO_INT = 3;
		public const int TDO_MENLOC = 1;
		public const int TDO_NULL = 0;
		public const int TDO_SHORT = 2;
		public const int X3TYP_BLOB = 124;
		public const int X3TYP_CLOB = 125;
		public const int X3TYP_DATE = 51;
		public const int X3TYP_DCB = 47;
		public const int X3TYP_INT = 46;
		public const int X3TYP_LIBELLE = 44;
		public const int X3TYP_NULL = 0;
		public const int X3TYP_SHORT = 45;
		public const int X3TYP_STRU = 122;
		public const int X3TYP_UNKNOWN = -1;
		public const string ZERO = "0";

		// Only the field matching pTypeX3 is read by serialize and getObjectValue.
		// getJavaValue(Class) reads whichever field the requested class selects.
		private byte[] pBlobValue;
		private byte pByteValue;
		private java.util.Date pDateValue;
		private string pDebugInfo;
		private java.math.BigDecimal pDecimalValue;
		// Shared by the short and int types. The width written is chosen only when serializing.
		private int pIntValue;
		private string pMimeType;
		private int pNbNullBytes;
		private long pTimeValue;
		// Receives the protocol errors that serialize and getSerializedLength report for an
		// unknown type.
		internal com.lornetro.tracecli.ITracer pTracer;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool pTraceThisResuOn;

		// The type code that every switch in this class dispatches on. It holds one of the X3TYP_
		// values, and anything else is handled as unknown.
		private int pTypeX3;
		private int pUnserializeLen;
		// Backs the string and clob types and is returned by getValue and getJavaValue(String)
		// whatever the type.
		private string pValue;

		[IKVM.Attributes.Signature("[Ljava/lang/Class<*>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.lang.Class[] JAVACLASSES_BASE;

		[IKVM.Attributes.Signature("[Ljava/lang/Class<*>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.lang.Class[] JAVACLASSES_ALL;

		[IKVM.Attributes.Signature("[Ljava/lang/Class<*>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static java.lang.Class[] X3CLASSES;
	}
}
