/*
 * Attribute form of the X3ParamClass annotation, with one int member, version. The parameterless
 * constructor binds the annotation type and the array constructor loads a stored definition.
 * version is written through a set-only property and read back only through the interface.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.xml.serializer.ann.spgm
{
	[Implements(new string[]
	{
		"evtarix.x3.xml.serializer.ann.spgm.X3ParamClass"
	})]
	public sealed class X3ParamClassAttribute : AnnotationAttributeBase, global::evtarix.x3.xml.serializer.ann.spgm.X3ParamClass
	{
		public X3ParamClassAttribute() : base(ClassLiteral<global::evtarix.x3.xml.serializer.ann.spgm.X3ParamClass>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public X3ParamClassAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3ParamClass.version()
		{
			return base.getIntValue("version");
		}
		
		[HideFromJava]
		public int version
		{
			[HideFromJava]
			set
			{
				base.setValue("version", value);
			}
		}
	}
}
