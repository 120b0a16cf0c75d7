/*
 * Defines a runtime-retained, X3Serialise-marked annotation in which isCollection defaults to
 * false and dim defaults to the string "0", so only paramNum must be supplied where it is applied.
 */
namespace evtarix.x3.xml.serializer.ann.spgm {
	using ElementType = java.lang.annotation.ElementType;
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.xml.serializer.ann.spgm.X3ParamObjectAttribute"), X3Serialise, Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3ParamObject : Annotation {
		[AnnotationDefault(false)]
		bool isCollection();

		int paramNum();

		[AnnotationDefault("0")]
		string dim();
	}

}
