using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using com.lornetro.util;
using com.lornetro.tracecli;

namespace com.lornetro.scripting {

	/** Compile script and evals precompiled script. <br>
	 * Checks time stamps before evals: if a source file has changed since last eval, recompile it and save in cache.
	 * This class is an encapsulation of JSR 223 CompiledScript with extentions.
	*/ 
	public class CXJsCompiledScript : CXDescrUtil {
	
		/** Create a CXJsCompiledScript class. Normally called by the engine compile methods. <br>
		 * @param aMainModule Source files of main script.
		 * @param aCompiledScript Script in its compiled form.
		 * @param aEngine Engine used to compile script.
		 * @param aCheckTimeStamp TRUE to enable modification checks. Script will recompile when source file changes.
		*/ 
		protected internal CXJsCompiledScript(CXJsSourceMain aMainModule, javax.script.CompiledScript aCompiledScript, CXJsEngine aEngine, bool aCheckTimeStamp) { 
			pCompiledScript = aCompiledScript;
			pEngine = aEngine;
			pCheckTimeStamp = aCheckTimeStamp;
			pMainModule = aMainModule;
		} 
	
		/** Call on destroy engine. All reference are set to null.*/ 
		public virtual void destroy() {
			// After this call, eval, recompile, descrToBuilder and hasFilesDependencies
			// dereference null fields, so the instance must not be used again.
			pEngine = null;
			pCompiledScript = null;
			pMainModule = null;
		} 
	
		/** Source files of main script. */ 
		public virtual CXJsSourceMain getMainModule() {
			return pMainModule;
		} 
		
		/** Compile and evals the script
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		*/ 
		public virtual object eval()
 			{
			return eval((ITracer)null);
		} 
		
		/** Compile and evals the script with the scope in a bindings.
		 * @param bindings In InvokeTimeFunction, contains bindings named __scope_**** who preserve the function scopes. 
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		 *
		*/ 
		public virtual object eval(javax.script.Bindings bindings)
 			{
			return eval(bindings,null);
		} 
		
		/** Compile and evals the script in a ScriptContext. Nashorm does not support multiplle contexts.
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		*/ 
		public virtual object eval(javax.script.ScriptContext context)
 			{
			return eval(context,null);
		} 
		
		/** @return TRUE: some js files reference other files via require().
		 * This script will check time stamps before an eval.
		*/ 
		public virtual bool hasFilesDependencies() {
			return pMainModule.hasFilesDependencies();
		} 
		
		/** @return TRUE: when evals, check time stamps of sources and recompile if needed.*/ 
		public virtual bool isCheckTimeStamp() {
			return pCheckTimeStamp;
		} 

		/** Compile and evals the script
		 * @param tracer Trace events will be written to this tracer
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		*/ 
		public virtual object eval(ITracer tracer) {
			bool counts = (tracer != null);
			CXTimer timer = (counts? new CXTimer("evalCompiled",true) : null);
			try {
				// Recompile runs only when the check returns false, meaning a source changed; a
				// disabled check returns true, so the cached compiled form is used as is.
				if (!checkTimeStamp(tracer)) recompile(tracer);
				return pCompiledScript.eval();
			}
			catch (javax.script.ScriptException e) {
				// Script errors go through the Rhino-specific handler, which gets the main module
				// so it can relate the failure to its sources; other exceptions fall through to
				// the generic wrapper below.
				CXJsExcepRhino.throwMyScriptExcep(this,this.pMainModule,tracer,e,"evalCompiled");
			}
			catch (Exception e) {
				throwMyScriptExcep(tracer, "Error evaluating script",e,"evalCompiled");
			}
			finally {
				// Runs on success and on failure alike, so the elapsed time is traced even when
				// the eval threw.
				if (counts) { timer.stop(); tracer.trace(timer.descrToString()); }
			}
			// Reached only if the rethrow helper returns instead of throwing; the one shown here
			// always throws, so callers normally see a CXJsException rather than null.
			return null;
		} 
		
		/** Compile and evals the script with the scope in a bindings.
		 * @param bindings In InvokeTimeFunction, contains bindings named __scope_**** who preserve the function scopes. 
		 * @param tracer Trace events will be written to this tracer
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		*/ 
		public virtual object eval(javax.script.Bindings bindings,ITracer tracer) {
			bool counts = (tracer != null);
			CXTimer timer = (counts? new CXTimer("evalBindingCompiled",true) : null);
			try {
				if (!checkTimeStamp(tracer)) recompile(tracer);
				return pCompiledScript.eval(bindings);
			}
			catch (javax.script.ScriptException e) {
				CXJsExcepRhino.throwMyScriptExcep(this,this.pMainModule,tracer,e,"evalCompiledBinding");
			}
			catch (Exception e) {
				throwMyScriptExcep(tracer, "Error evaluating script",e,"evalCompiledBinding");
			}
			finally {
				if (counts) { timer.stop(); tracer.trace(timer.descrToString()); }
			}
			return null;
		} 
		
		/** Compiled and evals the script in a ScriptContext. Nashorm does not support multiplle contexts.
		 * @param tracer Trace events will be written to this tracer
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		*/ 
		public virtual object eval(javax.script.ScriptContext context,ITracer tracer)
 			{
			// Uses the timestamp setting chosen at construction.
			return eval(context,pCheckTimeStamp,tracer);
		} 
		
		/** Compiled and evals the script in a ScriptContext. Nashorm does not support multiplle contexts.
		 * @param checkTimeStamp TRUE to enable modification checks. Script will recompile when source file changes.
		 * @param tracer Trace events will be written to this tracer
		 * @return Depends on the script. Could be a value, a function object...
		 * @throws CXJsException
		*/ 
		public virtual object eval(javax.script.ScriptContext context,bool checkTimeStamp,ITracer tracer) {
			bool evalChechTimeStamp = checkTimeStamp;
			object ret = null;
			bool counts = (tracer != null);
			CXTimer timer = (counts? new CXTimer("evalCompiledContext",true) : null);
			try {
				// The per-call flag overrides the one given at construction; passing false skips
				// the source check and the recompile even when this script was built with checks
				// on.
				if (!this.checkTimeStamp(evalChechTimeStamp,tracer)) recompile(tracer);
				ret = pCompiledScript.eval(context);
			}
			catch (javax.script.ScriptException e) {
				CXJsExcepRhino.throwMyScriptExcep(this,this.pMainModule,tracer,e,"evalContextCompiled");
			}
			catch (Exception e) {
				throwMyScriptExcep(tracer, "Error evaluating script",e,"evalContextCompiled");
			}
			finally {
				if (counts) { timer.stop(); tracer.trace(timer.descrToString()); }
			}
			return ret;
		} 
		
		/** Check source files for modifications.
		 * @param tracer Trace events will be written to this tracer
		 * @return TRUE no change on source files (or no check performed). FALSE a source file changed, script must be recompiled.
		 * @throws CXJsException
		*/ 
		protected internal virtual bool checkTimeStamp(ITracer tracer) {
			return checkTimeStamp(pCheckTimeStamp,tracer);
		} 
		
		/** Recompile script. Normally called after checkTimeStamp.*/ 
		protected internal virtual void recompile(ITracer tracer) {
			// Replaces the cached compiled form in place; every later eval on this instance uses
			// the new one.
			pCompiledScript = pEngine.reCompile(pMainModule,tracer);
		} 
		
		/** @param checkTimeStamp TRUE to enable modification checks. Script will recompile when source file changes.
		 * @param tracer Trace events will be written to this tracer
		 * @return TRUE no change on source files (or no check performed). FALSE a source file changed, script must be recompiled.
		 * @throws CXJsException
		*/ 
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal virtual bool checkTimeStamp(bool checkTimeStamp,ITracer tracer) {
			bool performs = checkTimeStamp;
			bool counts = (tracer != null);
			if (!performs) {
				// A disabled check still leaves a trace line, so logs show that no comparison was
				// made.
				if (counts) tracer.trace("no checkTimeStamp");
				return true;
			}
			CXTimer timer = (counts? new CXTimer("checkTimeStamp",true) : null);
			try 
			{
				bool retCheck = pMainModule.checkTimeStamp();
				return retCheck;
			}
			catch (Exception e) 
			{
				throwMyScriptExcep(tracer, "Error checking timeStamp",e,"checkTimeStamp");
			}
			finally 
			{
				if (counts) { timer.stop(); tracer.trace(timer.descrToString()); }
			}
			// Only reachable if the rethrow helper returns; false would then force a recompile.
			return false;
		} 
		
		/** Used to rethrow script exceptions. Normally not called.
		 * @param tracer Trace events will be written to this tracer
		 * @param aErrMsg Custom message of error place.
		 * @param aAction Where le erroneous action is.
		*/ 
		protected internal virtual void throwMyScriptExcep(ITracer tracer,string aErrMsg,String aAction) {
			if (tracer != null) tracer.trace(new java.lang.StringBuilder().append(aAction).append("Error[").append(aErrMsg).append("]").toString());
			// Thrown with no cause, unlike the overload below that keeps the original exception.
			throw new CXJsException(this.pMainModule,aErrMsg,(Exception)null,aAction);
		} 
		
		/** Used to rethrow script exceptions. Normally not called.
		 * @param tracer Trace events will be written to this tracer
		 * @param aErrMsg Custom message of error place.
		 * @param aAction Where le erroneous action is.
		*/ 
		protected internal virtual void throwMyScriptExcep(ITracer tracer,string aErrMsg,Exception e,String aAction) {
			// The trace line has the form "<action>Error[<message>]", for example
			// "checkTimeStampError[Error checking timeStamp]".
			if (tracer != null) tracer.trace(this,new java.lang.StringBuilder().append(aAction).append("Error[").append(aErrMsg).append("]").toString(),e);
			throw new CXJsException(this.pMainModule,aErrMsg,e,aAction);
		} 
		
		public virtual CXJsEngine getEngine() {
			return pEngine;
		} 
		
		public virtual javax.script.CompiledScript getCompiledScript() {
			return pCompiledScript;
		} 
		
		/** Full description. */ 
		public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB) {
			aSB = base.descrToBuilder(aSB);
			descrAddText(aSB,"CompiledScript - ");
			// Requires the engine and main module to be set, so it fails after destroy.
			descrAddLine(aSB,pEngine.descrToString());
			descrAddIndent(aSB,this.pMainModule.descrToString());
			return aSB;
		} 
		
		private CXJsEngine pEngine;
		private javax.script.CompiledScript pCompiledScript;
		private bool pCheckTimeStamp;
		private CXJsSourceMain pMainModule;
	} 

} 
