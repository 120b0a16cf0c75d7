using System;
using System.IO;
using System.Collections;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public class NamedFileTrace : FileTrace
	{
		private string _strName = null;

		private static readonly object lockObj = new object();
		private static Hashtable tblFileTrace = new Hashtable();

		/// <summary>
		/// Shares the stream of the FileTrace for the same file, so named traces interleave into
		/// one file.
		/// </summary>
		private NamedFileTrace ( string pstrFileName, string pstrName ) : base()
		{
			_strName = pstrName;

			FileTrace trace = FileTrace.GetTrace( pstrFileName );

			_strFilename = trace.GetFileFullName();
			_strmTrace = trace.GetOutputStream();
		}

		/// <summary>
		/// The stream belongs to the file's FileTrace and the other traces on that file write to
		/// it too, so disposing a named trace leaves it open.
		/// </summary>
		public override void Dispose()
		{
		}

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

		// Static members
		public static NamedFileTrace getTrace( string pstrFileName, string pstrName )
		{
			NamedFileTrace oNamedFileTrace = null; 

			FileInfo fi = new FileInfo( pstrFileName );
			string strFileKey = fi.FullName;

			lock( lockObj )
			{
				// Keyed by name and full path, e.g. "db:C:\logs\a.log", so one file may carry
				// several names.
				string strNamedFileKey = pstrName + ":" + strFileKey;
				
				if( !tblFileTrace.ContainsKey( strNamedFileKey ) )
				{
					oNamedFileTrace = new NamedFileTrace( strFileKey, pstrName );
					
					tblFileTrace.Add( strNamedFileKey, oNamedFileTrace );
						
				}
				else
				{
					oNamedFileTrace = (NamedFileTrace)tblFileTrace[ strNamedFileKey ];
					
				}
			}

			return oNamedFileTrace;
		}

	}
}
