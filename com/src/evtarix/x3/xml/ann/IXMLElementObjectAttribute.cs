/*
 * Attribute form of the IXMLElementObject annotation. The two-string constructor stores name and
 * nameSpace under those keys, and the object-array constructor loads a whole definition through
 * setDefinition instead. name() and nameSpace() cast the stored entries back to strings.
 */
using System.ComponentModel;
using IKVM.Attributes;

namespace evtarix.x3.xml.ann
{
	[Modifiers(Modifiers.Final)]
	[InnerClass("evtarix.x3.xml.ann.$ProxyIXMLElementObject", Modifiers.Final)]
	[Implements(new string[] { "evtarix.x3.xml.ann.IXMLElementObject" })]
	public sealed class IXMLElementObjectAttribute : ikvm.@internal.AnnotationAttributeBase, IXMLElementObject
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IXMLElementObjectAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private IXMLElementObjectAttribute()
			: base(ikvm.@internal.ClassLiteral<IXMLElementObject>.Value)
		{
		}

		[HideFromJava]
		public IXMLElementObjectAttribute(string name, string nameSpace)
			: this()
		{
			setValue("name", name);
			setValue("nameSpace", nameSpace);
		}

		string IXMLElementObject.name()
		{
			return (string)getValue("name");
		}

		string IXMLElementObject.nameSpace()
		{
			return (string)getValue("nameSpace");
		}
	}
}
