/*
 * Holds the connection and session settings for a CPoolEntries pool, parsed by the base from an
 * XML string and tagged with an id and the pool's tracer. The constructor takes its session weight
 * from a CPoolEntriesConfig. getOneCopy produces further contexts through clone, which builds an
 * instance with the private constructor and copies the settings one by one.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.lornetro.util;
using com.lornetro.util.logging.jul;
using com.lornetro.tracecli;
using java.lang;

namespace com.lornetro.x3.comm.client.lornetro.pool {
	public class CPoolEntriesContext : CLornetroContext {

		internal const string LABEL_ID = "Id";
		/// <summary>
		/// Identifier written under the Id label in trace and string descriptions.
		/// </summary>
		internal string pId;
		internal CPoolEntries pPoolEntries;
		internal ITracer pTracer;

		[LineNumberTableAttribute(163), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CPoolEntriesContext getOneCopy() {
			// The cast holds because clone always builds a CPoolEntriesContext.
			return (CPoolEntriesContext) this.clone();
		}

		[LineNumberTableAttribute(new byte[] {159, 126, 130, 234, 72, 104, 114, 200, 206, 112, 109, 104, 105, 112, 205, 127, 3}), MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"com.lornetro.util.CException"})]
		internal CPoolEntriesContext(CPoolEntries aPoolEntries, string aId, string aXmlFlux, CPoolEntriesConfig aEntriesConfig)
			: base(aXmlFlux) {

			this.pPoolEntries = aPoolEntries;
			// The tracer is taken from the pool entries, so aPoolEntries must not be null.
			this.pTracer = this.pPoolEntries.getTracer();
			this.pId = aId;

			// The session weight comes from the pool configuration, which sets it through
			// setSessionWeight.
			base.setX3SessionWeight(aEntriesConfig.getSessionWeight());
			if (this.pTracer.traceLevelFilter(9)) {
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				this.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Also logs an info entry through the JUL logger, with the string description.
			CXJulLogger.logInfo(this, "<init>", "instanciated. %s", new object[] {
				this.toStringDescr()
			});
		}

		[LineNumberTableAttribute(new byte[] {159, 112, 130, 124, 105}), MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			aTB.appendDescr(CPoolEntriesContext.LABEL_ID, new string[] {
				this.pId
			});
			base.addDescrInTB(aTB);
			return aTB;
		}

		/// <summary>
		/// Used only by clone, which fills in the settings afterwards.
		/// </summary>
		[LineNumberTableAttribute(new byte[] {159, 128, 66, 105}), MethodImpl(MethodImplOptions.NoInlining)]
		private CPoolEntriesContext() {
		}

		[LineNumberTableAttribute(new byte[] {159, 109, 130, 135, 109, 141, 109, 141, 141, 109, 141, 109, 109, 109, 141, 141}), MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone() {
			// clone does not assign pId, pPoolEntries or pTracer. On a copy they stay null, so
			// hasPoolEntries returns false.
			CPoolEntriesContext cPoolEntriesContext = new CPoolEntriesContext();
			cPoolEntriesContext.setOSPassword(this.getOSPassword());
			cPoolEntriesContext.setOSUserId(this.getOSUserId());
			cPoolEntriesContext.setPassword(this.getPassword());
			cPoolEntriesContext.setUserId(this.getUserId());
			cPoolEntriesContext.setLanguage(this.getLanguage());
			cPoolEntriesContext.setServerHostname(this.getServerHostname());
			cPoolEntriesContext.setServerPort(this.getServerPort());
			cPoolEntriesContext.setX3Date(this.getX3Date());
			cPoolEntriesContext.setX3Folder(this.getX3Folder());
			cPoolEntriesContext.setX3Profil(this.getX3Profil());
			cPoolEntriesContext.setX3RuntimeTraceOptions(this.getX3RuntimeTraceOptions());
			cPoolEntriesContext.setX3SessionWeight(this.getX3SessionWeight());
			return cPoolEntriesContext;
		}

		[LineNumberTableAttribute(new byte[] {159, 116, 98, 146, 106}), MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB) {
			// The Id comes first, followed by the base description, called with a null second
			// argument.
			CStringFacilities.addInStringDescr(aSB, CPoolEntriesContext.LABEL_ID, this.pId);
			base.addDescrInSB(aSB, null);
			return aSB;
		}

		[LineNumberTableAttribute(172)]
		internal virtual CPoolEntries getPoolEntries() {
			return this.pPoolEntries;
		}

		[LineNumberTableAttribute(180)]
		internal virtual bool hasPoolEntries() {
			return (this.pPoolEntries == null) ? false : true;
		}
	}
}
