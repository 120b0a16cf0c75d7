/*
 * Reads and writes a text file while detecting, keeping or writing a byte order mark (BOM) that
 * selects the character encoding. Reading sniffs up to four leading bytes through a pushback
 * stream, picks an encoding from any mark found, pushes the non-mark bytes back and wraps the
 * stream in a buffered reader. Writing picks an encoding (explicit, sniffed from the existing
 * file, or the default), writes the matching mark through a separate stream, then opens a buffered
 * writer for the text. Reader and writer fields are shared state that close() releases and resets.
 * readLine and writeLine need an openReadLine or openWrite call first, while the readAll,
 * readLines and writeAll methods open and close by themselves.
 */
using System;
using IKVM.Attributes;

namespace com.lornetro.util
{
	[global::System.Serializable]
	public class CXFileText : CXFile
	{
		public static new void jd()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 5, 130, 103, 135, 109, 100, 142, 104, 110,
			108, 142, 103
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual string readAll()
		{
			// Closing first drops any open reader or writer and the cached encoding, so the mark
			// is sniffed afresh from the start of the file.
			this.close();
			this.initStreamReader();
			string result;
			int num;
			// available() is asked of the pushback stream after sniffing, so it counts the
			// pushed-back bytes plus what the file stream reports; an empty file or a file holding
			// only a mark gives 0 and an empty string.
			if (0 == (num = (int)this.pUnreadStream.available()))
			{
				result = global::java.lang.String.newhelper(string.Empty);
			}
			else
			{
				// The whole remainder is read in one read call into a buffer sized from
				// available().
				byte[] array = new byte[num];
				((global::java.io.FilterInputStream)this.pUnreadStream).read(array);
				this.pUnreadStream.close();
				// Decodes with the sniffed pEncoding; the mark bytes were already consumed, so
				// they do not appear in the result.
				result = global::java.lang.String.newhelper(array, this.pEncoding);
			}
			// close() also clears pEncoding, so getEncoding returns null after this method.
			this.close();
			return result;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 228, 162, 103, 104, 105
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void writeAll(string aString)
		{
			// Opens without append and with no explicit encoding, so the encoding comes from the
			// existing file's mark when pKeepExistingBOM is set, otherwise the default, and a mark
			// for that encoding is written before the text.
			this.openWrite();
			this.write(aString);
			this.close();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 78, 66, 234, 23, 104, 200, 236, 69, 104,
			104, 200, 104, 232, 89
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXFileText(string aFullPath) : base(aFullPath)
		{
			// Every constructor sets the same starting state: nothing open, no current encoding,
			// the default encoding taken from CXOSUtils at construction, and pKeepExistingBOM true
			// so rewriting a file keeps its sniffed encoding.
			this.pBufReader = null;
			this.pBufWriter = null;
			this.pDefaultEncoding = global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding();
			this.pEncoding = null;
			this.pFileReader = null;
			this.pFileWriter = null;
			this.pKeepExistingBOM = true;
			this.pUnreadStream = null;
			global::System.GC.KeepAlive(this);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 229, 98, 103, 104, 105
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void writeAllNoBOM(string aString)
		{
			// Only a UTF-8 mark is suppressed; writeEncoding still writes UTF-16 and UTF-32 marks.
			this.openWriteNoBOM();
			this.write(aString);
			this.close();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 118, 66, 99, 110, 105, 110, 105, 110, 105,
			110, 105, 110, 167, 100, 103, 135
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string readEncoding(byte[] aBuffer, string aDefaultEncoding)
		{
			// Stays null until a mark matches, then is replaced by the default below.
			string encoding = null;
			// UTF-16LE is accepted only when the buffer is shorter than 4 bytes or is not a full
			// UTF-32LE mark; a 2-byte buffer FF FE gives UTF-16LE, while FF FE 00 00 falls through
			// to UTF-32LE.
			if (global::com.lornetro.util.CXFileText.checkBOM(aBuffer, global::com.lornetro.util.CXFileText.BOM_UTF_8))
			{
				encoding = "UTF-8";
			}
			else if (global::com.lornetro.util.CXFileText.checkBOM(aBuffer, global::com.lornetro.util.CXFileText.BOM_UTF_16BE))
			{
				encoding = "UTF-16BE";
			}
			else if (global::com.lornetro.util.CXFileText.checkBOM(aBuffer, global::com.lornetro.util.CXFileText.BOM_UTF_16LE) && (aBuffer.Length < 4 || !global::com.lornetro.util.CXFileText.checkBOM(aBuffer, global::com.lornetro.util.CXFileText.BOM_UTF_32LE)))
			{
				encoding = "UTF-16LE";
			}
			else if (global::com.lornetro.util.CXFileText.checkBOM(aBuffer, global::com.lornetro.util.CXFileText.BOM_UTF_32BE))
			{
				encoding = "UTF-32BE";
			}
			else if (global::com.lornetro.util.CXFileText.checkBOM(aBuffer, global::com.lornetro.util.CXFileText.BOM_UTF_32LE))
			{
				encoding = "UTF-32LE";
			}
			// A null or unmatched buffer falls back to aDefaultEncoding, or to the CXOSUtils
			// default when that is null.
			if (encoding == null)
			{
				encoding = ((aDefaultEncoding == null) ? global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding() : aDefaultEncoding);
			}
			return encoding;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 130, 103, 99, 99, 110, 103
		})]
		private static bool checkBOM(byte[] aBom, byte[] aBomRef)
		{
			// A null buffer or reference counts as no match.
			if (aBom == null || aBomRef == null)
			{
				return default(bool);
			}
			// Counts leading bytes that agree; the match holds only if the whole reference was
			// matched, e.g. EF BB BF 41 against the UTF-8 mark stops with i equal to 3, the
			// reference length.
			int i = 0;
			for (;;)
			{
				if (i >= aBomRef.Length || (int)aBom[i] != (int)aBomRef[i])
				{
					break;
				}
				i++;
			}
			return i == aBomRef.Length;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 104, 129, 67, 99, 103, 103, 131, 100, 146,
			141, 143, 111, 103, 108, 111, 103, 108, 111, 103,
			105, 111, 103, 105, 111, 103, 169, 133, 230, 70,
			227, 71, 102, 255, 4, 71, 103, 103, 8, 109,
			237, 57, 99, 100, 137, 135, 103, 103, 4, 103,
			137
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal static string readEncoding(global::java.io.File aFile, global::java.io.PushbackInputStream aUnreadStream, string aDefaultEncoding, bool aFail)
		{
			global::java.io.PushbackInputStream pushbackInputStream = aUnreadStream;
			// The fallback is fixed here so both the no-mark case and the error path return the
			// same value.
			string defaultEncoding = (aDefaultEncoding == null) ? global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding() : aDefaultEncoding;
			string encoding = null;
			try
			{
				// With no caller stream the method opens its own, sized BOM_SIZE so up to 4 bytes
				// can be pushed back, and closes it in the finally block.
				if (pushbackInputStream == null)
				{
					pushbackInputStream = new global::java.io.PushbackInputStream((global::java.io.InputStream)new global::java.io.FileInputStream(aFile), global::com.lornetro.util.CXFileText.BOM_SIZE);
				}
				byte[] array = new byte[global::com.lornetro.util.CXFileText.BOM_SIZE];
				// Reads up to BOM_SIZE (4) bytes, so short files may fill only part of the array
				// and the rest stays zero; readCount may also be -1 on an empty file.
				int readCount = pushbackInputStream.read(array, 0, array.Length);
				int unreadCount;
				// UTF-8 is tested first because its three-byte mark shares no prefix with the
				// others; UTF-16LE is tested before UTF-32LE, but a full UTF-32LE mark is not
				// taken as UTF-16LE.
				if (global::com.lornetro.util.CXFileText.checkBOM(array, global::com.lornetro.util.CXFileText.BOM_UTF_8))
				{
					encoding = "UTF-8";
					// For a file starting EF BB BF 41 42, readCount is 4 and unreadCount 1, so
					// only the byte after the mark is pushed back.
					unreadCount = readCount - 3;
				}
				else if (global::com.lornetro.util.CXFileText.checkBOM(array, global::com.lornetro.util.CXFileText.BOM_UTF_16BE))
				{
					encoding = "UTF-16BE";
					unreadCount = readCount - 2;
				}
				else if (global::com.lornetro.util.CXFileText.checkBOM(array, global::com.lornetro.util.CXFileText.BOM_UTF_16LE) && (readCount < 4 || !global::com.lornetro.util.CXFileText.checkBOM(array, global::com.lornetro.util.CXFileText.BOM_UTF_32LE)))
				{
					// A file of exactly FF FE reads as FF FE 00 00 with readCount 2; the readCount
					// check makes it UTF-16LE with nothing to push back.
					encoding = "UTF-16LE";
					unreadCount = readCount - 2;
				}
				else if (global::com.lornetro.util.CXFileText.checkBOM(array, global::com.lornetro.util.CXFileText.BOM_UTF_32BE))
				{
					encoding = "UTF-32BE";
					unreadCount = readCount - 4;
				}
				else if (global::com.lornetro.util.CXFileText.checkBOM(array, global::com.lornetro.util.CXFileText.BOM_UTF_32LE))
				{
					encoding = "UTF-32LE";
					unreadCount = readCount - 4;
				}
				else
				{
					// Without a mark every byte read is pushed back; on an empty file readCount is
					// -1 and nothing is pushed back.
					unreadCount = readCount;
				}
				if (encoding == null)
				{
					encoding = defaultEncoding;
				}
				if (0 < unreadCount)
				{
					// Pushes back the tail of the array starting just past the mark, so a caller's
					// stream next yields the first content byte.
					pushbackInputStream.unread(array, readCount - unreadCount, unreadCount);
				}
			}
			catch (global::System.Exception)
			{
				// With aFail false any error, such as a missing file, yields the default encoding
				// instead of propagating.
				if (aFail)
				{
					throw;
				}
				encoding = defaultEncoding;
			}
			finally
			{
				// Only a stream this method created is closed; a caller's stream stays open for
				// reading.
				if (aUnreadStream == null && pushbackInputStream != null)
				{
					pushbackInputStream.close();
				}
			}
			return encoding;
		}

		[LineNumberTable(new byte[]
		{
			159, 83, 130, 234, 41, 104, 200, 236, 69, 104,
			104, 200, 104, 232, 71
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXFileText(global::com.lornetro.util.CXFile aFile) : base((global::java.io.File)aFile)
		{
			this.pBufReader = null;
			this.pBufWriter = null;
			this.pDefaultEncoding = global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding();
			this.pEncoding = null;
			this.pFileReader = null;
			this.pFileWriter = null;
			this.pKeepExistingBOM = true;
			this.pUnreadStream = null;
			global::System.GC.KeepAlive(this);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 80, 98, 235, 30, 104, 200, 236, 69, 104,
			104, 200, 104, 232, 82
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXFileText(global::com.lornetro.util.CXFileDir aParentDir, string aFileName) : base(aParentDir, aFileName)
		{
			this.pBufReader = null;
			this.pBufWriter = null;
			this.pDefaultEncoding = global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding();
			this.pEncoding = null;
			this.pFileReader = null;
			this.pFileWriter = null;
			this.pKeepExistingBOM = true;
			this.pUnreadStream = null;
			global::System.GC.KeepAlive(this);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 76, 66, 235, 15, 104, 200, 236, 69, 104,
			104, 200, 104, 232, 97
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXFileText(string aParentDir, string aFileName) : base(aParentDir, aFileName)
		{
			this.pBufReader = null;
			this.pBufWriter = null;
			this.pDefaultEncoding = global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding();
			this.pEncoding = null;
			this.pFileReader = null;
			this.pFileWriter = null;
			this.pKeepExistingBOM = true;
			this.pUnreadStream = null;
			global::System.GC.KeepAlive(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 60, 162, 105, 111, 105, 143
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getEncoding()
		{
			// While a reader or writer is open the stream's own encoding name is returned, which
			// in Java is the historical name and may be spelled differently from pEncoding (for
			// example "UTF8" rather than "UTF-8").
			if (this.pFileReader != null)
			{
				return this.pFileReader.getEncoding();
			}
			if (this.pFileWriter != null)
			{
				return this.pFileWriter.getEncoding();
			}
			return this.pEncoding;
		}

		[LineNumberTable(324)]
		public virtual string getDefaultEncoding()
		{
			return this.pDefaultEncoding;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 57, 162, 105, 98, 105, 159, 22, 119, 154,
			105, 148, 120, 114
		})]
		protected internal virtual void initStreamReader()
		{
			// Does nothing when a reader is already open, so repeated calls keep the current read
			// position.
			if (this.pFileReader != null)
			{
				return;
			}
			if (!this.canRead())
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				throw new global::java.io.IOException(stringBuilder.append("Can't read file '").append(this.getAbsolutePath()).append("'").toString());
			}
			// Wrapping in a pushback stream of BOM_SIZE lets readEncoding return non-mark bytes to
			// the same stream that is then decoded.
			this.pUnreadStream = new global::java.io.PushbackInputStream((global::java.io.InputStream)this.getInputStream(), global::com.lornetro.util.CXFileText.BOM_SIZE);
			// aFail is true, so read errors during sniffing propagate; the stream is the caller's,
			// so readEncoding leaves it open.
			this.pEncoding = global::com.lornetro.util.CXFileText.readEncoding((global::java.io.File)this, this.pUnreadStream, this.getDefaultEncoding(), true);
			if (this.pEncoding == null)
			{
				// A null encoding falls back to the reader's platform default charset.
				this.pFileReader = new global::java.io.InputStreamReader((global::java.io.InputStream)this.pUnreadStream);
			}
			else
			{
				this.pFileReader = new global::java.io.InputStreamReader((global::java.io.InputStream)this.pUnreadStream, this.pEncoding);
			}
			// pBufReader wraps pFileReader; isOpenReadLine requires both to be set.
			this.pBufReader = new global::java.io.BufferedReader((global::java.io.Reader)this.pFileReader);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 51, 98, 105, 130, 105, 159, 22, 151, 99,
			140, 145, 118, 103, 106, 110, 103, 106, 110, 103,
			106, 152, 103, 103, 152, 103, 167, 131, 100, 159,
			40, 103, 223, 38, 101, 177, 100, 148, 115, 114
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		protected internal virtual void initStreamReaderSVG()
		{
			// Follows the same flow as initStreamReader but tests the marks inline, prints a line
			// to standard output with the result, and falls back to the CXOSUtils default rather
			// than the instance's default encoding.
			if (this.pFileReader != null)
			{
				return;
			}
			if (!this.canRead())
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				throw new global::java.io.IOException(stringBuilder.append("Can't read file '").append(this.getAbsolutePath()).append("'").toString());
			}
			// Sniffing here reads the pushback stream directly, so any read error propagates to
			// the caller.
			this.pUnreadStream = new global::java.io.PushbackInputStream((global::java.io.InputStream)this.getInputStream(), global::com.lornetro.util.CXFileText.BOM_SIZE);
			string encoding = null;
			byte[] array = new byte[global::com.lornetro.util.CXFileText.BOM_SIZE];
			int readCount = this.pUnreadStream.read(array, 0, array.Length);
			int unreadCount;
			// Compares signed byte values; for a file shorter than the tested bytes the unread
			// array entries stay zero.
			if ((sbyte)array[0] == -17 && (sbyte)array[1] == -69 && (sbyte)array[2] == -65)
			{
				encoding = "UTF-8";
				unreadCount = readCount - 3;
			}
			else if ((sbyte)array[0] == -2 && (sbyte)array[1] == -1)
			{
				encoding = "UTF-16BE";
				unreadCount = readCount - 2;
			}
			else if ((sbyte)array[0] == -1 && (sbyte)array[1] == -2)
			{
				encoding = "UTF-16LE";
				unreadCount = readCount - 2;
			}
			else if ((sbyte)array[0] == 0 && (sbyte)array[1] == 0 && (sbyte)array[2] == -2 && (sbyte)array[3] == -1)
			{
				encoding = "UTF-32BE";
				unreadCount = readCount - 4;
			}
			else if ((sbyte)array[0] == -1 && (sbyte)array[1] == -2 && (sbyte)array[2] == 0 && (sbyte)array[3] == 0)
			{
				encoding = "UTF-32LE";
				unreadCount = readCount - 4;
			}
			else
			{
				unreadCount = readCount;
			}
			if (encoding != null)
			{
				global::java.io.PrintStream printStream = global::java.lang.System.@out;
				global::java.lang.StringBuilder foundMessage = new global::java.lang.StringBuilder();
				printStream.println(foundMessage.append("Found BOM ").append(encoding).append(", read=").append(readCount).append(", unread=").append(unreadCount).toString());
			}
			else
			{
				// With no mark the CXOSUtils default is used, so encoding is non-null from here
				// on.
				encoding = global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding();
				global::java.io.PrintStream printStream2 = global::java.lang.System.@out;
				global::java.lang.StringBuilder notFoundMessage = new global::java.lang.StringBuilder();
				printStream2.println(notFoundMessage.append("No BOM found - encoding=").append(encoding).append(", read=").append(readCount).append(", unread=").append(unreadCount).toString());
			}
			// Same pushback rule as readEncoding: with a 3-byte UTF-8 mark and readCount 4,
			// unread(array, 3, 1) returns the first content byte.
			if (0 < unreadCount)
			{
				this.pUnreadStream.unread(array, readCount - unreadCount, unreadCount);
			}
			if (encoding == null)
			{
				this.pFileReader = new global::java.io.InputStreamReader((global::java.io.InputStream)this.pUnreadStream);
			}
			else
			{
				this.pFileReader = new global::java.io.InputStreamReader((global::java.io.InputStream)this.pUnreadStream, encoding);
			}
			this.pBufReader = new global::java.io.BufferedReader((global::java.io.Reader)this.pFileReader);
		}

		[LineNumberTable(422)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isOpen()
		{
			// True while either a reader pair or a writer pair is open.
			return this.isOpenReadLine() || this.isOpenWrite();
		}

		[LineNumberTable(new byte[]
		{
			159, 32, 162, 107
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void openAppend()
		{
			// Append with no explicit encoding: openWrite sniffs an existing file's mark and
			// writes no new mark into it.
			string encoding = null;
			this.openWrite(true, encoding);
		}

		[LineNumberTable(new byte[]
		{
			159, 30, 162, 107
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void openAppend(string aEncoding)
		{
			this.openWrite(true, aEncoding);
		}

		[LineNumberTable(new byte[]
		{
			159, 9, 130, 107
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void openWrite(string aEncoding)
		{
			this.openWrite(false, aEncoding);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 7, 129, 67, 107
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void openWrite(bool aAppend)
		{
			string encoding = null;
			this.openWrite(aAppend, encoding);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 255, 66, 103
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string readAll(string aEncoding)
		{
			this.close();
			// Decodes the raw bytes with the given encoding; no mark sniffing happens on this
			// path.
			return global::java.lang.String.newhelper(this.readAllBytes(), aEncoding);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 253, 98, 113, 143
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual string readLine()
		{
			// Needs a prior openReadLine; returns null at end of file, as BufferedReader does.
			if (this.isOpenReadLine() && base.canRead())
			{
				return this.pBufReader.readLine();
			}
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			throw new global::java.io.IOException(stringBuilder.append("File not opened - Can't read line in file '").append(this.getAbsolutePath()).append("'").toString());
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 250, 162, 103, 103, 131, 116, 109, 105, 100,
			139, 103
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.List readLines()
		{
			// openReadLine closes first, so reading always starts at the beginning of the file.
			this.openReadLine();
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			int eof = 0;
			// Stops at the first null from readLine; an empty file gives an empty list, and line
			// terminators are not included.
			while (this.isOpenReadLine() && base.canRead() && 0 == (long)eof)
			{
				string line = this.pBufReader.readLine();
				eof = ((line == null) ? 1 : 0);
				if (0 == (long)eof)
				{
					arrayList.add(line);
				}
			}
			this.close();
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			158, 245, 98, 104
		})]
		public virtual void setDefaultEncoding(string aEncod)
		{
			// Affects only later sniffing and writing on this instance; files already open keep
			// their encoding.
			this.pDefaultEncoding = aEncod;
		}

		[LineNumberTable(new byte[]
		{
			158, 242, 129, 67, 104
		})]
		public virtual void setKeepExistingBOM(bool aValue)
		{
			// When false, a non-append openWrite with no explicit encoding ignores the existing
			// file's mark and uses the default encoding.
			this.pKeepExistingBOM = aValue;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 234, 130, 111
		})]
		public virtual void write(global::java.lang.StringBuilder aStrBuf)
		{
			this.write(aStrBuf.toString());
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158, 232, 130, 103, 104, 105
		})]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<Ljava/lang/Object;>;)V")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void writeAll(global::java.util.Collection aCol)
		{
			// Each element becomes one line through write(Collection); a null collection writes an
			// empty file, with only a mark if one applies.
			this.openWrite();
			this.write(aCol);
			this.close();
		}

		[LineNumberTable(new byte[]
		{
			158, 217, 98, 111
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void writeLine()
		{
			// Writes only a line separator, since writeLine skips the text when it is null.
			string aString = null;
			this.writeLine(aString);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 212, 98, 111
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void writeLine(global::java.lang.StringBuilder aStrBuf)
		{
			this.writeLine(aStrBuf.toString());
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 167, 103, 117, 117, 125, 125
		})]
		static CXFileText()
		{
			global::com.lornetro.util.CXFile.ix();
			// 4 is the longest mark length, so the pushback buffers and the sniff array cover
			// every mark.
			global::com.lornetro.util.CXFileText.BOM_SIZE = 4;
			global::com.lornetro.util.CXFileText.BOM_UTF_16BE = new byte[]
			{
				0xFE,
				0xFF
			};
			global::com.lornetro.util.CXFileText.BOM_UTF_16LE = new byte[]
			{
				0xFF,
				0xFE
			};
			global::com.lornetro.util.CXFileText.BOM_UTF_32BE = new byte[]
			{
				0,
				0,
				0xFE,
				0xFF
			};
			global::com.lornetro.util.CXFileText.BOM_UTF_32LE = new byte[]
			{
				0xFF,
				0xFE,
				0,
				0
			};
			global::com.lornetro.util.CXFileText.BOM_UTF_8 = new byte[]
			{
				0xEF,
				0xBB,
				0xBF
			};
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 68, 130, 103, 105, 108, 105, 108, 105, 108,
			105, 108, 105, 158, 35, 130, 104, 104, 104, 104,
			104, 104, 104
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void close()
		{
			try
			{
				// Any exception during closing is swallowed so the fields below are always reset.
				base.close();
				if (this.pFileReader != null)
				{
					this.pFileReader.close();
				}
				if (this.pBufReader != null)
				{
					this.pBufReader.close();
				}
				if (this.pUnreadStream != null)
				{
					this.pUnreadStream.close();
				}
				if (this.pFileWriter != null)
				{
					this.pFileWriter.close();
				}
				if (this.pBufWriter != null)
				{
					this.pBufWriter.close();
				}
			}
			catch (global::System.Exception)
			{
			}
			// Clearing all stream fields makes isOpen false and lets the next open start fresh;
			// pEncoding is cleared too.
			this.pFileReader = null;
			this.pBufReader = null;
			this.pUnreadStream = null;
			this.pFileWriter = null;
			this.pBufWriter = null;
			this.pUnreadStream = null;
			this.pEncoding = null;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 21, 161, 67, 108
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void openWrite(bool aAppend, string aEncoding)
		{
			// The three-argument overload with forceNoBOMUtf8 false writes a mark for every
			// Unicode encoding.
			this.openWrite(aAppend, aEncoding, false);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 19, 97, 67, 108
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void openWriteNoBOM(bool aAppend, string aEncoding)
		{
			this.openWrite(aAppend, aEncoding, true);
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 17, 65, 69, 135, 100, 234, 71, 180, 151,
			141, 140, 106, 108, 104, 168, 121, 114
		})]
		public virtual void openWrite(bool aAppend, string aEncoding, bool forceNoBOMUtf8)
		{
			// Closing first ends any read or write in progress before the file is rewritten or
			// appended.
			this.close();
			// Encoding choice: an explicit encoding wins; otherwise an existing file is sniffed
			// when appending or when pKeepExistingBOM is set; otherwise the default encoding is
			// used.
			if (aEncoding != null)
			{
				this.pEncoding = aEncoding;
			}
			else if (this.exists() && (aAppend || this.pKeepExistingBOM))
			{
				// aFail is false, so an unreadable file falls back to the default encoding instead
				// of failing the open.
				this.pEncoding = global::com.lornetro.util.CXFileText.readEncoding((global::java.io.File)this, null, this.getDefaultEncoding(), false);
			}
			else
			{
				this.pEncoding = this.getDefaultEncoding();
			}
			// Cases: existing file without append gets a fresh mark; a missing file is created and
			// gets a mark whether appending or not; an existing file with append gets no mark, so
			// text follows its current content.
			if (this.exists() && !aAppend)
			{
				this.writeEncoding(forceNoBOMUtf8);
			}
			else if (!this.exists() || !aAppend)
			{
				this.createNewFile();
				this.writeEncoding(forceNoBOMUtf8);
			}
			// The writer stream is requested with true, after writeEncoding has used its own
			// stream with false, so the text follows any mark just written.
			this.pFileWriter = new global::java.io.OutputStreamWriter((global::java.io.OutputStream)this.getOutputStream(true), this.pEncoding);
			this.pBufWriter = new global::java.io.BufferedWriter((global::java.io.Writer)this.pFileWriter);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 224, 65, 67, 99, 123, 101, 115, 103, 115,
			105, 115, 105, 115, 105, 115, 103, 241, 69, 105,
			103, 104, 103, 105
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void writeEncoding(bool forceNoBOMUtf8)
		{
			// Starts as the caller's flag and is narrowed below so it only applies to UTF-8.
			int skipMark = forceNoBOMUtf8 ? 1 : 0;
			byte[] bom = null;
			// ISO-8859-1 and a null encoding get no mark; unknown encoding names also leave bom
			// null.
			if (this.pEncoding == null || this.pEncoding.Equals("ISO-8859-1"))
			{
				bom = null;
			}
			else if (this.pEncoding.Equals("UTF-8"))
			{
				bom = global::com.lornetro.util.CXFileText.BOM_UTF_8;
			}
			if (this.pEncoding.Equals("UTF-16BE"))
			{
				bom = global::com.lornetro.util.CXFileText.BOM_UTF_16BE;
			}
			else if (this.pEncoding.Equals("UTF-16LE"))
			{
				bom = global::com.lornetro.util.CXFileText.BOM_UTF_16LE;
			}
			else if (this.pEncoding.Equals("UTF-32BE"))
			{
				bom = global::com.lornetro.util.CXFileText.BOM_UTF_32BE;
			}
			else if (this.pEncoding.Equals("UTF-32LE"))
			{
				bom = global::com.lornetro.util.CXFileText.BOM_UTF_32LE;
			}
			// With forceNoBOMUtf8 true and encoding "UTF-8", skipMark stays 1 and no mark is
			// written; with "UTF-16LE" it becomes 0 and FF FE is written.
			skipMark = ((0 != (long)skipMark && bom == global::com.lornetro.util.CXFileText.BOM_UTF_8) ? 1 : 0);
			// The stream is taken with false and always flushed and closed here, even when no mark
			// is written.
			global::java.io.FileOutputStream outputStream = this.getOutputStream(false);
			if (0 == (long)skipMark && bom != null)
			{
				outputStream.write(bom);
			}
			outputStream.flush();
			outputStream.close();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 28, 130, 103, 105
		})]
		public virtual void openReadLine()
		{
			// Closing first discards any writer and restarts reading from the first byte, with the
			// mark sniffed again.
			this.close();
			this.initStreamReader();
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 72, 162, 105, 159, 22
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		private void checkWrite()
		{
			// canWrite is overridden to need an open writer, so this fails both for an unopened
			// file and for an unwritable one.
			if (!this.canWrite())
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				throw new global::java.io.IOException(stringBuilder.append("File not opened - Can't write into file '").append(this.getAbsolutePath()).append("'").toString());
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 215, 98, 103, 100, 109, 108, 110
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void writeLine(string aString)
		{
			// A null string writes only the line separator.
			this.checkWrite();
			if (aString != null)
			{
				((global::java.io.Writer)this.pBufWriter).write(aString);
			}
			// BufferedWriter.newLine writes the platform line separator, and flushing after each
			// line keeps the file current without a close.
			this.pBufWriter.newLine();
			this.pBufWriter.flush();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 237, 162, 135, 119, 110
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual void write(string aString)
		{
			// A null string writes nothing but still flushes; the writer must have been opened
			// with openWrite or openAppend.
			this.checkWrite();
			((global::java.io.Writer)this.pBufWriter).write((aString != null) ? aString : "");
			this.pBufWriter.flush();
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 26, 130, 107
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void openWrite()
		{
			bool aAppend = false;
			string aEncoding = null;
			this.openWrite(aAppend, aEncoding);
		}

		[LineNumberTable(new byte[]
		{
			158, 240, 130, 100, 103, 104, 105, 148
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[global::IKVM.Attributes.Signature("(Ljava/util/Collection<Ljava/lang/Object;>;)V")]
		public virtual void write(global::java.util.Collection aCol)
		{
			// A null collection is skipped without the open check; otherwise each element's
			// toString is written as its own line.
			if (aCol != null)
			{
				this.checkWrite();
				global::java.util.Iterator iterator = aCol.iterator();
				while (iterator.hasNext())
				{
					this.writeLine(global::java.lang.Object.instancehelper_toString(iterator.next()));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159, 25, 130, 107
		})]
		public virtual void openWriteNoBOM()
		{
			bool aAppend = false;
			string aEncoding = null;
			this.openWriteNoBOM(aAppend, aEncoding);
		}

		[LineNumberTable(85)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string readEncoding(byte[] aBuffer)
		{
			// Uses the platform default from CXOSUtils as the fallback when no mark matches.
			string defaultFileEncoding = global::com.lornetro.util.CXOSUtils.getDefaultFileEncoding();
			return global::com.lornetro.util.CXFileText.readEncoding(aBuffer, defaultFileEncoding);
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 65, 67
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		protected internal static string readEncoding(global::java.io.File aFile, global::java.io.PushbackInputStream aUnreadStream, bool aFail)
		{
			// Passing a null default makes the main overload fall back to the CXOSUtils default.
			string aDefaultEncoding = null;
			return global::com.lornetro.util.CXFileText.readEncoding(aFile, aUnreadStream, aDefaultEncoding, aFail);
		}

		[LineNumberTable(436)]
		public virtual bool isOpenWrite()
		{
			// Both writer fields are set together in openWrite and cleared together in close.
			return this.pFileWriter != null && this.pBufWriter != null;
		}

		[LineNumberTable(276)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool canWrite()
		{
			// Combines the open-writer check with the file-level write permission from the base
			// class.
			return this.isOpenWrite() && base.canWrite();
		}

		[LineNumberTable(429)]
		public virtual bool isOpenReadLine()
		{
			// Both reader fields are set by initStreamReader or initStreamReaderSVG and cleared by
			// close.
			return this.pFileReader != null && this.pBufReader != null;
		}

		[HideFromJava]
		protected CXFileText(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 3258125856164622641L;

		/// <summary>
		/// Size of the sniff array and of each pushback buffer.
		/// </summary>
		private static int BOM_SIZE;

		private static byte[] BOM_UTF_16BE;

		private static byte[] BOM_UTF_16LE;

		private static byte[] BOM_UTF_32BE;

		private static byte[] BOM_UTF_32LE;

		private static byte[] BOM_UTF_8;

		public const string ENCODING_ISO_8859_1 = "ISO-8859-1";

		public const string ENCODING_UTF_16BE = "UTF-16BE";

		public const string ENCODING_UTF_16LE = "UTF-16LE";

		public const string ENCODING_UTF_32BE = "UTF-32BE";

		public const string ENCODING_UTF_32LE = "UTF-32LE";

		public const string ENCODING_UTF_8 = "UTF-8";

		public new const bool APPEND = true;

		public const string UTF_8_CONSTANT_JSHARP = "UTF8";

		private global::java.io.BufferedReader pBufReader;

		private global::java.io.BufferedWriter pBufWriter;

		/// <summary>
		/// Fallback used when no mark is found or a file is written fresh; set from CXOSUtils in
		/// each constructor.
		/// </summary>
		private string pDefaultEncoding;

		/// <summary>
		/// Encoding chosen by the last open; null when nothing is open.
		/// </summary>
		private string pEncoding;

		private global::java.io.InputStreamReader pFileReader;

		private global::java.io.OutputStreamWriter pFileWriter;

		/// <summary>
		/// Decides whether a non-append write with no explicit encoding reuses the existing file's
		/// sniffed encoding.
		/// </summary>
		private bool pKeepExistingBOM;

		/// <summary>
		/// Underlying stream of the reader, holding any bytes pushed back after sniffing.
		/// </summary>
		private global::java.io.PushbackInputStream pUnreadStream;
	}
}
