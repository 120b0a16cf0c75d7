/*
 * Wraps a javax.script engine factory so that callers get engines through a small pool, and the
 * pool's behaviour depends on the factory's THREADING parameter. The constructor reads that
 * parameter, records the call name and caches the factory's names in lower case for lookup.
 * getScriptEngine takes a raw engine from poolGetScriptEngine and wraps it through
 * newScriptEngine, which subclasses can override. Callers hand the wrapper back through
 * poolFreeScriptEngine. In multi-threaded modes every caller shares one engine that is never
 * returned to the pool. Otherwise engines are checked out and back in under this object's monitor,
 * and callers block once capacity is reached.
 */
#pragma warning disable 1591

namespace com.lornetro.scripting
{
	using global::java.lang;

	using CXDescrUtil = com.lornetro.util.CXDescrUtil;

	public class CXJsScriptFactory : CXDescrUtil
	{
		public virtual string getCallName()
		{
			return pCallName;
		}

		/*JAVA UNMAPPED ATTRIBUTE: Ljava/util/ArrayList<Ljava/lang/String;>;*/
		public global::java.util.ArrayList pNamesLowCase = new global::java.util.ArrayList();

		/// <summary>
		/// Scans the factory's names without regard to case, so "JS" matches a name "js". No
		/// instance state is needed.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool checkName(javax.script.ScriptEngineFactory aFactory, string aName)
		{
			global::java.util.List names = aFactory.getNames();
			global::java.util.Iterator i = names.iterator();
			while (i.hasNext()) {
				string n = (string)i.next();
				if (String.instancehelper_equalsIgnoreCase(n, aName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Picks the subclass when the factory's engine name equals ENGINE_RHINO, ignoring case,
		/// and the base class otherwise.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CXJsScriptFactory newInstance(javax.script.ScriptEngineFactory aFactory, string aName)
		{
			if (String.instancehelper_equalsIgnoreCase(aFactory.getEngineName(), ENGINE_RHINO)) {
				return new CXJsScriptFactoryRhino(aFactory, aName);
			}
			return new CXJsScriptFactory(aFactory, aName);
		}

		/// <summary>
		/// The raw engine comes from the pool, so the wrapper should be passed to
		/// poolFreeScriptEngine when done; otherwise a single-threaded pool can run dry and later
		/// callers block.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual CXJsEngine getScriptEngine()
		{
			return newScriptEngine(poolGetScriptEngine());
		}

		/// <summary>
		/// Asks the factory for a new engine directly, outside the pool and its capacity count.
		/// </summary>
		public virtual CXJsEngineInvocable getScriptEngineInvocable(CXJsSourceMain aMainModule)
		{
			return new CXJsEngineInvocable(aMainModule, pScriptEngineFactory.getScriptEngine(), this);
		}

		/// <summary>
		/// Looks the name up in the lower-case cache filled by the constructor, so the match
		/// ignores case; a null name gives false.
		/// </summary>
		public virtual bool checkName(string aName)
		{
			return aName != null ? pNamesLowCase.contains(String.instancehelper_toLowerCase(aName)) : false;
		}

		public virtual bool isMultiThreaded()
		{
			return pIsMultiThreaded;
		}

		/// <summary>
		/// The factory's language name doubles as the call name.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXJsScriptFactory(javax.script.ScriptEngineFactory aFactory) : this(aFactory, aFactory.getLanguageName())
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXJsScriptFactory(javax.script.ScriptEngineFactory aFactory, string aCallName) : this(aFactory, aCallName, POOL_DEFAULT_SIZE)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CXJsScriptFactory(javax.script.ScriptEngineFactory aFactory, string aCallName, int aPoolCapacity)
		{
			pIsMultiThreaded = false;
			pNamesLowCase = new global::java.util.ArrayList();
			pPoolEngines = new global::java.util.LinkedList();
			pPoolCapacity = 0;
			pPoolSize = 0;
			// A capacity of zero or less falls back to the default of 10.
			pPoolCapacity = aPoolCapacity <= 0 ? POOL_DEFAULT_SIZE : aPoolCapacity;
			pScriptEngineFactory = aFactory;
			pThreading = pScriptEngineFactory.getParameter(PARAM_THREADING);
			// Any of the three recognised THREADING values makes the factory multi-threaded; a
			// missing or unrecognised value leaves it single-threaded.
			pIsMultiThreaded = (pThreading != null && (global::java.lang.Object.instancehelper_equals(pThreading, THREADING_STD) || global::java.lang.Object.instancehelper_equals(pThreading, THREADING_ISOLATED) || global::java.lang.Object.instancehelper_equals(pThreading, THREADING_STATELESS))) ? true : false;
			pCallName = aCallName;
			global::java.util.Iterator i = pScriptEngineFactory.getNames().iterator();
			while (i.hasNext()) {
				string n = (string)i.next();
				pNamesLowCase.add(String.instancehelper_toLowerCase(n));
			}
		}

		/// <summary>
		/// Runs under this object's monitor, which poolWaiting relies on for its call to wait().
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual javax.script.ScriptEngine poolGetScriptEngine()
		{
			// In multi-threaded mode one engine is created on first use and left at the head of
			// the list, so every caller gets the same instance.
			if (isMultiThreaded()) {
				if (pPoolEngines.isEmpty())
					pPoolEngines.add(pScriptEngineFactory.getScriptEngine());
				return (javax.script.ScriptEngine)pPoolEngines.getFirst();
			}
			if (!pPoolEngines.isEmpty()) {
				return (javax.script.ScriptEngine)pPoolEngines.removeFirst();
			} else if (pPoolSize < pPoolCapacity) {
				++pPoolSize;
				return pScriptEngineFactory.getScriptEngine();
			} else {
				// The loop re-checks after each wake-up because notifyAll wakes every waiter and
				// an interrupt also returns early.
				while (pPoolEngines.isEmpty())
					poolWaiting();
				return (javax.script.ScriptEngine)pPoolEngines.removeFirst();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual CXJsEngine newScriptEngine(javax.script.ScriptEngine aScriptEngine)
		{
			return new CXJsEngine(aScriptEngine, this);
		}

		/// <summary>
		/// Must be called while holding this object's monitor, as poolGetScriptEngine does. An
		/// interrupt is swallowed, and the caller's loop decides whether to wait again.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void poolWaiting()
		{
			try {
				global::java.lang.Object.instancehelper_wait(this);
			} catch (global::java.lang.InterruptedException) {
			}
		}

		public virtual bool isMultiThreadNotIsolated()
		{
			return pIsMultiThreaded && global::java.lang.Object.instancehelper_equals(pThreading, THREADING_STD) ? true : false;
		}

		public virtual bool isMultiThreadIsolated()
		{
			return pIsMultiThreaded && global::java.lang.Object.instancehelper_equals(pThreading, THREADING_ISOLATED) ? true : false;
		}

		public virtual bool isMultiThreadStateless()
		{
			return pIsMultiThreaded && global::java.lang.Object.instancehelper_equals(pThreading, THREADING_STATELESS) ? true : false;
		}

		public virtual javax.script.ScriptEngineFactory getScriptEngineFactory()
		{
			return pScriptEngineFactory;
		}

		/// <summary>
		/// In multi-threaded mode the shared engine is not added back, so the list holds at most
		/// one entry; a null argument is ignored.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void poolFreeScriptEngine(CXJsEngine eng)
		{
			if (!isMultiThreaded() && eng != null) {
				pPoolEngines.add(eng.getScriptEngine());
				// Wakes threads blocked in poolGetScriptEngine so that one of them can take the
				// returned engine.
				global::java.lang.Object.instancehelper_notifyAll(this);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override StringBuilder descrToBuilder(StringBuilder aSB)
		{
			aSB = base.descrToBuilder(aSB);
			global::com.lornetro.util.CXDescrUtil.descrAddProp(aSB, "Name", pCallName);
			global::com.lornetro.util.CXDescrUtil.descrAddLine(aSB, "Class", global::java.lang.Object.instancehelper_getClass(this).getSimpleName());
			global::java.lang.StringBuilder anotherName = new global::java.lang.StringBuilder();
			// Joins the factory's names with "/", so names js and JavaScript give "js/JavaScript".
			global::java.util.Iterator i = pScriptEngineFactory.getNames().iterator();
			while (i.hasNext()) {
				string n = (string)i.next();
				if (anotherName.length() != 0)
					anotherName.append("/");
				anotherName.append(n);
			}
			global::com.lornetro.util.CXDescrUtil.descrAddLine(aSB, "OtherNames", anotherName.ToString());
			global::com.lornetro.util.CXDescrUtil.descrAddProp(aSB, "LanguageName", pScriptEngineFactory.getLanguageName());
			global::com.lornetro.util.CXDescrUtil.descrAddProp(aSB, "LanguageVersion", pScriptEngineFactory.getLanguageVersion());
			global::com.lornetro.util.CXDescrUtil.descrAddLine(aSB, "EngineName", pScriptEngineFactory.getEngineName());
			global::com.lornetro.util.CXDescrUtil.descrAddProp(aSB, "EngineVersion", pScriptEngineFactory.getEngineVersion());
			// Shows "NONE" when the factory has no THREADING parameter.
			global::com.lornetro.util.CXDescrUtil.descrAddProp(aSB, PARAM_THREADING, pThreading != null ? global::java.lang.Object.instancehelper_toString(pThreading) : "NONE");
			return aSB;
		}

		private const int POOL_DEFAULT_SIZE = 10;

		private const string ENGINE_RHINO = "Mozilla Rhino";

		private const string PARAM_THREADING = "THREADING";

		private const string THREADING_STD = "MULTITHREADED";

		private const string THREADING_ISOLATED = "THREAD-ISOLATED";

		private const string THREADING_STATELESS = "STATELESS";

		private global::javax.script.ScriptEngineFactory pScriptEngineFactory = default(global::javax.script.ScriptEngineFactory);

		private object pThreading = default(object);

		private bool pIsMultiThreaded = false;

		private string pCallName = default(string);

		/*JAVA UNMAPPED ATTRIBUTE: Ljava/util/LinkedList<Ljavax/script/ScriptEngine;>; */
		private global::java.util.LinkedList pPoolEngines = new global::java.util.LinkedList();

		/// <summary>
		/// Upper bound on the number of engines created in single-threaded mode.
		/// </summary>
		private int pPoolCapacity = 0;

		/// <summary>
		/// Number of engines created so far; it never decreases, since freed engines go back into
		/// pPoolEngines instead.
		/// </summary>
		private int pPoolSize = 0;
	}

}
