/*
 * Keeps the ordered list of records returned by an activity request, which callers can iterate and
 * count. The internal addLogRecord appends records in the order they arrive, and iterator walks
 * them in that same order. The constructor creates the list, so hasRecords is true from the start
 * and size gives the real count, including 0.
 */
using com.lornetro.tracecli;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.logging;
using JavaIterator = java.util.Iterator;

namespace com.lornetro.util.logging {
	[SourceFile("CActivityRequestRecords.java")]
	[Implements(new string[] { "com.lornetro.tracecli.ITracable", "java.lang.Iterable" })]
	public class CActivityRequestRecords : CObject {
		private const string LABEL_SIZE = "size";

		[Signature("Ljava/util/List<Lcom/lornetro/util/logging/CActivityRequestRecord;>;")]
		private java.util.List pLogRecords;

		public static void nh() {
		}

		[LineNumberTable(74)]
		[Signature("()Ljava/util/Iterator<Lcom/lornetro/util/logging/CActivityRequestRecord;>;")]
		public virtual JavaIterator iterator() {
			// Returns the ArrayList's own iterator, so removing through it changes the stored
			// records.
			return pLogRecords.iterator();
		}

		[LineNumberTable(82)]
		public virtual int size() {
			// -1 stands for a missing list, which keeps it apart from 0 for an empty one.
			return hasRecords() ? pLogRecords.size() : (-1);
		}

		[LineNumberTable(66)]
		public virtual bool hasRecords() {
			return ((pLogRecords != null) ? 1 : 0) != 0;
		}

		[LineNumberTable(new byte[] { 34, 101, 98, 243, 57, 236, 72 })]
		internal CActivityRequestRecords() : base(buildObjectId(ClassLiteral<CActivityRequestRecords>.Value)) {
			pLogRecords = new java.util.ArrayList();
		}

		// Only the record count goes into the description, not the records themselves.
		[LineNumberTable(new byte[] { 34, 99, 98, 105, 114 })]
		public override StringBuilder addDescrInSB(StringBuilder aSB) {
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "size", size());
			return aSB;
		}

		[LineNumberTable(new byte[] { 34, 94, 66, 105, 115 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			base.addDescrInTB(aTB);
			aTB.appendDescr("size", size());
			return aTB;
		}

		[LineNumberTable(new byte[] { 34, 90, 130, 110 })]
		internal virtual void addLogRecord(CActivityRequestRecord aLogRecord) {
			pLogRecords.add((object)aLogRecord);
		}

		[HideFromJava]
		static CActivityRequestRecords() {
			CObject.hv();
		}
	}
}
