/*
 * Declares access to the underlying Socket and a setter for a protocol number.
 */
namespace evtarix.x3.comm.protocol.client {
	using Socket = java.net.Socket;
	using IKVM.Attributes;

	public interface IConnection {
		Socket getSocket();

		void setProtocolNum(int i);
	}

}
