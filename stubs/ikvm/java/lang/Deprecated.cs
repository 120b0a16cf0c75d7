// Stand-in for java.lang.Deprecated as IKVM exposes it: the annotation interface and its attribute.
using System;
using ikvm.@internal;

namespace java.lang
{
	public interface Deprecated : annotation.Annotation
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DeprecatedAttribute : AnnotationAttributeBase, Deprecated
	{
		public DeprecatedAttribute()
			: base(Class.forType(typeof(Deprecated)))
		{
		}

		public DeprecatedAttribute(object[] definition)
			: this()
		{
			setDefinition(definition);
		}
	}
}
