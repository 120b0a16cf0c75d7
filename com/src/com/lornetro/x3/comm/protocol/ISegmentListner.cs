/*
 * Extends IListner with a bool-returning segment callback that may throw CCommException, and keeps
 * that callback's name as a string constant.
 */
namespace com.lornetro.x3.comm.protocol {
	using com.lornetro.util;
	using CCommException = com.lornetro.x3.comm.util.CCommException;
	using IKVM.Attributes;

	[Implements(new string[] { "com.lornetro.x3.comm.protocol.IListner" })]
	public interface ISegmentListner : IListner {
		public const string LIB_METHOD_LISTENSEG = "listenSegment";

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		bool listenSegment(CSegment aSegment);

		// Holds the same constant in a nested static class hidden from Java, so .NET code can read
		// it as a plain field.
		[HideFromJava]
		public static class __Fields {
			public const string LIB_METHOD_LISTENSEG = "listenSegment";
		}
	}

}
