/*
 * Tracing contract with two overloads for one connection and socket: one receives raw bytes, the
 * other an exception.
 */
using System;

using IKVM.Attributes;
using IKVM.Runtime;

using com.lornetro.util;

using java.net;
using java.util;

namespace com.lornetro.x3.comm.protocol
{
	public interface IConnActivityTracer
	{
		void traceConnActivity(CConnection aConnection, Socket aSocket, byte[] aBytes);
		
		void traceConnActivity(CConnection aConnection, Socket aSocket, Exception aException);
	}
}
