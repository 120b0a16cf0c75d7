/*
 * Appends text lines to one text file. Each println call opens the wrapped file for appending,
 * writes the line and closes it, so no handle stays open between calls. A failure is not passed to
 * the caller; the exception text is printed to standard output instead.
 */
using System;


using CException = com.lornetro.util.CException;
using CXFileDir = com.lornetro.util.CXFileDir;
using CXFileText = com.lornetro.util.CXFileText;
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

namespace evtarix.x3.apptool.utils
{
    public class CXLoggerFile : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void println(string aLine)
        {
            try
            {
                this.pFile.openAppend();
                this.pFile.writeLine(aLine);
                this.pFile.close();
            }
            catch (Exception e)
            {
                global::java.lang.System.@out.println(CException.eInString(e));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXLoggerFile(CXFileText aFile)
        {
            this.pFile = aFile;
        }

        /// <summary>
        /// Builds the wrapped text file from a directory and a file name, then hands it to the
        /// other constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXLoggerFile(CXFileDir aFileDir, string aName) : this(new CXFileText(aFileDir, aName))
        {
        }

        private CXFileText pFile;
    }
}
