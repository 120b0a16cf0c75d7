// Stand-in for java.lang.System: clock, properties (the JVM's standard ones filled from the .NET
// environment), standard streams over the console, arraycopy, exit.
using System;
using System.Diagnostics;
using System.IO;

namespace java.lang
{
	public sealed class System : Object
	{
		private static readonly long nanoBase = Stopwatch.GetTimestamp();
		private static java.util.Properties props;
		private static readonly object propsLock = new object();

		public static java.io.PrintStream @out = new java.io.PrintStream(new ikvm.io.OutputStreamWrapper(Console.OpenStandardOutput()), true);
		public static java.io.PrintStream err = new java.io.PrintStream(new ikvm.io.OutputStreamWrapper(Console.OpenStandardError()), true);
		public static java.io.InputStream @in = new ikvm.io.InputStreamWrapper(Console.OpenStandardInput());

		private System()
		{
		}

		public static long currentTimeMillis()
		{
			return (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000L;
		}

		public static long nanoTime()
		{
			long ticks = Stopwatch.GetTimestamp() - nanoBase;
			return (long)(ticks * (1_000_000_000.0 / Stopwatch.Frequency));
		}

		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			if (src == null || dest == null)
			{
				throw new NullPointerException();
			}
			if (!(src is Array s) || !(dest is Array d))
			{
				throw new ArrayStoreException("arraycopy: argument type mismatch");
			}
			if (srcPos < 0 || destPos < 0 || length < 0 || srcPos > s.Length - length || destPos > d.Length - length)
			{
				throw new ArrayIndexOutOfBoundsException("arraycopy: last source index " + (srcPos + length) + " out of bounds");
			}
			Type se = s.GetType().GetElementType(), de = d.GetType().GetElementType();
			if (se.IsPrimitive || de.IsPrimitive)
			{
				if (se != de)
				{
					throw new ArrayStoreException("arraycopy: type mismatch");
				}
				Array.Copy(s, srcPos, d, destPos, length);
				return;
			}
			try
			{
				Array.Copy(s, srcPos, d, destPos, length);
			}
			catch (InvalidCastException)
			{
				throw new ArrayStoreException("arraycopy: element type mismatch");
			}
		}

		public static int identityHashCode(object x)
		{
			return x == null ? 0 : global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(x);
		}

		public static void exit(int status)
		{
			Runtime.getRuntime().exit(status);
		}

		public static void gc()
		{
			GC.Collect();
		}

		public static void runFinalization()
		{
			GC.WaitForPendingFinalizers();
		}

		public static string lineSeparator()
		{
			return Environment.NewLine;
		}

		/// <summary>
		/// A null name reaches Environment.GetEnvironmentVariable, which throws
		/// ArgumentNullException, where Java's getenv throws NullPointerException.
		/// </summary>
		public static string getenv(string name)
		{
			return Environment.GetEnvironmentVariable(name);
		}

		public static java.util.Properties getProperties()
		{
			lock (propsLock)
			{
				if (props == null)
				{
					props = Defaults();
				}
				return props;
			}
		}

		public static void setProperties(java.util.Properties p)
		{
			lock (propsLock)
			{
				props = p ?? Defaults();
			}
		}

		public static string getProperty(string key)
		{
			CheckKey(key);
			return getProperties().getProperty(key);
		}

		public static string getProperty(string key, string def)
		{
			CheckKey(key);
			return getProperties().getProperty(key, def);
		}

		public static string setProperty(string key, string value)
		{
			CheckKey(key);
			return (string)getProperties().setProperty(key, value);
		}

		public static string clearProperty(string key)
		{
			CheckKey(key);
			return (string)getProperties().remove(key);
		}

		private static void CheckKey(string key)
		{
			if (key == null)
			{
				throw new NullPointerException("key can't be null");
			}
			if (key.Length == 0)
			{
				throw new IllegalArgumentException("key can't be empty");
			}
		}

		public static void setOut(java.io.PrintStream stream)
		{
			@out = stream;
		}

		public static void setErr(java.io.PrintStream stream)
		{
			err = stream;
		}

		public static void setIn(java.io.InputStream stream)
		{
			@in = stream;
		}

		private static java.util.Properties Defaults()
		{
			java.util.Properties p = new java.util.Properties();
			bool windows = Path.DirectorySeparatorChar == '\\';
			string osName;
			switch (Environment.OSVersion.Platform)
			{
				case PlatformID.Unix:
					osName = Directory.Exists("/System/Library") ? "Mac OS X" : "Linux";
					break;
				case PlatformID.MacOSX:
					osName = "Mac OS X";
					break;
				default:
					osName = Environment.OSVersion.Version.Major >= 10 ? "Windows 10" : "Windows";
					break;
			}
			string tmp = Path.GetTempPath();
			if (!windows && tmp.Length > 1)
			{
				tmp = tmp.TrimEnd('/');
			}
			p.setProperty("java.version", "1.8.0");
			p.setProperty("java.vendor", "Oracle Corporation");
			p.setProperty("java.vm.name", "IKVM.NET");
			p.setProperty("java.home", AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			// The class path is always empty here, while a JVM reports the path it loads classes
			// from.
			p.setProperty("java.class.path", "");
			p.setProperty("java.io.tmpdir", tmp);
			p.setProperty("os.name", osName);
			// A 64-bit process is always reported as amd64 and any other as x86, even on ARM,
			// where a JVM reports an ARM name.
			p.setProperty("os.arch", Environment.Is64BitProcess ? "amd64" : "x86");
			p.setProperty("os.version", Environment.OSVersion.Version.ToString());
			p.setProperty("file.separator", Path.DirectorySeparatorChar.ToString());
			p.setProperty("path.separator", Path.PathSeparator.ToString());
			p.setProperty("line.separator", Environment.NewLine);
			p.setProperty("user.name", Environment.UserName);
			p.setProperty("user.home", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
			p.setProperty("user.dir", Environment.CurrentDirectory);
			p.setProperty("user.language", global::System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
			string region = global::System.Globalization.CultureInfo.CurrentCulture.Name;
			int dash = region.IndexOf('-');
			p.setProperty("user.country", dash >= 0 ? region.Substring(dash + 1) : "");
			p.setProperty("file.encoding", Charsets.Default.WebName.ToUpperInvariant());
			return p;
		}
	}

	public sealed class Math : Object
	{
		public const double E = global::System.Math.E;
		public const double PI = global::System.Math.PI;
		private static readonly Random generator = new Random();

		private Math()
		{
		}

		public static int abs(int a) => a < 0 ? -a : a;

		public static long abs(long a) => a < 0 ? -a : a;

		public static float abs(float a) => global::System.Math.Abs(a);

		public static double abs(double a) => global::System.Math.Abs(a);

		public static int max(int a, int b) => a >= b ? a : b;

		public static long max(long a, long b) => a >= b ? a : b;

		public static float max(float a, float b) => global::System.Math.Max(a, b);

		public static double max(double a, double b) => global::System.Math.Max(a, b);

		public static int min(int a, int b) => a <= b ? a : b;

		public static long min(long a, long b) => a <= b ? a : b;

		public static float min(float a, float b) => global::System.Math.Min(a, b);

		public static double min(double a, double b) => global::System.Math.Min(a, b);

		public static double pow(double a, double b) => global::System.Math.Pow(a, b);

		public static double sqrt(double a) => global::System.Math.Sqrt(a);

		/// <summary>
		/// A cube root taken through Pow with 1.0/3 can miss exact roots in the last bit, giving
		/// 3.9999999999999996 for 64, where Java's cbrt returns 4.0.
		/// </summary>
		public static double cbrt(double a) => a < 0 ? -global::System.Math.Pow(-a, 1.0 / 3) : global::System.Math.Pow(a, 1.0 / 3);

		public static double floor(double a) => global::System.Math.Floor(a);

		public static double ceil(double a) => global::System.Math.Ceiling(a);

		public static double rint(double a) => global::System.Math.Round(a, MidpointRounding.ToEven);

		/// <summary>
		/// Adding 0.5 before flooring gives 1 for 0.49999999999999994, because the sum rounds to
		/// 1.0, where Java's round gives 0.
		/// </summary>
		public static long round(double a) => double.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2l(global::System.Math.Floor(a + 0.5));

		public static int round(float a) => float.IsNaN(a) ? 0 : IKVM.Runtime.ByteCodeHelper.d2i(global::System.Math.Floor(a + 0.5));

		public static double random()
		{
			lock (generator)
			{
				return generator.NextDouble();
			}
		}

		public static double exp(double a) => global::System.Math.Exp(a);

		public static double log(double a) => global::System.Math.Log(a);

		public static double log10(double a) => global::System.Math.Log10(a);

		public static double sin(double a) => global::System.Math.Sin(a);

		public static double cos(double a) => global::System.Math.Cos(a);

		public static double tan(double a) => global::System.Math.Tan(a);

		public static double atan(double a) => global::System.Math.Atan(a);

		public static double atan2(double y, double x) => global::System.Math.Atan2(y, x);

		public static double signum(double d) => d == 0 || double.IsNaN(d) ? d : global::System.Math.Sign(d);

		public static double toRadians(double angdeg) => angdeg / 180.0 * PI;

		public static double toDegrees(double angrad) => angrad * 180.0 / PI;

		public static int floorDiv(int x, int y)
		{
			// With int.MinValue and -1, x / y throws OverflowException in .NET, where Java's
			// floorDiv returns MIN_VALUE; a zero y throws DivideByZeroException instead of
			// ArithmeticException.
			int r = x / y;
			return (x % y != 0 && ((x ^ y) < 0)) ? r - 1 : r;
		}

		public static int floorMod(int x, int y) => x - floorDiv(x, y) * y;

		public static long floorDiv(long x, long y)
		{
			long r = x / y;
			return (x % y != 0 && ((x ^ y) < 0)) ? r - 1 : r;
		}

		public static long floorMod(long x, long y) => x - floorDiv(x, y) * y;

		public static int addExact(int x, int y)
		{
			try
			{
				return checked(x + y);
			}
			catch (OverflowException)
			{
				throw new ArithmeticException("integer overflow");
			}
		}

		public static long addExact(long x, long y)
		{
			try
			{
				return checked(x + y);
			}
			catch (OverflowException)
			{
				throw new ArithmeticException("long overflow");
			}
		}

		public static int toIntExact(long value)
		{
			if ((int)value != value)
			{
				throw new ArithmeticException("integer overflow");
			}
			return (int)value;
		}
	}

	/// <summary>
	/// Every method forwards to Math, so results lack the bit-for-bit reproducibility that Java's
	/// StrictMath guarantees.
	/// </summary>
	public sealed class StrictMath : Object
	{
		private StrictMath()
		{
		}

		public static int abs(int a) => Math.abs(a);

		public static long abs(long a) => Math.abs(a);

		public static double abs(double a) => Math.abs(a);

		public static int max(int a, int b) => Math.max(a, b);

		public static long max(long a, long b) => Math.max(a, b);

		public static double max(double a, double b) => Math.max(a, b);

		public static int min(int a, int b) => Math.min(a, b);

		public static long min(long a, long b) => Math.min(a, b);

		public static double min(double a, double b) => Math.min(a, b);

		public static double pow(double a, double b) => Math.pow(a, b);

		public static double sqrt(double a) => Math.sqrt(a);

		public static double floor(double a) => Math.floor(a);

		public static double ceil(double a) => Math.ceil(a);

		public static long round(double a) => Math.round(a);

		public static double random() => Math.random();

		public static double log(double a) => Math.log(a);

		public static double exp(double a) => Math.exp(a);
	}
}
