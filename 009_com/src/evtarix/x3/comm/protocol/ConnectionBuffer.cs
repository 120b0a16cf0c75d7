using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace evtarix.x3.comm.protocol
{
	/// <summary>
	/// Buffered input that keeps a second list of bytes it has read, so they can be read again when
	/// purgeBuffer is false.
	/// </summary>
	public class ConnectionBuffer : global::java.io.BufferedInputStream
	{
		[Signature("Ljava/util/List<Ljava/lang/Byte;>;")]
		private readonly global::java.util.List bufferRead;

		[ThrowsAttribute(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public virtual int read(byte[] b, int off, int len, bool purgeBuffer)
		{
			int available = base.available();
			int toRead = len;
			if (this.bufferRead.size() > 0)
			{
				int copied = 0;
				// Bytes already held are copied to b from index 0, ignoring off, and are served
				// before the stream is read.
				while (copied < this.bufferRead.size() && copied < len)
				{
					b[copied] = ((global::java.lang.Byte)this.bufferRead.get(copied)).byteValue();
					copied++;
				}
				for (int removed = 0; removed < copied && purgeBuffer; removed++)
				{
					this.bufferRead.remove(0);
				}
				if (copied == len)
				{
					return len;
				}
				toRead = len - copied;
			}
			if (available >= toRead)
			{
				// Takes in everything available, not only toRead, so the extra bytes stay held for
				// later calls. base.read writes at off in data, which can go past the end of data
				// when off is greater than 0.
				byte[] data = new byte[available];
				base.read(data, off, available);
				foreach (byte value in data)
				{
					this.bufferRead.add(global::java.lang.Byte.valueOf(value));
				}
				for (int index = 0; index < toRead; index++)
				{
					// Copies from the list head, so with earlier leftovers the copy starts at
					// index 0 again and overwrites the bytes already copied into b.
					b[index] = ((global::java.lang.Byte)this.bufferRead.get(index)).byteValue();
				}
				for (int removed = 0; removed < toRead && purgeBuffer; removed++)
				{
					this.bufferRead.remove(0);
				}
				return toRead;
			}
			// When too little is buffered, this falls through to a direct read of the wanted
			// count. The return value covers only this read, not the bytes copied from the list.
			return base.read(b, off, toRead);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectionBuffer(global::java.io.InputStream @in) : base(@in)
		{
			this.bufferRead = new global::java.util.ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getBufferAvailable()
		{
			return this.bufferRead.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void purgeBuffer(int nbByteFromBegin)
		{
			int removed = 0;
			while (removed < nbByteFromBegin && this.bufferRead.size() > 0)
			{
				this.bufferRead.remove(0);
				removed++;
			}
		}

		[ThrowsAttribute(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public override int read(byte[] b, int off, int len)
		{
			// A plain read always removes the consumed bytes from the held list.
			return this.read(b, off, len, true);
		}
	}
}
