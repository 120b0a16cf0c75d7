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
			int copied = 0;
			if (this.bufferRead.size() > 0)
			{
				// Bytes already held are copied to b starting at off, and are served
				// before the stream is read.
				while (copied < this.bufferRead.size() && copied < len)
				{
					b[off + copied] = ((global::java.lang.Byte)this.bufferRead.get(copied)).byteValue();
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
				// later calls. base.read fills data from index 0.
				byte[] data = new byte[available];
				int count = base.read(data, 0, available);
				for (int i = 0; i < count; i++)
				{
					this.bufferRead.add(global::java.lang.Byte.valueOf(data[i]));
				}
				for (int index = 0; index < toRead; index++)
				{
					// Copies the new bytes into b after any leftovers already copied there.
					b[off + copied + index] = ((global::java.lang.Byte)this.bufferRead.get((purgeBuffer ? 0 : copied) + index)).byteValue();
				}
				for (int removed = 0; removed < toRead && purgeBuffer; removed++)
				{
					this.bufferRead.remove(0);
				}
				return copied + toRead;
			}
			// When too little is buffered, this falls through to a direct read of the wanted
			// count. The return value covers this read and the bytes copied from the list.
			int direct = base.read(b, off + copied, toRead);
			return direct < 0 && copied == 0 ? direct : copied + Math.Max(direct, 0);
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
