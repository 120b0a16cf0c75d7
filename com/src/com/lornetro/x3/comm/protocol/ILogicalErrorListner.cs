/*
 * Declares a callback that takes a source object, a method name and a message string.
 */
namespace com.lornetro.x3.comm.protocol {
	using IKVM.Attributes;

	public interface ILogicalErrorListner {
		void listenLogicalErr(object aSource, string aMethodName, string aMessage);
	}

}
