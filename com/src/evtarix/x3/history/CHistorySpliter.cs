/*
 * Reads a history text file, strips line breaks and squeezes its whitespace, parses the result as
 * XML and finds the "delivries" element, which it clones into a new document when that element is
 * not already the root. Each "delivry" element becomes a CHistoryDelivery under the target
 * directory. A delivery whose patch can compute an id is saved together with its "correction" and
 * "evolution" elements as CHistoryWork objects; any other delivery is only counted as rejected.
 * split() runs the sequence: it wipes and recreates the target directory, resets the counters,
 * reads, splits and writes the document back under the history file's name. The counters are
 * shared instance state, reported by the describer methods and the debug traces.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using IKVM.Attributes;
using org.w3c.dom;

namespace evtarix.x3.history
{
    [Implements(new string[]
    {
        "com.lornetro.util.IDescriber",
        "com.lornetro.tracecli.ITraceDescriber"
    })]
    public class CHistorySpliter : CHistoryObject, com.lornetro.util.IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
        // Source file; read whole by readHistoryFile, and its name is reused for the document
        // written into the target directory.
        private CXFileText pHistory;
        // Character counts: raw length as read, length after whitespace cleanup, and length of the
        // XML written.
        private int pReadSize;
        private int pWroteSize;
        private int pCleanedSize;
        // Counters accumulated during one split run and zeroed by razMeters.
        private int pNbCorrections;
        private int pNbProcessedDeliveries;
        private int pNbRejectedDeliveries;
        private int pNbEvolutions;
        private int pNbRemovedNodes;
        // Output directory; it is removed and recreated at the start of each split, so earlier
        // content there is lost.
        private CXFileDir pTargetDir;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 128, 66, 106, 104, 104
        })]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        public CHistorySpliter(ITracer aTracer, CXFileDir aTarget, CXFileText aHistory) : base(aTracer)
        {
            // Only stores the references; no file is touched until split or cleanTargetDir runs.
            this.pHistory = aHistory;
            this.pTargetDir = aTarget;
        }

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 116, 66, 109, 109
        })]
        public virtual int cleanTargetDir()
        {
            // Returns whatever count remove() reports. The hierarchy is recreated right away so
            // later saves have a directory to write into.
            int result = this.pTargetDir.remove();
            this.pTargetDir.createHierarchy();
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159, 93, 98, 104, 135, 136, 136, 146, 136
        })]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CXDomUtils split()
        {
            // The order matters: the directory is emptied and the counters zeroed before reading,
            // and the write comes last so the output and pWroteSize follow the processing of the
            // deliveries. getElementsByTagName finds "delivry" elements at any depth under the
            // root, not only its direct children.
            this.cleanTargetDir();
            this.razMeters();
            CXDomUtils globals = this.readDelivriesDom();
            Element rootElmt = globals.getRootElmt();
            this.splitDeliveries(rootElmt.getElementsByTagName("delivry"));
            this.writeCleanedDeviveriesDom(globals);
            return globals;
        }

        [LineNumberTable(333)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toStringDescr()
        {
            // getLengthOfDescr only sets the builder's starting capacity; addDescrInSB fills it.
            return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
        }

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
            159, 101, 130, 141, 173, 191, 21, 172, 101, 134,
            127, 25, 201, 159, 25, 141
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readHistoryFile()
        {
            // pReadSize is taken before any cleanup, so it counts the removed line feeds as well.
            string content = this.pHistory.readAll();
            this.pReadSize = content.Length;
            content = content.Replace("\n", "");
            // Tabs become spaces first, so they count toward the space runs handled below.
            content = content.Replace('\t', ' ');
            // Runs are replaced from 10 spaces down to 3 and replaced with nothing, not with one
            // space, so words on either side are joined. Example: a run of 13 loses 10, and the
            // leftover 3 go at spaceCount 3, giving 0; a run of 11 leaves 1 space; "a   b" becomes
            // "ab".
            for (int spaceCount = 10; spaceCount > 2; spaceCount--)
            {
                content = content.Replace(CStringFacilities.buildStringFromChar(' ', spaceCount), "");
            }
            // After the loop no run is longer than 2, so this turns each remaining pair into one
            // space: "a  b" becomes "a b".
            int lg = 2;
            content = content.Replace(CStringFacilities.buildStringFromChar(' ', lg), " ");
            this.pCleanedSize = content.Length;
            return content;
        }

        [LineNumberTable(new byte[]
        {
            159, 111, 98, 104, 104, 104, 104, 104, 104, 104,
            104
        })]
        public virtual void razMeters()
        {
            // Resets all eight counters but leaves the file and directory references alone, so one
            // instance can run split again.
            this.pReadSize = 0;
            this.pCleanedSize = 0;
            this.pWroteSize = 0;
            this.pNbProcessedDeliveries = 0;
            this.pNbRejectedDeliveries = 0;
            this.pNbRemovedNodes = 0;
            this.pNbCorrections = 0;
            this.pNbEvolutions = 0;
        }

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
            159, 107, 98, 146, 136, 115, 131, 146, 167, 138,
            137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CXDomUtils readDelivriesDom()
        {
            CXDomUtils.iw();
            CXDomUtils domUtils = new CXDomUtils(this.readHistoryFile());
            Element rootElmt = domUtils.getRootElmt();
            // When the parsed root is already "delivries", the parsed document is returned as it
            // is.
            if (rootElmt.getNodeName().Equals("delivries"))
            {
                return domUtils;
            }
            // Otherwise the first descendant named "delivries" is deep-cloned into a new empty
            // document and set as its root, so whatever lay outside it is dropped.
            rootElmt = CXDomUtils.getFirstDescElmtByTag(domUtils.getRootElmt(), "delivries");
            CXDomUtils deliveriesDom = new CXDomUtils();
            rootElmt = CXDomUtils.cloneElement(deliveriesDom, rootElmt, true);
            deliveriesDom.setRootElmt(rootElmt);
            return deliveriesDom;
        }

        [LineNumberTable(new byte[]
        {
            159, 82, 162, 110, 136, 168, 99, 197, 142, 148,
            137, 167, 110, 105
        })]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void splitDeliveries(NodeList aDeliveriesList)
        {
            if (this.getTracer().isTraceDebugOn())
            {
                this.traceSplitDeliveries(aDeliveriesList);
            }
            // The list length is read once. Each item is cast to Element, which holds because
            // getElementsByTagName returns only elements.
            int length = aDeliveriesList.getLength();
            for (int i = 0; i < length; i++)
            {
                Element aDeliveryElmt = (Element)aDeliveriesList.item(i);
                // Each delivery is built against the shared target directory, and splitDelivery
                // then decides whether to save it or count it as rejected.
                CHistoryDelivery aHistoryDelivery = CHistoryDelivery.newDelivery(this.getTracer(), this.pTargetDir, aDeliveryElmt);
                this.splitDelivery(aHistoryDelivery, aDeliveryElmt);
            }
            if (this.getTracer().isTraceDebugOn())
            {
                this.traceMeters();
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 88, 98, 142, 141, 157, 106
        })]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void writeCleanedDeviveriesDom(CXDomUtils aDomUtils)
        {
            string xml = this.toXmlIndented(aDomUtils.getRootElmt());
            this.pWroteSize = xml.Length;
            CXFileUtf8.je();
            CXFileUtf8 utf8File = new CXFileUtf8(this.pTargetDir, this.pHistory.getName());
            utf8File.writeAll(xml);
        }

        [LineNumberTable(233)]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string toXmlIndented(Element aElmt)
        {
            return CDomFacilities.toXml(aElmt);
        }

        [LineNumberTable(new byte[]
        {
            159, 53, 98, 109, 109, 115, 112, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceSplitDeliveries(NodeList aDeliveriesList)
        {
            CTraceBuffer aTB = this.getTracer().popTraceBuffer();
            aTB.appendMethodName("splitDeliveries");
            aTB.appendDescr("Nb Deliveries to process", aDeliveriesList.getLength());
            this.getTracer().trace(this, 9, aTB);
            this.getTracer().pushTraceBuffer(aTB);
        }

        [LineNumberTable(new byte[]
        {
            159, 74, 98, 110, 168, 179, 100, 177, 143, 148,
            104, 141, 155, 187, 110, 107
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        private void splitDelivery(CHistoryDelivery aHistoryDelivery, Element aDeliveryElmt)
        {
            if (this.getTracer().isTraceDebugOn())
            {
                this.traceSplitDelivery(aHistoryDelivery);
            }
            // A delivery whose patch cannot compute an id is only counted. Nothing is saved for
            // it, its works are not split, and its removed nodes are not added.
            bool rejected = !aHistoryDelivery.getPatch().couldCalcId();
            if (rejected)
            {
                this.pNbRejectedDeliveries++;
            }
            else
            {
                this.pNbProcessedDeliveries++;
                this.pNbRemovedNodes += aHistoryDelivery.getNbRemovedNodes();
                // The delivery's own directory is created before splitWorks builds its
                // CHistoryWork objects on that directory.
                aHistoryDelivery.save();
                aHistoryDelivery.getDeliveryTargetDir().createHierarchy();
                // Corrections and evolutions are counted by the number of matching elements, so
                // one delivery with 2 corrections and 1 evolution adds 2 and 1.
                this.pNbCorrections += this.splitWorks(aHistoryDelivery, aDeliveryElmt, "correction");
                this.pNbEvolutions += this.splitWorks(aHistoryDelivery, aDeliveryElmt, "evolution");
            }
            if (this.getTracer().isTraceDebugOn())
            {
                this.traceSplitDelivery(aHistoryDelivery, rejected);
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 57, 98, 109, 109, 115, 115, 115, 115, 115,
            112, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceMeters()
        {
            // Same pattern as the other trace methods: borrow a buffer from the tracer, fill it,
            // trace it at level 9, and hand it back with pushTraceBuffer. It is labelled
            // "splitDeliveries" because it runs at the end of that loop.
            CTraceBuffer aTB = this.getTracer().popTraceBuffer();
            aTB.appendMethodName("splitDeliveries");
            aTB.appendDescr("NbProcessedDeliveries", this.pNbProcessedDeliveries);
            aTB.appendDescr("NbRejectedDeliveries", this.pNbRejectedDeliveries);
            aTB.appendDescr("NbRemovedNodes", this.pNbRemovedNodes);
            aTB.appendDescr("NbCorrections", this.pNbCorrections);
            aTB.appendDescr("NbEvolutions", this.pNbEvolutions);
            this.getTracer().trace(this, 9, aTB);
            this.getTracer().pushTraceBuffer(aTB);
        }

        [LineNumberTable(new byte[]
        {
            159, 47, 162, 109, 109, 109, 105, 112, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceSplitDelivery(CHistoryDelivery aHistoryDelivery)
        {
            // Runs before the delivery is processed and appends the delivery's own description
            // through its ITraceDescriber side.
            CTraceBuffer cTraceBuffer = this.getTracer().popTraceBuffer();
            cTraceBuffer.appendMethodName("splitDelivery");
            cTraceBuffer.append("End");
            cTraceBuffer.appendDescr((ITraceDescriber)aHistoryDelivery);
            this.getTracer().trace(this, 9, cTraceBuffer);
            this.getTracer().pushTraceBuffer(cTraceBuffer);
        }

        [Throws(new string[]
        {
            "java.lang.Exception"
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 65, 98, 105, 136, 99, 133, 159, 0, 148,
            136, 135
        })]
        private int splitWorks(CHistoryDelivery aHistoryDelivery, Element aDeliveryElmt, string aNodeName)
        {
            // Matches elements with the tag at any depth under the delivery. Each match is saved,
            // and its removed-node count goes straight into pNbRemovedNodes. The return value is
            // the match count, which is 0 when there are none.
            NodeList workElmts = aDeliveryElmt.getElementsByTagName(aNodeName);
            int length = workElmts.getLength();
            for (int i = 0; i < length; i++)
            {
                Element aWorkElmt = (Element)workElmts.item(i);
                CHistoryWork cHistoryWork = CHistoryWork.newWork(this.getTracer(), aHistoryDelivery.getDeliveryTargetDir(), aWorkElmt);
                this.pNbRemovedNodes += cHistoryWork.getNbRemovedNodes();
                cHistoryWork.save();
            }
            return length;
        }

        [LineNumberTable(new byte[]
        {
            159, 50, 97, 67, 109, 109, 110, 124, 115, 112,
            111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traceSplitDelivery(CHistoryDelivery aHistoryDelivery, bool aRejected)
        {
            // Runs after processing and records the rejected flag with the delivery's id and
            // number.
            CTraceBuffer cTraceBuffer = this.getTracer().popTraceBuffer();
            cTraceBuffer.appendMethodName("splitDelivery");
            cTraceBuffer.appendDescr("Rejected", aRejected);
            cTraceBuffer.appendDescr("id", new string[]
            {
                aHistoryDelivery.getId()
            });
            cTraceBuffer.appendDescr("num", aHistoryDelivery.getNum());
            this.getTracer().trace(this, 9, cTraceBuffer);
            this.getTracer().pushTraceBuffer(cTraceBuffer);
        }

        [LineNumberTable(116)]
        public override int getLengthOfDescr()
        {
            // A starting capacity for the StringBuilder in toStringDescr, not a limit, because the
            // builder grows as needed.
            return 512;
        }

        [LineNumberTable(new byte[]
        {
            159, 125, 66, 114, 114, 114, 114, 114, 114, 114,
            114
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            // Writes the eight counters in a fixed order; addDescrInTB uses the same labels in the
            // same order for trace output.
            CStringFacilities.addInStringDescr(aSB, "ReadSize", this.pReadSize);
            CStringFacilities.addInStringDescr(aSB, "CleanedSize", this.pCleanedSize);
            CStringFacilities.addInStringDescr(aSB, "WroteSize", this.pWroteSize);
            CStringFacilities.addInStringDescr(aSB, "NbProcessedDeliveries", this.pNbProcessedDeliveries);
            CStringFacilities.addInStringDescr(aSB, "NbRejectedDeliveries", this.pNbRejectedDeliveries);
            CStringFacilities.addInStringDescr(aSB, "NbRemovedNodes", this.pNbRemovedNodes);
            CStringFacilities.addInStringDescr(aSB, "NbCorrections", this.pNbCorrections);
            CStringFacilities.addInStringDescr(aSB, "NbEvolutions", this.pNbEvolutions);
            return aSB;
        }

        [LineNumberTable(new byte[]
        {
            159, 121, 162, 115, 115, 115, 115, 115, 115, 115,
            115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            // Mirrors addDescrInSB field for field, so string and trace descriptions stay aligned.
            aTB.appendDescr("ReadSize", this.pReadSize);
            aTB.appendDescr("CleanedSize", this.pCleanedSize);
            aTB.appendDescr("WroteSize", this.pWroteSize);
            aTB.appendDescr("NbProcessedDeliveries", this.pNbProcessedDeliveries);
            aTB.appendDescr("NbRejectedDeliveries", this.pNbRejectedDeliveries);
            aTB.appendDescr("NbRemovedNodes", this.pNbRemovedNodes);
            aTB.appendDescr("NbCorrections", this.pNbCorrections);
            aTB.appendDescr("NbEvolutions", this.pNbEvolutions);
            return aTB;
        }
    }
}
