/*
 * Declares one factory method that builds a CConnServer from a tracer, a Socket and a CConnDeamon;
 * an implementation may throw any java.lang.Exception.
 */
using System;
namespace com.lornetro.x3.comm.protocol {
	using com.lornetro.tracecli;
	using Socket = java.net.Socket;
	using IKVM.Attributes;

	public interface IConnServerFactory {
		[Throws(new string[] { "java.lang.Exception" })]
		CConnServer newConnServer(ITracer aTracer, Socket aSocket, CConnDeamon aDeamon);
	}

}
