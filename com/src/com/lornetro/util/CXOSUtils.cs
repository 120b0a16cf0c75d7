/*
 * Reports the host OS name and encodings from Java system properties, picks a console output
 * encoding by matching the OS name against Windows version keys, and runs an external command line
 * while polling it until it exits, is stopped by a callback or times out. The parameterless OS
 * checks read os.name and pass it to the string-taking checks, which isOsWindowsFamily and
 * getStdOutEncoding build on. launch starts the process and hands it to waitFor, whose loop calls
 * the caller's IXOSCommand on each pass with the process streams and the elapsed time. traceWait
 * and traceEndWait write debug traces along the way. No instance state is kept: every member is
 * static.
 */
using System;

namespace com.lornetro.util {
    public class CXOSUtils {
        /// <summary>
        /// These are the results launch can return besides the process's own exit code, and
        /// exitValueToStr turns them back into their names.
        /// </summary>
        public const int CMD_RUN_NO = -1;
        public const int CMD_RUN_OK = 0;
        public const int CMD_RUN_STOPED = -3;
        public const int CMD_RUN_TIMEOUT = -2;
        /// <summary>
        /// These are charset names. getStdOutEncoding returns Cp858 for the Windows family and
        /// ISO-8859-1 otherwise.
        /// </summary>
        public const string ENCODING_CP_858 = "Cp858";
        public const string ENCODING_ISO_8859_1 = "ISO-8859-1";
        public const string ENCODING_ISO_8859_1_JSHARP = "ISO88591";
        public const string ENCODING_WINDOWS_1250 = "windows-1250";
        public const string ENCODING_WINDOWS_1252 = "windows-1252";
        private const String LIB_ELAPSED = "Elapsed";
        private const String LIB_EXITVALUE = "ExitValue";
        private const String LIB_FINISHED = "Finished";
        private const String LIB_METHOD_WF = "waitFor";
        /// <summary>
        /// These substrings are searched for in os.name, and a match on any of the four counts as
        /// the Windows family.
        /// </summary>
        private const String OSKEY_WIN2000 = "2000";
        private const String OSKEY_WIN2003 = "2003";
        private const String OSKEY_WINNT = "NT";
        private const String OSKEY_WINXP = "XP";
        private const String SYS_PROPERTY_FILEENCODING = "file.encoding";
        private const String SYS_PROPERTY_OSNAME = "os.name";
        private const long TRACE_WAIT_DELAY = 1000L;
        
        
        /// <summary>
        /// Returns ISO-8859-1 regardless of the OS or of the file.encoding property.
        /// </summary>
        public static string getDefaultFileEncoding() {
            return ENCODING_ISO_8859_1;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string dumpSupportedEncodings() {
            // Joins every charset name the runtime reports into one comma-separated string. The
            // comma is added only once the buffer holds something, so there is no leading
            // separator, and an empty iterator yields an empty string.
            java.util.Iterator the = getSupportedEncodings();
            java.lang.StringBuilder buf = new java.lang.StringBuilder(256);
            for (; the.hasNext(); ) {
                if ((buf.length() > 0)) {
                    buf.append(',');
                }
                buf.append(((string)(the.next())));
            }
            return buf.ToString();
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string getStdOutEncoding() {
            // Reads os.name on each call, so the answer follows the running JVM's property.
            return getStdOutEncoding(getOsName());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string exitValueToStr(int aExitValue) {
            string the = null;
            switch (aExitValue)
            {
                case -3: the = "CMD_RUN_STOPED"; break;
                case -2: the = "CMD_RUN_TIMEOUT"; break;
                case -1: the = "CMD_RUN_NO"; break;
                case 0: the = "CMD_RUN_OK"; break;
                // Any other code is shown as "exit(n)"; for example, 5 becomes "exit(5)".
                default: the = java.lang.String.format("exit(%d)", new object[]{java.lang.Integer.valueOf(aExitValue)}); break;
            }
            return the;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int launch(com.lornetro.tracecli.ITracer aTracer, string aCmdLine, IXOSCommand aCallBack, long aTimeOut) {
            java.lang.Runtime rt = java.lang.Runtime.getRuntime();
            // Runtime.exec(String) splits the command line into words at whitespace before
            // starting the process. From here waitFor owns the process until it ends.
            java.lang.Process proc = rt.exec(aCmdLine);
            return waitFor(aTracer, proc, aCallBack, aTimeOut);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string getOsName() {
            return java.lang.System.getProperty(CXOSUtils.SYS_PROPERTY_OSNAME);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string getOsFileEncoding() {
            // Returns null when the property is not set.
            return java.lang.System.getProperty(CXOSUtils.SYS_PROPERTY_FILEENCODING);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static java.util.Iterator getSupportedEncodings() {
            // availableCharsets returns a sorted map keyed by canonical charset name, so the
            // iterator yields names in that order.
            return java.nio.charset.Charset.availableCharsets().keySet().iterator();
        }
        
        /// <summary>
        /// déterminer le codage StdOut à partir de l'OS, défaut ISO-8859-1
        /// </summary>
        /// <param name="aOsName"> Nom de l'OS
        /// @return codage à utiliser comme constante de Charset.forName
        /// exemple installation XP Francais ==> cp858</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string getStdOutEncoding(string aOsName) {
            // A null or empty name is answered with ISO-8859-1 before the Windows checks, which
            // need a string to search.
            if (((aOsName == null) || (java.lang.String.instancehelper_length(aOsName) == 0))) {
                return ENCODING_ISO_8859_1;
            }
            // For example, "Windows XP" contains "XP" and gives Cp858, while "Linux" matches no
            // key and gives ISO-8859-1.
            return ((isOsWindowsFamily(aOsName) == false) ? ENCODING_ISO_8859_1 : ENCODING_CP_858);
        }

        /// <summary>
        /// Est-ce Windows ?
        /// </summary>
        /// <param name="aOsName"> donnée de os.name

        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindowsFamily(string aOsName) {
            // These are plain substring tests, so any name containing XP, 2000, 2003 or NT
            // anywhere counts. Checking stops at the first match.
            return (((isOsWindowsXP(aOsName) != false) || (isOsWindows2000(aOsName) != false) || (isOsWindows2003(aOsName) != false) || (isOsWindowsNT(aOsName) != false)) ? true : false);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindows2000() {
            return isOsWindows2000(getOsName());
        }
        
        /// <summary>
        /// Est-ce Windows 2000 ?
        /// </summary>
        /// <param name="aOsName"> donnée de os.name

        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindows2000(string aOsName) {
            // indexOf is case-sensitive and finds the key anywhere in the name.
            return (java.lang.String.instancehelper_indexOf(aOsName, CXOSUtils.OSKEY_WIN2000) > -1);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindows2003() {
            return isOsWindows2003(getOsName());
        }
        
        /// <summary>
        /// Est-ce Windows 2003 ?
        /// </summary>
        /// <param name="aOsName"> donnée de os.name

        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindows2003(string aOsName) {
            return (java.lang.String.instancehelper_indexOf(aOsName, CXOSUtils.OSKEY_WIN2003) > -1);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindowsFamily() {
            return isOsWindowsFamily(getOsName());
        }
        
        /// <summary>
        /// Est-ce Windows NT ?
        /// </summary>
        /// <param name="aOsName"> donnée de os.name

        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindowsNT(string aOsName) {
            return (java.lang.String.instancehelper_indexOf(aOsName, CXOSUtils.OSKEY_WINNT) > -1);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindowsNT() {
            return isOsWindowsNT(getOsName());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindowsXP() {
            return isOsWindowsXP(getOsName());
        }
        
        /// <summary>
        /// Est-ce Windows XP ?
        /// </summary>
        /// <param name="aOsName"> donnée de os.name

        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool isOsWindowsXP(string aOsName) {
            return (java.lang.String.instancehelper_indexOf(aOsName, CXOSUtils.OSKEY_WINXP) > -1);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int waitFor(com.lornetro.tracecli.ITracer aTracer, java.lang.Process aProcess, IXOSCommand aCallBack, long aTimeOut) {
            // The three process pipes are wrapped once, and the same wrappers go to the callback
            // on every pass, so buffered data carries over between calls. bosOut feeds the
            // process's input, while bisIn and bisErr read its output and error.
            java.io.BufferedOutputStream bosOut = new java.io.BufferedOutputStream(aProcess.getOutputStream());
            java.io.BufferedInputStream bisIn = new java.io.BufferedInputStream(aProcess.getInputStream());
            java.io.BufferedInputStream bisErr = new java.io.BufferedInputStream(aProcess.getErrorStream());
            int exitValue = CMD_RUN_NO;
            int finish = 0;
            // Elapsed time is wall-clock milliseconds since this point, recomputed at the top of
            // each pass.
            long start = java.lang.System.currentTimeMillis();
            // Starting at zero makes the first pass trace at once when debug tracing is on.
            long lastTrace = 0L;
            long elapsed = 0L;
            do {
                elapsed = (java.lang.System.currentTimeMillis() - start);
                lastTrace = traceWait(aTracer, lastTrace, elapsed);
                try {
                    // A false return asks to stop: the process is destroyed and CMD_RUN_STOPED is
                    // reported.
                    if ((aCallBack.runCallBack(bosOut, bisIn, bisErr, elapsed) == false)) {
                        exitValue = CMD_RUN_STOPED;
                        aProcess.destroy();
                        finish = 1;
                    }else
                     {
                        // Process.exitValue throws IllegalThreadStateException while the process
                        // is still running, which is how the loop tells running from finished
                        // without blocking.
                        exitValue = aProcess.exitValue();
                        finish = 1;
                    }
                }catch (java.lang.IllegalThreadStateException e) {
                    // Pauses 50 ms before the next poll so the loop does not spin.
                    sleep(50L);
                }
                // A timeout of zero or less means wait forever; otherwise this check runs after
                // the poll and overrides a result from the same pass, and the process is
                // destroyed here.
                if (((aTimeOut > 0L) && (elapsed > aTimeOut))) {
                    exitValue = CMD_RUN_TIMEOUT;
                    aProcess.destroy();
                    finish = 1;
                }
            } while ((finish == 0));
            // This point is reached only after one of the three branches has set finish, so the
            // trace reports Finished as true.
            traceEndWait(aTracer, LIB_METHOD_WF, finish != 0, exitValue, elapsed);
            // A last callback with a null output stream lets the caller read whatever output and
            // error remain after the process has ended or been destroyed. The callback has to
            // accept null there, and its return value is ignored.
            aCallBack.runCallBack(null, bisIn, bisErr, elapsed);
            return exitValue;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static long traceWait(com.lornetro.tracecli.ITracer aTracer, long aLastTrace, long aElapsed) {
            long now = java.lang.System.currentTimeMillis();
            // Limits the elapsed-time trace to at most one per second. The clock is read here,
            // separately from the caller's elapsed value.
            if (((aTracer.isTraceDebugOn() != false) && (now - aLastTrace > 1000L))) {
                aLastTrace = now;
                // The buffer is taken from the tracer and handed back after the trace, so each pop
                // is followed by a push.
                com.lornetro.tracecli.CTraceBuffer tb = aTracer.popTraceBuffer();
                tb.appendMethodName(LIB_METHOD_WF);
                tb.appendDescr(LIB_ELAPSED, aElapsed);
                aTracer.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CXOSUtils).TypeHandle), 9, tb);
                aTracer.pushTraceBuffer(tb);
            }
            // When nothing was traced, the old timestamp comes back unchanged, so the next
            // one-second gap is still measured from the last trace written.
            return aLastTrace;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void sleep(long aMillis) {
            try {
                // An interrupt ends the pause early and is dropped, so the polling loop keeps
                // going.
                java.lang.Thread.sleep(aMillis);
            }catch (java.lang.InterruptedException e) {
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void traceEndWait(com.lornetro.tracecli.ITracer aTracer, string aMethodName, bool aFinished, int aExitValue, long aElapsed) {
            int finished = (aFinished == false) ? 0 : 1;
            // The ending trace is written once per waitFor and only with debug tracing on. It
            // carries the exit value together with its name from exitValueToStr; for example, -2
            // is paired with CMD_RUN_TIMEOUT.
            if ((aTracer.isTraceDebugOn() != false)) {
                com.lornetro.tracecli.CTraceBuffer tb = aTracer.popTraceBuffer();
                tb.appendMethodName(LIB_METHOD_WF);
                tb.appendDescr(LIB_FINISHED, finished != 0);
                tb.appendDescr(LIB_ELAPSED, aElapsed);
                tb.appendDescr(LIB_EXITVALUE, aExitValue, exitValueToStr(aExitValue));
                aTracer.trace(ikvm.runtime.Util.getClassFromTypeHandle(typeof(CXOSUtils).TypeHandle), 9, tb);
                aTracer.pushTraceBuffer(tb);
            }
        }
    }
}
