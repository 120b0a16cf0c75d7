/*
 * Builds the settings for a CPoolEntries pool. The constructor first applies built-in defaults,
 * then copies a fixed set of keys from a supplied CConfigBase over them, then hands the resulting
 * protocol version to the base class. Getters such as the retry count, retry delay and unused time
 * read back from this merged parameter store. The path getters join the install app root with
 * relative directory parameters through java.io.File. When the tracer allows level 9, each stage
 * is written to a trace buffer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.lornetro.x3.comm.util;
using com.lornetro.tracecli;
using java.lang;
using java.io;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool {
	[System.Serializable]
	public class CPoolEntriesConfig : CLornetroConfig {

		internal const string DIR_POOL = "POOL";
		internal const string DIR_SERVERSLOGS = "server.logs";
		internal const string DIR_WAWSVCSERVER = "server.pool";
		/// <summary>
		/// Fallbacks that getNbTryOpen and getRetryDelayOpen pass when the matching parameter is
		/// not set.
		/// </summary>
		public const int MAX_TRY_TO_OPEN = 5;
		public const int MIN_DELAY_TRY_TO_OPEN = 30000;
		internal const string INSTALL_APPROOT = "install.approot";
		/// <summary>
		/// Labels that name fields and methods in trace output.
		/// </summary>
		internal const string LABEL_ID = "Id";
		internal const string LIB_CONFIGSIZE = "configSize";
		internal const string LIB_EXISTS = "ExistsInPoolConf";
		internal const string LIB_ID = "id";
		internal const string LIB_METHOD_INITDEFAULTCONF = "initDefaultPoolEntriesConfig";
		internal const string LIB_METHOD_INITENTRIESCONF = "initPoolEntriesConfig";
		internal const string LIB_METHOD_INITONEPARAM = "initOneParam";
		internal const string LIB_NBPARAMSCONSOLE = "NbParamsFormConsole";
		/// <summary>
		/// Parameter keys that initPoolEntriesConfig copies from the supplied pool configuration.
		/// </summary>
		internal const string PARAM_MAX_UNUSE_TIME = "entry.max.unuse.time";
		internal const string OPEN_NBTRY = "open.entry.nb.try";
		internal const string CLIENT_PROTOCOL_VERSIO0N = "client.protocol.version";
		internal const string OPEN_RETRY_DELAY = "open.entries.retry.delay";
		internal const string ENTRIES_LOG_ABSOLUTEPATH = "entries.log.absolutepath";
		private const long serialVersionUID = 3256445789579588918L;
		/// <summary>
		/// Identifier written under the Id label in trace and string descriptions.
		/// </summary>
		internal string pId;
		/// <summary>
		/// Owning pool entries; hasPoolEntries reports whether it is null.
		/// </summary>
		protected internal CPoolEntries pPoolEntries;

		/// <summary>
		/// The base receives the pool's own tracer only when that tracer's trace buffer is on, and
		/// the CTracerNull instance otherwise, so aPoolEntries must not be null. Parameters are
		/// loaded before the protocol version is read because getProtocolVersion depends on the
		/// client.protocol.version value copied in by initPoolEntriesConfig.
		/// </summary>
		[LineNumberTableAttribute(new byte[] {159, 117, 162, 127, 4, 104, 200, 136, 127, 12, 223, 0, 227, 61, 130, 167, 144, 109, 104, 105, 112, 173}), MethodImpl(MethodImplOptions.NoInlining)]
		public CPoolEntriesConfig(CPoolEntries aPoolEntries, string aId, com.lornetro.util.CConfigBase aPoolConfig)
			: base(aPoolEntries.getTracer().isTraceBufferOn() ? aPoolEntries.getTracer() : CTracerNull.getInstance()) {
			
			this.pPoolEntries = aPoolEntries;
			this.pId = aId;
			initPoolEntriesConfig(aPoolConfig);

			// A CCommException from setting the protocol number is printed and then swallowed, so
			// construction still completes with the rest of the configuration in place.
			try {
				this.pTracer.trace("set protocol version pool " + this.getProtocolVersion());
				base.setConfigProtocolNum(this.getProtocolVersion());
			} catch (CCommException cCommException) {
				java.lang.Throwable.instancehelper_printStackTrace(cCommException);
			}

			// Level-9 trace of the finished object, using addDescrInTB for its Id and base
			// details.
			if (this.pTracer.traceLevelFilter(9)) {
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				this.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTableAttribute(259), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long getPoolSequenceTimeOut() {
			return this.getLongParam(TIMEOUT_SEQUENCE_KEY);
		}

		/// <summary>
		/// Defaults come first, so that any key missing from aPoolConfig keeps its default value
		/// instead of being left unset.
		/// </summary>
		[LineNumberTableAttribute(new byte[] {159, 48, 98, 135, 110, 142, 136, 110, 110, 110, 174, 110, 110, 174, 174, 174, 110, 110, 110, 110, 110, 110, 110, 206, 243, 70, 110, 142, 238, 69, 144, 109, 109, 115, 110, 112, 175}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initPoolEntriesConfig(com.lornetro.util.CConfigBase aPoolConfig) {
			this.initDefaultPoolEntriesConfig();
			// A null configuration gives -1 and an empty one gives 0, so the trace can tell the
			// two cases apart.
			int nbParams = (aPoolConfig == null) ? - 1 :aPoolConfig.size();

			// This key is attempted even for a null or empty configuration, because initOneParam
			// checks for null itself.
			this.initOneParam(aPoolConfig, "all.host.installtoolspath");

			// The remaining keys are copied only when the configuration holds at least one entry.
			if (nbParams > 0) {
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.TIMEOUT_SEQUENCE_KEY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.TIMEOUT_REPLY_KEY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.INSTALL_VERSION_KEY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.INSTALL_WEBVERSION_KEY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.INSTALL_VERSNUM_KEY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.INSTALL_PATCH_KEY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.INSTALL_APPROOT);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.ENTRIES_LOG_ABSOLUTEPATH);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.PARAM_MAX_UNUSE_TIME);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.DIR_SERVERSLOGS);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.DIR_WAWSVCSERVER);
				this.initOneParam(aPoolConfig, "all.host.webserver.keypairpath");
				this.initOneParam(aPoolConfig, "all.host.webserver.passphrase");
				this.initOneParam(aPoolConfig, "all.host.webserver.publickey");
				this.initOneParam(aPoolConfig, "all.host.webserver.privatekey");
				this.initOneParam(aPoolConfig, "all.host.localhost");
				this.initOneParam(aPoolConfig, "all.web.webserveralias");
				// The home path is derived here, after INSTALL_APPROOT has been copied, because
				// buildHomePath reads it. For example, an app root of /opt/app gives
				// /opt/app/POOL.
				base.setParam(CPoolEntriesConfig.CLIENT_HOME_PATH, this.buildHomePath());
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.OPEN_NBTRY);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.CLIENT_PROTOCOL_VERSIO0N);
				this.initOneParam(aPoolConfig, CPoolEntriesConfig.OPEN_RETRY_DELAY);
			}

			// The trace records the merged size next to the incoming count, showing how many
			// parameters came from defaults.
			if (this.pTracer.traceLevelFilter(9)) {
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("initPoolEntriesConfig");
				cTraceBuffer.appendDescr("configSize", this.size());
				cTraceBuffer.appendDescr("NbParamsFormConsole", nbParams);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTableAttribute(new byte[] {159, 82, 66, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getProtocolVersion() {

			// 150068 is passed to strToInt as its fallback value for this parameter.
			string versionParam = this.getParam(CPoolEntriesConfig.CLIENT_PROTOCOL_VERSIO0N);
			return com.lornetro.util.CXStringUtils.strToInt(versionParam, 150068);
		}

		[LineNumberTableAttribute(new byte[] {159, 104, 98, 124, 105}), MethodImpl(MethodImplOptions.NoInlining)]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
			// The Id is appended first and the base class descriptions follow it.
			aTB.appendDescr(CPoolEntriesConfig.LABEL_ID, new string[] {
				this.pId
			});
			base.addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTableAttribute(217), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getInstallAppRoot() {
			return this.getStrParam(CPoolEntriesConfig.INSTALL_APPROOT);
		}

		[LineNumberTableAttribute(new byte[] {159, 101, 162, 147}), MethodImpl(MethodImplOptions.NoInlining)]
		private string buildAppPath(string aSubPath) {
			// Resolves aSubPath against the install app root. For example, a root of /opt/app and
			// "logs" give /opt/app/logs as an absolute path.
			File file = new File(this.getInstallAppRoot(), aSubPath);
			return file.getAbsolutePath();
		}

		[LineNumberTableAttribute(new byte[] {159, 94, 98, 137}), MethodImpl(MethodImplOptions.NoInlining)]
		private string buildPath(File aPath, string aSubPath) {
			File file = new File(aPath, aSubPath);
			return file.getAbsolutePath();
		}

		[LineNumberTableAttribute(278), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getServersLogsPath() {
			// The server.logs value is taken relative to the install app root.
			return this.buildAppPath(this.getStrParam(CPoolEntriesConfig.DIR_SERVERSLOGS));
		}

		[LineNumberTableAttribute(207), MethodImpl(MethodImplOptions.NoInlining)]
		private string buildPath(string aPath, string aSubPath) {
			// Wraps aPath in a File and delegates to the File overload.
			return this.buildPath(new File(aPath), aSubPath);
		}

		[LineNumberTableAttribute(new byte[] {159, 31, 98, 111}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void setSessionWeight() {
			// Fixed weight of 21. The method is protected and virtual, so a subclass can set
			// another value; it is called from initDefaultPoolEntriesConfig.
			base.setParam(CPoolEntriesConfig.SESSION_WEIGHT_KEY, 21);
		}

		[LineNumberTableAttribute(new byte[] {159, 66, 130, 135, 146, 111, 114, 114, 114, 146, 114, 114, 135, 110, 109, 109, 115, 112, 143}), MethodImpl(MethodImplOptions.NoInlining)]
		private void initDefaultPoolEntriesConfig() {
			// The base defaults are applied first, then these overrides. INSTALL_VERSNUM_KEY and
			// INSTALL_PATCH_KEY can later be replaced by initPoolEntriesConfig, which copies those
			// keys.
			this.initDefaultConfig();
			base.setProperty(CPoolEntriesConfig.WITH_NODE_COUNTER, "off");
			base.setParam(CPoolEntriesConfig.DATE_FORMAT_KEY, 11);
			base.setParam(CPoolEntriesConfig.DATE_PIVOT_KEY, 1950);
			base.setParam(CPoolEntriesConfig.HOUR_SYMBOL_MIN_KEY, ":");
			base.setParam(CPoolEntriesConfig.NUM_SYMBOL_DECIMAL_KEY, ",");
			base.setParam(CPoolEntriesConfig.NUM_SYMBOL_THOUSAND_KEY, ".");
			base.setParam(CPoolEntriesConfig.INSTALL_VERSNUM_KEY, "16w");
			base.setParam(CPoolEntriesConfig.INSTALL_PATCH_KEY, "000");
			this.setSessionWeight();

			// This trace is gated by isTraceDebugOn, while the other traces use
			// traceLevelFilter(9).
			if (this.pTracer.isTraceDebugOn()) {
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("initDefaultPoolEntriesConfig");
				cTraceBuffer.appendDescr("configSize", this.size());
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[LineNumberTableAttribute(new byte[] {159, 57, 98, 105, 131, 132, 105, 239, 70, 144, 109, 109, 110, 119, 112, 237, 69}), MethodImpl(MethodImplOptions.NoInlining)]
		private bool initOneParam(com.lornetro.util.CConfigBase aPoolConfig, string aId) {

			// A key is copied only when the configuration is non-null and contains it. Otherwise
			// the current value, usually the default, stays in place.
			bool existsInPoolConf = aPoolConfig != null && aPoolConfig.containsKey(aId);
			string value = null;
			if (existsInPoolConf == true) {
				value = aPoolConfig.getParam(aId);
				base.setParam(aId, value);

			} else {
				// Only absent keys are traced, which lists the defaults that were kept.
				if (this.pTracer.traceLevelFilter(9)) {
					CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("initOneParam");
					cTraceBuffer.appendDescr("ExistsInPoolConf", existsInPoolConf);
					cTraceBuffer.appendDescr("id", new string[] {
						aId
					});
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			// True means the value came from aPoolConfig.
			return existsInPoolConf;
		}

		[LineNumberTableAttribute(181), MethodImpl(MethodImplOptions.NoInlining)]
		private string buildHomePath() {
			return this.buildAppPath("POOL");
		}

		[LineNumberTableAttribute(new byte[] {159, 108, 162, 114, 105}), MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuilder addDescrInSB(StringBuilder aSB) {
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, CPoolEntriesConfig.LABEL_ID, this.pId);
			base.addDescrInSB(aSB);
			return aSB;
		}

		[LineNumberTableAttribute(228), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long getMaxUnuseTime() {
			// Read as an int and widened to long, with no fallback value passed.
			return this.getIntParam(CPoolEntriesConfig.PARAM_MAX_UNUSE_TIME);
		}

		[LineNumberTableAttribute(237), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getNbTryOpen() {
			// Defaults to 5, the same as MAX_TRY_TO_OPEN.
			return this.getIntParam(CPoolEntriesConfig.OPEN_NBTRY, 5);
		}

		[LineNumberTableAttribute(249)]
		protected internal virtual CPoolEntries getPoolEntries() {
			return this.pPoolEntries;
		}

		[LineNumberTableAttribute(268), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int getRetryDelayOpen() {
			// Defaults to 30000, the same as MIN_DELAY_TRY_TO_OPEN.
			return this.getIntParam(CPoolEntriesConfig.OPEN_RETRY_DELAY, 30000);
		}

		[LineNumberTableAttribute(288), MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getWSVCServerPath() {
			// Nested under the servers logs path. For example, a root of /opt/app, server.logs set
			// to logs and server.pool set to pool give /opt/app/logs/pool.
			return this.buildPath(this.getServersLogsPath(), this.getStrParam(CPoolEntriesConfig.DIR_WAWSVCSERVER));
		}

		[LineNumberTableAttribute(295)]
		internal virtual bool hasPoolEntries() {
			return (this.pPoolEntries == null) ? false : true;
		}

		/// <summary>
		/// Constructor for .NET deserialization; all state is restored by the base.
		/// </summary>
		[HideFromJava]
		protected CPoolEntriesConfig(SerializationInfo info, StreamingContext context)
			: base(info, context) {

		}
	}
}
