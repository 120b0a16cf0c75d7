/*
 * Builds a text dump of a node tree during a traversal, one line per node on the in-phase, and
 * ends it with the short description of any exception the traversal recorded. CLDomDocument.dump
 * creates it with the document's tracer, passes it to traverseNode, then reads getDump.
 */
namespace com.lornetro.util.xml
{
    using System;
    using global::com.lornetro.tracecli;
    using global::com.lornetro.util;
    using global::java.lang;

    internal class CLDomDocumentDumper : CTraverser, global::com.lornetro.util.ITraverser
    {
        /// <summary>
        /// Starts with room for 4096 characters and grows as needed.
        /// </summary>
        internal java.lang.StringBuilder pSB;
        internal com.lornetro.tracecli.ITracer pTracer;

        internal CLDomDocumentDumper(com.lornetro.tracecli.ITracer aTracer)
        {
            this.pSB = new java.lang.StringBuilder(4096);
            this.pTracer = aTracer;
        }

        internal virtual string getDump()
        {
            if (hasException())
            {
                // A recorded exception goes on a new line after whatever was dumped before the
                // failure.
                this.pSB.append('\n').append(getExceptionMiniDescr());
            }
            return this.pSB.toString();
        }

        public override bool doWhenTraverse(object aValue, int aIdx, com.lornetro.util.ITraverser.When aWhen)
        {
            if (aWhen == com.lornetro.util.ITraverser.When.@in)
            {
                // Each visited node starts its own line, so the dump begins with a newline.
                this.pSB.append('\n');
                if (aValue is com.lornetro.util.xml.CLDomNode)
                {
                    ((com.lornetro.util.xml.CLDomNode)aValue).addDescrInSB(this.pSB);
                }
                else
                {
                    com.lornetro.util.CStringFacilities.addInStringDescr(this.pSB, @"Class", java.lang.Object.instancehelper_getClass(aValue));
                }
                // At trace level 9 the current text length and the node are also traced, through a
                // buffer popped from the tracer and pushed back after use.
                if (this.pTracer.traceLevelFilter(9))
                {
                    com.lornetro.tracecli.CTraceBuffer buf;
                    buf = this.pTracer.popTraceBuffer();
                    buf.appendMethodName(@"doWhenTraverse");
                    buf.appendDescr(@"PB.size", this.pSB.length());
                    if (aValue is com.lornetro.util.xml.CLDomNode)
                    {
                        ((com.lornetro.util.xml.CLDomNode)aValue).addDescrInTB(buf);
                    }
                    else
                    {
                        buf.appendDescr(@"Class", java.lang.Object.instancehelper_getClass(aValue));
                    }
                    this.pTracer.trace((global::System.Object)this, 9, buf);
                    this.pTracer.pushTraceBuffer(buf);
                }
            }
            // Always false, which CLDomDocument.traverseNode treats as a request to visit the
            // document's children.
            return false;
        }
    }
}
