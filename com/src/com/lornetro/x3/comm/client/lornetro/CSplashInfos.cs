/*
 * Reads a fixed-layout byte buffer of identification data and exposes a serial number, client and
 * distributor text, per-type session counts, a portal flag and two day-count dates, both as values
 * and as text descriptions. The constructor's flag picks one of two layouts. In file mode each
 * field is first restored by crypton12 and decodedBlocs, which shuffle, recombine and XOR-mix
 * copies of the bytes. In node mode the text and dates are read straight from the buffer. The data
 * getters recompute from the stored array on every call and work on copies, so the array is never
 * modified and nothing is cached.
 */
using System;

using com.lornetro.tracecli;
using com.lornetro.util;
using java.lang;
using java.text;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro
{
	/// <seealso cref="com.lornetro.util.IDescriber"></seealso>
	/// <seealso cref="com.lornetro.tracecli.ITraceDescriber"></seealso>
	public class CSplashInfos : java.lang.Object, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		/// <summary>
		/// Input buffer as handed to the constructor; every reader copies before transforming, so
		/// its contents stay as given.
		/// </summary>
		internal byte[] pBtyes;
		
		/// <summary>
		/// Style codes passed to DateFormat.getDateInstance by nbDaysToDateInString; DATE_DEFAULT
		/// equals DATE_SHORT, the style used by the parameterless date-string getters.
		/// </summary>
		public const int DATE_DEFAULT = 3;
		public const int DATE_FULL = 0;
		public const int DATE_LONG = 1;
		public const int DATE_MEDIUM = 2;
		public const int DATE_SHORT = 3;
		/// <summary>
		/// Values for the constructor's aFromFile argument, choosing the encoded file layout (true)
		/// or the plain node layout (false).
		/// </summary>
		public const bool FROM_FILE = true;
		public const bool FROM_NODE = false;
		/// <summary>
		/// Column width given to every appendDescr call in addDescrInTB; set to 17 by the static
		/// constructor.
		/// </summary>
		private static Integer LENGTH_OF_ID;
		private const int LENGTH_SERIAL_NUM = 12;
		private const string LIB_CLIENT_NUM = "ClientNum";
		private const string LIB_CLIENT_STR = "ClientString";
		private const string LIB_DISTRI_STR = "DistribString";
		private const string LIB_PORTAL = "portal";
		private const string LIB_SERIAL_NUM = "SerialNum";
		private const string LIB_SESSION_ADAPI = "webservice";
		private const string LIB_SESSION_BATCH = "batch";
		private const string LIB_SESSION_NB = "NbX3SessionOfType";
		private const string LIB_SESSION_PRIMARY = "primairy";
		private const string LIB_SESSION_PRINTER = "printer";
		private const string LIB_SESSION_SECONDARY = "secondary";
		private const string LIB_SESSION_TECH = "technical";
		private const string LIB_SESSION_UNKNOWN = "unknwon session type";
		private const string LIB_VALID_MAX = "X3ValidDateMax";
		private const string LIB_VALID_MIN = "X3ValidDateMin";
		private const int MASK_PORTAL = 1;
		/// <summary>
		/// File layout: 12 serial bytes at 0, four 48-byte blocks of client text (12..203), four of
		/// distributor text (204..395), then one 48-byte block at 396 with dates at bytes 0 and 4,
		/// session counters from byte 8 and flags at byte 44.
		/// </summary>
		private const int OFFSET_BLOC_CLIENT_STRINGS = 12;
		private const int OFFSET_BLOC_DISTRIB_STRING = 204;
		private const int OFFSET_BLOC_METERS_DATE_MAX = 400;
		private const int OFFSET_BLOC_METERS_DATE_MIN = 396;
		private const int OFFSET_BLOC_METERS_FLAGS = 44;
		private const int OFFSET_BLOC_SERIAL_NUM = 0;
		private const int OFFSET_FILE_CLIENT_STRING = 12;
		private const int OFFSET_FILE_DISTRIB_STRING = 204;
		private const int OFFSET_FILE_SESSIONS_DATAS = 396;
		/// <summary>
		/// Session codes 1..6, the range getNbSessionsOfType accepts and sessionTypeToString names.
		/// </summary>
		public const int SESSION_ADAPI = 5;
		public const int SESSION_BATCH = 4;
		public const int SESSION_PRIMARY = 2;
		public const int SESSION_PRINTER = 1;
		public const int SESSION_SECONDARY = 3;
		public const int SESSION_TECH = 6;
		private const int SIZE_OF_BLOC = 48;
		/// <summary>
		/// Slice widths returned by getStringSize when the joined text is split into four entries.
		/// </summary>
		private const int SIZE_OF_FILE_STRING = 48;
		private const int SIZE_OF_NODE_STRING = 40;
		
		private bool pFromFile;
		private ITracer pTracer;
		
		/// <summary>
		/// Appends newline-separated labelled entries: serial, client number, the joined and split
		/// client and distributor strings, and in file mode the six session counts and the portal
		/// flag. Both dates are always written in FULL style beside their raw day counts. Each
		/// getter called here decodes again.
		/// </summary>
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.append('\u000a');
			aTB.appendDescr(LENGTH_OF_ID, LIB_SERIAL_NUM, getSerialNum()).append('\u000a');
			aTB.appendDescr(LENGTH_OF_ID, LIB_CLIENT_NUM, getClientNum()).append('\u000a');
			aTB.appendDescr(LENGTH_OF_ID, LIB_CLIENT_STR, getClientString()).append('\u000a');
			string[] clientStrings = getClientStrings();
			
			for (int idx = 0; idx < 4; ++idx)
			{
				aTB.appendDescr(LENGTH_OF_ID, LIB_CLIENT_STR, java.lang.String.valueOf(idx), clientStrings[idx]).append('\u000a');
			}
			
			aTB.appendDescr(LENGTH_OF_ID, LIB_DISTRI_STR, getDistributorString()).append('\u000a');
			string[] distribStrings = getDistributorStrings();
			
			for (int idx = 0; idx < 4; ++idx)
			{
				aTB.appendDescr(LENGTH_OF_ID, LIB_DISTRI_STR, java.lang.String.valueOf(idx), distribStrings[idx]).append('\u000a');
			}
			
			if (pFromFile)
			{
				for (int type = 1; type <= 6; ++type)
				{
					aTB.appendDescr(LENGTH_OF_ID, LIB_SESSION_NB, sessionTypeToString(type), java.lang.String.valueOf(getNbSessionsOfType(type))).append('\u000a');
				}
				
				aTB.appendDescr(LENGTH_OF_ID, LIB_PORTAL, java.lang.String.valueOf(hasPortalAvailable())).append('\u000a');
			}
			
			aTB.appendDescr(LENGTH_OF_ID, LIB_VALID_MIN, getX3ValidDateMinInString(0), java.lang.String.valueOf(getX3ValidDateMin())).append('\u000a');
			aTB.appendDescr(LENGTH_OF_ID, LIB_VALID_MAX, getX3ValidDateMaxInString(0), java.lang.String.valueOf(getX3ValidDateMax())).append('\u000a');
			return aTB;
		}
		
		/// <summary>
		/// Keeps the array reference; its length decides later whether session counts and dates are
		/// available (at least 444 bytes).
		/// </summary>
		public CSplashInfos(ITracer aTracer, bool aFromFile, byte[] aBtyes)
		{
			pTracer = aTracer;
			pFromFile = aFromFile;
			pBtyes = aBtyes;
		}
		
		/// <summary>
		/// Builds the string form through addDescrInSB, using getLengthOfDescr only as the initial
		/// capacity.
		/// </summary>
		public virtual string toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
		
		
		/// <summary>
		/// Maps a signed byte to 0..255: for -1 (0xFF), i &amp; 0x80 gives 128 and i &amp; 0x7f
		/// gives 127, totalling 255.
		/// </summary>
		private static int unsignedByteToInt(sbyte b)
		{
			int i = b;
			return (i & 0x80) + (i & 0x7f);
		}
		
		
		/// <summary>
		/// Swaps the two hex digits of each of 12 bytes in place, e.g. 0x3A becomes 0xA3; applying
		/// it twice restores the bytes.
		/// </summary>
		private static void chamboule12(byte[] aBuffer, int aOffset)
		{
			for (int i = 0; i < 12; i++)
			{
				int index = unsignedByteToInt((sbyte) aBuffer[aOffset + i]);
				int dataH = index / 16;
				int dataL = index % 16;
				index = dataH + (16 * dataL);
				aBuffer[aOffset + i] = (byte) (index & 0xFF);
			}
		}
		
		/// <summary>
		/// Reads four bytes at aOffset as a big-endian value and splits it into mixed-radix digits
		/// val1..val4 (bases prim1..prim4, least significant first), with quo4 as the remaining
		/// quotient. Depending on how the quotients compare with limits derived from a fixed
		/// constant, it replaces the lowest two, three or four digits d by prim - 1 - d, then
		/// recombines them and writes the same four bytes back big-endian.
		/// </summary>
		private static void crypton4(byte[] code, int aOffset, long prim1, long prim2, long prim3, long prim4)
		{
			// Each byte is widened to 0..255 first, so the value lies in 0..2^32-1 and stays
			// non-negative in the long.
			long index = (unsignedByteTolong((sbyte) code[aOffset + 0]) << 24) + (unsignedByteTolong((sbyte) code[aOffset + 1]) << 16) + (unsignedByteTolong((sbyte) code[aOffset + 2]) << 8) + unsignedByteTolong((sbyte) code[aOffset + 3]);
			
			long val1 = index % prim1;
			long quo1 = index / prim1;
			
			long val2 = quo1 % prim2;
			long quo2 = quo1 / prim2;
			
			long val3 = quo2 % prim3;
			long quo3 = quo2 / prim3;
			
			long val4 = quo3 % prim4;
			long quo4 = quo3 / prim4;
			
			// The two steps give 0xFF01FEFF, which SIGN_CONV then divides by prim1 * prim2.
			long TWO_SQUARE16 = 0xFF01FE;
			TWO_SQUARE16 = (TWO_SQUARE16 * 256) + 0xFF;
			
			long SIGN_CONV = TWO_SQUARE16 / (prim1 * prim2);
			
			// The four-digit case is tested first, then the three-digit and then the two-digit
			// case; if none holds, the digits are left unchanged.
			if (quo4 < SIGN_CONV / (prim3 * prim4))
			{
				val4 = prim4 - 1 - val4;
				val3 = prim3 - 1 - val3;
				val2 = prim2 - 1 - val2;
				val1 = prim1 - 1 - val1;
			}
			else
			{
				if (quo3 < SIGN_CONV / prim3)
				{
					val3 = prim3 - 1 - val3;
					val2 = prim2 - 1 - val2;
					val1 = prim1 - 1 - val1;
				}
				else
				{
					if (quo2 < SIGN_CONV)
					{
						val2 = prim2 - 1 - val2;
						val1 = prim1 - 1 - val1;
					}
				}
			}
			
			// quo4 is the most significant part; the writes below peel bytes off the low end with
			// % 256.
			index = (((((((prim4 * quo4) + val4) * prim3) + val3) * prim2) + val2) * prim1) + val1;
			
			code[aOffset + 3] = (byte) (index % 256 & 0xFF);
			index = index / 256;
			
			code[aOffset + 2] = (byte) (index % 256 & 0xFF);
			index = index / 256;
			
			code[aOffset + 1] = (byte) (index % 256 & 0xFF);
			index = index / 256;
			
			code[aOffset + 0] = (byte) (index % 256 & 0xFF);
		}
		
		/// <summary>
		/// Same mapping as unsignedByteToInt but as a long, so the shift by 24 in crypton4 stays
		/// positive.
		/// </summary>
		private static long unsignedByteTolong(sbyte b)
		{
			int i = b;
			return (i & 0x80) + (i & 0x7f);
		}
		
		
		/// <summary>
		/// Transforms 12 bytes in place: a nibble swap, six crypton4 passes on overlapping
		/// four-byte windows (starts 0, 4, 8, 2, 6, 4), six byte swaps, the same passes in reverse
		/// order, and a final nibble swap.
		/// </summary>
		private static void crypton12(byte[] aBuffer, int aOffset)
		{
			chamboule12(aBuffer, aOffset);
			crypton4(aBuffer, aOffset + 0, 191, 193, 197, 199);
			crypton4(aBuffer, aOffset + 4, 101, 103, 107, 109);
			crypton4(aBuffer, aOffset + 8, 1481, 1483, 17, 19);
			crypton4(aBuffer, aOffset + 2, 4217, 4219, 7, 11);
			crypton4(aBuffer, aOffset + 6, 5, 13, 2741, 2749);
			crypton4(aBuffer, aOffset + 4, 227, 229, 151, 157);
			// The pairs 0/4, 1/11, 2/5, 3/6, 7/8 and 9/10 touch each of the 12 positions exactly
			// once.
			sbyte swapB;
			swapB = (sbyte) aBuffer[aOffset + 0];
			aBuffer[aOffset + 0] = (byte) aBuffer[aOffset + 4];
			aBuffer[aOffset + 4] = (byte) swapB;
			swapB = (sbyte) aBuffer[aOffset + 1];
			aBuffer[aOffset + 1] = (byte) aBuffer[aOffset + 11];
			aBuffer[aOffset + 11] = (byte) swapB;
			swapB = (sbyte) aBuffer[aOffset + 2];
			aBuffer[aOffset + 2] = (byte) aBuffer[aOffset + 5];
			aBuffer[aOffset + 5] = (byte) swapB;
			swapB = (sbyte) aBuffer[aOffset + 3];
			aBuffer[aOffset + 3] = (byte) aBuffer[aOffset + 6];
			aBuffer[aOffset + 6] = (byte) swapB;
			swapB = (sbyte) aBuffer[aOffset + 7];
			aBuffer[aOffset + 7] = (byte) aBuffer[aOffset + 8];
			aBuffer[aOffset + 8] = (byte) swapB;
			swapB = (sbyte) aBuffer[aOffset + 9];
			aBuffer[aOffset + 9] = (byte) aBuffer[aOffset + 10];
			aBuffer[aOffset + 10] = (byte) swapB;
			crypton4(aBuffer, aOffset + 4, 227, 229, 151, 157);
			crypton4(aBuffer, aOffset + 6, 5, 13, 2741, 2749);
			crypton4(aBuffer, aOffset + 2, 4217, 4219, 7, 11);
			crypton4(aBuffer, aOffset + 8, 1481, 1483, 17, 19);
			crypton4(aBuffer, aOffset + 4, 101, 103, 107, 109);
			crypton4(aBuffer, aOffset + 0, 191, 193, 197, 199);
			chamboule12(aBuffer, aOffset);
		}
		
		/// <summary>
		/// Treats the 48 bytes at aOffset as four rows of 12 and, in even columns only, subtracts
		/// each row from the row below it modulo 256. Going bottom-up lets each subtraction use the
		/// row above before that row changes; e.g. column values 5, 7, 10, 10 become 5, 2, 3, 0.
		/// </summary>
		private static void decalageModulo(byte[] aBloc, int aOffset)
		{
			for (int ligne = 2; ligne >= 0; ligne--)
			{
				for (int col = 0; col < 12; col += 2)
				{
					int idx1 = aOffset + (ligne * 12) + col;
					int idx2 = aOffset + ((ligne + 1) * 12) + col;
					aBloc[idx2] = (byte) (((sbyte) aBloc[idx2]) - ((sbyte) aBloc[idx1]));
				}
			}
		}
		
		/// <summary>
		/// Yields one char per byte, so the length always equals aLength; values below 32 become
		/// spaces and the rest keep their code 32..255.
		/// </summary>
		private static string unsignedBytesToString(byte[] aUnsignedBytesBuffer, int aOffset, int aLength)
		{
			char[] chars = new char[aLength];
			
			for (int idx = aOffset; idx < aOffset + aLength; ++idx)
			{
				int c = unsignedByteToInt((sbyte) aUnsignedBytesBuffer[idx]);
				
				if (c < 32)
				{
					chars[idx - aOffset] = ' ';
				}
				else
				{
					chars[idx - aOffset] = (char) c;
				}
			}
			
			return new string(chars);
		}
		
		/// <summary>
		/// File mode runs crypton12 on a 12-byte copy of the buffer start; node mode reads those
		/// bytes directly. Either way the result has 12 characters.
		/// </summary>
		public virtual string getSerialNum()
		{
			if (pFromFile)
			{
				byte[] serialBuffer = new byte[12];
				Array.Copy(pBtyes, 0, serialBuffer, 0, 12);
				crypton12(serialBuffer, 0);
				return unsignedBytesToString(serialBuffer);
			}
			else
			{
				return unsignedBytesToString(pBtyes, 0, 12);
			}
		}
		
		/// <summary>
		/// Characters 6..11 of the 12-character serial number.
		/// </summary>
		public virtual string getClientNum()
		{
			return getSerialNum().Substring(6);
		}
		
		/// <summary>
		/// File mode decodes the four blocks at offset 12 into 192 characters. Node mode joins four
		/// 40-byte slices at 12, 52, 92 and 132, last slice first, into 160 characters. Both
		/// lengths are four times getStringSize, which getClientStrings relies on.
		/// </summary>
		public virtual string getClientString()
		{
			if (pFromFile)
			{
				byte[] clientStringsBuffer = decodedBlocs(pBtyes, 12, 0, 4);
				return unsignedBytesToString(clientStringsBuffer);
			}
			else
			{
				StringBuilder result = new StringBuilder(160);
				
				for (int idx = 3; idx >= 0; --idx)
				{
					int idxOffset = 12 + (idx * 40);
					result.append(unsignedBytesToString(pBtyes, idxOffset, 40));
				}
				
				return result.toString();
			}
		}
		
		/// <summary>
		/// Like getClientString, but from offset 204, and node mode joins the slices at 204, 244,
		/// 284 and 324 in forward order.
		/// </summary>
		public virtual string getDistributorString()
		{
			if (pFromFile)
			{
				byte[] distributorStringsBuffer = decodedBlocs(pBtyes, 204, 0, 4);
				return unsignedBytesToString(distributorStringsBuffer);
			}
			else
			{
				StringBuilder result = new StringBuilder(160);
				
				for (int idx = 0; idx < 4; ++idx)
				{
					int idxOffset = 204 + (idx * 40);
					result.append(unsignedBytesToString(pBtyes, idxOffset, 40));
				}
				
				return result.toString();
			}
		}
		
		/// <summary>
		/// Codes outside 1..6 produce the unknown label followed by a space and the number.
		/// </summary>
		private static string sessionTypeToString(int aType)
		{
			switch (aType)
			{
				
				case 5: 
					return LIB_SESSION_ADAPI;
				
				
				case 4: 
					return LIB_SESSION_BATCH;
				
				
				case 2: 
					return LIB_SESSION_PRIMARY;
				
				
				case 1: 
					return LIB_SESSION_PRINTER;
				
				
				case 3: 
					return LIB_SESSION_SECONDARY;
				
				
				case 6: 
					return LIB_SESSION_TECH;
				
				default: 
					return new StringBuilder().append("unknwon session type ").append(aType).toString();
				
			}
		}
		
		/// <summary>
		/// Returns -1 when the buffer is shorter than 444 bytes or the code is outside 1..6.
		/// Otherwise it returns the counter decoded from the block at 396, in either layout.
		/// </summary>
		public virtual int getNbSessionsOfType(int aType)
		{
			if (!hasBlocOfData())
				return - 1;
			
			if ((aType < 1) || (aType > 6))
				return - 1;
			
			return getMeterOfType(aType);
		}
		
		public virtual string getX3ValidDateMinInString()
		{
			return getX3ValidDateMinInString(3);
		}
		
		/// <summary>
		/// File mode decodes the block at 396 and reads its first four bytes big-endian; node mode
		/// reads the value at 396 through CBytesFacilities.
		/// </summary>
		public virtual int getX3ValidDateMin()
		{
			if (!hasBlocOfData())
				return - 1;
			
			if (pFromFile)
			{
				byte[] metersBuffer = decodedBlocs(pBtyes, 396, 0, 1);
				return unsignedBytesToInt(metersBuffer, 0);
			}
			
			return CBytesFacilities.bytesToInt(pBtyes, 396);
		}
		
		public virtual string getX3ValidDateMaxInString()
		{
			return getX3ValidDateMaxInString(3);
		}
		
		/// <summary>
		/// As getX3ValidDateMin, but from the next four bytes (offset 4 of the decoded block, or
		/// 400 in the buffer).
		/// </summary>
		public virtual int getX3ValidDateMax()
		{
			if (!hasBlocOfData())
				return - 1;
			
			if (pFromFile)
			{
				byte[] metersBuffer = decodedBlocs(pBtyes, 396, 0, 1);
				return unsignedBytesToInt(metersBuffer, 4);
			}
			
			return CBytesFacilities.bytesToInt(pBtyes, 400);
		}
		
		/// <summary>
		/// Tests bit 0 (MASK_PORTAL) of the flags value at offset 44 of the decoded block.
		/// </summary>
		public virtual bool hasPortalAvailable()
		{
			return getFlag(1);
		}
		
		public virtual string[] getClientStrings()
		{
			return splitStringToFourStrings(getClientString(), getStringSize());
		}
		
		public virtual string[] getDistributorStrings()
		{
			return splitStringToFourStrings(getDistributorString(), getStringSize());
		}
		
		public virtual string getX3ValidDateMinInString(int aDateFormat)
		{
			return nbDaysToDateInString(getX3ValidDateMin(), aDateFormat);
		}
		
		public virtual string getX3ValidDateMaxInString(int aDateFormat)
		{
			return nbDaysToDateInString(getX3ValidDateMax(), aDateFormat);
		}
		
		/// <summary>
		/// Copies aNbBloc 48-byte blocks from aOffsetSource and decodes them in four steps. Each
		/// 12-byte row goes through crypton12, each byte is XORed with a source byte, the even
		/// columns of the two halves of the rows are swapped, and each block goes through
		/// decalageModulo. Each step works on the previous step's output, so the order matters.
		/// </summary>
		private static byte[] decodedBlocs(byte[] aSource, int aOffsetSource, int aOffsetSerial, int aNbBloc)
		{
			byte[] buffer = new byte[aNbBloc * 48];
			Array.Copy(aSource, aOffsetSource, buffer, 0, aNbBloc * 48);
			
			for (int i = 0; i < aNbBloc * 4; i++)
			{
				crypton12(buffer, i * 12);
			}
			
			for (int i = 0; i < aNbBloc * 48; i++)
			{
				var b = buffer[i];
				// Byte i is XORed with the untransformed source byte at aOffsetSerial + i % 12, so
				// one 12-byte pattern repeats over every row.
				buffer[i] = (byte)(b ^ aSource[aOffsetSerial + i % 12]);
			}
			
			// With four blocks (16 rows), rows 0..7 trade even-column bytes with rows 8..15; with
			// one block, rows 0 and 1 trade with rows 2 and 3.
			for (int i = 0; i < aNbBloc * 2; i++)
			{
				for (int j = 0; j < 12; j += 2)
				{
					int idx1 = i * 12 + j;
					int idx2 = (i + aNbBloc * 2) * 12 + j;
					sbyte swap = (sbyte) buffer[idx1];
					buffer[idx1] = buffer[idx2];
					buffer[idx2] = (byte) swap;
				}
			}
			
			for (int bloc = 0; bloc < aNbBloc; bloc++)
			{
				decalageModulo(buffer, bloc * 48);
			}
			
			return buffer;
		}
		
		private static string unsignedBytesToString(byte[] aUnsignedBytesBuffer)
		{
			return unsignedBytesToString(aUnsignedBytesBuffer, 0, aUnsignedBytesBuffer.Length);
		}
		
		private int getStringSize()
		{
			return pFromFile ? SIZE_OF_FILE_STRING : SIZE_OF_NODE_STRING;
		}
		
		/// <summary>
		/// Cuts four consecutive slices of aStringSize characters and trims each with
		/// CStringFacilities.stripRightWhiteAndControl. The input needs at least 4 * aStringSize
		/// characters, or Substring throws.
		/// </summary>
		private static string[] splitStringToFourStrings(string aString, int aStringSize)
		{
			string[] result = new string[4];
			
			for (int idx = 0; idx < 4; ++idx)
			{
				int start = idx * aStringSize;
				result[idx] = CStringFacilities.stripRightWhiteAndControl(aString.Substring(start, aStringSize));
			}
			
			return result;
		}
		
		/// <summary>
		/// Counts aNbDays from 31 December 1599 (Java Calendar months start at 0, and field 5 is
		/// the day of month), so 1 gives 1 January 1600; 0 gives an empty string.
		/// </summary>
		private static string nbDaysToDateInString(int aNbDays, int aDateFormat)
		{
			if (aNbDays == 0)
				return "";
			
			Calendar calendar = Calendar.getInstance();
			
			calendar.set(1599, 11, 31);
			calendar.add(5, aNbDays);
			DateFormat df = DateFormat.getDateInstance(aDateFormat);
			return df.format(calendar.getTime());
		}
		
		private int getMeterFlags()
		{
			return getMeter(44);
		}
		
		/// <summary>
		/// Big-endian: the byte at aOffset is most significant, so bytes 00 00 01 02 give 258.
		/// </summary>
		private static int unsignedBytesToInt(byte[] aBuffer, int aOffset)
		{
			int meter = 0;
			
			for (int idx = 0; idx < 4; ++idx)
			{
				meter += unsignedByteToInt((sbyte) aBuffer[aOffset + 3 - idx]) << (idx * 8);
			}
			
			return meter;
		}
		
		/// <summary>
		/// Decodes the single block at 396 on every call, in either layout, then reads the
		/// four-byte value at aMeterOffset.
		/// </summary>
		private int getMeter(int aMeterOffset)
		{
			byte[] meterBuffer = decodedBlocs(pBtyes, 396, 0, 1);
			return unsignedBytesToInt(meterBuffer, aMeterOffset);
		}
		
		/// <summary>
		/// 444 is 396 + 48, the end of the block read by getMeter and the date getters; both
		/// layouts use the same limit.
		/// </summary>
		private bool hasBlocOfData()
		{
			if (pFromFile)
				return pBtyes.Length >= 444;
			else
			{
				return pBtyes.Length >= 444;
			}
		}
		
		private int getMeterOfType(int aMeterIdx)
		{
			// Code 1 reads offset 8, code 6 reads offset 28.
			return getMeter(8 + ((aMeterIdx - 1) * 4));
		}
		
		private bool getFlag(int aFlagMask)
		{
			return (getMeterFlags() & aFlagMask) != 0;
		}
		
		public virtual int getLengthOfDescr()
		{
			return 256;
		}
		
		/// <summary>
		/// Appends serial, client number and the joined client and distributor strings. Only file
		/// mode adds the session counts, both dates in SHORT style with their day counts, and the
		/// portal flag.
		/// </summary>
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_SERIAL_NUM, getSerialNum());
			CStringFacilities.addInStringDescr(aSB, LIB_CLIENT_NUM, getClientNum());
			CStringFacilities.addInStringDescr(aSB, LIB_CLIENT_STR, getClientString());
			CStringFacilities.addInStringDescr(aSB, LIB_DISTRI_STR, getDistributorString());
			
			if (pFromFile)
			{
				for (int type = 1; type <= 6; ++type)
				{
					CStringFacilities.addInStringDescr(aSB, LIB_SESSION_NB, sessionTypeToString(type), java.lang.String.valueOf(getNbSessionsOfType(type)));
				}
				
				CStringFacilities.addInStringDescr(aSB, LIB_VALID_MIN, getX3ValidDateMinInString(), java.lang.String.valueOf(getX3ValidDateMin()));
				CStringFacilities.addInStringDescr(aSB, LIB_VALID_MAX, getX3ValidDateMaxInString(), java.lang.String.valueOf(getX3ValidDateMax()));
				CStringFacilities.addInStringDescr(aSB, LIB_PORTAL, java.lang.String.valueOf(hasPortalAvailable()));
			}
			
			return aSB;
		}
		
		internal virtual ITracer getTracer()
		{
			return pTracer;
		}
		
		static CSplashInfos()
		{
			{
				LENGTH_OF_ID = new Integer(17);
			}
		}
	}
}
