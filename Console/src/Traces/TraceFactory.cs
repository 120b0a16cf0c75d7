/*
 * Builds a trace from a type name compared in lower case, so "File" and "file" both work.
 */
using System;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public class TraceFactory
	{
		private TraceFactory()
		{
		}

		public static ITrace GetTrace( string pstrType )
		{
			return GetTrace( pstrType, null );
		}

		public static ITrace GetTrace( string pstrType, object pobjParam1 )
		{
			ITrace oTrace = null;

			switch( pstrType.ToLower() )
			{
				case TraceCST.CSTTYPECONSOLE: {

					oTrace = new ConsoleTrace();
					
					break;
				}
				case TraceCST.CSTTYPEFILE: {

					// Check params
					if( pobjParam1 == null )
					{
						// A file trace needs its path as the second argument, and it must be a
						// string for the cast below.
						throw new ArgumentOutOfRangeException();
					}

					string strFileName = (string)pobjParam1;

					// Returns the shared per-file instance, so two calls with one path yield the
					// same object.
					oTrace = FileTrace.GetTrace( strFileName );
					
					break;
				}
				case TraceCST.CSTTYPEMEMORY: {

					oTrace = new MemoryTrace();
					
					break;
				}
				default: {
					throw new ArgumentOutOfRangeException();
				}
			}

			return oTrace;
		}
	}
}
