/*
 * Picks a script engine factory by name from one shared, lazily created ScriptEngineManager and
 * wraps it in a CXJsScriptFactory. On first use the manager also registers the Rhino factory under
 * JS_RHINO_NAME. The constructor first asks each listed factory whether it matches the name, then
 * falls back to getEngineByName, and throws CXJsExcepUnknownLanguage if neither finds one. The
 * chosen factory's call name is passed as the language to every getMainSource overload, and
 * compileFromFile joins that main source to a compiled script. The description methods list every
 * factory the shared manager knows.
 */
using System.Runtime.CompilerServices;

namespace com.lornetro.scripting
{
  using System;
  using IKVM.Attributes;
  public class CXJsManager : com.lornetro.util.CXDescrUtil
  {
    #region Field : JS_RHINO_NAME
    public static string JS_RHINO_NAME;
    #endregion

    #region Field : sEngineManager
    private static javax.script.ScriptEngineManager sEngineManager;
    #endregion

    #region Code
    private CXJsScriptFactory pScriptEngineFactory;
    public static javax.script.ScriptEngineManager getEngineManager()
    {
      if(sEngineManager == null) {
        sEngineManager = new javax.script.ScriptEngineManager();
        // This maps the name to the Rhino factory, so getEngineByName(JS_RHINO_NAME) returns a
        // Rhino engine even when that factory is not among the discovered factories.
        sEngineManager.registerEngineName(JS_RHINO_NAME, getEngineFactory());
      }
      return sEngineManager;
    }
    private static javax.script.ScriptEngineFactory getEngineFactory()
    {
      return new de.christophkraemer.rhino.javascript.RhinoScriptEngineFactory();
    }
    static CXJsManager()
    {
      JS_RHINO_NAME = "rhino";
      sEngineManager = null;
    }
    
    public virtual System.String getLanguage()
    {
      // This falls back to DESCR_NULL rather than throwing, so description code still works when
      // no factory is set.
      return pScriptEngineFactory != null?pScriptEngineFactory.getCallName():DESCR_NULL;
    }
    public virtual CXJsSourceMain getMainSource(com.lornetro.util.rsrc.CXRsrcProvider aRootSrc, com.lornetro.util.rsrc.CXRsrcUriPath aRelativePath, com.lornetro.tracecli.ITracer tracer)
    {
      return CXJsSourceMain.newInstanceFromFile(aRootSrc, aRelativePath, getLanguage(), tracer);
    }
    public virtual string getAvailableLanguages()
    {
      java.lang.StringBuilder descr = new java.lang.StringBuilder();
      int idx = 0;
      java.util.Iterator it = getEngineManager().getEngineFactories().iterator();
      while(it.hasNext())
      {
        javax.script.ScriptEngineFactory factory = (javax.script.ScriptEngineFactory)it.next();
        // Each entry is numbered from 0 under an empty property name, followed by its language
        // name and an indented description.
        descrAddProp(descr, "", idx++);
        descrAddLine(descr, factory.getLanguageName());
        // Each raw factory is wrapped only to reuse CXJsScriptFactory's description format.
        descrAddIndent(descr, new CXJsScriptFactory(factory).descrToString());
      }
      return descr.toString();
    }
    public CXJsManager(string aName)
    {
      javax.script.ScriptEngineManager sem = com.lornetro.scripting.CXJsManager.getEngineManager();
      if(sem == null) {
        throw new CXJsExcepUnknownLanguage("No language, the given ScriptEngineManager is null");
      }
      com.lornetro.scripting.CXJsScriptFactory csf = null;
      java.util.Iterator it = sem.getEngineFactories().iterator();
      while(it.hasNext()) {
        javax.script.ScriptEngineFactory sef = (javax.script.ScriptEngineFactory)it.next();
        // The first factory whose checkName accepts the name wins, and the break stops the search
        // there.
        if(CXJsScriptFactory.checkName(sef, aName)) {
          csf = CXJsScriptFactory.newInstance(sef, aName);
          break;
        }
      }
      if(csf == null) {
        // Names added only through registerEngineName may be missing from getEngineFactories, so
        // this lookup is what can still find them, such as JS_RHINO_NAME.
        javax.script.ScriptEngine se = sem.getEngineByName(aName);
        if(se != null) {
          csf = CXJsScriptFactory.newInstance(se.getFactory(), aName);
        }
      }
      if(csf == null) {
        throw new CXJsExcepUnknownLanguage(
      java.lang.String.format("The scripting language [%s] is not registered in the current ScriptEngineManager [%s]", new object[] { aName, sem })
      );
      }
      pScriptEngineFactory = csf;
    }
    public virtual CXJsSourceMain getMainSource(com.lornetro.util.rsrc.CXRsrcProvider aRootSrc, com.lornetro.util.rsrc.CXRsrcUriPath aRelativePath)
    {
      // This is the same as the tracer overload, with the null tracer so callers need not supply
      // one.
      return CXJsSourceMain.newInstanceFromFile(aRootSrc, aRelativePath, getLanguage(), com.lornetro.tracecli.CTracerNull.getInstance());
    }
    public virtual CXJsSourceMain getMainSource(string aSource, com.lornetro.util.rsrc.CXRsrcProvider aRootSrc, com.lornetro.tracecli.ITracer tracer)
    {
      // This passes a null relative path, so the main source is built from text alone with no file
      // location.
      return CXJsSourceMain.newInstanceFromSource(aRootSrc, null, aSource, getLanguage(), tracer);
    }
    public virtual CXJsSourceMain getMainSource(string aSource, com.lornetro.util.rsrc.CXRsrcProvider aRootSrc, string aMairSrcRelPath)
    {
      return CXJsSourceMain.newInstanceFromSource(aRootSrc, aMairSrcRelPath, aSource, getLanguage(), com.lornetro.tracecli.CTracerNull.getInstance());
    }
    public virtual CXJsSourceMain getMainSource(string aSource, com.lornetro.util.rsrc.CXRsrcProvider aRootSrc, string aMairSrcRelPath, com.lornetro.tracecli.ITracer tracer)
    {
      return CXJsSourceMain.newInstanceFromSource(aRootSrc, aMairSrcRelPath, aSource, getLanguage(), tracer);
    }
    public virtual CXJsEngine getScriptEngine()
    {
      return pScriptEngineFactory.getScriptEngine();
    }
    public virtual CXJsEngineInvocable getScriptEngineInvocable(CXJsSourceMain aMainModule)
    {
      return pScriptEngineFactory.getScriptEngineInvocable(aMainModule);
    }
    public virtual CXJsCompiledScript compileFromFile(com.lornetro.util.rsrc.CXRsrcProvider aRootSrc, com.lornetro.util.rsrc.CXRsrcUriPath aRelativePath, bool aCheckTimeStamp, com.lornetro.tracecli.ITracer tracer)
    {
      CXJsEngine engine = pScriptEngineFactory.getScriptEngine();
      // The main source is resolved from the file first, and aCheckTimeStamp is passed unchanged
      // to the engine's compile.
      return engine.compile(getMainSource(aRootSrc, aRelativePath, tracer), aCheckTimeStamp, tracer);
    }
    public virtual bool checkName(string aName)
    {
      // This returns false with no factory instead of throwing.
      return pScriptEngineFactory != null?pScriptEngineFactory.checkName(aName):false;
    }
    public virtual bool isMultiThreaded()
    {
      return pScriptEngineFactory.isMultiThreaded();
    }
    public virtual CXJsScriptFactory getScriptEngineFactory()
    {
      return pScriptEngineFactory;
    }
    public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
    {
      // The base description comes first, and this block is then appended indented under the
      // "Script engine manager" heading.
      aSB = base.descrToBuilder(aSB);
      java.lang.StringBuilder descr = new java.lang.StringBuilder();
      descrAddLine(descr, "Sources - Root directory");
      descrAddLine(descr, "Current ScriptEngineFactory");
      if(pScriptEngineFactory != null) {
        descrAddIndent(descr, pScriptEngineFactory.descrToString());
      }
      else {
        descrAddIndent(descr, "ScriptEngineFactory", "NULL");
      }
      // The count and the list that follows both query the shared manager, so they cover every
      // registered factory, not just the selected one.
      descrAddLine(descr, "Nb languages available", getEngineManager().getEngineFactories().size());
      descrAddIndent(descr, getAvailableLanguages());
      descrAddLine(aSB, "Script engine manager");
      return descrAddIndent(aSB, descr);
    }
    #endregion
  }
}
