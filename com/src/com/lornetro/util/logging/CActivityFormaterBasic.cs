/*
 * Formats each log record as a single pipe-separated line. The columns are date, time, level,
 * thread name, source class, source method and message. Date and time come from the record's
 * milliseconds. The level is left-aligned to 7 characters, while the thread, class and method are
 * right-aligned to 20, 25 and 20 characters through CStringFacilities. Any '|' in the class or
 * method name becomes '_', so those columns cannot add extra separators.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.util.logging
{
	public class CActivityFormaterBasic : CActivityFormater
	{
		private const int LENGTH_LEVEL = 7;

		private const int LENGTH_METHOD = 20;

		private const int LENGTH_THREAD = 20;

		private const int LENGTH_WHO = 25;

		internal const char SEP_COLUMN = '|';

		internal const char SEP_MILLI = '.';

		[LineNumberTable(81)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string formatDate(long aMillis)
		{
			return CStringFacilities.time2StringSepAAAAMMJJ(aMillis, '/');
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(111)]
		private string formatTime(long aMillis)
		{
			return CStringFacilities.time2StringSepHHMMSSmmm(aMillis, ':');
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(91)]
		private string formatLevel(java.util.logging.Level aLevel)
		{
			return CStringFacilities.alignStringToLeft(aLevel.getName(), 7);
		}

		[LineNumberTable(125), MethodImpl(MethodImplOptions.NoInlining)]
		private string getFormatedThreadName()
		{
			return CStringFacilities.alignStringToRight(java.lang.Thread.currentThread().getName(), 20);
		}

		[LineNumberTable(116), MethodImpl(MethodImplOptions.NoInlining)]
		private string formatWho(string aMethod)
		{
			// Replaces '|' before aligning, so the column width applies to the cleaned name.
			return CStringFacilities.alignStringToRight(aMethod.Replace('|', '_'), 25);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(101)]
		private string formatMethod(string aMethod)
		{
			return CStringFacilities.alignStringToRight(aMethod.Replace('|', '_'), 20);
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CActivityFormaterBasic()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			249,
			71,
			121,
			111,
			121,
			111,
			121,
			111,
			115,
			111,
			121,
			111,
			121,
			111,
			115,
			111
		}), MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public override string format(java.util.logging.LogRecord aRecord)
		{
			// Clears the shared builder inherited from CActivityFormater. The method is
			// synchronized because every call writes into that one builder.
			this.pSB.delete(0, this.pSB.length());
			this.pSB.append(this.formatDate(aRecord.getMillis()));
			this.pSB.append('|');
			this.pSB.append(this.formatTime(aRecord.getMillis()));
			this.pSB.append('|');
			this.pSB.append(this.formatLevel(aRecord.getLevel()));
			this.pSB.append('|');
			this.pSB.append(this.getFormatedThreadName());
			this.pSB.append('|');
			this.pSB.append(this.formatWho(aRecord.getSourceClassName()));
			this.pSB.append('|');
			this.pSB.append(this.formatMethod(aRecord.getSourceMethodName()));
			this.pSB.append('|');
			// The message is added as it stands, with no '|' replacement.
			this.pSB.append(aRecord.getMessage());
			this.pSB.append('\n');
			return this.pSB.toString();
		}
	}
}
