/*
 * Attribute form of the JmxGenerate annotation, which has no members. The public constructor binds
 * it to that annotation type, and the array constructor loads a stored definition through
 * setDefinition.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace com.lornetro.x3.comm.util.jmx
{
	[Implements(new string[]
	{
		"com.lornetro.x3.comm.util.jmx.JmxGenerate"
	})]
	public sealed class JmxGenerateAttribute : AnnotationAttributeBase, global::com.lornetro.x3.comm.util.jmx.JmxGenerate
	{
		public JmxGenerateAttribute() : base(ClassLiteral<global::com.lornetro.x3.comm.util.jmx.JmxGenerate>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public JmxGenerateAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
	}
}
