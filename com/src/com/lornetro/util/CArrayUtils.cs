/*
 * Converts arrays of boxed Java wrapper values (Boolean, Byte, Character, Double, Float, Integer,
 * Long, Short) into arrays of the matching primitive type through static overloads of one method.
 * Every overload follows the same path: return null for a null or empty input, allocate a result
 * of the same length, then unbox each element in index order. The Byte, Character, Double, Float,
 * Integer, Long and Short types also have a second overload taking valueForNull, which stands in
 * for null elements instead of unboxing them. The methods share no state, so they can be called in
 * any order.
 */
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
		/// <summary>
		/// The class holds no fields and every method is static, so this constructor has nothing to
		/// set up.
		/// </summary>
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
			// The result has exactly the input's length and slot i always comes from element i, so
			// order is kept; e.g. {true, false, true} gives {true, false, true}.
			bool[] result = new bool[array.Length];
			int i = 0;
			// Every element is unboxed directly, so a null element throws; use the overload taking
			// valueForNull when gaps are possible.
			while (i < array.Length)
			{
				result[i] = array[i].booleanValue();
				i++;
			}
			return result;
		}

		/// <summary>
		/// As in the Boolean overload, every element is unboxed directly with byteValue, so a null
		/// element throws rather than being skipped or replaced.
		/// </summary>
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
			byte[] result = new byte[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				result[i] = array[i].byteValue();
				i++;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 97, 68, 132, 131, 133, 195,
			137, 136, 133, 241, 60, 231, 72
		})]
		public static byte[] toPrimitive(Byte[] array, byte valueForNull)
		{
			// The null and empty checks run before allocation, so for those inputs valueForNull is
			// never consulted and the caller still receives null.
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			byte[] result = new byte[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Byte @byte = array[i];
				// Null elements take valueForNull; e.g. {1, null, 3} with valueForNull 0 gives {1,
				// 0, 3}.
				result[i] = ((@byte != null) ? @byte.byteValue() : valueForNull);
				i++;
			}
			return result;
		}

		/// <summary>
		/// Each Character becomes one char in the result; a null element throws when charValue is
		/// called on it, so use the overload below when nulls may appear.
		/// </summary>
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
			char[] result = new char[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				result[i] = array[i].charValue();
				i++;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 65, 67, 132, 131, 133, 195,
			137, 136, 133, 240, 60, 231, 72
		})]
		public static char[] toPrimitive(Character[] array, char valueForNull)
		{
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			char[] result = new char[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Character character = array[i];
				// Null elements take valueForNull; e.g. {'a', null, 'c'} with valueForNull 'x'
				// gives {'a', 'x', 'c'}.
				result[i] = ((character != null) ? character.charValue() : valueForNull);
				i++;
			}
			return result;
		}

		/// <summary>
		/// Each Double is unboxed with doubleValue, so special values such as NaN and infinities
		/// carry over into the result as they are.
		/// </summary>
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
			double[] result = new double[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				result[i] = array[i].doubleValue();
				i++;
			}
			return result;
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
			double[] result = new double[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Double @double = array[i];
				// valueForNull is stored as given for every null slot; e.g. {1.5, null} with
				// valueForNull 0.0 gives {1.5, 0.0}.
				result[i] = ((@double != null) ? @double.doubleValue() : valueForNull);
				i++;
			}
			return result;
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
			float[] result = new float[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				result[i] = array[i].floatValue();
				i++;
			}
			return result;
		}

		/// <summary>
		/// Same substitution rule as the other valueForNull overloads, applied to float values.
		/// </summary>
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
			float[] result = new float[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Float @float = array[i];
				result[i] = ((@float != null) ? @float.floatValue() : valueForNull);
				i++;
			}
			return result;
		}

		/// <summary>
		/// Each Integer is unboxed with intValue; a null element throws, so input with gaps needs
		/// the overload taking valueForNull.
		/// </summary>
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
			int[] result = new int[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				result[i] = array[i].intValue();
				i++;
			}
			return result;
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
			int[] result = new int[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Integer integer = array[i];
				// Null elements take valueForNull; e.g. {7, null, 9} with valueForNull -1 gives
				// {7, -1, 9}.
				result[i] = ((integer != null) ? integer.intValue() : valueForNull);
				i++;
			}
			return result;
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
			long[] result = new long[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				// Each Long is unboxed with longValue into a long slot, so no narrowing takes
				// place.
				result[i] = array[i].longValue();
				i++;
			}
			return result;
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
			long[] result = new long[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Long @long = array[i];
				// Null elements take valueForNull; e.g. {5, null} with valueForNull 0 gives {5,
				// 0}.
				result[i] = ((@long != null) ? @long.longValue() : valueForNull);
				i++;
			}
			return result;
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
			short[] result = new short[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				// Each Short is unboxed with shortValue; a null element throws here, unlike in the
				// overload that follows.
				result[i] = array[i].shortValue();
				i++;
			}
			return result;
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
			int nullValue = (int)valueForNull;
			// The widened copy is made before the null check but is only read inside the loop, so
			// the early null returns are unaffected.
			if (array == null)
			{
				return null;
			}
			if (array.Length == 0)
			{
				return null;
			}
			short[] result = new short[array.Length];
			int i = 0;
			while (i < array.Length)
			{
				Short @short = array[i];
				// Both branches are short values, so the narrowing cast cannot lose data.
				result[i] = (short)((@short != null) ? @short.shortValue() : nullValue);
				i++;
			}
			return result;
		}
	}
}
