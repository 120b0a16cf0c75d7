/*
 * Holds the shared names for structure XML: XML Schema node and attribute names, and the OBJECT,
 * ID, ROOT, IND and xlink names that CX3Structure writes as literal strings.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object
{
	public class CX3StructureDefs : java.lang.Object
	{
		/// <summary>
		/// Unlike the constants, this is a mutable static field. The static constructor sets it to
		/// ATTR_HREF, so it reads xlink:href unless reassigned.
		/// </summary>
		public static string STRUCT_IDREF;

		protected internal const string ATTR_IND = "IND";

		public const string NODE_IMPORT = "xs:import";

		public const string NODE_SCHEMA = "xs:schema";

		protected internal const string ATTR_SCHEMALOC = "schemaLocation";

		public const string NODEELEMENT = "xs:element";

		public const string NODECOMPLEXETYPE = "xs:complexType";

		public const string TYPE = "type";

		/// <summary>
		/// The @ escapes the C# keyword so the constant can be named namespace.
		/// </summary>
		public const string @namespace = "http://www.w3.org/1999/xlink";

		public const string L4GNAME = "name";

		public const string MAXOCCURS = "maxOccurs";

		public const string ATTR_ROOT = "ROOT";

		public const string ATTR_ID = "ID";

		public const string ELT_OBJECT = "OBJECT";

		public const string ATTR_HREF = "xlink:href";

		public const string ATTR_TYPE = "xlink:type";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void qm()
		{
		}

		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CX3StructureDefs()
		{
		}

		[LineNumberTable(10)]
		static CX3StructureDefs()
		{
			STRUCT_IDREF = ATTR_HREF;
		}
	}
}
