/*
 * Keeps a list of CStructProperty items that are either added one by one or parsed from a
 * newline-separated UTF-8 text block in a byte stream. addProperty merges a property into an equal
 * entry already in the list (found by indexOf) instead of adding it twice. load reads a length and
 * decodes the text, then passes each line through addStringedProperty to addProperty. The loaded
 * flag is set only when the block is empty.
 */
using System;


using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.lornetro.util;

using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.protocol
{
	[Serializable]
	[Implements(new System.String[]{"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	public class CStructProperties:java.util.ArrayList, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
	{
		internal const System.String LABEL_LOADED = "Loaded";
		internal const System.String LABEL_NBPROPS = "NbProperties";
		internal const System.String LIB_METHOD_AP = "addProperty";
		internal const System.String LIB_NB_PROPS = "NbProperties";
		internal const System.String LIB_NB_VALUES = "NbValues";
		internal const System.String LIB_PROP_ID = "PropertieId";
		internal const System.String LIB_PROP_IDX = "PropertieIdx";
		private const long serialVersionUID = -8474687240492907949L;
		// Becomes true only when load meets a block of size 0.
		private bool pLoaded;
		internal com.lornetro.tracecli.ITracer pTracer;
		internal bool pTraceThisPropertiesOn;
		[LineNumberTable(new byte[]
			{
				159, 121, 162, 163, 137, 101, 99, 139, 142, 200, 
				121, 109, 109, 110, 115, 105, 112, 143
			})]
		public virtual void  addProperty(CStructProperty aProperty)
		{
			int lIndex = - 1;
			// indexOf relies on CStructProperty equality; on a match the new property's values are
			// appended to the existing entry, and -1 in the trace means a new entry was added.
			lIndex = indexOf(aProperty);
			CStructProperty localProperty;
			if (lIndex == - 1)
			{
				localProperty = aProperty;
				add(localProperty);
			}
			else
			{
				localProperty = (CStructProperty) get(lIndex);
				localProperty.appendValue(aProperty);
			}
			// Tracing needs both this list's flag and the tracer's buffer to be on.
			if (pTraceThisPropertiesOn && pTracer.isTraceBufferOn())
			{
				CTraceBuffer localTB = pTracer.popTraceBuffer();
				localTB.appendMethodName(LIB_METHOD_AP);
				localTB.appendDescr("PropertieIdx", lIndex);
				localTB.appendDescr("NbProperties", size());
				localProperty.addDescrInTB(localTB);
				pTracer.trace(this, 9, localTB);
				pTracer.pushTraceBuffer(localTB);
			}
		}
		[LineNumberTable(new byte[]{159, 126, 66, 114, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			
			CStringFacilities.addInStringDescr(aSB, "NbProperties", size());
			CStringFacilities.addInStringDescr(aSB, LABEL_LOADED, isLoaded());
			return aSB;
		}
		[LineNumberTable(new byte[]{159, 123, 130, 115, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer  addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("NbProperties", size());
			aTB.appendDescr(LABEL_LOADED, isLoaded());
			return aTB;
		}
		[LineNumberTable(new byte[]{159, 113, 98, 155})]
		public virtual void  addStringedProperty(System.String aStringedProperty)
		{
			addProperty(new com.lornetro.x3.comm.protocol.CStructProperty(pTracer, pTraceThisPropertiesOn, aStringedProperty));
		}
		[LineNumberTable(new byte[]{159, 130, 129, 67, 105, 104, 104})]
		internal CStructProperties(com.lornetro.tracecli.ITracer aTracer, bool aTraceThisPropertiesOn)
		{
			
			var traceThisPropertiesOn_ = aTraceThisPropertiesOn?1:0;
			pTracer = aTracer;
			pTraceThisPropertiesOn = (traceThisPropertiesOn_ != 0);
		}
		[LineNumberTable(new byte[]{159, 90, 98, 104})]
		private void  setLoaded()
		{
			this.pLoaded = true;
		}
		[LineNumberTable(new byte[]{159, 106, 130, 104, 171, 229, 70, 136, 168, 131, 245, 69, 165, 177, 107, 102, 138, 142, 106, 255, 8, 74, 227, 58, 195, 255, 0, 70, 167, 198})]
		internal virtual int load(byte[] aStream, int aOffset, int aAvailable)
		{
			// The layout is one byte at aOffset, a 4-byte size at aOffset+1 and the text from
			// aOffset+5; e.g. size 12 at offset 0 needs 17 bytes and returns 17.
			if (aAvailable >= 5)
			{
				int lSize = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset + 1);
				int lEndOffset = lSize + 5;
				// If the block is not fully available, the offset comes back unchanged, so the
				// caller can see nothing was consumed.
				if (aAvailable >= lEndOffset)
				{
					if (lSize > 0)
					{
						try
						{
							int c = lSize;
							// Looks at the last byte of the declared text; if it is a newline,
							// the text length is shortened by one before decoding.
							if (aStream.Length > aOffset + 4 + c && (sbyte) aStream[aOffset + 4 + c] == '\n')
							{
								c += - 1;
							}
							// Decodes c bytes starting right after the size field.
							System.String lC4Properties = System.Text.Encoding.UTF8.GetString(aStream, aOffset + 5, c);
							// A single line becomes one property; otherwise StringTokenizer splits
							// on newlines and skips empty tokens, so blank lines add nothing.
							int lIndex = lC4Properties.IndexOf('\n');
							if (lIndex == - 1)
							{
								addStringedProperty(lC4Properties);
							}
							else
							{
								java.util.StringTokenizer lTok = new java.util.StringTokenizer(lC4Properties, "\n");
								while (lTok.hasMoreTokens())
								{
									addStringedProperty(lTok.nextToken());
								}
							}
						}
						catch (System.Exception lE)
						{
							// Any failure while decoding or parsing a property is wrapped as a
							// CANT_READ CCommException.
							throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.CANT_READ, lE, "Can't read property ", new System.Object[]{lE});
						}
					}
					else
					{
						// Only the empty block marks the list as loaded; a non-empty one leaves
						// the flag unchanged.
						setLoaded();
					}
					aOffset += lEndOffset;
				}
			}
			return aOffset;
		}
		[LineNumberTable((ushort) 219)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual System.String toStringDescr()
		{
			return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
		}
		[LineNumberTable((ushort) 135)]
		internal virtual bool isLoaded()
		{
			return pLoaded;
		}
		[LineNumberTable((ushort) 128)]
		public virtual int getLengthOfDescr()
		{
			// Borrows the parameter's 32 per entry as a rough capacity hint, e.g. 4 properties
			// give 128.
			return size() * com.lornetro.x3.comm.protocol.CStructParam.LEN_OF_DESCR;
		}
	}
}
