/*
 * Compiles a slash-separated path into a list of CCLDomSubPath steps and resolves it against a
 * node tree. The constructor tokenizes the path once through initPath, and execute then applies
 * the steps in order, each one searching from the node the previous step found and failing with an
 * exception when a step finds nothing.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;

namespace com.lornetro.util.xml
{

    public class CLDomPath : global::java.lang.Object
    {
        internal const string EVERYWHERE = "//";

        internal const string SEPARATOR = "/";

        internal ITracer pTracer;

        /// <summary>
        /// Path as given, with any leading "//" kept, so the error message in execute shows it
        /// unchanged.
        /// </summary>
        internal string pPath;

        [Signature("Ljava/util/ArrayList<Lcom/lornetro/util/xml/CCLDomSubPath;>;")]
        internal global::java.util.ArrayList pSubPaths;

        [LineNumberTable(new byte[] {
            159, 137, 98, 233, 58, 236, 71, 104, 106
        })]
        [Throws(new string[] {
            "com.lornetro.util.xml.CDomException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CLDomPath(ITracer aTracer, string aPath)
            : base()
        {
            this.pSubPaths = new global::java.util.ArrayList();
            this.pTracer = aTracer;
            this.initPath(aPath);
        }

        /// <summary>
        /// For three steps, level 0 searches from aStartNode, level 1 from its result and level 2
        /// from that; the first step that finds nothing throws CDomException with code 8, naming
        /// the step and its 1-based level. With no steps, or a null start node, the start node
        /// itself is returned.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 129, 162, 109, 131, 99, 142, 115, 105, 132,
            127, 52, 175, 138
        })]
        [Throws(new string[] {
            "com.lornetro.util.xml.CDomException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual CLDomNode execute(CLDomNode aStartNode)
        {
            int size = this.pSubPaths.size();
            int level = 0;
            CLDomNode cLDomNode = aStartNode;
            while (level < size && cLDomNode != null)
            {
                CCLDomSubPath cCLDomSubPath = (CCLDomSubPath)this.pSubPaths.@get(level);
                cLDomNode = cCLDomSubPath.findFrom(cLDomNode);
                if (cLDomNode == null)
                {
                    string message = new global::java.lang.StringBuilder().append("can't find subpath [").append(cCLDomSubPath.pSubPath).append("] (level ").append(level + 1).append(") of the path [").append(this.pPath).append("]").toString();
                    int returnCode = 8;
                    throw new CDomException(returnCode, message);
                }
                level++;
            }
            return cLDomNode;
        }

        /// <summary>
        /// For "//a/b" the leading marker is removed and tokenizing "a/b" yields steps "a" and "b",
        /// only the first created with the everywhere flag set; "a/b" gives the same steps with the
        /// flag clear. StringTokenizer yields no empty tokens, so "a//b" also gives two steps and a
        /// path of only separators gives none.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 134, 66, 142, 148, 136, 109, 100, 147, 109,
            137, 127, 0, 133
        })]
        [Throws(new string[] {
            "com.lornetro.util.xml.CDomException"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void initPath(string aPath)
        {
            if (this.pTracer.isTraceDebugOn())
            {
                this.pTracer.trace(this, 9, "initPath");
            }
            this.pPath = aPath;
            int everywhere = global::java.lang.String.instancehelper_startsWith(aPath, "//") ? 1 : 0;
            if (everywhere != 0)
            {
                aPath = global::java.lang.String.instancehelper_substring(aPath, global::java.lang.String.instancehelper_length(CLDomPath.EVERYWHERE));
            }
            global::java.util.StringTokenizer stringTokenizer = new global::java.util.StringTokenizer(aPath, "/");
            while (true)
            {
                if (!stringTokenizer.hasMoreTokens())
                {
                    break;
                }
                this.pSubPaths.@add(new CCLDomSubPath(this.pTracer, stringTokenizer.nextToken(), everywhere != 0));
                // Clearing the flag after the first token confines the leading-marker behaviour to
                // the first step.
                everywhere = 0;
            }
        }

        [LineNumberTable(76)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual int getNbSubPath()
        {
            return this.pSubPaths.size();
        }

    }

}
