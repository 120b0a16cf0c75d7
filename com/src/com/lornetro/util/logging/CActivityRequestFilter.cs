/*
 * Holds optional criteria for picking activity log records: a time window, a minimum level, a
 * method name and a maximum record count. Each criterion starts unset, marked by -1 or null, and
 * the matching has* method reports whether it was set. The static factories build a filter by
 * calling only the setters they need. The internal isLevelOK, isMethodOK and isTimeOK checks let
 * an unset criterion pass, so a filter with nothing set accepts every record. The addDescr methods
 * write each criterion with its has* flag into a string or trace buffer.
 */
using com.lornetro.tracecli;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util.logging;

namespace com.lornetro.util.logging {
	[SourceFile("CActivityRequestFilter.java")]
	[Implements(new string[] { "com.lornetro.tracecli.ITracable" })]
	public class CActivityRequestFilter : CObject {
		private const string LABEL_LEVEL = "Level";

		private const string LABEL_METHOD = "Method";

		private const string LABEL_NBMAX = "NbMax";

		private const string LABEL_TIMESTART = "TimeStart";

		private const string LABEL_TIMESTOP = "TimeStop";

		private Level pLevel;

		private string pMethod;

		private int pNbMaxLogRecord;

		private long pTimeStart;

		private long pTimeStop;

		public static void nf() {
		}

		// Private, so filters are made only through the static factories, and every criterion
		// begins at its unset marker.
		[LineNumberTable(116)]
		private CActivityRequestFilter() : base(buildObjectId(ClassLiteral<CActivityRequestFilter>.Value)) {
			pLevel = null;
			pMethod = null;
			// -1 means no count limit; hasNbMaxLogRecord is true for any value from 0 up, so
			// setNbMax(0) counts as set.
			pNbMaxLogRecord = -1;
			// Time bounds also use -1 for unset; any value from 0 up counts as a bound, including
			// a start of 0.
			pTimeStart = -1L;
			pTimeStop = -1L;
		}

		[LineNumberTable(71)]
		public virtual void setTimeStart(long aTimeStart) {
			pTimeStart = aTimeStart;
		}

		[LineNumberTable(69)]
		public virtual void setTimeStop(long aTimeStop) {
			pTimeStop = aTimeStop;
		}

		// The name is mapped to a Level by CActivityUtils.levelToLevel; if that gives null,
		// hasLevel treats the level as unset.
		[LineNumberTable(87)]
		public virtual void setLevel(string aLevelName) {
			pLevel = CActivityUtils.levelToLevel(aLevelName);
		}

		[LineNumberTable(75)]
		public virtual void setMethod(string aMethod) {
			pMethod = aMethod;
		}

		[LineNumberTable(73)]
		public virtual void setNbMax(int aNbMaxLogRecord) {
			pNbMaxLogRecord = aNbMaxLogRecord;
		}

		[LineNumberTable(206)]
		public virtual bool hasTimeStart() {
			return pTimeStart > -1L;
		}

		[LineNumberTable(214)]
		public virtual bool hasTimeStop() {
			return pTimeStop > -1L;
		}

		// Level.OFF also counts as no level criterion, so a filter built with OFF accepts records
		// of any level.
		[LineNumberTable(182)]
		public virtual bool hasLevel() {
			return pLevel != null && !((object)pLevel == Level.OFF);
		}

		[LineNumberTable(142)]
		public virtual string getLevelName() {
			return (pLevel != null) ? pLevel.getName() : null;
		}

		[LineNumberTable(190)]
		public virtual bool hasMethod() {
			return ((pMethod != null) ? 1 : 0) != 0;
		}

		[LineNumberTable(198)]
		public virtual bool hasNbMaxLogRecord() {
			return pNbMaxLogRecord > -1;
		}

		[LineNumberTable(134)]
		public virtual Level getLevel() {
			return pLevel;
		}

		[LineNumberTable(150)]
		public virtual string getMethod() {
			return pMethod;
		}

		[LineNumberTable(166)]
		public virtual long getTimeStart() {
			return pTimeStart;
		}

		[LineNumberTable(174)]
		public virtual long getTimeStop() {
			return pTimeStop;
		}

		// Passing -1 for a time or the count, or null for the method, leaves that criterion unset.
		[LineNumberTable(new byte[] { 34, 102, 104, 104, 104, 104, 105 })]
		public static CActivityRequestFilter newFilter(long aTimeStart, long aTimeStop, string aLevel, string aMethod, int aNbMaxLogRecord) {
			CActivityRequestFilter cActivityRequestFilter = new CActivityRequestFilter();
			cActivityRequestFilter.setTimeStart(aTimeStart);
			cActivityRequestFilter.setTimeStop(aTimeStop);
			cActivityRequestFilter.setLevel(aLevel);
			cActivityRequestFilter.setMethod(aMethod);
			cActivityRequestFilter.setNbMax(aNbMaxLogRecord);
			return cActivityRequestFilter;
		}

		// Only the count is set; time, level and method stay unset, so every record passes the
		// checks.
		[LineNumberTable(new byte[] { 34, 97, 104 })]
		public static CActivityRequestFilter newFilter(int aMax) {
			CActivityRequestFilter cActivityRequestFilter = new CActivityRequestFilter();
			cActivityRequestFilter.setNbMax(aMax);
			return cActivityRequestFilter;
		}

		[LineNumberTable(new byte[] { 34, 95, 104, 104 })]
		public static CActivityRequestFilter newLevelFilter(string aLevelName, int aMax) {
			CActivityRequestFilter cActivityRequestFilter = new CActivityRequestFilter();
			cActivityRequestFilter.setLevel(aLevelName);
			cActivityRequestFilter.setNbMax(aMax);
			return cActivityRequestFilter;
		}

		[LineNumberTable(new byte[] { 34, 92, 104, 104 })]
		public static CActivityRequestFilter newMethodFilter(string aMethodName, int aMax) {
			CActivityRequestFilter cActivityRequestFilter = new CActivityRequestFilter();
			cActivityRequestFilter.setMethod(aMethodName);
			cActivityRequestFilter.setNbMax(aMax);
			return cActivityRequestFilter;
		}

		// The base description comes first, then the five criteria in a fixed order: start, stop,
		// level, method, count. Each value is passed together with its has* flag.
		[LineNumberTable(new byte[] { 34, 84, 104, 104, 104, 104, 104, 104, 104, 105 })]
		public override StringBuilder addDescrInSB(StringBuilder aSB) {
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "TimeStart", hasTimeStart(), pTimeStart);
			CStringFacilities.addInStringDescr(aSB, LABEL_TIMESTOP, hasTimeStop(), pTimeStop);
			CStringFacilities.addInStringDescr(aSB, "Level", hasLevel(), getLevelName());
			CStringFacilities.addInStringDescr(aSB, "Method", hasMethod(), pMethod);
			CStringFacilities.addInStringDescr(aSB, "NbMax", hasNbMaxLogRecord(), pNbMaxLogRecord);
			return aSB;
		}

		// Same order and flags as addDescrInSB, written to a trace buffer.
		[LineNumberTable(new byte[] { 34, 74, 104, 104, 104, 104, 104, 104, 104 })]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			base.addDescrInTB(aTB);
			aTB.appendDescr("TimeStart", hasTimeStart(), pTimeStart);
			aTB.appendDescr(LABEL_TIMESTOP, hasTimeStop(), pTimeStop);
			aTB.appendDescr("Level", hasLevel(), getLevelName());
			aTB.appendDescr("Method", hasMethod(), pMethod);
			aTB.appendDescr("NbMax", hasNbMaxLogRecord(), pNbMaxLogRecord);
			return aTB;
		}

		[LineNumberTable(158)]
		public virtual int getNbMaxLogRecord() {
			return pNbMaxLogRecord;
		}

		// Passes when the record's level intValue is at least the filter's. For example, a WARNING
		// (900) filter accepts SEVERE (1000) and rejects INFO (800).
		[LineNumberTable(231)]
		internal virtual bool isLevelOK(Level aLevel) {
			return !hasLevel() || getLevel().intValue() <= aLevel.intValue();
		}

		// Method names are compared ignoring case, so a filter of "run" matches "Run".
		[LineNumberTable(240)]
		internal virtual bool isMethodOK(string aMethod) {
			return !hasMethod() || String.instancehelper_equalsIgnoreCase(getMethod(), aMethod);
		}

		// Both bounds are inclusive and each unset bound is skipped. With start 100 and stop 200,
		// the timestamps 100 and 200 pass, while 99 and 201 do not.
		[LineNumberTable(new byte[] { 36, 255, 1, 255, 1, 110 })]
		internal virtual bool isTimeOK(long aTimeStamp) {
			bool afterStart = !hasTimeStart() || aTimeStamp >= getTimeStart();
			bool beforeStop = !hasTimeStop() || aTimeStamp <= getTimeStop();
			return afterStart && beforeStop;
		}

		// True only when a start bound is set and the timestamp is earlier than it; the stop bound
		// plays no part here.
		[LineNumberTable(new byte[] { 34, 113, 104, 104, 104, 104, 133 })]
		internal virtual bool isOutOfTime(long aTimeStamp) {
			return hasTimeStart() && aTimeStamp < getTimeStart();
		}

		[HideFromJava]
		static CActivityRequestFilter() {
			CObject.hv();
		}
	}
}
