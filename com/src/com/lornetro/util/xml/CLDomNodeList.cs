/*
 * Ordered list of this library's DOM nodes, usable as a W3C NodeList through item and getLength
 * and directly through get, iterator and the add methods. It wraps a java.util.ArrayList, so
 * indexes are zero-based, duplicates and nulls are kept, and an index outside 0 to getLength minus
 * one throws IndexOutOfBoundsException. For tracing it describes itself only by its size.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util.xml
{
    [Implements(new[] { "org.w3c.dom.NodeList", "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    public class CLDomNodeList : java.lang.Object, org.w3c.dom.NodeList, IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
        internal const string LABEL_SIZE = "size";
        [Signature("Ljava/util/ArrayList<Lcom/lornetro/util/xml/CLDomNode;>;")]
        internal java.util.ArrayList pList;
        internal tracecli.ITracer pTracer;

        [LineNumberTable(new byte[] {
        159, 132, 162, 233, 54, 236, 75, 104
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CLDomNodeList(tracecli.ITracer aTracer)
        {
            pList = new java.util.ArrayList();
            pTracer = aTracer;
        }

        [LineNumberTable(new byte[] {
        159, 129, 66, 110
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void add(CLDomNode aNode)
        {
            pList.add(aNode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        159, 125, 98, 104, 137, 154
      })]
        internal virtual void addAll(CLDomNodeList aNodeList)
        {
            java.util.Iterator iterator = aNodeList.iterator();
            while (iterator.hasNext())
            {
                // Entries are appended in the other list's order; both lists then hold the same
                // node objects, not copies.
                pList.add((CLDomNode)iterator.next());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        159, 127, 66, 110
      })]
        [Signature("(Ljava/util/List<Lcom/lornetro/util/xml/CLDomNode;>;)V")]
        internal virtual void addAll(java.util.List aList)
        {
            // The element type is not checked here; get casts on read, so an entry that is not a
            // CLDomNode fails there with a ClassCastException.
            pList.addAll(aList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(130)]
        public virtual CLDomNode get(int index)
        {
            // Reads the backing list directly: after adding X and then Y, get(1) returns Y and
            // get(2) throws.
            return (CLDomNode)pList.get(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(114)]
        public virtual int getLengthOfDescr()
        {
            // Fixed capacity hint for the builder that toStringDescr creates; the builder grows if
            // the text is longer.
            return 64;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        159, 120, 130, 114
      })]
        public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, "size", getLength());
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
        159, 118, 130, 115
      })]
        public virtual tracecli.CTraceBuffer addDescrInTB(tracecli.CTraceBuffer aTB)
        {
            // Records the same single size entry as addDescrInSB, but into a trace buffer.
            aTB.appendDescr("size", getLength());
            return aTB;
        }

        [LineNumberTable(138)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string toStringDescr()
        {
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }

        [LineNumberTable(107)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLength()
        {
            return pList.size();
        }

        [Signature("()Ljava/util/Iterator<Lcom/lornetro/util/xml/CLDomNode;>;")]
                [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(83)]
        public virtual java.util.Iterator iterator()
        {
            return pList.iterator();
        }

        [LineNumberTable(122)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual org.w3c.dom.Node item(int index)
        {
            // Same element as get, typed as the W3C Node interface for NodeList callers.
            return (org.w3c.dom.Node)pList.get(index);
        }
    }
}
