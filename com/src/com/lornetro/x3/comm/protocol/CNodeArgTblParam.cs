using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.extensions;
using java.util;
using @java.lang;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CNodeArgTblParam : CNodeArgTbl, IDescriber, ITraceDescriber
	{
		internal CNodeArgTblParam(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 162, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuilder addDescrInSB(StringBuilder aSB, int aIdx)
		{
			// Delegates to the element at aIdx and returns the same builder so the public
			// overload's loop can keep chaining appends.
			this.pValues[aIdx].addDescrInSB(aSB);
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 162, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CTraceBuffer addDescrInTB(CTraceBuffer aTB, int aIdx)
		{
			// Same pattern as the StringBuilder helper, but it writes into the trace buffer
			// through the element's own addDescrInTB.
			this.pValues[aIdx].addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTable(231)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getLengthOfDescr(int aIdx)
		{
			// Per-element size estimate, which the public getLengthOfDescr adds to its fixed base.
			return this.pValues[aIdx].getLengthOfDescr();
		}

		[LineNumberTable(299)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool hasParam(int aIdx)
		{
			// Bounds-checks against getNbElement rather than pValues.Length; both are set together
			// by load and setArgValue.
			return this.hasParam() && aIdx < this.getNbElement();
		}

		[LineNumberTable(new byte[]
		{
			159, 74, 66, 99, 105, 99, 133, 113,
			135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int getSerializedContentLength()
		{
			// Sums each element's own serialized length, excluding the length prefix and count
			// field that serialize writes before the content.
			int len = 0;
			int count = this.pValues.Length;
			
			for (int i = 0; i < count; i++)
			{
				len += this.pValues[i].getSerializedLength();
			}
			return len;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(308)]
		internal virtual bool hasParam()
		{
			// Both the element count and the array are required, so a node that was never loaded
			// or assigned reports no parameters.
			return this.hasElement() && this.pValues != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 130, 105, 99, 133, 114, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int serializeContent(byte[] aStream, int aOffset)
		{
			int count = this.pValues.Length;
			
			for (int i = 0; i < count; i++)
			{
				// The offset is threaded through each element, so elements are written
				// back-to-back in array order.
				aOffset = this.pValues[i].serialize(aStream, aOffset);
			}
			return aOffset;
		}

		[LineNumberTable(new byte[]
		{
			159, 43, 130, 105, 145, 255, 29, 71,
			227, 61, 130, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setOneArgValue(int aIdx, object aValue)
		{
			try
			{
				// Only CStructParam instances are stored. Any other type raises a
				// ClassCastException that the catch below traces and does not rethrow, which
				// leaves that slot null.
				if (aValue is CStructParam)
				{
					this.pValues[aIdx] = (CStructParam)aValue;
				}
				else
				{
					string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID,
						aValue.getClass().getName(),
						CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
					throw new ClassCastException(message);
				}
			}
			catch (System.Exception e)
			{
				System.Exception t = ByteCodeHelper.MapException<System.Exception>(e, ByteCodeHelper.MapFlags.None);
				this.pTracer.trace(this, LIB_METHOD_SETARGVALUE, t);
			}
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 131, 162, 172, 105, 201, 132, 135,
			141, 135, 235, 69, 232, 70, 106, 111,
			171, 111, 169, 136, 173, 134, 134, 132,
			132, 169, 179, 159, 3, 156, 136, 136,
			172, 135, 137, 172, 166
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			// The wire layout is a short length prefix, then an element count (an int from
			// protocol 150069, otherwise a short), then the elements. The prefix value covers the
			// count field and the content but not the prefix itself.
			if (aAvailable >= CNodeArgShort.STREAM_LENGTH)
			{
				int lengthField = CBytesFacilities.bytesToShort(aStream, aOffset);
				int argSize = CNodeArgShort.STREAM_LENGTH + lengthField;
				// A zero length prefix means an empty table: there is no count field, and only the
				// prefix is consumed.
				if (lengthField == 0)
				{
					this.razNbElement();
					this.pValues = new CStructParam[0];
					this.setLoaded();
					aOffset += argSize;
				}
				else
				{
					// If the declared size exceeds the available bytes, or the count fails the
					// check below, aOffset is returned unchanged and the node is not marked
					// loaded.
					if (aAvailable >= argSize)
					{
						int nbElement;
						int headerSize;

                        nbElement = protocolVersion >= 150069
                            ? CBytesFacilities.bytesToInt(aStream, aOffset + CNodeArgShort.STREAM_LENGTH)
                            : CBytesFacilities.bytesToShort(aStream, aOffset + CNodeArgShort.STREAM_LENGTH);
                        // Example: from protocol 150069 the header is a short prefix plus an int
                        // count; before that it is two shorts, which matches what serialize writes
                        // for the same protocol threshold.
                        headerSize = protocolVersion >= 150069
                            ? CNodeArgShort.STREAM_LENGTH + CNodeArgInt.STREAM_LENGTH
                            : 2 * CNodeArgShort.STREAM_LENGTH;

						// Rejects a negative count or one larger than the bytes left after the
						// header before the array is allocated.
						if (nbElement >= 0 && nbElement <= aAvailable - headerSize)
						{
							this.setNbElement(nbElement);
							this.pValues = new CStructParam[nbElement];
							int offset = aOffset + headerSize;
							int remaining = aAvailable - headerSize;
							int paramSize = 0;
							for (int i = 0; i < nbElement; i++)
							{
								// Each element's size is read from the stream itself. The offset
								// and remaining bytes then advance by that size so the next
								// element starts right after it.
								paramSize = CStructParam.getStreamSize(aStream, offset, remaining, this.pRemoteProtocolNum);
								this.pValues[i] = new CStructParam(this.pTracer, this.pTraceThisArgOn, aStream, offset, paramSize, protocolVersion);
								// Null-byte counts of all elements accumulate into this node's
								// total.
								this.pNbNullBytes += this.pValues[i].getNbNullBytes();
								offset += paramSize;
								remaining -= paramSize;
							}
							this.setLoaded();
							if (this.isTraceDebugOn())
							{
								this.traceLoad(null, aStream, aOffset, aAvailable, argSize);
							}
							// The offset advances by the size declared in the prefix, not by the
							// sum of element sizes read.
							aOffset += argSize;
						}
					}
				}
			}
			return aOffset;
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 98, 127, 5, 114, 137, 104,
			99, 133, 101, 138, 106, 167, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Produces text like " id=[nbParams…, e0;e1]", with elements separated by ';' and no
			// separator before the first.
			aSB.append(' ').append(this.pNodeDefinitionArg.getId()).append("=[");
			CStringFacilities.addInStringDescr(aSB, LIB_NB_PARAMS, this.getNbElement());
			if (this.hasElement())
			{
				int count = this.getNbElement();
				for (int i = 0; i < count; i++)
				{
					if (i > 0)
					{
						aSB.append(';');
					}
					this.addDescrInSB(aSB, i);
				}
			}
			aSB.append(']');
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 130, 159, 5, 115, 137, 104,
			99, 133, 133, 138, 106, 167, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.append(' ').append(this.pNodeDefinitionArg.getId()).append("=[");
			aTB.appendDescr(LIB_NB_PARAMS, this.getNbElement());
			if (this.hasElement())
			{
				int count = this.getNbElement();
				for (int i = 0; i < count; i++)
				{
					if (i > 0)
					{
						aTB.append(';');
					}
					this.addDescrInTB(aTB, i);
				}
			}
			aTB.append(']');
			return aTB;
		}

		[LineNumberTable(new byte[]
		{
			159, 90, 130, 100, 137, 104, 99, 133,
			107, 167
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getLengthOfDescr()
		{
			// The description length is a fixed allowance of 32 plus each element's estimate; with
			// no elements only 32 is returned.
			int len = 32;
			if (this.hasElement())
			{
				int count = this.getNbElement();
				for (int i = 0; i < count; i++)
				{
					len += this.getLengthOfDescr(i);
				}
			}
			return len;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(239)]
		public virtual CStructParam getParam(int aIdx)
		{
			// Returns null instead of throwing when the index is past the element count or no
			// parameters are set.
			return (!this.hasParam(aIdx)) ? null : this.pValues[aIdx];
		}

		[LineNumberTable(246)]
		public virtual CStructParam[] getParams()
		{
			// Returns the internal array itself, so changes made by a caller affect this node.
			return this.pValues;
		}

		[LineNumberTable(262)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int getSerializedLength()
		{
			// Example: below protocol 150069 this is two short lengths plus the content; from
			// 150069 the second term is the int length.
			return CNodeArgShort.STREAM_LENGTH + (this.pRemoteProtocolNum >= 150069 ? CNodeArgInt.STREAM_LENGTH : CNodeArgShort.STREAM_LENGTH) + this.getSerializedContentLength();
		}

		[LineNumberTable(291)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getStringValue(int aIdx)
		{
			return (!this.hasParam(aIdx)) ? null : this.pValues[aIdx].getValue();
		}

		[LineNumberTable(new byte[]
		{
			159, 62, 162, 150, 201, 110, 141, 139,
			139
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			// The prefix written here excludes its own size but includes the count field, so
			// load's argSize computation recovers the full node size.
			aOffset = CBytesFacilities.appendShortInBuffer(aStream, aOffset, this.getSerializedContentLength() + (this.pRemoteProtocolNum >= 150069 ? CNodeArgInt.STREAM_LENGTH : CBytesFacilities.LEN_OF_SHORT));
			int count = this.pValues.Length;
			// The count is written as an int or a short by the same protocol threshold that load
			// uses to read it.
			aOffset = this.pRemoteProtocolNum >= 150069
                ? CBytesFacilities.appendIntInBuffer(aStream, aOffset, count)
                : CBytesFacilities.appendShortInBuffer(aStream, aOffset, count);

			aOffset = this.serializeContent(aStream, aOffset);
			return aOffset;
		}

		[LineNumberTable(new byte[]
		{
			159, 51, 130, 105, 191, 13, 104, 136,
			104, 141, 99, 133, 111, 247, 72, 227,
			60, 131, 116, 137
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void setArgValue(object aValue)
		{
			try
			{
				// The value must be a java.util.ArrayList of CStructParam. A mismatch here is
				// traced and rethrown, unlike per-element mismatches.
				if (!(aValue is ArrayList))
				{
					string message = CStringFacilities.sprintf(MESS_CLASS_NOT_VALID,
						aValue.getClass().getName(),
						CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this)));
					throw new ClassCastException(message);
				}
				ArrayList arrayList = (ArrayList)aValue;
				int size = arrayList.size();
				// Count and array are replaced together before filling so that hasParam and
				// getNbElement stay consistent with pValues.
				this.setNbElement(size);
				this.pValues = new CStructParam[size];
				for (int i = 0; i < size; i++)
				{
					this.setOneArgValue(i, arrayList.get(i));
				}
			}
			catch (System.Exception e)
			{
				System.Exception projectException = ByteCodeHelper.MapException<System.Exception>(e, ByteCodeHelper.MapFlags.None);
                this.pTracer.trace(this, LIB_METHOD_SETARGVALUE, projectException);
				throw projectException;
			}
		}

		// Null until load or setArgValue runs; the array order is the wire order of the elements.
		private CStructParam[] pValues;

		// Label used in descriptions for the element count.
		internal const string LIB_NB_PARAMS = "nbParams";
	}
}
