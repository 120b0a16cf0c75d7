/*
 * Reports which classes are on the current call stack through a private SecurityManager subclass.
 * That subclass exposes the protected getClassContext through one shared static instance. Every
 * public query first takes a fresh snapshot from getCallers, then picks from it by index, by name
 * prefix, or by trimming to a limit, where -1 means no limit. Entries follow getClassContext's
 * order, most recent frame first, so the viewer and this class come first in each snapshot.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using Object = java.lang.Object;
using Class = java.lang.Class;


namespace com.lornetro.util
{
	[Implements(new string[]
	{

	})]
	public class CCallerContext : Object
	{
		[LineNumberTable(7)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CCallerContext()
		{
		}

		[LineNumberTable(30)]
		static CCallerContext()
		{
			// Created once when the class initializes; getClassContext is protected, so this
			// subclass instance is the only way the static methods can reach it.
			CCallerContext.CONTEXT = new CCallerContext.CContextViewer();
		}

		private static CCallerContext.CContextViewer CONTEXT;

		private const int INTERNAL_CALL_COUNT = 1;


		private const int NOLIMIT = -1;
		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			103,
			100,
			99,
			133,
			113,
			101,
			135
		})]
		[Signature("(Ljava/lang/String;)Ljava/lang/Class<*>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Class getCaller(string aPackageId)
		{
			
			Class[] callers = getCallers();
			int i = 0;
			int count = callers.Length;
			while (i < count)
			{
				// Ordinal prefix match on the fully qualified class name; scanning from index 0
				// returns the innermost matching frame, and null is returned when none matches.
				if (callers[i].getName().StartsWith(aPackageId, StringComparison.Ordinal))
				{
					return callers[i];
				}
				i++;
			}
			return null;
		}

		[LineNumberTable(85)]
		[Signature("()[Ljava/lang/Class<*>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Class[] getCallers()
		{
			
			return CCallerContext.CONTEXT.getContext();
		}

		[LineNumberTable(new byte[]
		{
			159,
			111,
			66,
			103,
			100,
			105,
			99,
			104,
			99,
			133,
			108,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] getCallersNames(int wLimit)
		{
			
			Class[] callers = getCallers();
			int count = callers.Length;
			// Only a non-negative limit trims the result; a limit of zero yields an empty array.
			if (wLimit > -1 && count > wLimit)
			{
				count = wLimit;
			}
			string[] names = new string[count];
			int i = 0;
			while (i < count)
			{
				names[i] = callers[i].getName();
				i++;
			}
			return names;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			103,
			100
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Class getCaller()
		{
			
			Class[] callers = getCallers();
			int count = callers.Length;
			// Picks the second-to-last entry, one frame in from the outermost; with fewer than two
			// entries the index is negative and the array access throws.
			return callers[count - 1 - 1];
		}

		[Signature("(I)Ljava/lang/Class<*>;")]
		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			103,
			100,
			101,
			100
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Class getCaller(int wDeep)
		{
			
			Class[] callers = getCallers();
			int count = callers.Length;
			// Depths past the end clamp to the outermost entry, e.g. five entries and wDeep 9 give
			// index 4; negative depths are not clamped and make the access throw.
			if (wDeep >= count)
			{
				wDeep = count - 1;
			}
			return callers[wDeep];
		}

		[LineNumberTable(new byte[]
		{
			159,
			119,
			130,
			103,
			100,
			101,
			100,
			101,
			99,
			104,
			99,
			133,
			103,
			135
		})]
		[Signature("(I)[Ljava/lang/Class<*>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Class[] getCallers(int wLimit)
		{
			
			Class[] callers = getCallers();
			int count = callers.Length;
			// A negative limit means take every entry; otherwise only the first wLimit entries are
			// copied, e.g. six entries and a limit of 3 give three.
			if (wLimit < 0)
			{
				wLimit = count;
			}
			if (count > wLimit)
			{
				count = wLimit;
			}
			Class[] result = new Class[count];
			int i = 0;
			while (i < count)
			{
				result[i] = callers[i];
				i++;
			}
			return result;
		}

		[LineNumberTable(115)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] getCallersNames()
		{
			
			return CCallerContext.getCallersNames(-1);
		}

		[Implements(new string[]
		{

		})]
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		internal class CContextViewer : SecurityManager
		{
			[LineNumberTable(13)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CContextViewer()
			{
			}

			[LineNumberTable(26)]
			[Signature("()[Ljava/lang/Class<*>;")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual Class[] getContext()
			{
				return getClassContext();
			}
		}
	}
}
