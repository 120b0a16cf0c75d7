/*
 * Carries the outcome of an activity request: the CReply status plus a CActivityRequestRecords
 * collection that is filled through addLogRecord. Both constructors create an empty collection, so
 * getLogRecords, hasRecords and size never meet a null collection, even on the exception path. The
 * description joins CReply's full description with the record count.
 */
using com.lornetro.tracecli;
using com.lornetro.util.reply;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.lornetro.util.logging {
	[SourceFile("CActivityRequestReply.java")]
	[Implements(new string[] { "com.lornetro.tracecli.ITracable" })]
	public class CActivityRequestReply : CReply {
		private CActivityRequestRecords pLogRecords;

		[LineNumberTable(101)]
		public override string toStringDescr() {
			// The 256 from getLengthOfDescr is only the starting capacity of the StringBuilder; a
			// longer description still grows the buffer.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		[LineNumberTable(71)]
		public virtual CActivityRequestRecords getLogRecords() {
			return pLogRecords;
		}

		[LineNumberTable(94)]
		public virtual int getLengthOfDescr() {
			return 256;
		}

		[LineNumberTable(new byte[] { 34, 103, 162, 105, 110 })]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB) {
			base.addDescrFullInSB(aSB);
			pLogRecords.addDescrInSB(aSB);
			return aSB;
		}

		[LineNumberTable(new byte[] { 34, 87, 130, 234, 57, 236, 72 })]
		internal CActivityRequestReply() : base(1) {
			pLogRecords = new CActivityRequestRecords();
		}

		[LineNumberTable(new byte[] { 34, 85, 130, 234, 49, 236, 80 })]
		internal CActivityRequestReply(global::System.Exception e) : base(e) {
			pLogRecords = new CActivityRequestRecords();
		}

		[LineNumberTable(new byte[] { 34, 96, 130, 105, 110 })]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			base.addDescrFullInTB(aTB);
			pLogRecords.addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTable(new byte[] { 34, 104, 66, 111 })]
		internal virtual void addLogRecord(CActivityRequestRecord aLogRecord) {
			// Delegates to the collection, which appends the record at the end.
			pLogRecords.addLogRecord(aLogRecord);
		}

		[LineNumberTable(78)]
		public virtual bool hasRecords() {
			return getLogRecords().hasRecords();
		}

		[LineNumberTable(86)]
		public virtual int size() {
			return getLogRecords().size();
		}
	}
}
