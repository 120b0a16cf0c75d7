/*
 * Callback contract that takes a CConnServer and is declared able to throw java.lang.Exception,
 * with the method's name kept as a string constant.
 */
namespace com.lornetro.x3.comm.protocol
{
	public interface IAcceptListner
	{
		public const string LIB_METHOD_ACCEPTCONN = "listenAcceptConn";

		[IKVM.Attributes.ThrowsAttribute(new string[]
		{
			"java.lang.Exception"
		})]
		void listenAcceptConn(com.lornetro.x3.comm.protocol.CConnServer ccs);

		[IKVM.Attributes.HideFromJavaAttribute]
		public static class __Fields
		{
			public const string LIB_METHOD_ACCEPTCONN = com.lornetro.x3.comm.protocol.IAcceptListner.LIB_METHOD_ACCEPTCONN;
		}
	}
}
