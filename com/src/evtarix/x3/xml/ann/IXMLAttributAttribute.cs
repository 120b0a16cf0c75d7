/*
 * Attribute form of the IXMLAttribut annotation. The two-string constructor stores name and value
 * under those keys, and the object-array constructor loads a whole definition through
 * setDefinition. name() and value() read the stored entries back.
 */
using System.ComponentModel;
using IKVM.Attributes;

namespace evtarix.x3.xml.ann
{
	[Modifiers(Modifiers.Final)]
	[InnerClass("evtarix.x3.xml.ann.$ProxyIXMLAttribut", Modifiers.Final)]
	[Implements(new string[] { "evtarix.x3.xml.ann.IXMLAttribut" })]
	public sealed class IXMLAttributAttribute : ikvm.@internal.AnnotationAttributeBase, IXMLAttribut
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IXMLAttributAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private IXMLAttributAttribute()
			: base(ikvm.@internal.ClassLiteral<IXMLAttribut>.Value)
		{
		}

		[HideFromJava]
		public IXMLAttributAttribute(string name, string value)
			: this()
		{
			setValue("name", name);
			setValue("value", value);
		}

		string IXMLAttribut.name()
		{
			return (string)getValue("name");
		}

		string IXMLAttribut.value()
		{
			return (string)getValue("value");
		}
	}
}
