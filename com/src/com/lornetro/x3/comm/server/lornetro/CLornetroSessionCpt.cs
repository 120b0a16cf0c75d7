/*
 * Hands out process-wide increasing integer ids. newPID goes through one static instance whose
 * getNewPID is synchronized, so concurrent callers each get a distinct value: 1 first, then 2, and
 * so on.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.net;

namespace com.lornetro.x3.comm.server.lornetro;

[SourceFile("CSession.java")]
internal class CLornetroSessionCpt : Object
{
	private static CLornetroSessionCpt sLornetroSessionCpt;

	private int pPID;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(425)]
	internal static int newPID()
	{
		return sLornetroSessionCpt.getNewPID();
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[LineNumberTable(new byte[]
	{
		159, 34, 162, 111
	})]
	private int getNewPID()
	{
		// Incrementing before returning means 0 is never handed out.
		pPID++;
		return pPID;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 38, 66, 233, 76
	})]
	internal CLornetroSessionCpt()
	{
		pPID = 0;
	}

	[LineNumberTable(418)]
	static CLornetroSessionCpt()
	{
		sLornetroSessionCpt = new CLornetroSessionCpt();
	}
}
