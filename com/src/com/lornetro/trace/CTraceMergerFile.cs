/*
 * Writes formatted trace lines to a file when the configuration asks for saving. The constructor
 * takes pSaved, the path and the file name only when both the server and file configuration exist
 * and the server one reports saving; otherwise pSaved stays false and no file is opened. The base
 * class calls open on the first channel, which creates the folder and opens the file, and close
 * after the last one. flushLine puts each line on a new line and flushes it; flushText writes text
 * without a newline or flush. Time stamps gain the hour in front.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace com.lornetro.trace
{
	
	public class CTraceMergerFile:CTraceMerger
	{
		public CTraceMergerFile(CTraceSrvMain aTraceSrvMain, System.String aMergerId, System.String aFileId, CTraceConfig aTraceConfig):base(aMergerId)
		{
			// Resets all fields before the configuration is read, so a skipped configuration
			// branch leaves saving off.
			InitBlock();

            CTraceConfigServer lTraceConfigServer = aTraceConfig.getTraceConfigServer();
            CTraceConfigFile lTraceConfigFile = aTraceConfig.getTraceConfigFile(aFileId);

			if ((lTraceConfigServer != null) && (lTraceConfigFile != null))
			{
				if (lTraceConfigServer.getSaved())
				{
					pSaved = lTraceConfigFile.getSaved();
					pFilePath = lTraceConfigServer.getPath();
					pFileName = lTraceConfigServer.getFileName(aMergerId);
				}
			}

            // The construction trace is built only when the tracer's filter lets level 1 through.
            if (aTraceSrvMain.getTracer().traceLevelFilter(1))
            {
                System.Text.StringBuilder buf = new System.Text.StringBuilder();
                buf.Append(".<init>\tbegin");
                buf.Append(" id=[").Append(aMergerId).Append(']');
                buf.Append(" FileName=[").Append(pFileName).Append(']');
                aTraceSrvMain.getTracer().trace(this, 1, buf.ToString());
            }
		}
		
		private bool pSaved;
		private System.String pFilePath;
		private System.String pFileName;
		
		private System.IO.FileInfo pTraceFile;
		private System.IO.StreamWriter pPrintWriter;
		
		/// <summary>
		/// Creates the directory only when nothing exists at the path; a security exception is
		/// ignored here and any other exception reaches open, which ignores it too.
		/// </summary>
		private void  addFolder(System.String aPath)
		{
			
			try
			{
                if (!isFolderExist(aPath))
                {
                    (new DirectoryInfo(aPath)).Create();
                }
			}
			catch (System.Security.SecurityException e)
			{
			}
		}
		private bool isFileExist(System.String aPath)
		{
			
			try
			{
                // True for a file or a directory, so isFolderExist also reports true when the path
                // is a file.
                return System.IO.File.Exists(aPath) || System.IO.Directory.Exists(aPath);
			}
			catch (System.Security.SecurityException e)
			{
			}
            return false;
		}
		private bool isFolderExist(System.String aPath)
		{
			
			return isFileExist(aPath);
		}
		protected internal override void  open(System.String aId)
		{
			
            try
            {
                // With saving off the writer stays null, so flushLine and flushText write nothing.
                if (!pSaved)
                {
                    return;
                }
                addFolder(pFilePath);
                // The file is opened from pFileName as given; pFilePath only serves to create the
                // folder.
                pTraceFile = new System.IO.FileInfo(pFileName);
                // The false argument overwrites any existing file instead of appending to it.
                pPrintWriter = new System.IO.StreamWriter(pTraceFile.FullName, false, System.Text.Encoding.Default);
            }
            catch (Exception e)
            {
            }
		}
		protected internal override void  close()
		{
			
            try
            {
                // When no writer was opened, Close throws NullReferenceException, which the catch
                // absorbs.
                pPrintWriter.Close();
                pPrintWriter = null;
                pTraceFile = null;
            }
            catch (Exception e)
            {
            }
		}
		protected internal override void  flushLine(CTraceLine aLine)
		{
			
            if (pPrintWriter != null)
            {
                // The newline comes before each line, so a line never ends with one and text from
                // flushText continues the current line.
                pPrintWriter.Write('\n');
                pPrintWriter.Write(buildText(aLine));
                // Flushing after each line puts it in the file without waiting for close.
                pPrintWriter.Flush();
            }
		}
		protected internal override void  flushText(CTraceLine aLine)
		{
			
            if (pPrintWriter != null)
            {
                pPrintWriter.Write(buildText(aLine));
            }
		}
		public virtual System.String getFileName()
		{
			
			return pFileName;
		}
		public virtual System.String getFilePath()
		{
			
			return pFilePath;
		}
		override public System.String ToString()
		{
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
			buf.Append(base.ToString());
			buf.Append("pSaved=[").Append(pSaved).Append("],");
			buf.Append("pFileName=[").Append(pFileName).Append("],");
			if (pTraceFile != null)
			{
				buf.Append("File=[").Append(pTraceFile.ToString()).Append("],");
			}
			
			return buf.ToString();
		}
		protected internal override System.String formatTraceTime(long aTime)
		{
			
			System.DateTime traceTime = System.DateTime.Now;
			traceTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds(aTime).ToLocalTime();
            
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
			// The hour is not zero-padded, e.g. 9:05:07:042.
			buf.Append(traceTime.Hour);
			buf.Append(':');
			buf.Append(base.formatTraceTime(aTime));
			
			return buf.ToString();
		}
		public override System.String toStringDescr()
		{
			
			System.Text.StringBuilder buf = new System.Text.StringBuilder(128);
			
			buf.Append(base.toStringDescr());
			CTraceUtil.addInStringDescr(buf, "FilePath", pFilePath);
			
			return buf.ToString();
		}
		private void  InitBlock()
		{
            pSaved = false;
            pFilePath = null;
            pFileName = null;

            pTraceFile = null;

            pPrintWriter = null;
		}
	}
}
