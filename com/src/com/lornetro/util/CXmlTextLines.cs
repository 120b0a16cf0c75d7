/*
 * Holds an XML text and, given a SAX parse error, returns a short excerpt of the line the error
 * points at, for use in messages. The text is split into lines only on first use and then cached.
 * getXmlTag picks a window of about aMaxLen characters around the error column and drops control
 * characters from it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.xml.sax;

namespace com.lornetro.util
{
	[SourceFile("CXDomUtils.java")]
	internal class CXmlTextLines : java.lang.Object
	{
		/// <summary>
		/// Only stores the text; splitting waits for the first call that needs the lines.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			141,
			66,
			233,
			58,
			104,
			232,
			70,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXmlTextLines(string aXmlText) : base()
		{
			this.pTextLines = null;
			this.pXmlText = null;
			this.pXmlText = aXmlText;
		}

		/// <summary>
		/// Returns null when the position is unknown or out of range, when the line is empty, or
		/// when an exception that maps to a Java exception occurs.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			140,
			162,
			131,
			106,
			106,
			123,
			106,
			103,
			105,
			104,
			102,
			104,
			106,
			107,
			106,
			241,
			61,
			233,
			69,
			105,
			102,
			100,
			100,
			100,
			104,
			105,
			105,
			102,
			108,
			132,
			109,
			101,
			107,
			107,
			106,
			231,
			61,
			233,
			69,
			103,
			107,
			100,
			104,
			107,
			107,
			106,
			235,
			61,
			233,
			70,
			137,
			253,
			71,
			3,
			99,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXmlTag(SAXParseException aExcep, int aMaxLen)
		{
			string result = null;
			try
			{
				// SAX line and column numbers are 1-based and -1 when unknown, which makes an
				// index negative and fails the check below.
				int lineIdx = aExcep.getLineNumber() - 1;
				int colIdx = aExcep.getColumnNumber() - 1;
				if (colIdx >= 0 && lineIdx >= 0 && this.getNbLines() > lineIdx)
				{
					string text = this.getTextLines()[lineIdx];
					if (text != null)
					{
						int length = text.Length;
						if (length != 0)
						{
							// A line that already fits is returned whole, minus control characters
							// such as tabs.
							if (length <= aMaxLen)
							{
								java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
								for (int i = 0; i < length; i++)
								{
									char ch = text[i];
									if (!global::java.lang.Character.isISOControl(ch))
									{
										stringBuilder.append(text[i]);
									}
								}
								result = stringBuilder.toString();
							}
							else
							{
								// A longer line gives a window of span characters centered on the
								// column.
								int span = aMaxLen;
								int attempts = 0;
								bool done = false;
								while (!done)
								{
									int from = colIdx - span / 2;
									int to = colIdx + span / 2;
									// Near the start the window is pushed right: column 3 with
									// span 10 gives from -2 and to 8, which becomes from 0 and to
									// 10.
									if (from < 0)
									{
										to = colIdx - from + span / 2;
										from = 0;
									}
									// Near the end the window is cut at the last character instead
									// of shifted left. If the column lies past the end of the
									// line, from exceeds to and the excerpt is empty.
									to = ((to < length) ? to : (length - 1));
									for (int j = from; j <= to; j++)
									{
										// Each control character in the window widens span by one,
										// to make room for the characters that will be dropped.
										if (global::java.lang.Character.isISOControl(text[j]))
										{
											span++;
										}
									}
									attempts++;
									// Stops on the first pass when the window holds no control
									// character, and otherwise after one widened retry.
									if (span == aMaxLen || attempts >= 2)
									{
										done = true;
										java.lang.StringBuilder excerpt = new java.lang.StringBuilder();
										for (int k = from; k <= to; k++)
										{
											char ch = text[k];
											if (!global::java.lang.Character.isISOControl(ch))
											{
												excerpt.append(ch);
											}
										}
										result = excerpt.toString();
									}
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				// Exceptions that map to a Java exception make the method return null; all others
				// propagate.
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				return null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1098)]
		private int getNbLines()
		{
			return this.getTextLines().Length;
		}

		[LineNumberTable(new byte[]
		{
			158,
			123,
			162,
			105,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] getTextLines()
		{
			// Splits lazily and caches the result in pTextLines for later calls.
			if (this.pTextLines == null)
			{
				this.pTextLines = this.tokenize();
			}
			return this.pTextLines;
		}

		[LineNumberTable(new byte[]
		{
			158,
			121,
			130,
			118,
			114,
			114,
			99,
			105,
			111,
			135,
			99,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] tokenize()
		{
			if (this.pXmlText != null && this.pXmlText.Length != 0)
			{
				// Lines end at "\r\n", "\r" or "\n"; blank lines are kept so that an index matches
				// the parser's line number.
				this.pTextLines = this.pXmlText.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			}
			else
			{
				this.pTextLines = new string[0];
			}
			return this.pTextLines;
		}

		/// <summary>
		/// Lines of pXmlText, null until getTextLines first runs.
		/// </summary>
		private string[] pTextLines;

		private string pXmlText;
	}
}
