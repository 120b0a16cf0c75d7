/*
 * Defines a runtime-retained Java annotation, seen from .NET as X3ParamAttribute and itself marked
 * X3Serialise, that describes a parameter by id, type, size, dimension and parameter number; dim
 * defaults to 1, and every other element must be given.
 */
namespace evtarix.x3.xml.serializer.ann.spgm {
	using ElementType = java.lang.annotation.ElementType;
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.xml.serializer.ann.spgm.X3ParamAttribute"), X3Serialise, Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3Param : Annotation {
		string id();

		[AnnotationDefault(1)]
		int dim();

		string type();

		int size();

		int paramNum();
	}

}
