/*
 * Attribute form of the X3ParamCollection annotation, whose six members all live in the base
 * class's named value store. The parameterless constructor is private, so uses must go through the
 * six-argument constructor or a definition array. Each interface getter reads the key its
 * constructor argument was stored under: size and paramNum through getIntValue, the other four as
 * strings.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.xml.serializer.ann.spgm
{
	[Implements(new string[]
	{
		"evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection"
	})]
	public sealed class X3ParamCollectionAttribute : AnnotationAttributeBase, global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection
	{
		private X3ParamCollectionAttribute() : base(ClassLiteral<global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public X3ParamCollectionAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
		
		[HideFromJava]
		public X3ParamCollectionAttribute(string javaType, string id, int size, string dim, string type, int paramNum) : this()
		{
			base.setValue("javaType", javaType);
			base.setValue("id", id);
			base.setValue("size", size);
			base.setValue("dim", dim);
			base.setValue("type", type);
			base.setValue("paramNum", paramNum);
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection.javaType()
		{
			return (string)base.getValue("javaType");
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection.id()
		{
			return (string)base.getValue("id");
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection.size()
		{
			return base.getIntValue("size");
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection.dim()
		{
			return (string)base.getValue("dim");
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection.type()
		{
			return (string)base.getValue("type");
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3ParamCollection.paramNum()
		{
			return base.getIntValue("paramNum");
		}
	}
}
