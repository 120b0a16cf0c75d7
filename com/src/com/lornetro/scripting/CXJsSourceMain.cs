/*
 * Loads a main script either from a file read through a resource provider or from a given source
 * string, and merges it with the modules it includes into one code text. A load runs in a fixed
 * order. loadDoBefore resets the module map, and base.load() fills it. loadDoAfter then gathers
 * every resource, orders the includes and concatenates the included modules before the main code.
 * The resource list that results drives timestamp checks, and the include order lets a merged line
 * number be traced back to its module. reload clears this state and repeats the same path.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.rsrc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.lornetro.scripting
{
    public class CXJsSourceMain : CXJsSource
    {
        /// <summary>
        /// Provider used to read the main file and to check each resource's timestamp.
        /// </summary>
        private CXRsrcProvider pRootRsrc;
        /// <summary>
        /// Included modules keyed by their lowercased path, so each path is registered once.
        /// </summary>
        [Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/lornetro/scripting/CXJsModule;>;")]
        private HashMap pListModules;
        /// <summary>
        /// Main file resource first (when loaded from a file), then each module's resource; stays
        /// null when there are none.
        /// </summary>
        private CXRsrcText[] pResources;
        private string pMergedCode;
        private string pLanguage;
        private CXRsrcUriPath pFilePath;
        private CXRsrcText pFileRsrc;
        /// <summary>
        /// Modules in the order their code is placed ahead of the main code in the merged text.
        /// </summary>
        [Signature("Ljava/util/LinkedList<Lcom/lornetro/scripting/CXJsModule;>;")]
        private LinkedList pOrderedIncludes;

        [LineNumberTable(202)]
        public virtual bool hasFilesDependencies()
        {
            // Without a main file or a module resource, there is nothing on disk whose changes
            // need watching.
            return isLoadedFromFile() || (pResources != null && pResources.Length != 0);
        }

        [ThrowsAttribute(typeof(CXJsException))]
        [LineNumberTable(new byte[]
        {159, 90, 66, 112, 118, 52,
        135, 127, 7, 99})]
        public virtual bool checkTimeStamp()
        {
            try
            {
                // With nothing tracked, the script counts as up to date.
                if (pResources == null)
                {
                    return true;
                }
                foreach (CXRsrcText cxRsrcText in pResources)
                {
                    // Stops at the first stale resource; use checkTimeStamps to get all of them.
                    if (!pRootRsrc.checkTimeStamp(cxRsrcText))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // Converts the caught exception to a java.lang.Exception. A null result means it
                // is not one, so it is rethrown unchanged.
                java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e != null)
                {
                    throw new CXJsException(this, "Error checking timeStamp", e, "checkTimeStamp");
                }
                throw;
            }
        }

        [LineNumberTable(243)]
        public virtual string getMergedCode()
        {
            // Returns an empty string rather than the stored text while the script is not loaded.
            return (!isLoaded()) ? "" : pMergedCode;
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 127, 98, 105, 108, 108,
        104, 104, 105, 104, 144, 104,
        182, 127, 23})]
        public virtual void reload(ITracer tracer)
        {
            if (isLoaded())
            {
                // Clears the state of the previous load so that the new load does not add to it.
                pOrderedIncludes.clear();
                pListModules.clear();
                pMergedCode = null;
                pResources = null;
                if (isLoadedFromFile())
                {
                    // A file load rereads the same path, so edits to the file on disk are picked
                    // up.
                    base.initMainReload(true);
                    loadFromFile(pFilePath, tracer);
                    return;
                }
                base.initMainReload(false);
                // A source load reuses the stored source text and root directory.
                loadFromSource(getSources(), getSrcRootDir(), tracer);
                return;
            }
            throw new CXJsExcepLoad(this, new StringBuilder().append("Can't reload script[").append(getSourceName()).append("] - Script is not loaded").toString());
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 115, 130, 113})]
        protected internal virtual void load(string aSource, CXRsrcUriDir aSrcRootDir)
        {
            load(aSource, aSrcRootDir, null);
            return;
        }

        [ThrowsAttribute(typeof(CXJsException))]
        [LineNumberTable(new byte[]
        {159, 87, 66, 112, 115, 121,
        57, 137, 127, 34, 99})]
        public virtual CXRsrcText[] checkTimeStamps()
        {
            CXRsrcText[] result;
            try
            {
                if (pResources == null)
                {
                    result = null;
                }
                else
                {
                    // Sized for the worst case, where every resource is stale.
                    ArrayList arrayList = new ArrayList(pResources.Length);
                    foreach (CXRsrcText cxRsrcText in pResources)
                    {
                        if (!pRootRsrc.checkTimeStamp(cxRsrcText))
                        {
                            arrayList.add(cxRsrcText);
                        }
                    }
                    // Returns null both when nothing is tracked and when nothing is stale. For
                    // example, if two of three resources changed, an array of those two is
                    // returned.
                    result = (arrayList.size() == 0 ? null : ((CXRsrcText[])((object[])arrayList.toArray(new CXRsrcText[arrayList.size()]))));
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e != null)
                {
                    throw new CXJsException(this, "Error checking timeStamp", e, "checkTimeStamp");
                }
                throw;
            }
            return result;
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 118, 66, 105, 159, 19,
        107})]
        protected internal override void loadThrowExcep(CXJsSourceMain aMain, System.Exception e)
        {
            if (isLoadedFromFile())
            {
                // Names the main file in the error; source loads leave the wording to the base
                // class.
                throw new CXJsExcepLoad(aMain, e, new StringBuilder().append("Error main module ").append(pFilePath.getName()).toString());
            }
            base.loadThrowExcep(aMain, e);
            return;
        }

        [LineNumberTable(258)]
        public virtual CXRsrcText[] getResources()
        {
            return pResources;
        }

        [LineNumberTable(265)]
        public virtual object getErrReport(int aLineNumber, int aColumnNumber)
        {
            return null;
        }

        [LineNumberTable(new byte[]
        {159, 75, 162, 110, 105, 154,
        109, 109, 115, 105, 109, 103,
        118, 47, 135, 137, 109, 110,
        109, 111})]
        public override StringBuilder descrToBuilder(StringBuilder aSB)
        {
            // Accepts null and then builds a new builder, so callers can pass null.
            aSB = ((aSB == null) ? new StringBuilder() : aSB);
            if (isLoadedFromFile())
            {
                CXDescrUtil.descrAddLine(aSB, "Loaded from file", pFilePath.getFullPath());
            }
            else
            {
                CXDescrUtil.descrAddLine(aSB, "Loaded from source");
            }
            CXDescrUtil.descrAddLine(aSB, "Root directory");
            CXDescrUtil.descrAddIndent(aSB, pRootRsrc.descrToString());
            if (pResources != null)
            {
                CXDescrUtil.descrAddLine(aSB, "Ressources");
                StringBuilder stringBuilder = new StringBuilder();
                CXRsrcText[] resources = pResources;
                int i = 0;
                int resourceCount = resources.Length;
                while (i < resourceCount)
                {
                    CXRsrcText cxRsrcText = resources[i];
                    CXDescrUtil.descrAddLine(stringBuilder, cxRsrcText.descrToString());
                    i++;
                }
                CXDescrUtil.descrAddIndent(aSB, stringBuilder);
            }
            CXDescrUtil.descrAddLine(aSB, "Includes tree");
            CXDescrUtil.descrAddIndent(aSB, treeToString());
            CXDescrUtil.descrAddLine(aSB, "Source");
            CXDescrUtil.descrAddIndent(aSB, base.descrToBuilder(null));
            return aSB;
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 116, 98, 108})]
        public virtual void loadFromSource(string aSource, CXRsrcUriDir aDir, ITracer tracer)
        {
            load(aSource, aDir, tracer);
            return;
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 114, 162, 105, 147, 104,
        104, 104, 103, 104, 255, 49,
        69, 100, 104, 141, 231, 60,
        103, 104, 246, 58, 99, 113,
        142, 100, 104, 141, 228, 60,
        100, 104, 175})]
        protected internal virtual void load(string aSource, CXRsrcUriDir aSrcRootDir, ITracer tracer)
        {
            // Tracing and timing happen only when a tracer is given.
            int traces = (tracer != null ? 1 : 0);
            CXTimer cxtimer = (traces != 0) ? new CXTimer("loadMainScript", true) : null;
            try
            {
                try
                {
                    // Source and root directory must be set before loadDoBefore and base.load()
                    // run.
                    setSource(aSource);
                    setSrcRootDir(aSrcRootDir);
                    // Gives a fresh module map for base.load() to fill. loadDoAfter then reads
                    // that map to build the resources and the merged code.
                    StringBuilder sb = loadDoBefore();
                    base.load();
                    loadDoAfter(sb);
                    if (traces != 0)
                    {
                        tracer.trace(new StringBuilder().append("loadOk - code[").append((pMergedCode != null) ? pMergedCode.Length : 0).append("] chars").toString());
                    }
                }
                catch (System.Exception ex)
                {
                    System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (traces != 0)
                    {
                        tracer.trace("loadMainScriptError", e);
                    }
                    // Load errors of any kind go through loadThrowExcep, so a file load reports
                    // the main file's name.
                    loadThrowExcep(this, e);
                }
            }
            finally
            {
                // Runs on failure too, so the elapsed time is traced even when loading throws.
                if (traces != 0)
                {
                    cxtimer.stop();
                    tracer.trace(cxtimer.descrToString());
                }
            }
            return;
        }

        [ThrowsAttribute(typeof(CXJsException))]
        [LineNumberTable(new byte[]
        {159, 65, 98, 105, 112})]
        public static CXJsSourceMain newInstanceFromSource(CXRsrcProvider aSrcProvider, string aMainSrcRelPath, string aMainSrc, string aLanguage, ITracer tracer)
        {
            CXJsSourceMain cxjsSourceMain = new CXJsSourceMain(aSrcProvider, aLanguage);
            // The given relative path becomes the root directory for resolving includes.
            cxjsSourceMain.loadFromSource(aMainSrc, new CXRsrcUriDir(aMainSrcRelPath), tracer);
            return cxjsSourceMain;
        }

        [ThrowsAttribute(typeof(CXJsException))]
        [LineNumberTable(new byte[]
        {159, 68, 98, 105, 105})]
        public static CXJsSourceMain newInstanceFromFile(CXRsrcProvider aSrcProvider, CXRsrcUriPath aRelPath, string aLanguage, ITracer tracer)
        {
            CXJsSourceMain cxjsSourceMain = new CXJsSourceMain(aSrcProvider, aLanguage);
            // Includes are then resolved relative to the file's parent directory.
            cxjsSourceMain.loadFromFile(aRelPath, tracer);
            return cxjsSourceMain;
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 122, 98, 104, 115, 255,
        39, 71, 227, 58, 98, 112,
        104, 98, 112, 137})]
        public virtual void loadFromFile(CXRsrcUriPath aRelpath, ITracer tracer)
        {
            try
            {
                // Set before reading, so the instance counts as file-loaded even if the read
                // fails.
                pFilePath = aRelpath;
                pFileRsrc = pRootRsrc.rsrcReadTxt(aRelpath);
                load((string)pFileRsrc.getContent(), pFilePath.getParent(), tracer);
            }
            catch (CXJsExcepLoad ex)
            {
                // Load errors already wrapped are only traced and rethrown, not wrapped a second
                // time.
                CXJsExcepLoad e = ByteCodeHelper.MapException<CXJsExcepLoad>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                if (tracer != null)
                {
                    tracer.trace("loadMainFleError", e);
                }
                throw e;
            }
            catch (System.Exception ex)
            {
                java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // Non-Java exceptions propagate as they are, without tracing.
                if (e == null)
                {
                    throw;
                }
                if (tracer != null)
                {
                    tracer.trace("loadMainFleError", e);
                }
                loadThrowExcep(this, e);
            }
            return;
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 108, 98, 108})]
        protected internal virtual StringBuilder loadDoBefore()
        {
            pListModules = new HashMap();
            // Its capacity is 10240 characters.
            return new StringBuilder(10240);
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 107, 162, 109, 109, 104,
        109, 99, 123, 127, 7, 149,
        104, 104, 100, 127, 6, 110,
        99, 108, 110, 105, 112, 113,
        112, 147})]
        protected internal virtual void loadDoAfter(StringBuilder aSB)
        {
            // Count worked through: with a main file and two modules, resourceCount is 3, giving
            // the file resource at index 0 and the modules at 1 and 2 in HashMap iteration order.
            int resourceCount = pListModules.size();
            if (pFileRsrc != null)
            {
                resourceCount++;
            }
            if (resourceCount > 0)
            {
                pResources = new CXRsrcText[resourceCount];
                int resourceIndex = 0;
                if (pFileRsrc != null)
                {
                    pResources[resourceIndex++] = pFileRsrc;
                }
                Iterator iterator = pListModules.values().iterator();
                while (iterator.hasNext())
                {
                    CXJsModule cxjsModule = (CXJsModule)iterator.next();
                    pResources[resourceIndex++] = cxjsModule.getRsrc();
                }
            }
            StringBuilder merged = new StringBuilder();
            processIncludes();
            // Each module's merge appends its code and returns the next free line number, starting
            // at 1, so lines can later be mapped back by findSource.
            int nextLine = 1;
            Iterator includesIterator = pOrderedIncludes.iterator();
            while (includesIterator.hasNext())
            {
                CXJsModule includedModule = (CXJsModule)includesIterator.next();
                nextLine = includedModule.merge(merged, nextLine);
            }
            // The main script's own code goes last, after all included modules.
            merge(merged, nextLine);
            pMergedCode = merged.toString();
            // In debug tracing, the description and the full merged code are printed to standard
            // output.
            if (traceDebugOn())
            {
                java.lang.System.@out.println("------------------ descrToString ------------------");
                java.lang.System.@out.println(descrToString());
                java.lang.System.@out.println("------------------ MergedCode ------------------");
                java.lang.System.@out.println(pMergedCode);
            }
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [Signature("()Ljava/util/LinkedList<Lcom/lornetro/scripting/CXJsModule;>;")]
        [LineNumberTable(new byte[]
        {159, 84, 98, 105, 117, 46,
        199})]
        protected internal virtual LinkedList processIncludes()
        {
            if (hasModules())
            {
                CXJsModule[] array = getModules();
                foreach (CXJsModule cxjsModule in array)
                {
                    // Each top-level module adds itself and its includes to pOrderedIncludes; the
                    // list is only cleared by reload.
                    cxjsModule.orderIncludes(pOrderedIncludes, -1);
                }
            }
            return pOrderedIncludes;
        }

        [LineNumberTable(new byte[]
        {159, 133, 66, 233, 52, 236,
        70, 236, 71, 104, 104})]
        private CXJsSourceMain(CXRsrcProvider aSrcProvider, string aLanguage)
        {
            pListModules = new HashMap();
            pOrderedIncludes = new LinkedList();
            pRootRsrc = aSrcProvider;
            pLanguage = aLanguage;
        }

        [LineNumberTable(44)]
        public override bool isMain()
        {
            return true;
        }

        [LineNumberTable(56)]
        protected internal override CXJsModule getNextSibling()
        {
            return null;
        }

        [LineNumberTable(197)]
        public virtual bool isLoadedFromSource()
        {
            return pFilePath == null;
        }

        [LineNumberTable(317)]
        public static string pathToHashMapKey(string aRelPath)
        {
            // Lowercasing makes paths that differ only in case, such as "Lib/A.js" and "lib/a.js",
            // map to the same module key.
            return (aRelPath != null) ? aRelPath.ToLower() : null;
        }

        [LineNumberTable(253)]
        public virtual string getLanguage()
        {
            return pLanguage;
        }

        [LineNumberTable(248)]
        public virtual CXRsrcProvider getRsrcProvider()
        {
            return pRootRsrc;
        }

        [LineNumberTable(182)]
        protected internal virtual bool loadModuleExists(string aRelPath)
        {
            return pListModules.containsKey(pathToHashMapKey(aRelPath));
        }

        [ThrowsAttribute(typeof(CXJsExcepLoad))]
        [LineNumberTable(new byte[]
        {159, 96, 162, 121})]
        protected internal virtual void loadModuleAdd(CXJsModule aModule)
        {
            // HashMap.put replaces any module already stored under the same lowercased path.
            pListModules.put(pathToHashMapKey(aModule.getPath()), aModule);
        }

        [LineNumberTable(new byte[]
        {159, 99, 66, 103, 127, 2,
        105, 102, 99})]
        public override CXJsSourceLocalization findSource(int aMergeLineNumber)
        {
            // Negative line numbers map to no source.
            if (aMergeLineNumber < 0)
            {
                return null;
            }
            Iterator iterator = this.pOrderedIncludes.iterator();
            while (iterator.hasNext())
            {
                CXJsModule cxjsModule = (CXJsModule)iterator.next();
                // The first module that claims the line wins; lines not found in any include fall
                // to the main code via the base class.
                CXJsSourceLocalization cxjsSourceLocalization = cxjsModule.findSource(aMergeLineNumber);
                if (cxjsSourceLocalization != null)
                {
                    return cxjsSourceLocalization;
                }
            }
            return base.findSource(aMergeLineNumber);
        }

        [LineNumberTable(192)]
        public virtual bool isLoadedFromFile()
        {
            return pFilePath != null;
        }

        [LineNumberTable(50)]
        public override string getSourceName()
        {
            // A source-loaded script has no file name, so it reports "Main".
            return (pFilePath == null) ? "Main" : pFilePath.getName();
        }
    }
}
