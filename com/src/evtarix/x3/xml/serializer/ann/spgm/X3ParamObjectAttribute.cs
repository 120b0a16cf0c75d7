/*
 * Attribute form of the X3ParamObject annotation. paramNum is required through the constructor,
 * while dim (a string) and isCollection (a bool) are optional and written by set-only properties.
 * Reads go through the interface, which uses getIntValue, getValue and getBooleanValue on the same
 * keys.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.xml.serializer.ann.spgm
{
	[Implements(new string[]
	{
		"evtarix.x3.xml.serializer.ann.spgm.X3ParamObject"
	})]
	public sealed class X3ParamObjectAttribute : AnnotationAttributeBase, global::evtarix.x3.xml.serializer.ann.spgm.X3ParamObject
	{
		private X3ParamObjectAttribute() : base(ClassLiteral<global::evtarix.x3.xml.serializer.ann.spgm.X3ParamObject>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public X3ParamObjectAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
		
		[HideFromJava]
		public X3ParamObjectAttribute(int paramNum) : this()
		{
			base.setValue("paramNum", paramNum);
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3ParamObject.dim()
		{
			return (string)base.getValue("dim");
		}
		
		[HideFromJava]
		public string dim
		{
			[HideFromJava]
			set
			{
				base.setValue("dim", value);
			}
		}
		
		// CTestAnnotateClass.getTest3 supplies this flag and dim through a definition array rather
		// than these properties.
		bool global::evtarix.x3.xml.serializer.ann.spgm.X3ParamObject.isCollection()
		{
			return base.getBooleanValue("isCollection");
		}
		
		[HideFromJava]
		public bool isCollection
		{
			[HideFromJava]
			set
			{
				base.setValue("isCollection", value);
			}
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3ParamObject.paramNum()
		{
			return base.getIntValue("paramNum");
		}
	}
}
