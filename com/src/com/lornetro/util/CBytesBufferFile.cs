/*
 * Keeps a growable byte sequence in a file on disk, and can stage small appends in an in-memory
 * block before writing them out. addBytes copies bytes into the staging block when it has room.
 * Otherwise it writes to the file, first flushing the staged bytes so they land before the new
 * ones. store appends through one FileOutputStream held in pFOS, which openFile opens lazily in
 * append mode and store closes unless asked to keep it open. Reads, range deletes and close flush
 * the block first so the file holds every byte, and getLength adds staged bytes to pFileLength.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.nio.channels;


namespace com.lornetro.util
{
	[Implements(new string[]{"com.lornetro.util.IBytesBuffer"})]
	public class CBytesBufferFile : CBytesBuffer, IBytesBuffer, IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 133, 130, 234, 54, 137, 136, 232, 71, 104, 103, 105, 101, 111})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CBytesBufferFile(com.lornetro.tracecli.ITracer aTracer, File aFile, int aDefaultBlocSize)
			: base(aTracer)
		{
			pFileLength = 0L;
			pFOS = null;
			pMemoryBuff = null;
			pFile = aFile;
			// Truncates any existing file to zero bytes, so a new buffer never starts with content
			// from an earlier run. pFOS is already null here, so the closeFile inside does
			// nothing.
			cleanFile();
			pFileLength = 0L;
			// A block size of zero or less leaves pMemoryBuff null, and every addBytes then writes
			// straight to the file.
			if (aDefaultBlocSize > 0)
			{
				pMemoryBuff = new CBlocBuffer(-1L, aDefaultBlocSize);
			}
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 116, 162, 142, 103, 119, 105, 108, 103, 137})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cleanFile()
		{
			// Does nothing when the file is missing. Otherwise it closes the held append stream so
			// the next store reopens it, truncates the file through a RandomAccessFile, and syncs
			// the descriptor so the zero length is written through.
			if (pFile.exists())
			{
				closeFile();
				RandomAccessFile randomAccessFile = new RandomAccessFile(pFile, "rw");
				randomAccessFile.setLength(0L);
				randomAccessFile.getFD().sync();
				randomAccessFile.close();
				pFileLength = 0L;
			}
		}

		[LineNumberTable(294)]
		private bool hasMemoryBuff()
		{
			return pMemoryBuff != null?true:false;
		}

		// Appends aLen bytes from aBuffer at aOffset to the end of the file and returns aLen. With
		// aKeepOpen false the stream is closed afterwards; with true it stays in pFOS for the next
		// call.
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 53, 129, 67, 136, 106, 107, 145, 100, 135})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long store(bool aKeepOpen, byte[] aBuffer, int aOffset, int aLen)
		{
			FileOutputStream fileOutputStream = openFile();
			traceStore(aKeepOpen, aLen);
			fileOutputStream.write(aBuffer, aOffset, aLen);
			// Counted only after write returns, so a failing write leaves pFileLength unchanged.
			pFileLength += aLen;
			if (!aKeepOpen)
			{
				closeFile();
			}
			return aLen;
		}

		// Writes the whole staging block to the file and empties it, passing aKeepOpen on to
		// store. When there is no block or it is empty, nothing is written and no stream is opened
		// or closed.
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 79, 129, 67, 100, 118, 114, 127, 6, 141})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private long flush(bool aKeepOpen)
		{
			long result = 0L;
			if (hasMemoryBuff() && !pMemoryBuff.isEmpty())
			{
				traceFlush(pMemoryBuff.getLength());
				store(aKeepOpen, pMemoryBuff.getBuffer(), 0, CBlocBuffer.toInt(pMemoryBuff.getLength()));
				// Emptying the block after the write keeps getLength from counting the same bytes
				// twice, since pFileLength now includes them.
				pMemoryBuff.delete();
			}
			return result;
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 106, 130, 105, 109, 108, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeFile()
		{
			// The null check makes repeated calls harmless, and clearing pFOS makes openFile
			// create a fresh stream next time.
			if (pFOS != null)
			{
				traceCloseFile(pFOS);
				pFOS.close();
				pFOS = null;
			}
		}

		// Used by the read, delete and close paths. It closes the stream only when there were
		// staged bytes to write.
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(245)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private long flush()
		{
			return flush(false);
		}

		// Without a block, each call is one store. With a block, the bytes are staged when
		// isLargeEnougth accepts aLen. Otherwise the staged bytes are written first, then the new
		// bytes follow, so the file keeps the order of the calls.
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 129, 66, 170, 105, 174, 143, 177, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long addBytes(byte[] aBuffer, int aOffset, int aLen)
		{
			traceAddBytes(aBuffer, aOffset, aLen);
			if (!hasMemoryBuff())
			{
				return store(false, aBuffer, aOffset, aLen);
			}
			if (pMemoryBuff.isLargeEnougth(aLen))
			{
				return pMemoryBuff.addBytes(aBuffer, aOffset, aLen);
			}
			// Keeping the stream open here lets the following store reuse it instead of reopening
			// the file; that store then closes it.
			flush(true);
			return store(false, aBuffer, aOffset, aLen);
		}

		[LineNumberTable(new byte[]{159, 124, 130, 105, 119})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			// Only the file's name is described, not its path.
			CStringFacilities.addInStringDescr(aSB, LABEL_FILE, pFile.getName());
			return aSB;
		}

		[LineNumberTable(new byte[]{159, 121, 66, 105, 127, 2})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			base.addDescrInTB(aTB);
			aTB.appendDescr(LABEL_FILE, new string[]{pFile.getName()});
			return aTB;
		}

		// Reserves nothing. It only checks that the file's partition reports at least aBufferSize
		// free bytes. For example, asking for 5000 bytes with 4096 free throws, with both numbers
		// in the message.
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 118, 66, 109, 101, 127, 5, 141})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void allocate(long aBufferSize)
		{
			long freeSpace = pFile.getFreeSpace();
			if (aBufferSize > freeSpace)
			{
				string msg = String.format("Can't allocate [%d] bytes. There are only [%d] free bytes in the partition.", new object[]{Long.valueOf(aBufferSize), Long.valueOf(freeSpace)});
				throw new Exception(msg);
			}
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 111, 66, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void close()
		{
			// Only writes out staged bytes; later calls can still add to the buffer, since store
			// reopens the stream as needed.
			flush();
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 103, 162, 103, 105, 109, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long delete()
		{
			// Empties both the staging block and the file, then returns getLength, which is 0
			// after a truncation.
			traceDelete();
			if (hasMemoryBuff())
			{
				pMemoryBuff.delete();
			}

			cleanFile();
			return getLength();
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]
			{
				159, 100, 98, 137, 104, 99, 99, 232, 69, 151, 
				142, 136, 103, 120, 48, 136, 174, 172, 113, 253, 
				69, 115, 110, 8, 115, 110, 231, 58, 99, 182, 
				115, 110, 4, 131, 131, 110, 101, 159, 2, 174, 
				143, 101, 159, 11, 174, 124, 110, 159, 2, 142
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long delete(long aOffset, long aLen)
		{
			// Removes aLen bytes starting at aOffset by copying the kept parts into a sibling temp
			// file and then moving that file into pFile's place.
			traceDelete(aOffset, aLen);
			// Flushing first puts staged bytes into the file, so offsets count over the whole
			// content, and getLength afterwards equals pFileLength.
			flush();
			FileChannel fileChannel = null;
			FileChannel fileChannel2 = null;
			File file = getTempFile();
			try
			{
				fileChannel = new FileInputStream(pFile).getChannel();
				// Opening with append false truncates any temp file left behind.
				fileChannel2 = new FileOutputStream(file, false).getChannel();
				long num = fileChannel.size();
				// For a 100-byte file, offset 90 with length 10 is accepted, but offset 95 with
				// length 10 is rejected because 105 > 100.
				if (aOffset + aLen > num)
				{
					string msg = String.format("Unable to delete [%d] bytes from the offset [%d] because the file is too small : [%d] bytes.", new object[]{Long.valueOf(aLen), Long.valueOf(aOffset), Long.valueOf(num)});
					throw new Exception(msg);
				}
				// Copies the bytes before the cut, then the bytes after it. For a 100-byte file
				// with offset 20 and length 30, that is bytes 0 to 19, then bytes 50 to 99,
				// leaving 70 bytes.
				fileChannel.transferTo(0L, aOffset, fileChannel2);
				fileChannel.transferTo(aOffset + aLen, num - (aOffset + aLen), fileChannel2);
				pFileLength = num - aLen;
			}
			catch (Exception ex)
			{
				// The error is printed and rethrown; the finally block still closes both channels.
				java.lang.System.@out.println(CException.eInString(ex));
				throw;
			}
			finally
			{
				closeChannel(fileChannel, pFile.getName());
				closeChannel(fileChannel2, file.getName());
			}
			// The original is removed before the temp file takes its name. Each failed step throws
			// with the path involved.
			if (pFile.delete() == false)
			{
				string message = String.format("Unable to delete the file [%s].", new object[]{pFile.getAbsolutePath()});
				throw new Exception(message);
			}
			if (file.renameTo(pFile) == false)
			{
				string message = String.format("Unable to rename the tmp file [%s] to [%s].", new object[]{
					file.getAbsolutePath(),
					pFile.getName()
				});
				throw new Exception(message);
			}
			// The object is rebuilt from the same absolute path, and the exists check confirms the
			// renamed file is now at that path.
			pFile = new File(pFile.getAbsolutePath());
			if (!pFile.exists())
			{
				string message = String.format("Unable to switch the tmp file to [%s].", new object[]{pFile.getAbsolutePath()});
				throw new Exception(message);
			}
			return getLength();
		}

		[LineNumberTable(new byte[]{159, 84, 130, 190, 3, 98, 145})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void finalize()
		{
			try
			{
				// Runs when the object is finalized. It closes a still-held append stream and
				// prints any error instead of throwing.
				closeFile();
			}
			catch (Exception ex)
			{
				java.lang.System.@out.println(CException.eInString(ex));
			}
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 76, 130, 104, 114, 109, 105, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] getBytes()
		{
			// Flushes so staged bytes are in the file, then reads the file into one array sized by
			// available().
			flush();
			FileInputStream fileInputStream = new FileInputStream(pFile);
			byte[] array = new byte[fileInputStream.available()];
			fileInputStream.read(array);
			fileInputStream.close();
			return array;
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 66, 98, 168})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long insertBytes(long aPos, byte[] aBuffer, int aOffset, int aSize)
		{
			flush();
			return getLength();
		}

		[LineNumberTable(280)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override long getLength()
		{
			// Example: 300 bytes in the file and 40 staged gives 340.
			return !hasMemoryBuff() ? pFileLength : (pFileLength + pMemoryBuff.getLength());
		}

		[LineNumberTable(287)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private File getTempFile()
		{
			// Example: a file at buf.bin gives buf.bin.temp beside it.
			return new File(pFile.getAbsolutePath() + ".temp");
		}

		[LineNumberTable(new byte[]{159, 49, 162, 110, 109, 109, 119, 115, 112, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceCloseChannel(FileChannel aFileChannel, string aName)
		{
			// Like the other trace helpers, this does work only when debug tracing is on. It
			// borrows a CTraceBuffer from the tracer, fills it, sends it, and hands it back with
			// pushTraceBuffer. Here it records the channel name and whether the channel is still
			// open.
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("closeChannel");
				cTraceBuffer.appendDescr("aName", new string[]{aName});
				cTraceBuffer.appendDescr("isOpen", aFileChannel.isOpen());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 45, 130, 110, 109, 109, 120, 112, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceCloseFile(FileOutputStream aFOS)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("closeFile");
				// Records whether the stream's descriptor is still valid just before closeFile
				// closes it.
				cTraceBuffer.appendDescr("FD.isValid", aFOS.getFD().valid());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(new byte[]{159, 109, 66, 100, 137, 190, 3, 98, 177})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeChannel(FileChannel aFileChannel, string aName)
		{
			// A null channel is skipped, which happens when opening failed in delete(long, long).
			// Close errors are printed and swallowed, so the second channel in that finally block
			// still gets closed and the first exception is not replaced.
			if (aFileChannel != null)
			{
				traceCloseChannel(aFileChannel, aName);
				try
				{
					aFileChannel.close();
				}
				catch (Exception ex)
				{
					java.lang.System.@out.println(CException.eInString(ex));
				}
			}
		}

		[LineNumberTable(new byte[]{159, 42, 162, 110, 109, 109, 110, 112, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceFlush(long aLen)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("flush");
				// Records how many staged bytes are about to be written.
				cTraceBuffer.appendDescr("flushed.len", aLen);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 38, 98, 110, 109, 109, 120, 112, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceOpenFile(FileOutputStream aFOS)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("openFile");
				// Records whether the newly opened stream's descriptor is valid.
				cTraceBuffer.appendDescr("FD.isValid", aFOS.getFD().valid());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 57, 130, 105, 120, 141})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FileOutputStream openFile()
		{
			// Reuses pFOS while it is set. Otherwise it opens the file in append mode, so each
			// store adds at the end.
			if (pFOS == null)
			{
				pFOS = new FileOutputStream(pFile, true);
				traceOpenFile(pFOS);
			}
			return pFOS;
		}

		[LineNumberTable(new byte[]{159, 35, 161, 67, 110, 109, 109, 110, 110, 112, 143})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceStore(bool aKeepOpen, int aLen)
		{
			if (pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("store");
				// Records both the byte count and whether the stream will stay open.
				cTraceBuffer.appendDescr("stored.len", aLen);
				cTraceBuffer.appendDescr("KeepOpen", aKeepOpen);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		// Looks only at the first three bytes of the file, 0xEF 0xBB 0xBF, which is the UTF-8
		// byte-order mark. Bytes still staged in memory are not looked at.
		[Throws(new string[]{"java.lang.Exception"})]
		[LineNumberTable(new byte[]{159, 63, 66, 99, 177, 135, 114, 106, 104, 107, 101, 186, 159, 1, 35, 163})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isUTF8()
		{
			int num = 0;
			if (pFile.exists())
			{
				try
				{
					// Closes the held append stream before reading the file.
					closeFile();
					FileInputStream fileInputStream = new FileInputStream(pFile);
					// The test is strictly greater than two, so a file needs at least the three
					// mark bytes.
					if (fileInputStream.available() > 2)
					{
						byte[] array = new byte[3];
						if (fileInputStream.read(array, 0, 3) == 3)
						{
							// In C#, a byte compared with an int is widened without sign, so 239,
							// 187 and 191 do match 0xEF, 0xBB and 0xBF.
							num = ((array[0] == 239 && array[1] == 187 && array[2] == 191)?1:0);
						}
					}
					fileInputStream.close();
				}
				catch (Exception)
				{
				}
			}
			// Gives false when the file is missing, is shorter than three bytes, starts with other
			// bytes or cannot be read, since exceptions in the try are swallowed.
			return num != 0;
		}

		private const bool APPEND = true;

		private const bool KEEPOPEN = true;

		private const string LABEL_FILE = "File";

		// The backing file. delete(long, long) replaces this object with a fresh File for the same
		// path.
		private File pFile;

		// Bytes written to the file so far, excluding staged bytes. cleanFile resets it, and range
		// deletion recomputes it.
		private long pFileLength;

		// The open append stream, or null when closed. openFile sets it and closeFile clears it.
		private FileOutputStream pFOS;

		// The staging block, null when the constructor got a block size of zero or less.
		private CBlocBuffer pMemoryBuff;
	}
}
