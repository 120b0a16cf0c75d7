/*
 * Wraps a javax.script ScriptEngine and the CXJsScriptFactory it came from, so that the merged
 * code of a CXJsSourceMain can be evaluated or compiled. The eval overloads and doCompile share
 * one pattern: they run a single engine call and send a ScriptException to CXJsExcepRhino and any
 * other exception to throwMyScriptExcep. Only when a tracer is given do they time the call and
 * trace that timing in finally. compile and reCompile both go through doCompile, which needs an
 * engine that implements Compilable. After destroy, calls such as eval, evalPut or getLanguage
 * dereference the cleared fields.
 */
#pragma warning disable 109

namespace com.lornetro.scripting
{
	public class CXJsEngine : global::com.lornetro.util.CXDescrUtil
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureClassInit()
		{
		}

		/// <summary>
		/// Only the two references are dropped; the engine itself is not closed, and later use of
		/// this wrapper fails on the null fields.
		/// </summary>
		public virtual void destroy()
		{
			this.pEngine = null;
			this.pFactory = null;
		}

		public virtual void evalPut(global::System.String key, global::System.Object value)
		{
			this.pEngine.put(key, value);
		}

		public virtual global::System.Object eval(global::com.lornetro.scripting.CXJsSourceMain aMainModule)
		{
			// A null tracer turns off both the timer and the tracing in the three-argument eval.
			return this.eval(aMainModule, (global::com.lornetro.tracecli.ITracer) null);
		}

		public virtual global::System.Object eval(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::javax.script.ScriptContext aCtx)
		{
			return this.eval(aMainModule, aCtx, null);
		}

		public virtual global::System.Object eval(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::javax.script.Bindings aBinding)
		{
			return this.eval(aMainModule, aBinding, null);
		}

		public virtual global::com.lornetro.scripting.CXJsCompiledScript compile(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::System.Boolean aCheckTimeStamp)
		{
			// CTracerNull is a non-null object, so unlike a null tracer the timer is still created
			// and its text is still passed to the tracer.
			return this.compile(aMainModule, aCheckTimeStamp, global::com.lornetro.tracecli.CTracerNull.getInstance());
		}

		public virtual global::javax.script.CompiledScript reCompile(global::com.lornetro.scripting.CXJsSourceMain aMainModule)
		{
			return this.reCompile(aMainModule, global::com.lornetro.tracecli.CTracerNull.getInstance());
		}

		public virtual global::javax.script.CompiledScript reCompile(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::com.lornetro.tracecli.ITracer tracer)
		{
			if (tracer != null)
			{
				tracer.trace("reCompile");
			}
			// throwMyScriptExcep always throws, so a null module never reaches reload.
			if (aMainModule == null)
			{
				this.throwMyScriptExcep(aMainModule, tracer, new global::java.lang.StringBuilder().append("Can't recompile script - Script has never been compiled - Language[").append(this.getLanguage()).append("]").toString(), "reCompile");
			}
			// The module is reloaded before doCompile calls getMergedCode, so the compiled script
			// is built from what reload produced.
			aMainModule.reload(tracer);
			return this.doCompile(aMainModule, "reCompile", tracer);
		}

		public virtual global::System.Object getJSObject(global::System.String akey)
		{
			return this.pEngine.get(akey);
		}

		public virtual global::javax.script.ScriptEngine getScriptEngine()
		{
			return this.pEngine;
		}

		public virtual global::com.lornetro.scripting.CXJsScriptFactory getFactory()
		{
			return this.pFactory;
		}

		public virtual global::System.String getLanguage()
		{
			return this.pFactory.getCallName();
		}

		public virtual global::System.Boolean isInvocable()
		{
			// Check this before calling getInvocable, whose cast throws for an engine that is not
			// Invocable.
			return this.pEngine is global::javax.script.Invocable;
		}

		public virtual global::System.Boolean isCompilable()
		{
			return this.pEngine is global::javax.script.Compilable;
		}

		protected internal virtual global::javax.script.Invocable getInvocable()
		{
			return (global::javax.script.Invocable) this.pEngine;
		}

		public virtual global::System.Object eval(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::com.lornetro.tracecli.ITracer tracer)
		{
			global::System.Object result = null;
			// The timer exists only when tracing, and finally tests the same condition, so cxtimer
			// is never null when it is stopped.
			global::com.lornetro.util.CXTimer cxtimer = (tracer == null) ? null : new global::com.lornetro.util.CXTimer("eval", true);
			try
			{
				// getMergedCode is read on every call, and nothing is cached between evaluations.
				result = this.pEngine.eval(aMainModule.getMergedCode());
			}
			catch (global::javax.script.ScriptException ex)
			{
				// Script errors keep their engine-level details by going to CXJsExcepRhino with
				// this engine and the raw exception; other failures are wrapped under a generic
				// message.
				global::com.lornetro.scripting.CXJsExcepRhino.throwMyScriptExcep(this, aMainModule, tracer, ex, "eval");
			}
			catch (global::System.Exception ex)
			{
				this.throwMyScriptExcep(aMainModule, tracer, "Error evaluating script", ex, "eval");
			}
			finally
			{
				if (tracer != null)
				{
					cxtimer.stop();
					tracer.trace(cxtimer.descrToString());
				}
			}
			return result;
		}

		/// <summary>
		/// Always throws a CXJsException that carries the module, the message, the cause and the
		/// action name. The tracer, if any, first gets text such as "evalError[Error evaluating
		/// script]".
		/// </summary>
		protected internal virtual void throwMyScriptExcep(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::com.lornetro.tracecli.ITracer tracer, global::System.String aErrMsg, global::System.Exception e, global::System.String aAction)
		{
			if (tracer != null)
			{
				tracer.trace(this, new global::java.lang.StringBuilder().append(aAction).append("Error[").append(aErrMsg).append("]").toString(), e);
			}
			throw new global::com.lornetro.scripting.CXJsException(aMainModule, aErrMsg, e, aAction);
		}

		/// <summary>
		/// This is the same as the overload above but has no cause, and the trace call does not
		/// pass this engine.
		/// </summary>
		protected internal virtual void throwMyScriptExcep(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::com.lornetro.tracecli.ITracer tracer, global::System.String aErrMsg, global::System.String aAction)
		{
			if (tracer != null)
			{
				tracer.trace(new global::java.lang.StringBuilder().append(aAction).append("Error[").append(aErrMsg).append("]").toString());
			}
			throw new global::com.lornetro.scripting.CXJsException(aMainModule, aErrMsg, (global::System.Exception) null, aAction);
		}

		public virtual global::System.Object eval(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::javax.script.ScriptContext aCtx, global::com.lornetro.tracecli.ITracer tracer)
		{
			global::System.Object result = null;
			// The action name "evalCtx" labels both the timer and any error, which tells this
			// overload apart in traces.
			global::com.lornetro.util.CXTimer cxtimer = (tracer == null) ? null : new global::com.lornetro.util.CXTimer("evalCtx", true);
			try
			{
				result = this.pEngine.eval(aMainModule.getMergedCode(), aCtx);
			}
			catch (global::javax.script.ScriptException ex)
			{
				global::com.lornetro.scripting.CXJsExcepRhino.throwMyScriptExcep(this, aMainModule, tracer, ex, "evalCtx");
			}
			catch (global::System.Exception ex)
			{
				this.throwMyScriptExcep(aMainModule, tracer, "Error evaluating script", ex, "evalCtx");
			}
			finally
			{
				if (tracer != null)
				{
					cxtimer.stop();
					tracer.trace(cxtimer.descrToString());
				}
			}
			return result;
		}

		public virtual global::System.Object eval(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::javax.script.Bindings aBinding, global::com.lornetro.tracecli.ITracer tracer)
		{
			global::System.Object result = null;
			global::com.lornetro.util.CXTimer cxtimer = (tracer == null) ? null : new global::com.lornetro.util.CXTimer("evalBinding", true);
			try
			{
				// The bindings are used for this evaluation instead of the engine's own scope.
				result = this.pEngine.eval(aMainModule.getMergedCode(), aBinding);
			}
			catch (global::javax.script.ScriptException ex)
			{
				global::com.lornetro.scripting.CXJsExcepRhino.throwMyScriptExcep(this, aMainModule, tracer, ex, "evalBinding");
			}
			catch (global::System.Exception ex)
			{
				this.throwMyScriptExcep(aMainModule, tracer, "Error evaluating script", ex, "evalBinding");
			}
			finally
			{
				if (tracer != null)
				{
					cxtimer.stop();
					tracer.trace(cxtimer.descrToString());
				}
			}
			return result;
		}

		public virtual global::com.lornetro.scripting.CXJsCompiledScript compile(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::System.Boolean aCheckTimeStamp, global::com.lornetro.tracecli.ITracer tracer)
		{
			// num only carries aCheckTimeStamp; num != 0 below gives back the original flag.
			int num = aCheckTimeStamp ? 1 : 0;
			if (tracer != null)
			{
				tracer.trace("Compile");
			}
			// doCompile runs before the constructor, so a compile failure throws and no
			// CXJsCompiledScript is created.
			return new global::com.lornetro.scripting.CXJsCompiledScript(aMainModule, this.doCompile(aMainModule, "compile", tracer), this, num != 0);
		}

		private global::javax.script.CompiledScript doCompile(global::com.lornetro.scripting.CXJsSourceMain aMainModule, global::System.String aAction, global::com.lornetro.tracecli.ITracer tracer)
		{
			if (this.isCompilable())
			{
				int traces = (tracer == null) ? 0 : 1;
				// traces mirrors tracer != null, and finally tests it again, so cxtimer is
				// non-null whenever it is used.
				global::com.lornetro.util.CXTimer cxtimer = (traces == 0) ? null : new global::com.lornetro.util.CXTimer("compile", true);
				try
				{
					// Returning from inside try still runs finally, so the compile time is traced
					// on success as well as on failure.
					return ((global::javax.script.Compilable) this.pEngine).compile(aMainModule.getMergedCode());
				}
				catch (global::javax.script.ScriptException ex)
				{
					global::com.lornetro.scripting.CXJsExcepRhino.throwMyScriptExcep(this, aMainModule, tracer, ex, "doCompile");
				}
				catch (global::System.Exception ex)
				{
					this.throwMyScriptExcep(aMainModule, tracer, "Error compiling script", ex, "doCompile");
				}
				finally
				{
					if (traces != 0)
					{
						cxtimer.stop();
						tracer.trace(cxtimer.descrToString());
					}
				}
			}
			else
			{
				// An engine that is not Compilable always ends here with an exception that names
				// the language from the factory.
				this.throwMyScriptExcep(aMainModule, tracer, new global::java.lang.StringBuilder().append("JavaScript engine is not 'compilable' - Language[").append(this.getLanguage()).append("]").toString(), aAction);
			}
			// The instance throw helpers always throw, so this line is reached only if the
			// CXJsExcepRhino call returns.
			return null;
		}

		/// <summary>
		/// Both arguments are stored without checks, and a null factory makes getLanguage and
		/// descrToBuilder fail.
		/// </summary>
		protected internal CXJsEngine(global::javax.script.ScriptEngine aEngine, CXJsScriptFactory afactory)
		{
			this.pEngine = aEngine;
			this.pFactory = afactory;
		}

		public override global::java.lang.StringBuilder descrToBuilder(global::java.lang.StringBuilder aSB)
		{
			// The builder returned by the base class is the one extended, and the language is
			// appended after the base properties.
			aSB = base.descrToBuilder(aSB);
			global::com.lornetro.util.CXDescrUtil.descrAddProp(aSB, "ScriptEngine - Language", this.getLanguage());
			return aSB;
		}

		/// <summary>
		/// This one engine is shared by every eval, compile and evalPut call on this wrapper.
		/// </summary>
		private global::javax.script.ScriptEngine pEngine;

		private global::com.lornetro.scripting.CXJsScriptFactory pFactory;
	}
}
