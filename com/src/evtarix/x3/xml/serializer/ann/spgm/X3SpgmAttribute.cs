/*
 * Attribute form of the X3Spgm annotation. Its string members subProg and traitement are required
 * by the only public constructor other than the array one, and its optional int version is set
 * through a write-only property. Every value sits in the base class's named store and is read back
 * by the interface methods.
 */
using System.ComponentModel;

using IKVM.Attributes;

using ikvm.@internal;

namespace evtarix.x3.xml.serializer.ann.spgm
{
	[Implements(new string[]
	{
		"evtarix.x3.xml.serializer.ann.spgm.X3Spgm"
	})]
	public sealed class X3SpgmAttribute : AnnotationAttributeBase, global::evtarix.x3.xml.serializer.ann.spgm.X3Spgm
	{
		private X3SpgmAttribute() : base(ClassLiteral<global::evtarix.x3.xml.serializer.ann.spgm.X3Spgm>.Value)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public X3SpgmAttribute(object[] definition) : this()
		{
			base.setDefinition(definition);
		}
		
		[HideFromJava]
		public X3SpgmAttribute(string subProg, string traitement) : this()
		{
			base.setValue("subProg", subProg);
			base.setValue("traitement", traitement);
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3Spgm.subProg()
		{
			return (string)base.getValue("subProg");
		}
		
		string global::evtarix.x3.xml.serializer.ann.spgm.X3Spgm.traitement()
		{
			return (string)base.getValue("traitement");
		}
		
		int global::evtarix.x3.xml.serializer.ann.spgm.X3Spgm.version()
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
