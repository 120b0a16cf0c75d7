/*
 * Writes a node tree to a Writer as a traverser visits it, with each node emitting its own part of
 * the output in the configured format. The jy callback writes a node's start and traces it at
 * level 10, ka writes its intermediate part, and jz writes its end. The method returns true once
 * the end of the start node has been written and false for every other callback. A CException
 * raised while writing is passed to setException.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util.xml
{
    [SourceFile("CLDomNode.java")]
    [Implements(new[] { "com.lornetro.util.ITraverser" })]
    internal class CLDomNodeSerialiser : CTraverser, ITraverser
    {
        internal CLDomOutputFormat pOutputFormat;
        // Node the output began at; reaching its end callback is what makes doWhenTraverse return
        // true.
        internal CLDomNode pStartNode;
        internal ITracer pTracer;
        internal java.io.Writer pWriter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        158, 9, 98, 105, 104, 104, 105, 104
      })]
        internal CLDomNodeSerialiser(ITracer aTracer, CLDomNode aStartNode, java.io.Writer aWriter, CLDomOutputFormat aOutputFormat)
        {
            pTracer = aTracer;
            pWriter = aWriter;
            pOutputFormat = aOutputFormat;
            pStartNode = aStartNode;
        }
        [LineNumberTable(new byte[] {
        158, 5, 66, 140, 152, 147, 109, 109, 110, 112,
        109, 131, 137, 154, 137, 248, 69, 138, 197, 154,
        163
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen)
        {
            CTraceBuffer cTraceBuffer;
            try
            {
                if (aWhen == ITraverser.When.jy)
                {
                    ((CLDomNode)aValue).serializeStart(pWriter, pOutputFormat);
                    if (pTracer.traceLevelFilter(10))
                    {
                        cTraceBuffer = pTracer.popTraceBuffer();
                        cTraceBuffer.appendMethodName("doWhenTraverse");
                        ((CLDomNode)aValue).addDescrInTB(cTraceBuffer);
                        pTracer.trace(this, 10, cTraceBuffer);
                        pTracer.pushTraceBuffer(cTraceBuffer);
                    }
                }
                else
                {
                    if (aWhen == ITraverser.When.ka)
                    {
                        ((CLDomNode)aValue).serializeIntermediate(pWriter, pOutputFormat);
                    }
                    else
                    {
                        if (aWhen == ITraverser.When.jz)
                        {
                            ((CLDomNode)aValue).serializeEnd(pWriter, pOutputFormat);
                            // Compared by reference, so only that very node object qualifies, not
                            // an equal copy.
                            if (pStartNode == aValue)
                            {
                                return true;
                            }
                        }
                    }
                }

                // Nodes inside the tree also end up here, so closing one of them returns false.
                return 0 != 0;
            }
            catch (CException ex)
            {
                // Only CException is caught here; any other exception leaves the method.
                return setException(ByteCodeHelper.MapException<CException>(ex, ByteCodeHelper.MapFlags.NoRemapping));
            }
        }
    }
}
