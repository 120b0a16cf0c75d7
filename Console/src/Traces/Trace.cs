/*
 * Base for trace sinks: each instance holds a level threshold and turns level-tagged messages into
 * timestamped lines handed to the subclass's Write. Debug, Info and the other helpers go through
 * Log(int, object), which makes text, then Log(int, string), which filters, labels and, in prompt
 * or batch mode, echoes the entry to the console (info only when not QUIET). Log(string) masks
 * passwords, copies the line to the global trace unless this is it, then stamps the time. RunMode
 * and the colors are static, shared by all traces.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public abstract class Trace : ITrace
	{
		public static readonly int CSTDEBUGLEVEL = 0;
		public static readonly int CSTINFOLEVEL = 10;
		public static readonly int CSTWARNLEVEL = 20;
		public static readonly int CSTERRORLEVEL = 30;
		public static readonly int CSTFATALLEVEL = 40;

		public static readonly int CSTDEFAULTLEVEL = CSTINFOLEVEL;
		
		private static readonly string PASSWORD_LOG_PATTERN = @"@pwd=(['|\""](.*?)['|\""])";
		private static readonly string PASSWORD_LOG_REPLACEMENT = "@pwd=<masked>";

		private int _nLevel = CSTINFOLEVEL;

		public enum RunningMode
		{
			UIMode = 0,
			PromptMode,
			BatchMode
		}

		public static RunningMode RunMode { get; set; } = RunningMode.UIMode;
		public static ConsoleColor ForegroundColorDefault { get; set; } = ConsoleColor.White;
		public static ConsoleColor ForegroundColorError { get; set; } = ConsoleColor.Red;
		public static ConsoleColor ForegroundColorInfo { get; set; } = ConsoleColor.Cyan;
		public static ConsoleColor ForegroundColorWarning { get; set; } = ConsoleColor.Yellow;

		protected Trace()
		{
		}

		protected abstract bool Write( string strMessage );

		public abstract string GetTraceType();

		public int GetLevel()
		{
			return _nLevel;
		}

		public void SetLevel( int pnLevel )
		{
			_nLevel = pnLevel;
		}

		protected bool Log( string pstrMessage )
		{
			pstrMessage = Regex.Replace( pstrMessage, PASSWORD_LOG_PATTERN, PASSWORD_LOG_REPLACEMENT );

			// The global trace gets the masked text before the timestamp; its own Log skips this
			// step because it equals itself, which stops the recursion.
			if ( ! Equals( Config.GLOBALTRACE ) )
			{
				GlobalLog( pstrMessage );
			}

			return Write( DateTime.Now.ToString() + " : " + pstrMessage );
		}

		protected void GlobalLog(string pstrMessage)
		{
			((Trace)Config.GLOBALTRACE).Log( pstrMessage );
		}

		protected bool Log( int pnLevel, Exception pexMessage )
		{
			// Uses this trace's level, not pnLevel: a debug-level trace records the full stack
			// trace, any other only the message.
			return Log( pnLevel, GetLevel() == CSTDEBUGLEVEL ? pexMessage.ToString() : pexMessage.Message );
		}

		public bool Log( int pnLevel, object objMessage )
		{
			// A string is IConvertible, so plain text takes this branch; null matches none of the
			// checks and returns false.
			if( objMessage is IConvertible)
			{
				return Log( pnLevel, Convert.ToString( objMessage ) );
			}

			if( objMessage is Exception )
			{
				return Log( pnLevel, (Exception)objMessage );
			}

			if( objMessage is StringBuilder )
			{
				return Log( pnLevel, objMessage.ToString() );
			}

			return false;
		}

		public bool Log( int pnLevel, string pstrMessage )
		{
			// Entries below the threshold are dropped and still report true.
			if ( pnLevel >= GetLevel() ) 
			{

				// Integer division picks the label: 15 gives 1 and logs as INFO, 45 or more falls
				// to default as FATAL, and -5 truncates to 0, DEBUG.
				switch( pnLevel / 10 )
				{
					case 0: // CSTDEBUGLEVEL
					{
						return ( Config.QUIET || Config.RELEASE ) || Log( "DEBUG - " + pstrMessage );
					}
					case 1: // CSTINFOLEVEL
					{
						if ( ( RunMode == RunningMode.PromptMode )
							|| ( RunMode == RunningMode.BatchMode ) )
						{
							if ( !Config.QUIET )
							{
								System.Console.Out.WriteLine( $"{DateTime.Now} INFO - {pstrMessage}"  );
							}
						}

						// Under QUIET the entry counts as done without reaching Write.
						return ( Config.QUIET || Log( "INFO  - " + pstrMessage ) );
					}
					case 2: // CSTWARNLEVEL
					{
						bool bResult = Log( "WARN  - " + pstrMessage );

						if ( ( RunMode == RunningMode.PromptMode )
							|| ( RunMode == RunningMode.BatchMode ) ) 
						{
							System.Console.ForegroundColor =  ForegroundColorWarning;
							System.Console.Out.WriteLine( $"{DateTime.Now} WARNING - {pstrMessage}" );
							// Resets to the configured default, not to the color the console had
							// before.
							System.Console.ForegroundColor = ForegroundColorDefault;
						}

						return bResult;
					}
					case 3: // CSTERRORLEVEL
					{
						if ( ( RunMode == RunningMode.PromptMode )
							|| ( RunMode == RunningMode.BatchMode ) ) 
						{
							System.Console.ForegroundColor = ForegroundColorError;
							System.Console.Error.WriteLine( $"{DateTime.Now} ERROR - {pstrMessage}" );
							System.Console.ForegroundColor = ForegroundColorDefault;
						}

						return Log( "ERROR - " + pstrMessage );
					}
					case 4: // CSTFATALLEVEL
					default:
					{
						if ( ( RunMode == RunningMode.PromptMode )
							|| ( RunMode == RunningMode.BatchMode ) ) 
						{
							System.Console.ForegroundColor = ForegroundColorError;
							System.Console.Error.WriteLine( $"{DateTime.Now} FATAL - {pstrMessage}" );
							System.Console.ForegroundColor = ForegroundColorDefault;
						}

						return Log( "FATAL - " + pstrMessage );
					}
				}
			}

			return true;
		}

		public bool Debug( object pobjMessage )
		{
			return Log( CSTDEBUGLEVEL, pobjMessage );
		}

		public bool Info( object pobjMessage )
		{
			return Log( CSTINFOLEVEL, pobjMessage );
		}

		public bool Warning( object pobjMessage )
		{
			return Log( CSTWARNLEVEL, pobjMessage );
		}

		public bool Error( object pobjMessage )
		{
			return Log( CSTERRORLEVEL, pobjMessage );
		}

		public bool Fatal( object pobjMessage )
		{
			return Log( CSTFATALLEVEL, pobjMessage );
		}
	}
}
