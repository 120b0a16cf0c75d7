/*
 * Defines a runtime-retained annotation like X3Param, except that dim is a string and there is an
 * extra javaType element; no element has a default, so all must be given wherever it is applied.
 */
namespace evtarix.x3.xml.serializer.ann.spgm {
	using ElementType = java.lang.annotation.ElementType;
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.xml.serializer.ann.spgm.X3ParamCollectionAttribute"), X3Serialise, Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3ParamCollection : Annotation {
		string id();

		string dim();

		string type();

		int size();

		int paramNum();

		string javaType();
	}

}
