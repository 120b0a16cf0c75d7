using System.Runtime.CompilerServices;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
#pragma warning disable 109

namespace com.lornetro.util
{
	/// <summary>
	/// Converts arrays of boxed Java values into arrays of the matching value type, one overload
	/// per element type.
	/// </summary>
	public class CArrayUtils : Object
	{
		[LineNumberTable(9), MethodImpl(MethodImplOptions.NoInlining)]
		public CArrayUtils()
		{
		}

		/// <summary>
		/// The LineNumberTable attributes only map IL back to source lines for stack traces;
		/// changing them alters reported line numbers, not behavior.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 138, 66, 132, 131, 133, 195, 137,
			136, 12, 231, 70
		})]
		public static bool[] toPrimitive(Boolean[] array)
		{
			if (array == null)
			{
				return null;
			}
			// An empty input returns null rather than an empty array, so callers must null-check
			// even when they passed a non-null array.
			if (array.Length == 0)
			{
				return null;
			}
			bool[] array2 = new bool[array.Length];
			int num = 0;
			// Every element is unboxed directly, so a null element throws; use the overload taking
			// valueForNull when gaps are possible.
			while (num < array.Length)
			{
				array2[num] = array[num].booleanValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 130, 132, 131, 133, 195, 137,
			136, 13, 231, 70
		})]
		public static byte[] toPrimitive(Byte[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			byte[] array2 = new byte[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].byteValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 97, 68, 132, 131, 133, 195,
			137, 136, 133, 241, 60, 231, 72
		})]
		public static byte[] toPrimitive(Byte[] array, byte valueForNull)
		{
			byte b = valueForNull;
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			byte[] array2 = new byte[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				Byte @byte = array[num];
				// Null elements take valueForNull; e.g. {1, null, 3} with valueForNull 0 gives {1,
				// 0, 3}.
				array2[num] = ((@byte != null) ? @byte.byteValue() : b);
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 98, 132, 131, 133, 195, 137,
			136, 12, 231, 70
		})]
		public static char[] toPrimitive(Character[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			char[] array2 = new char[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].charValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 65, 67, 132, 131, 133, 195,
			137, 136, 133, 240, 60, 231, 72
		})]
		public static char[] toPrimitive(Character[] array, char valueForNull)
		{
			char c = valueForNull;
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			char[] array2 = new char[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				Character character = array[num];
				array2[num] = ((character != null) ? character.charValue() : c);
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 66, 132, 131, 133, 195, 137,
			136, 13, 231, 70
		})]
		public static double[] toPrimitive(Double[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			double[] array2 = new double[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].doubleValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 98, 132, 131, 133, 195, 137,
			136, 133, 242, 60, 231, 72
		})]
		public static double[] toPrimitive(Double[] array, double valueForNull)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			double[] array2 = new double[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				Double @double = array[num];
				array2[num] = ((@double != null) ? @double.doubleValue() : valueForNull);
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 84, 130, 132, 131, 133, 195, 137,
			136, 12, 231, 70
		})]
		public static float[] toPrimitive(Float[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			float[] array2 = new float[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].floatValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 77, 66, 132, 131, 133, 195, 137,
			136, 133, 241, 60, 231, 72
		})]
		public static float[] toPrimitive(Float[] array, float valueForNull)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			float[] array2 = new float[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				Float @float = array[num];
				array2[num] = ((@float != null) ? @float.floatValue() : valueForNull);
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 70, 66, 132, 131, 133, 195, 137,
			136, 12, 231, 70
		})]
		public static int[] toPrimitive(Integer[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			int[] array2 = new int[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].intValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 64, 162, 132, 131, 133, 195, 137,
			136, 133, 240, 60, 231, 72
		})]
		public static int[] toPrimitive(Integer[] array, int valueForNull)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			int[] array2 = new int[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				Integer integer = array[num];
				array2[num] = ((integer != null) ? integer.intValue() : valueForNull);
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 57, 162, 132, 131, 133, 195, 137,
			136, 12, 231, 70
		})]
		public static long[] toPrimitive(Long[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			long[] array2 = new long[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].longValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 50, 130, 132, 131, 133, 195, 137,
			136, 133, 240, 60, 231, 72
		})]
		public static long[] toPrimitive(Long[] array, long valueForNull)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			long[] array2 = new long[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				Long @long = array[num];
				array2[num] = ((@long != null) ? @long.longValue() : valueForNull);
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 43, 130, 132, 131, 133, 195, 137,
			136, 12, 231, 70
		})]
		public static short[] toPrimitive(Short[] array)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			short[] array2 = new short[array.Length];
			int num = 0;
			while (num < array.Length)
			{
				array2[num] = array[num].shortValue();
				num++;
			}
			return array2;
		}

		[LineNumberTable(new byte[]
		{
			159, 36, 97, 67, 132, 131, 133, 195,
			137, 136, 133, 240, 60, 231, 72
		})]
		public static short[] toPrimitive(Short[] array, short valueForNull)
		{
			// The default is widened to int for the conditional and narrowed back on store, so the
			// round trip keeps the original short value.
			int num = (int)valueForNull;
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			short[] array2 = new short[array.Length];
			int num2 = 0;
			while (num2 < array.Length)
			{
				Short @short = array[num2];
				// Both branches are short values, so the narrowing cast cannot lose data.
				array2[num2] = (short)((@short != null) ? @short.shortValue() : num);
				num2++;
			}
			return array2;
		}
	}
}
