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

			return Write( DateTime.Now.ToString() + " - " + _strName + " : " + pstrMessage );
		}
	}
}
