// Stand-in for de.christophkraemer.rhino.javascript (a javax.script engine factory for JavaScript
// that the com library registers by name). Its engines run scripts with the Jint interpreter: each
// engine-scope Bindings gets its own Jint global scope, bindings are copied into that scope before a
// script runs and the script's top-level variables and functions are copied back after, so get()
// sees what a script declared and a function sees what put() set. JavaScript objects come back as
// Jint objects, wrapped .NET objects as themselves, numbers, strings and booleans as .NET values.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Jint;
using Jint.Native;
using Jint.Native.Function;
using Jint.Runtime;
using Jint.Runtime.Interop;
using javax.script;

namespace de.christophkraemer.rhino.javascript
{
    public class RhinoScriptEngineFactory : java.lang.Object, ScriptEngineFactory
    {
        private static readonly string[] Names = { "rhino", "js", "JavaScript", "javascript", "ECMAScript", "ecmascript" };
        private static readonly string[] Extensions = { "js" };
        private static readonly string[] MimeTypes = { "application/javascript", "application/ecmascript", "text/javascript", "text/ecmascript" };

        private static java.util.List ListOf(string[] items)
        {
            java.util.ArrayList list = new java.util.ArrayList();
            foreach (string s in items)
            {
                list.add(s);
            }
            return list;
        }

        public virtual string getEngineName() => "Jint";

        public virtual string getEngineVersion() => typeof(Engine).Assembly.GetName().Version.ToString();

        public virtual java.util.List getExtensions() => ListOf(Extensions);

        public virtual java.util.List getMimeTypes() => ListOf(MimeTypes);

        public virtual java.util.List getNames() => ListOf(Names);

        public virtual string getLanguageName() => "ECMAScript";

        public virtual string getLanguageVersion() => "ECMAScript 2024";

        // A Jint engine may be used by one thread at a time: THREADING is null, as for any
        // engine that is not thread-safe.
        public virtual object getParameter(string key)
        {
            switch (key)
            {
                case ScriptEngine.ENGINE: return getEngineName();
                case ScriptEngine.ENGINE_VERSION: return getEngineVersion();
                case ScriptEngine.NAME: return Names[0];
                case ScriptEngine.LANGUAGE: return getLanguageName();
                case ScriptEngine.LANGUAGE_VERSION: return getLanguageVersion();
                default: return null;
            }
        }

        public virtual string getMethodCallSyntax(string obj, string m, params string[] args)
        {
            return obj + "." + m + "(" + string.Join(",", args) + ")";
        }

        public virtual string getOutputStatement(string toDisplay)
        {
            return "print(\"" + toDisplay.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\")";
        }

        public virtual string getProgram(params string[] statements)
        {
            return string.Join(";\n", statements) + ";\n";
        }

        public virtual ScriptEngine getScriptEngine()
        {
            return new RhinoScriptEngine(this);
        }
    }

    public class RhinoScriptEngine : java.lang.Object, ScriptEngine, Invocable, Compilable
    {
        private readonly RhinoScriptEngineFactory factory;
        private readonly ConditionalWeakTable<Bindings, Scope> scopes = new ConditionalWeakTable<Bindings, Scope>();
        private ScriptContext context = new SimpleScriptContext();

        // One Jint engine and the names its global object had before any script ran.
        private sealed class Scope
        {
            internal readonly Engine engine = new Engine();
            internal readonly HashSet<string> builtins = new HashSet<string>();

            internal Scope()
            {
                foreach (JsValue key in engine.Global.GetOwnPropertyKeys(Types.String))
                {
                    builtins.Add(key.ToString());
                }
            }
        }

        public RhinoScriptEngine(RhinoScriptEngineFactory factory)
        {
            this.factory = factory;
        }

        private Scope ScopeOf(ScriptContext ctx)
        {
            return scopes.GetValue(ctx.getBindings(ScriptContext.ENGINE_SCOPE), b => new Scope());
        }

        private static void CopyIn(Engine engine, Bindings bindings)
        {
            if (bindings == null)
            {
                return;
            }
            java.util.Iterator it = bindings.keySet().iterator();
            while (it.hasNext())
            {
                string key = (string)it.next();
                engine.SetValue(key, JsValue.FromObject(engine, bindings.get(key)));
            }
        }

        private Scope Enter(ScriptContext ctx)
        {
            Scope scope = ScopeOf(ctx);
            CopyIn(scope.engine, ctx.getBindings(ScriptContext.GLOBAL_SCOPE));
            CopyIn(scope.engine, ctx.getBindings(ScriptContext.ENGINE_SCOPE));
            return scope;
        }

        private static void Leave(Scope scope, ScriptContext ctx)
        {
            Bindings bindings = ctx.getBindings(ScriptContext.ENGINE_SCOPE);
            // The script's top-level names live in this Scope's Jint globals, and every one that
            // is not a builtin is written into the engine-scope bindings. That includes names that
            // CopyIn took from the global-scope bindings, and names that Java code removed from
            // the bindings since the last run. Rhino's engine stores a script's top-level names in
            // the engine-scope bindings themselves and only reads global-scope names, so there a
            // removed name stays gone and global names stay out of the engine scope.
            foreach (JsValue key in scope.engine.Global.GetOwnPropertyKeys(Types.String))
            {
                string name = key.ToString();
                if (!scope.builtins.Contains(name))
                {
                    bindings.put(name, ToJava(scope.engine.Global.Get(key)));
                }
            }
        }

        internal static object ToJava(JsValue value)
        {
            switch (value.Type)
            {
                case Types.Undefined:
                case Types.Null:
                    return null;
                case Types.Object:
                    return value is IObjectWrapper wrapper ? wrapper.Target : value;
                default:
                    return value.ToObject();
            }
        }

        private static string FileName(ScriptContext ctx)
        {
            return ctx.getAttribute(ScriptEngine.FILENAME) as string;
        }

        // Errors of the script, of its parsing or of the .NET code it calls become ScriptException,
        // with the line and column where Jint knows them and the original error as cause.
        internal static ScriptException ToScriptException(System.Exception e, string fileName)
        {
            ScriptException se;
            if (e is JavaScriptException js)
            {
                Acornima.Position start = js.Location.Start;
                se = new ScriptException(js.Message, js.Location.SourceFile ?? fileName, start.Line, start.Column + 1);
            }
            else if (e is ScriptPreparationException && e.InnerException is Acornima.ParseErrorException pe)
            {
                se = new ScriptException(pe.Message, pe.SourceFile ?? fileName, pe.LineNumber, pe.Column);
            }
            else
            {
                se = new ScriptException(e.Message, fileName, -1);
            }
            se.initCause(e);
            return se;
        }

        internal object Run(Prepared<Acornima.Ast.Script> script, ScriptContext ctx)
        {
            Scope scope = Enter(ctx);
            try
            {
                return ToJava(scope.engine.Evaluate(in script));
            }
            catch (System.Exception e) when (!(e is ScriptException))
            {
                throw ToScriptException(e, FileName(ctx));
            }
            finally
            {
                Leave(scope, ctx);
            }
        }

        public virtual object eval(string script, ScriptContext context)
        {
            string fileName = FileName(context);
            Prepared<Acornima.Ast.Script> prepared;
            try
            {
                prepared = Engine.PrepareScript(script, fileName);
            }
            catch (System.Exception e)
            {
                throw ToScriptException(e, fileName);
            }
            return Run(prepared, context);
        }

        private static string ReadAll(java.io.Reader reader)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            char[] buf = new char[8192];
            int n;
            while ((n = reader.read(buf, 0, buf.Length)) != -1)
            {
                sb.Append(buf, 0, n);
            }
            return sb.ToString();
        }

        public virtual object eval(java.io.Reader reader, ScriptContext context) => eval(ReadAll(reader), context);

        public virtual object eval(string script) => eval(script, context);

        public virtual object eval(java.io.Reader reader) => eval(ReadAll(reader), context);

        public virtual object eval(string script, Bindings n) => eval(script, ContextOf(n));

        public virtual object eval(java.io.Reader reader, Bindings n) => eval(ReadAll(reader), ContextOf(n));

        // A context with the given bindings as engine scope and everything else from this
        // engine's context.
        internal ScriptContext ContextOf(Bindings engineScope)
        {
            SimpleScriptContext ctx = new SimpleScriptContext();
            ctx.setBindings(engineScope, ScriptContext.ENGINE_SCOPE);
            ctx.setBindings(context.getBindings(ScriptContext.GLOBAL_SCOPE), ScriptContext.GLOBAL_SCOPE);
            ctx.setWriter(context.getWriter());
            ctx.setReader(context.getReader());
            ctx.setErrorWriter(context.getErrorWriter());
            return ctx;
        }

        public virtual void put(string key, object value)
        {
            getBindings(ScriptContext.ENGINE_SCOPE).put(key, value);
        }

        public virtual object get(string key)
        {
            return getBindings(ScriptContext.ENGINE_SCOPE).get(key);
        }

        public virtual Bindings getBindings(int scope) => context.getBindings(scope);

        public virtual void setBindings(Bindings bindings, int scope) => context.setBindings(bindings, scope);

        public virtual Bindings createBindings() => new SimpleBindings();

        public virtual ScriptContext getContext() => context;

        public virtual void setContext(ScriptContext context)
        {
            if (context == null) throw new java.lang.NullPointerException("null context");
            this.context = context;
        }

        public virtual ScriptEngineFactory getFactory() => factory;

        private object Call(JsValue thiz, string name, object[] args)
        {
            Scope scope = Enter(context);
            try
            {
                Engine engine = scope.engine;
                JsValue target = thiz ?? engine.Global;
                JsValue function = target.Get(name);
                if (!(function is Function))
                {
                    throw new java.lang.NoSuchMethodException(name);
                }
                return ToJava(engine.Invoke(function, thiz == null ? (object)JsValue.Undefined : thiz, args ?? new object[0]));
            }
            catch (System.Exception e) when (!(e is java.lang.NoSuchMethodException) && !(e is ScriptException))
            {
                throw ToScriptException(e, FileName(context));
            }
            finally
            {
                Leave(scope, context);
            }
        }

        public virtual object invokeMethod(object thiz, string name, params object[] args)
        {
            if (thiz == null) throw new java.lang.IllegalArgumentException("script object can not be null");
            return Call(JsValue.FromObject(ScopeOf(context).engine, thiz), name, args);
        }

        public virtual object invokeFunction(string name, params object[] args)
        {
            return Call(null, name, args);
        }

        public virtual CompiledScript compile(string script)
        {
            string fileName = FileName(context);
            try
            {
                return new RhinoCompiledScript(this, Engine.PrepareScript(script, fileName));
            }
            catch (System.Exception e)
            {
                throw ToScriptException(e, fileName);
            }
        }

        public virtual CompiledScript compile(java.io.Reader script) => compile(ReadAll(script));
    }

    public class RhinoCompiledScript : CompiledScript
    {
        private readonly RhinoScriptEngine engine;
        private readonly Prepared<Acornima.Ast.Script> script;

        internal RhinoCompiledScript(RhinoScriptEngine engine, Prepared<Acornima.Ast.Script> script)
        {
            this.engine = engine;
            this.script = script;
        }

        public override object eval(ScriptContext context) => engine.Run(script, context);

        public override ScriptEngine getEngine() => engine;
    }
}
