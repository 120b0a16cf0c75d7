using System;
using System.Runtime.CompilerServices;
using com.lornetro.util;

namespace com.lornetro.tracecli
{
	/// <summary>
	/// Growable text buffer in which a trace line is built: the method name first, then the
	/// descriptions "id=[value]" of the traced values. The append methods return the buffer so
	/// calls can be chained. Buffers are reused through CTraceBuffers, so delete() empties one.
	/// </summary>
	public class CTraceBuffer : java.lang.Object
	{
		public const char DESCR_SPACE = CStringFacilities.DESCR_SPACE;

		public const string DESCR_VALUE_BEGIN = CStringFacilities.DESCR_VALUE_BEGIN;

		public const char DESCR_VALUE_END = CStringFacilities.DESCR_VALUE_END;

		public const string METHOD_SUFFIX = "()";

		public const string CONSTRUCTOR_NAME = "<init>";

		internal const string NULL_STR = CStringFacilities.NULL_STR;

		private System.Text.StringBuilder pSB;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceBuffer()
			: this(256)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceBuffer(int aCapacity)
		{
			pSB = new System.Text.StringBuilder((aCapacity > 0) ? aCapacity : 16);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceBuffer(string aText)
			: this((aText != null) ? (aText.Length + 16) : 16)
		{
			append(aText);
		}

		// Same text as Java's String.valueOf: "null" for null, a Java object's own toString.
		internal static string valueOf(object aValue)
		{
			if (aValue == null)
			{
				return NULL_STR;
			}
			if (aValue is string)
			{
				return (string)aValue;
			}
			if (aValue is bool)
			{
				return ((bool)aValue) ? "true" : "false";
			}
			if (aValue is java.lang.Object)
			{
				return ((java.lang.Object)aValue).toString();
			}
			if (aValue is Exception)
			{
				Exception e = (Exception)aValue;
				return (e.Message != null) ? (e.GetType().FullName + ": " + e.Message) : e.GetType().FullName;
			}
			return aValue.ToString();
		}

		public virtual int length()
		{
			return pSB.Length;
		}

		/// <summary>
		/// Empties the buffer and keeps its capacity.
		/// </summary>
		public virtual CTraceBuffer delete()
		{
			pSB.Length = 0;
			return this;
		}

		public virtual char[] getChars()
		{
			char[] chars = new char[pSB.Length];
			pSB.CopyTo(0, chars, 0, pSB.Length);
			return chars;
		}

		public virtual byte[] getBytes()
		{
			return System.Text.Encoding.UTF8.GetBytes(pSB.ToString());
		}

		public virtual int indexOf(char aChar)
		{
			for (int i = 0; i < pSB.Length; i++)
			{
				if (pSB[i] == aChar)
				{
					return i;
				}
			}
			return -1;
		}

		public override string toString()
		{
			return pSB.ToString();
		}

		public override string ToString()
		{
			return pSB.ToString();
		}

		public virtual CTraceBuffer append(string aText)
		{
			pSB.Append(aText ?? NULL_STR);
			return this;
		}

		public virtual CTraceBuffer append(char aChar)
		{
			pSB.Append(aChar);
			return this;
		}

		/// <summary>
		/// Appends aChar aNb times; nothing when aNb is zero or less.
		/// </summary>
		public virtual CTraceBuffer append(char aChar, int aNb)
		{
			if (aNb > 0)
			{
				pSB.Append(aChar, aNb);
			}
			return this;
		}

		public virtual CTraceBuffer append(int aValue)
		{
			pSB.Append(aValue);
			return this;
		}

		public virtual CTraceBuffer append(long aValue)
		{
			pSB.Append(aValue);
			return this;
		}

		public virtual CTraceBuffer append(bool aValue)
		{
			pSB.Append(aValue ? "true" : "false");
			return this;
		}

		public virtual CTraceBuffer append(double aValue)
		{
			pSB.Append(java.lang.String.valueOf(aValue));
			return this;
		}

		public virtual CTraceBuffer append(char[] aChars)
		{
			if (aChars == null)
			{
				return append(NULL_STR);
			}
			pSB.Append(aChars);
			return this;
		}

		public virtual CTraceBuffer append(CTraceBuffer aTB)
		{
			if (aTB == null)
			{
				return append(NULL_STR);
			}
			pSB.Append(aTB.pSB.ToString());
			return this;
		}

		public virtual CTraceBuffer append(object aObject)
		{
			pSB.Append(valueOf(aObject));
			return this;
		}

		/// <summary>
		/// Appends a newline then aNb times aChar, a separator line inside a multi-line trace.
		/// </summary>
		public virtual CTraceBuffer appendLine(char aChar, int aNb)
		{
			pSB.Append('\n');
			return append(aChar, aNb);
		}

		/// <summary>
		/// Appends the text of aFormat filled with aArgs (java.lang.String.format rules).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer appendText(string aFormat, params object[] aArgs)
		{
			return append(CStringFacilities.sprintf(aFormat, aArgs));
		}

		/// <summary>
		/// Simple name of the class of aObject, "null" without object.
		/// </summary>
		public virtual CTraceBuffer appendClassName(object aObject)
		{
			return append((aObject != null) ? CStringFacilities.getClasseName(aObject) : NULL_STR);
		}

		public virtual CTraceBuffer appendMethodName(string aMethodName)
		{
			return append(aMethodName).append(METHOD_SUFFIX);
		}

		public virtual CTraceBuffer appendConstructorName()
		{
			return appendMethodName(CONSTRUCTOR_NAME);
		}

		/// <summary>
		/// Current local time as mm:ss.mmm.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer appendDateMMSSmmm()
		{
			return append(CStringFacilities.getTimeStringMMSSmmm());
		}

		// " id" or nothing for a null id, then "=[".
		private CTraceBuffer appendDescrBegin(string aId)
		{
			if (pSB.Length > 0 && pSB[pSB.Length - 1] != '\n')
			{
				pSB.Append(DESCR_SPACE);
			}
			if (aId != null)
			{
				pSB.Append(aId);
			}
			pSB.Append(DESCR_VALUE_BEGIN);
			return this;
		}

		private CTraceBuffer appendDescrValues(string aId, params object[] aValues)
		{
			appendDescrBegin(aId);
			if (aValues != null)
			{
				for (int i = 0; i < aValues.Length; i++)
				{
					if (i > 0)
					{
						pSB.Append(DESCR_VALUE_END).Append('[');
					}
					pSB.Append(valueOf(aValues[i]));
				}
			}
			pSB.Append(DESCR_VALUE_END);
			return this;
		}

		/// <summary>
		/// Appends " id=[v1][v2]..."; a null value shows as "null".
		/// </summary>
		public virtual CTraceBuffer appendDescr(string aId, params string[] aValues)
		{
			return appendDescrValues(aId, (object[])aValues);
		}

		/// <summary>
		/// Same as appendDescr(string, string[]) with the id padded with spaces to aLengthOfId, so
		/// that the values of consecutive lines start in the same column.
		/// </summary>
		public virtual CTraceBuffer appendDescr(java.lang.Integer aLengthOfId, string aId, params string[] aValues)
		{
			string id = aId ?? NULL_STR;
			if (aLengthOfId != null && id.Length < aLengthOfId.intValue())
			{
				id = id.PadRight(aLengthOfId.intValue());
			}
			return appendDescrValues(id, (object[])aValues);
		}

		public virtual CTraceBuffer appendDescr(string aId)
		{
			appendDescrBegin(aId);
			pSB.Append(DESCR_VALUE_END);
			return this;
		}

		public virtual CTraceBuffer appendDescr(string aId, bool aValue)
		{
			return appendDescrValues(aId, aValue);
		}

		public virtual CTraceBuffer appendDescr(string aId, char aValue)
		{
			return appendDescrValues(aId, aValue);
		}

		public virtual CTraceBuffer appendDescr(string aId, byte aValue)
		{
			return appendDescrValues(aId, (int)(sbyte)aValue);
		}

		public virtual CTraceBuffer appendDescr(string aId, int aValue)
		{
			return appendDescrValues(aId, aValue);
		}

		public virtual CTraceBuffer appendDescr(string aId, long aValue)
		{
			return appendDescrValues(aId, aValue);
		}

		public virtual CTraceBuffer appendDescr(string aId, double aValue)
		{
			return appendDescrValues(aId, java.lang.String.valueOf(aValue));
		}

		public virtual CTraceBuffer appendDescr(string aId, int aValue, int aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, int aValue, int aValue2, int aValue3)
		{
			return appendDescrValues(aId, aValue, aValue2, aValue3);
		}

		public virtual CTraceBuffer appendDescr(string aId, long aValue, long aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, int aValue, string aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, string aValue, int aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, bool aValue, int aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, bool aValue, long aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, bool aValue, string aValue2)
		{
			return appendDescrValues(aId, aValue, aValue2);
		}

		public virtual CTraceBuffer appendDescr(string aId, java.lang.StringBuilder aValue)
		{
			return appendDescrValues(aId, (aValue != null) ? aValue.toString() : null);
		}

		/// <summary>
		/// " id=[" then the description the object adds itself, then "]".
		/// </summary>
		public virtual CTraceBuffer appendDescr(string aId, ITraceDescriber aDescriber)
		{
			appendDescrBegin(aId);
			if (aDescriber == null)
			{
				pSB.Append(NULL_STR);
			}
			else
			{
				aDescriber.addDescrInTB(this);
			}
			pSB.Append(DESCR_VALUE_END);
			return this;
		}

		public virtual CTraceBuffer appendDescr(string aId, Exception e)
		{
			appendDescrBegin(aId);
			appendThrowableDescr(e);
			pSB.Append(DESCR_VALUE_END);
			return this;
		}

		/// <summary>
		/// An object that describes itself adds its description; any other is written as text.
		/// </summary>
		public virtual CTraceBuffer appendDescr(string aId, object aValue)
		{
			if (aValue is ITraceDescriber)
			{
				return appendDescr(aId, (ITraceDescriber)aValue);
			}
			if (aValue is Exception)
			{
				return appendDescr(aId, (Exception)aValue);
			}
			return appendDescrValues(aId, aValue);
		}

		public virtual CTraceBuffer appendDescr(ITraceDescriber aDescriber)
		{
			if (aDescriber == null)
			{
				return append(NULL_STR);
			}
			return aDescriber.addDescrInTB(this);
		}

		public virtual CTraceBuffer appendDescr(Exception e)
		{
			return appendThrowableDescr(e);
		}

		/// <summary>
		/// " id=[" then the value right-aligned on aWidth characters, then "]".
		/// </summary>
		public virtual CTraceBuffer appendDescrRightAligned(string aId, long aValue, int aWidth)
		{
			return appendDescrRightAligned(aId, java.lang.String.valueOf(aValue), aWidth);
		}

		public virtual CTraceBuffer appendDescrRightAligned(string aId, string aValue, int aWidth)
		{
			appendDescrBegin(aId);
			string value = aValue ?? NULL_STR;
			if (value.Length < aWidth)
			{
				pSB.Append(' ', aWidth - value.Length);
			}
			pSB.Append(value);
			pSB.Append(DESCR_VALUE_END);
			return this;
		}

		/// <summary>
		/// Class and message of the exception and of its causes, then its stack, one frame a line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer appendThrowableDescr(Exception e)
		{
			if (e == null)
			{
				return append(NULL_STR);
			}
			Exception current = e;
			int depth = 0;
			while (current != null && depth < 10)
			{
				if (depth > 0)
				{
					pSB.Append('\n').Append("cause: ");
				}
				pSB.Append(current.GetType().FullName);
				if (current.Message != null)
				{
					pSB.Append(": ").Append(current.Message);
				}
				current = current.InnerException;
				depth++;
			}
			pSB.Append('\n').Append(CtraceBufferUtil.eStackToString(e));
			return this;
		}

		/// <summary>
		/// Makes the text fit on one line of the trace protocol: each newline becomes
		/// CTraceCli.TRACE_CR_DELIM, carriage returns are dropped, and the line delimiter of the
		/// protocol is replaced by a space.
		/// </summary>
		public virtual CTraceBuffer replaceSpecialTraceChars()
		{
			for (int i = pSB.Length - 1; i >= 0; i--)
			{
				char c = pSB[i];
				if (c == '\n')
				{
					pSB[i] = CTraceCli.TRACE_CR_DELIM;
				}
				else if (c == '\r')
				{
					pSB.Remove(i, 1);
				}
				else if (c == CTraceCli.TRACE_LINE_DELIM)
				{
					pSB[i] = ' ';
				}
			}
			return this;
		}
	}
}
