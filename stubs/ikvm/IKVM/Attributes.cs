// Stand-in for IKVM.Attributes (the metadata attributes IKVM puts on code compiled from Java).
using System;

namespace IKVM.Attributes
{
	[Flags]
	public enum Modifiers : ushort
	{
		Public = 0x0001,
		Private = 0x0002,
		Protected = 0x0004,
		Static = 0x0008,
		Final = 0x0010,
		Super = 0x0020,
		Synchronized = 0x0020,
		Volatile = 0x0040,
		Bridge = 0x0040,
		Transient = 0x0080,
		VarArgs = 0x0080,
		Native = 0x0100,
		Interface = 0x0200,
		Abstract = 0x0400,
		Strictfp = 0x0800,
		Synthetic = 0x1000,
		Annotation = 0x2000,
		Enum = 0x4000,
		Mandated = 0x8000,
		AccessMask = Public | Private | Protected,
		VisibilityMask = Public | Private | Protected
	}

	[Flags]
	public enum HideFromJavaFlags
	{
		None = 0,
		Code = 1,
		Reflection = 2,
		StackWalk = 4,
		StackTrace = 8,
		StubCode = 16,
		Dynamic = 32,
		All = -1
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class LineNumberTableAttribute : Attribute
	{
		private readonly byte[] table;
		private readonly int line;

		public LineNumberTableAttribute(byte[] table)
		{
			this.table = table;
			line = -1;
		}

		public LineNumberTableAttribute(ushort line)
		{
			this.line = line;
		}

		public LineNumberTableAttribute(int line)
		{
			this.line = line;
		}

		public byte[] Table => table;

		public int Line => line;
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ThrowsAttribute : Attribute
	{
		public ThrowsAttribute(params string[] classes)
		{
			this.classes = classes;
		}

		public ThrowsAttribute(params Type[] types)
		{
			this.types = types;
			classes = Array.ConvertAll(types ?? new Type[0], t => t.FullName);
		}

		public readonly string[] classes;
		public readonly Type[] types;
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class SignatureAttribute : Attribute
	{
		public SignatureAttribute(string signature)
		{
			Signature = signature;
		}

		public string Signature { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ModifiersAttribute : Attribute
	{
		public ModifiersAttribute(Modifiers modifiers)
		{
			Modifiers = modifiers;
		}

		public ModifiersAttribute(Modifiers modifiers, bool isInternal)
		{
			Modifiers = modifiers;
			IsInternal = isInternal;
		}

		public Modifiers Modifiers { get; }

		public bool IsInternal { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class HideFromJavaAttribute : Attribute
	{
		public HideFromJavaAttribute()
		{
			Flags = HideFromJavaFlags.All;
		}

		public HideFromJavaAttribute(HideFromJavaFlags flags)
		{
			Flags = flags;
		}

		public HideFromJavaFlags Flags { get; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate, AllowMultiple = false)]
	public sealed class ImplementsAttribute : Attribute
	{
		public ImplementsAttribute(params string[] interfaces)
		{
			Interfaces = interfaces;
		}

		public string[] Interfaces { get; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate, AllowMultiple = false)]
	public sealed class SourceFileAttribute : Attribute
	{
		public SourceFileAttribute(string file)
		{
			SourceFile = file;
		}

		public string SourceFile { get; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate, AllowMultiple = false)]
	public sealed class InnerClassAttribute : Attribute
	{
		public InnerClassAttribute(string innerClassName, Modifiers modifiers)
		{
			InnerClassName = innerClassName;
			Modifiers = modifiers;
		}

		public string InnerClassName { get; }

		public Modifiers Modifiers { get; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate, AllowMultiple = false)]
	public sealed class EnclosingMethodAttribute : Attribute
	{
		public EnclosingMethodAttribute(string className, string methodName, string methodSig)
		{
			ClassName = className;
			MethodName = methodName;
			MethodSignature = methodSig;
		}

		public string ClassName { get; }

		public string MethodName { get; }

		public string MethodSignature { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class NameSigAttribute : Attribute
	{
		public NameSigAttribute(string name, string sig)
		{
			Name = name;
			Sig = sig;
		}

		public string Name { get; }

		public string Sig { get; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class AnnotationDefaultAttribute : Attribute
	{
		public AnnotationDefaultAttribute(object defaultValue)
		{
			Value = defaultValue;
		}

		public object Value { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ConstantValueAttribute : Attribute
	{
		public ConstantValueAttribute(object value)
		{
			Value = value;
		}

		public object Value { get; }
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, AllowMultiple = false)]
	public sealed class RemappedTypeAttribute : Attribute
	{
		public RemappedTypeAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module, AllowMultiple = false)]
	public sealed class JavaModuleAttribute : Attribute
	{
		public JavaModuleAttribute()
		{
		}

		public JavaModuleAttribute(string[] classMap)
		{
			ClassMap = classMap;
		}

		public string[] ClassMap { get; }
	}
}

namespace IKVM.Attributes
{
	// Names the .NET attribute class that stands for a Java annotation interface.
	[System.AttributeUsage(System.AttributeTargets.Interface, AllowMultiple = false)]
	public sealed class AnnotationAttributeAttribute : System.Attribute
	{
		public AnnotationAttributeAttribute(string attributeType)
		{
			AttributeType = attributeType;
		}

		public string AttributeType { get; }
	}
}

namespace IKVM.Attributes
{
	// Java access flags of a member, when .NET visibility cannot show them.
	[System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false)]
	public sealed class AccessFlagsAttribute : System.Attribute
	{
		public AccessFlagsAttribute(int flags)
		{
			Flags = flags;
		}

		public AccessFlagsAttribute(Modifiers flags)
		{
			Flags = (int)flags;
		}

		public int Flags { get; }
	}
}
