/*
 * Attribute form of the IXMLPosition annotation. It holds one integer under key position, read
 * back by position() through getIntValue. The object-array constructor loads a whole definition
 * through setDefinition instead.
 */
using System.ComponentModel;
using IKVM.Attributes;

namespace evtarix.x3.xml.ann
{
	[Modifiers(Modifiers.Final)]
	[InnerClass("evtarix.x3.xml.ann.$ProxyIXMLPosition", Modifiers.Final)]
	[Implements(new string[] { "evtarix.x3.xml.ann.IXMLPosition" })]
	public sealed class IXMLPositionAttribute : ikvm.@internal.AnnotationAttributeBase, IXMLPosition
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IXMLPositionAttribute(object[] a)
			: this()
		{
			setDefinition(a);
		}

		private IXMLPositionAttribute()
			: base(ikvm.@internal.ClassLiteral<IXMLPosition>.Value)
		{
		}

		[HideFromJava]
		public IXMLPositionAttribute(int position)
			: this()
		{
			setValue("position", position);
		}

		int IXMLPosition.position()
		{
			return getIntValue("position");
		}
	}
}
