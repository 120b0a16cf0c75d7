namespace evtarix.x3.xml.serializer.ann.spgm {
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	/// <summary>
	/// Runtime-retained marker put on the annotations the subprogram serialiser reads.
	/// </summary>
	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.xml.serializer.ann.spgm.X3SerialiseAttribute"), Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3Serialise : Annotation {
	}

}
