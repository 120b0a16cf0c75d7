/*
 * Keeps a fixed byte buffer as twenty-eight string fragments of dot-separated ".xHH" groups. The
 * static constructor gathers the fragments into a static array when the class is initialized.
 * buildBufferNDCOPMENU then joins that array back into one string in array order, so callers only
 * ever see the joined text.
 */
using System;

using Console = System.Console;
using Environment = System.Environment;
using IKVM.Attributes;
using IKVM.Runtime;
using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
using SpecialNameAttribute = System.Runtime.CompilerServices.SpecialNameAttribute;
using StringBuilder = java.lang.StringBuilder;


namespace com.lornetro.testers.x3.clients
{
	public class CTestNDCOPMENU : java.lang.Object
	{
	  /// <summary>
	  /// Runs once before the class is first used, so BUFFER_NDCOPMENU_TAB is filled before
	  /// buildBufferNDCOPMENU can read it. The fragments are constants, so they already hold their
	  /// values here.
	  /// </summary>
	  [LineNumberTable(61)]
	  static CTestNDCOPMENU()
	  {
		// Array order is the output order. A fragment left out of this list, or listed twice, is
		// missing from or repeated in the built string, even though its constant still exists.
		BUFFER_NDCOPMENU_TAB = new string[]{BUFFER_NDCOPMENU_P01, BUFFER_NDCOPMENU_P02, BUFFER_NDCOPMENU_P03, BUFFER_NDCOPMENU_P04, BUFFER_NDCOPMENU_P05, BUFFER_NDCOPMENU_P06, BUFFER_NDCOPMENU_P07, BUFFER_NDCOPMENU_P08, BUFFER_NDCOPMENU_P09, BUFFER_NDCOPMENU_P10, BUFFER_NDCOPMENU_P11, BUFFER_NDCOPMENU_P12, BUFFER_NDCOPMENU_P13, BUFFER_NDCOPMENU_P14, BUFFER_NDCOPMENU_P15, BUFFER_NDCOPMENU_P16, BUFFER_NDCOPMENU_P17, BUFFER_NDCOPMENU_P18, BUFFER_NDCOPMENU_P19, BUFFER_NDCOPMENU_P20, BUFFER_NDCOPMENU_P21, BUFFER_NDCOPMENU_P22, BUFFER_NDCOPMENU_P23, BUFFER_NDCOPMENU_P24, BUFFER_NDCOPMENU_P25, BUFFER_NDCOPMENU_P26, BUFFER_NDCOPMENU_P27, BUFFER_NDCOPMENU_P28};
	  }

		/// <summary>
		/// Each fragment is a run of groups, each written as a dot, an x and two hex digits. P01
		/// through P27 each hold sixteen groups, which is 64 characters.
		/// </summary>
		internal const string BUFFER_NDCOPMENU_P01 = ".x31.x31.x31.x32.x32.x32.x33.x33.x33.x34.x34.x34.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P02 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P03 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P04 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P05 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P06 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x53.x6F.x70.x68";
		internal const string BUFFER_NDCOPMENU_P07 = ".x69.x61.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P08 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P09 = ".x00.x00.x00.x00.x4C.x69.x63.x65.x6E.x63.x65.x20.x69.x6E.x74.x65";
		internal const string BUFFER_NDCOPMENU_P10 = ".x72.x6E.x65.x20.x41.x64.x6F.x6E.x69.x78.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P11 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x31.x80";
		internal const string BUFFER_NDCOPMENU_P12 = ".x00.x00.x00.x02.x00.x00.x10.x10.x00.x00.x00.x00.x2F.xF2.x17.xC0";
		internal const string BUFFER_NDCOPMENU_P13 = ".x00.x00.x00.x00.xD0.x16.xCD.x9C.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P14 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P15 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P16 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P17 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P18 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P19 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P20 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P21 = ".x00.x00.x00.x00.x4C.x65.x73.x20.x72.x6F.x69.x73.x20.x64.x75.x20";
		internal const string BUFFER_NDCOPMENU_P22 = ".x64.xE9.x76.x65.x6C.x6F.x70.x70.x65.x6D.x65.x6E.x74.x00.x00.x00";
		internal const string BUFFER_NDCOPMENU_P23 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.xAE.x74.x64";
		internal const string BUFFER_NDCOPMENU_P24 = ".x20.x01.x20.x5C.x00.x00.x10.x00.x00.x00.x00.x08.x00.x00.x00.x03";
		internal const string BUFFER_NDCOPMENU_P25 = ".x00.x00.x00.x0B.x00.x00.x00.x01.x00.x00.x00.x00.x00.x02.x3C.x20";
		internal const string BUFFER_NDCOPMENU_P26 = ".x00.x02.x57.x3A.x00.x00.x00.x00.x00.x00.x00.x40.x00.x00.x00.x80";
		internal const string BUFFER_NDCOPMENU_P27 = ".x00.x00.x00.x20.x00.x00.x00.x08.x00.x00.x00.x10.x00.x00.x00.x00";
		/// <summary>
		/// The last fragment holds only twelve groups, so the full buffer is 27 × 16 + 12 = 444
		/// groups, or 1776 characters once joined.
		/// </summary>
		internal const string BUFFER_NDCOPMENU_P28 = ".x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00.x00";

		/// <summary>
		/// The field is not readonly in C#, but only the static constructor assigns it.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static string[] BUFFER_NDCOPMENU_TAB;

		[MethodImpl, SpecialName]
		public static void z()
		{
		}

		[LineNumberTable(3), MethodImpl]
		public CTestNDCOPMENU()
		{
		}

		[LineNumberTable(new byte[]{159, 124, 66, 108, 104, 99, 133, 111, 135}), MethodImpl]
		internal static string buildBufferNDCOPMENU()
		{
		  // 1024 is only the starting capacity. Appending 1776 characters makes the builder grow,
		  // which does not change the result.
		  StringBuilder buffer = new StringBuilder(1024);
		  int n = BUFFER_NDCOPMENU_TAB.Length;
		  // Appends every fragment in index order with no separator, because each fragment already
		  // begins with its own dot.
		  for (int i = 0; i < n; i++)
		  {
				buffer.append(BUFFER_NDCOPMENU_TAB[i]);
		  }
		  // A new string is built on each call, and the array itself is left unchanged.
		  return buffer.toString();
		}
	}
}
