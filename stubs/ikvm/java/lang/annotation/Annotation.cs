// Stand-in for java.lang.annotation: the Annotation interface, RetentionPolicy/ElementType (Java enums
// with IKVM's nested __Enum for use in attributes) and the Retention/Target annotations as attributes.
using System;
using ikvm.@internal;

namespace java.lang.annotation
{
	public interface Annotation
	{
		Class annotationType();

		bool equals(object obj);

		int hashCode();

		string toString();
	}

	public interface Retention : Annotation
	{
		RetentionPolicy value();
	}

	public interface Target : Annotation
	{
		ElementType[] value();
	}

	[Serializable]
	public sealed class RetentionPolicy : Enum
	{
		public enum __Enum
		{
			SOURCE,
			CLASS,
			RUNTIME
		}

		public static readonly RetentionPolicy SOURCE = new RetentionPolicy("SOURCE", 0);
		public static readonly RetentionPolicy CLASS = new RetentionPolicy("CLASS", 1);
		public static readonly RetentionPolicy RUNTIME = new RetentionPolicy("RUNTIME", 2);

		private RetentionPolicy(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		public static RetentionPolicy[] values() => new[] { SOURCE, CLASS, RUNTIME };

		public static RetentionPolicy valueOf(string name) => (RetentionPolicy)Enum.valueOf(Class.forType(typeof(RetentionPolicy)), name);
	}

	[Serializable]
	public sealed class ElementType : Enum
	{
		public enum __Enum
		{
			TYPE,
			FIELD,
			METHOD,
			PARAMETER,
			CONSTRUCTOR,
			LOCAL_VARIABLE,
			ANNOTATION_TYPE,
			PACKAGE,
			TYPE_PARAMETER,
			TYPE_USE
		}

		public static readonly ElementType TYPE = new ElementType("TYPE", 0);
		public static readonly ElementType FIELD = new ElementType("FIELD", 1);
		public static readonly ElementType METHOD = new ElementType("METHOD", 2);
		public static readonly ElementType PARAMETER = new ElementType("PARAMETER", 3);
		public static readonly ElementType CONSTRUCTOR = new ElementType("CONSTRUCTOR", 4);
		public static readonly ElementType LOCAL_VARIABLE = new ElementType("LOCAL_VARIABLE", 5);
		public static readonly ElementType ANNOTATION_TYPE = new ElementType("ANNOTATION_TYPE", 6);
		public static readonly ElementType PACKAGE = new ElementType("PACKAGE", 7);
		public static readonly ElementType TYPE_PARAMETER = new ElementType("TYPE_PARAMETER", 8);
		public static readonly ElementType TYPE_USE = new ElementType("TYPE_USE", 9);

		private ElementType(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		public static ElementType[] values() => new[] { TYPE, FIELD, METHOD, PARAMETER, CONSTRUCTOR, LOCAL_VARIABLE, ANNOTATION_TYPE, PACKAGE, TYPE_PARAMETER, TYPE_USE };

		public static ElementType valueOf(string name) => (ElementType)Enum.valueOf(Class.forType(typeof(ElementType)), name);
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class RetentionAttribute : AnnotationAttributeBase, Retention
	{
		public RetentionAttribute(RetentionPolicy.__Enum value)
			: base(Class.forType(typeof(Retention)))
		{
			setValue("value", value.ToString());
		}

		RetentionPolicy Retention.value() => RetentionPolicy.valueOf((string)getValue("value"));
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class TargetAttribute : AnnotationAttributeBase, Target
	{
		public TargetAttribute(params ElementType.__Enum[] value)
			: base(Class.forType(typeof(Target)))
		{
			setValue("value", global::System.Array.ConvertAll(value, v => v.ToString()));
		}

		ElementType[] Target.value() => global::System.Array.ConvertAll((string[])getValue("value"), ElementType.valueOf);
	}
}
