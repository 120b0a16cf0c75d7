// Stand-in for java.util.Date, java.util.Calendar and java.util.GregorianCalendar of the Java class
// library: milliseconds since 1970-01-01 UTC, with calendar fields in the local time zone
// (System.TimeZoneInfo.Local).
using System;

namespace java.util
{
	public class Date : java.lang.Object, java.lang.Comparable, java.lang.Cloneable.__Interface
	{
		private long millis;

		public Date() : this(java.lang.System.currentTimeMillis())
		{
		}

		public Date(long date)
		{
			millis = date;
		}

		public virtual long getTime()
		{
			return millis;
		}

		public virtual void setTime(long time)
		{
			millis = time;
		}

		public virtual int compareTo(Date anotherDate)
		{
			return millis.CompareTo(anotherDate.millis);
		}

		int java.lang.Comparable.compareTo(object o)
		{
			return compareTo((Date)o);
		}

		int System.IComparable.CompareTo(object o)
		{
			return compareTo((Date)o);
		}

		public override bool equals(object obj)
		{
			Date d = obj as Date;
			return d != null && d.millis == millis;
		}

		public override int hashCode()
		{
			return (int)millis ^ (int)(millis >> 32);
		}

		public override object clone()
		{
			return MemberwiseClone();
		}

		internal DateTime toLocal()
		{
			return Calendar.toLocal(millis);
		}

		// Java's form: "EEE MMM dd HH:mm:ss zzz yyyy".
		public override string toString()
		{
			DateTime t = toLocal();
			TimeSpan off = TimeZoneInfo.Local.GetUtcOffset(t);
			// The zone is always written as a GMT offset, so an offset of +01:00 gives
			// "GMT+01:00", where Java writes the zone's short name, such as a three-letter
			// abbreviation, whenever it has one.
			string zone = "GMT" + (off < TimeSpan.Zero ? "-" : "+") + off.Duration().ToString("hh\\:mm");
			return t.ToString("ddd MMM dd HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + zone + t.ToString(" yyyy", System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public abstract class Calendar : java.lang.Object, java.lang.Cloneable.__Interface
	{
		public const int ERA = 0;
		public const int YEAR = 1;
		public const int MONTH = 2;
		public const int WEEK_OF_YEAR = 3;
		public const int DATE = 5;
		public const int DAY_OF_MONTH = 5;
		public const int DAY_OF_YEAR = 6;
		public const int DAY_OF_WEEK = 7;
		public const int AM_PM = 9;
		public const int HOUR = 10;
		public const int HOUR_OF_DAY = 11;
		public const int MINUTE = 12;
		public const int SECOND = 13;
		public const int MILLISECOND = 14;
		public const int ZONE_OFFSET = 15;
		public const int DST_OFFSET = 16;

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private long millis;

		protected Calendar()
		{
			millis = java.lang.System.currentTimeMillis();
		}

		public static Calendar getInstance()
		{
			return new GregorianCalendar();
		}

		internal static DateTime toLocal(long millis)
		{
			return TimeZoneInfo.ConvertTimeFromUtc(Epoch.AddTicks(millis * TimeSpan.TicksPerMillisecond), TimeZoneInfo.Local);
		}

		internal static long fromLocal(DateTime local)
		{
			DateTime utc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(local, DateTimeKind.Unspecified), TimeZoneInfo.Local);
			return (utc.Ticks - Epoch.Ticks) / TimeSpan.TicksPerMillisecond;
		}

		public virtual int get(int field)
		{
			DateTime t = toLocal(millis);
			switch (field)
			{
				case ERA: return 1;
				case YEAR: return t.Year;
				case MONTH: return t.Month - 1;
				case WEEK_OF_YEAR: return System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(t, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
				case DAY_OF_MONTH: return t.Day;
				case DAY_OF_YEAR: return t.DayOfYear;
				case DAY_OF_WEEK: return (int)t.DayOfWeek + 1;
				case AM_PM: return t.Hour < 12 ? 0 : 1;
				case HOUR: return t.Hour % 12;
				case HOUR_OF_DAY: return t.Hour;
				case MINUTE: return t.Minute;
				case SECOND: return t.Second;
				case MILLISECOND: return t.Millisecond;
				case ZONE_OFFSET: return (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMilliseconds;
				case DST_OFFSET: return (int)(TimeZoneInfo.Local.GetUtcOffset(t) - TimeZoneInfo.Local.BaseUtcOffset).TotalMilliseconds;
				// Fields 4 and 8 throw here, while Java answers them as WEEK_OF_MONTH and
				// DAY_OF_WEEK_IN_MONTH.
				default: throw new java.lang.ArrayIndexOutOfBoundsException(field);
			}
		}

		// Lenient, as Java's default: values out of range roll into the next larger field.
		public virtual void set(int field, int value)
		{
			DateTime t = toLocal(millis);
			int year = t.Year, month = t.Month - 1, day = t.Day, hour = t.Hour, minute = t.Minute, second = t.Second, ms = t.Millisecond;
			switch (field)
			{
				case YEAR: year = value; break;
				case MONTH: month = value; break;
				case DAY_OF_MONTH: day = value; break;
				case DAY_OF_YEAR: month = 0; day = value; break;
				case DAY_OF_WEEK: day += value - ((int)t.DayOfWeek + 1); break;
				case AM_PM: hour = hour % 12 + (value == 0 ? 0 : 12); break;
				case HOUR: hour = (hour >= 12 ? 12 : 0) + value; break;
				case HOUR_OF_DAY: hour = value; break;
				case MINUTE: minute = value; break;
				case SECOND: second = value; break;
				case MILLISECOND: ms = value; break;
				// ERA, WEEK_OF_YEAR and the two offset fields throw here, while Java accepts them.
				default: throw new java.lang.IllegalArgumentException();
			}
			// Each set takes effect at once, unlike Java, which holds set fields until the next
			// read: on January 31, set(MONTH, 1) then set(DAY_OF_MONTH, 15) gives March 15 here,
			// since the first call already rolled over to March 3, but February 15 in Java.
			setFields(year, month, day, hour, minute, second, ms);
		}

		public void set(int year, int month, int date)
		{
			DateTime t = toLocal(millis);
			setFields(year, month, date, t.Hour, t.Minute, t.Second, t.Millisecond);
		}

		public void set(int year, int month, int date, int hourOfDay, int minute, int second)
		{
			setFields(year, month, date, hourOfDay, minute, second, toLocal(millis).Millisecond);
		}

		internal void setFields(int year, int month, int day, int hour, int minute, int second, int ms)
		{
			DateTime t = new DateTime(1, 1, 1).AddYears(year - 1).AddMonths(month).AddDays(day - 1)
				.AddHours(hour).AddMinutes(minute).AddSeconds(second).AddMilliseconds(ms);
			millis = fromLocal(t);
		}

		public virtual void add(int field, int amount)
		{
			DateTime t = toLocal(millis);
			switch (field)
			{
				case YEAR: millis = fromLocal(t.AddYears(amount)); break;
				case MONTH: millis = fromLocal(t.AddMonths(amount)); break;
				case WEEK_OF_YEAR: millis = fromLocal(t.AddDays(7.0 * amount)); break;
				case DAY_OF_MONTH:
				case DAY_OF_YEAR:
				case DAY_OF_WEEK: millis = fromLocal(t.AddDays(amount)); break;
				case AM_PM: millis += amount * 43200000L; break;
				case HOUR:
				case HOUR_OF_DAY: millis += amount * 3600000L; break;
				case MINUTE: millis += amount * 60000L; break;
				case SECOND: millis += amount * 1000L; break;
				case MILLISECOND: millis += amount; break;
				default: throw new java.lang.IllegalArgumentException();
			}
		}

		public Date getTime()
		{
			return new Date(millis);
		}

		public void setTime(Date date)
		{
			millis = date.getTime();
		}

		public override object clone()
		{
			return MemberwiseClone();
		}
	}

	public class GregorianCalendar : Calendar
	{
		public GregorianCalendar()
		{
		}

		public GregorianCalendar(int year, int month, int dayOfMonth) : this(year, month, dayOfMonth, 0, 0, 0)
		{
		}

		public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute, int second)
		{
			setFields(year, month, dayOfMonth, hourOfDay, minute, second, 0);
		}
	}
}
