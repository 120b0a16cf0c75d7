/*
 * Turns an exception's Java stack trace into text, one frame per line as class(method:line), and
 * offers three views of it: the first line, the first frame whose text contains the
 * "com.lornetro." prefix, and the stack cut after the last such frame. Each public or internal
 * entry point wraps its work in a catch. On failure it returns a formatted message carrying the
 * failure's text and the failure's own stack instead of throwing. All text is built by the private
 * eStack overloads, and the other methods then search it by the position of the prefix and of
 * '\n'.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using Exception = System.Exception;
using Object = java.lang.Object;
using String = java.lang.String;

namespace com.lornetro.tracecli
{
	[Modifiers(Modifiers.Public | Modifiers.Super)]
	public class CtraceBufferUtil : Object
	{
		[LineNumberTable(new byte[]
		{
			159, 119, 98, 104, 132, 169, 159, 0,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string eStackToString(Exception e)
		{
			try
			{
				string value = CtraceBufferUtil.eStack(e);
				if (value == null)
				{
					return CtraceBufferUtil.NO_STACK;
				}
				// Drops every frame after the last "com.lornetro." frame. The frames kept run from
				// the throw point out to the outermost frame of this package.
				return CtraceBufferUtil.cutStackAfterComLornetro(value);
			}
			catch (Exception ex)
			{
				return CtraceBufferUtil.messCantGetStack(ex);
			}
		}

		[LineNumberTable(140)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string getFirstLornetroLineInStack(Exception e)
		{
			return CtraceBufferUtil.getFirstPackageLineInStack(e, CtraceBufferUtil.LORNETRO_CLASSES_PREFIX);
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 162, 104, 132, 137, 106, 101,
			140, 156, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string firstLineOfStackInString(Exception e)
		{
			try
			{
				string stack = CtraceBufferUtil.eStack(e);
				if (stack == null)
				{
					return CtraceBufferUtil.NO_STACK;
				}
				// With no '\n' the stack has a single frame, or is the no-frame text, and is
				// returned whole.
				int lineEnd = String.instancehelper_indexOf(stack, 10);
				if (lineEnd > 0)
				{
					return String.instancehelper_substring(stack, 0, lineEnd);
				}
				return stack;
			}
			catch (Exception ex)
			{
				return CtraceBufferUtil.messCantGetFirstLine(ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 103, 136, 100, 132, 210,
			99, 136, 102, 133, 138, 100, 105, 111,
			106, 111, 106, 111, 106, 170
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string eStack(string aShift, Exception e)
		{
			StringBuilder stringBuilder = new StringBuilder();
			StackTraceElement[] stackTrace = Throwable.instancehelper_getStackTrace(e);
			int frameCount = stackTrace.Length;
			if (frameCount == 0)
			{
				stringBuilder.append("No stack information found");
			}
			else
			{
				// Frames are joined by '\n' with no trailing newline, so the last frame has no
				// line end, and the searches below rely on that. The line number is whatever the
				// frame reports, which Java gives as negative when it is unknown.
				for (int i = 0; i < frameCount; i++)
				{
					StackTraceElement stackTraceElement = stackTrace[i];
					if (i > 0)
					{
						stringBuilder.append('\n');
					}
					if (aShift != null)
					{
						stringBuilder.append(aShift);
					}
					stringBuilder.append(stackTraceElement.getClassName());
					stringBuilder.append('(');
					stringBuilder.append(stackTraceElement.getMethodName());
					stringBuilder.append(':');
					stringBuilder.append(stackTraceElement.getLineNumber());
					stringBuilder.append(')');
				}
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 162, 109, 133, 107, 133, 171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string cutStackAfterComLornetro(string aStatck)
		{
			// lastIndexOf finds the outermost frame in the prefixed package, and the next '\n'
			// after it ends that frame. Example: "com.lornetro.A(f:10)\njava.X(g:5)" gives pos 0,
			// then a newline at 20, keeping "com.lornetro.A(f:10)". When that frame is the last
			// line, no newline follows and the whole stack stays.
			int pos = String.instancehelper_lastIndexOf(aStatck, CtraceBufferUtil.LORNETRO_CLASSES_PREFIX);
			if (pos > -1)
			{
				pos = String.instancehelper_indexOf(aStatck, 10, pos);
				if (pos > 0)
				{
					aStatck = String.instancehelper_substring(aStatck, 0, pos);
				}
			}
			return aStatck;
		}

		[LineNumberTable(80)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string eStack(Exception e)
		{
			return CtraceBufferUtil.eStack(null, e);
		}

		[LineNumberTable(183)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string messCantGetFirstLine(Exception e)
		{
			// The first %s takes the failure's message and the second takes the failure's stack
			// text.
			return String.format(CtraceBufferUtil.MESS_CANT_GET_FLOS, new object[]
			{
				Throwable.instancehelper_getMessage(e),
				CtraceBufferUtil.eStack(e)
			});
		}

		[LineNumberTable(202)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string messCantGetStack(Exception e)
		{
			return String.format(CtraceBufferUtil.MESS_CANT_GET_STACK, new object[]
			{
				Throwable.instancehelper_getMessage(e),
				CtraceBufferUtil.eStack(e)
			});
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 162, 136, 143, 133, 105, 106,
			133, 202, 152, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getFirstPackageLineInStack(Exception e, string aPackagePrefix)
		{
			try
			{
				string stack = CtraceBufferUtil.eStack(e);
				int pos = -1;
				// A null prefix leaves pos at -1, as does a prefix that is not found, and both
				// return the full stack text.
				if (aPackagePrefix != null)
				{
					pos = String.instancehelper_indexOf(stack, aPackagePrefix);
				}
				if (pos > -1)
				{
					// indexOf finds the innermost matching frame; the text is cut at the match and
					// then at that line's end, so a single frame is returned.
					stack = String.instancehelper_substring(stack, pos);
					pos = String.instancehelper_indexOf(stack, 10);
					if (pos > 0)
					{
						stack = String.instancehelper_substring(stack, 0, pos);
					}
				}
				return stack;
			}
			catch (Exception ex)
			{
				return CtraceBufferUtil.messCantGetFirstPackageLine(ex, aPackagePrefix);
			}
		}

		[LineNumberTable(194)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string messCantGetFirstPackageLine(Exception e, string aPackagePrefix)
		{
			// The arguments follow the order of the MESS_CANT_GET_FPLIS placeholders: prefix, then
			// message, then stack.
			object[] formatArgs = new object[3];
			formatArgs[0] = aPackagePrefix;
			formatArgs[1] = Throwable.instancehelper_getMessage(e);
			formatArgs[2] = CtraceBufferUtil.eStack(e);
			return String.format(CtraceBufferUtil.MESS_CANT_GET_FPLIS, formatArgs);
		}

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CtraceBufferUtil()
		{
		}

		/// <summary>
		/// Matched as a substring anywhere in the stack text, not only at the start of a line.
		/// </summary>
		private const string LORNETRO_CLASSES_PREFIX = "com.lornetro.";

		private const string MESS_CANT_GET_FLOS = "Can't get first the first line of the stack ! errot=[%s]\n%s";

		private const string MESS_CANT_GET_FPLIS = "Can't get first the first line of package [%s] in the stack ! errot=[%s]\n%s";

		private const string MESS_CANT_GET_STACK = "Can't get Stack in string ! errot=[%s]\n%s";

		private const string NO_STACK = "no stack available";
	}
}
