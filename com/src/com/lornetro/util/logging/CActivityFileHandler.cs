/*
 * Builds a rotating java.util.logging file handler and, separately, resolves the same pattern into
 * one file path per generation so the handler can report which log files exist. The constructors
 * hand the pattern, limit, count and append flag to the base FileHandler. They then fill pFiles by
 * expanding %t, %h and %g for each generation in turn. An unknown variable, a '%' at the very end
 * of the pattern, or a parent folder that does not exist makes construction throw. After that, the
 * existing-file queries and the describer methods read pFiles and check the disk again on every
 * call.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.util.logging
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public partial class CActivityFileHandler : java.util.logging.FileHandler, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void mv()
		{
		}

		// Java format strings for the exceptions thrown while the pattern is resolved. They are
		// assigned in the constructor before intFiles runs.
		private string MESS_NOT_A_VARID;
		private string MESS_PARENT_DOESNT_EXIST;
		private string MESS_UNABLE_FIND_VARID;
		private int pCount;
		// Resolved file for each generation, indexed by generation number, with pCount slots.
		private CXFileText[] pFiles;
		private string pPattern;
		public const string LABEL_PATTERN = "Pattern";
		public const string LABEL_COUNT = "Count";
		public const string LABEL_EXISTING = "ExistingFileNames";
		// Byte limit that the two-argument constructor passes on.
		private const int LIMIT_STD = 5000000;
		private const string VAR_G = "%g";
		private const string VAR_H = "%h";
		private const string VAR_PREFIX = "%";
		private const string VAR_T = "%t";

		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.lang.Exception" })]
		internal CActivityFileHandler(string aPattern, int aLimit, int aCount) : this(aPattern, aLimit, aCount, true)
		{
		}

		/// <summary>
		/// Rotating handler over aCount generations of at most aLimit bytes; the files of every
		/// generation are worked out from the pattern at once.
		/// </summary>
		[Throws(new string[]{ "java.lang.Exception" })]
		internal CActivityFileHandler(string aPattern, int aLimit, int aCount, bool aAppend) : base(aPattern, aLimit, aCount, aAppend)
		{
			// These assignments run only after base(...) returns. intFiles reads pPattern, pCount,
			// pFiles and the message strings, so all of them must be set before it is called.
			this.MESS_NOT_A_VARID = "[%s] is not a known pattern variable.";
			this.MESS_PARENT_DOESNT_EXIST = "The parent folder [%s] does not exist.";
			this.MESS_UNABLE_FIND_VARID = "No variable id after the '%%' at position [%d] of a pattern of length [%d].";
			this.pPattern = aPattern;
			this.pCount = aCount;
			this.pFiles = new CXFileText[aCount];
			this.intFiles();
		}

		[LineNumberTable(new byte[]
		{
			159,
			89,
			98,
			99,
			138,
			112,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.lang.Exception" })]
		private void intFiles()
		{
			// Resolves generations 0 through pCount-1 in order. The first exception from generate
			// stops the loop and propagates out of the constructor.
			int generation = 0;
			while (true)
			{
				if (generation >= this.pCount)
				{
					break;
				}
				this.pFiles[generation] = this.generate(generation);
				generation++;
			}
		}

		[LineNumberTable(205)]
		internal virtual string getPattern()
		{
			return this.pPattern;
		}

		[LineNumberTable(197)]
		internal virtual int getCount()
		{
			return this.pCount;
		}

		[LineNumberTable(148), MethodImpl(MethodImplOptions.NoInlining)]
		private string dumpExistingFileNames()
		{
			// Starts with room for 32 characters per generation; the builder grows if the names
			// are longer.
			return this.addExistingFileNamesInSB(new java.lang.StringBuilder(32 * this.getCount())).toString();
		}

		[LineNumberTable(114)]
		public virtual int getLengthOfDescr()
		{
			return 256;
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			114,
			114,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Pattern", this.getPattern());
			CStringFacilities.addInStringDescr(aSB, "Count", this.getCount());
			CStringFacilities.addInStringDescr(aSB, "ExistingFileNames", this.dumpExistingFileNames());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			75,
			162,
			141,
			136,
			142,
			127,
			13,
			141,
			127,
			5,
			108,
			178
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.lang.Exception" })]
		private string replacePatternVariables(string aPattern, int aGenerationNum)
		{
			// Each replacement swaps every occurrence of that variable, so the scan restarts from
			// the beginning until no '%' is left. Example: "%h/log%g.txt" for generation 1 with
			// user.home "/home/u" becomes "/home/u/log%g.txt" and then "/home/u/log1.txt".
			int percentPos = aPattern.IndexOf('%');
			while (true)
			{
				if (percentPos <= -1)
				{
					break;
				}
				// A '%' with no character after it is rejected. Example: "app%" has length 4 and
				// percentPos 3; 4 > 3, so the message reports position 4 of a pattern of length 4.
				if (percentPos + 1 > aPattern.Length - 1)
				{
					string message = java.lang.String.format(this.MESS_UNABLE_FIND_VARID, new object[]
					{
						java.lang.Integer.valueOf(percentPos + 1),
						java.lang.Integer.valueOf(aPattern.Length)
					});
					throw new java.lang.Exception(message);
				}
				// The id is '%' plus the next character. For "%%" this gives "%%", which
				// replacePatternVariable rejects as unknown.
				string aPatternVariableId = new java.lang.StringBuilder().append("%").append(aPattern[percentPos + 1]).toString();
				aPattern = this.replacePatternVariable(aPattern, aGenerationNum, aPatternVariableId);
				percentPos = aPattern.IndexOf('%');
			}
			return aPattern;
		}

		[LineNumberTable(new byte[]
		{
			159,
			104,
			66,
			104,
			104,
			137,
			115,
			149
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.lang.StringBuilder addExistingFileNamesInSB(java.lang.StringBuilder aSB)
		{
			java.util.List existingFileNames = this.getExistingFileNames();
			java.util.Iterator iterator = existingFileNames.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				// Commas go only between names, because dumpExistingFileNames always passes in a
				// new, empty builder.
				if (aSB.length() > 0)
				{
					aSB.append(',');
				}
				aSB.append((string)iterator.next());
			}
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			130,
			143,
			104,
			142,
			124,
			173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.lang.Exception" })]
		private CXFileText generate(int aGenerationNum)
		{
			// Only the parent folder has to exist; the log file itself may not have been written
			// yet.
			CXFileText cXFileText = new CXFileText(this.replacePatternVariables(this.getPattern(), aGenerationNum));
			if (!cXFileText.getParentFile().exists())
			{
				string message = java.lang.String.format(this.MESS_PARENT_DOESNT_EXIST, new object[]
				{
					cXFileText.getParent()
				});
				throw new java.io.IOException(message);
			}
			return cXFileText;
		}

		[LineNumberTable(new byte[]
		{
			159,
			97,
			66,
			103,
			99,
			138,
			144,
			154,
			135
		})]
		[Signature("()Ljava/util/List<Lcom/lornetro/util/logging/CActivityFileText;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List getExistingFiles()
		{
			// Builds a new list on each call, in generation order, holding only the files that
			// exist right now. Each wrapper records the file's last-modified time at that moment.
			java.util.ArrayList arrayList = new java.util.ArrayList();
			int generation = 0;
			while (true)
			{
				if (generation >= this.pCount)
				{
					break;
				}
				if (this.pFiles[generation].exists())
				{
					arrayList.add(new CActivityFileText(this.pFiles[generation]));
				}
				generation++;
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159,
			101,
			162,
			103,
			109,
			137,
			154
		})]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List getExistingFileNames()
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			java.util.Iterator iterator = this.getExistingFiles().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				arrayList.add((object)((CActivityFileText)iterator.next()).getName());
			}
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159,
			85,
			98,
			99,
			142,
			108,
			135,
			174,
			142,
			142,
			142,
			202,
			119,
			141
		})]
		[Throws(new string[]{ "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string replacePatternVariable(string aPattern, int aGenerationNum, string aPatternVariableId)
		{
			// %t gives the temp directory, or user.home when that property is unset. %h gives
			// user.home and %g gives the generation number in decimal. Any other id throws.
			string replacement = null;
			if (string.Equals("%t", aPatternVariableId))
			{
				replacement = java.lang.System.getProperty("java.io.tmpdir");
				if (replacement is null)
				{
					replacement = java.lang.System.getProperty("user.home");
				}
			}
			else
			{
				if (string.Equals("%h", aPatternVariableId))
				{
					replacement = java.lang.System.getProperty("user.home");
				}
				else
				{
					if (string.Equals("%g", aPatternVariableId))
					{
						replacement = java.lang.String.valueOf(aGenerationNum);
					}
					else
					{
						string message = java.lang.String.format(this.MESS_NOT_A_VARID, new object[]
						{
							aPatternVariableId
						});
						throw new java.lang.Exception(message);
					}
				}
			}
			// Replaces every occurrence of the id, not just the one the caller found.
			return aPattern.Replace(aPatternVariableId, replacement);
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			130,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]{ "java.lang.Exception" })]
		internal CActivityFileHandler(string aPattern, int aCount) : this(aPattern, 5000000, aCount)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			124,
			115,
			124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Pattern", new string[]
			{
				this.getPattern()
			});
			aTB.appendDescr("Count", this.getCount());
			aTB.appendDescr("ExistingFileNames", new string[]
			{
				this.dumpExistingFileNames()
			});
			return aTB;
		}

		[LineNumberTable(123), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			// Starts the builder at the 256-character capacity from getLengthOfDescr.
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}
	}
}
