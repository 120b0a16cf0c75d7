/*
 * Asks the server for one integer describing a file, using a single TPRM request, and keeps the
 * result. runSequence stores the file, builds the request with the caller's info id and starts the
 * sequence at TPRM. doCurrentOrder sends that request, doCurrentReply reads the reply and records
 * the info once the request is complete, and calcNextOrder moves a completed TPRM to order 9.
 * Other orders go to the base handlers. Subclasses reuse the TPRM step by replacing the request
 * and read the result through getFileInfo.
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
    
    
    public class CSequenceSadfsqFileInfos : com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFile {
        
        /// <summary>
        /// Order code for the file-information request; order2String maps it to LIB_SADFSQ_TPRM for
        /// traces.
        /// </summary>
        public const int ORDER_SADFSQ_TPRM = 330;
        
        public const string LIB_SADFSQ_TPRM = "SADFSQ_TPRM";
        
        /// <summary>
        /// Request sent for the TPRM order; runSequence or a subclass must set it before the
        /// sequence runs.
        /// </summary>
        private com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTPRM pSadFsqRequestTPRM;
        
        /// <summary>
        /// Holds -1 until a complete TPRM reply stores its info; getFileInfo returns it unchanged,
        /// so callers see -1 if no complete reply has arrived.
        /// </summary>
        private int pFileInfo;
        
        // constructors
        [LineNumberTable(new byte[] {
                    159, 131, 162, 116})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CSequenceSadfsqFileInfos(ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout) : 
                this(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner.NO_LISTNER, -1) {
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The shorter constructor delegates here with NO_LISTNER and a buffer size of -1.
        /// </summary>
        [LineNumberTable(new byte[] {
                    159, 123, 130, 244, 19,
                    232, 110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CSequenceSadfsqFileInfos(ITracer aTracer, com.lornetro.x3.comm.util.ICommClient aCommClient, com.lornetro.x3.comm.protocol.ISegmentSender aSegmentSender, long aTimeoutSequence, long aTimeout, com.lornetro.x3.comm.client.sadfsq.ISadfsqActivityListner aActivityListner, int aBufferSize) : 
                base(aTracer, aCommClient, aSegmentSender, aTimeoutSequence, aTimeout, aActivityListner, aBufferSize) {
            this.pFileInfo = -1;
            GC.KeepAlive(this);
        }
        
        // methods
        [LineNumberTable(new byte[] {
                    159, 98, 162, 137, 183})]
        [ThrowsAttribute("com.lornetro.x3.comm.util.CCommException")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual com.lornetro.x3.comm.util.CCommReply runSequence(com.lornetro.x3.comm.util.CCommConfig.SECURITY_MODE connectionMode, string aUSER, string aPASSWD, com.lornetro.x3.comm.client.sadfsq.CSadFsqFile aSadFsqFile, int aInfoId, com.lornetro.x3.comm.client.sadfsq.CSadfsqReply wReply) {
            this.setSadFsqFile(aSadFsqFile);
            // Here the info id comes from the caller, and wReply is passed through to the base
            // runSequence.
            this.setSadFsqRequestTPRM(new com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTPRM(this.pTracer, this, aSadFsqFile, aInfoId));
            return base.runSequence(connectionMode, aUSER, aPASSWD, com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileInfos.ORDER_SADFSQ_TPRM, wReply);
        }
        
        [LineNumberTable(new byte[] {
                    159, 95, 98, 136, 144,
                    109, 109, 115, 112, 175})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setFileInfo(int aFileInfo) {
            this.pFileInfo = aFileInfo;
            // The new value is traced only when level 9 is enabled.
            if (this.pTracer.traceLevelFilter(9)) {
                CTraceBuffer b = this.pTracer.popTraceBuffer();
                b.appendMethodName("setFileInfo");
                b.appendDescr("FileInfo", this.pFileInfo);
                this.pTracer.trace(this, 9, b);
                this.pTracer.pushTraceBuffer(b);
            }
        }
        
        [LineNumberTable(new byte[] {
                    159, 91, 66, 104})]
        protected internal virtual void setSadFsqRequestTPRM(com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTPRM aSadFsqRequestTPRM) {
            // Subclasses replace the request through this setter; doCurrentOrder sends whichever
            // request is stored.
            this.pSadFsqRequestTPRM = aSadFsqRequestTPRM;
        }
        
        [LineNumberTable(55)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override string getActivityLib() {
            return java.lang.String.format("FileInfo [%s]", new object[] {
                        this.getSadFsqFile().getCanonicalPath()});
        }
        
        [LineNumberTable(63)]
        internal override int getPercent() {
            // Reports 100 whatever the state of the request.
            return 100;
        }
        
        [LineNumberTable(new byte[] {
                    159, 121, 130, 137, 139,
                    137, 227, 69, 176, 132})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override int calcNextOrder(int aCurrentOrder) {
            // Error and incomplete cases are handled before the TPRM transition, in the same order
            // the download subclass uses.
            if (this.hasLogicalError()) {
                return base.calcNextOrder(aCurrentOrder);
            }
            if (!this.isCurrentOrderComplete()) {
                return aCurrentOrder;
            }
            if (aCurrentOrder == ORDER_SADFSQ_TPRM) {
                // A completed TPRM ends this sequence's own orders with order 9.
                return 9;
            }
            return base.calcNextOrder(aCurrentOrder);
        }
        
        [LineNumberTable(new byte[] {
                    159, 115, 98, 213, 120,
                    131, 169})]
        [ThrowsAttribute("com.lornetro.x3.comm.util.CCommException")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void doCurrentOrder() {
            if (this.getOrderToSend() == ORDER_SADFSQ_TPRM) {
                // The stored request is sent only when the order is new; otherwise null is passed.
                this.sendSadFsqRequest(this.isNewOrderToSend() ? this.pSadFsqRequestTPRM : null);
            } else {
                base.doCurrentOrder();
            }
        }
        
        [LineNumberTable(new byte[] {
                    159, 111, 66, 181, 105,
                    110, 114, 131})]
        [ThrowsAttribute("com.lornetro.x3.comm.util.CCommException")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int doCurrentReply(com.lornetro.x3.comm.protocol.CSegment aSegment) {
            if (this.getOrderToSend() == ORDER_SADFSQ_TPRM) {
                int orderNext = base.readReplySadFsqRequest(aSegment);
                // The info is taken only once the request is complete, so a partial reply leaves
                // pFileInfo unchanged while the next order is still returned.
                if (this.pSadFsqRequestTPRM.isComplete()) {
                    this.setFileInfo(this.pSadFsqRequestTPRM.getInfo());
                }
                return orderNext;
            }
            return base.doCurrentReply(aSegment);
        }
        
        [LineNumberTable(138)]
        protected internal virtual int getFileInfo() {
            return this.pFileInfo;
        }
        
        [LineNumberTable(143)]
        protected internal virtual com.lornetro.x3.comm.client.sadfsq.CSadFsqRequestTPRM getSadFsqRequestTPRM() {
            return this.pSadFsqRequestTPRM;
        }
        
        [LineNumberTable(150)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override CSequenceSadfsqFile.Kind getKindOf() {
            // Identifies this sequence as FILEINFOS; the download subclass does not override this,
            // so it reports the same kind.
            return CSequenceSadfsqFile.Kind.FILEINFOS;
        }
        
        [LineNumberTable(new byte[] {
                    159, 104, 162, 176, 135})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override string order2String(int aOrder) {
            // Maps 330 to its label; any other code goes up the class chain.
            if (aOrder == com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileInfos.ORDER_SADFSQ_TPRM) {
                return com.lornetro.x3.comm.client.sadfsq.CSequenceSadfsqFileInfos.LIB_SADFSQ_TPRM;
            }
            return base.order2String(aOrder);
        }
    }
}
