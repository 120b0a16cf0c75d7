/*
 * Abstract base for print-server binary requests. It defines the request codes and an optional
 * list of string parameters, and passes tracer, sequence and id to CCommRequestBin. Subclasses
 * must supply buildBuffer140B and readReply; buildBuffer130 returns an empty array unless
 * overridden. The CLOSE request uses code 99 and GETRESULT uses 23.
 */
using System;

namespace com.lornetro.x3.comm.client.printsrv
{
	public abstract class CX3ImpRequest : com.lornetro.x3.comm.util.CCommRequestBin
	{
		internal const string LIB_T_ERR = "T_ERR";

		internal const string LIB_R_PING = "PING";

		internal const string LIB_R_VERIF = "VERIF_APP";

		internal const string LIB_R_COMP = "GET_COMPUTER_NAME";

		internal const byte T_ERR = 6;

		/// <summary>
		/// Request codes passed as the id to the base constructor by the subclasses.
		/// </summary>
		internal const byte R_PING = 11;

		internal const byte R_VERIF = 12;

		internal const byte R_COMP = 13;

		internal const byte R_VERS = 14;

		internal const byte R_FILEVERS = 15;

		internal const byte R_NEWREPORT = 21;

		internal const byte R_GETSTATE = 22;

		internal const byte R_GETRESULT = 23;

		internal const byte R_CLOSE = 99;

		/// <summary>
		/// Null when the three-argument constructor is used.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
		internal global::java.util.ArrayList pParams;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 130, 108, 105 })]
		[IKVM.Attributes.Signature("(Lcom/lornetro/tracecli/ITracer;Lcom/lornetro/x3/comm/util/CSequence;ILjava/util/ArrayList<Ljava/lang/String;>;)V")]
		public CX3ImpRequest(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.CSequence aSeq, int aId, global::java.util.ArrayList aParams) : base(aTracer, aSeq, aId)
		{
			this.pParams = aParams;
		}

		/// <summary>
		/// Chains to the main constructor with a null parameter list.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 98, 109 })]
		public CX3ImpRequest(com.lornetro.tracecli.ITracer aTracer, com.lornetro.x3.comm.util.CSequence aSeq, int aId) : this(aTracer, aSeq, aId, null)
		{
		}

		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public abstract override int readReply(byte[] aBuffer);

		/// <summary>
		/// Produces an empty byte array.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 66, 104 })]
		public override byte[] buildBuffer130()
		{
			return new byte[0];
		}

		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		public abstract override byte[] buildBuffer140B();
	}
}
