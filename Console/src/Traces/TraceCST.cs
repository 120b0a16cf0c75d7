/*
 * Type names TraceFactory switches on, matching each GetTraceType result.
 */
using System;

namespace BeldeLix.Console.Traces
{
	public class TraceCST
	{
		public const string CSTTYPEFILE = "file";
		public const string CSTTYPECONSOLE = "console";
		public const string CSTTYPEMEMORY = "memory";

		public TraceCST()
		{
		}
	}
}
