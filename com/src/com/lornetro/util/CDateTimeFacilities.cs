/*
 * Counts whole days between dates, directly or from 31 December 1599 held in sLornetroRefDate. The
 * integer-field overloads build midnight calendars in the default time zone and delegate to the
 * calendar-based getNbDaysBetween, which does the millisecond arithmetic.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using java.util;

#pragma warning disable 109, 1591

namespace com.lornetro.util
{
	public class CDateTimeFacilities : java.lang.Object
	{
		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void hh()
		{
		}

		public const long ONE_HOUR = 3600000L;

		/// <summary>
		/// Shared and mutable; getNbDaysSinclanteTorRef reads it on each call, while
		/// getLornetroRefDate returns a fresh equal instance.
		/// </summary>
		public static GregorianCalendar sLornetroRefDate;

		[LineNumberTable((ushort)17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CDateTimeFacilities()
		{
		}

		[LineNumberTable((ushort)34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GregorianCalendar getLornetroRefDate()
		{
			return new GregorianCalendar(1599, 11, 31);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 249, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long getNbDaysBetween(GregorianCalendar aEarlierDate, GregorianCalendar aLaterDate)
		{
			long elapsedMillis = ((Calendar)aLaterDate).getTime().getTime() - ((Calendar)aEarlierDate).getTime().getTime();
			// The added hour keeps a day shortened by a daylight-saving change counting as one: 23
			// hours gives (82800000 + 3600000) / 86400000 = 1, and 24 hours also gives 1.
			return (elapsedMillis + 3600000) / 86400000;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 130, 103, 135, 109, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long getNbDaysBetween(int aEarlierYear, int aEarlierMonth, int aEarlierDay, int aLaterYear, int aLaterMonth, int aLaterDay)
		{
			// Months are zero-based as in Calendar, so 0 is January; set keeps the creation
			// instant's milliseconds, which the one-hour slack absorbs.
			GregorianCalendar gregorianCalendar = new GregorianCalendar();
			GregorianCalendar gregorianCalendar2 = new GregorianCalendar();
			((Calendar)gregorianCalendar).set(aEarlierYear, aEarlierMonth, aEarlierDay, 0, 0, 0);
			((Calendar)gregorianCalendar2).set(aLaterYear, aLaterMonth, aLaterDay, 0, 0, 0);
			return getNbDaysBetween(gregorianCalendar, gregorianCalendar2);
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 162, 135, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getNbDaysSinclanteTorRef(int aLaterYear, int aLaterMonth, int aLaterDay)
		{
			GregorianCalendar gregorianCalendar = new GregorianCalendar();
			((Calendar)gregorianCalendar).set(aLaterYear, aLaterMonth, aLaterDay, 0, 0, 0);
			return (int)getNbDaysBetween(sLornetroRefDate, gregorianCalendar);
		}

		[LineNumberTable((ushort)113)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getNbDaysSinclanteTorRef(GregorianCalendar aLaterDate)
		{
			return (int)getNbDaysBetween(sLornetroRefDate, aLaterDate);
		}

		[LineNumberTable((ushort)26)]
		static CDateTimeFacilities()
		{
			sLornetroRefDate = new GregorianCalendar(1599, 11, 31);
		}
	}
}
