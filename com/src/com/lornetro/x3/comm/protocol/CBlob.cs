/*
 * Wraps a byte array together with a mime label, and describes it only by mime and size, never by
 * content. The bytes can be given raw, with the mime computed by CStructResu.calcMimeType, or as a
 * string decoded from hex or Base64. They can be read back raw, as hex or as Base64.
 */
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol
{
	public class CBlob : java.lang.Object, com.lornetro.util.IDescriber
	{
		private const string LABEL_MIMETYPE = "mime";

		private const string LABEL_SIZE = "size";

		private string pMime;

		private byte[] pValue;

		public CBlob(byte[] aValue)
			: this(aValue, com.lornetro.x3.comm.protocol.CStructResu.calcMimeType(aValue))
		{
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		public CBlob(string aValue)
			: this(stringToValue(aValue))
		{
		}

		public CBlob(byte[] aValue, string aMime)
		{
			this.pValue = aValue;
			this.pMime = aMime;
		}

		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		private static byte[] stringToValue(string aValue)
		{
			// Null or empty text gives an empty array rather than an exception.
			if (aValue == null || java.lang.String.instancehelper_length(aValue) == 0)
			{
				return new byte[0];
			}
			// Hex is tried first, so text that passes isHexaBufferBytes and is also valid Base64
			// is decoded as hex.
			if (com.lornetro.util.CBytesFacilities.isHexaBufferBytes(aValue))
			{
				return com.lornetro.util.CBytesFacilities.hexaBufferToBytes(aValue);
			}
			return com.lornetro.util.CBytesFacilities.base64BufferToBytes(aValue);
		}

		/// <summary>
		/// A null array counts as size 0.
		/// </summary>
		public virtual int size()
		{
			return (this.pValue == null) ? 0 : this.pValue.Length;
		}

		public virtual byte[] getValue()
		{
			return this.pValue;
		}

		public virtual string getValueBase64()
		{
			return com.lornetro.util.CBytesFacilities.byteBufferBin2Base64(this.getValue());
		}

		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "mime", this.pMime);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "size", this.size());
			return aSB;
		}

		public CBlob()
			: this(new byte[0], "")
		{
		}

		public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("mime", new string[] { this.pMime });
			aTB.appendDescr("size", this.size());
			return aTB;
		}

		/// <summary>
		/// Matches the 64-character starting capacity that toStringDescr gives its builder.
		/// </summary>
		public virtual int getLengthOfDescr()
		{
			return 64;
		}

		public virtual string getMime()
		{
			return this.pMime;
		}

		public virtual string getValueHexa()
		{
			return com.lornetro.util.CBytesFacilities.byteBufferBin2Hexa(this.getValue());
		}

		public virtual bool hasValue()
		{
			return this.pValue != null && this.pValue.Length > 0;
		}

		/// <summary>
		/// Returns the content as Base64, not the description; toStringDescr gives mime and size.
		/// </summary>
		public override string toString()
		{
			return this.getValueBase64();
		}

		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(64)).toString();
		}
	}
}
