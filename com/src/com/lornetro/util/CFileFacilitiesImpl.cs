/*
 * Builds file filters from a text specification and provides word-matching rules.
 * CFileFilterImpl's constructor parses the spec in a fixed order: first a '<' date token, then a
 * '>' date token, then what remains as a name.extension pattern, storing each part as a match
 * value plus a kind code. Its accept method then checks a file in the same order (date bounds,
 * extension, base name), counts tested and accepted entries, and reports each result to an
 * optional display. CFileFilter and CFilenameFilter expose that one accept method through the two
 * standard java.io filter interfaces and share its counters. CFindRule tests a single word against
 * a text, and CFindRules wraps a CRules built from a word string.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	/// <summary>
	/// Adds nothing to CFileFilterImpl and uses its accept(File) to satisfy java.io.FileFilter.
	/// </summary>
	[Implements(new string[] {
		"java.io.FileFilter"
	})]
	[SourceFile("CFileFacilities.java")]
	internal class CFileFilter : com.lornetro.util.CFileFilterImpl, java.io.FileFilter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 108, 162, 107
		})]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CFacilitiesException" })]
		internal CFileFilter(string aFileFilter, com.lornetro.util.IFileFilterDisplay aDisplay) : base(aFileFilter, aDisplay)
		{
		}
	}

	/// <summary>
	/// Holds the parsed filter and its counters; a kind field left at NO_TEST disables that part of
	/// the check, so an empty spec accepts every file.
	/// </summary>
	[SourceFile("CFileFacilities.java")]
	internal class CFileFilterImpl : java.lang.Object
	{
		/// <summary>
		/// Pulls the first '&lt;' token out of the spec, stores its date as the upper bound and
		/// returns the spec without the token; for "&lt;D *.log" the date is D and the returned
		/// spec is "*.log".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 58, 98, 106, 101, 131, 107, 133,
			107, 205, 108, 153, 110, 104
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private string setFilterFileDateLess(string aFilter)
		{
			int markPos = java.lang.String.instancehelper_indexOf(aFilter, '<');
			string result;
			if (markPos == -1)
			{
				result = aFilter;
			}
			else
			{
				// Only the first space after the mark is searched for, so the token ends there;
				// with no space, everything after '<' is the date and everything before it is
				// kept.
				int spacePos = java.lang.String.instancehelper_indexOf(aFilter, ' ', markPos);
				string aDate;
				if (spacePos == -1)
				{
					aDate = aFilter.Substring(markPos + 1);
					aFilter = aFilter.Substring(0, markPos);
				}
				else
				{
					aDate = aFilter.Substring(markPos + 1, spacePos - (markPos + 1));
					// Joins the text before the mark with the text after the space, dropping that
					// space too.
					aFilter = java.lang.String.instancehelper_concat(aFilter.Substring(0, markPos), aFilter.Substring(spacePos + 1));
				}
				this.pMatchDateLess = this.extractDate(aDate);
				// Setting the kind code is what makes accept apply this bound; the date alone is
				// ignored.
				this.pMatchDateLessKindTest = 5;
				result = aFilter;
			}
			return result;
		}

		/// <summary>
		/// Mirrors setFilterFileDateLess for the first '&gt;' token, storing a lower bound; it runs
		/// on the spec already stripped of its '&lt;' token.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 53, 162, 106, 101, 131, 107, 133,
			107, 205, 108, 153, 110, 104
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private string setFilterFileDateGreater(string aFilter)
		{
			int markPos = java.lang.String.instancehelper_indexOf(aFilter, '>');
			string result;
			if (markPos == -1)
			{
				result = aFilter;
			}
			else
			{
				int spacePos = java.lang.String.instancehelper_indexOf(aFilter, ' ', markPos);
				string aDate;
				if (spacePos == -1)
				{
					aDate = aFilter.Substring(markPos + 1);
					aFilter = aFilter.Substring(0, markPos);
				}
				else
				{
					aDate = aFilter.Substring(markPos + 1, spacePos - (markPos + 1));
					aFilter = java.lang.String.instancehelper_concat(aFilter.Substring(0, markPos), aFilter.Substring(spacePos + 1));
				}
				this.pMatchDateGreater = this.extractDate(aDate);
				this.pMatchDateGreaterKindTest = 6;
				result = aFilter;
			}
			return result;
		}

		/// <summary>
		/// Splits the remaining pattern at its last dot, so "a.b*.txt" gives name "a.b*" and
		/// extension "txt"; an empty pattern leaves both tests at NO_TEST.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 42, 66, 138, 106, 133, 202, 101,
			111, 178
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private void setFilterFileName(string aFilter)
		{
			if (java.lang.String.instancehelper_length(aFilter) > 0)
			{
				int pieceInInt = java.lang.String.instancehelper_lastIndexOf(aFilter, '.');
				if (pieceInInt == -1)
				{
					this.setFilterName(aFilter);
				}
				else
				{
					// A leading dot, as in ".txt", sets only the extension and leaves the name
					// untested.
					if (pieceInInt > 0)
					{
						this.setFilterName(aFilter.Substring(0, pieceInInt));
					}
					// An empty text after the dot, as with a trailing dot, reaches setFilterExt,
					// whose charAt(0) throws; the constructor turns that into CFacilitiesException
					// 202.
					this.setFilterExt(aFilter.Substring(pieceInInt + 1));
				}
			}
		}

		/// <summary>
		/// Compares with TEST_STARTS or TEST_ENDS as coded; any other kind falls back to an exact,
		/// case-sensitive equality test. TEST_NOT never reaches this method because accept handles
		/// it first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 61, 66, 179, 139, 139
		})]
		private bool doTest(string aName, string aMatch, int aKindtest)
		{
			switch (aKindtest)
			{
			case 1:
				return java.lang.String.instancehelper_startsWith(aName, aMatch);
			case 3:
				return java.lang.String.instancehelper_endsWith(aName, aMatch);
			}
			return java.lang.String.instancehelper_equals(aName, aMatch);
		}

		/// <summary>
		/// Picks a converter by token length: 8 or 10 characters, 14 or 19, or 17 or 23. Any other
		/// length throws, which the constructor reports as CFacilitiesException 202.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 47, 98, 104, 223, 44, 170, 170,
			138
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private long extractDate(string aFilter)
		{
			long result;
			switch (java.lang.String.instancehelper_length(aFilter))
			{
			case 8:
			case 10:
				result = CStringFacilities.stringTimeAAAAmmjjToLong(aFilter);
				break;
			case 14:
			case 19:
				result = CStringFacilities.stringTimeAAAAmmjjhhmmssToLong(aFilter);
				break;
			case 17:
			case 23:
				result = CStringFacilities.stringTimeAAAAmmjjhhmmssmmmToLong(aFilter);
				break;
			default:
				throw new java.lang.Exception("Wrong date format");
			}
			return result;
		}

		/// <summary>
		/// Maps the name pattern to a kind: a leading '!' means the base name must be empty, a
		/// leading '*' means ends-with, a trailing '*' means starts-with, and anything else means
		/// equals; "log*" stores "log" with TEST_STARTS.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 38, 130, 140, 104, 141, 140, 110,
			111, 138, 147, 118, 202, 104, 136
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private void setFilterName(string aName)
		{
			if (java.lang.String.instancehelper_charAt(aName, 0) == '!')
			{
				this.pMatchName = null;
				this.pMatchNameKindTest = 4;
			}
			else
			{
				if (java.lang.String.instancehelper_charAt(aName, 0) == '*')
				{
					this.pMatchName = aName.Substring(1);
					// A lone "*" leaves an empty match and keeps the kind at NO_TEST, so any name
					// passes.
					if (java.lang.String.instancehelper_length(this.pMatchName) > 0)
					{
						this.pMatchNameKindTest = 3;
					}
				}
				else
				{
					// Only one wildcard is honoured, so "*a*" stores "a*" and tests whether names
					// end with that literal text.
					if (java.lang.String.instancehelper_charAt(aName, java.lang.String.instancehelper_length(aName) - 1) == '*')
					{
						this.pMatchName = aName.Substring(0, java.lang.String.instancehelper_length(aName) - 1);
						this.pMatchNameKindTest = 1;
					}
					else
					{
						this.pMatchName = aName;
						this.pMatchNameKindTest = 2;
					}
				}
			}
		}

		/// <summary>
		/// Applies the same pattern rules as setFilterName to the extension; "!" here means the
		/// file name must contain no dot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 32, 162, 140, 104, 141, 140, 110,
			111, 138, 147, 118, 202, 104, 136
		})]
		[ThrowsAttribute(new string[] { "java.lang.Exception" })]
		private void setFilterExt(string aExt)
		{
			if (java.lang.String.instancehelper_charAt(aExt, 0) == '!')
			{
				this.pMatchExt = null;
				this.pMatchExtKindTest = 4;
			}
			else
			{
				if (java.lang.String.instancehelper_charAt(aExt, 0) == '*')
				{
					this.pMatchExt = aExt.Substring(1);
					if (java.lang.String.instancehelper_length(this.pMatchExt) > 0)
					{
						this.pMatchExtKindTest = 3;
					}
				}
				else
				{
					if (java.lang.String.instancehelper_charAt(aExt, java.lang.String.instancehelper_length(aExt) - 1) == '*')
					{
						this.pMatchExt = aExt.Substring(0, java.lang.String.instancehelper_length(aExt) - 1);
						this.pMatchExtKindTest = 1;
					}
					else
					{
						this.pMatchExt = aExt;
						this.pMatchExtKindTest = 2;
					}
				}
			}
		}

		/// <summary>
		/// Parses the spec once; any Java exception from parsing is printed to standard output and
		/// rethrown as CFacilitiesException code 202 with the same message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 91, 162, 233, 51, 104, 136, 104,
			104, 104, 104, 105, 104, 105, 200, 168,
			111, 111, 255, 5, 85, 227, 58, 162,
			145, 183
		})]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CFacilitiesException" })]
		internal CFileFilterImpl(string aFileFilter, com.lornetro.util.IFileFilterDisplay aDisplay)
		{
			this.pDisplay = aDisplay;
			try
			{
				// Each step trims its input because removing a date token can leave spaces at
				// either end.
				aFileFilter = this.setFilterFileDateLess(java.lang.String.instancehelper_trim(aFileFilter));
				aFileFilter = this.setFilterFileDateGreater(java.lang.String.instancehelper_trim(aFileFilter));
				this.setFilterFileName(java.lang.String.instancehelper_trim(aFileFilter));
			}
			catch (global::System.Exception ex)
			{
				// Exceptions that do not map to java.lang.Exception are rethrown unchanged.
				java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				java.lang.System.@out.println(com.lornetro.util.CException.eInString(mappedEx));
				string message = java.lang.Throwable.instancehelper_getMessage(mappedEx);
				throw new com.lornetro.util.CFacilitiesException(202, message);
			}
		}

		/// <summary>
		/// Directories skip every test and are accepted, and they raise pNbAcceptedFiles without
		/// raising pNbFiles, so the accepted count can exceed the file count. Each check runs only
		/// while the file is still accepted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 82, 98, 131, 140, 175, 138, 144,
			135, 138, 144, 135, 104, 106, 138, 170,
			100, 133, 169, 132, 197, 108, 246, 69,
			167, 100, 134, 107, 170, 107, 133, 137,
			255, 16, 75, 227, 60, 163, 195, 100,
			111, 105, 122
		})]
		public virtual bool accept(java.io.File aFile)
		{
			bool accepted = true;
			if (!aFile.isDirectory())
			{
				this.pNbFiles++;
				try
				{
					// Both date bounds are strict: a file modified exactly at a bound is rejected.
					if (this.pMatchDateLessKindTest == 5)
					{
						accepted = (aFile.lastModified() < this.pMatchDateLess);
					}
					if (accepted)
					{
						if (this.pMatchDateGreaterKindTest == 6)
						{
							accepted = (aFile.lastModified() > this.pMatchDateGreater);
						}
						if (accepted)
						{
							string name = aFile.getName();
							// The last dot splits the name, so "a.tar.gz" has extension "gz" and
							// base name "a.tar".
							int dotPos = java.lang.String.instancehelper_lastIndexOf(name, 46);
							bool hasDot = dotPos > -1;
							// With TEST_NOT, names without a dot pass; names with one fail.
							if (this.pMatchExtKindTest == 4)
							{
								if (hasDot)
								{
									accepted = false;
								}
							}
							else
							{
								// Any positive extension test rejects a name with no dot before
								// comparing anything.
								if (this.pMatchExtKindTest != 0)
								{
									if (!hasDot)
									{
										accepted = false;
									}
									else
									{
										string extension = name.Substring(dotPos + 1);
										accepted = this.doTest(extension, this.pMatchExt, this.pMatchExtKindTest);
									}
								}
							}
							if (accepted)
							{
								string baseName;
								if (!hasDot)
								{
									baseName = name;
								}
								else
								{
									baseName = name.Substring(0, dotPos);
								}
								// TEST_NOT on the name accepts only an empty base name, as in
								// ".profile".
								if (this.pMatchNameKindTest == 4)
								{
									if (java.lang.String.instancehelper_length(baseName) > 0)
									{
										accepted = false;
									}
								}
								else
								{
									if (this.pMatchNameKindTest != 0)
									{
										accepted = this.doTest(baseName, this.pMatchName, this.pMatchNameKindTest);
									}
								}
							}
						}
					}
				}
				catch (global::System.Exception ex)
				{
					java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mappedEx == null)
					{
						throw;
					}
					// Any Java exception while testing, for example from lastModified, rejects the
					// file rather than stopping the listing.
					accepted = false;
				}
			}
			// Counters are updated before the display call, so the display receives totals that
			// already include this entry.
			if (accepted)
			{
				this.pNbAcceptedFiles++;
			}
			if (this.pDisplay != null)
			{
				this.pDisplay.displayTestedFile(aFile, accepted, this.pNbFiles, this.pNbAcceptedFiles);
			}
			return accepted;
		}
		/// <summary>
		/// Kind codes stored in the pMatch*KindTest fields; the two date codes only act as
		/// "enabled" flags for their bounds.
		/// </summary>
		private const int NO_TEST = 0;
		private const int TEST_STARTS = 1;
		private const int TEST_EQUALS = 2;
		private const int TEST_ENDS = 3;
		private const int TEST_NOT = 4;
		private const int TEST_DATE_LESS = 5;
		private const int TEST_DATE_GREATER = 6;
		/// <summary>
		/// Running totals shared by every accept call on this instance, including calls made
		/// through CFilenameFilter.
		/// </summary>
		private int pNbFiles = 0;
		private int pNbAcceptedFiles = 0;
		private com.lornetro.util.IFileFilterDisplay pDisplay = null;
		private string pMatchName = null;
		private int pMatchNameKindTest = 0;
		private string pMatchExt = null;
		private int pMatchExtKindTest = 0;
		private long pMatchDateLess = 0L;
		private int pMatchDateLessKindTest = 0;
		private long pMatchDateGreater = 0L;
		private int pMatchDateGreaterKindTest = 0;
	}

	/// <summary>
	/// Adapts the directory-plus-name callback of java.io.FilenameFilter to the File-based accept,
	/// so both filter types share the same tests and counters.
	/// </summary>
	[Implements(new string[] {
		"java.io.FilenameFilter"
	})]
	[SourceFile("CFileFacilities.java")]
	internal class CFilenameFilter : com.lornetro.util.CFileFilterImpl, java.io.FilenameFilter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			158, 114, 98, 139
		})]
		[ThrowsAttribute(new string[] { "com.lornetro.util.CFacilitiesException" })]
		internal CFilenameFilter(string aFileFilter, com.lornetro.util.IFileFilterDisplay aDisplay) : base(aFileFilter, aDisplay)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1146)]
		public virtual bool accept(java.io.File dir, string name)
		{
			// Builds the child File so the date and directory checks in the base accept can query
			// it.
			java.io.File aFile = new java.io.File(dir, name);
			return base.accept(aFile);
		}
	}

	/// <summary>
	/// Holds one search word with its mandatory and case flags; match reports a three-way result
	/// for that word.
	/// </summary>
	[Implements(new string[] {
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CFindRule : com.lornetro.util.CObjectBase, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ho()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 134, 65, 70, 111, 104, 104, 104
		})]
		public CFindRule(com.lornetro.util.CObjectBase aFather, string aWord, bool aMandatory, bool aNoCase) : base(aFather, "RULE")
		{
			this.pWord = aWord;
			this.pMandatory = aMandatory;
			this.pNoCase = aNoCase;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 132, 162, 114, 114, 114
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Word", this.pWord);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Mandatory", this.pMandatory);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "NoCase", this.pNoCase);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 129, 130, 124, 115, 115
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Word", new string[] {
				this.pWord
			});
			aTB.appendDescr("Mandatory", this.pMandatory);
			aTB.appendDescr("NoCase", this.pNoCase);
			return aTB;
		}

		// Returns 1 when the word occurs in the text, 0 when it is absent and optional, and -1
		// when it is absent and mandatory; "Err" against "ERROR" gives 1 only with pNoCase set.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 126, 130, 114, 127, 5, 107
		})]
		internal virtual int match(string aText)
		{
			int result;
			if (java.lang.String.instancehelper_indexOf(aText, this.pWord) > -1)
			{
				result = 1;
			}
			else
			{
				// The exact-case search runs first, so the uppercase comparison is done only when
				// that search fails and pNoCase is set.
				if (this.pNoCase && java.lang.String.instancehelper_indexOf(java.lang.String.instancehelper_toUpperCase(aText), java.lang.String.instancehelper_toUpperCase(this.pWord)) > -1)
				{
					result = 1;
				}
				else
				{
					if (this.pMandatory)
					{
						result = -1;
					}
					else
					{
						result = 0;
					}
				}
			}
			return result;
		}
		private const string ID = "RULE";
		private const string LABEL_WORD = "Word";
		private const string LABEL_MANDATORY = "Mandatory";
		private const string LABEL_NOCASE = "NoCase";
		private string pWord;
		private bool pMandatory;
		private bool pNoCase;
	}

	/// <summary>
	/// Keeps the original word string for description and delegates matching to a CRules built from
	/// it.
	/// </summary>
	[Implements(new string[] {
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public class CFindRules : com.lornetro.util.CObjectBase, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 128, 65, 68, 112, 104, 111
		})]
		public CFindRules(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.IFormatedLog aLogger, string aWords, bool aNoCase) : base(aTracer, aLogger, "RULES")
		{
			this.pWords = aWords;
			// The rules are built once here with this object as their parent, so later changes to
			// pWords would not affect matching.
			this.pRules = new com.lornetro.util.CRules(this, aWords, aNoCase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(97)]
		public virtual bool match(string aText)
		{
			return this.pRules.match(aText);
		}

		// The two-argument form ignores case by default.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 134, 162, 109
		})]
		public CFindRules(com.lornetro.tracecli.ITracer aTracer, string aWords) : this(aTracer, null, aWords, true)
		{
		}

		public CFindRules(com.lornetro.tracecli.ITracer aTracer, string aWords, bool aNoCase) : this(aTracer, null, aWords, aNoCase)
		{
		}

		// Writes the raw word string before the nested rules' own description.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 126, 162, 114, 110
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "Words", this.pWords);
			this.pRules.addDescrInSB(aSB);
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 123, 130, 124, 110
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("Words", new string[] {
				this.pWords
			});
			this.pRules.addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTable(88)]
		public virtual string getWords()
		{
			return this.pWords;
		}

		private const string ID = "RULES";
		private const string LABEL_WORDS = "Words";
		private com.lornetro.util.CRules pRules = null;
		private string pWords = null;
	}
}
