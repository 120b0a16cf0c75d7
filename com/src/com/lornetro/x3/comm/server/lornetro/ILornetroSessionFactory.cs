/*
 * Declares a factory that builds a CSession from a tracer, a CLornetroSessions object, a Socket
 * and a CConnDeamon; an implementation may throw any java.lang.Exception.
 */
using System;
namespace com.lornetro.x3.comm.server.lornetro {
	using ITracer = com.lornetro.tracecli.ITracer;
	using CTraceTimer = com.lornetro.tracecli.CTraceTimer;
	using CConnDeamon = com.lornetro.x3.comm.protocol.CConnDeamon;
	using Socket = java.net.Socket;
	using IKVM.Attributes;

	public interface ILornetroSessionFactory {
		[Throws(new string[] { "java.lang.Exception" })]
		CSession newSession(ITracer aTracer, CLornetroSessions aLornetroSessions, Socket aSocket, CConnDeamon aDeamon);
	}

}
