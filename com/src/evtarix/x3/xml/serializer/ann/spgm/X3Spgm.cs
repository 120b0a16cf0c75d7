/*
 * Defines a runtime-retained, X3Serialise-marked annotation with required string elements subProg
 * and traitement and an int version that defaults to 2 when omitted.
 */
namespace evtarix.x3.xml.serializer.ann.spgm {
	using ElementType = java.lang.annotation.ElementType;
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.xml.serializer.ann.spgm.X3SpgmAttribute"), X3Serialise, Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3Spgm : Annotation {
		string subProg();

		string traitement();

		[AnnotationDefault(2)]
		int version();
	}

}
