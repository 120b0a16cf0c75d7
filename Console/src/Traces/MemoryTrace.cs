/*
 * Collects trace entries in an in-memory buffer that callers can read back as text at any time;
 * TraceWriteEventArgs carries one written entry for listeners.
 */
using System;
using System.IO;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Traces
{
	public class TraceWriteEventArgs : EventArgs
	{
        public string StrMessage { get; }

        public TraceWriteEventArgs( string pstrMessage )
		{
			StrMessage = pstrMessage;
		}
	}

	public class MemoryTrace : Trace
	{
		protected MemoryStream _streamBuff = null;
		protected StreamWriter _strmTraceWriter = null;

		public MemoryTrace() : base()
		{
			_streamBuff = new MemoryStream();
			_strmTraceWriter = new StreamWriter( _streamBuff );
		}

        public override string GetTraceType()
        {
            return "memory";
        }

        protected override bool Write( string pstrMessage )
		{
			try
			{
				_strmTraceWriter.WriteLine( pstrMessage );
				// Flushing after every line keeps the MemoryStream current, so GetTraceContent
				// sees the entry at once.
				_strmTraceWriter.Flush();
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

			return true;
		}

		public virtual string GetTraceContent()
		{
			string strContent = string.Empty;
			// ToArray copies the buffer, so reading and disposing the copy leaves the writer's
			// stream and position untouched.
			byte[] arbyContentCopy = _streamBuff.ToArray();

			MemoryStream streamContent = new MemoryStream( arbyContentCopy );

			using( StreamReader strmReader = new StreamReader( streamContent ) )
			{
				strContent = strmReader.ReadToEnd();
			}

			return strContent;
		}
    }
}
