/*
 * Splits command-line style text into a CArgsList: whitespace and control characters separate
 * arguments, and double quotes group text, including spaces, into one argument. A string array is
 * tokenized one string at a time into one shared list. Each step is reported to an ITracer, which
 * defaults to the null tracer.
 */
using com.lornetro.tracecli;
using com.lornetro.util;

using java.io;
using java.lang;
using java.util;

namespace com.lornetro.util {
    public class CArgsTokenizer : java.lang.Object
        {
        internal const char QUOTE = '"';
        internal const string LIB_METHOD_T = "tokenize";
        internal const string LIB_METHOD_ECA = "endCurrentArg";
        internal const string LIB_SIZE = "StrSize";
        internal const string LIB_STR = "Str";
        internal const string LIB_ARG = "Arg";
        internal const string LIB_NB_STR = "NbStr";
        internal const string LIB_ARG_NUM = "ArgNum";
        internal const string LIB_STR_NUM = "StrNum";
        private com.lornetro.tracecli.ITracer pTracer;
        public CArgsTokenizer(com.lornetro.tracecli.ITracer aTracer) : base()
            {
            pTracer = aTracer;
            com.lornetro.tracecli.CTracer.trace(pTracer, this, "<init>");
            }
        public CArgsTokenizer() : this(com.lornetro.tracecli.CTracerNull.getInstance())
            {
            }
        public virtual CArgsList tokenize(string aStr)
            {
            return tokenizeOneString(new CArgsList(), aStr);
            }
        /// <summary>
        /// A null or empty array gives an empty list. Quote state restarts for each string, so a
        /// quote never spans two array elements.
        /// </summary>
        public virtual CArgsList tokenize(string[] aStrs)
            {
            var wResult = new CArgsList();
            if (aStrs != null && aStrs.Length > 0) {
                var wNbStr = aStrs.Length;
                com.lornetro.tracecli.CTracer.trace(pTracer, this, LIB_METHOD_T, LIB_NB_STR, (long)wNbStr);
                for(var wStrCpt = 0; wStrCpt < wNbStr; wStrCpt += 1) {
                    var wNexStr = aStrs[wStrCpt];
                    tokenizeOneString(wResult, wNexStr);
                    }
                }
            return wResult;
            }
        /// <summary>
        /// Quote characters themselves are dropped. An opening quote does not end the current
        /// argument, but a closing one does: ab"c d"e gives "abc d" and "e". An unclosed quote
        /// keeps the rest of the string, spaces included, as one argument.
        /// </summary>
        private CArgsList tokenizeOneString(CArgsList aArgs, string aStr)
            {
            if (aStr != null && aStr.Length > 0) {
                var wCurrentArg = new java.lang.StringBuilder();
                var wPounced = 0;
                var wStrL = aStr.Length;
                com.lornetro.tracecli.CTracer.trace(pTracer, this, LIB_METHOD_T, LIB_SIZE, (long)wStrL, LIB_STR, aStr);
                for (var wPos = 0; wPos < wStrL; wPos += 1) {
                    var wChar = aStr[wPos];
                    if (wChar == QUOTE) {
                        wPounced = wPounced != 0 ? 0 : 1;
                        if (wPounced == 0) {
                            wCurrentArg = endCurrentArg(aArgs, wCurrentArg);
                            }
                        continue; 
                        }
                    // Inside quotes, whitespace falls through and is appended as ordinary text.
                    if ((Character.isISOControl((char)wChar) || Character.isWhitespace((char)wChar))) {
                        if (wPounced == 0) { 
                            wCurrentArg = endCurrentArg(aArgs, wCurrentArg);
                            continue; 
                            }
                        }    
                    wCurrentArg.append((char)wChar);
                    }
                // Flushes the last argument, since a string need not end with a separator.
                wCurrentArg = endCurrentArg(aArgs, wCurrentArg);
                }
            return aArgs;
            }
        /// <summary>
        /// Empty builders are never added, so "" or runs of spaces produce no empty arguments. The
        /// caller must keep the returned builder, because a fresh one replaces it after each add.
        /// </summary>
        private StringBuilder endCurrentArg(CArgsList aArgs, StringBuilder aCurrentArg)
            {
            if (aCurrentArg.length() > 0) {
                var wArg = aCurrentArg.toString();
                aArgs.add(wArg);
                com.lornetro.tracecli.CTracer.trace(pTracer, this, LIB_METHOD_ECA, LIB_ARG_NUM, (long)aArgs.size(), LIB_ARG, wArg);
                aCurrentArg = new java.lang.StringBuilder();
                }
            return aCurrentArg;
            }
    }
} // namespace com.lornetro.util
