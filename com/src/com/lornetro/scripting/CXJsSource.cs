/*
 * Holds one script source in a tree of `#include` files and turns its text into a form that can be
 * merged into one script. `setSource` supplies the raw text. `load` scans it line by line,
 * comments out each include line, and builds a child module for each quoted path, registering and
 * loading it through the shared root. `merge` appends the include-free text to a shared builder
 * and records where it starts, so that `findSource` can map a merged line number back to a line in
 * this source. `initMainReload` resets that state, and its children, before the next load.
 * Parents, children and siblings form a first-child/next-sibling tree that `treeToBuilder` walks.
 */
using System;
using System.Text;

namespace com.lornetro.scripting
{
    public abstract class CXJsSource : com.lornetro.util.CXDescrUtil
    {
        /// <summary>
        /// Pairs a 1-based line number inside a source with that source, as returned by
        /// `findSource` when mapping merged line numbers back.
        /// </summary>
        public class CXJsSourceLocalization : java.lang.Object
        {
            private System.Int32 pSourceLineNum;
            private com.lornetro.scripting.CXJsSource pSrc;

            public CXJsSourceLocalization(System.Int32 aSourceLineNum, com.lornetro.scripting.CXJsSource aSrc)
            {
                pSourceLineNum = aSourceLineNum;
                pSrc = aSrc;
            }

            public virtual System.Int32 getSourceLineNum()
            {
                return pSourceLineNum;
            }

            public virtual com.lornetro.scripting.CXJsSource getSrc()
            {
                return pSrc;
            }

            public virtual System.String getSourceName()
            {
                // A localization built without a source still reports a name, "Unknown", instead
                // of failing.
                return pSrc != null ? pSrc.getSourceName() : "Unknown";
            }

        }


        /// <summary>
        /// The include marker is matched after any leading spaces, tabs or slashes have been
        /// skipped.
        /// </summary>
        private const System.String INCLUDE_START = "#include";
        private System.String pSources;
        /// <summary>
        /// Built by `load`: each include line is prefixed with "//" and every other line is copied,
        /// so the line count matches the scanned text.
        /// </summary>
        private System.String pSourcesNoInclude;
        /// <summary>
        /// Number of lines counted by the last `load`; `merge` and `findSource` use it to bound
        /// this source's range in the merged text.
        /// </summary>
        private System.Int32 pSourcesNbLines;
        /// <summary>
        /// First merged line number of this source, set by `merge`.
        /// </summary>
        private System.Int32 pMergeStartLine;
        private System.Boolean pLoaded;
        /// <summary>
        /// Shared by every node of one tree, because constructors copy it from the parent.
        /// </summary>
        private com.lornetro.scripting.CXJsSourceMain pRoot;
        private com.lornetro.util.rsrc.CXRsrcUriDir pSrcRootDir;
        private com.lornetro.scripting.CXJsSource pParent;
        /// <summary>
        /// Direct child modules in include order, without duplicates; stays null until an include
        /// with a path is met.
        /// </summary>
        private java.util.ArrayList pModules;

        public abstract System.String getSourceName();

        protected internal abstract com.lornetro.scripting.CXJsModule getNextSibling();

        public virtual CXJsSourceLocalization findSource(System.Int32 aMergeLineNumber)
        {
            if (aMergeLineNumber >= pMergeStartLine && aMergeLineNumber <= pMergeStartLine + pSourcesNbLines)
                return new com.lornetro.scripting.CXJsSource.CXJsSourceLocalization(aMergeLineNumber - pMergeStartLine + 1, this);
            return null;
        }

        public CXJsSource(com.lornetro.scripting.CXJsSource aParent)
        {
            pLoaded = false;
            pParent = aParent;
            // A node without a parent becomes its own root through a cast, so a parentless
            // instance must be a `CXJsSourceMain` or the cast throws.
            pRoot = aParent != null ? aParent.pRoot : (com.lornetro.scripting.CXJsSourceMain)this;
        }

        /// <summary>
        /// Clearing the parent makes the node report itself as root afterwards.
        /// </summary>
        protected internal virtual void initMainReload(System.Boolean aClearSrc)
        {
            System.Int32 clearSrc = aClearSrc ? 1 : 0;
            {
                pSourcesNbLines = 0;
                pMergeStartLine = 0;
                pLoaded = false;
                pParent = null;


                //MUST be cleared and CXJsModule will be compiled again on Main.load
                if (pModules != null)
                {
                    for (java.util.Iterator iterator = pModules.iterator(); iterator.hasNext(); )
                    {
                        com.lornetro.scripting.CXJsModule jsModule = (com.lornetro.scripting.CXJsModule)iterator.next();

                        // Children always lose their text, whatever `aClearSrc` is for this node.
                        jsModule.initMainReload(true);
                    }
                    pModules.clear();
                    pModules = null;
                }

                // When false, the raw text is kept so a later `load` can scan the same text again.
                if (clearSrc != 0)
                {
                    pSources = null;
                    pSourcesNoInclude = null;
                }
            }
        }

        public virtual System.Boolean isRoot()
        {
            return pParent == null;
        }

        /// <summary>
        /// Takes the text between the first quote and the next quote after it, trying a double
        /// quote before a single one. For example, `#include "lib/a.js"` gives "lib/a.js". Returns
        /// null if either quote is missing.
        /// </summary>
        private System.String extractPath(System.String aLine)
        {
            System.Int32 startPath = aLine.IndexOf((System.Char) 34);
            {
                if (startPath == -1)
                    startPath = aLine.IndexOf((System.Char) 39);
                if (startPath == -1)
                {
                    return null;
                }
                startPath++;
                System.Int32 stopPath = aLine.IndexOf((System.Char) 34, startPath);
                if (stopPath == -1)
                    stopPath = aLine.IndexOf((System.Char) 39, startPath);
                if (stopPath == -1)
                {
                    return null;
                }
                return aLine.Substring(startPath, stopPath - startPath).Trim();
            }
        }

        public virtual System.Boolean hasModule(com.lornetro.scripting.CXJsModule aModule)
        {
            // Membership is decided by `Equals` through `getIdx`.
            return getIdx(aModule) == -1 ? false : true;
        }

        /// <summary>
        /// Hook for subclasses; by default no module counts as this source, so self-include checks
        /// pass.
        /// </summary>
        public virtual System.Boolean isMe(com.lornetro.scripting.CXJsModule aModule)
        {
            return false;
        }

        /// <summary>
        /// Hook for subclasses; when it returns true, `load` and `merge` print progress to the
        /// console.
        /// </summary>
        protected internal virtual System.Boolean traceDebugOn()
        {
            return false;
        }

        public virtual void load()
        {
            System.Int32 hasIncludes = 0;
            java.lang.StringBuilder sb = new java.lang.StringBuilder();

            // Drops any children from a previous load, so a reload rebuilds the list from the
            // current text.
            if (pModules != null)
            {
                //-- To be sure to be OK during Reload !
                pModules.clear();
                pModules = null;
                pLoaded = false;
            }

            System.String line;
            pSourcesNbLines = 0;

            java.io.BufferedReader bfr = new java.io.BufferedReader(new java.io.StringReader(pSources));
            try
            {
                // `pLoaded` is set only when the reader is ready and the whole text has been read
                // without an exception.
                if (bfr.ready())
                {
                    while ((line = bfr.readLine()) != null)
                    {
                        pSourcesNbLines++;
                        System.Int32 isInclude = 0;
                        // A line must be longer than the marker, so a bare "#include" with nothing
                        // after it is copied as ordinary text.
                        if (line.Length > INCLUDE_START.Length)
                        {
                            System.Int32 iFirstNotSpace = 0;
                            for (; iFirstNotSpace < line.Length; iFirstNotSpace++)
                            {
                                System.Int32 c = (System.Int32)(line[iFirstNotSpace]);
                                // Skipping slashes means a commented-out include such as "
                                // //#include 'x.js'" is still treated as an include.
                                if ((c == (System.Int32)(' ')) || (c == (System.Int32)('\t')) || (c == (System.Int32)('/')))
                                    continue;
                                break;
                            }
                            System.String lineNoSpace = iFirstNotSpace != 0 ? line.Substring(iFirstNotSpace) : line;
                            isInclude = lineNoSpace.StartsWith(INCLUDE_START) ? 1 : 0;
                        }
                        if (isInclude != 0)
                        {
                            if (hasIncludes == 0)
                                hasIncludes = 1;
                            System.Int32 appendLine = 1;

                            // `extractPath` may return null. In that case the module reports no
                            // path and is neither loaded nor recorded.
                            com.lornetro.scripting.CXJsModule jsmod = com.lornetro.scripting.CXJsModule.loadNewModule(this, extractPath(line), line);

                            if (jsmod.getPath() != null)
                            {
                                // A path already known to the root is not loaded again, but it is
                                // still recorded below as a child of this source.
                                if (pRoot.loadModuleExists(jsmod.getPath()))
                                {
                                    appendLine = 1; //By now, we directly dsplay the sources, but all the script is still merged
                                }
                                else
                                    if (!hasModule(jsmod) && !isMe(jsmod))
                                {
                                    if (traceDebugOn())
                                    {
                                        global::System.Console.Out.WriteLine(getSourceName() + " - Add [" + jsmod.getSourceName() + "]");
                                    }
                                    pRoot.loadModuleAdd(jsmod);
                                    jsmod.load(); //recursive load of include declarations
                                }
                                else
                                {
                                    appendLine = 1;
                                }

                                if (pModules == null)
                                    pModules = new java.util.ArrayList();
                                // Listing the same include twice records the child only once.
                                if (!isMe(jsmod) && getIdx(jsmod) == -1)
                                    pModules.add(jsmod);
                            }
                            else
                            {
                                appendLine = 1;
                            }

                            // Every branch sets `appendLine` to 1, so each include line stays in
                            // the output as a "//" comment. This keeps one output line per input
                            // line, which the merged line numbers depend on.
                            if (appendLine != 0)
                                sb.append("//").append(line).append('\n');
                        }
                        else
                        {
                            sb.append(line).append('\n');
                        }
                    }
                    pLoaded = true;
                }
            }
            catch (CXJsExcepLoad)
            {
                // Load errors from nested modules pass through unchanged. Any other exception is
                // wrapped once, below, with this source's name.
                throw;
            }
            catch (System.Exception e)
            {
                loadThrowExcep(getRoot(), e);
            }

            if (hasIncludes != 0)
            {
                pSourcesNoInclude = sb.ToString();
            }
            else
            {

                // Without includes, the raw text is reused exactly as given, including its
                // original line endings.
                pSourcesNoInclude = pSources;
            }
        }

        public virtual System.Int32 getIdx(com.lornetro.scripting.CXJsModule aModule)
        {
            // A linear search returning -1 for a null list or argument; `hasModule`, `getNext` and
            // the duplicate check in `load` all rely on this value.
            if (pModules == null || aModule == null)
                return -1;
            for (System.Int32 idx = 0; idx < pModules.size(); ++idx)
            {
                if (pModules.get(idx).Equals(aModule))
                    return idx;
            }

            return -1;
        }

        protected internal virtual com.lornetro.scripting.CXJsSourceMain getRoot()
        {
            return pRoot;
        }

        protected internal virtual void loadThrowExcep(com.lornetro.scripting.CXJsSourceMain aMain, System.Exception e)
        {
            // The message names this source, so an error in a nested include points at the file
            // that failed.
            throw new CXJsExcepLoad(aMain, e, "Error reading source '" + getSourceName() + "'");
        }

        public virtual System.Boolean hasModules()
        {
            return pModules != null && !pModules.isEmpty() ? true : false;
        }


        protected internal virtual com.lornetro.scripting.CXJsSource getParent()
        {
            return pParent;
        }

        /// <summary>
        /// Recurses up through the parents. For example, a util.js included by lib.js, which
        /// main.js includes, gives "main.js/lib.js/util.js".
        /// </summary>
        public virtual System.String getIncludeStack()
        {
            {
                java.lang.StringBuilder sb = new java.lang.StringBuilder();

                if (!isRoot())
                    sb.append(getParent().getIncludeStack()).append('/');
                sb.append(getSourceName());
                return sb.ToString();
            }

        }

        /// <summary>
        /// Returns a window of raw-text lines around `aLineNum`, using local line numbers like
        /// those from `findSource`.
        /// </summary>
        public virtual System.String getText(System.Int32 aLineNum, System.Int32 aNbLines, System.String aMark)
        {
            java.lang.StringBuilder sb = new java.lang.StringBuilder(1024);
            try
            {
                java.io.BufferedReader bfr = new java.io.BufferedReader(new java.io.StringReader(pSources));
                if (bfr.ready())
                {
                    System.Int32 lstart = aLineNum - aNbLines / 2;
                    System.Int32 lstop = aLineNum + aNbLines / 2;
                    System.String line;
                    System.Int32 cpt = 0;
                    while ((line = bfr.readLine()) != null)
                    {
                        cpt++;
                        if (cpt >= lstart)
                            if (cpt <= lstop)
                            {
                                if (sb.length() != 0)
                                    sb.append('\n');
                                if (aMark != null)
                                    if (cpt == aLineNum)
                                        sb.append(aMark);
                                sb.append(line);
                            }
                    }
                }
            }
            catch (java.io.IOException e)
            {
                // On a read error, whatever text was already gathered is returned with an error
                // message appended.
                sb.append("Source[").append(getSourceName()).append("] - Error reading line[").append(aLineNum).append("] - Msg[").append(e.getMessage()).append("]");

            }
            return sb.ToString();
        }

        public virtual System.String getSourcesNoInclude()
        {
            return pSourcesNoInclude;
        }

        protected internal virtual com.lornetro.scripting.CXJsModule getFirstChild()
        {
            return pModules != null && !pModules.isEmpty() ? (com.lornetro.scripting.CXJsModule)pModules.get(0) : null;
        }

        /// <summary>
        /// Each level adds one '+' before the name. Children go one level deeper and siblings stay
        /// at the same level through `getNextSibling`. For example: "main.js\n+ lib.js\n++
        /// util.js".
        /// </summary>
        public virtual java.lang.StringBuilder treeToBuilder(java.lang.StringBuilder aSB, System.Int32 aLevel)
        {
            {
                for (System.Int32 i = 0; i < aLevel; i++)
                    aSB.append('+');
                if (aLevel != 0)
                    aSB.append(' ');
                aSB.append(getSourceName()).append('\n');
                com.lornetro.scripting.CXJsModule son = getFirstChild();
                if (son != null)
                    son.treeToBuilder(aSB, aLevel + 1);
                son = getNextSibling();
                if (son != null)
                    son.treeToBuilder(aSB, aLevel);
                return aSB;
            }

        }


        /// <summary>
        /// Passes a null parent, so the instance becomes its own root and must be a
        /// `CXJsSourceMain`.
        /// </summary>
        protected internal CXJsSource() : this(null)
        {
			
        }

        protected internal virtual void setSource(System.String aSources)
        {
            pSources = aSources;
        }

        protected internal virtual void setSrcRootDir(com.lornetro.util.rsrc.CXRsrcUriDir aSrcRootDir)
        {
            pSrcRootDir = aSrcRootDir;
        }

        protected internal virtual com.lornetro.util.rsrc.CXRsrcUriDir getSrcRootDir()
        {
            return pSrcRootDir;
        }

        public virtual System.Boolean isMain()
        {
            return isRoot();
        }

        public virtual System.Boolean isLoaded()
        {
            return pLoaded;
        }

        public virtual com.lornetro.scripting.CXJsModule getNext(com.lornetro.scripting.CXJsModule aModule)
        {
            if (pModules == null || aModule == null)
                return null;
            System.Int32 idx = getIdx(aModule);
            // Requiring `idx <= size - 2` ensures a following element exists; for the last child,
            // or a module that is not a child, the result is null.
            return idx >= 0 && idx <= pModules.size() - 2 ? (com.lornetro.scripting.CXJsModule)pModules.get(idx + 1) : null;
        }

        public virtual com.lornetro.scripting.CXJsModule[] getModules()
        {
            // Returns null, not an empty array, when there are no children.
            return !hasModules() ? null : (CXJsModule[])(System.Array)pModules.toArray(new CXJsModule[pModules.size()]);
        }

        public virtual System.String getSources()
        {
            return pSources;
        }

        public virtual System.String getText(System.Int32 aLineNum, System.Int32 aNbLines)
        {
            return getText(aLineNum, aNbLines, null);
        }

		protected internal virtual System.Int32 merge(java.lang.StringBuilder aSb, System.Int32 aStartLine)
		{
			pMergeStartLine = aStartLine;
			
			// Adds a newline when the builder does not end with one, so this source always begins
			// on a fresh line.
			if (aSb.length() != 0 && aSb.charAt(aSb.length() - 1) != '\n')
			{
			    aSb.append('\n');
			}

			aSb.append(getSourcesNoInclude());

			if (traceDebugOn())
			{
				System.Console.Out.WriteLine(getSourceName() + " - Start " + pMergeStartLine + " - Stop " + (pMergeStartLine + pSourcesNbLines));
			}
			
			return pMergeStartLine + pSourcesNbLines;
		}

        public virtual System.String treeToString()
        {
            return treeToBuilder(new java.lang.StringBuilder(), 0).ToString();
        }

        /// <summary>
        /// Adds name, line count, merge start and child count, then each child's own description
        /// gathered into one indented block.
        /// </summary>
        public override java.lang.StringBuilder descrToBuilder(java.lang.StringBuilder aSB)
        {
            aSB = base.descrToBuilder(aSB);
            com.lornetro.scripting.CXJsSource.descrAddLine(aSB, "SourceName", getSourceName());
            com.lornetro.scripting.CXJsSource.descrAddProp(aSB, "SourcesNbLines", (System.Int64)pSourcesNbLines);
            com.lornetro.scripting.CXJsSource.descrAddProp(aSB, "MergeStartLine", (System.Int64)pMergeStartLine);
            com.lornetro.scripting.CXJsSource.descrAddLine(aSB, "NbModules", pModules != null ? pModules.size() : 0);
            if (pModules != null)
            {
                java.lang.StringBuilder sb = new java.lang.StringBuilder(1024);
                for (System.Int32 i = 0; i < pModules.size(); i++)
                {
                    com.lornetro.scripting.CXJsSource.descrAddLine(sb, "Module[" + i + "]");
                    if (i != 0)
                        com.lornetro.scripting.CXJsSource.descrAddLine(sb);
                    com.lornetro.scripting.CXJsSource.descrAddLine(sb, ((com.lornetro.scripting.CXJsModule)pModules.get(i)).descrToString());
                }
                com.lornetro.scripting.CXJsSource.descrAddIndent(aSB, sb);
            }
            return aSB;
        }
    }
}
