/*
 * Writes trace lines to a per-instance text file under <temp>SAFE_X3/TRACES/LocalTrace_<fileId>,
 * with standard output as a second target. setTraceFileOn opens or closes a RandomAccessFile
 * through manageRAF, openRAF and closeRAF. getTraceFile builds the file path once, stamped with
 * the time of its first call, and keeps it for the instance's life. trace hands the prefix and
 * text to traceInFile, which appends under the instance lock, and echoes to stdout when sysout is
 * on or the file write failed. Most failures are printed to standard output rather than thrown.
 */
using System.Runtime.CompilerServices;
using IKVM.Runtime;

namespace com.lornetro.tracecli
{
	internal class CTracerLocal : CAbstractTracer, ITracer
	{
		private const string FILE_NAME_PREFIX = "LocalTrace";

		private const string FILE_NAME_SUFFIX = ".txt";

		private const string SUB_PATH_1 = "SAFE_X3";

		private const string SUB_PATH_2 = "TRACES";

		private const string RAF_ACCESS = "rw";

		private const string LIB_METHOD_RAF_OPEN = "openRAF";

		private const string LIB_METHOD_RAF_CLOSE = "closeRAF";

		private const string LIB_METHOD_TIF = "traceInFile";

		private readonly byte OA;

		private string pFileId;

		private global::java.io.RandomAccessFile pRAF;

		/// <summary>
		/// True only while an open succeeded, because setTraceFileOn forces it false whenever the
		/// open or close step reports failure.
		/// </summary>
		private bool pTraceFileOn;

		private global::java.io.File pTraceFile;

		public const string SYS_PROPERTY_TMPDIR = "java.io.tmpdir";

		public const string SYS_PROPERTY_USERDIR = "user.dir";

		private const string FILE_EXT_TXT = "txt";

		private const string FILE_NAME_DUMMY = "dummy";

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTracerLocal(string aFileId)
		{
			this.OA = 10;
			this.pRAF = null;
			this.pTraceFileOn = false;
			this.pTraceFile = null;
			this.pFileId = aFileId;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		internal virtual void setTraceFileOn(bool aNewState)
		{
			// manageRAF returns true when the state is unchanged; otherwise it returns the result
			// of the open or close. A failed open therefore leaves the flag false.
			if (this.manageRAF(aNewState, this.pTraceFileOn))
			{
				this.pTraceFileOn = aNewState;
			}
			else
			{
				this.pTraceFileOn = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void trace(object aObj, int aLevel, string aS)
		{
			byte[] prefixBytes = this.buildPrefix(aObj, aLevel);
			byte[] textBytes = global::java.lang.String.instancehelper_getBytes(aS);
			// Read once, so the stdout fallback below uses the same decision as the file write.
			bool fileOn = this.isTraceFileOn();
			bool writtenInFile = false;
			if (fileOn)
			{
				writtenInFile = this.traceInFile(prefixBytes, textBytes);
			}
			// Stdout gets the line when sysout tracing is on, and also when the file was on but
			// traceInFile returned false, so a failed file write is still echoed.
			if (this.isTraceSysOutOn() || (fileOn && !writtenInFile))
			{
				this.traceInSysOut(prefixBytes, textBytes);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getTraceFilePath()
		{
			string result;
			try
			{
				result = this.getTraceFile().getAbsolutePath();
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.stdOutPrintError("openRAF", e);
				// On failure the error is printed under the openRAF tag, and the exception's
				// message is returned in place of a path.
				result = global::java.lang.Throwable.instancehelper_getMessage(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal virtual bool isTraceFileOn()
		{
			return this.pTraceFileOn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string buildFileName()
		{
			global::java.util.Calendar calendar = global::java.util.Calendar.getInstance();
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(64);
			stringBuilder.append(FILE_NAME_PREFIX);
			stringBuilder.append('_');
			stringBuilder.append(this.pFileId);
			stringBuilder.append('_');
			// The name takes the form LocalTrace_<fileId>_YYYY_MM_DD_hh-mm-ss.txt, with each
			// number passed through formatNum at width 4 for the year and 2 for the rest.
			stringBuilder.append(this.formatNum(calendar.get(global::java.util.Calendar.YEAR), 4));
			stringBuilder.append('_');
			// Calendar.MONTH counts from 0, so 1 is added to make January 1.
			stringBuilder.append(this.formatNum(calendar.get(global::java.util.Calendar.MONTH) + 1, 2));
			stringBuilder.append('_');
			stringBuilder.append(this.formatNum(calendar.get(global::java.util.Calendar.DAY_OF_MONTH), 2));
			stringBuilder.append('_');
			stringBuilder.append(this.formatNum(calendar.get(global::java.util.Calendar.HOUR_OF_DAY), 2));
			stringBuilder.append('-');
			stringBuilder.append(this.formatNum(calendar.get(global::java.util.Calendar.MINUTE), 2));
			stringBuilder.append('-');
			stringBuilder.append(this.formatNum(calendar.get(global::java.util.Calendar.SECOND), 2));
			stringBuilder.append(FILE_NAME_SUFFIX);
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getTempPath()
		{
			string tempPath = global::java.lang.System.getProperty(SYS_PROPERTY_TMPDIR);
			// The fallback order is the java.io.tmpdir property, then the parent folder of a
			// throwaway temp file, then user.dir.
			if (tempPath == null || global::java.lang.String.instancehelper_length(tempPath) == 0)
			{
				tempPath = CTracerLocal.getTempAbsolutePath();
				if (tempPath == null || global::java.lang.String.instancehelper_length(tempPath) == 0)
				{
					tempPath = global::java.lang.System.getProperty(SYS_PROPERTY_USERDIR);
				}
			}
			// A trailing separator is added when missing, so callers can append a subfolder
			// directly; for example, /tmp becomes /tmp/.
			if (global::java.lang.String.instancehelper_charAt(tempPath, global::java.lang.String.instancehelper_length(tempPath) - 1) != global::java.io.File.separatorChar)
			{
				tempPath = new global::java.lang.StringBuilder().append(tempPath).append(global::java.io.File.separator).toString();
			}
			return tempPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getTempAbsolutePath()
		{
			string result = null;
			try
			{
				// The dummy file only serves to find the system temp folder and is deleted right
				// after its parent is read.
				global::java.io.File file = global::java.io.File.createTempFile(FILE_NAME_DUMMY, FILE_EXT_TXT);
				result = file.getParent();
				file.delete();
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception e = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// Only Java exceptions are printed and swallowed, leaving the result null;
				// anything else is rethrown.
				if (e == null)
				{
					throw;
				}
				global::java.lang.System.@out.println(e.getMessage());
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool hasRAF()
		{
			return this.getRAF() != null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private global::java.io.RandomAccessFile getRAF()
		{
			return this.pRAF;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void setRAF(global::java.io.RandomAccessFile aRAF)
		{
			this.pRAF = aRAF;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void stdOutPrintError(string aMethod, global::System.Exception e)
		{
			CTraceBuffer cTraceBuffer = new CTraceBuffer(512);
			cTraceBuffer.append(aMethod);
			cTraceBuffer.append('\n');
			cTraceBuffer.appendThrowableDescr(e);
			global::java.lang.System.@out.println(cTraceBuffer.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private bool openRAF()
		{
			bool opened = false;
			try
			{
				// When a file is already open it is left alone, and the method returns false
				// rather than reporting a fresh open.
				if (!this.hasRAF())
				{
					global::java.io.File traceFile = this.getTraceFile();
					if (!traceFile.exists())
					{
						traceFile.createNewFile();
					}
					// Mode rw opens for reading and writing without truncating, so existing
					// content stays; traceInFile seeks to the end before each write.
					this.setRAF(new global::java.io.RandomAccessFile(traceFile, RAF_ACCESS));
					opened = true;
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.stdOutPrintError(LIB_METHOD_RAF_OPEN, e);
				// The handle is cleared so that hasRAF reports false after a failed open.
				this.setRAF(null);
			}
			return opened;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private bool closeRAF()
		{
			bool closed = false;
			try
			{
				if (this.hasRAF())
				{
					this.getRAF().close();
					// The handle is cleared after closing, so a later openRAF creates a new one.
					this.setRAF(null);
					closed = true;
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				this.stdOutPrintError(LIB_METHOD_RAF_CLOSE, e);
				// The handle is dropped even when close throws, so it is not kept after a failed
				// close.
				this.setRAF(null);
			}
			return closed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.io.File getTraceFile()
		{
			// Built once, creating the directory if it is absent; later calls return the same File
			// without checking its directory again.
			if (this.pTraceFile == null)
			{
				global::java.io.File file = this.buildTraceFileDir();
				if (!file.exists())
				{
					this.createHierarchy(file);
				}
				global::java.io.File value = this.buildTraceFile(file);
				this.pTraceFile = value;
			}
			return this.pTraceFile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.io.File buildTraceFileDir()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(128);
			// getTempPath already ends with a separator, which gives
			// <temp>SAFE_X3/TRACES/LocalTrace_<fileId>.
			stringBuilder.append(CTracerLocal.getTempPath());
			stringBuilder.append(SUB_PATH_1);
			stringBuilder.append(global::java.io.File.separatorChar);
			stringBuilder.append(SUB_PATH_2);
			stringBuilder.append(global::java.io.File.separatorChar);
			stringBuilder.append("LocalTrace");
			stringBuilder.append('_');
			stringBuilder.append(this.pFileId);
			return new global::java.io.File(stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool createHierarchy(global::java.io.File aFileDir)
		{
			if (aFileDir.exists())
			{
				return false;
			}
			bool created = aFileDir.mkdirs();
			// When mkdirs reports false, waitFor polls in case the directory appears anyway, and
			// the result is true if it does.
			if (!created)
			{
				created = CTracerLocal.waitFor(aFileDir, 1);
			}
			return created;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.io.File buildTraceFile(global::java.io.File aTraceFileDir)
		{
			return new global::java.io.File(aTraceFileDir, this.buildFileName());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool waitFor(global::java.io.File file, int seconds)
		{
			int elapsedSeconds = 0;
			int ticks = 0;
			while (!file.exists())
			{
				// The check fires on every eleventh pass and each firing advances elapsedSeconds.
				// With seconds = 1, the third firing returns false after 32 sleeps of 100 ms,
				// about 3.2 seconds.
				if (ticks++ >= 10)
				{
					ticks = 0;
					if (elapsedSeconds++ > seconds)
					{
						return false;
					}
				}
				try
				{
					global::java.lang.Thread.sleep(100L);
				}
				catch (global::java.lang.InterruptedException)
				{
				}
				catch (global::System.Exception ex)
				{
					// An interrupt only cuts one sleep short, and non-Java exceptions are
					// rethrown. Any other Java exception ends the loop, and the method then
					// reports true.
					if (ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
					break;
				}
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private bool manageRAF(bool aNewState, bool aCurrentState)
		{
			// Equal states count as success without touching the file; otherwise true means the
			// requested open or close actually happened.
			return aNewState == aCurrentState || (aNewState ? this.openRAF() : this.closeRAF());
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private bool traceInFile(byte[] aPrefix, byte[] aLine)
		{
			bool written = false;
			if (this.hasRAF())
			{
				try
				{
					global::java.io.RandomAccessFile randomAccessFile = this.getRAF();
					// Seeking to the current length makes each write an append, since a freshly
					// opened handle starts at position 0.
					randomAccessFile.seek(randomAccessFile.length());
					randomAccessFile.write(aPrefix);
					randomAccessFile.write(aLine);
					// Byte 10 ends the record with a newline after the prefix and text.
					randomAccessFile.write(10);
					written = true;
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception e = ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					this.stdOutPrintError(LIB_METHOD_TIF, e);
				}
			}
			return written;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setTraceFileOff()
		{
			this.setTraceFileOn(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void setTraceFileOn()
		{
			this.setTraceFileOn(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool traceLevelFilter(int aLevel)
		{
			// While the file is on, every level passes the filter, whatever the base filter
			// decides.
			return this.isTraceFileOn() || base.traceLevelFilter(aLevel);
		}
	}
}
