/*
 * Extends ConnClient into a node client whose counter methods have fixed results: getCounters
 * returns null, hasLogicalErrorListner returns false, and resetting the counters or setting their
 * wait duration does nothing. When the class loads, it calls ConnClient.pi, which makes
 * ConnClient's static constructor run first.
 */
using ikvm.@internal;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.x3.comm.protocol;
namespace evtarix.x3.comm.protocol
{
	public class ConnClientNode : ConnClient, evtarix.x3.comm.protocol.client.IConnClientNode
	{
		[HideFromJava]
        [MethodImpl(MethodImplOptions.NoInlining)]
		static ConnClientNode()
		{
			// Calling pi forces ConnClient's type initializer, and so Connection.pk, to run before
			// this class is used.
			ConnClient.pi();
		}

		//ctor
		[LineNumberTable(new byte[] {159, 140, 162, 142})]
		public ConnClientNode(string addresse, int port, IAutomate automate, com.lornetro.tracecli.ITracer aTracer) : base(addresse, port, automate, aTracer)
		{
		}

		[LineNumberTable((ushort) 18)]
		public virtual CConnectionNodeCounteurs getCounters()
		{
			return null;
		}

		[LineNumberTable((ushort) 24)]
		public virtual bool hasLogicalErrorListner()
		{
			return false;
		}

		[LineNumberTable((ushort) 31)]
		public virtual void razCounters()
		{
					}

		[LineNumberTable((ushort) 37)]
		public virtual void setCountersWaitDuration()
		{
					}

        /// <summary>
        /// Empty; a call from outside only ensures this class's static constructor, and so the
        /// chain up to Connection.pk, has run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static  void pj()
		{
		}
	}
}
