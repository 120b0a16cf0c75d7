namespace evtarix.x3.comm.protocol {
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	/// <summary>
	/// Runtime-retained annotation naming an automaton state or transition.
	/// </summary>
	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("evtarix.x3.comm.protocol.AutoAttribute"), Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface Auto : Annotation {
		string name();
	}

}
