/*
 * Holds one report parameter as an id and a string value, and renders or reads it in several
 * forms. It gives id=value with or without a trailing comma, a boolean that is true only for a
 * case-insensitive "on", and an int that falls back to -1 when parsing fails. Ids starting with
 * "+" mark client parameters.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.x3.comm.client.printsrv
{
	public class CReportParam : object
	{
		[LineNumberTable(new byte[]
		{
			159, 118, 130, 104
		})]
		internal virtual void setValue(string aValue)
		{
			this.pValue = aValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 105, 104, 104
		})]
		internal CReportParam(string aId, string aValue)
		{
			this.setValue(aValue);
			this.pId = aId;
		}

		/// <summary>
		/// The capacity of both lengths plus 2 covers the '=' and the ','; id "copies" with value
		/// "2" gives "copies=2,".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 123
		})]
		internal virtual string dump()
		{
			int capacity = java.lang.String.instancehelper_length(this.pId) + java.lang.String.instancehelper_length(this.pValue) + 2;
			return new StringBuffer(capacity).append(this.pId).append('=').append(this.pValue).append(',').toString();
		}

		/// <summary>
		/// Null and empty values are checked first; "ON" gives true, while "yes" or "1" gives
		/// false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 118, 131
		})]
		internal virtual bool getBooleanValue()
		{
			if (this.pValue == null || java.lang.String.instancehelper_length(this.pValue) == 0)
			{
				return false;
			}
			return java.lang.String.instancehelper_equalsIgnoreCase(this.pValue, "on");
		}

		/// <summary>
		/// Any Java exception from parsing, including one for a null value, yields -1, so a stored
		/// "-1" and an unparsable value read the same; "12" gives 12.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 159, 8, 130
		})]
		internal virtual int getIntValue()
		{
			try
			{
				return Integer.parseInt(this.pValue);
			}
			catch (System.Exception x)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex != null)
				{
					return -1;
				}
				throw;
			}
		}

		[LineNumberTable(82)]
		internal virtual string getValue()
		{
			return this.pValue;
		}

		/// <summary>
		/// Same text as dump without the trailing comma, with the buffer sized to the id length
		/// plus 1 plus the value length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 116, 130, 109, 141, 140, 159, 1
		})]
		internal virtual string toStringedElement()
		{
			int idLength = java.lang.String.instancehelper_length(this.pId);
			int valueLength = java.lang.String.instancehelper_length(this.pValue);
			StringBuffer stringBuffer = new StringBuffer(idLength + 1 + valueLength);
			stringBuffer.append(this.pId).append('=').append(this.pValue);
			return stringBuffer.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(90)]
		internal virtual bool isClientParam()
		{
			return java.lang.String.instancehelper_startsWith(this.pId, "+");
		}

		public const string PPS_PREFIX = "+";

		internal const int MAXSTR = 127;

		internal const char PARAM_VAR_PREFIX = '_';

		internal const char SEPARATOR = '=';

		internal const char SUFFIX = '\a';

		private string pId;

		private string pValue;
	}
}
