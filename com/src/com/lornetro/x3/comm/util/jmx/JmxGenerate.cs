namespace com.lornetro.x3.comm.util.jmx {
	using RetentionPolicy = java.lang.annotation.RetentionPolicy;
	using Annotation = java.lang.annotation.Annotation;
	using IKVM.Attributes;

	/// <summary>
	/// Runtime-retained marker for the fields and getters published as MBean attributes.
	/// </summary>
	[java.lang.annotation.Retention(RetentionPolicy.__Enum.RUNTIME), AnnotationAttribute("com.lornetro.x3.comm.util.jmx.JmxGenerateAttribute"), Implements(new string[] { "java.lang.annotation.Annotation" })]
	public interface JmxGenerate : Annotation {
	}

}
