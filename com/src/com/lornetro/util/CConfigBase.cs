/*
 * Holds named string parameters in a java.util.Properties table and adds typed, traced access on
 * top of it. The typed setters check or format a value and then pass it to the private putParam.
 * putParam decides whether to keep or overwrite an existing entry, and it copies the
 * all.installtoolspath key into a field. Every typed getter reads through getParam, and most of
 * them fall back to a default or sentinel when a value is missing or cannot be parsed. Diagnostics
 * go to the ITracer in pTracer, which the constructors set before any parameter is loaded; they
 * use a null-object tracer when none is given.
 */
namespace com.lornetro.util
{
	using java.lang;
	using global::System.Runtime.CompilerServices;
	using IKVM.Attributes;
    using IKVM.Runtime;
	
	[global::System.Serializable]
	[ImplementsAttribute(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CConfigBase : java.util.Properties, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		// Serialization version identifier for this Properties subclass; changing it changes which
		// serialized forms are accepted.
		private const long serialVersionUID = 3616447912532390448L;

		public const string EMPTY = "";

		internal const string LIB_METHOD_GETINTPARAM = "getIntParam";

		internal const string LIB_METHOD_GETLONGPARAM = "getLongParam";

		internal const string LIB_NOT_LONG_PARAM = "not int param";

		public const string NO = "no";

		public const string NO_PASSWORD = "none";

		public const string OFF = "off";

		public const string ON = "on";

		public const string PASSWORD_NONE = "none";

		// Shown by toStringDescrFull in place of the real value for any key that isPassword
		// reports as a password.
		public const string PASSWORD_XXX = "xxx";

		public const char SEPARATOR = '=';

		public const string YES = "yes";

		// Receives every warning and trace from this class. The public constructors set it first
		// through setTracer and replace a null argument with CTracerNull.getInstance(), so later
		// methods call it without a null check.
		protected internal com.lornetro.tracecli.ITracer pTracer;

		// Decides whether toStringDescrFull masks a key's value. As written it returns false for
		// every key, so every value is printed as stored.
		protected internal static bool isPassword(string aParamKey)
		{
            return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            111,
            66,
            233,
            159,
            159,
            232,
            160,
            100,
            116
		})]
		public CConfigBase(com.lornetro.tracecli.ITracer aTracer)
		{
			installtoolspath = null;
			// The tracer must be set before the other constructors load parameters, because both
			// the loading and the size trace that follows use pTracer.
			setTracer((aTracer == null) ? com.lornetro.tracecli.CTracerNull.getInstance() : aTracer);
			return;
		}

		[LineNumberTable(new byte[]
		{
            158,
            204,
            98,
            104
		})]
		protected internal virtual void setTracer(com.lornetro.tracecli.ITracer aTracer)
		{
			pTracer = aTracer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            90,
            162,
            136,
            105,
            104,
            146
		})]
		public virtual void addParamsFromProperties(java.util.Properties aParamTable)
		{
			// Copies each key of the given table with put, not putParam. Copied entries therefore
			// skip the keep-or-overwrite trace and do not update installtoolspath. A key that
			// already exists is replaced by the incoming value.
			java.util.Enumeration enumeration = aParamTable.keys();
			while (true)
			{
				if (!enumeration.hasMoreElements())
				{
					break;
				}
				object key = enumeration.nextElement();
				put(key, aParamTable.get(key));
			}
		}

		internal const string LABEL_CONFIG_SIZE = "Config size";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            108,
            66,
            106,
            136,
            112,
            109,
            104,
            115,
            112,
            175
		})]
		public CConfigBase(com.lornetro.tracecli.ITracer aTracer, java.util.Properties aParams) : this(aTracer)
		{
			// This runs after this(aTracer) has set the tracer, so the level-9 size trace below
			// can rely on pTracer.
			addParamsFromProperties(aParams);
			if (pTracer.traceLevelFilter(9))
			{
				// The tracing pattern used throughout: take a buffer with popTraceBuffer, append
				// the method or constructor name and the details, trace it at the gated level,
				// then give it back with pushTraceBuffer.
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				cTraceBuffer.appendDescr(LABEL_CONFIG_SIZE, size());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            104,
            130,
            106,
            141,
            112,
            109,
            104,
            115,
            112,
            175
		})]
		public CConfigBase(com.lornetro.tracecli.ITracer aTracer, string aParamString) : this(aTracer)
		{
			// The raw string is wrapped in a CQueryString, which is itself a Properties, and then
			// loaded through the same path as the Properties constructor.
			addParamsFromProperties(new CQueryString(aParamString));
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				cTraceBuffer.appendDescr(LABEL_CONFIG_SIZE, size());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		internal const string LIB_METHOD_GETPARAM = "getParam";

		internal const string LIB_WARNING = " WARNING:";

		internal const string LIB_UNKNOWN_PARAM = "unknow param";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            30,
            98,
            105,
            100,
            110,
            109,
            109,
            109,
            119,
            112,
            173
		})]
		public virtual string getParam(string aKey)
		{
			// Reads only this table through get, so a Properties defaults table is never
			// consulted. A missing key gives null, and when debug tracing is on it also logs an
			// unknown-param warning at level 9.
			object value = base.get((object)aKey);
			if (value == null && pTracer.isTraceDebugOn())
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_GETPARAM);
				cTraceBuffer.append(LIB_WARNING);
				cTraceBuffer.appendDescr(LIB_UNKNOWN_PARAM, aKey);
				pTracer.trace(this, 9, cTraceBuffer);
				cTraceBuffer = pTracer.popTraceBuffer();
			}
			// The cast assumes every stored value is a string, which holds for values that come
			// through putParam.
			return (string)value;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(68)]
		public static bool isTrueValue(string aValue)
		{
			// Case-sensitive, and only the exact strings on and yes count as true. For example,
			// "on" gives true, while "ON", "true" and null give false.
			return aValue != null && (aValue.Equals(ON) || aValue.Equals(YES));
		}

		internal const string LIB_METHOD_GETFLOATPARAM = "getFloatParam";

		internal const string LIB_NOT_INT_PARAM = "not int param";

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            63,
            98,
            127,
            9,
            98,
            110,
            109,
            109,
            109,
            119,
            112,
            141
		})]
		public virtual float getFloatParam(string aParamName, float aDefaultValue)
		{
			try
			{
				// A missing key passes null to Float.parseFloat. Like any unparsable text, that
				// lands in the catch below and returns aDefaultValue.
				return Float.parseFloat(getParam(aParamName));
			}
			catch (global::System.Exception ex)
			{
				// Any exception that does not map to a java.lang.Exception gives null here and is
				// rethrown unchanged. Only mapped exceptions are treated as a bad value.
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				if (pTracer.isTraceDebugOn())
				{
					com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_GETFLOATPARAM);
					cTraceBuffer.append(LIB_WARNING);
					cTraceBuffer.appendDescr(LIB_NOT_INT_PARAM, aParamName);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				return aDefaultValue;
			}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            51,
            66,
            131,
            105,
            109,
            223,
            7,
            3,
            99,
            137,
            113,
            110,
            110,
            110,
            100,
            112,
            120,
            113,
            142
		})]
		public virtual int getIntParam(string aParamName, int aDefaultValue)
		{
            // Holds the parse exception's message so the trace can say why the value was rejected.
            // It stays null when the key was simply missing or empty.
            string parseError = null;
            try
            {
                string value = getParam(aParamName);
                // A missing or empty value skips parsing and falls through to the warning and
                // default. For example, "42" returns 42, "" returns aDefaultValue, and "4x"
                // records the parse message and then returns aDefaultValue.
                if (value != null && value.Length > 0)
                {
                    return Integer.parseInt(value);
                }
            }
            catch (global::System.Exception ex)
            {
                Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mappedEx == null)
                {
                    throw;
                }
                parseError = mappedEx.getMessage();
            }
            // Every path that reaches this point returns the default, whether the value was
            // missing, empty or unparsable.
            if (pTracer.isTraceDebugOn())
            {
                com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                cTraceBuffer.appendMethodName(LIB_METHOD_GETINTPARAM);
                cTraceBuffer.append(LIB_WARNING);
                if (parseError != null)
                {
                    cTraceBuffer.appendDescr(parseError);
                }
                cTraceBuffer.appendDescr(LIB_NOT_INT_PARAM, aParamName);
                pTracer.trace(this, 9, cTraceBuffer);
                pTracer.pushTraceBuffer(cTraceBuffer);
            }
            return aDefaultValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            35,
            66,
            127,
            9,
            130,
            111,
            109,
            109,
            109,
            119,
            111,
            173
		})]
		public virtual long getLongParam(string aParamName, long aDefaultValue)
		{
			try
			{
				// A missing key or unparsable text makes Long.parseLong throw. The catch traces at
				// level 5, unlike the level-9 warnings elsewhere, and returns aDefaultValue.
				return Long.parseLong(getParam(aParamName));
			}
			catch (global::System.Exception ex)
			{
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				if (pTracer.traceLevelFilter(5))
				{
					com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName(LIB_METHOD_GETLONGPARAM);
					cTraceBuffer.append(LIB_WARNING);
					cTraceBuffer.appendDescr(LIB_NOT_INT_PARAM, aParamName);
					pTracer.trace(this, 5, cTraceBuffer);
					cTraceBuffer = pTracer.popTraceBuffer();
				}
				return aDefaultValue;
			}
        }

        internal const string LIB_METHOD_PUTPARAM = "putParam";

        internal const string LIB_ALREADY_EXISTS = "AlreaddyExists";

        internal const string LIB_OVERWRITE = "OverWrite";

        // Central write path for every typed setter. It returns the existing value when that value
        // is kept, and otherwise the result of put.
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            10,
            65,
            67,
            110,
            136,
            105,
            137,
            115,
            109,
            109,
            110,
            100,
            142,
            115,
            112,
            173,
            100,
            102,
            137
		})]
		private string putParam(string aKey, string aValue, bool aOverWrite)
		{
			// Side effect on this key only: installtoolspath is updated even when aOverWrite is
			// false and the stored entry is left unchanged.
			if (aKey.Equals("all.installtoolspath"))
			{
				setInstalltoolspath(aValue);
			}
			// base.getProperty is used instead of the overriding getProperty, so this existence
			// check adds no unknown-param trace of its own.
			string property = base.getProperty(aKey);
			bool alreadyExists = property != null;
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_PUTPARAM);
				cTraceBuffer.appendDescr(LIB_ALREADY_EXISTS, alreadyExists);
				if (alreadyExists)
				{
					cTraceBuffer.appendDescr(LIB_OVERWRITE, aOverWrite);
				}
				cTraceBuffer.appendDescr(aKey, aValue);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// When aOverWrite is false an existing entry wins. For example, with a=1 stored,
			// putParam("a","2",false) returns "1" and leaves a=1. With true, the entry is removed
			// first, so the put below returns null and a becomes 2.
			if (alreadyExists)
			{
				if (!aOverWrite)
				{
					return property;
				}
				remove((object)aKey);
			}
			return (string)put((object)aKey, (object)aValue);
		}

		// Copy of the value last written through putParam under all.installtoolspath, or passed to
		// setInstalltoolspath. It is null until then.
		private string installtoolspath;

        [LineNumberTable(new byte[]
		{
            158,
            238,
            162,
            104
        })]
		public virtual void setInstalltoolspath(string installtoolspath)
		{
			this.installtoolspath = installtoolspath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(518)]
		private string putParam(string aKey, string aValue)
		{
			// Overwrite variant used by every setter except setNewParam.
			return putParam(aKey, aValue, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            254,
            129,
            67
		})]
		public virtual string setBooleanParam(string aKey, bool aValue)
		{
			// Stores the library's own boolean words, off or on, rather than false or true, so
			// isTrueValue and getBoolParam read the value back correctly.
			return putParam(aKey, (!aValue) ? OFF : ON);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            251,
            66,
            159,
            5,
            110,
            109,
            109,
            109,
            115,
            112,
            141,
            131
		})]
		public virtual string setBooleanParam(string aKey, string aValue)
		{
			// Accepts only the exact lowercase on or off. Anything else, null included, is traced
			// at level 9 when debug is on, returns null and stores nothing.
			if (aValue == null || (!aValue.Equals(ON) && !aValue.Equals(OFF)))
			{
				if (pTracer.isTraceDebugOn())
				{
					com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("setBooleanParam");
					cTraceBuffer.append("WARNING not lornetro boolean value ");
					cTraceBuffer.appendDescr(aKey, aValue);
					pTracer.trace(this, 9, cTraceBuffer);
					pTracer.pushTraceBuffer(cTraceBuffer);
				}
				return null;
			}
			return putParam(aKey, String.valueOf(aValue));
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            246,
            98,
            105,
            137,
            223,
            7,
            227,
            61,
            98,
            115,
            143
		})]
		public virtual void setCryptedParam(string aKey, string aValue)
		{
			try
			{
				// A value that is already encrypted with a prefix is decrypted first, so
				// re-encrypting it below stores one layer of encryption rather than two.
				if (com.lornetro.util.encoder.CCrypton.isCryptedPrefixedString(aValue))
				{
					aValue = com.lornetro.util.encoder.CCrypton.X3DecryptPrefixedString(aValue);
				}
				// Goes through the overriding setProperty and therefore putParam, so an existing
				// key is overwritten.
				setProperty(aKey, com.lornetro.util.encoder.CCrypton.X3Crypt(aValue));
			}
			catch (global::System.Exception ex)
			{
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				pTracer.trace(this, ".setCryptedParam", mappedEx);
				// On any mapped failure the exception message is stored under aKey in place of the
				// value.
				setProperty(aKey, mappedEx.getMessage());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            241,
            66,
            104,
            127,
            5,
            98,
            112,
            109,
            109,
            109,
            115,
            112,
            141
		})]
		public virtual string setFloatParam(string aKey, string aValue)
		{
            try
			{
				// Parsing is used only to check the value. The stored text is the caller's
				// original string, not a reformatted number, so "1.50" is stored as "1.50".
				Float.parseFloat(aValue);
				return putParam(aKey, String.valueOf(aValue));
			}
            catch (NumberFormatException ex)
            {
                // The mapped result is not used. An invalid value returns null, stores nothing,
                // and is traced only at level 9.
                ByteCodeHelper.MapException<NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (pTracer.traceLevelFilter(9))
                {
                    com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("setFloatParam");
                    cTraceBuffer.append("WARNING not float value ");
                    cTraceBuffer.appendDescr(aKey, aValue);
                    pTracer.trace(this, 9, cTraceBuffer);
                    pTracer.pushTraceBuffer(cTraceBuffer);
                }
                return null;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            234,
            98,
            104,
            127,
            5,
            130,
            112,
            109,
            109,
            109,
            115,
            112,
            173
		})]
		public virtual string setIntParam(string aKey, string aValue)
		{
            try
			{
				// Same check-then-store pattern as setFloatParam. For example, "12" is stored as
				// written, while "3.5" fails Integer.parseInt and returns null without changing
				// the table.
				Integer.parseInt(aValue);
				return putParam(aKey, String.valueOf(aValue));
			}
            catch (NumberFormatException ex)
            {
                ByteCodeHelper.MapException<NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (pTracer.traceLevelFilter(9))
                {
                    com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("setIntParam");
                    cTraceBuffer.append("WARNING not integer value ");
                    cTraceBuffer.appendDescr(aKey, aValue);
                    pTracer.trace(this, 9, cTraceBuffer);
                    pTracer.pushTraceBuffer(cTraceBuffer);
                }
                return null;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            227,
            98,
            104,
            127,
            5,
            130,
            112,
            109,
            109,
            109,
            115,
            112,
            173
		})]
		public virtual string setLongParam(string aKey, string aValue)
		{
            try
			{
				// Same check-then-store pattern. Text that Long.parseLong rejects, such as "1e3",
				// leaves the table unchanged and returns null.
				Long.parseLong(aValue);
				return putParam(aKey, String.valueOf(aValue));
			}
            catch (NumberFormatException ex)
            {
                ByteCodeHelper.MapException<NumberFormatException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (pTracer.traceLevelFilter(9))
                {
                    com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
                    cTraceBuffer.appendMethodName("setLongParam");
                    cTraceBuffer.append("WARNING not long value ");
                    cTraceBuffer.appendDescr(aKey, aValue);
                    pTracer.trace(this, 9, cTraceBuffer);
                    pTracer.pushTraceBuffer(cTraceBuffer);
                }
                return null;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(710)]
		public virtual string setNewParam(string aKey, string aValue)
		{
			// Only write path that keeps an existing entry. It returns the stored value in that
			// case, and null when the key was new.
			return putParam(aKey, String.valueOf(aValue), false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(733)]
		public virtual string setParam(string aKey, float aValue)
		{
			return putParam(aKey, String.valueOf(aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(743)]
		public virtual string setParam(string aKey, int aValue)
		{
			return putParam(aKey, String.valueOf(aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(752)]
		public virtual string setParam(string aKey, long aValue)
		{
			return putParam(aKey, String.valueOf(aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(763)]
		public virtual string setParam(string aKey, string aValue)
		{
			// String.valueOf turns a null value into the text "null", so this overload never
			// stores a real null.
			return putParam(aKey, String.valueOf(aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(773)]
		public override object setProperty(string aKey, string aValue)
		{
			// Reroutes the inherited Properties.setProperty through putParam with overwrite, so it
			// gets the same tracing and installtoolspath handling.
			return putParam(aKey, String.newhelper(aValue));
		}

		[LineNumberTable(416)]
		public virtual int getLengthOfDescr()
		{
			// Starting capacity of the StringBuilder used by toStringDescr, and the per-entry size
			// estimate that toStringDescrFull also uses as the literal 32.
			return 32;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            95,
            98,
            114
		})]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// The short description reports only the number of parameters, never their keys or
			// values.
			CStringFacilities.addInStringDescr(aSB, LABEL_NBPARAMS, size());
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(801)]
		public virtual string toStringDescrFull(string aSeparator)
		{
			// Passes this object in, so the static overload's entrySet call dispatches to the
			// sorted override below.
			return toStringDescrFull(this, aSeparator);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            123,
            98,
            104,
            107,
            237,
            73,
            205,
            108,
            109,
            110,
            106,
            138,
            142,
            100,
            137,
            176
		})]
		public static string toStringDescrFull(java.util.Properties aConfig, string aSeparator)
		{
			// Works with any Properties. Capacity is estimated at 32 characters per entry, so 10
			// entries start with room for 320. The output starts with the parameter count, and
			// each entry follows with aSeparator in front of it when aSeparator is not null.
			int size = aConfig.size();
			StringBuilder stringBuilder = new StringBuilder(size * 32);
			CStringFacilities.addInStringDescr(stringBuilder, LABEL_NBPARAMS, size);
			// For a CConfigBase this iterates the sorted set returned by the override; a plain
			// Properties gives the table's own order.
			java.util.Iterator iterator = aConfig.entrySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				string key = (string)entry.getKey();
				string value;
				// Masking depends only on isPassword. A masked entry prints its key with
				// PASSWORD_XXX as the value.
				if (isPassword(key))
				{
					value = PASSWORD_XXX;
				}
				else
				{
					value = (string)entry.getValue();
				}
				if (aSeparator != null)
				{
					stringBuilder.append(aSeparator);
				}
				CStringFacilities.addInStringDescr(stringBuilder, key, value);
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            86,
            98,
            113,
            110
		})]
		public override java.util.Set entrySet()
		{
			// Returns a new TreeSet ordered by CGenericMapEntryComparator and filled from the
			// table's entries. Adding to or removing from the returned set does not change the
			// table.
			java.util.TreeSet treeSet = new java.util.TreeSet(new CGenericMapEntryComparator());
            treeSet.addAll(base.entrySet());
			return treeSet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(235)]
		public virtual bool getBoolParam(string aParamName)
		{
			// Missing keys read as false, because isTrueValue returns false for null.
			return isTrueValue(getParam(aParamName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            82,
            162,
            105,
            109,
            132
		})]
		public virtual char getCharParam(string aParamName)
		{
			string param = getParam(aParamName);
			// Returns '?' for a missing or empty value, and otherwise the first character. For
			// example, "yes" gives 'y'.
			if (param == null || param.Length < 1)
			{
				return '?';
			}
			return param[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            78,
            162,
            105,
            105,
            133,
            159,
            5,
            98,
            115
		})]
		public virtual string getCryptedParam(string aParamName)
		{
			try
			{
				string text = getParam(aParamName);
				// Returns the encrypted form: a prefixed value is returned as stored, and any
				// other value is encrypted with X3Crypt. On a mapped failure the exception message
				// is returned in place of a value.
				if (com.lornetro.util.encoder.CCrypton.isCryptedPrefixedString(text))
				{
					return text;
				}
				return com.lornetro.util.encoder.CCrypton.X3Crypt(text);
			}
			catch (global::System.Exception ex)
			{
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				pTracer.trace(this, ".getCryptedParam", mappedEx);
				return mappedEx.getMessage();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            73,
            66,
            105
		})]
		public virtual bool getDebugFlag(string aKey)
		{
			// Needs the key to be present, because Equals is called on the stored value. The
			// comparison ignores case, so "YES" and "Yes" give true here even though isTrueValue
			// would reject them.
			string param = getParam(aKey);
			return param.Equals(YES, global::System.StringComparison.OrdinalIgnoreCase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            70,
            66,
            105,
            105,
            133,
            159,
            5,
            98,
            115
		})]
		public virtual string getDeCryptedParam(string aParamName)
		{
			try
			{
				string text = getParam(aParamName);
				// Reverse of getCryptedParam: a value without the encryption prefix is returned as
				// stored, and a prefixed one is decrypted with X3Decrypt. Failures return the
				// exception message.
				if (!com.lornetro.util.encoder.CCrypton.isCryptedPrefixedString(text))
				{
					return text;
				}
				return com.lornetro.util.encoder.CCrypton.X3Decrypt(text);
			}
			catch (global::System.Exception ex)
			{
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				pTracer.trace(this, ".getDeCryptedParam", mappedEx);
				return mappedEx.getMessage();
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(306)]
		public virtual float getFloatParam(string aParamName)
		{
			// Uses -1 as the fallback, so a missing value cannot be told apart from a stored -1.
			return getFloatParam(aParamName, -1f);
		}

        [LineNumberTable(331)]
		public virtual string getInstalltoolspath()
		{
			return installtoolspath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(355)]
		public virtual int getIntParam(string aParamName)
		{
			// Same -1 sentinel as the other short getters; callers that need to detect a missing
			// value should pass their own default.
			return getIntParam(aParamName, -1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
            "com.lornetro.util.CException"
		})]
		[LineNumberTable(new byte[]
		{
            159,
            44,
            98,
            105,
            100,
            146,
            131,
            218,
            227,
            61,
            130,
            156
		})]
		public virtual com.lornetro.util.json.JSONObject getJSonParam(string aParamId)
		{
			// A missing key throws CException with code -1 rather than returning null.
			string param = getParam(aParamId);
			if (param == null)
			{
				int codeId = -1;
				string msg = "param id null value";
				throw new CException(codeId, msg);
			}
			com.lornetro.util.json.JSONObject result = null;
			try
			{
				result = new com.lornetro.util.json.JSONObject(param);
			}
			catch (com.lornetro.util.json.JSONException ex)
			{
				// A JSONException from parsing is rethrown as a CException with code -1, with the
				// original exception passed in the arguments array.
				com.lornetro.util.json.JSONException mappedEx = ByteCodeHelper.MapException<com.lornetro.util.json.JSONException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
				int codeId2 = -1;
				string msg2 = "param id null value";
				object[] args = new object[]
				{
					mappedEx
				};
				throw new CException(codeId2, msg2, args);
			}
			return result;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(421)]
		public virtual long getLongParam(string aParamName)
		{
			return getLongParam(aParamName, (long)-1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            26,
            98,
            105
		})]
		public virtual string getParam(string aKey, string aDefValue)
		{
			string param = getParam(aKey);
			// The default replaces only a missing value. A stored empty string is returned as is.
			return (param != null) ? param : aDefValue;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(479)]
		public override string getProperty(string aKey)
		{
			// Reroutes the inherited Properties.getProperty through getParam, so a missing key is
			// traced and defaults tables are not searched.
			return getParam(aKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(488)]
		public virtual string getStrParam(string aParamName)
		{
			return getParam(aParamName);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(496)]
		public virtual bool hasParam(string aKey)
		{
			// True only when getParam finds a non-null value for the key.
			return getParam(aKey) != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(507)]
		public virtual bool isCryptedParam(string aParamName)
		{
			return com.lornetro.util.encoder.CCrypton.isCryptedPrefixedString(getParam(aParamName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            4,
            130,
            106,
            174,
            112,
            109,
            109,
            109,
            119,
            112,
            173
		})]
		public virtual string removeParam(string aKey)
		{
			// Checks with containsKey before removing, so the trace can report an unknown key. A
			// present key returns its old value; an absent one returns null after the level-9
			// warning.
			if (containsKey((object)aKey))
			{
				return (string)remove((object)aKey);
			}
			if (pTracer.traceLevelFilter(9))
			{
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("removeParam");
				cTraceBuffer.append("WARNING ");
				cTraceBuffer.appendDescr("unknown param", aKey);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            158,
            219,
            161,
            67,
            100,
            149
		})]
		public virtual string setParam(string aKey, bool aValue)
		{
            // Same on/off encoding as setBooleanParam(string, bool), so getBoolParam reads the
            // value back as true or false.
            if (aValue)
			{
				return putParam(aKey, String.valueOf(ON));
			}
			return putParam(aKey, String.valueOf(OFF));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(788)]
		public virtual string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(792)]
		public virtual string toStringDescrFull()
		{
			// The cast picks the instance overload that takes a separator; null means no separator
			// is written before each entry.
			return toStringDescrFull((string)null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            113,
            98,
            110
		})]
		[IKVM.Attributes.HideFromJava]
		protected CConfigBase(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		// Parameterless form for callers that have no tracer; it starts with an empty table and
		// the null-object tracer.
		public CConfigBase() : this(com.lornetro.tracecli.CTracerNull.getInstance())
		{
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            100,
            162,
            111
		})]
		public CConfigBase(java.util.Properties aParams) : this(com.lornetro.tracecli.CTracerNull.getInstance(), aParams)
		{
			return;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            98,
            130,
            111
		})]
		public CConfigBase(string aParamString) : this(com.lornetro.tracecli.CTracerNull.getInstance(), aParamString)
		{
			return;
		}

		internal const string LABEL_NBPARAMS = "NbParam(s)";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
            159,
            92,
            98,
            115
		})]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			// Trace-buffer counterpart of addDescrInSB: it appends only the parameter count and
			// returns the same buffer so calls can be chained.
			aTB.appendDescr(LABEL_NBPARAMS, size());
			return aTB;
		}

    }
}
