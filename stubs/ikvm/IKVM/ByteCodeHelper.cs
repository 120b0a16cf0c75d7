// Stand-in for IKVM.Runtime.ByteCodeHelper (helpers that IKVM-compiled code calls): exception mapping
// from .NET exceptions to their Java counterparts, array copies, volatile access and numeric conversions.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace IKVM.Runtime
{
	public static class ByteCodeHelper
	{
		[Flags]
		public enum MapFlags
		{
			None = 0,
			NoRemapping = 1,
			Unused = 2
		}

		private static readonly ConditionalWeakTable<Exception, Exception> mapped = new ConditionalWeakTable<Exception, Exception>();

		public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
		{
			if (x == null)
			{
				return null;
			}
			Exception result = (mode & MapFlags.NoRemapping) != 0 ? x : Map(x);
			return result as T;
		}

		public static T MapException<T>(Exception x, int mode) where T : Exception
		{
			return MapException<T>(x, (MapFlags)mode);
		}

		// Gives the Java exception that stands for x; the same x always gives the same object.
		internal static Exception Map(Exception x)
		{
			if (x == null || x is java.lang.Throwable)
			{
				return x;
			}
			return mapped.GetValue(x, Remap);
		}

		private static Exception Remap(Exception x)
		{
			java.lang.Throwable t = Create(x);
			t.SetOrigin(x);
			return t;
		}

		private static java.lang.Throwable Create(Exception x)
		{
			string msg = x.Message;
			switch (x)
			{
				case NullReferenceException _:
					return new java.lang.NullPointerException();
				case InvalidCastException _:
					return new java.lang.ClassCastException(msg);
				case IndexOutOfRangeException _:
					return new java.lang.ArrayIndexOutOfBoundsException(msg);
				case ArgumentOutOfRangeException _:
					return new java.lang.IndexOutOfBoundsException(msg);
				case ArrayTypeMismatchException _:
					return new java.lang.ArrayStoreException(msg);
				case DivideByZeroException _:
					return new java.lang.ArithmeticException("/ by zero");
				case ArithmeticException _:
					return new java.lang.ArithmeticException(msg);
				case OutOfMemoryException _:
					return new java.lang.OutOfMemoryError(msg);
				case InsufficientExecutionStackException _:
					return new java.lang.StackOverflowError(msg);
				case ThreadInterruptedException _:
					return new java.lang.InterruptedException(msg);
				case FormatException _:
					return new java.lang.NumberFormatException(msg);
				case ArgumentException _:
					return new java.lang.IllegalArgumentException(msg);
				case NotSupportedException _:
					return new java.lang.UnsupportedOperationException(msg);
				case NotImplementedException _:
					return new java.lang.UnsupportedOperationException(msg);
				case global::System.Net.WebException _:
					return Named("java.io.IOException", msg) ?? new java.lang.IllegalStateException(msg);
				case ObjectDisposedException _:
					return Named("java.io.IOException", msg) ?? new java.lang.IllegalStateException(msg);
				case InvalidOperationException _:
					return new java.lang.IllegalStateException(msg);
				case TypeLoadException _:
					return new java.lang.NoClassDefFoundError(msg);
				case MissingMethodException _:
					return new java.lang.NoSuchMethodError(msg);
				case MissingFieldException _:
					return new java.lang.NoSuchFieldError(msg);
				case global::System.Security.SecurityException _:
					return new java.lang.SecurityException(msg);
				case UnauthorizedAccessException _:
					return Named("java.io.IOException", msg) ?? new java.lang.SecurityException(msg);
				case global::System.IO.FileNotFoundException _:
				case global::System.IO.DirectoryNotFoundException _:
					return Named("java.io.FileNotFoundException", msg) ?? Named("java.io.IOException", msg);
				case global::System.IO.EndOfStreamException _:
					return Named("java.io.EOFException", msg) ?? Named("java.io.IOException", msg);
				case global::System.Net.Sockets.SocketException se:
					switch (se.SocketErrorCode)
					{
						case global::System.Net.Sockets.SocketError.TimedOut:
							return Named("java.net.SocketTimeoutException", msg) ?? Named("java.net.SocketException", msg);
						case global::System.Net.Sockets.SocketError.ConnectionRefused:
							return Named("java.net.ConnectException", msg) ?? Named("java.net.SocketException", msg);
						case global::System.Net.Sockets.SocketError.HostNotFound:
						case global::System.Net.Sockets.SocketError.NoData:
							return Named("java.net.UnknownHostException", msg) ?? Named("java.net.SocketException", msg);
					}
					return Named("java.net.SocketException", msg) ?? Named("java.io.IOException", msg);
				case global::System.IO.IOException _:
					return Named("java.io.IOException", msg);
			}
			// A .NET exception that no case above matches becomes a new RuntimeException whose
			// message is the .NET type's full name, then ": " and the message. IKVM leaves such
			// exceptions as they are, and Java code sees them as Throwables under their cli.
			// names.
			return new java.lang.RuntimeException(x.GetType().FullName + (msg != null ? ": " + msg : ""));
		}

		// Makes the Java exception of the given name, when the stand-in holds that class.
		internal static java.lang.Throwable Named(string javaName, string msg)
		{
			Type type = typeof(ByteCodeHelper).Assembly.GetType(javaName, false);
			if (type == null || !typeof(java.lang.Throwable).IsAssignableFrom(type))
			{
				return null;
			}
			try
			{
				return (java.lang.Throwable)Activator.CreateInstance(type, msg);
			}
			catch (MissingMethodException)
			{
				return (java.lang.Throwable)Activator.CreateInstance(type);
			}
		}

		public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle)
		{
			return java.lang.Class.forType(Type.GetTypeFromHandle(handle));
		}

		public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle, int rank)
		{
			Type type = Type.GetTypeFromHandle(handle);
			for (int i = 0; i < rank; i++)
			{
				type = type.MakeArrayType();
			}
			return java.lang.Class.forType(type);
		}

		public static T MakeGenericType<T>(object o)
		{
			return (T)o;
		}

		public static void arraycopy(object src, int srcStart, object dest, int destStart, int len)
		{
			java.lang.System.arraycopy(src, srcStart, dest, destStart, len);
		}

		public static void arraycopy_primitive_1(Array src, int srcStart, Array dest, int destStart, int len)
		{
			CheckCopy(src, srcStart, dest, destStart, len);
			Buffer.BlockCopy(src, srcStart, dest, destStart, len);
		}

		public static void arraycopy_primitive_2(Array src, int srcStart, Array dest, int destStart, int len)
		{
			CheckCopy(src, srcStart, dest, destStart, len);
			Buffer.BlockCopy(src, srcStart << 1, dest, destStart << 1, len << 1);
		}

		public static void arraycopy_primitive_4(Array src, int srcStart, Array dest, int destStart, int len)
		{
			CheckCopy(src, srcStart, dest, destStart, len);
			Buffer.BlockCopy(src, srcStart << 2, dest, destStart << 2, len << 2);
		}

		public static void arraycopy_primitive_8(Array src, int srcStart, Array dest, int destStart, int len)
		{
			CheckCopy(src, srcStart, dest, destStart, len);
			Buffer.BlockCopy(src, srcStart << 3, dest, destStart << 3, len << 3);
		}

		private static void CheckCopy(Array src, int srcStart, Array dest, int destStart, int len)
		{
			if (src == null || dest == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (srcStart < 0 || destStart < 0 || len < 0 || srcStart > src.Length - len || destStart > dest.Length - len)
			{
				throw new java.lang.ArrayIndexOutOfBoundsException();
			}
		}

		public static long VolatileRead(ref long location)
		{
			return Interlocked.Read(ref location);
		}

		public static void VolatileWrite(ref long location, long value)
		{
			Interlocked.Exchange(ref location, value);
		}

		public static double VolatileRead(ref double location)
		{
			return Interlocked.CompareExchange(ref location, 0.0, 0.0);
		}

		public static void VolatileWrite(ref double location, double value)
		{
			Interlocked.Exchange(ref location, value);
		}

		public static int d2i(double d)
		{
			if (d >= int.MinValue && d <= int.MaxValue)
			{
				return (int)d;
			}
			if (double.IsNaN(d))
			{
				return 0;
			}
			return d > 0 ? int.MaxValue : int.MinValue;
		}

		public static long d2l(double d)
		{
			if (d >= long.MinValue && d < long.MaxValue)
			{
				return (long)d;
			}
			if (double.IsNaN(d))
			{
				return 0;
			}
			return d > 0 ? long.MaxValue : long.MinValue;
		}

		public static int f2i(float f)
		{
			return d2i(f);
		}

		public static long f2l(float f)
		{
			return d2l(f);
		}
	}
}
