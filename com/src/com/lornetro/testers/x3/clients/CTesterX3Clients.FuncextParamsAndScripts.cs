/*
 * Builds the argument list for a remote program call from Java values and writes returned
 * parameter values back into the caller's array arguments, with level-1 trace helpers around each
 * step. funextAddParamValues turns an array argument into one parameter per element, and
 * funextRecupParam later copies a result into one slot of such an array. Other members resolve
 * configuration, file and script folders under the user directory, cut include tags out of text,
 * and run console commands: fixed command sequences, JavaScript scripts, a script listing and a
 * two-way sub-command dispatcher.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.extensions;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using javax.script;
using StringBuilder = java.lang.StringBuilder;
using StringTokenizer = java.util.StringTokenizer;
using ArrayList = java.util.ArrayList;
using Class = java.lang.Class;

namespace com.lornetro.testers.x3.clients
{
    public partial class CTesterX3Clients : CConsoleTester, ISegmentListner
    {
        /// <summary>
        /// Wraps one value in a CStructResu built with the shared tracer, traces it, then appends
        /// it to the argument list, so parameters accumulate in call order; funextAddParamValues
        /// calls it once per array element or once for a scalar.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,193,66,115,105,105
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] {
	    "java.lang.Exception"
	  })]
        private void funcextAddParamValue(
          CLornetroSpgmArgs aLornetroSpgmArgs,
          object aValue)
        {
            CStructResu structResu = new CStructResu(pTracer, aValue);
            traceFuncextAddParamValue(aValue, structResu);
            aLornetroSpgmArgs.addOneParamValue(structResu);
        }

        /// <summary>
        /// Writes the value's runtime class name and the readable name of its X3 type code to the
        /// trace at level 1. The level check comes first so nothing is formatted when level 1 is
        /// filtered out, and the buffer taken with popTraceBuffer is handed back with
        /// pushTraceBuffer after tracing; the other trace helpers here follow the same pattern.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,23,130,114,109,109,127,2,
	    124,111,143
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceFuncextBuildSpgmArgs(object aValue, int aX3Type)
        {
            if (!this.pTracer.traceLevelFilter(1))
                return;
            CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
            ctraceBuffer.appendMethodName("funextBuildSpgmArgs");
            ctraceBuffer.appendDescr("ValueClassName", new string[] { aValue.getClass().getName() });
            ctraceBuffer.appendDescr("X3Type", new string[] { CStructResu.x3typeToString(aX3Type) });
            this.pTracer.trace(this, 1, ctraceBuffer);
            this.pTracer.pushTraceBuffer(ctraceBuffer);
        }

        /// <summary>
        /// Expands one argument into parameters: an array contributes one parameter per element in
        /// index order, anything else contributes exactly one. For example an Object[] of three
        /// values yields three addOneParamValue calls, while an empty array adds none.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,190,162,110,105,99,101,112,
	    135,99,139
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] {
	    "java.lang.Exception"
	  })]
        private void funextAddParamValues(
          CLornetroSpgmArgs aLornetroSpgmArgs,
          object aArg)
        {
            if (aArg.getClass().isArray())
            {
                int length = ((object[])aArg).Length;
                for (int index = 0; index < length; ++index)
                    this.funcextAddParamValue(aLornetroSpgmArgs, ((object[])aArg)[index]);
            }
            else
                this.funcextAddParamValue(aLornetroSpgmArgs, aArg);
        }

        /// <summary>
        /// Traces the parameter's own description and, when an argument is present, its class name,
        /// plus the array flag and length for arrays, so a slot error raised in funextRecupParam
        /// can be compared with the actual argument shape.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,19,162,114,109,109,106,105,
	    100,106,127,2,110,110,180,111,
	    143
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceFuncextrecupParam(CStructParam aParam, object aArg)
        {
            if (!this.pTracer.traceLevelFilter(1))
                return;
            CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
            ctraceBuffer.appendMethodName("funextRecupParam");
            ctraceBuffer.append('\n');
            aParam.addDescrInTB(ctraceBuffer);
            if (aArg != null)
            {
                ctraceBuffer.append('\n');
                ctraceBuffer.appendDescr("ArgClassName", new string[] { aArg.getClass().getName() });
                if (aArg.getClass().isArray())
                {
                    ctraceBuffer.appendDescr("isArray", true);
                    ctraceBuffer.appendDescr("length", ((object[])aArg).Length);
                }
            }
            this.pTracer.trace(this, 1, ctraceBuffer);
            this.pTracer.pushTraceBuffer(ctraceBuffer);
        }

        /// <summary>
        /// Traces the number of parameters in the result next to the number of arguments supplied,
        /// so a count mismatch is visible before values are copied back.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,12,66,111,109,141,115,143,
	    111,143
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceFuncextrecupParams(
          CLornetroSpgmResult aSpgmResult,
          params object[] aArgs)
        {
            if (!this.pTracer.traceLevelFilter(1))
                return;
            CTraceBuffer ctraceBuffer = this.pTracer.popTraceBuffer();
            ctraceBuffer.appendMethodName("traceFuncextrecupParams");
            ctraceBuffer.appendDescr("NbParams", aSpgmResult.getNbParams());
            ctraceBuffer.appendDescr("NbArgs", aArgs.Length);
            this.pTracer.trace(this, 1, ctraceBuffer);
            this.pTracer.pushTraceBuffer(ctraceBuffer);
        }

        /// <summary>
        /// Copies one returned parameter back into the caller's array argument: paramPoste selects
        /// the slot, and the class of the value already in that slot is passed to getJavaValue to
        /// produce the new value. The argument must be an array and the slot must lie inside it;
        /// with length 3, postes 0 to 2 are accepted, while poste 3 raises MESS_CANT_FIND_POST
        /// carrying number, length, poste and value. Because the target class is read from the
        /// existing element, that element must be non-null before the call.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,176,98,105,104,136,114,127,
	    14,173,105,103,127,11,39,136,
	    142,112,118
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] {
	    "java.lang.Exception"
	  })]
        private void funextRecupParam(CStructParam aParam, object aArg)
        {
            // Tracing runs before validation, so a rejected parameter still appears in the trace.
            this.traceFuncextrecupParam(aParam, aArg);
            int paramNum = aParam.getParamNum();
            int paramPoste = aParam.getParamPoste();
            // A positive poste means the result targets one slot of an array argument; a scalar
            // argument with poste zero or above makes the call fail with
            // MESS_NOT_TABLE.
            if (paramPoste >= 0 && !aArg.getClass().isArray())
            {
                string message = java.lang.String.format(MESS_NOT_TABLE, new object[3]
                {
          java.lang.Integer.valueOf(paramNum),
          java.lang.Integer.valueOf(paramPoste),
          aParam.getValue()
                });
                throw new java.lang.Exception(message);
            }
            int length = ((object[])aArg).Length;
            if (paramPoste > length - 1)
            {
                string message = java.lang.String.format(MESS_CANT_FIND_POST, new object[4]
                {
          java.lang.Integer.valueOf(paramNum),
          java.lang.Integer.valueOf(length),
          java.lang.Integer.valueOf(paramPoste),
          aParam.getValue()
                });
                throw new java.lang.Exception(message);
            }
            // Taking the class from the current element keeps the slot's type stable: a slot
            // holding an Integer receives whatever getJavaValue returns for the Integer class.
            Class argClass = ((object[])aArg)[paramPoste].getClass();
            ((object[])aArg)[paramPoste] = aParam.getResu().getJavaValue(argClass);
        }

        /// <summary>
        /// Pool configuration folder, adonixpool nested inside the configs folder.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(4047)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CXFileDir getConfigsPoolDir()
        {
            return new CXFileDir(this.getConfigsDir(), "adonixpool");
        }

        /// <summary>
        /// Root of the configuration tree, FOLDER_CONFIGS under the user directory; the pool and
        /// calls folders are built on top of it.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(4043)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CXFileDir getConfigsDir()
        {
            return new CXFileDir(CConsoleTester.getUserDir(), FOLDER_CONFIGS);
        }

        /// <summary>
        /// FILES folder directly under the user directory, beside the configs folder rather than
        /// inside it.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(4066)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CXFileDir getFilesDir()
        {
            return new CXFileDir(CConsoleTester.getUserDir(), "FILES");
        }

        /// <summary>
        /// Calls folder, FOLDER_CONF_CALLS inside the configs folder.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(4126)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CXFileDir getSgmCallsDir()
        {
            return new CXFileDir(this.getConfigsDir(), FOLDER_CONF_CALLS);
        }

        /// <summary>
        /// Appends the scripts folder's config path, the platform file separator and the sub-folder
        /// to the given builder, and returns that same builder so callers can keep chaining
        /// appends.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    159,2,162,121,40
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual StringBuilder addSubScriptPathInSB(
          StringBuilder aSB,
          string aSubFolder)
        {
            return this.addSubConfigPathInSB(aSB, this.getScriptsFolderName()).append(java.io.File.separatorChar).append(aSubFolder);
        }

        /// <summary>
        /// Lists the files in the sub-folder resolved by getSubConfigPath that match the filter,
        /// returned as a java.util.ArrayList of File objects.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(4185)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] {
	    "java.lang.Exception"
	  })]
        [global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/lang/String;)Ljava/util/ArrayList<Ljava/io/Fil" +
            "e;>;")]
        private ArrayList getXmlFilesInConfigFolder(
          string aSubFolder,
          string aFileFilter)
        {
            return CFileFacilities.listFiles(this.getSubConfigPath(aSubFolder), aFileFilter);
        }

        /// <summary>
        /// Resolves a sub-folder's config path as a string by filling a fresh builder through
        /// addSubConfigPathInSB.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(4134)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSubConfigPath(string aSubFolder)
        {
            return this.addSubConfigPathInSB(new StringBuilder(), aSubFolder).toString();
        }

        /// <summary>
        /// Returns the tag starting at aPos up to and including the first '&gt;' at or after it.
        /// For "ab&lt;x y&gt;cd" with aPos 2, '&gt;' sits at 6, so the length is 6 + 1 - 2 = 5 and
        /// the result is "&lt;x y&gt;".
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,144,130,109
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getIncludeTag(string aSrc, int aPos)
        {
            return aSrc.Substring(aPos, aSrc.IndexOf('>', aPos) + 1 - aPos);
        }

        /// <summary>
        /// Takes the text between the end of INCLUDE_START and the next double quote, so aPos must
        /// point at the start of INCLUDE_START. If that marker is N characters long, starts at 0,
        /// and the quote sits at N + 4, the name is the 4 characters starting at N.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    155,147,98,110,107
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getIncludeName(string aSrc, int aPos)
        {
            int nameStart = aPos + INCLUDE_START.Length;
            int nameEnd = aSrc.IndexOf('"', nameStart);
            return aSrc.Substring(nameStart, nameEnd - nameStart);
        }

        /// <summary>
        /// Runs a fixed console session through execLine: create from devhost_16160_TRUC.xml,
        /// switch to the testsackcallint definitions, run calldefs, run the numbered XML calls (6
        /// three times, then the rest in a fixed order) and destroy. If any command throws, the
        /// remaining ones, destroy included, are skipped and the failure is reported as NOTOK;
        /// pExecAuto is cleared on both paths.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    157,118,162,141,232,104,109,109,
	    109,109,109,109,109,109,109,109,
	    109,109,109,109,109,109,109,109,
	    237,81,255,0,69,227,60,98,
	    115,120,173,104
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void displayAuto(StringTokenizer aST)
        {
            this.addLine(1, "auto START");
            this.pExecAuto = true;
            try
            {
                this.addLine(1, "----------------------------");
                this.addLine(1, "Lornetro");
                this.addLine(1, "----------------------------");
                this.execLine("lornetro create devhost_16160_TRUC.xml");
                this.execLine("lornetro switchdefs testsackcallint");
                this.execLine("lornetro calldefs");
                this.execLine("lornetro call xml 6");
                this.execLine("lornetro call xml 6");
                this.execLine("lornetro call xml 6");
                this.execLine("lornetro call xml 9");
                this.execLine("lornetro call xml 7");
                this.execLine("lornetro call xml 2");
                this.execLine("lornetro call xml 0");
                this.execLine("lornetro call xml 8");
                this.execLine("lornetro call xml 3");
                this.execLine("lornetro call xml 4");
                this.execLine("lornetro call xml 5");
                this.execLine("lornetro call xml 1");
                this.execLine("lornetro destroy");
                this.addLineAndPrompt(1, "auto OK");
            }
            catch (Exception ex)
            {
                this.pTracer.trace(this, "displayUnformatField", ex);
                this.addLine(1, CStringFacilities.toStringDescr("Result", ex.getMessage()));
                this.addLineAndPrompt(1, "auto NOTOK\n");
            }
            this.pExecAuto = false;
        }

        /// <summary>
        /// Same create, switchdefs, calldefs and destroy frame as displayAuto, but against the
        /// testjavacalls definitions, with calls named by bean or file name instead of by index;
        /// some names carry the .xml suffix and some do not.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    157,94,66,141,168,109,109,109,
	    109,109,109,109,141,109,141,109,
	    141,141,255,0,69,227,60,98,
	    115,120,173,104
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void displayAutoJavaCalls(StringTokenizer aST)
        {
            this.addLine(1, "javacalls START");
            this.pExecAuto = true;
            try
            {
                this.addLine(1, "----------------------------");
                this.addLine(1, "Lornetro");
                this.addLine(1, "----------------------------");
                this.execLine("lornetro create devhost_16160_TRUC.xml");
                this.execLine("lornetro switchdefs testjavacalls");
                this.execLine("lornetro calldefs");
                this.execLine("lornetro call xml BeanCCmdeNew");
                this.execLine("lornetro call xml BeanCCmdeRead");
                this.execLine("lornetro call xml BeanCCmdeLigneNew.xml");
                this.execLine("lornetro call xml addCCmdeLigne.xml");
                this.execLine("lornetro call xml getCCmdeLigne.xml");
                this.execLine("lornetro call xml BeanCCmdeLigneRead.xml");
                this.execLine("lornetro destroy");
                this.addLineAndPrompt(1, "javacalls OK");
            }
            catch (Exception ex)
            {
                this.pTracer.trace(this, nameof(displayAutoJavaCalls), ex);
                this.addLine(1, CStringFacilities.toStringDescr("Result", ex.getMessage()));
                this.addLineAndPrompt(1, "javacalls NOTOK\n");
            }
            this.pExecAuto = false;
        }

        /// <summary>
        /// Shorter variant over the testbundlecall definitions with three BeanMain calls; failure
        /// handling and the pExecAuto reset match displayAuto.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    157,85,130,141,168,109,109,109,
	    109,109,109,109,109,141,141,255,
	    0,70,227,60,98,115,120,173,
	    104
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void displayAutoJavaCalls2(StringTokenizer aST)
        {
            this.addLine(1, "javacalls2 START");
            this.pExecAuto = true;
            try
            {
                this.addLine(1, "----------------------------");
                this.addLine(1, "Lornetro");
                this.addLine(1, "----------------------------");
                this.execLine("lornetro create devhost_16160_TRUC.xml");
                this.execLine("lornetro switchdefs testbundlecall");
                this.execLine("lornetro calldefs");
                this.execLine("lornetro call xml BeanMainNew");
                this.execLine("lornetro call xml BeanMainAdd");
                this.execLine("lornetro call xml BeanMainToString");
                this.execLine("lornetro destroy");
                this.addLineAndPrompt(1, "javacalls2 OK");
            }
            catch (Exception ex)
            {
                this.pTracer.trace(this, nameof(displayAutoJavaCalls2), ex);
                this.addLine(1, CStringFacilities.toStringDescr("Result", ex.getMessage()));
                this.addLineAndPrompt(1, "javacalls2 NOTOK\n");
            }
            this.pExecAuto = false;
        }

        /// <summary>
        /// Loads a JavaScript file and calls its exec function with the remaining command tokens as
        /// separate string arguments. With no token the script ouvre&amp;ferme is used; a name
        /// without a dot gets .js appended, so ouvre&amp;ferme becomes ouvre&amp;ferme.js, while a
        /// name that already has a dot is kept as is.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    156,89,130,141,168,103,105,142,
	    108,188,169,135,173,137,114,237,
	    69,137,104,105,145,181,149,255,
	    2,69,227,60,99,116,121,141
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void displayScript(StringTokenizer aST)
        {
            this.addLine(1, "script START");
            this.pExecAuto = true;
            try
            {
                string scriptName = "ouvre&ferme";
                if (aST.hasMoreTokens())
                    scriptName = this.buildScriptName(aST.nextToken());
                if (scriptName.IndexOf('.') == -1)
                    scriptName += ".js";
                string script = this.loadJs(scriptName);
                ScriptEngineManager scriptEngineManager = new ScriptEngineManager();
                ScriptEngine engine = scriptEngineManager.getEngineByName("JavaScript");
                // The script is evaluated before pTracer and pTester are bound, so its top-level
                // statements cannot use them; functions such as exec resolve them when invoked
                // afterwards.
                engine.eval(script);
                engine.put("pTracer", this.pTracer);
                engine.put("pTester", this);
                Invocable invocable = (Invocable)engine;
                ArrayList argList = new ArrayList();
                while (aST.hasMoreTokens())
                {
                    argList.@add(aST.nextToken());
                }
                // toArray with a zero-length string array yields a String[], which C# passes as
                // the params array itself, so tokens a and b reach exec as two arguments.
                string[] argArray = (string[])argList.toArray(new string[0]);
                invocable.invokeFunction("exec", argArray);
                this.addLineAndPrompt(1, "script OK");
            }
            catch (Exception ex)
            {
                this.pTracer.trace(this, nameof(displayScript), ex);
                this.addLine(1, CStringFacilities.toStringDescr("Result", ex.getMessage()));
                this.addLineAndPrompt(1, "script NOTOK\n");
            }
        }

        /// <summary>
        /// Lists the files returned by listJs, each line showing a zero-based index followed by the
        /// file name.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    156,76,130,173,109,99,105,127,
	    20,135,255,0,69,227,60,98,
	    115,119,172
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void displayScripts(StringTokenizer aST)
        {
            this.addLine(1, "scripts START");
            try
            {
                java.util.Iterator iterator = this.listJs().iterator();
                int index = 0;
                while (iterator.hasNext())
                {
                    this.addLine(java.lang.String.format(" - %d - %s", new object[2]
                    {
            java.lang.Integer.valueOf(index),
            ((java.io.File) iterator.next()).getName()
                    }));
                    ++index;
                }
                this.addLineAndPrompt(1, "scripts OK");
            }
            catch (Exception ex)
            {
                this.pTracer.trace(this, nameof(displayScripts), ex);
                this.addLine(CStringFacilities.toStringDescr("Result", ex.getMessage()));
                this.addLineAndPrompt("scripts NOTOK\n");
            }
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {
	    157,143,162,103,105,232,69,110,
	    106,110,138,191,13,251,69,71,
	    229,60,98,191,13,68,99
	  })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void displayAdxWhat(StringTokenizer aST)
        {
            // A missing sub-command leaves ??? in place and falls through to the unknown-command
            // message instead of failing.
            string command = "???";
            if (aST.hasMoreTokens())
                command = aST.nextToken();
            try
            {
                // C# == on strings compares content, so the token is matched by value against
                // confs and CMDE_ADXWHAT_GET.
                if (command == "confs")
                    this.displayAdxWhatConfigs(aST);
                else if (command == CMDE_ADXWHAT_GET)
                    this.displayAdxWhatGet(aST);
                else
                    this.addLine(1, "unknwon command[" + command + "]");
                // lornetro END is printed after any handled branch, including the unknown one;
                // only an exception replaces it with NOTOK and the exception text.
                this.addLineAndPrompt(1, "lornetro END");
            }
            catch (Exception ex)
            {
                this.addLineAndPrompt(1, "lornetro NOTOK\n" + CException.eInString(ex));
            }
        }
    }
}
