/*
 * Declares a single string-returning method, which the segment listener interface inherits.
 */
namespace com.lornetro.x3.comm.protocol {
	using IKVM.Attributes;

	public interface IListner {
		string whichListnerAmI();
	}

}
