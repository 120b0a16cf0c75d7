/*
 * A serializable tester configuration that adds nothing of its own: both constructors pass their
 * arguments straight to CConfigTester, one taking command-line arguments and one restoring state
 * during deserialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.lornetro.util.tester;
using global::IKVM.Attributes;

namespace com.lornetro.testers.util.@file
{
	[Serializable]
	public class CConfigTesterFile : CConfigTester
	{
		private const long serialVersionUID = 3257282543748461111L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 162, 106
		})]
		public CConfigTesterFile(string[] aArgs) : base(aArgs)
		{
		}

		[HideFromJava]
		protected CConfigTesterFile(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
