/*
 * Builds a copy of a node tree from the callbacks a traverser makes while it walks the source. In
 * the jy case it makes a bare copy of the visited node through the factory, appends it to the copy
 * that is currently open and pushes it on a stack. In the jz case it pops the stack, so the next
 * copy attaches to the right parent. The first copy made is kept as the root that getRootNode
 * returns. Each step is traced at level 10, and exceptions are handed to setException.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util.xml
{
    [SourceFile("CLDomNode.java")]
    [Implements(new[] { "com.lornetro.util.ITraverser" })]
    internal class CLDomNodeCloner : CTraverser, ITraverser
    {
        // Level of the last handled callback; -1 before the first copy and again once the stack is
        // empty.
        internal int pCurrentLevel;
        internal CLDomNode pCurrentNode;
        internal bool pDeep;
        [Signature("Ljava/util/Stack<Lcom/lornetro/util/xml/CLDomNode;>;")]
        internal java.util.Stack pNodes;
        internal CLDomNode pRootNode;
        internal ITracer pTracer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 158, 43, 161, 67, 233, 43, 136, 200, 236, 69, 232, 75, 104, 104 })]
        internal CLDomNodeCloner(ITracer aTracer, bool aDeep)
        {
            pCurrentLevel = -1;
            pCurrentNode = null;
            pNodes = new java.util.Stack();
            pRootNode = null;
            pTracer = aTracer;
            pDeep = aDeep;
        }

        [LineNumberTable(1503)]
        internal virtual CLDomNode getRootNode()
        {
            return pRootNode;
        }

        [LineNumberTable(new byte[] { 158, 19, 162, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual CLDomNode popNode()
        {
            // Stack.pop throws EmptyStackException on an empty stack, so each pop must match an
            // earlier push.
            pNodes.pop();
            return peekNode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 158, 16, 98, 110 })]
        internal virtual CLDomNode pushNode(CLDomNode aPushedNode)
        {
            pNodes.push(aPushedNode);
            return (CLDomNode)pNodes.peek();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(1511)]
        internal virtual CLDomNode peekNode()
        {
            // Returns null on an empty stack instead of letting peek throw.
            return ((java.util.Vector)pNodes).size() <= 0 ? null : (CLDomNode)pNodes.peek();
        }

        [LineNumberTable(new byte[]
      {
        158, 39, 66, 136, 172, 104, 109, 137, 168, 147,
        109, 109, 124, 110, 127, 17, 112, 109, 134, 172,
        136, 137, 174, 104, 110, 137, 173, 147, 109, 109,
        124, 110, 124, 127, 17, 112, 237, 69, 157, 131
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool doWhenTraverse(object aValue, int aLevel, ITraverser.When aWhen)
        {
            CLDomNode cLDomNode;
            CTraceBuffer cTraceBuffer;
            CLDomNode aNode;
            CTraceBuffer cTraceBuffer2;
            try
            {
                cLDomNode = (CLDomNode)aValue;
                if (aWhen == ITraverser.When.jz)
                {
                    pCurrentLevel = aLevel;
                    // The pop leaves the parent copy on top. After entering A and its child B the
                    // stack holds A, B; closing B makes A current, so B's next sibling is appended
                    // to A.
                    pCurrentNode = popNode();
                    if (pCurrentNode == null)
                    {
                        pCurrentLevel = -1;
                    }

                    if (pTracer.traceLevelFilter(10))
                    {
                        cTraceBuffer = pTracer.popTraceBuffer();
                        cTraceBuffer.appendMethodName("doWhenTraverse");
                        cTraceBuffer.appendDescr("When", aWhen.toString());
                        cTraceBuffer.appendDescr("Level", aLevel);
                        cTraceBuffer.appendDescr("CurrentNodeName", pCurrentNode == null ? "" : pCurrentNode.getNodeName());
                        pTracer.trace(this, 10, cTraceBuffer);
                        pTracer.pushTraceBuffer(cTraceBuffer);
                    }
                }
                else if (aWhen == ITraverser.When.jy)
                {
                    // The copy carries only the source's owner document, type, name and value; its
                    // children arrive through later callbacks.
                    aNode = CLDomNodeFacotory.cloneNode(cLDomNode);
                    if (pCurrentNode != null)
                    {
                        pCurrentNode.appendChild(aNode);
                    }

                    pCurrentLevel = aLevel;
                    pCurrentNode = pushNode(aNode);
                    // Set once, from the first copy. A copy made after the stack has emptied is
                    // neither attached nor made root.
                    if (pRootNode == null)
                    {
                        pRootNode = pCurrentNode;
                    }

                    if (pTracer.traceLevelFilter(10))
                    {
                        cTraceBuffer2 = pTracer.popTraceBuffer();
                        cTraceBuffer2.appendMethodName("doWhenTraverse");
                        cTraceBuffer2.appendDescr("When", aWhen.toString());
                        cTraceBuffer2.appendDescr("Level", aLevel);
                        cTraceBuffer2.appendDescr("ClonedNodeName", aNode.getNodeName());
                        cTraceBuffer2.appendDescr("ParentNodeName", aNode.getParentNode() == null ? "" : aNode.getParentNode().getNodeName());
                        pTracer.trace(this, 10, cTraceBuffer2);
                        pTracer.pushTraceBuffer(cTraceBuffer2);
                    }
                }

                return 0 != 0;
            }
            catch (System.Exception ex)
            {
                // The mapped exception goes to setException, whose result becomes the return
                // value.
                return setException(ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None));
            }
        }
    }
}
