/*
 * Holds the reply to one file-access order. Its binary value stays in memory through the base
 * class until setTempFile supplies a file; after that, each addBinValue chunk is appended to that
 * file and its bytes are counted. Once a file is set, value kind, length, string value and value
 * descriptions all report the file instead of the in-memory value, and hasValue becomes true even
 * before any data arrives. A separate error code, where 0 means none, is kept alongside and added
 * to the short descriptions only when nonzero. orderToString returns the order label given to the
 * constructor.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;

namespace com.lornetro.x3.comm.client.sadfsq
{
	[Implements(new string[] {"com.lornetro.util.IDescriber"})]
	public class CSadfsqReply : CCommReply, IDescriber
	{
		// Value kind returned by getValueKind and named by kindValueToString when the reply is
		// backed by a file.
		public const int FILE = 3;

		public const string FILE_LIB = "file";

		internal const string LIB_SADFSQERR = "sadfsqerr";

		internal const string MESS_TEMPFILE_NULL = "TempFile def is null.";

		internal const string MESS_UNABLE_ADDBIN = "Unable to add bin value length [%d].";

		internal const string MESS_UNABLE_CREATE = "Unable to create emty file.";

		internal const string MESS_UNABLE_WRITE = "Unable to write in file [%s].";

		// Starts at 0 and is only incremented by appends, so after writing 100 bytes the reported
		// length is 100.
		internal int pFileSize;

		internal string pOrderLib;

		internal File pTempFile;

		// Zero means the order reported no error; hasSadfsqErr tests exactly that.
		internal int pSadfsqErr;

		[LineNumberTable(316)]
		public virtual int getSadfsqErr()
		{
			return pSadfsqErr;
		}

		[LineNumberTable(new byte[] { 159, 65, 66, 104 })]
		internal virtual void setSadfsqErr(int aSadfsqErr)
		{
			pSadfsqErr = aSadfsqErr;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 130, 204, 113, byte.MaxValue, 8, 72, 227, 58,
			162, 159, 3, 240, 69, 136
		})]
		public override void addBinValue(byte[] aAddedBuffer)
		{
			// setTempFile must run before the first chunk arrives; otherwise earlier chunks stay
			// with the base class and are not in the file.
			if (hasTempFile())
			{
				try
				{
					appendFileData(pTempFile, aAddedBuffer, 0, aAddedBuffer.Length);
					// Counted only after the write returns, so a failed append leaves pFileSize
					// unchanged.
					pFileSize += aAddedBuffer.Length;
				}
				catch (System.Exception ex)
				{
					java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					// Throwables that do not map to a java.lang.Exception are rethrown unchanged
					// rather than wrapped.
					if (cause == null)
					{
						throw;
					}
					// A null buffer fails on its Length inside the try and is reported here with
					// length -1.
					string @string = java.lang.String.format("Unable to add bin value length [%d].", new object[]
					{
						Integer.valueOf((aAddedBuffer != null) ? aAddedBuffer.Length : (-1))
					});
					throw new CCommException(CCommException.CANT_WRITE_FILE, cause, @string);
				}
				return;
			}
			base.addBinValue(aAddedBuffer);
		}

		[LineNumberTable(new byte[] { 159, 126, 98, 235, 50, 200, 232, 75, 104 })]
		public CSadfsqReply(int aOrderId, string aOrderLib) : base(aOrderId, 1)
		{
			pFileSize = 0;
			pTempFile = null;
			pOrderLib = aOrderLib;
		}

		[LineNumberTable(227)]
		public virtual bool hasTempFile()
		{
			return pTempFile != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 109, 109, 107, 254, 70, 227, 60,
			130, 180
		})]
		private void appendFileData(File aFileOut, byte[] aBuffer, int aOffset, int aLen)
		{
			try
			{
				// The file is reopened for every chunk and the write position moved to its current
				// end, so chunks land in arrival order after whatever the file already held.
				RandomAccessFile randomAccessFile = new RandomAccessFile(aFileOut, "rw");
				randomAccessFile.seek(randomAccessFile.length());
				randomAccessFile.write(aBuffer, aOffset, aLen);
				randomAccessFile.close();
			}
			catch (System.Exception ex)
			{
				java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				// Only the cause's string form is carried in the message, not the cause object
				// itself.
				throw new CCommException(CCommException.CANT_WRITE_FILE, cause.toString());
			}
		}

		[LineNumberTable(324)]
		public virtual bool hasSadfsqErr()
		{
			return getSadfsqErr() != 0;
		}

		[LineNumberTable(250)]
		public virtual bool hasValueFile()
		{
			return hasTempFile();
		}

		[LineNumberTable(220)]
		public virtual File getTempFile()
		{
			return pTempFile;
		}

		[LineNumberTable(new byte[] { 159, 111, 98, 105, 137, 146 })]
		protected internal override StringBuilder addDescrMiniInSB(StringBuilder aSB)
		{
			base.addDescrMiniInSB(aSB);
			if (hasSadfsqErr())
			{
				CStringFacilities.addInStringDescr(aSB, "sadfsqerr", getSadfsqErr());
			}
			return aSB;
		}

		[LineNumberTable(new byte[] { 159, 107, 66, 105, 137, 147 })]
		protected internal override CTraceBuffer addDescrMiniInTB(CTraceBuffer aTB)
		{
			base.addDescrMiniInTB(aTB);
			if (hasSadfsqErr())
			{
				aTB.appendDescr("sadfsqerr", getSadfsqErr());
			}
			return aTB;
		}

		[LineNumberTable(new byte[] { 159, 104, 161, 67, 140, 137, 151 })]
		protected internal override StringBuilder addValueInfoInSB(StringBuilder aSB, bool aWithContent, string aEncoding)
		{
			// The base text comes first and the file's absolute path is added after it.
			aSB = base.addValueInfoInSB(aSB, aWithContent, aEncoding);
			if (hasValueFile())
			{
				CStringFacilities.addInStringDescr(aSB, "File", getTempFile().getAbsolutePath());
			}
			return aSB;
		}

		[LineNumberTable(new byte[] { 159, 100, 129, 67, 140, 137, 191, 2 })]
		public override CTraceBuffer addValueInfoInTB(CTraceBuffer aTB, bool aWithContent, string aEncoding)
		{
			aTB = base.addValueInfoInTB(aTB, aWithContent, aEncoding);
			if (hasValueFile())
			{
				aTB.appendDescr("File", new string[]
				{
					getTempFile().getAbsolutePath()
				});
			}
			return aTB;
		}

		[LineNumberTable(new byte[] { 159, 96, 130, 105, 143 })]
		public override string getStrValue(string aEncoding)
		{
			if (hasValueFile())
			{
				// With a file the string value is its absolute path, and aEncoding is ignored.
				return getTempFile().getAbsolutePath();
			}
			return base.getStrValue(aEncoding);
		}

		[LineNumberTable(new byte[] { 159, 93, 130, 105, 131 })]
		public override int getValueKind()
		{
			if (hasValueFile())
			{
				return 3;
			}
			return base.getValueKind();
		}

		[LineNumberTable(new byte[] { 159, 90, 130, 105, 136 })]
		public override int getValueLength()
		{
			if (hasValueFile())
			{
				// File size here uses the count of appended bytes since construction, not the file's
				// length on disk.
				return pFileSize;
			}
			return base.getValueLength();
		}

		[LineNumberTable(new byte[] { 159, 84, 130, 104 })]
		internal virtual void setTempFile(File aTempFile)
		{
			pTempFile = aTempFile;
		}

		[LineNumberTable(243)]
		public override bool hasValue()
		{
			// A file-backed reply counts as having a value even when nothing has been appended
			// yet.
			return base.hasValue() || hasValueFile();
		}

		[LineNumberTable(new byte[] { 159, 78, 162, 172, 135 })]
		public override string kindValueToString(int aKind)
		{
			switch (aKind)
			{
			case 3:
				return "file";
			default:
				return base.kindValueToString(aKind);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 74, 162, 131, 204, 110, 255, 5, 70, 227,
			60, 130, 127, 2, 175
		})]
		internal virtual bool newEmptyFile()
		{
			// Returns false when no file is set or the file already exists, and otherwise
			// createNewFile's own result; an existing file is left as is, not truncated.
			bool created = false;
			if (hasTempFile())
			{
				try
				{
					if (!getTempFile().exists())
					{
						created = getTempFile().createNewFile();
					}
				}
				catch (System.Exception ex)
				{
					java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (cause == null)
					{
						throw;
					}
					string message = new StringBuilder().append("Unable to create emty file. ").append(cause.getLocalizedMessage()).toString();
					throw new CCommException(CCommException.CANT_WRITE_FILE, message);
				}
			}
			return created;
		}

		[LineNumberTable(298)]
		public override string orderToString()
		{
			return pOrderLib;
		}
	}
}
