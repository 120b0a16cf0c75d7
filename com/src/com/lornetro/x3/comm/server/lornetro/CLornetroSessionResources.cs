/*
 * Loads localized messages for Lornetro sessions. The static factory and the constructor both
 * resolve the bundle under RES_ID in the requested language, using a class loader looked up for
 * that same id.
 */
using System.Runtime.CompilerServices;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.x3.comm.server.lornetro;

/// <summary>
/// Localized message resources for Lornetro sessions, loaded under RES_ID for a given language.
/// </summary>
public class CLornetroSessionResources : CResources
{
	internal const string RES_ID = "com.lornetro.x3.comm.server.lornetro.CLornetroSession";

	/// <summary>
	/// Message key used when an ackCall cannot be executed.
	/// </summary>
	internal const string MESS_CANT_EXEC_ACKCALL = "cant.execute.ackCall";

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(22)]
	internal static CLornetroSessionResources getLornetroServerResources(string aLang)
	{
		// Each call builds a new instance, and nothing is cached here.
		return new CLornetroSessionResources(aLang);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 134, 98, 121
	})]
	public CLornetroSessionResources(string aLang)
		: base("com.lornetro.x3.comm.server.lornetro.CLornetroSession", aLang, CResources.getCallerClassLoader("com.lornetro.x3.comm.server.lornetro.CLornetroSession"))
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(42)]
	protected internal override string getWhy()
	{
		return base.getWhy();
	}
}
