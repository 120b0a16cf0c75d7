/*
 * Serves one connection accepted by the launch daemon, and expects launch segments, since the base
 * class is given ESegmentKind.SEGLAUNCH. When a launch segment arrives, listenSegment reads its
 * server kind. It then hands this object, its socket and its daemon to the CAdxdService, which
 * launches either a Lornetro or an AdxWhat session. Any other server kind or segment class ends in
 * a CCommException with code CANT_READ.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.server.lornetro;
using com.lornetro.x3.comm.server.adxwhat;
using com.lornetro.x3.comm.util;

using System.Runtime.CompilerServices;

using java.lang;
using java.net;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.lang;

namespace com.lornetro.x3.comm.server.adxd
{
	[Implements(new string[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
	public class CAdxdConnServer : CX3ConnServer, IDescriber, ITraceDescriber
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CAdxdService pAdxdService;

		[LineNumberTable(63)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			return aTB;
		}

		[LineNumberTable(new byte[] { 159, 134, 66, 115, 137, 135, 109, 104, 105, 112, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CAdxdConnServer(ITracer aTracer, Socket aSocket, CConnDeamon aDeamon, CAdxdService aAdxdService, string aConnectionUsage)
			: base(aTracer, ESegmentKind.SEGLAUNCH, aSocket, aDeamon, aConnectionUsage)
		{
			pAdxdService = aAdxdService;
			// This is set before any segment is read, and listenSegment later passes this same
			// socket on to the service.
			setDontCloseSocket();
			// The trace buffer is taken from the tracer and filled with the constructor name and
			// this object's description. It is traced at level 9 and only then pushed back for
			// reuse.
			CTraceBuffer cTraceBuffer = getTracer().popTraceBuffer();
			cTraceBuffer.appendConstructorName();
			addDescrInTB(cTraceBuffer);
			getTracer().trace(this, 9, cTraceBuffer);
			getTracer().pushTraceBuffer(cTraceBuffer);
		}

		[LineNumberTable(53)]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			return aSB;
		}

		[LineNumberTable(new byte[] { 159, 124, 66, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool listenException(System.Exception e)
		{
			// The base class handles the exception first, then the method always returns true.
			base.listenException(e);
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 66, 136, 140, 136, 142, 156, 142, 220,
			223, 49, 3, 98, 159, 38, 163, 191, 28
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public override bool listenSegment(CSegment aSegment)
		{
			traceReadSegment(aSegment);
			if (aSegment.isSegmentLaunch())
			{
				CSegmentLaunch serverKind = (CSegmentLaunch)aSegment;
				// The CCommException for an unknown kind is thrown inside this try. It is
				// therefore caught below and rethrown as a second CCommException that names the
				// kind and carries the first exception as its argument.
				try
				{
					if (serverKind.getServerKind().isLornetro())
					{
						pAdxdService.launchLornetroSession(this, getSocket(), getDeamon(), serverKind);
					}
					else if (serverKind.getServerKind().isAdxWhat())
					{
						pAdxdService.launchAdxWhatSession(this, getSocket(), getDeamon(), serverKind);
					}
					else
					{
						string exception = new StringBuilder().append("Kind of server [").append(serverKind.getServerKind().getName()).append("]not accepted.")
							.toString();
						throw new CCommException(CCommException.CANT_READ, exception);
					}
				}
				catch (System.Exception ex)
				{
					Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					// When the mapping gives null, the caught exception is rethrown unchanged
					// instead of being wrapped.
					if (e == null)
					{
						throw;
					}
					object[] args = new object[1] { e };
					string message = new StringBuilder().append("Kind of server [").append(serverKind.getServerKind().getName()).append("].")
						.toString();
					throw new CCommException(CCommException.CANT_READ, message, args);
				}
			}
			else
			{
				// A segment of any class that is not a launch segment is refused, and the message
				// gives its simple class name.
				string message = new StringBuilder().append("Kind of segment [").append(java.lang.Object.instancehelper_getClass(aSegment).getSimpleName())
					.append("]not accepted.")
					.toString();
				throw new CCommException(CCommException.CANT_READ, message);
			}
			// This is reached only when the service call returned without throwing.
			return true;
		}
	}
}
