/*
 * Wraps a script engine tied to one main source module so that named script functions, or methods
 * on script objects, can be called after the module has been evaluated. eval records that
 * evaluation happened. invokeFunction and invokeMethod first check that flag, then check that the
 * engine is invocable, and only then pass the call to the invocable interface. Script errors are
 * turned into CXJsExcepRhino through its static helper, and other failures go to the base class's
 * throwMyScriptExcep. When a tracer is given, each call is timed and its duration traced.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.scripting;
using com.lornetro.tracecli;
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.scripting
{
	public class CXJsEngineInvocable : CXJsEngine
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static new void ensureClassInit()
		{
		}

		[Throws(new string[] { "com.lornetro.scripting.CXJsException" })]
		[LineNumberTable(new byte[] { 159, 108, 66, 105, 159, 26 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkEvaluated(string aJSObjMethod, ITracer tracer)
		{
			// The flag is set only by eval on this instance, so an invoke before eval is reported
			// with this message and the action name.
			if (!this.pEvaluated)
			{
				this.throwMyScriptExcep(this.pMainModule, tracer, "JavaScript engine must be evaluated before calling invoke method", new global::java.lang.StringBuilder().append("invokeMethod(").append(aJSObjMethod).append(")").ToString());
			}
		}

		[LineNumberTable(39)]
		public virtual CXJsSourceMain getMainModule()
		{
			return this.pMainModule;
		}

		[Throws(new string[] { "com.lornetro.scripting.CXJsException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 162, 104 })]
		public override object eval(CXJsSourceMain aMainModule)
		{
			// The flag is set before base.eval runs, so it stays true even when evaluation throws.
			this.pEvaluated = true;
			return base.eval(aMainModule);
		}

		[LineNumberTable(new byte[] { 159, 134, 98, 104 })]
		public override void destroy()
		{
			this.pMainModule = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 130, 107, 104 })]
		protected internal CXJsEngineInvocable(CXJsSourceMain aMainModule, global::javax.script.ScriptEngine aEngine, CXJsScriptFactory afactory)
			: base(aEngine, afactory)
		{
			
			// The module is kept for error context and descriptions; the engine and factory go to
			// the base class.
			this.pMainModule = aMainModule;
		}

		[LineNumberTable(new byte[] { 159, 127, 130, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAttrEngine(string aId, object aValue)
		{
			// Stores aValue under the name aId on the engine returned by getScriptEngine, so
			// script code can read it by that name.
			this.getScriptEngine().put(aId, aValue);
		}

		[Throws(new string[] { "com.lornetro.scripting.CXJsException" })]
		[LineNumberTable(new byte[]
		{
			159, 121, 98, 127, 7, 105, 99, 108, 105, 147,
			255, 8, 70, 100, 104, 141, 239, 60, 103, 104,
			246, 57, 99, 223, 25, 100, 104, 141, 228, 60,
			103, 104, 246, 59, 99, 159, 30, 100, 104, 141,
			228, 60, 100, 104, 175, 99, 159, 25
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object invokeFunction(string aFuntion, ITracer tracer, params object[] aArgs)
		{
			// The action text, e.g. invokeFunction(init) for aFuntion init, labels any error
			// reported below.
			string action = new global::java.lang.StringBuilder().append("invokeFunction(").append(aFuntion).append(")").ToString();
			this.checkEvaluated(action, tracer);
			object result = null;
			if (this.isInvocable())
			{
				
				// Timing is on only when a tracer is passed, and the finally block tests the same
				// flag, so the null timer is never touched.
				int traces = (tracer == null) ? 0 : 1;
				CXTimer timer = (traces == 0) ? null : new CXTimer("invokeFunction", true);
				try
				{
					// The script function's return value is passed back unchanged; result stays
					// null when an error is reported instead.
					result = this.getInvocable().invokeFunction(aFuntion, aArgs);
				}
				catch (global::javax.script.ScriptException ex)
				{
					// ScriptException is caught ahead of the general handler, so script errors
					// become CXJsExcepRhino with a recovered line number and trimmed message.
					global::javax.script.ScriptException e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::javax.script.ScriptException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
					
					CXJsExcepRhino.throwMyScriptExcep(this, this.pMainModule, tracer, e, new global::java.lang.StringBuilder().append("invokeFunction(").append(aFuntion).append(")").ToString());
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);

					// Any other failure is reported with a generic message together with the
					// caught exception.
					this.throwMyScriptExcep(this.pMainModule, tracer, "Error invoking function", e, new global::java.lang.StringBuilder().append("invokeFunction(").append(aFuntion).append(")").ToString());
				}
				finally
				{
					// Runs on success and on failure alike, so the elapsed time is traced even
					// when the call throws.
					if (traces != 0)
					{
						timer.stop();
						tracer.trace(timer.descrToString());
					}
				}
			}
			else
			{
				this.throwMyScriptExcep(this.pMainModule, tracer, new global::java.lang.StringBuilder().append("JavaScript engine is not 'invocale' - Language[").append(this.getLanguage()).append("]").ToString(), action);
			}
			return result;
		}

		[Throws(new string[] { "com.lornetro.scripting.CXJsException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 162, 127, 7, 105, 99, 108, 105, 147,
			255, 10, 70, 100, 104, 141, 239, 60, 103, 104,
			246, 57, 99, 223, 25, 100, 104, 141, 228, 60,
			103, 104, 246, 59, 99, 159, 30, 100, 104, 141,
			228, 60, 100, 104, 175, 99, 127, 25
		})]
		public virtual object invokeMethod(object aJSObject, string aJSObjMethod, ITracer tracer, params object[] aArgs)
		{
			// Same flow as invokeFunction, but the call targets method aJSObjMethod on the script
			// object aJSObject.
			string action = new global::java.lang.StringBuilder().append("invokeMethod(").append(aJSObjMethod).append(")").ToString();
			this.checkEvaluated(action, tracer);
			object result = null;
			if (this.isInvocable())
			{
				int traces = (tracer == null) ? 0 : 1;
				CXTimer cxtimer = (traces == 0) ? null : new CXTimer("invokeMethod", true);
				try
				{
					result = this.getInvocable().invokeMethod(aJSObject, aJSObjMethod, aArgs);
				}
				catch (global::javax.script.ScriptException ex)
				{
					global::javax.script.ScriptException e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::javax.script.ScriptException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
					
					CXJsExcepRhino.throwMyScriptExcep(this, this.pMainModule, tracer, e, new global::java.lang.StringBuilder().append("invokeMethod(").append(aJSObjMethod).append(")").ToString());
				}
				catch (global::System.Exception ex)
				{
					global::System.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					this.throwMyScriptExcep(this.pMainModule, tracer, "Error invoking methos", e, new global::java.lang.StringBuilder().append("invokeMethod(").append(aJSObjMethod).append(")").ToString());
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
				this.throwMyScriptExcep(this.pMainModule, tracer, new global::java.lang.StringBuilder().append("JavaScript engine is not 'invocale' - Language[").append(this.getLanguage()).append("]").ToString(), action);
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 106, 66, 106, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.lang.StringBuilder descrToBuilder(global::java.lang.StringBuilder aSB)
		{
			aSB = base.descrToBuilder(aSB);
			// Appends the main module's description, indented, after the engine's own.
			CXDescrUtil.descrAddIndent(aSB, this.pMainModule.descrToString());
			return aSB;
		}

		[HideFromJava]
		static CXJsEngineInvocable() => CXJsEngine.ensureClassInit();

		/// <summary>
		/// True once eval has been called on this instance; checkEvaluated tests it before every
		/// invoke.
		/// </summary>
		private bool pEvaluated;

		/// <summary>
		/// Main module from the constructor, passed as context to every error report and used by
		/// descrToBuilder.
		/// </summary>
		private CXJsSourceMain pMainModule;
	}
}
