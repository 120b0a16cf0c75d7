/*
 * Reads activity logs stored as '|'-separated text and turns each line back into a LogRecord.
 * newRequester builds a CActivityFileHandler for the file pattern and count, gives it a
 * CActivityFormaterBasic, and wraps it in this requester with the handler marked closable. The two
 * overrides supply the format-specific steps to CActivityRequesterStd: readPreviousLine splits the
 * log text on '\n', and parseOneRecord splits one line on '|'.
 */
using com.lornetro.tracecli;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.logging;

namespace com.lornetro.util.logging {
	[SourceFile("CActivityRequesterBasic.java")]
	[Implements(new string[] { "com.lornetro.util.logging.IActivityRequester" })]
	public class CActivityRequesterBasic : CActivityRequesterStd {
		public static void ni() {
		}

		[LineNumberTable(new byte[] { 34, 87, 130, 105, 108, 106, 104 })]
		[Throws(new string[] { "java.lang.Exception" })]
		public static IActivityRequester newRequester(ITracer aTracer, string aRequesterName, string aFilePathPattern, int aFileCount) {
			CActivityFileHandler cActivityFileHandler = new CActivityFileHandler(aFilePathPattern, aFileCount);
			cActivityFileHandler.setFormatter(new CActivityFormaterBasic());
			CActivityRequesterBasic cActivityRequesterBasic = new CActivityRequesterBasic(aTracer, aRequesterName, cActivityFileHandler);
			cActivityRequesterBasic.setFileHandlerClosable(true);
			return cActivityRequesterBasic;
		}

		[LineNumberTable(new byte[] { 34, 81, 162, 108 })]
		internal CActivityRequesterBasic(ITracer aTracer, string aId, CActivityFileHandler aFileHandler) : base(aTracer, aId, aFileHandler) {
		}

		[LineNumberTable(97)]
		private CActivityRecordPart getNextRecordPartBasic(string aLineText, int aOffset) {
			return getNextRecordPart(aLineText, aOffset, '|');
		}

		[LineNumberTable(37)]
		[Throws(new string[] { "java.lang.Exception" })]
		public static IActivityRequester newRequester(string aRequesterName, string aFilePathPattern, int aFileCount) {
			return newRequester(CTracerNull.getInstance(), aRequesterName, aFilePathPattern, aFileCount);
		}

		// Six parts are read in turn, each starting at the previous part's getPosNextColumn. The
		// first part gives the time in milliseconds, the fifth the level name and the sixth the
		// source method. Everything from the sixth part's next-column position to the end of the
		// line becomes the message, so the message may itself contain '|'. The second to fourth
		// parts are read only to move the position forward.
		[LineNumberTable(new byte[] { 34, 75, 130, 136, 106, 111, 111, 112, 113, 145, 144, 143, 140, 115, 143 })]
		protected internal override CActivityRequestRecord parseOneRecord(CActivityLine aActivityLine) {
			string text = aActivityLine.getText();
			CActivityRecordPart nextRecordPartBasic = getNextRecordPartBasic(text, 0);
			CActivityRecordPart nextRecordPartBasic2 = getNextRecordPartBasic(text, nextRecordPartBasic.getPosNextColumn());
			CActivityRecordPart nextRecordPartBasic3 = getNextRecordPartBasic(text, nextRecordPartBasic2.getPosNextColumn());
			CActivityRecordPart nextRecordPartBasic4 = getNextRecordPartBasic(text, nextRecordPartBasic3.getPosNextColumn());
			CActivityRecordPart nextRecordPartBasic5 = getNextRecordPartBasic(text, nextRecordPartBasic4.getPosNextColumn());
			CActivityRecordPart nextRecordPartBasic6 = getNextRecordPartBasic(text, nextRecordPartBasic5.getPosNextColumn());
			string msg = String.instancehelper_substring(text, nextRecordPartBasic6.getPosNextColumn());
			Level aLevel = CActivityUtils.levelToLevel(nextRecordPartBasic5.getValue());
			// Only the level, message, millis and source method are set; every other LogRecord
			// field keeps its default.
			LogRecord logRecord = new LogRecord(aLevel, msg);
			// A first part that is not a number makes Long.parseLong throw NumberFormatException.
			logRecord.setMillis(Long.parseLong(nextRecordPartBasic.getValue()));
			logRecord.setSourceMethodName(nextRecordPartBasic6.getValue());
			return new CActivityRequestRecord(logRecord);
		}

		// Sets '\n' as the line separator for the shared readPreviousLine.
		[LineNumberTable(88)]
		[Throws(new string[] { "java.lang.Exception" })]
		protected internal override CActivityLine readPreviousLine(string aLogText, int aFromIndex) {
			return readPreviousLine(aLogText, aFromIndex, '\n');
		}

		[HideFromJava]
		static CActivityRequesterBasic() {
			CActivityRequesterStd.nl();
		}

		// Casts its argument to CActivityLine, so any other CObject throws InvalidCastException.
		[HideFromJava]
		[NameSig("parseOneRecord", "(Lcom.lornetro.util.logging.CActivityLine;)Lcom.lornetro.util.logging.CActivityRequestRecord;")]
		protected internal CActivityRequestRecord parseOneRecord(CObject a) {
			return parseOneRecord((CActivityLine)a);
		}

		[HideFromJava]
		[NameSig("readPreviousLine", "(Ljava.lang.String;I)Lcom.lornetro.util.logging.CActivityLine;")]
		protected internal CObject vg(string a, int b) {
			return readPreviousLine(a, b);
		}
	}
}
