/*
 * Downloads a file as a chain of protocol orders: a TPRM request fetches a file attribute, and its
 * value becomes the file size. A TOUF request is then built with mode "r", and SLBF requests are
 * repeated until the summed read lengths reach that size, when the sequence moves to SFER. An
 * empty file skips the reads and goes straight to order 9. runSequence builds the requests and
 * starts at TPRM. calcNextOrder picks each following order, doCurrentOrder sends and
 * doCurrentReply parses, and base-class handlers take every order not matched here. pLenRead
 * carries the running total from one SLBF reply to the next.
 */
namespace com.lornetro.x3.comm.client.sadfsq {
    using com.lornetro.tracecli;
    using com.lornetro.x3.comm.protocol;
    using com.lornetro.x3.comm.util;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using java.io;
    using java.lang;
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class CSequenceSadfsqFileGet : com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileInfos {
        
        /// <summary>
        /// Order code for the block read request; order2String maps it to LIB_SADFSQ_SLBF so traces
        /// show a label instead of the number.
        /// </summary>
        public const int ORDER_SADFSQ_SLBF = 320;
        
        internal const string LIB_SADFSQ_SLBF = "SADFSQ_SLBF";
        
        /// <summary>
        /// Running total of the lengths reported by completed SLBF requests, compared with the file
        /// size to decide when reading stops. Example: a size of 10000 read in blocks of 4096, 4096
        /// and 1808 gives totals 4096, 8192 and 10000, and only the third reaches the size.
        /// </summary>
        internal long pLenRead;
        
        // constructors
        [LineNumberTable(new byte[] {
                    159, 131, 130, 244, 45, 233, 86})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CSequenceSadfsqFileGet(ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner aActivityListner, int aBufferSize) : 
                base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, aActivityListner, aBufferSize) {
            this.pLenRead = 0;
            GC.KeepAlive(this);
        }
        
        // methods
        [LineNumberTable(new byte[] {
                    159, 89, 162, 233, 69, 137, 186, 111, 44, 166})]
        [ThrowsAttribute("com.lornetro.x3.comm.util.CCommException")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, com.lornetro.x3.comm.client.sadfsq.CSadFsqFile aSadFsqFile, string aDestFilePath) {
            // File and destination path are stored before any request is built. The TPRM request
            // takes its file from the TOUF request, so TOUF must be set first.
            this.setSadFsqFile(aSadFsqFile);
            this.setTempFilePath(aDestFilePath);
            this.setSadFsqRequestTOUF(new com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTOUF(this.pTracer, this, aSadFsqFile, "r"));
            // Info id 8 is passed as given; doCurrentReply later uses the value this request
            // returns as the file size.
            this.setSadFsqRequestTPRM(new com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTPRM(this.pTracer, this, this.getSadFsqRequestTOUF().getSadFsqFile(), 8));
            // The sequence starts at TPRM, not TOUF; calcNextOrder moves a completed TPRM on to
            // TOUF.
            return base.runSequence(connectionMode, aUSER, aPASSWD, com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileGet.ORDER_SADFSQ_TPRM, com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileGet.LIB_SADFSQ_TPRM);
        }
        
        [LineNumberTable(187)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestSLBF getCurrentSadFsqRequestSLBF() {
            // Valid only while the current request is an SLBF one, as in calcNextOrder right after
            // an SLBF order; any other request type makes the cast throw.
            return ((com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestSLBF)(object)base.getCurrentSadFsqRequest());
        }
        
        [LineNumberTable(new byte[] {
                    159, 93, 130, 144, 135})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string order2String(int aOrder) {
            if (aOrder == com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileGet.ORDER_SADFSQ_SLBF) {
                return com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileGet.LIB_SADFSQ_SLBF;
            }
            return base.order2String(aOrder);
        }
        
        [LineNumberTable(58)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string getActivityLib() {
            return java.lang.String.format("FileGet [%s]", new object[] {
                        this.getSadFsqFile().getFileNameExt()});
        }
        
        [LineNumberTable(new byte[] {
                    159, 125, 66, 127, 6})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int getPercent() {
            // Multiplying before dividing keeps integer precision: 2500 bytes of 10000 gives
            // 250000 / 10000 = 25. An unknown size of -1 yields the negated scaled count instead,
            // so 2500 bytes gives -250000. The Float round trip returns the same integer.
            int transfered = this.getTranferedSize() * 100;
            int fileSize = this.getFileSize();
            int percent;
            if (fileSize == -1) {
                percent = -transfered;
            } else {
                percent = transfered / fileSize;
            }
            Float value = new Float((float)percent);
            return value.intValue();
        }
        
        [LineNumberTable(new byte[] {
                    159, 123, 66, 105, 107,
                    105, 163, 159, 10, 135,
                    135, 122, 185, 114, 109,
                    109, 115, 115, 125, 111,
                    205, 163})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int calcNextOrder(int aCurrentOrder) {
            // A logical error goes to the base class, and an incomplete order is repeated, before
            // any of this class's transitions apply.
            if (this.hasLogicalError()) {
                return base.calcNextOrder(aCurrentOrder);
            }
            if (!this.isCurrentOrderComplete()) {
                return aCurrentOrder;
            }
            if (aCurrentOrder == ORDER_SADFSQ_TOUF) {
                return ORDER_SADFSQ_SLBF;
            }
            if (aCurrentOrder == ORDER_SADFSQ_SLBF) {
                // Only completed SLBF orders reach this point, so each request's length is added
                // exactly once.
                this.pLenRead += this.getCurrentSadFsqRequestSLBF().getReadLength();
                // Reading stops at SFER once the total reaches or passes the file size; otherwise
                // order 8 is returned.
                int nextOrder = (this.pLenRead >= this.getFileSize()) ? ORDER_SADFSQ_SFER : 8;
                // The level-1 trace records the size, the running total and the chosen order, then
                // returns the borrowed buffer to the tracer.
                if (this.pTracer.traceLevelFilter(1)) {
                    CTraceBuffer b = this.pTracer.popTraceBuffer();
                    b.appendMethodName("calcNextOrder");
                    b.appendDescr("FileSize", this.getFileSize());
                    b.appendDescr("LenRead", this.pLenRead);
                    b.appendDescr("NextOrder", new string[] {
                                this.order2String(nextOrder)});
                    this.pTracer.trace(this, 1, b);
                    this.pTracer.pushTraceBuffer(b);
                }
                return nextOrder;
            }
            // TPRM leads to TOUF, so the full path is TPRM, TOUF, SLBF repeated, then SFER.
            if (aCurrentOrder == ORDER_SADFSQ_TPRM) {
                return ORDER_SADFSQ_TOUF;
            }
            return base.calcNextOrder(aCurrentOrder);
        }
        
        [LineNumberTable(new byte[] {
                    159, 112, 66, 245, 70,
                    114, 52, 134, 131, 169})]
        [ThrowsAttribute("com.lornetro.x3.comm.util.CCommException")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void doCurrentOrder() {
            // Each new send builds a fresh SLBF request from the file number and buffer size; when
            // isNewOrderToSend is false, null is passed instead.
            if (this.getOrderToSend() == ORDER_SADFSQ_SLBF) {
                this.sendSadFsqRequest(this.isNewOrderToSend() ? new com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestSLBF(this.pTracer, this, this.getNumFile(), this.getBufferSize()) : null);
            } else {
                base.doCurrentOrder();
            }
        }
        
        [LineNumberTable(new byte[] {
                    159, 106, 98, 255, 7,
                    69, 137, 172, 173, 105,
                    110, 141, 122, 44, 198,
                    166, 210, 163, 171})]
        [ThrowsAttribute("com.lornetro.x3.comm.util.CCommException")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment) {
            int orderToSend = this.getOrderToSend();
            if (orderToSend == ORDER_SADFSQ_SLBF) {
                // SLBF replies go to the generic reader; the read length is collected afterwards
                // in calcNextOrder.
                return base.readReplySadFsqRequest(aSegment);
            }
            if (orderToSend == ORDER_SADFSQ_TPRM) {
                // The parent handler reads the TPRM reply and stores the file info once the
                // request is complete.
                int replyOrder = base.doCurrentReply(aSegment);
                if (replyOrder == ORDER_SADFSQ_TOUF) {
                    // When the reply leads to TOUF, the stored info becomes the file size.
                    this.setFileSize(this.getFileInfo());
                    // An empty file needs no TOUF or SLBF. An empty destination file is created
                    // when the reply has a temp file, its result is logged as a message, and the
                    // order switches to 9.
                    if (this.isEmptyFile()) {
                        if (this.getSadfsqReply().hasTempFile()) {
                            bool status = this.getSadfsqReply().newEmptyFile();
                            this.getSadfsqReply().getMessages().addMessageTechnic(java.lang.String.format("      Empty file created [%b]", new object[] {
                                            java.lang.Boolean.valueOf(status)}));
                        }
                        replyOrder = 9;
                    } else {
                        // For a non-empty file, the reply's binary value is given the file size
                        // before any SLBF reply arrives.
                        this.getSadfsqReply().initValueBin(this.getFileSize());
                    }
                }
                return replyOrder;
            }
            return base.doCurrentReply(aSegment);
        }
    }
}
