/*
 * Attribute form of the X3Param annotation, which keeps every member in the base class's named
 * value store. The four-argument constructor writes id, paramNum, size and type. dim is optional
 * and is set through a write-only property, so all values are read back only through the X3Param
 * interface methods, under the same keys.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.xml.serializer.ann.spgm
{
	[Implements(new string[]
	{
		"evtarix.x3.xml.serializer.ann.spgm.X3Param"
	})]
	public sealed class X3ParamAttribute : AnnotationAttributeBase, global::evtarix.x3.xml.serializer.ann.spgm.X3Param
	{
		private X3ParamAttribute() : base(ClassLiteral<global::evtarix.x3.xml.serializer.ann.spgm.X3Param>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public X3ParamAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
		
		[HideFromJava]
		public X3ParamAttribute(string id, int paramNum, int size, string type) : this()
		{
			base.setValue("id", id);
			base.setValue("paramNum", paramNum);
			base.setValue("size", size);
			base.setValue("type", type);
		}
		
		// dim is an int here, unlike the string dim of X3ParamCollection and X3ParamObject.
		int global::evtarix.x3.xml.serializer.ann.spgm.X3Param.dim()
		{
			return base.getIntValue("dim");
		}
		
		[HideFromJava]
		public int dim
		{
			[HideFromJava]
			set
			{
				base.setValue("dim", value);
			}
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3Param.id()
		{
			return (string)base.getValue("id");
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3Param.paramNum()
		{
			return base.getIntValue("paramNum");
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3Param.size()
		{
			return base.getIntValue("size");
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3Param.type()
		{
			return (string)base.getValue("type");
		}
	}
}
