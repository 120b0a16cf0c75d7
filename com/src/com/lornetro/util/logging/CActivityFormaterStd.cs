/*
 * Formats each log record as two lines. The header starts with '@' and then holds the epoch
 * milliseconds, the padded nanoseconds since the formatter's start point, the date, the time, the
 * source class and the source method, all separated by spaces. The second line holds the level
 * name, ": " and the message. Spaces in the class and method names become '_' so the header splits
 * cleanly on spaces. Every '@' in the message becomes '§'.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.util.logging
{
	public class CActivityFormaterStd : CActivityFormater
	{
		internal const char SEP_COLUMN = ' ';
		internal const char PREFIX_LINE = '@';
		internal const char REPLACE_PREFIX = '§';
		[LineNumberTable(70), MethodImpl(MethodImplOptions.NoInlining)]
		private string formatDate(long aMillis)
		{
			return CStringFacilities.time2StringSepAAAAMMJJ(aMillis, '/');
		}

		[LineNumberTable(79), MethodImpl(MethodImplOptions.NoInlining)]
		private string formatTime(long aMillis)
		{
			return CStringFacilities.time2StringSepHHMMSSmmm(aMillis, ':');
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CActivityFormaterStd()
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			153,
			111,
			111,
			115,
			111,
			115,
			111,
			121,
			111,
			121,
			111,
			124,
			111,
			124,
			111,
			120,
			111,
			111,
			127,
			0,
			111
		})]
		public override string format(java.util.logging.LogRecord aRecord)
		{
			this.pSB.delete(0, this.pSB.length());
			this.pSB.append('@');
			this.pSB.append(' ');
			this.pSB.append(aRecord.getMillis());
			this.pSB.append(' ');
			// Nanoseconds since the start point, zero-padded to 14 digits by the base class, which
			// resets after a day.
			this.pSB.append(this.getFormatedNanoSecs());
			this.pSB.append(' ');
			this.pSB.append(this.formatDate(aRecord.getMillis()));
			this.pSB.append(' ');
			this.pSB.append(this.formatTime(aRecord.getMillis()));
			this.pSB.append(' ');
			// Spaces become '_' so that each header field stays a single space-separated token.
			this.pSB.append(aRecord.getSourceClassName().Replace(' ', '_'));
			this.pSB.append(' ');
			this.pSB.append(aRecord.getSourceMethodName().Replace(' ', '_'));
			this.pSB.append('\n');
			this.pSB.append(aRecord.getLevel().getName());
			this.pSB.append(':');
			this.pSB.append(' ');
			// Because every '@' in the message is replaced, no message line, including one after
			// an embedded newline, can start with the header's '@'.
			this.pSB.append(aRecord.getMessage().Replace('@', '§'));
			this.pSB.append('\n');
			return this.pSB.toString();
		}
	}
}
