/*
 * Describes an extend entry of a protocol node, identified by one of ten type codes between 80 and
 * 94, each paired with a lowercase label. The label and code lookups are inverse switches over the
 * same pairs. The base constructor uses the first to turn a label into pType, and rendering uses
 * the second to turn pType back into text. Every extend has variable length, so its rendered len
 * is always "variable". In XML it becomes a self-closing ext element that carries the base
 * attributes.
 */
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol.defs
{

	public class CDefNodeExtend : CDefNodeElement
	{
		internal const string LABEL_TYPE_BINARY = "binary";
		
		internal const string LABEL_TYPE_SHORT_TBL = "short_tbl";
		
		internal const string LABEL_TYPE_PARAM_TBL = "param_tbl";
		
		internal const string LABEL_TYPE_PROPERTIES = "properties";
		
		internal const string LABEL_TYPE_PROPERTIES2 = "properties2";
		
		internal const string LABEL_TYPE_PROPERTY = "property";
		
		internal const string LABEL_TYPE_PROPERTY2 = "property2";
		
		internal const string LABEL_TYPE_RESU_OLD = "resu_old";
		
		internal const string LABEL_TYPE_RESU_TBL_OLD = "resu_old_tbl";
		
		internal const string LABEL_TYPE_TEXTUTF8 = "textutf8";
		
		public const int TYPE_BINARY = 90;
		
		public const int TYPE_SHORT_TBL = 93;
		
		public const int TYPE_PARAM_TBL = 94;
		
		public const int TYPE_PROPERTIES = 80;
		
		public const int TYPE_PROPERTIES2 = 81;
		
		public const int TYPE_PROPERTY = 83;
		
		public const int TYPE_PROPERTY2 = 84;
		
		public const int TYPE_RESU_OLD = 91;
		
		public const int TYPE_RESU_TBL_OLD = 92;
		
		public const int TYPE_TEXTUTF8 = 82;

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 107
		})]
		internal CDefNodeExtend(string aType, string aInfo)
		: base(aType, aInfo)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 66, 106, 141, 137, 106, 138
		})]
		internal override StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			// Wraps the base attributes between "<ext" and "/>"; no closing tag and no child
			// content are written.
			aSB.append('<');
			aSB.append("ext");
			base.addXmlViewInBuffer(aSB);
			aSB.append('/');
			aSB.append('>');
			return aSB;
		}
		
		[LineNumberTable(63)]
		internal virtual bool isBinary()
		{
			// Compares against code 90 only; the other binary-looking labels are not treated as
			// binary.
			return pType == TYPE_BINARY;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 66, 110, 100, 110, 100, 110, 
			100, 110, 100, 110, 100, 110, 100, 110, 
			100, 110, 100, 110, 100, 110, 132
		})]
		internal override int typeInStringToStype(string aType)
		{
			// Labels match case-insensitively, so "Binary" and "BINARY" both give 90; any other
			// label falls through to 0, the base class's unknown-type code.
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, (LABEL_TYPE_PROPERTIES)))
			{
				return 80;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_PROPERTIES2))
			{
				return 81;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_PROPERTY))
			{
				return 83;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_PROPERTY2))
			{
				return 84;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_TEXTUTF8))
			{
				return 82;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_BINARY))
			{
				return 90;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_RESU_OLD))
			{
				return 91;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_RESU_TBL_OLD))
			{
				return 92;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_PARAM_TBL))
			{
				return 94;
			}
			if (java.lang.String.instancehelper_equalsIgnoreCase(aType, LABEL_TYPE_SHORT_TBL))
			{
				return 93;
			}
			return 0;
		}
		
		[LineNumberTable(102)]
		internal override int typeToLength(int aType)
		{
			// Ignores the code: every extend, known or unknown, gets LEN_VARIABLE (-1).
			return -1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 162, 191, 41, 135, 135, 135, 
			135, 135, 135, 135, 135, 135, 135
		})]
		internal override string typeToString(int aType)
		{
			switch (aType)
			{
				case 80:
				{
					return LABEL_TYPE_PROPERTIES;
				}
				case 81:
				{
					return LABEL_TYPE_PROPERTIES2;
				}
				case 83:
				{
					return LABEL_TYPE_PROPERTY;
				}
				case 84:
				{
					return LABEL_TYPE_PROPERTY2;
				}
				case 82:
				{
					return LABEL_TYPE_TEXTUTF8;
				}
				case 90:
				{
					return LABEL_TYPE_BINARY;
				}
				case 91:
				{
					return LABEL_TYPE_RESU_OLD;
				}
				case 92:
				{
					return LABEL_TYPE_RESU_TBL_OLD;
				}
				case 94:
				{
					return LABEL_TYPE_PARAM_TBL;
				}
				case 93:
				{
					return LABEL_TYPE_SHORT_TBL;
				}
				default:
				{
					// An unknown code renders as the prefix followed directly by the number, so 0
					// gives "unknown type0".
					return new java.lang.StringBuilder().append(TYPE_UNKNOWN_LIB).append(aType).toString();
				}
			}
		}
	}
}
