/*
 * Defines a fixed set of ten segment kinds as a Java-style enum. The static constructor creates
 * each kind once and lists it in ordinal order in allValues. Callers reach the same instances
 * through the internal fields, the public upper-case properties or the short internal aliases, so
 * every predicate can test the kind by reference equality. The isSegment predicates each match one
 * constant, isPopable groups the three reply kinds, and getKindOfReadSeg turns a kind's constant
 * name into a read key. values() and valueOf give list and name lookup, and the nested __Enum
 * repeats the constants for .NET code.
 */
using ikvm.@internal;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.protocol
{
	[Signature("Ljava/lang/Enum<Lcom/lornetro/x3/comm/protocol/ESegmentKind;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class ESegmentKind : global::java.lang.Enum
	{
		/// <summary>
		/// Each of the ten fields below holds the only instance of its kind, assigned once in the
		/// static constructor. The properties and aliases further down return these same
		/// references, which is why the predicates can compare with == instead of equals.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segBin;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segFlow;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segLaunch;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segLine;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segNode;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segReplyByte;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segReplyShort;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segReplyProperties;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segRequestAction;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static ESegmentKind segUnknown;

		/// <summary>
		/// Prefix for read keys, used only by getKindOfReadSeg; changing it changes the key
		/// produced for every kind.
		/// </summary>
		private const string CONN_READ = "CONN_READ_";

		/// <summary>
		/// Holds the constants in ordinal order; values() hands out clones, so this array itself
		/// never leaves the class.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static ESegmentKind[] allValues;

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void instancehelper_init()
		{
		}

		/// <summary>
		/// True only for segRequestAction; the reply kinds are not counted here, and segUnknown
		/// matches none of the isSegment predicates nor isPopable.
		/// </summary>
		[LineNumberTable(56)]
		public bool isSegmentAction()
		{
			return this == segRequestAction;
		}

		[LineNumberTable(64)]
		public bool isSegmentBinary()
		{
			return this == segBin;
		}

		[LineNumberTable(96)]
		public bool isSegmentNode()
		{
			return this == segNode;
		}

		[LineNumberTable(48)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isPopable()
		{
			// Only the three reply kinds count as popable; segUnknown and every request or data
			// kind return false.
			return (isSegmentReplyByte() || isSegmentReplyShort() || isSegmentReplyProperties()) ? true : false;
		}

		[LineNumberTable(129)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Returns the declared constant name, so the text matches what valueOf accepts.
			return this.name();
		}

		[LineNumberTable(40)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getKindOfReadSeg()
		{
			// Builds the read key from the constant name, not from toString(); for segReplyByte
			// the result is "CONN_READ_SEGREPLY_BYTE", and for segUnknown it is
			// "CONN_READ_unknown".
			return new global::java.lang.StringBuilder().append(CONN_READ).append(this.name()).toString();
		}

		[LineNumberTable(80)]
		public bool isSegmentLaunch()
		{
			return this == segLaunch;
		}

		[LineNumberTable(88)]
		public bool isSegmentLine()
		{
			return this == segLine;
		}

		[LineNumberTable(104)]
		public bool isSegmentReplyByte()
		{
			return this == segReplyByte;
		}

		[LineNumberTable(112)]
		public bool isSegmentReplyShort()
		{
			return this == segReplyShort;
		}

		[LineNumberTable(120)]
		public bool isSegmentReplyProperties()
		{
			return this == segReplyProperties;
		}

		[LineNumberTable(72)]
		public bool isSegmentFlow()
		{
			return this == segFlow;
		}

		/// <summary>
		/// The ordinal passed here is what ordinal() later returns and must equal the kind's
		/// position in allValues and in __Enum. The constructor is private, so no kinds beyond the
		/// ten created in the static constructor can exist.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		[Signature("()V")]
		private ESegmentKind(string aEnumName, int aOrdinal) : base(aEnumName, aOrdinal)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public static ESegmentKind[] values()
		{
			// Returns a copy each call, so callers may change the array without altering the
			// shared constant list.
			return (ESegmentKind[])allValues.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public static ESegmentKind valueOf(string name)
		{
			// Matches the declared constant name exactly and case-sensitively, so "SEGBIN" works
			// but "segBin" does not.
			return (ESegmentKind)global::java.lang.Enum.valueOf(ClassLiteral<ESegmentKind>.Value, name);
		}

		/// <summary>
		/// Creates the constants with ordinals 0 to 9 in declaration order; for example
		/// segReplyShort gets ordinal 6, so values()[6] is segReplyShort and __Enum.SEGREPLY_SHORT
		/// has the underlying value 6.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 113, 113, 113, 113, 113, 113, 113,
			113, 113, 242, 53
		})]
		static ESegmentKind()
		{
			segBin = new ESegmentKind("SEGBIN", 0);
			segFlow = new ESegmentKind("SEGFLOW", 1);
			segLaunch = new ESegmentKind("SEGLAUNCH", 2);
			segLine = new ESegmentKind("SEGLINE", 3);
			segNode = new ESegmentKind("SEGNODE", 4);
			segReplyByte = new ESegmentKind("SEGREPLY_BYTE", 5);
			segReplyShort = new ESegmentKind("SEGREPLY_SHORT", 6);
			segReplyProperties = new ESegmentKind("SEGREPLY_PROPERTIES", 7);
			segRequestAction = new ESegmentKind("SEGREQUEST_ACTION", 8);
			// The last constant is named "unknown" in lower case, so valueOf("UNKNOWN") fails;
			// only the exact name "unknown" resolves to it.
			segUnknown = new ESegmentKind("unknown", 9);
			// The array order must match the ordinals assigned above; values() copies it as is, so
			// reordering entries here would make values()[i] disagree with that kind's ordinal().
			allValues = new ESegmentKind[]
			{
				segBin,
				segFlow,
				segLaunch,
				segLine,
				segNode,
				segReplyByte,
				segReplyShort,
				segReplyProperties,
				segRequestAction,
				segUnknown
			};
		}

		/// <summary>
		/// Each public property returns the field set in the static constructor and is named after
		/// the constant name, such as SEGREPLY_BYTE returning segReplyByte, so the property name is
		/// also the string valueOf accepts.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGBIN
		{
			[HideFromJava]
			get
			{
				return segBin;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGFLOW
		{
			[HideFromJava]
			get
			{
				return segFlow;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGLAUNCH
		{
			[HideFromJava]
			get
			{
				return segLaunch;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGLINE
		{
			[HideFromJava]
			get
			{
				return segLine;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGNODE
		{
			[HideFromJava]
			get
			{
				return segNode;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGREPLY_BYTE
		{
			[HideFromJava]
			get
			{
				return segReplyByte;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGREPLY_SHORT
		{
			[HideFromJava]
			get
			{
				return segReplyShort;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGREPLY_PROPERTIES
		{
			[HideFromJava]
			get
			{
				return segReplyProperties;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind SEGREQUEST_ACTION
		{
			[HideFromJava]
			get
			{
				return segRequestAction;
			}
		}

		/// <summary>
		/// This property is lower case to match the constant name "unknown", unlike the upper-case
		/// properties above it.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static ESegmentKind unknown
		{
			[HideFromJava]
			get
			{
				return segUnknown;
			}
		}

		// Short names under which the generated callers reach the constants, in declaration order
		// (ke SEGBIN, kf SEGFLOW, kh SEGLINE, ki SEGNODE, kl SEGREPLY_PROPERTIES,
		// km SEGREQUEST_ACTION).
		[HideFromJava]
		internal static ESegmentKind ke => segBin;

		[HideFromJava]
		internal static ESegmentKind kf => segFlow;

		[HideFromJava]
		internal static ESegmentKind kh => segLine;

		[HideFromJava]
		internal static ESegmentKind ki => segNode;

		[HideFromJava]
		internal static ESegmentKind kl => segReplyProperties;

		[HideFromJava]
		internal static ESegmentKind km => segRequestAction;

		/// <summary>
		/// Mirrors the Java constants for .NET callers, and its member order must stay in step with
		/// the ordinals given in the static constructor.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			SEGBIN,
			SEGFLOW,
			SEGLAUNCH,
			SEGLINE,
			SEGNODE,
			SEGREPLY_BYTE,
			SEGREPLY_SHORT,
			SEGREPLY_PROPERTIES,
			SEGREQUEST_ACTION,
			unknown
		}
	}
}
