/*
 * Attribute form of the IXMLElement annotation. The two-string constructor stores name and
 * nameSpace under those keys, and the object-array constructor loads a whole definition through
 * setDefinition instead. name() and nameSpace() read the stored entries back.
 */
using System.ComponentModel;
using IKVM.Attributes;

namespace evtarix.x3.xml.ann
{
	[Modifiers(Modifiers.Final)]
	[InnerClass("evtarix.x3.xml.ann.$ProxyIXMLElement", Modifiers.Final)]
	[Implements(new string[] { "evtarix.x3.xml.ann.IXMLElement" })]
	public sealed class IXMLElementAttribute : ikvm.@internal.AnnotationAttributeBase, IXMLElement
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IXMLElementAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private IXMLElementAttribute()
			: base(ikvm.@internal.ClassLiteral<IXMLElement>.Value)
		{
		}

		[HideFromJava]
		public IXMLElementAttribute(string name, string nameSpace)
			: this()
		{
			setValue("name", name);
			setValue("nameSpace", nameSpace);
		}

		string IXMLElement.name()
		{
			return (string)getValue("name");
		}

		string IXMLElement.nameSpace()
		{
			return (string)getValue("nameSpace");
		}
	}
}
