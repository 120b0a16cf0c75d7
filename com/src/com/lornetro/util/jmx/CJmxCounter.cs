/*
 * Counts events per hour-of-day bucket. addObject takes the current local hour (0 to 23), reduces
 * it modulo pNbHour to get a key, and increments that key's count in a sorted map. getCounter
 * renders the buckets 0 to pNbHour-1 that have counts as "key h=count;" text. getNbElem sums every
 * bucket. A pNbHour of -1 puts every event in bucket 0.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Calendar = java.util.Calendar;
using Integer = java.lang.Integer;
using Iterator = java.util.Iterator;
using Map = java.util.Map;
using TreeMap = java.util.TreeMap;

namespace com.lornetro.util.jmx
{
	public class CJmxCounter : object
	{
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			233,
			59,
			140,
			136,
			136,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CJmxCounter(string aName, int aNbHour)
		{
			// TreeMap keeps the keys sorted. Buckets are created only when first hit.
			this.pListCounter = new TreeMap();
			this.pNbHour = 0;
			this.pName = null;
			// aNbHour must not be 0, because addObject would then take the hour modulo zero, which
			// throws.
			this.pNbHour = aNbHour;
			this.pName = aName;
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			126,
			116,
			159,
			24,
			153
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addObject()
		{
			int hour = Calendar.getInstance().get(Calendar.HOUR_OF_DAY);
			int nbHour = this.pNbHour;
			// With nbHour 12, events at 2h and 14h both land in key 2. With nbHour above 24, the
			// key is simply the hour.
			int key = (nbHour == -1) ? 0 : (hour % nbHour);
			if (this.pListCounter.get(Integer.valueOf(key)) != null)
			{
				this.pListCounter.put(Integer.valueOf(key), Integer.valueOf(((Integer)this.pListCounter.get(Integer.valueOf(key))).intValue() + 1));
				return;
			}
			this.pListCounter.put(Integer.valueOf(key), Integer.valueOf(1));
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			103,
			108,
			116,
			31,
			35,
			234,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCounter()
		{
			string text = "";
			// With pNbHour -1 this loop runs zero times and returns "", even though bucket 0 holds
			// counts that getNbElem reports.
			for (int i = 0; i < this.pNbHour; i++)
			{
				if (this.pListCounter.get(Integer.valueOf(i)) != null)
				{
					// For example, buckets 0 and 3 with counts 5 and 2 give "0h=5;3h=2;".
					text = string.Concat(new object[]
					{
						text,
						i,
						"h=",
						this.pListCounter.get(Integer.valueOf(i)),
						";"
					});
				}
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			98,
			99,
			127,
			12,
			127,
			0,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNbElem()
		{
			int total = 0;
			Iterator iterator = this.pListCounter.keySet().iterator();
			while (iterator.hasNext())
			{
				int key = ((Integer)iterator.next()).intValue();
				// Sums every key present, so the total does not depend on pNbHour.
				total += ((Integer)this.pListCounter.get(Integer.valueOf(key))).intValue();
			}
			return total;
		}

		[Signature("Ljava/util/Map<Ljava/lang/Integer;Ljava/lang/Integer;>;")]
		internal Map pListCounter;

		internal int pNbHour;

		internal string pName;
	}
}
