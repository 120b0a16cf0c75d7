namespace evtarix.x3.xml.serializer.ann.spgm {
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	/// <summary>
	/// Runtime-retained annotation marking a class whose fields map to subprogram parameters,
	/// with the version of that mapping.
	/// </summary>
	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.xml.serializer.ann.spgm.X3ParamClassAttribute"), X3Serialise, Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3ParamClass : Annotation {
		int version();
	}

}
