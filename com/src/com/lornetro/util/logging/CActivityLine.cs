/*
 * Holds a piece of text together with a start index and an end index. A default-built line has
 * null text and -1 for both indices and counts as empty. The describer methods list both indices
 * and the text, cutting the text to 128 characters plus " ..." when it is longer.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.util.logging
{
	[SourceFile("CActivityRequesterStd.java")]
	public class CActivityLine : CObject
	{
		private string pText;
		private int pStartIndex;
		private int pEndIndex;
		private const string LABEL_SI = "StartIndex";
		private const string LABEL_EI = "EndIndex";
		private const string LABEL_TEXT = "Text";

		[LineNumberTable(new byte[]
		{
			159,
			12,
			98,
			243,
			47,
			136,
			136,
			232,
			78
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CActivityLine() : base(CObject.buildObjectId(ClassLiteral<CActivityLine>.Value))
		{
			this.pText = null;
			// -1 marks an unset line; isNull checks only this index.
			this.pStartIndex = -1;
			this.pEndIndex = -1;
		}

		[LineNumberTable(612)]
		internal virtual int getStartIndex()
		{
			return this.pStartIndex;
		}

		[LineNumberTable(604)]
		internal virtual int getEndIndex()
		{
			return this.pEndIndex;
		}

		[LineNumberTable(595), MethodImpl(MethodImplOptions.NoInlining)]
		private string getTrucatedText()
		{
			// Text of 128 characters or fewer is returned whole. A 200-character text becomes its
			// first 128 characters plus " ...", 132 in total. Null text has length -1 and is
			// returned as null.
			if (this.getTextLength() <= 128)
			{
				return this.getText();
			}
			return new java.lang.StringBuilder().append(this.getText().Substring(0, 128)).append(" ...").toString();
		}

		[LineNumberTable(587), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getTextLength()
		{
			// Returns -1 for null text, so null and empty ("" gives 0) can be told apart.
			return (this.pText is null) ? -1 : this.pText.Length;
		}

		[LineNumberTable(566)]
		internal virtual string getText()
		{
			return this.pText;
		}

		[LineNumberTable(new byte[]
		{
			159,
			10,
			162,
			105,
			104,
			104,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal CActivityLine(string aText, int aStartIndex, int aEndIndex) : this()
		{
			this.pText = aText;
			this.pStartIndex = aStartIndex;
			this.pEndIndex = aEndIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			7,
			162,
			114,
			114,
			114
		})]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "StartIndex", this.getStartIndex());
			CStringFacilities.addInStringDescr(aSB, "EndIndex", this.getEndIndex());
			CStringFacilities.addInStringDescr(aSB, "Text", this.getTrucatedText());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159,
			4,
			162,
			115,
			115,
			124
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("StartIndex", this.getStartIndex());
			aTB.appendDescr("EndIndex", this.getEndIndex());
			aTB.appendDescr("Text", new string[]
			{
				this.getTrucatedText()
			});
			return aTB;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(574)]
		internal virtual bool isNull()
		{
			// Depends on the start index alone; the text and the end index are not checked.
			return this.getStartIndex() == -1;
		}

		[LineNumberTable(579), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool hasText()
		{
			// False for both null and empty text.
			return this.getTextLength() > 0;
		}
	}
}
