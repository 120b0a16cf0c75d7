/*
 * Holds the state for reading one kind of segment on a connection: the segment kind, the expected
 * complete size, and a segment factory chosen from the kind. The constructor stores the tracer,
 * kind and size, then calls initFactory, which tests the kind's predicates in a fixed order and
 * assigns a factory on every path. Only after that does it describe itself into a trace buffer
 * when debug tracing is on, because the description includes the factory. addDescrInTB and
 * addDescrInSB write the same three labelled values to a trace buffer or a StringBuilder, and
 * toStringDescr builds its string from the StringBuilder form.
 */
namespace com.lornetro.x3.comm.protocol
{
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
        "com.lornetro.util.IDescriber", 
        "com.lornetro.tracecli.ITraceDescriber"}
    )]
    public class CConnSegReader : global::java.lang.Object
        , global::com.lornetro.util.IDescriber
        , global::com.lornetro.tracecli.ITraceDescriber
    {//com.lornetro.x3.comm.protocol.CConnSegReader

        // Labels written before each value by both description methods.
        internal const string LIB_KIND = "Kind";
        internal const string LIB_FACTORY = "Factory";
        internal const string LIB_SIZE = "CompleteSize";

        // Expected complete size passed to the constructor; getCompleteSize returns it unchanged.
        internal int pCompleteSize;
        // Assigned by initFactory on every path, so it is non-null once the constructor returns;
        // both description methods call toString on it.
        private global::com.lornetro.x3.comm.protocol.CSegmentFactory pSegmentFactory;
        private global::com.lornetro.x3.comm.protocol.ESegmentKind pSegmentKind;
        // Passed to whichever factory initFactory creates and used for the constructor's debug
        // trace; CConnSegReaderStack passes the shared null tracer here for readers it creates
        // untraced.
        private global::com.lornetro.tracecli.ITracer pTracer;

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)76)]
        internal virtual int getCompleteSize()
        {
            return pCompleteSize;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)108)]
        internal virtual global::com.lornetro.x3.comm.protocol.ESegmentKind getSegmentKind()
        {
            return pSegmentKind;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)84)]
        internal virtual string getKindOfReadSeg()
        {
            // Delegates to the segment kind, so the result depends only on pSegmentKind.
            return getSegmentKind().getKindOfReadSeg();
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)100)]
        internal virtual global::com.lornetro.x3.comm.protocol.ISegmentFactory getSegmentFactory()
        {
            // Exposes the factory through the ISegmentFactory type, although the field is typed
            // CSegmentFactory.
            return pSegmentFactory;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 113, 66, 110, 124, 110, 124, 110, 124, 110,
            124, 110, 124, 110, 121, 110, 121, 110, 153, 151
        })]
        private void initFactory()
        {
            // The tests run in this order and the first true one picks the factory, so a kind for
            // which several predicates hold gets the earliest match, for example node before
            // binary.
            if (pSegmentKind.isSegmentNode())
            {
                this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentNodeFactory(pTracer);
            }
            else
            {
                if (pSegmentKind.isSegmentBinary())
                {
                    this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentBinaryFactory(pTracer);
                }
                else
                {
                    if (pSegmentKind.isSegmentAction())
                    {
                        this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentActionFactory(pTracer);
                    }
                    else
                    {
                        if (pSegmentKind.isSegmentLaunch())
                        {
                            this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentLaunchFactory(pTracer);
                        }
                        else
                        {
                            if (pSegmentKind.isSegmentLine())
                            {
                                this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentLineFactory(pTracer);
                            }
                            else
                            {
                                if (pSegmentKind.isSegmentReplyByte())
                                {
                                    this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentReplyBinByteFactory(pTracer);
                                }
                                else
                                {
                                    if (pSegmentKind.isSegmentReplyShort())
                                    {
                                        this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentReplyBinShortFactory(pTracer);
                                    }
                                    else
                                    {
                                        if (pSegmentKind.isSegmentReplyProperties())
                                        {
                                            this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentReplyPropertiesFactory(pTracer);
                                        }
                                        else
                                        {
                                            // A kind for which all eight tests are false gets the
                                            // flow factory, so the field is never left unassigned.
                                            this.pSegmentFactory = new global::com.lornetro.x3.comm.protocol.CSegmentFlowFactory(pTracer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 126, 98, 127, 2, 115, 127, 2
        })]
        public virtual global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
        {
            // Appends kind, size and factory in that order; the caller's buffer is filled in place
            // and also returned so calls can be chained.
            aTB.appendDescr(global::com.lornetro.x3.comm.protocol.CConnSegReader.LIB_KIND, new string[]
            {
                pSegmentKind.toString()
            }
            );
            aTB.appendDescr(global::com.lornetro.x3.comm.protocol.CConnSegReader.LIB_SIZE, pCompleteSize);
            aTB.appendDescr(global::com.lornetro.x3.comm.protocol.CConnSegReader.LIB_FACTORY, new string[]
            {
                pSegmentFactory.toString()
            }
            );
            return aTB;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)93)]
        public virtual int getLengthOfDescr()
        {
            // Used only as the initial capacity in toStringDescr; the StringBuilder grows past 64
            // characters when the description is longer.
            return 64;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 129, 66, 119, 114, 119
        })]
        public virtual global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
        {
            // Same three labels in the same order as addDescrInTB, so trace lines and
            // toStringDescr output list the same fields.
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, global::com.lornetro.x3.comm.protocol.CConnSegReader.LIB_KIND, pSegmentKind.toString());
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, global::com.lornetro.x3.comm.protocol.CConnSegReader.LIB_SIZE, pCompleteSize);
            global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, global::com.lornetro.x3.comm.protocol.CConnSegReader.LIB_FACTORY, pSegmentFactory.toString());
            return aSB;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 135, 98, 233, 50, 232, 79, 104, 104, 136,
            135, 137, 109, 104, 105, 112, 143
        })]
        internal CConnSegReader(global::com.lornetro.tracecli.ITracer aTracer, global::com.lornetro.x3.comm.protocol.ESegmentKind aSegmentKind, int aCompleteSize)
        {
            pCompleteSize = -1;
            pTracer = aTracer;
            // Kind and tracer must be stored before initFactory, which reads both to choose and
            // build the factory.
            pSegmentKind = aSegmentKind;
            pCompleteSize = aCompleteSize;
            this.initFactory();
            // The description reads pSegmentFactory, so this trace has to come after initFactory
            // or the factory's toString would run on null.
            if (aTracer.isTraceDebugOn())
            {
                // The buffer taken from the tracer is handed back with pushTraceBuffer once the
                // trace call has used it.
                global::com.lornetro.tracecli.CTraceBuffer tracebuffer = pTracer.popTraceBuffer();
                tracebuffer.appendConstructorName();
                this.addDescrInTB(tracebuffer);
                pTracer.trace(this, 9, tracebuffer);
                pTracer.pushTraceBuffer(tracebuffer);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute((ushort)143)]
        public virtual string toStringDescr()
        {
            return addDescrInSB(new global::java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
    }
}
