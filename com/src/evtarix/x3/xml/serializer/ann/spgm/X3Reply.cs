namespace evtarix.x3.xml.serializer.ann.spgm {
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	/// <summary>
	/// Runtime-retained annotation marking the method that receives the pool reply of a
	/// subprogram call.
	/// </summary>
	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), X3Serialise, Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface X3Reply : Annotation {
	}

}
