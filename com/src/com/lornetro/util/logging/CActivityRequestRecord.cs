/*
 * Wraps one java.util.logging LogRecord as a traceable item in the result of an activity request.
 * The record is set once by the internal constructor and returned as is by getLogRecord. Its
 * description carries only the record's level name.
 */
using com.lornetro.tracecli;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.logging;

namespace com.lornetro.util.logging {
	[SourceFile("CActivityRequestRecord.java")]
	[Implements(new string[] { "com.lornetro.tracecli.ITracable" })]
	public class CActivityRequestRecord : CObject {
		private const string LABEL_LEVEL = "level";

		private LogRecord pLogRecord;

		public static void ng() {
		}

		[LineNumberTable(new byte[] { 34, 103, 98, 115, 104 })]
		internal CActivityRequestRecord(LogRecord aLogRecord) : base(buildObjectId(ClassLiteral<CActivityRequestRecord>.Value)) {
			pLogRecord = aLogRecord;
		}

		// No base description is added here; only the record's level name is written under the
		// "level" label.
		[LineNumberTable(new byte[] { 34, 101, 130, 124 })]
		public override StringBuilder addDescrInSB(StringBuilder aSB) {
			CStringFacilities.addInStringDescr(aSB, "level", pLogRecord.getLevel().getName());
			return aSB;
		}

		[LineNumberTable(new byte[] { 34, 96, 66, 127, 7 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			aTB.appendDescr("level", new string[1] { pLogRecord.getLevel().getName() });
			return aTB;
		}

		[LineNumberTable(56)]
		public virtual LogRecord getLogRecord() {
			return pLogRecord;
		}

		[HideFromJava]
		static CActivityRequestRecord() {
			CObject.hv();
		}
	}
}
