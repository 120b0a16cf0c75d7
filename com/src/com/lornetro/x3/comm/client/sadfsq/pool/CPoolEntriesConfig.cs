/*
 * Builds a pool configuration as a key/value table, overlaid with every entry of a supplied
 * CConfigBase, and keeps the owning pool entries and an identifier beside it. The constructor
 * stores the owner and Id first and then runs initialisation. Initialisation first runs a defaults
 * step that adds nothing and only traces, then copies the supplied pairs in. At trace level 9, the
 * constructor and both init steps take a trace buffer from the tracer, fill it, write it and hand
 * it back.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using com.lornetro.util;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.sadfsq.pool
{
	[Serializable]
	public class CPoolEntriesConfig : CSadfsqConfig
	{
		/// <summary>
		/// aPoolEntries must be non-null, because its tracer is fetched for the base constructor
		/// before anything else runs.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 111, 104, 136, 168, 
			144, 109, 104, 105, 112, 175
		})]
		public CPoolEntriesConfig(CPoolEntries aPoolEntries, string aId, CConfigBase aPoolConfig) : base(aPoolEntries.getTracer())
		{
			pPoolEntries = aPoolEntries;
			pId = aId;
			this.initPoolEntriesConfig(aPoolConfig);
			
			if (pTracer.traceLevelFilter(9))
			{
				// The buffer taken by popTraceBuffer is returned with pushTraceBuffer once the
				// trace is written, keeping each pop paired with a push.
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendConstructorName();
				addDescrInTB(ctraceBuffer);
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}
		
		/// <summary>
		/// Returns a fixed value instead of reading a key, so entries copied in by
		/// initPoolEntriesConfig cannot change it.
		/// </summary>
		[LineNumberTable(139)]
		internal virtual long getPoolSequenceTimeOut()
		{
			return 720000L;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 88, 66, 135, 142, 133, 168, 
			137, 104, 105, 236, 69, 144, 110, 
			110, 116, 111, 113, 176
		})]
		private void initPoolEntriesConfig(CConfigBase aPoolConfig)
		{
			this.initDefaultPoolEntriesConfig();
			// nbParams is -1 for a null config, 0 for an empty one, and the size otherwise. Only a
			// positive count copies anything, and the raw value is traced, so -1 tells a missing
			// config apart from an empty one.
			int nbParams = (aPoolConfig == null) ? (-1) : aPoolConfig.size();
			if (nbParams > 0)
			{
				Enumeration enumeration = aPoolConfig.keys();
				while (enumeration.hasMoreElements())
				{
					object key = enumeration.nextElement();
					object value = aPoolConfig.get(key);
					// put replaces any value already stored under the same key, so supplied values
					// take precedence over whatever the table held before.
					this.put(key, value);
				}
			}

			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("initPoolEntriesConfig");
				ctraceBuffer.appendDescr("configSize", size());
				ctraceBuffer.appendDescr("NbParamsFormConsole", nbParams);
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 116, 98, 124, 105
		})]
		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// The Id goes in ahead of the base class description, so traces show it before the
			// inherited fields.
			aTB.appendDescr("Id", new string[]
			{
				pId
			});
			base.addDescrInTB(aTB);
			return aTB;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 102, 66, 144, 109, 109, 115, 
			112, 207
		})]
		private void initDefaultPoolEntriesConfig()
		{
			// Adds no entries; it only traces the table size before the supplied values are
			// copied.
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer ctraceBuffer = pTracer.popTraceBuffer();
				ctraceBuffer.appendMethodName("initDefaultPoolEntriesConfig");
				ctraceBuffer.appendDescr("configSize", size());
				pTracer.trace(this, 9, ctraceBuffer);
				pTracer.pushTraceBuffer(ctraceBuffer);
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 120, 162, 114, 105
		})]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Id", pId);
			base.addDescrInSB(aSB);
			return aSB;
		}
		
		[LineNumberTable(133)]
		internal virtual CPoolEntries getPoolEntries()
		{
			return pPoolEntries;
		}
		
		[LineNumberTable(148)]
		internal virtual bool hasPoolEntries()
		{
			return pPoolEntries != null;
		}
		
		internal const string DIR_POOL = "POOL";

		
		internal string pId;

		
		internal CPoolEntries pPoolEntries;

		
		internal const string INSTALL_APPROOT = "install.approot";

		
		internal const string LABEL_ID = "Id";

		
		/// <summary>
		/// These are trace labels, but the method bodies pass matching string literals directly, so
		/// editing a constant does not change the traced text.
		/// </summary>
		internal const string LIB_CONFIGSIZE = "configSize";

		
		internal const string LIB_EXISTS = "ExistsInPoolConf";

		
		internal const string LIB_ID = "id";

		
		internal const string LIB_METHOD_INITDEFAULTCONF = "initDefaultPoolEntriesConfig";

		
		internal const string LIB_METHOD_INITENTRIESCONF = "initPoolEntriesConfig";

		
		internal const string LIB_METHOD_INITONEPARAM = "initOneParam";

		
		internal const string LIB_NBPARAMSCONSOLE = "NbParamsFormConsole";

		
		private const long serialVersionUID = 3256445789579588918L;
	}
}
