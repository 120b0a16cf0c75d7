/*
 * Defines an exception that carries a numeric reason code with its message and turns that code
 * into a readable label. Each code has an int constant and a matching string constant, and
 * whyToString maps one to the other. toString builds a one-line description through
 * addStrinDescrInSB, which appends the runtime class name, the reason text from the base class and
 * the message. The constructors only forward the code, message, format arguments and cause to the
 * base class.
 */
namespace evtarix.x3.apptool.utils
{
	using global::com.lornetro.util;
	using global::java.lang;
	using global::java.util;
	using global::System.Runtime.Serialization;
	using global::IKVM.Attributes;

	[global::System.Serializable]
	public class CXException : global::com.lornetro.util.CException
	{
		/// <summary>
		/// Codes are grouped by tens according to their constant names: 10s for launch arguments,
		/// 20s for configuration, 40 for the work directory, 50s for data and filters, and 60s for
		/// lookups, commit and checkout. A new code needs both constants and a branch in
		/// whyToString, or it is shown through the numeric fallback.
		/// </summary>
		public const int CANT_BUILD_WORKDIR = 40;

		public const string CANT_BUILD_WORKDIR_LIB = "CANT_BUILD_WORKDIR";

		public const int CANT_EXEC_FILTER = 51;

		public const string CANT_EXEC_FILTER_LIB = "CANT_EXEC_FILTER";

		public const int CANT_FIND_ARG = 11;

		public const string CANT_FIND_ARG_LIB = "CANT_FIND_ARG";

		public const int CANT_FIND_DATASRC = 62;

		public const string CANT_FIND_DATASRC_LIB = "CANT_FIND_DATASRC";

		public const int CANT_FIND_DATASTUB = 61;

		public const string CANT_FIND_DATASTUB_LIB = "CANT_FIND_DATASTUB";

		public const int CANT_FIND_INTER = 60;

		public const string CANT_FIND_INTER_LIB = "CANT_FIND_INTER";

		public const int CANT_GET_DATA = 50;

		public const string CANT_GET_DATA_LIB = "CANT_GET_DATA";

		public const int CANT_LOAD_ARG = 10;

		public const string CANT_LOAD_ARG_LIB = "CANT_LOAD_ARG";

		public const int CANT_LOAD_CONFIG = 20;

		public const string CANT_LOAD_CONFIG_LIB = "CANT_LOAD_CONFIG";

		public const int CANT_LOAD_DSDEF = 22;

		public const string CANT_LOAD_DSDEF_LIB = "CANT_LOAD_DSDEF";

		public const int CANT_FIND_NODE = 63;

		public const string CANT_FIND_NODE_LIB = "CANT_FIND_NODE";

		public const int CANT_COMMIT = 65;

		public const string CANT_COMMIT_LIB = "CANT_COMMIT";

		public const int CANT_CHECKOUT = 66;

		public const string CANT_CHECKOUT_LIB = "CANT_CHECKOUT";

		/// <summary>
		/// These are the labels for the three fields that addStrinDescrInSB writes.
		/// </summary>
		private const string LIB_MESS = "mess";

		private const string LIB_WHY = "why";

		private const string LIB_CLASS = "class";

		private const long serialVersionUID = 3257849878812963122L;

		[LineNumberTable(123)]
		private string getName()
		{
			// Uses the runtime class, so a subclass reports its own simple name rather than
			// CXException.
			return global::java.lang.Object.instancehelper_getClass(this).getSimpleName();
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 162, 114, 114,
			114
		})]
		public virtual StringBuilder addStrinDescrInSB(StringBuilder aSB)
		{
			// The call order sets the order of the description: class, then reason, then message.
			// Each pair goes through addInStringDescr into the caller's builder, which is returned
			// for chaining.
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_CLASS, getName());
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_WHY, getWhyString());
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, LIB_MESS, base.getMessage());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 106
		})]
		public CXException(int aWhy) : base(aWhy)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 162, 107
		})]
		public CXException(int aWhy, string s) : base(aWhy, s)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 66, 108
		})]
		public CXException(int aWhy, string aFormat, params object[] aArgs) : base(aWhy, aFormat, aArgs)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 162, 110
		})]
		public CXException(int aWhy, global::System.Exception e, string aFormat, params object[] aArgs) : base(aWhy, e, aFormat, aArgs)
		{
		}

		[LineNumberTable(145)]
		public override string toString()
		{
			// A fresh builder means the text holds only this exception's three fields.
			return addStrinDescrInSB(new StringBuilder()).toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 130, 159, 105,
			135, 135, 135, 135, 135,
			135, 135, 135, 135, 135,
			135, 135, 135
		})]
		public override string whyToString(int aWhy)
		{
			// Each constant is checked in turn, and the order does not matter because every code
			// is distinct. For example, 22 returns CANT_LOAD_DSDEF_LIB.
			if (aWhy == CANT_LOAD_ARG)
			{
				return CANT_LOAD_ARG_LIB;
			}
			if (aWhy == CANT_FIND_ARG)
			{
				return CANT_FIND_ARG_LIB;
			}
			if (aWhy == CANT_LOAD_CONFIG)
			{
				return CANT_LOAD_CONFIG_LIB;
			}
			if (aWhy == CANT_LOAD_DSDEF)
			{
				return CANT_LOAD_DSDEF_LIB;
			}
			if (aWhy == CANT_BUILD_WORKDIR)
			{
				return CANT_BUILD_WORKDIR_LIB;
			}
			if (aWhy == CANT_GET_DATA)
			{
				return CANT_GET_DATA_LIB;
			}
			if (aWhy == CANT_EXEC_FILTER)
			{
				return CANT_EXEC_FILTER_LIB;
			}
			if (aWhy == CANT_FIND_INTER)
			{
				return CANT_FIND_INTER_LIB;
			}
			if (aWhy == CANT_FIND_DATASTUB)
			{
				return CANT_FIND_DATASTUB_LIB;
			}
			if (aWhy == CANT_FIND_DATASRC)
			{
				return CANT_FIND_DATASRC_LIB;
			}
			if (aWhy == CANT_FIND_NODE)
			{
				return CANT_FIND_NODE_LIB;
			}
			if (aWhy == CANT_COMMIT)
			{
				return CANT_COMMIT_LIB;
			}
			if (aWhy == CANT_CHECKOUT)
			{
				return CANT_CHECKOUT_LIB;
			}
			// A code with no constant, such as 30, falls back to padNumString with a width
			// argument of 3.
			return CStringFacilities.padNumString(aWhy, 3);
		}

		/// <summary>
		/// .NET serialization uses this constructor to rebuild the exception; it only hands the
		/// stored data to the base class.
		/// </summary>
		[HideFromJava]
		protected CXException(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
