// Stand-in for javax.script of the Java class library. A ScriptEngineManager finds the engine
// factories registered on it (registerEngineName and friends) and, as Java finds the engines on its
// class path, the factories this stand-in assembly carries (getEngineFactories).
using System.Collections.Generic;

namespace javax.script
{
    public interface Bindings : java.util.Map
    {
    }

    /// <summary>
    /// Accepts any key, null included; Java's SimpleBindings throws NullPointerException for a null
    /// key, ClassCastException for a non-String one and IllegalArgumentException for an empty one.
    /// </summary>
    public class SimpleBindings : java.util.HashMap, Bindings
    {
        public SimpleBindings() : base()
        {
        }
    }

    public interface ScriptContext
    {
        void setBindings(Bindings bindings, int scope);
        Bindings getBindings(int scope);
        void setAttribute(string name, object value, int scope);
        object getAttribute(string name, int scope);
        object removeAttribute(string name, int scope);
        object getAttribute(string name);
        int getAttributesScope(string name);
        java.io.Writer getWriter();
        java.io.Writer getErrorWriter();
        void setWriter(java.io.Writer writer);
        void setErrorWriter(java.io.Writer writer);
        java.io.Reader getReader();
        void setReader(java.io.Reader reader);
        java.util.List getScopes();

        public const int ENGINE_SCOPE = 100;
        public const int GLOBAL_SCOPE = 200;

        public static class __Fields
        {
            public const int ENGINE_SCOPE = 100;
            public const int GLOBAL_SCOPE = 200;
        }
    }

    public interface ScriptEngine
    {
        object eval(string script, ScriptContext context);
        object eval(java.io.Reader reader, ScriptContext context);
        object eval(string script);
        object eval(java.io.Reader reader);
        object eval(string script, Bindings n);
        object eval(java.io.Reader reader, Bindings n);
        void put(string key, object value);
        object get(string key);
        Bindings getBindings(int scope);
        void setBindings(Bindings bindings, int scope);
        Bindings createBindings();
        ScriptContext getContext();
        void setContext(ScriptContext context);
        ScriptEngineFactory getFactory();

        public const string ARGV = "javax.script.argv";
        public const string FILENAME = "javax.script.filename";
        public const string ENGINE = "javax.script.engine";
        public const string ENGINE_VERSION = "javax.script.engine_version";
        public const string NAME = "javax.script.name";
        public const string LANGUAGE = "javax.script.language";
        public const string LANGUAGE_VERSION = "javax.script.language_version";
    }

    public interface ScriptEngineFactory
    {
        string getEngineName();
        string getEngineVersion();
        java.util.List getExtensions();
        java.util.List getMimeTypes();
        java.util.List getNames();
        string getLanguageName();
        string getLanguageVersion();
        object getParameter(string key);
        string getMethodCallSyntax(string obj, string m, params string[] args);
        string getOutputStatement(string toDisplay);
        string getProgram(params string[] statements);
        ScriptEngine getScriptEngine();
    }

    public interface Compilable
    {
        CompiledScript compile(string script);
        CompiledScript compile(java.io.Reader script);
    }

    public interface Invocable
    {
        object invokeMethod(object thiz, string name, params object[] args);
        object invokeFunction(string name, params object[] args);
    }

    public abstract class CompiledScript
    {
        public abstract object eval(ScriptContext context);

        public abstract ScriptEngine getEngine();

        public virtual object eval(Bindings bindings)
        {
            ScriptContext ctxt = getEngine().getContext();
            if (bindings != null)
            {
                var tempctxt = new SimpleScriptContext();
                tempctxt.setBindings(bindings, ScriptContext.ENGINE_SCOPE);
                tempctxt.setBindings(ctxt.getBindings(ScriptContext.GLOBAL_SCOPE), ScriptContext.GLOBAL_SCOPE);
                tempctxt.setWriter(ctxt.getWriter());
                tempctxt.setReader(ctxt.getReader());
                tempctxt.setErrorWriter(ctxt.getErrorWriter());
                ctxt = tempctxt;
            }
            return eval(ctxt);
        }

        public virtual object eval()
        {
            return eval(getEngine().getContext());
        }
    }

    public class SimpleScriptContext : ScriptContext
    {
        /// <summary>
        /// Reader and writers start as null here; Java's default SimpleScriptContext opens standard
        /// input, output and error.
        /// </summary>
        protected java.io.Writer writer;
        protected java.io.Writer errorWriter;
        protected java.io.Reader reader;
        protected Bindings engineScope = new SimpleBindings();
        protected Bindings globalScope;

        public virtual void setBindings(Bindings bindings, int scope)
        {
            if (scope == ScriptContext.ENGINE_SCOPE)
            {
                if (bindings == null) throw new java.lang.NullPointerException("Engine scope Bindings may not be null.");
                engineScope = bindings;
            }
            else if (scope == ScriptContext.GLOBAL_SCOPE)
            {
                globalScope = bindings;
            }
            else
            {
                throw new java.lang.IllegalArgumentException("Invalid scope value.");
            }
        }

        public virtual Bindings getBindings(int scope)
        {
            if (scope == ScriptContext.ENGINE_SCOPE) return engineScope;
            if (scope == ScriptContext.GLOBAL_SCOPE) return globalScope;
            throw new java.lang.IllegalArgumentException("Invalid scope value.");
        }

        public virtual void setAttribute(string name, object value, int scope)
        {
            Bindings b = getBindings(scope);
            if (b != null) b.put(name, value);
        }

        public virtual object getAttribute(string name, int scope)
        {
            Bindings b = getBindings(scope);
            return b == null ? null : b.get(name);
        }

        public virtual object removeAttribute(string name, int scope)
        {
            Bindings b = getBindings(scope);
            return b == null ? null : b.remove(name);
        }

        /// <summary>
        /// The name is not checked here or in getAttributesScope; Java throws NullPointerException
        /// for a null name and IllegalArgumentException for an empty one.
        /// </summary>
        public virtual object getAttribute(string name)
        {
            if (engineScope.containsKey(name)) return engineScope.get(name);
            if (globalScope != null && globalScope.containsKey(name)) return globalScope.get(name);
            return null;
        }

        public virtual int getAttributesScope(string name)
        {
            if (engineScope.containsKey(name)) return ScriptContext.ENGINE_SCOPE;
            if (globalScope != null && globalScope.containsKey(name)) return ScriptContext.GLOBAL_SCOPE;
            return -1;
        }

        public virtual java.io.Writer getWriter() { return writer; }
        public virtual java.io.Writer getErrorWriter() { return errorWriter; }
        public virtual void setWriter(java.io.Writer writer) { this.writer = writer; }
        public virtual void setErrorWriter(java.io.Writer writer) { this.errorWriter = writer; }
        public virtual java.io.Reader getReader() { return reader; }
        public virtual void setReader(java.io.Reader reader) { this.reader = reader; }

        public virtual java.util.List getScopes()
        {
            var scopes = new java.util.ArrayList();
            scopes.add(java.lang.Integer.valueOf(ScriptContext.ENGINE_SCOPE));
            scopes.add(java.lang.Integer.valueOf(ScriptContext.GLOBAL_SCOPE));
            return scopes;
        }
    }

    /// <summary>
    /// getMessage is not overridden, so the file name, line and column never join the message as
    /// they do in Java.
    /// </summary>
    public class ScriptException : java.lang.Exception
    {
        private readonly string pFileName;
        private readonly int pLineNumber = -1;
        private readonly int pColumnNumber = -1;

        public ScriptException(string s) : base(s)
        {
        }

        /// <summary>
        /// Keeps only the message of e, with no cause; Java's version makes e the cause.
        /// </summary>
        public ScriptException(System.Exception e) : base(e?.Message)
        {
        }

        public ScriptException(string message, string fileName, int lineNumber) : base(message)
        {
            this.pFileName = fileName;
            this.pLineNumber = lineNumber;
        }

        public ScriptException(string message, string fileName, int lineNumber, int columnNumber) : base(message)
        {
            this.pFileName = fileName;
            this.pLineNumber = lineNumber;
            this.pColumnNumber = columnNumber;
        }

        public virtual int getLineNumber() { return pLineNumber; }
        public virtual int getColumnNumber() { return pColumnNumber; }
        public virtual string getFileName() { return pFileName; }
    }

    public class ScriptEngineManager
    {
        private readonly Dictionary<string, ScriptEngineFactory> pNames = new Dictionary<string, ScriptEngineFactory>();
        private readonly Dictionary<string, ScriptEngineFactory> pExtensions = new Dictionary<string, ScriptEngineFactory>();
        private readonly Dictionary<string, ScriptEngineFactory> pMimeTypes = new Dictionary<string, ScriptEngineFactory>();
        private Bindings pGlobalScope = new SimpleBindings();

        public ScriptEngineManager()
        {
        }

        public virtual void setBindings(Bindings bindings)
        {
            if (bindings == null) throw new java.lang.IllegalArgumentException("Global scope cannot be null.");
            pGlobalScope = bindings;
        }

        public virtual Bindings getBindings()
        {
            return pGlobalScope;
        }

        public virtual void put(string key, object value)
        {
            pGlobalScope.put(key, value);
        }

        public virtual object get(string key)
        {
            return pGlobalScope.get(key);
        }

        private ScriptEngine Make(Dictionary<string, ScriptEngineFactory> aMap, string aKey, System.Func<ScriptEngineFactory, java.util.List> aKeysOf)
        {
            if (aKey == null) throw new java.lang.NullPointerException();
            if (!aMap.TryGetValue(aKey, out ScriptEngineFactory factory))
            {
                foreach (ScriptEngineFactory installed in Installed)
                {
                    if (aKeysOf(installed).contains(aKey))
                    {
                        factory = installed;
                        break;
                    }
                }
                if (factory == null) return null;
            }
            // Exceptions from getScriptEngine propagate and no other factory is tried; Java
            // catches them and goes on to the next matching factory, returning null if none
            // succeeds.
            ScriptEngine engine = factory.getScriptEngine();
            engine?.setBindings(getBindings(), ScriptContext.GLOBAL_SCOPE);
            return engine;
        }

        public virtual ScriptEngine getEngineByName(string shortName)
        {
            return Make(pNames, shortName, f => f.getNames());
        }

        public virtual ScriptEngine getEngineByExtension(string extension)
        {
            return Make(pExtensions, extension, f => f.getExtensions());
        }

        public virtual ScriptEngine getEngineByMimeType(string mimeType)
        {
            return Make(pMimeTypes, mimeType, f => f.getMimeTypes());
        }

        // The engine factories this assembly carries: every public class implementing
        // ScriptEngineFactory with a public no-argument constructor.
        private static readonly List<ScriptEngineFactory> Installed = FindInstalled();

        /// <summary>
        /// Runs once per process, so all managers share these factory objects, and a factory
        /// constructor that throws breaks the type initializer; Java creates the factories for each
        /// manager and skips providers that fail to load.
        /// </summary>
        private static List<ScriptEngineFactory> FindInstalled()
        {
            var found = new List<ScriptEngineFactory>();
            foreach (System.Type t in typeof(ScriptEngineManager).Assembly.GetExportedTypes())
            {
                if (!t.IsAbstract && typeof(ScriptEngineFactory).IsAssignableFrom(t) && t.GetConstructor(System.Type.EmptyTypes) != null)
                {
                    found.Add((ScriptEngineFactory)System.Activator.CreateInstance(t));
                }
            }
            return found;
        }

        /// <summary>The engines found installed in this assembly.</summary>
        public virtual java.util.List getEngineFactories()
        {
            // A fresh, modifiable list; Java returns an unmodifiable one.
            var list = new java.util.ArrayList();
            foreach (ScriptEngineFactory factory in Installed)
            {
                list.add(factory);
            }
            return list;
        }

        public virtual void registerEngineName(string name, ScriptEngineFactory factory)
        {
            if (name == null || factory == null) throw new java.lang.NullPointerException();
            pNames[name] = factory;
        }

        public virtual void registerEngineMimeType(string type, ScriptEngineFactory factory)
        {
            if (type == null || factory == null) throw new java.lang.NullPointerException();
            pMimeTypes[type] = factory;
        }

        public virtual void registerEngineExtension(string extension, ScriptEngineFactory factory)
        {
            if (extension == null || factory == null) throw new java.lang.NullPointerException();
            pExtensions[extension] = factory;
        }
    }
}
