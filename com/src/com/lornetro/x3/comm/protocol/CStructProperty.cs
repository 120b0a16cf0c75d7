using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;

namespace com.lornetro.x3.comm.protocol
{
	/// <summary>
	/// One "id=value" property carried by a properties extend or reply. On the wire it is a
	/// 5-byte header (the kind byte, then the int length of the text) followed by the UTF-8
	/// text "id=value". Two properties are equal when their ids are equal.
	/// </summary>
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CStructProperty : java.lang.Object, IDescriber, ITraceDescriber
	{
		public const bool TEXT = true;

		public const char SEPARATOR = '=';

		internal const int HEADER_LENGTH = 5;

		internal const byte KIND_TEXT = 0;

		internal const string LIB_ID = "id";

		internal const string LIB_VALUE = "val";

		internal const string TAG_PROPERTY = "property";

		protected internal ITracer pTracer;

		protected internal bool pTraceOn;

		private string pId;

		private string pValue;

		/// <summary>
		/// Splits "id=value" at the first '='; a text without '=' is a value without id.
		/// </summary>
		public CStructProperty(ITracer aTracer, bool aTraceOn, string aStringedProperty)
		{
			this.pTracer = aTracer;
			this.pTraceOn = aTraceOn;
			int sepIdx = (aStringedProperty == null) ? -1 : java.lang.String.instancehelper_indexOf(aStringedProperty, SEPARATOR);
			if (sepIdx < 0)
			{
				this.pId = null;
				this.pValue = aStringedProperty;
			}
			else
			{
				this.pId = java.lang.String.instancehelper_substring(aStringedProperty, 0, sepIdx);
				this.pValue = java.lang.String.instancehelper_substring(aStringedProperty, sepIdx + 1);
			}
		}

		public CStructProperty(ITracer aTracer, bool aTraceOn, string aId, string aValue)
		{
			this.pTracer = aTracer;
			this.pTraceOn = aTraceOn;
			this.pId = aId;
			this.pValue = aValue;
		}

		public virtual string getId()
		{
			return this.pId;
		}

		public virtual bool hasId()
		{
			return this.pId != null && java.lang.String.instancehelper_length(this.pId) != 0;
		}

		/// <summary>
		/// True when this property carries the given id.
		/// </summary>
		public virtual bool hasId(string aId)
		{
			return this.pId != null && java.lang.String.instancehelper_equals(this.pId, aId);
		}

		public virtual string getStrValue()
		{
			return this.pValue;
		}

		public virtual string getStrValueNotNull()
		{
			return (this.pValue == null) ? "" : this.pValue;
		}

		/// <summary>
		/// A value that is not an integer gives -1.
		/// </summary>
		public virtual int getIntValue()
		{
			return CXStringUtils.strToInt(this.pValue, -1);
		}

		/// <summary>
		/// Adds the value of another property with the same id, separated by a comma.
		/// </summary>
		public virtual void appendValue(CStructProperty aProperty)
		{
			if (aProperty.getStrValue() == null)
			{
				return;
			}
			this.pValue = (this.pValue == null || java.lang.String.instancehelper_length(this.pValue) == 0) ? aProperty.getStrValue() : new java.lang.StringBuilder().append(this.pValue).append(',').append(aProperty.getStrValue()).toString();
		}

		public virtual string getSerializedString()
		{
			if (!this.hasId())
			{
				return this.getStrValueNotNull();
			}
			return new java.lang.StringBuilder().append(this.pId).append(SEPARATOR).append(this.getStrValueNotNull()).toString();
		}

		protected internal virtual byte[] getSerializedBytes()
		{
			return java.lang.String.instancehelper_getBytes(this.getSerializedString(), "UTF-8");
		}

		/// <summary>
		/// Length in bytes of the UTF-8 text, without the header.
		/// </summary>
		public virtual int getLength()
		{
			return this.getSerializedBytes().Length;
		}

		public virtual int getSerializedLength()
		{
			return HEADER_LENGTH + this.getLength();
		}

		public virtual int serialize(byte[] aStream, int aOffset)
		{
			byte[] serializedBytes = this.getSerializedBytes();
			aStream[aOffset] = KIND_TEXT;
			CBytesFacilities.appendIntInBuffer(aStream, aOffset + 1, serializedBytes.Length);
			java.lang.System.arraycopy(serializedBytes, 0, aStream, aOffset + HEADER_LENGTH, serializedBytes.Length);
			return aOffset + HEADER_LENGTH + serializedBytes.Length;
		}

		public virtual java.lang.StringBuilder addXmlViewInSB(java.lang.StringBuilder aSB)
		{
			aSB.append('<').append(TAG_PROPERTY);
			if (this.hasId())
			{
				aSB.append(' ').append(LIB_ID).append("=\"").append(com.lornetro.util.xml.CXmlFacilities.stringToXmlValue(this.pId)).append('"');
			}
			aSB.append('>').append(com.lornetro.util.xml.CXmlFacilities.stringToXmlValue(this.getStrValueNotNull())).append("</").append(TAG_PROPERTY).append('>');
			return aSB;
		}

		public override bool equals(object obj)
		{
			if (!(obj is CStructProperty))
			{
				return false;
			}
			string id = ((CStructProperty)obj).getId();
			return (this.pId == null) ? (id == null) : java.lang.String.instancehelper_equals(this.pId, id);
		}

		public override int hashCode()
		{
			return (this.pId == null) ? 0 : java.lang.String.instancehelper_hashCode(this.pId);
		}

		public virtual int getLengthOfDescr()
		{
			return 16 + this.getSerializedString().Length;
		}

		public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, LIB_ID, this.pId);
			CStringFacilities.addInStringDescr(aSB, LIB_VALUE, this.pValue);
			return aSB;
		}

		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr(LIB_ID, new string[] { this.pId });
			aTB.appendDescr(LIB_VALUE, new string[] { this.pValue });
			return aTB;
		}

		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}
	}
}
