/*
 * Attribute form of the Auto annotation, with a single name member. Values live in the base
 * class's named store: the string constructor writes "name", and the Auto.name implementation
 * reads it back and casts it to string.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.comm.protocol
{
	[Implements(new string[]
	{
		"evtarix.x3.comm.protocol.Auto"
	})]
	public sealed class AutoAttribute : AnnotationAttributeBase, global::evtarix.x3.comm.protocol.Auto
	{
		private AutoAttribute() : base(ClassLiteral<global::evtarix.x3.comm.protocol.Auto>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public AutoAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
		
		[HideFromJava]
		public AutoAttribute(string name) : this()
		{
			base.setValue("name", name);
		}
		
		string global::evtarix.x3.comm.protocol.Auto.name()
		{
			return (string)base.getValue("name");
		}
	}
}
