using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using java.lang;

namespace com.lornetro.trace
{
	/// <summary>
	/// Helpers of the trace server: descriptions, paths and texts, and the colours handed out to
	/// the open channels.
	/// </summary>
	public class CTraceUtil : java.lang.Object
	{
		public static readonly string[] MODIFICATIONS = new string[0];

		private static readonly string[] JAVA_INFOS = new string[]
		{
			"java.version", "java.vendor", "java.home", "os.name", "os.version", "os.arch", "user.dir"
		};

		// One owner per colour; the last two (white and black) are kept for the server's own lines.
		private static readonly CTraceSrvCanal[] sColorOwners = new CTraceSrvCanal[CTraceCli.TRACE_WHITE];

		private static int sNextColor = 0;

		public static string padNumString(int aValue, int aLen)
		{
			return CStringFacilities.padNumString(aValue, aLen);
		}

		public static string getClasseName(Class aClass)
		{
			return CStringFacilities.getClasseName(aClass);
		}

		public static StringBuilder addInStringDescr(StringBuilder aSB, string aId, string aValue)
		{
			return CStringFacilities.addInStringDescr(aSB, aId, aValue);
		}

		public static System.Text.StringBuilder addInStringDescr(System.Text.StringBuilder aSB, string aId, string aValue)
		{
			return aSB.Append(' ').Append(aId).Append("=[").Append(aValue ?? "null").Append(']');
		}

		public static System.Text.StringBuilder addInStringDescr(System.Text.StringBuilder aSB, string aId, int aValue)
		{
			return addInStringDescr(aSB, aId, String.valueOf(aValue));
		}

		public static char getSeparator()
		{
			return java.lang.System.getProperty("file.separator")[0];
		}

		public static string getTempPath()
		{
			return COsFacilities.getTempPathWithouSeparatorChar();
		}

		/// <summary>
		/// Gives the channel the first free colour after the last one given, so that channels
		/// opened one after the other get different colours. When all are taken, colours are
		/// shared in turn.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static int assignColor(CTraceSrvCanal aCanal)
		{
			int colorCount = sColorOwners.Length;
			int color = sNextColor;
			for (int i = 0; i < colorCount; i++)
			{
				int candidate = (sNextColor + i) % colorCount;
				if (sColorOwners[candidate] == null)
				{
					color = candidate;
					break;
				}
			}
			sColorOwners[color] = aCanal;
			sNextColor = (color + 1) % colorCount;
			return color;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void freeColor(CTraceSrvCanal aCanal)
		{
			for (int i = 0; i < sColorOwners.Length; i++)
			{
				if (object.ReferenceEquals(sColorOwners[i], aCanal))
				{
					sColorOwners[i] = null;
				}
			}
		}

		public static string formatMess(System.Exception aException, string aMess)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			stringBuilder.append(aMess);
			stringBuilder.append(" [").append(Throwable.instancehelper_toString(aException)).append(']');
			return stringBuilder.toString();
		}

		public static string getVersion()
		{
			return typeof(CTraceUtil).Assembly.GetName().Version.ToString();
		}

		public static string getListJavaInfos()
		{
			StringBuilder stringBuilder = new StringBuilder(512);
			for (int i = 0; i < JAVA_INFOS.Length; i++)
			{
				stringBuilder.append('\n').append('\t').append(JAVA_INFOS[i]);
				stringBuilder.append("=[").append(java.lang.System.getProperty(JAVA_INFOS[i])).append(']');
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// The whole file as a string, or null when it cannot be read.
		/// </summary>
		public static string getFileDataString(string aFilePath)
		{
			try
			{
				return CFileFacilities.getFileDataString(aFilePath);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		public static string stripRightWhiteAndControl(string aString)
		{
			return CStringFacilities.stripRightWhiteAndControl(aString);
		}
	}
}
