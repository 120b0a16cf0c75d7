/*
 * Stores a growable byte sequence as an ordered list of CBlocBuffer blocks, keeping their combined
 * used length in pLength. Appends go into the last block, or into a new block of at least
 * pDefaultBlocSize bytes when the last one lacks room. A range deletion walks the blocks in order,
 * deleting part of the range in each block it overlaps, then drops emptied blocks and recomputes
 * pLength. getBytes joins the used bytes of all blocks into one array.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

#pragma warning disable 109

namespace com.lornetro.util
{
	[System.Serializable]
	[SourceFile("CBytesBufferMemory.java")]
	[Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CBlocBuffer;>;")]
	internal class CBlocBufferList : ArrayList
	{
		[LineNumberTable(new byte[]
		{
			159, 91, 162, 107, 106, 103, 169
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal virtual void allocate(long aBufferSize)
		{
			// Reallocation only happens while no data is held; otherwise the call does nothing.
			if (this.getLength() == 0L)
			{
				if (this.size() > 0)
				{
					this.clear();
				}
				this.addBloc(aBufferSize);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 68, 98, 105, 140, 117, 106, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CBlocBuffer getLastBloc(int aLen)
		{
			CBlocBuffer cBlocBuffer;
			if (this.size() == 0)
			{
				cBlocBuffer = this.addBloc((long)aLen);
			}
			else
			{
				cBlocBuffer = (CBlocBuffer)this.get(this.size() - 1);
				// Only the last block is checked, so free space left in earlier blocks is never
				// reused.
				if (!cBlocBuffer.isLargeEnougth(aLen))
				{
					// The new block has capacity max(aLen, pDefaultBlocSize), so one append always
					// fits in one block.
					cBlocBuffer = this.addBloc((long)aLen);
				}
			}
			return cBlocBuffer;
		}

		[LineNumberTable(311)]
		internal virtual long getLength()
		{
			return this.pLength;
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 98, 110, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CBlocBuffer addBloc(long aLen)
		{
			CBlocBuffer cBlocBuffer = new CBlocBuffer(aLen, this.pDefaultBlocSize);
			this.add(cBlocBuffer);
			return cBlocBuffer;
		}

		[LineNumberTable(new byte[]
		{
			159, 54, 130, 113, 109, 109, 110, 110,
			110, 111, 111, 111, 112, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceDelete(int aBlocIdx, long aBlocOffset, long aOffsetToDelete, long aLenToDelete, long aDeleted, long aNewBlocLength)
		{
			// Nothing is built unless debug tracing is on. The trace buffer is pushed back after
			// use so it can be popped again.
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("delete");
				cTraceBuffer.appendDescr("BlocIdx", aBlocIdx);
				cTraceBuffer.appendDescr("BlocOffset", aBlocOffset);
				cTraceBuffer.appendDescr("aOffsetToDelete", aOffsetToDelete);
				cTraceBuffer.appendDescr("LenToDelete", aLenToDelete);
				cTraceBuffer.appendDescr("Deleted", aDeleted);
				cTraceBuffer.appendDescr("NewBlocLength", aNewBlocLength);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 130, 100, 100, 99, 106, 101,
			111, 105, 102, 105, 135, 133, 135, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private long removeEmptyBloc()
		{
			long blocLength = 0L;
			long totalLength = 0L;
			int removedCount = 0;
			int i = this.size() - 1;
			// Walks from the end, so removing index i does not shift blocks that have not been
			// visited yet.
			while (i > -1)
			{
				CBlocBuffer cBlocBuffer = (CBlocBuffer)this.get(i);
				blocLength = cBlocBuffer.getLength();
				if (blocLength == 0L)
				{
					this.remove(i);
					removedCount++;
				}
				else
				{
					totalLength += blocLength;
				}
				i += -1;
			}
			this.traceRemoveEmptyBloc(removedCount);
			// The sum of the remaining blocks' lengths becomes the list's new pLength in
			// delete(long, long).
			return totalLength;
		}

		[LineNumberTable(new byte[]
		{
			159, 49, 66, 110, 109, 109, 110, 112,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceRemoveEmptyBloc(int aNbRemoved)
		{
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("removeEmptyBloc");
				cTraceBuffer.appendDescr("NbRemoved", aNbRemoved);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 130, 233, 51, 233, 78, 136,
			146, 102, 106, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal CBlocBufferList(ITracer aTracer, long aBufferSize, int aDefaultBlocSize)
		{
			this.pLength = 0L;
			this.pTracer = aTracer;
			// Enforces a floor of 8192, so a requested default of 1000 becomes 8192. It is set
			// before allocate because addBloc reads it.
			this.pDefaultBlocSize = java.lang.Math.max(aDefaultBlocSize, BLOCSIZE_8KO);
			if (aBufferSize < 1L)
			{
				// A size of zero or less falls back to one default-sized block.
				aBufferSize = (long)this.pDefaultBlocSize;
			}
			this.allocate(aBufferSize);
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 130, 126
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long addBytes(byte[] aBuffer, int aOffset, int aLen)
		{
			// getLastBloc can add a block before the copy. A null aBuffer adds 0 to pLength.
			this.pLength += (long)this.getLastBloc(aLen).addBytes(aBuffer, aOffset, aLen);
			return this.pLength;
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 66, 103, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal virtual long delete()
		{
			// Removes every block; the next addBytes creates a fresh one through getLastBloc.
			this.clear();
			this.pLength = 0L;
			return this.pLength;
		}

		[LineNumberTable(new byte[]
		{
			159, 85, 162, 136, 100, 100, 131, 108,
			110, 105, 103, 110, 116, 102, 103, 199,
			101, 170, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		internal virtual long delete(long aOffset, long aLen)
		{
			Iterator iterator = this.iterator();
			long blocStart = 0L;
			long blocLength = 0L;
			int blocIndex = 0;
			while (iterator.hasNext())
			{
				CBlocBuffer cBlocBuffer = (CBlocBuffer)iterator.next();
				blocLength = cBlocBuffer.getLength();
				// blocStart is the global offset where this block starts; a block qualifies once its end
				// reaches the start of the range.
				if (blocStart + blocLength >= aOffset)
				{
					// The offset is made relative to the block. Example with two 10-byte blocks
					// and delete(8, 5): the first block deletes only 2 bytes (8 to 9), so aLen
					// becomes 3 and aOffset becomes 10. The second block then deletes 3 bytes at
					// local offset 0.
					long deleted = cBlocBuffer.delete(aOffset - blocStart, aLen);
					traceDelete(blocIndex, blocStart, aOffset, aLen, deleted, cBlocBuffer.getLength());
					if (deleted >= aLen)
					{
						break;
					}
					aLen -= deleted;
					// aOffset is advanced and blocStart adds each block's length as read before
					// its deletion, so both stay in the original, pre-deletion offsets.
					aOffset += deleted;
				}
				blocStart += blocLength;
				blocIndex++;
			}
			// Blocks emptied by the deletion are dropped, and the total is recomputed instead of
			// being decremented.
			this.pLength = this.removeEmptyBloc();
			return this.pLength;
		}

		[LineNumberTable(new byte[]
		{
			159, 77, 162, 111, 127, 1, 237, 69,
			121, 149, 124, 99, 136, 105, 184
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public virtual byte[] getBytes()
		{
			// A single byte array is indexed by int, so larger contents raise an Exception.
			if (this.pLength > int.MaxValue)
			{
				string message = String.format("buffer too large to be converted in a byte array ( [%d] bytes > Integer.MAX_VALUE) ", new object[]
				{
					Long.valueOf(this.pLength)
				});
				Exception ex = new Exception(message);
				throw ex;
			}
			// When one block is exactly full at the default size, its own array is returned rather
			// than a copy, so writes to the result change the block.
			if (this.size() == 1 && this.getLength() == (long)this.pDefaultBlocSize && (long)((CBlocBuffer)this.get(0)).getBuffer().Length == this.getLength())
			{
				return ((CBlocBuffer)this.get(0)).getBuffer();
			}
			byte[] bytes = new byte[new Long(this.pLength).intValue()];
			int offset = 0;
			Iterator iterator = this.iterator();
			while (iterator.hasNext())
			{
				// Blocks are joined in list order, and each copyInBytes returns how far to move
				// offset.
				offset += ((CBlocBuffer)iterator.next()).copyInBytes(bytes, offset);
			}
			return bytes;
		}

		[LineNumberTable(288)]
		internal virtual int getDefaultBlocSize()
		{
			return this.pDefaultBlocSize;
		}

		[LineNumberTable(318)]
		internal virtual bool isUTF8()
		{
			// An empty list is never UTF-8; otherwise only the first block's first three bytes are
			// tested.
			return this.size() > 0 && ((CBlocBuffer)this.get(0)).isUTF8();
		}

		private const long serialVersionUID = -6438429215657089524L;

		private long pLength;

		private int pDefaultBlocSize;

		private ITracer pTracer;

		/// <summary>
		/// Minimum value for pDefaultBlocSize, applied in the constructor.
		/// </summary>
		private const int BLOCSIZE_8KO = 8192;
	}
}
