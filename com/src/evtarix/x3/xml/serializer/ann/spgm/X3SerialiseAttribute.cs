/*
 * Marker attribute for the X3Serialise annotation, which has no members; CTestAnnotateClass
 * carries it together with X3Spgm. The array constructor restores a stored definition.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.xml.serializer.ann.spgm
{
	[Implements(new string[]
	{
		"evtarix.x3.xml.serializer.ann.spgm.X3Serialise"
	})]
	public sealed class X3SerialiseAttribute : AnnotationAttributeBase, global::evtarix.x3.xml.serializer.ann.spgm.X3Serialise
	{
		public X3SerialiseAttribute() : base(ClassLiteral<global::evtarix.x3.xml.serializer.ann.spgm.X3Serialise>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public X3SerialiseAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
	}
}
