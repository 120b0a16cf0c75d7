/*
 * Keeps one append-mode writer per log file, shared by every caller that asks for the same path
 * through GetTrace, which keys its registry by full path so relative and absolute spellings of one
 * file reach one instance. A single static lock guards the registry, opening, closing and each
 * write, for all files at once. Write and close failures are reported to the global trace unless
 * this instance is that trace, which keeps an error from feeding back into itself.
 */
using System;
using System.IO;
using System.Collections;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public class FileTrace : Trace, IDisposable
	{
		private static readonly object lockObj = new object();
		private static readonly Hashtable tblFileTrace = new Hashtable();

		protected string _strFilename = null;
		protected StreamWriter _strmTrace = null;

		protected FileTrace() : base()
		{
		}

		private FileTrace( string pstrFilename ) : base()
		{
			_strFilename = pstrFilename;

			OpenTrace();
		}

		public virtual void Dispose()
		{
			CloseTrace();
		}

		// Abstract class implementation

        public override string GetTraceType()
        {
            return "file";
        }

        // Accessors/Mutators
		
		public string GetFileFullName()
		{
			return _strFilename;
		}

		public StreamWriter GetOutputStream()
		{
			return _strmTrace;
		}

		// Operations
		public void OpenTrace()
		{
			lock( lockObj )
			{
				if( _strmTrace == null )
				{
					_strmTrace = File.AppendText( _strFilename );

					// Each line reaches the file as soon as it is written.
					_strmTrace.AutoFlush = true;
				}

			}

		}

		public void CloseTrace()
		{
			lock( lockObj )
			{
				if( _strmTrace != null )
				{
					try
					{
						_strmTrace.Flush();
						_strmTrace.Close();
					}
					catch( Exception e )
					{
						if( !Equals( Config.GLOBALTRACE ) )
						{
							Config.GLOBALTRACE.Error( e );
						}
					}
					finally
					{
						// Cleared even when closing fails, so a later OpenTrace opens the file
						// again.
						_strmTrace = null;
					}
				}
			}
		}

		protected override bool Write( string pstrMessage )
		{
			lock( lockObj )
			{
				try
				{
					_strmTrace.WriteLine( pstrMessage );
				}
				catch( Exception e )
				{
					if( !Equals( Config.GLOBALTRACE ) )
					{
						Config.GLOBALTRACE.Error( e );
					}
				}
				finally
				{
				}
			}

			// Reports success even when the write failed.
			return true;
		}

		// Static members
		public static FileTrace GetTrace( string pstrFileName )
		{
			FileTrace oFileTrace = null; 

			FileInfo fi = new FileInfo( pstrFileName );
			string strFileKey = fi.FullName;
			
			lock( lockObj )
			{

				if( !tblFileTrace.ContainsKey( strFileKey ) )
				{

					oFileTrace = new FileTrace( strFileKey );
					
					tblFileTrace.Add( strFileKey, oFileTrace );
						
				}
				else
				{

					oFileTrace = (FileTrace)tblFileTrace[strFileKey];
					
				}
			}

			return oFileTrace;
		}
	}
}
