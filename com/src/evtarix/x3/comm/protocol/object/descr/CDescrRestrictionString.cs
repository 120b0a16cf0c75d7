/*
 * String restriction that reads a maximum length from an XML restriction element and checks values
 * against it. intialise reads the element's base attribute. When that attribute contains "string",
 * it takes the value attribute of the first child element whose name contains "maxLength". A
 * maxLength of -1 means no limit, and isMatch then accepts any string.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object.descr
{
	public class CDescrRestrictionString : CDescrRestriction
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)24)]
		public override bool isMatch(string aValue)
		{
			// Example: with maxLength 5, "hello" (length 5) matches and "hello!" (length 6) does
			// not.
			return maxLength == -1 || java.lang.String.instancehelper_length(aValue) <= maxLength;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			127,
			17,
			127,
			6,
			115,
			127,
			12,
			253,
			61,
			234,
			71
		})]
		protected internal override void intialise()
		{
			// getRestriction() is used without a null check, so a restriction element must be set
			// before intialise runs.
			string baseType = getRestriction().getAttribute("base");
			if (baseType.Contains("string"))
			{
				int i = 0;
				// The loop ends as soon as maxLength is no longer -1, so any later maxLength child
				// is ignored. Names are matched with Contains, so a prefixed tag such as
				// xs:maxLength is found.
				while (i < getRestriction().getChildNodes().getLength() && maxLength == -1)
				{
					org.w3c.dom.Node node = getRestriction().getChildNodes().item(i);
					if (node is org.w3c.dom.Element)
					{
						string nodeName = node.getNodeName();
						if (nodeName.Contains("maxLength"))
						{
							maxLength = com.lornetro.util.CXStringUtils.strToInt(((org.w3c.dom.Element)node).getAttribute("value"), -1);
						}
					}
					i++;
				}
			}
		}

		[LineNumberTable((ushort)40)]
		public virtual int getMaxLength()
		{
			return maxLength;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			104
		})]
		public virtual void setMaxLength(int maxLength)
		{
			this.maxLength = maxLength;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			130,
			234,
			61,
			200
		})]
		public CDescrRestrictionString(org.w3c.dom.Element restricton) : base(restricton)
		{
			// The base constructor already ran intialise while maxLength still held 0, so the loop
			// condition was false and nothing was read. Setting maxLength to -1 and calling
			// intialise again here is what actually reads the limit.
			maxLength = -1;
			intialise();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			233,
			57,
			232,
			72
		})]
		public CDescrRestrictionString()
		{
			// An instance made without an element gets its limit later, through setRestriction or
			// setMaxLength.
			maxLength = -1;
		}

		private int maxLength;
	}
}
