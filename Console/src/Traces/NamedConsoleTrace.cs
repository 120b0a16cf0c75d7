using System;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public class NamedConsoleTrace : ConsoleTrace
	{
		private string _strName = null;

		public NamedConsoleTrace(string pstrName) : base()
		{
			_strName = pstrName;
		}

		/// <summary>
		/// Prefixes each line with the trace name; for the global trace it skips forwarding to
		/// itself.
		/// </summary>
		protected bool log(string pstrMessage)
		{
			if( ! Equals( Config.GLOBALTRACE ) )
			{
				GlobalLog( pstrMessage );
			}

			return base.Write( DateTime.Now.ToString() + " - " + _strName + " : " + pstrMessage );
		}

		/// <summary>
		/// Trace.Log, which Info, Error and the other levels go through, stamps, masks and
		/// forwards each entry, then writes it here; the trace name is put in front of it.
		/// </summary>
		protected override bool Write( string pstrMessage )
		{
			return base.Write( _strName + " - " + pstrMessage );
		}
	}
}
