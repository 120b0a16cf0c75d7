/*
 * Models one protocol argument definition: an id kept here, plus a numeric type code and info text
 * passed to the CDefNodeElement base. The overrides give this element its type tables:
 * typeInStringToStype maps a type name to a code, typeToLength maps a code to a byte length, and
 * typeToString maps a code back to its name. The three describe methods each call the base version
 * first and then add the id, so the base fields and the id come out as one sequence.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using com.lornetro.tracecli;
using com.lornetro.util;

namespace com.lornetro.x3.comm.protocol.defs;

/// <summary>
/// An argument definition: a protocol type code held by the base element, plus an id. It can
/// describe itself as text, as trace output or as a self-closing XML element.
/// </summary>
[Implements(new string[]
{
	"com.lornetro.util.IDescriber",
	"com.lornetro.tracecli.ITraceDescriber"
})]
public class CDefNodeArg : CDefNodeElement, IDescriber, ITraceDescriber
{
	// The argument's id. It is the last entry in the text and trace descriptions and the id
	// attribute in the XML view.
	private string pId;

	public virtual string getId()
	{
		return this.pId;
	}

	// Public factory. Every argument built through it carries ARG_FROM_XML as its info text,
	// whatever the caller's real source.
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static CDefNodeArg instaciateDefNodeArg(string aId, int aType)
	{
		return new CDefNodeArg(aId, aType, CDefNodeArg.ARG_FROM_XML);
	}

	// The type arrives here as a numeric code such as 64. pId is assigned only after the base
	// constructor returns, so it is still null while that constructor runs.
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 116, 66, 107, 104
	})]
	internal CDefNodeArg(string aId, int aType, string aInfo) : base(aType, aInfo)
	{
		this.pId = aId;
	}

	// Same as the int overload, but the type arrives as a name such as "int" instead of a code.
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 114, 130, 107, 104
	})]
	internal CDefNodeArg(string aId, string aType, string aInfo) : base(aType, aInfo)
	{
		this.pId = aId;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 109, 98, 105, 114
	})]
	public override StringBuilder addDescrInSB(StringBuilder aSB)
	{
		// The base fields are written first and the id last, so the id always closes this
		// argument's description.
		base.addDescrInSB(aSB);
		CStringFacilities.addInStringDescr(aSB, "id", this.pId);
		// Returns the builder it was given, so a container can append several arguments into one
		// builder in turn.
		return aSB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 106, 66, 105, 124
	})]
	public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		// Same order as the text description: base fields first, then the id.
		base.addDescrInTB(aTB);
		// The id is wrapped in a one-element array, the form appendDescr takes here for a plain
		// text value.
		aTB.appendDescr("id", new string[]
		{
			this.pId
		});
		return aTB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 104, 162, 106, 141, 105, 146, 106, 138
	})]
	internal override StringBuilder addXmlViewInBuffer(StringBuilder aSB)
	{
		// The order matters: the element name must come before the base attributes, the id
		// attribute follows them, and "/>" closes the tag. For example: <defarg ... id="x"/>. An
		// argument has no child content.
		aSB.append('<');
		aSB.append("defarg");
		base.addXmlViewInBuffer(aSB);
		CStringFacilities.addInStringAttributs(aSB, "id", this.pId);
		aSB.append('/');
		aSB.append('>');
		return aSB;
	}

	// Internal, so only code in this assembly can change an argument's id after construction.
	[LineNumberTable(new byte[]
	{
		159, 97, 66, 104
	})]
	internal virtual void setId(string aId)
	{
		this.pId = aId;
	}

	// Tests the names in order and returns on the first match, ignoring case, so "Short_Tbl" and
	// "short_tbl" both give 49. A name that matches none of them gives 0.
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 95, 98, 113, 116, 113, 113, 113, 113, 113,
		113, 113, 113, 113, 116, 116, 113, 113, 113, 113,
		116, 113
	})]
	internal override int typeInStringToStype(string aType)
	{
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "car"))
		{
			return 16;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "bytes"))
		{
			return 176;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "car_tbl"))
		{
			return 17;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "bools"))
		{
			return 32;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "bools_tbl"))
		{
			return 33;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "short"))
		{
			return 48;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "short_tbl"))
		{
			return 49;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "int"))
		{
			return 64;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "int_tbl"))
		{
			return 65;
		}
		// "resu" gives 80 and "resu_tbl" gives 81. The two later resu variants map to 145 and 161,
		// which are their table codes.
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "resu"))
		{
			return 80;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "resu_tbl"))
		{
			return 81;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "resu_tbl_old"))
		{
			return 145;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "resu_tbl_act"))
		{
			return 161;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "string"))
		{
			return 96;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "string_tbl"))
		{
			return 97;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "param"))
		{
			return 112;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "param_tbl"))
		{
			return 113;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "ist"))
		{
			return 128;
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase(aType, "ist_tbl"))
		{
			return 113;
		}
		// 0 matches no TYPE_ constant, so typeToLength(0) then gives 0 and typeToString(0) gives
		// the unknown-type text followed by "0".
		return 0;
	}

	// Maps a code to its fixed byte length, for example 64 gives 4 and 48 gives 2. Every table
	// code and every variable-length scalar gives -1. A code not listed gives 0, which sets it
	// apart from the -1 of a variable length.
	[LineNumberTable(new byte[]
	{
		159, 88, 98, 159, 160, 105, 99, 99, 99, 99,
		99, 99, 99, 99, 99, 99, 99, 99, 99, 99,
		99, 99, 99, 99
	})]
	internal override int typeToLength(int aType)
	{
		switch (aType)
		{
			case TYPE_BYTE:
				return TYPE_BYTE_LEN;
			case TYPE_BYTE_TBL:
				return TYPE_BYTE_TBL_LEN;
			case TYPE_BOOLS:
				return TYPE_BOOLS_LEN;
			case TYPE_BOOLS_TBL:
				return TYPE_BOOLS_TBL_LEN;
			case TYPE_SHORT:
				return TYPE_SHORT_LEN;
			case TYPE_SHORT_TBL:
				return TYPE_SHORT_TBL_LEN;
			case TYPE_INT:
				return TYPE_INT_LEN;
			case TYPE_INT_TBL:
				return TYPE_INT_TBL_LEN;
			case TYPE_RESU:
				return TYPE_RESU_LEN;
			case TYPE_RESU_TBL:
				return TYPE_RESU_TBL_LEN;
			case TYPE_STRING:
				return TYPE_STRING_LEN;
			case TYPE_STRING_TBL:
				return TYPE_STRING_TBL_LEN;
			case TYPE_PARAM:
				return TYPE_PARAM_LEN;
			case TYPE_PARAM_TBL:
				return TYPE_PARAM_TBL_LEN;
			case TYPE_IST:
				return TYPE_IST_LEN;
			case TYPE_RESU_TBL_OLD:
				return TYPE_RESU_TBL_OLD_LEN;
			case TYPE_RESU_TBL_ACT:
				return TYPE_RESU_TBL_ACT_LEN;
			// "bytes" (176) is variable-length (-1), while the single byte type (16) is always 1
			// byte long.
			case TYPE_BYTES:
				return TYPE_BYTES_LEN;
			default:
				return 0;
		}
	}

	// For each listed code it returns the name typeInStringToStype accepts, so 65 becomes
	// "int_tbl", and parsing "int_tbl" gives 65 again.
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 81, 162, 159, 160, 114, 103, 103, 103, 103,
		103, 103, 103, 103, 103, 103, 103, 103, 103, 103,
		103, 103, 103, 103
	})]
	internal override string typeToString(int aType)
	{
		switch (aType)
		{
			case TYPE_BYTE:
				return TYPE_BYTE_LIB;
			case TYPE_BYTE_TBL:
				return TYPE_BYTE_TBL_LIB;
			case TYPE_BOOLS:
				return TYPE_BOOLS_LIB;
			case TYPE_BOOLS_TBL:
				return TYPE_BOOLS_TBL_LIB;
			case TYPE_SHORT:
				return TYPE_SHORT_LIB;
			case TYPE_SHORT_TBL:
				return TYPE_SHORT_TBL_LIB;
			case TYPE_INT:
				return TYPE_INT_LIB;
			case TYPE_INT_TBL:
				return TYPE_INT_TBL_LIB;
			case TYPE_RESU:
				return TYPE_RESU_LIB;
			case TYPE_RESU_TBL:
				return TYPE_RESU_TBL_LIB;
			case TYPE_STRING:
				return TYPE_STRING_LIB;
			case TYPE_STRING_TBL:
				return TYPE_STRING_TBL_LIB;
			case TYPE_PARAM:
				return TYPE_PARAM_LIB;
			case TYPE_PARAM_TBL:
				return TYPE_PARAM_TBL_LIB;
			case TYPE_IST:
				return TYPE_IST_LIB;
			case TYPE_RESU_TBL_OLD:
				return TYPE_RESU_TBL_OLD_LIB;
			case TYPE_RESU_TBL_ACT:
				return TYPE_RESU_TBL_ACT_LIB;
			case TYPE_BYTES:
				return TYPE_BYTES_LIB;
			default:
				// An unlisted code is not rejected. It becomes the inherited TYPE_UNKNOWN_LIB
				// prefix followed by the code in decimal, so 7 ends with "7".
				return CDefNodeArg.TYPE_UNKNOWN_LIB + aType;
		}
	}

	// Scalar codes step by 16: 16, 32 and so on up to 176. In most cases the table variant of a
	// type is its scalar code plus 1, for example int is 64 and int_tbl is 65.
	public const int TYPE_BYTE = 16;

	public const int TYPE_BOOLS = 32;

	public const int TYPE_SHORT = 48;

	public const int TYPE_INT = 64;

	public const int TYPE_RESU = 80;

	public const int TYPE_STRING = 96;

	public const int TYPE_PARAM = 112;

	public const int TYPE_IST = 128;

	// 144 and 160 have no case in typeToLength or typeToString. An argument with either code
	// therefore gets length 0 and the unknown-type text.
	public const int TYPE_RESU_OLD = 144;

	public const int TYPE_RESU_ACT = 160;

	public const int TYPE_BYTES = 176;

	public const int TYPE_BYTE_TBL = 17;

	public const int TYPE_BOOLS_TBL = 33;

	public const int TYPE_SHORT_TBL = 49;

	public const int TYPE_INT_TBL = 65;

	public const int TYPE_RESU_TBL = 81;

	public const int TYPE_STRING_TBL = 97;

	public const int TYPE_PARAM_TBL = 113;

	public const int TYPE_IST_TBL = 113;

	public const int TYPE_RESU_TBL_OLD = 145;

	public const int TYPE_RESU_TBL_ACT = 161;

	// Lengths are in bytes. -1 marks a length that is not fixed by the type, and callers that add
	// lengths together see it as -1.
	internal const int TYPE_BYTE_LEN = 1;

	internal const int TYPE_BYTES_LEN = -1;

	internal const int TYPE_BOOLS_LEN = 1;

	internal const int TYPE_SHORT_LEN = 2;

	internal const int TYPE_INT_LEN = 4;

	internal const int TYPE_RESU_LEN = -1;

	internal const int TYPE_STRING_LEN = -1;

	internal const int TYPE_PARAM_LEN = -1;

	// ist is the only fixed-length type longer than 4 bytes. A single ist adds 6 to a summed
	// argument length.
	internal const int TYPE_IST_LEN = 6;

	internal const int TYPE_BYTE_TBL_LEN = -1;

	internal const int TYPE_BOOLS_TBL_LEN = -1;

	internal const int TYPE_SHORT_TBL_LEN = -1;

	internal const int TYPE_INT_TBL_LEN = -1;

	internal const int TYPE_RESU_TBL_LEN = -1;

	internal const int TYPE_RESU_TBL_OLD_LEN = -1;

	internal const int TYPE_RESU_TBL_ACT_LEN = -1;

	internal const int TYPE_STRING_TBL_LEN = -1;

	internal const int TYPE_PARAM_TBL_LEN = -1;

	internal const int TYPE_IST_TBL_LEN = -1;

	// These names are what typeInStringToStype accepts and what typeToString returns. A name
	// changed here must also be changed there.
	public const string TYPE_BYTE_LIB = "car";

	public const string TYPE_BYTES_LIB = "bytes";

	public const string TYPE_BOOLS_LIB = "bools";

	public const string TYPE_SHORT_LIB = "short";

	public const string TYPE_INT_LIB = "int";

	public const string TYPE_RESU_LIB = "resu";

	public const string TYPE_STRING_LIB = "string";

	public const string TYPE_PARAM_LIB = "param";

	public const string TYPE_IST_LIB = "ist";

	internal const string TYPE_BYTE_TBL_LIB = "car_tbl";

	internal const string TYPE_BOOLS_TBL_LIB = "bools_tbl";

	internal const string TYPE_SHORT_TBL_LIB = "short_tbl";

	internal const string TYPE_INT_TBL_LIB = "int_tbl";

	internal const string TYPE_RESU_TBL_LIB = "resu_tbl";

	internal const string TYPE_RESU_TBL_OLD_LIB = "resu_tbl_old";

	internal const string TYPE_RESU_TBL_ACT_LIB = "resu_tbl_act";

	internal const string TYPE_STRING_TBL_LIB = "string_tbl";

	internal const string TYPE_PARAM_TBL_LIB = "param_tbl";

	internal const string TYPE_IST_TBL_LIB = "ist_tbl";

	// These are info texts stored on the base element. They record where an argument came from.
	internal const string ARG_TRANSLATED = "argument traduit";

	// instaciateDefNodeArg passes this text to the base as the info of each argument it creates.
	internal const string ARG_FROM_XML = "argument from xml";
}
