/*
 * Converts protocol numbers between an integer form, version times 1000 plus rank, and a five- or
 * six-character text form made of a three-digit version followed by the rank.
 * convertFromProtocolNumSrv parses and checks the text, while convertToProtocolNumSrv builds text
 * from any integer with no range check. Both rely on buildProtocolNumSrv and on splitting the
 * integer by division and remainder by 1000. An instance is created only through
 * newFromProtocolNum, so its number has passed both the text checks and validProtocolNum, and its
 * version and rank are cached when it is built. Conversions are traced at level 9 when the tracer
 * allows that level.
 */
using java.lang;
using ikvm.@internal;
using ikvm.runtime;

namespace com.lornetro.x3.comm.util
{
	public class CCommProtocolNum : Object
	{
		internal const string DOUBLE_ZERO = "00";

		internal const string LIB_METHODGRPN = "getRemoteProtocolNum";

		internal const string LIB_METHODGRPNS = "getRemoteProtocolNumSrv";

		internal const string LIB_NUM = "Num";

		internal const string LIB_NUMS = "NumSrv";

		internal const string LIB_PN = "ProtocolNum";

		internal const string LIB_PNS = "ProtocolNumSrv";

		internal const string LIB_RANK = "Rank";

		internal const string LIB_VERS = "Vers";

		private const string MESS_PREFIX_UCPSBS = "Unable to convert protocol number.";

		/// <summary>
		/// These three versions are the ones extractValidProtocolNumVers accepts; it repeats them
		/// as case labels rather than using these constants.
		/// </summary>
		private const int PROTOCOLNUMVERS_140 = 140;

		private const int PROTOCOLNUMVERS_150 = 150;

		private const int PROTOCOLNUMVERS_160 = 160;

		/// <summary>
		/// The number, its version and its rank are set once in the constructor and are never
		/// changed afterwards.
		/// </summary>
		private int pProtocolNum;

		private com.lornetro.tracecli.ITracer pTracer;

		private int pProtocolNumVers;

		private int pProtocolNumRank;

		/// <summary>
		/// The text passes through convertFromProtocolNumSrv and then through the constructor's
		/// validProtocolNum. A well-formed version 160 text therefore still fails when the object
		/// is built, because its number is above 150068.
		/// </summary>
		public static CCommProtocolNum newFromProtocolNum(com.lornetro.tracecli.ITracer aTracer, string aProtocolNum)
		{
			return new CCommProtocolNum(aTracer, convertFromProtocolNumSrv(aTracer, aProtocolNum));
		}

		public override string toString()
		{
			return String.valueOf(getProtocolNum());
		}

		/// <summary>
		/// Rebuilds the text form from the cached version and rank, so 150068 gives "150" followed
		/// by "00D".
		/// </summary>
		public virtual string getRemoteProtocolNumSrv()
		{
			string protocolNumSrv = buildProtocolNumSrv(getProtocolNumVers(), getProtocolNumRank());
			if (traceDebugOn(pTracer))
			{
				traceGemoteProtocolNumSrv(pTracer, getProtocolNum(), getProtocolNumVers(), getProtocolNumRank(), protocolNumSrv);
			}
			return protocolNumSrv;
		}

		/// <summary>
		/// No validation is done here, so any integer is split by 1000 and formatted as it is.
		/// </summary>
		public static string convertToProtocolNumSrv(com.lornetro.tracecli.ITracer aTracer, int aRemoteProtocolNum)
		{
			int protocolNumVers = extractRemoteProtocolNumVers(aRemoteProtocolNum);
			int protocolNumRank = extractRemoteProtocolNumRank(aRemoteProtocolNum);
			string protocolNumSrv = buildProtocolNumSrv(protocolNumVers, protocolNumRank);
			if (traceDebugOn(aTracer))
			{
				traceGemoteProtocolNumSrv(aTracer, aRemoteProtocolNum, protocolNumVers, protocolNumRank, protocolNumSrv);
			}
			return protocolNumSrv;
		}

		/// <summary>
		/// The version is the integer quotient by 1000, so 150068 matches 150 and does not match
		/// 140.
		/// </summary>
		public static bool isRemoteProtocolVers(int aProtocolNum, int aProtocolVers)
		{
			return extractRemoteProtocolNumVers(aProtocolNum) == aProtocolVers;
		}

		/// <summary>
		/// Example: "15000d" is upper-cased to "15000D"; its version "150" gives 150000, and its
		/// rank "00D" ends in a letter, which gives 68, so the result is 150068.
		/// </summary>
		public static int convertFromProtocolNumSrv(com.lornetro.tracecli.ITracer aTracer, string aProtocolNumSrv)
		{
			try
			{
				if (aProtocolNumSrv == null)
				{
					string nullMessage = String.format("%s The value to be converted is null.", new object[]
					{
						MESS_PREFIX_UCPSBS
					});
					throw new CCommException(CCommException.ERR_ARG_PROTOCOL, nullMessage);
				}
				int length = String.instancehelper_length(aProtocolNumSrv);
				// The first three characters are always the version, so the rank part is two or
				// three characters long.
				if (length < 5 || length > 6)
				{
					string lengthMessage = String.format("%s The length of the value is [%d]. Must be 5 or 6.", new object[]
					{
						MESS_PREFIX_UCPSBS,
						Integer.valueOf(length)
					});
					throw new CCommException(CCommException.ERR_ARG_PROTOCOL, lengthMessage);
				}
				// Upper-casing happens before the rank is parsed, so a letter rank always comes
				// out as a code from 65 to 90.
				aProtocolNumSrv = String.instancehelper_toUpperCase(aProtocolNumSrv);
				for (int i = 0; i < length; i++)
				{
					char c = String.instancehelper_charAt(aProtocolNumSrv, i);
					if (!Character.isLetterOrDigit(c))
					{
						string charMessage = String.format("%s The protocolNum [%s] is not valid, the %dth character [%s] is not a digit or a letter.", new object[]
						{
							MESS_PREFIX_UCPSBS,
							aProtocolNumSrv,
							Integer.valueOf(i + 1),
							String.valueOf(c)
						});
						throw new CCommException(CCommException.ERR_CONFIG, charMessage);
					}
				}
				// Version and rank are checked separately, and each throws its own error, before
				// they are combined.
				int protocolNum = extractValidProtocolNumVers(aProtocolNumSrv) * 1000;
				protocolNum += extractValidProtocolNumRank(aProtocolNumSrv);
				if (traceDebugOn(aTracer))
				{
					traceGetRemoteProtocolNum(aTracer, aProtocolNumSrv, extractRemoteProtocolNumVers(protocolNum), extractRemoteProtocolNumRank(protocolNum), protocolNum);
				}
				return protocolNum;
			}
			catch (CCommException)
			{
				throw;
			}
			catch (System.Exception ex)
			{
				// Errors already of type CCommException are rethrown unchanged just above. Any
				// other exception, such as a parse failure, is wrapped with ERR_ARG_PROTOCOL and
				// the input text.
				string message = String.format("%s The value to be converted is [%s]. %s", new object[]
				{
					MESS_PREFIX_UCPSBS,
					aProtocolNumSrv,
					Throwable.instancehelper_getLocalizedMessage(ex)
				});
				throw new CCommException(CCommException.ERR_ARG_PROTOCOL, ex, message);
			}
		}

		/// <summary>
		/// The character whose code equals the rank. This is the inverse of convertCharToRank, so
		/// 68 and 'D' map to each other.
		/// </summary>
		private static char convertRankToChar(int aRank)
		{
			return (char)aRank;
		}

		/// <summary>
		/// Everything after the three version characters is the rank part.
		/// </summary>
		private static string extractProtocolNumRank(string aProtocolNum)
		{
			return String.instancehelper_substring(aProtocolNum, 3);
		}

		private static int convertCharToRank(char aChar)
		{
			return aChar;
		}

		/// <summary>
		/// The version is the first three characters. All three must be digits, and the parsed
		/// value must be 140, 150 or 160, or a CCommException is thrown.
		/// </summary>
		private static int extractValidProtocolNumVers(string aProtocolNum)
		{
			string versText = extractProtocolNumVers(aProtocolNum);
			int length = String.instancehelper_length(versText);
			for (int i = 0; i < length; i++)
			{
				char c = String.instancehelper_charAt(versText, i);
				if (!Character.isDigit(c))
				{
					string message = String.format("%s The protocolNum [%s] is not valid, the %dth character [%s] is not a digit. The 'version' part is wrong.", new object[]
					{
						"Unable to convert protocol number.",
						aProtocolNum,
						Integer.valueOf(i + 1),
						String.valueOf(c)
					});
					throw new CCommException(CCommException.ERR_CONFIG, message);
				}
			}
			int vers = Integer.parseInt(versText);
			switch (vers)
			{
			case 140:
			case 150:
			case 160:
				return vers;
			default:
			{
				string message = String.format("%s The major version [%d] of the protcolnum [%s] is not valid. Must be 140, 150 ou 160.", new object[]
				{
					"Unable to convert protocol number.",
					Integer.valueOf(vers),
					aProtocolNum
				});
				throw new CCommException(CCommException.ERR_ARG_PROTOCOL, message);
			}
			}
		}

		/// <summary>
		/// A letter in the last position makes the rank that letter's character code, so "00D"
		/// gives 68. The earlier characters are then not checked, beyond the letter-or-digit test
		/// done by the caller.
		/// </summary>
		private static int extractValidProtocolNumRank(string aProtocolNumSrv)
		{
			string rankText = extractProtocolNumRank(aProtocolNumSrv);
			int length = String.instancehelper_length(rankText);
			int lastIndex = length - 1;
			char lastChar = String.instancehelper_charAt(rankText, lastIndex);
			if (Character.isLetter(lastChar))
			{
				return convertCharToRank(lastChar);
			}
			for (int i = 0; i < length; i++)
			{
				char c = String.instancehelper_charAt(rankText, i);
				if (!Character.isDigit(c))
				{
					// The reported position adds 4 so that it counts from the start of the whole
					// text, past the three version characters.
					string message = String.format("%s The protocolNum [%s] is not valid, the %dth character [%s] is not a digit. The 'rank' part is wrong.", new object[]
					{
						"Unable to convert protocol number.",
						aProtocolNumSrv,
						Integer.valueOf(i + 4),
						String.valueOf(c)
					});
					throw new CCommException(CCommException.ERR_CONFIG, message);
				}
			}
			return Integer.parseInt(rankText);
		}

		/// <summary>
		/// Level 9 is the same level passed to trace in both trace helpers.
		/// </summary>
		private static bool traceDebugOn(com.lornetro.tracecli.ITracer aTracer)
		{
			return aTracer.traceLevelFilter(9);
		}

		private static int extractRemoteProtocolNumVers(int aRemoteProtocolNum)
		{
			return aRemoteProtocolNum / 1000;
		}

		private static int extractRemoteProtocolNumRank(int aRemoteProtocolNum)
		{
			return aRemoteProtocolNum % 1000;
		}

		/// <summary>
		/// Takes a buffer from the tracer, fills it with the labelled values, traces it at level 9,
		/// then gives it back to the tracer.
		/// </summary>
		private static void traceGetRemoteProtocolNum(com.lornetro.tracecli.ITracer aTracer, string aNumSrv, int aVers, int aRank, int aProtocolNum)
		{
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("getRemoteProtocolNumSrv");
			cTraceBuffer.appendDescr("NumSrv", new string[]
			{
				aNumSrv
			});
			cTraceBuffer.appendDescr("Vers", aVers);
			cTraceBuffer.appendDescr("Rank", aRank);
			cTraceBuffer.appendDescr("ProtocolNum", aProtocolNum);
			aTracer.trace(ClassLiteral<CCommProtocolNum>.Value, 9, cTraceBuffer);
			aTracer.pushTraceBuffer(cTraceBuffer);
		}

		private static string extractProtocolNumVers(string aProtocolNum)
		{
			return String.instancehelper_substring(aProtocolNum, 0, 3);
		}

		/// <summary>
		/// The version is written through padNum2String with width 3, and the rank is then appended
		/// by appendRankInSB.
		/// </summary>
		private static string buildProtocolNumSrv(int aProtocolNumVers, int aProtocolNumRank)
		{
			java.lang.StringBuilder aSB = new java.lang.StringBuilder();
			appendVersInSB(aSB, aProtocolNumVers);
			appendRankInSB(aSB, aProtocolNumRank);
			return aSB.toString();
		}

		private static void traceGemoteProtocolNumSrv(com.lornetro.tracecli.ITracer aTracer, int aNum, int aVers, int aRank, string aProtocolNumSrv)
		{
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("getRemoteProtocolNumSrv");
			cTraceBuffer.appendDescr("Num", aNum);
			cTraceBuffer.appendDescr("Vers", aVers);
			cTraceBuffer.appendDescr("Rank", aRank);
			cTraceBuffer.appendDescr("ProtocolNumSrv", new string[]
			{
				aProtocolNumSrv
			});
			aTracer.trace(ClassLiteral<CCommProtocolNum>.Value, 9, cTraceBuffer);
			aTracer.pushTraceBuffer(cTraceBuffer);
		}

		private static java.lang.StringBuilder appendVersInSB(java.lang.StringBuilder aSB, int aVers)
		{
			aSB.append(com.lornetro.util.CStringFacilities.padNum2String(String.valueOf(aVers), 3));
			return aSB;
		}

		private static java.lang.StringBuilder appendRankInSB(java.lang.StringBuilder aSB, int aRank)
		{
			// A rank from 65 to 122 is written as "00" followed by the character with that code.
			// Any other rank goes through padNum2String with width 3. For example, rank 5 in
			// 140005 takes the numeric branch.
			if (aRank > 64 && aRank < 123)
			{
				aSB.append("00");
				aSB.append(convertRankToChar(aRank));
			}
			else
			{
				aSB.append(com.lornetro.util.CStringFacilities.padNum2String(String.valueOf(aRank), 3));
			}
			return aSB;
		}

		/// <summary>
		/// Validation runs before the split, so the cached version and rank always come from an
		/// accepted number.
		/// </summary>
		private CCommProtocolNum(com.lornetro.tracecli.ITracer aTracer, int aProtocolNum)
		{
			pTracer = aTracer;
			pProtocolNum = validProtocolNum(aProtocolNum);
			pProtocolNumVers = extractRemoteProtocolNumVers(pProtocolNum);
			pProtocolNumRank = extractRemoteProtocolNumRank(pProtocolNum);
		}

		/// <summary>
		/// The decimal text must be exactly six characters long, and the value must not be above
		/// 150068. So, for example, 140999 and 150067 pass, but 150069 and 160001 fail.
		/// </summary>
		private static int validProtocolNum(int aProtocolNum)
		{
			// 150068 is accepted at once. It is the ceiling used in the later comparison.
			if (150068 == aProtocolNum)
			{
				return aProtocolNum;
			}
			int length = String.instancehelper_length(String.valueOf(aProtocolNum));
			if (length != 6)
			{
				string message = String.format("The protocolNum [%s] is not valid, it must have a 6 digits length.", new object[]
				{
					Integer.valueOf(aProtocolNum)
				});
				throw new CCommException(CCommException.ERR_CONFIG, message);
			}
			if (aProtocolNum > 150068)
			{
				string message = String.format("The protocolNum [%s] is not valid, it's greater than the current protocol [%s] supported by the client.", new object[]
				{
					Integer.valueOf(aProtocolNum),
					Integer.valueOf(150068)
				});
				throw new CCommException(CCommException.ERR_CONFIG, message);
			}
			return aProtocolNum;
		}

		public virtual int getProtocolNumVers()
		{
			return pProtocolNumVers;
		}

		public virtual int getProtocolNumRank()
		{
			return pProtocolNumRank;
		}

		public virtual int getProtocolNum()
		{
			return pProtocolNum;
		}

		/// <summary>
		/// Kept only as a pass-through to convertFromProtocolNumSrv. The method below it does the
		/// same for convertToProtocolNumSrv.
		/// </summary>
		[System.Obsolete]
		public static int getRemoteProtocolNum(com.lornetro.tracecli.ITracer aTracer, string aRemoteProtocolNumSrv)
		{
			return convertFromProtocolNumSrv(aTracer, aRemoteProtocolNumSrv);
		}

		[System.Obsolete]
		public static string getRemoteProtocolNumSrv(com.lornetro.tracecli.ITracer aTracer, int aRemoteProtocolNum)
		{
			return convertToProtocolNumSrv(aTracer, aRemoteProtocolNum);
		}
	}
}
