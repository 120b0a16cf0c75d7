/*
 * Defines the reply element of a protocol definition, mapping the names TCHAR and void to codes 60
 * and 70. The base constructor calls typeInStringToStype and then typeToLength, so a reply built
 * from an unrecognised name gets code 0 and length 0. typeToString turns the code back into a
 * name, and addXmlViewInBuffer wraps the base attributes in a self-closing defrep tag.
 */
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;


namespace com.lornetro.x3.comm.protocol.defs
{

	/// <summary>
	/// Reply definition: TCHAR has variable length, void has length 0.
	/// </summary>
	public class CDefNodeReply : CDefNodeElement
	{
		internal const int TYPE_TCHAR = 60;
		
		internal const int TYPE_VOID = 70;
		
		internal const int TYPE_TCHAR_LEN = -1;
		
		internal const int TYPE_VOID_LEN = 0;
		
		internal const string TYPE_TCHAR_LIB = "TCHAR";
		
		internal const string TYPE_VOID_LIB = "void";

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 107
		})]
		internal CDefNodeReply(string aType, string aInfo)
		: base(aType, aInfo)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 106, 141, 137, 106, 138
		})]
		internal override StringBuilder addXmlViewInBuffer(StringBuilder aSB)
		{
			// The base attributes go between the tag name and the closing "/>", so the element
			// never has children.
			aSB.append('<');
			aSB.append("defrep");
			base.addXmlViewInBuffer(aSB);
			aSB.append('/');
			aSB.append('>');
			return aSB;
		}

        /// <summary>
        /// Case-insensitive; any other name gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 66, 113, 145
		})]
		internal override int typeInStringToStype(string aType)
		{
			if (String.instancehelper_equalsIgnoreCase(aType, (TYPE_TCHAR_LIB)))
				return TYPE_TCHAR;
			if (String.instancehelper_equalsIgnoreCase(aType, TYPE_VOID_LIB))
				return TYPE_VOID;
			return 0;
		}
		
		/// <summary>
		/// Everything except TCHAR, including void and unknown codes, gets length 0, so the
		/// description writers print no len for it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 149, 99, 99
		})]
		internal override int typeToLength(int aType)
		{
			if (aType == TYPE_TCHAR)
			{
				// -1 matches the base LEN_VARIABLE marker, so isVariableLength is true and the
				// describers print "variable".
				return -1;
			}
			return 0;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 149, 103, 103
		})]
		internal override string typeToString(int aType)
		{
			if (aType == TYPE_TCHAR)
			{
				return TYPE_TCHAR_LIB;
			}
			if (aType == TYPE_VOID)
			{
				return TYPE_VOID_LIB;
			}
			// The label and number are joined with no space, so code 0 gives "unknown type0".
			return (new StringBuilder()).append(TYPE_UNKNOWN_LIB).append(aType).toString();
		}
	}
}
