/*
 * Writes each finished trace entry as one line on standard output; Write always reports success.
 */
using System;

namespace BeldeLix.Console.Traces
{
	public class ConsoleTrace : Trace
	{
		public ConsoleTrace()
		{
		}

		protected override bool Write( string pstrMessage )
		{
			System.Console.WriteLine( pstrMessage );
			return true;
		}

        public override string GetTraceType()
        {
            return "console";
        }

    }
}
