/*
 * Holds a table of CStructResu results in pValues and converts it to and from a byte stream laid
 * out as a short length, a short count and the results back to back. load parses that layout,
 * fills pValues and sets the element and received counts. serialize writes the layout back through
 * getSerializedContentLength and serializeContent, which walk the slots the same way and skip null
 * ones, so the length written matches the bytes that follow. setArgValue and the constructors fill
 * pValues from another table, a list, raw bytes or null-typed defaults, and the description and
 * equality methods walk the same array. CNodeArgTblResuOld and CNodeArgTblResuAct override load,
 * serialize and getSerializedLength to use other headers.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.util;

namespace com.lornetro.x3.comm.protocol
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public partial class CNodeArgTblResu : CNodeArgTbl, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal CNodeArgTblResu(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisArgOn, global::com.lornetro.x3.comm.protocol.defs.CDefNodeArg aNodeDefinitionArg, int protocolVersion)
			: base(aTracer, aTraceThisArgOn, aNodeDefinitionArg, protocolVersion)
		{
		}

		// One slot per result. A slot can be null when load runs out of bytes before reaching it,
		// or when setOneArgValue rejects a list element; the description, length and serialization
		// code checks for null slots.
		internal CStructResu[] pValues;

		internal const string LIB_NB_RESUS = "nbResus";

		internal const string LIB_RESU_NULL = "Resu[%s] is null";

		// Bytes before the first result: the length short plus the count short, set in the static
		// constructor.
		[Modifiers(Modifiers.Final | Modifiers.Static)]
		internal static int HEADER_LENGTH;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void jc()
		{
		}

		// Parses a length short, a count short and then the results, starting at aOffset. Returns
		// the offset just past the table, or aOffset unchanged when aAvailable cannot hold the
		// length field or the whole table, so a caller can spot incomplete data by the unchanged
		// offset. A malformed length or count throws CCommException instead.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 41, 66, 172, 239, 69, 168, 143, 136, 141, 137, 133, 134, 132, 196, 177, 140, 159, 5, 156, 134, 136, 172, 231, 70, 137, 137, 172, 166 })]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			if (aAvailable >= CNodeArgShort.STREAM_LENGTH)
			{
				// The short counts the bytes after itself, so the field width is added to get the
				// whole table size. For example, with a two-byte short holding 20, length is 22,
				// the header takes 4 bytes and 18 are left for results.
				int length = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset) + CNodeArgShort.STREAM_LENGTH;
				if (aAvailable >= length)
				{
					int headerLength = 2 * CNodeArgShort.STREAM_LENGTH;
					// Rejects a length too small to hold the header, which would otherwise make
					// the result budget below negative.
					if (length < headerLength)
					{
						throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "not enought data to load CNodeArgTblResu");
					}
					int nbResus = com.lornetro.util.CBytesFacilities.bytesToShort(aStream, aOffset + CNodeArgShort.STREAM_LENGTH);
					if (nbResus < 0)
					{
						throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "invalid number of resus in CNodeArgTblResu");
					}
					setNbElement(nbResus);
					pValues = new CStructResu[nbResus];
					int offset = aOffset + headerLength;
					int available = length - headerLength;
					int resuSize = 0;
					int i;
					// Stops early when the bytes run out, even if fewer than nbResus results were
					// read. The remaining slots stay null, and setNbReceivedElements records how
					// many were actually read.
					for (i = 0; i < nbResus && available > 0; i++)
					{
						// Each result's size is read from its own bytes. A size that is negative
						// or runs past this table's budget means the stream is inconsistent.
						resuSize = CStructResu.getStreamSize(aStream, offset, available);
						if (resuSize < 0 || resuSize > available)
						{
							throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.LENGTH_ERROR, "not enought data to load CNodeArgTblResu");
						}
						CStructResu.jx();
						pValues[i] = new CStructResu(pTracer, pTraceThisArgOn, aStream, offset, resuSize);
						pNbNullBytes += pValues[i].getNbNullBytes();
						offset += resuSize;
						available -= resuSize;
					}
					setLoaded();
					setNbReceivedElements(i);
					if (isTraceDebugOn())
					{
						traceLoad(null, aStream, aOffset, aAvailable, length);
					}
					// Advanced only on success, by the full table size including the length field.
					aOffset += length;
				}
			}
			return aOffset;
		}

		// Sizes the table to aNbResus and fills every slot with a null-typed result. After this no
		// slot is null, so setResuValue can be used on any index below aNbResus.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 66, 136, 141, 99, 133, 123, 135 })]
		internal virtual void initValues(int aNbResus)
		{
			setNbElement(aNbResus);
			pValues = new CStructResu[aNbResus];
			for (int i = 0; i < aNbResus; i++)
			{
				CStructResu.jx();
				pValues[i] = new CStructResu(pTracer, CStructResu.X3TYP_NULL, 0);
			}
		}

		// Appends one slot's description. A null slot is written with its index in the
		// LIB_RESU_NULL text, for example Resu[3] is null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 130, 138, 132, 203, 152 })]
		private java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, int aIdx)
		{
			CStructResu resu = pValues[aIdx];
			if (resu != null)
			{
				resu.addDescrInSB(aSB);
			}
			else
			{
				aSB.append(com.lornetro.util.CStringFacilities.sprintf("Resu[%s] is null", java.lang.String.valueOf(aIdx)));
			}
			return aSB;
		}

		// Trace-buffer counterpart of the StringBuilder overload, with the same null-slot text.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 100, 66, 138, 132, 203, 184 })]
		private com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB, int aIdx)
		{
			CStructResu resu = pValues[aIdx];
			if (resu != null)
			{
				resu.addDescrInTB(aTB);
			}
			else
			{
				aTB.append(com.lornetro.util.CStringFacilities.sprintf("Resu[%s] is null", java.lang.String.valueOf(aIdx)));
			}
			return aTB;
		}

		// Returns null, instead of throwing, when the table has no array or no elements, or when
		// the index is at or past the element count.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(260)]
		public virtual CStructResu getResu(int aIdx)
		{
			return (!hasResu(aIdx)) ? null : pValues[aIdx];
		}

		// Description length of one slot, counting a null slot as 0.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(252)]
		private int getLengthOfDescr(int aIdx)
		{
			return (pValues[aIdx] == null) ? 0 : pValues[aIdx].getLengthOfDescr();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(374)]
		internal virtual bool hasResu(int aIdx)
		{
			return hasResu() && aIdx < getNbElement();
		}

		// Byte count of the results alone, without the header. It skips the same slots that
		// serializeContent skips, so the two must stay in step or the length written by serialize
		// will not match the bytes after it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 56, 98, 99, 104, 99, 133, 106, 144, 135 })]
		internal override int getSerializedContentLength()
		{
			int length = 0;
			int nbResus = getNbResu();
			for (int i = 0; i < nbResus; i++)
			{
				if (hasResu(i) && pValues[i] != null)
				{
					length += getResu(i).getSerializedLength();
				}
			}
			return length;
		}

		// Returns 0 when there is no array or hasElement is false, so loops bounded by it do
		// nothing on an empty table.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(389)]
		internal virtual int getNbResu()
		{
			return hasResu() ? getNbElement() : 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(382)]
		internal virtual bool hasResu()
		{
			return hasElement() && pValues != null;
		}

		// Writes each non-null result back to back from aOffset and returns the offset after the
		// last one. No separators are needed, because load finds each result's size from its own
		// bytes.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 19, 162, 104, 99, 133, 106, 145, 135 })]
		internal override int serializeContent(byte[] aStream, int aOffset)
		{
			int nbResus = getNbResu();
			for (int i = 0; i < nbResus; i++)
			{
				if (hasResu(i) && pValues[i] != null)
				{
					aOffset = getResu(i).serialize(aStream, aOffset);
				}
			}
			return aOffset;
		}

		// Converts one list element into slot aIdx. A value CStructResu accepts is wrapped in a
		// new result, an existing CStructResu is stored as it is, and anything else raises
		// ClassCastException. Every exception here is traced and not rethrown, so a bad element
		// leaves its slot null and the caller's loop over the list goes on.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 2, 162, 137, 159, 3, 137, 209, 255, 29, 70, 227, 61, 130, 147 })]
		private void setOneArgValue(int aIdx, object aValue)
		{
			try
			{
				if (CStructResu.isAcceptedObject(aValue))
				{
					CStructResu.jx();
					pValues[aIdx] = new CStructResu(pTracer, pTraceThisArgOn, aValue);
				}
				else if (aValue is CStructResu)
				{
					pValues[aIdx] = (CStructResu)aValue;
				}
				else
				{
					throw new java.lang.ClassCastException(com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this))));
				}
			}
			catch (Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				pTracer.trace(this, LIB_METHOD_SETARGVALUE, mapped);
			}
		}

		// Ignores protocolVersion and calls the virtual three-argument load, so an override of
		// that method in a subclass is what runs.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(39)]
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion)
		{
			return load(aStream, aOffset, aAvailable);
		}

		// Builds a table with its own definition and aNbResus null-typed results from initValues,
		// ready for setResu or setResuValue by index.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 127, 98, 152, 106 })]
		public CNodeArgTblResu(com.lornetro.tracecli.ITracer aTracer, int aNbResus, int protocolVersion)
			: this(aTracer, true, com.lornetro.x3.comm.protocol.defs.CDefNodeArg.instaciateDefNodeArg("work", 81), protocolVersion)
		{
			initValues(aNbResus);
		}

		// Writes a space, the definition id, then =[ with the nbResus attribute, then each slot's
		// description separated by ';', and closes with ']'. Slots are walked only when hasElement
		// is true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 162, 127, 5, 146, 137, 104, 99, 133,
			133, 138, 106, 199, 106
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			aSB.append(' ').append(pNodeDefinitionArg.getId()).append("=[");
			com.lornetro.util.CStringFacilities.addInStringAttributs(aSB, "nbResus", getNbElement());
			if (hasElement())
			{
				int nbResus = getNbElement();
				for (int i = 0; i < nbResus; i++)
				{
					if (i > 0)
					{
						aSB.append(';');
					}
					addDescrInSB(aSB, i);
				}
			}
			aSB.append(']');
			return aSB;
		}

		// Same layout as the StringBuilder version, with the count written through appendDescr.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 162, 159, 5, 147, 137, 104, 99, 133,
			101, 138, 106, 199, 106
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.append(' ').append(pNodeDefinitionArg.getId()).append("=[");
			aTB.appendDescr("nbResus", getNbElement());
			if (hasElement())
			{
				int nbResus = getNbElement();
				for (int i = 0; i < nbResus; i++)
				{
					if (i > 0)
					{
						aTB.append(';');
					}
					addDescrInTB(aTB, i);
				}
			}
			aTB.append(']');
			return aTB;
		}

		// Equal when the other object is a CNodeArgTblResu of the same size and every non-null
		// slot here equals the other's result at the same index. Null slots on this side are not
		// compared.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 95, 98, 101, 163, 137, 163, 136, 143, 163,
			137, 104, 99, 133, 127, 2, 131, 167, 227, 69
		})]
		public override bool equals(object aObject)
		{
			if (this == aObject)
			{
				return true;
			}
			if (!(aObject is CNodeArgTblResu))
			{
				return false;
			}
			CNodeArgTblResu other = (CNodeArgTblResu)aObject;
			if (getNbElement() != other.size())
			{
				return false;
			}
			if (hasElement())
			{
				int nbResus = getNbElement();
				for (int i = 0; i < nbResus; i++)
				{
					if (pValues[i] != null && !pValues[i].equals(other.getResu(i)))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		// Starts from 32 and adds each slot's own description length; null slots add nothing.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 84, 98, 100, 137, 104, 99, 133, 107, 167 })]
		public override int getLengthOfDescr()
		{
			int length = 32;
			if (hasElement())
			{
				int nbResus = getNbElement();
				for (int i = 0; i < nbResus; i++)
				{
					length += getLengthOfDescr(i);
				}
			}
			return length;
		}

		// Replaces slot aIdx with a new result of the given type and value. aIdx must be below the
		// array length set by load, initValues or setArgValue.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 75, 98, 123 })]
		public virtual void setResu(int aIdx, int aTypeX3, string aValue)
		{
			CStructResu.jx();
			pValues[aIdx] = new CStructResu(pTracer, aTypeX3, aValue);
		}

		// Changes the value inside an existing result, so the slot must already hold one, as it
		// does after initValues.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 72, 66, 114 })]
		public virtual void setResuValue(int aIdx, int aTyp, int aValue)
		{
			pValues[aIdx].setValue(aTyp, aValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 70, 162, 113 })]
		public virtual void setResuValue(int aIdx, string aValue)
		{
			pValues[aIdx].setValue(aValue);
		}

		// Returns the live array, not a copy, so changes made through it are seen by serialize and
		// the description methods.
		[LineNumberTable(298)]
		public virtual CStructResu[] getResusInArray()
		{
			return pValues;
		}

		// Copies every slot, nulls included, into a new list of the same size. The list is new,
		// but the results in it are shared with this table.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/ArrayList<Ljava/lang/Object;>;")]
		[LineNumberTable(new byte[] { 159, 66, 98, 105, 104, 99, 133, 112, 135 })]
		public virtual java.util.ArrayList getResusInList()
		{
			int size = pValues.Length;
			java.util.ArrayList list = new java.util.ArrayList(size);
			for (int i = 0; i < size; i++)
			{
				list.add(pValues[i]);
			}
			return list;
		}

		// Total bytes serialize writes: the two header shorts plus the non-null results.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(334)]
		internal override int getSerializedLength()
		{
			return HEADER_LENGTH + getSerializedContentLength();
		}

		// Returns null for an index outside the table. Inside the table, the slot is expected to
		// hold a result.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(365)]
		public override string getStringValue(int aIdx)
		{
			return (!hasResu(aIdx)) ? null : pValues[aIdx].getValue();
		}

		// The length short holds the content length plus one short, so it covers the count field
		// and the results but not itself, which matches load adding the field width back. The
		// count written is the array length.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 23, 66, 150, 169, 139, 139 })]
		internal override int serialize(byte[] aStream, int aOffset)
		{
			aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, getSerializedContentLength() + com.lornetro.util.CBytesFacilities.LEN_OF_SHORT);
			int nbResus = pValues.Length;
			aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, nbResus);
			aOffset = serializeContent(aStream, aOffset);
			return aOffset;
		}

		// Accepts three kinds of input. Another result table of any of the three kinds has its
		// array shared, not copied. A java.util.ArrayList is converted element by element through
		// setOneArgValue. Raw bytes are parsed from offset 0 by the virtual three-argument load.
		// Any other type throws ClassCastException. Exceptions here are traced and then rethrown,
		// unlike in setOneArgValue.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		[LineNumberTable(new byte[]
		{
			159, 13, 98, 153, 114, 147, 137, 104, 136, 104,
			141, 99, 133, 111, 135, 99, 137, 104, 108, 195,
			255, 31, 72, 227, 60, 131, 116, 137
		})]
		internal override void setArgValue(object aValue)
		{
			try
			{
				if (aValue is CNodeArgTblResu || aValue is CNodeArgTblResuOld || aValue is CNodeArgTblResuAct)
				{
					pValues = ((CNodeArgTblResu)aValue).pValues;
					setNbElement(pValues.Length);
				}
				else if (aValue is java.util.ArrayList)
				{
					java.util.ArrayList list = (java.util.ArrayList)aValue;
					int size = list.size();
					setNbElement(size);
					pValues = new CStructResu[size];
					for (int i = 0; i < size; i++)
					{
						setOneArgValue(i, list.get(i));
					}
				}
				else if (aValue is byte[])
				{
					byte[] bytes = (byte[])aValue;
					load(bytes, 0, bytes.Length);
				}
				else
				{
					throw new java.lang.ClassCastException(com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, java.lang.Object.instancehelper_getClass(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(this))));
				}
			}
			catch (Exception ex)
			{
				Exception mapped = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				pTracer.trace(this, LIB_METHOD_SETARGVALUE, mapped);
				throw;
			}
		}

		[LineNumberTable(317)]
		static CNodeArgTblResu()
		{
			HEADER_LENGTH = 2 * CNodeArgShort.STREAM_LENGTH;
		}
	}
}
