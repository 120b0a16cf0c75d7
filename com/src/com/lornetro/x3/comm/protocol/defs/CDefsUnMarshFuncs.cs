/*
 * Keeps a shared table of unmarshal-function definitions keyed by their id, and describes that
 * table for tracing, text and XML output. The constructor registers the newest instance as the
 * shared table. prepareDefs and getDefs(ITracer) call the factory only while no table is
 * registered, and the static and instance lookups all read that shared table. addDefUnMarsh fills
 * it. The describe methods walk the entries, each one adding its own description or XML.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

#pragma warning disable 109

namespace com.lornetro.x3.comm.protocol.defs
{
	/// <summary>
	/// Extends the hashtable directly, so each CDefUnMarshFunc value is stored under the string
	/// returned by its getId.
	/// </summary>
	[Serializable]
	[Obsolete]
	[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/x3/comm/protocol/defs/CDefUnMarshFunc;>;" +
		"Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;Lcom/lornetro/x3/comm/protocol/defs/IDefsUnMarshFuncs;")]
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber",
		"com.lornetro.x3.comm.protocol.defs.IDefsUnMarshFuncs"
	})]
	public class CDefsUnMarshFuncs : java.util.Hashtable, global::com.lornetro.util.IDescriber, global::com.lornetro.tracecli.ITraceDescriber, global::com.lornetro.x3.comm.protocol.defs.IDefsUnMarshFuncs
	{
		// Looks up the id in the shared table. It reports the outcome through aTracer only when
		// the table's own tracer passes level 10. The shared table must already exist, because the
		// level check dereferences it before any tracing happens. Returns null when no entry has
		// that id.
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 141, 148, 104, 109, 119,
			116, 111, 168
		})]
		public static global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc findUnMarshFunc(global::com.lornetro.tracecli.ITracer aTracer, string aUnMarshFuncId)
		{
			global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc cDefUnMarshFunc = global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs.findDefUnMarshFunc(aUnMarshFuncId);
			if (global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs.pTracer.traceLevelFilter(10))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = aTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("findUnMarshFunc");
				cTraceBuffer.appendDescr("aUnMarshFuncId", new string[]
				{
					aUnMarshFuncId
				});
				cTraceBuffer.appendDescr("found", cDefUnMarshFunc != null);
				aTracer.trace(global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(global::com.lornetro.x3.comm.protocol.defs.CDefsNodes).TypeHandle), 9, cTraceBuffer);
				aTracer.pushTraceBuffer(cTraceBuffer);
			}
			return cDefUnMarshFunc;
		}

		// Checks only whether some constructor has run, not whether any definitions have been
		// added.
		[LineNumberTable(98)]
		internal static bool isLoaded()
		{
			return global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs != null;
		}

		// Call this before the static lookups; a second call does nothing once a table is
		// registered.
		[LineNumberTable(new byte[]
		{
			159, 116, 130, 104, 104
		})]
		public static void prepareDefs(global::com.lornetro.tracecli.ITracer aTracer)
		{
			if (global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs == null)
			{
				global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncsFactory.makeDefs(aTracer);
			}
		}

		// Convenience overload that traces through the shared table's tracer, so it also needs the
		// table to be loaded.
		[LineNumberTable(64)]
		internal static global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc findUnMarshFunc(string aUnMarshFuncId)
		{
			return global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.findUnMarshFunc(global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs.pTracer, aUnMarshFuncId);
		}

		// Reads the shared table rather than this instance; the two are the same object unless
		// another instance was built later.
		[LineNumberTable(308)]
		public virtual global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc findDefUnMarshFunc(string aid)
		{
			return (global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc)global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs.get(aid);
		}

		// Returns a new sorted copy ordered by CUnMarshFuncComparator, so callers get a stable
		// order, but changing the returned set does not change the table.
		[Signature("()Ljava/util/Set<Ljava/util/Map$Entry<Ljava/lang/String;Lcom/lornetro/x3/comm/prot" +
			"ocol/defs/CDefUnMarshFunc;>;>;")]
		[LineNumberTable(new byte[]
		{
			159, 88, 130, 113, 110
		})]
		public override global::java.util.Set entrySet()
		{
			global::java.util.TreeSet treeSet = new global::java.util.TreeSet(new global::com.lornetro.x3.comm.protocol.defs.CUnMarshFuncComparator());
			treeSet.addAll(base.entrySet());
			return treeSet;
		}

		// Capacity estimate for toStringDescr: 32 plus each entry's own estimate, e.g. entries of
		// 40 and 60 give 132.
		[LineNumberTable(new byte[]
		{
			159, 85, 98, 132, 104, 137, 150
		})]
		public virtual int getLengthOfDescr()
		{
			int len = 32;
			global::java.util.Enumeration enumeration = this.elements();
			while (enumeration.hasMoreElements())
			{
				len += ((global::com.lornetro.util.IDescriber)enumeration.nextElement()).getLengthOfDescr();
			}
			return len;
		}

		// Writes the count under "nb", then each entry under its position "0", "1", … in the
		// sorted order of entrySet. If describing an entry throws, the exception's class name and
		// message are written under the failing index and the loop stops, e.g. a failure on the
		// third entry lands under "2" after "0" and "1".
		[LineNumberTable(new byte[]
		{
			159, 102, 130, 114, 195, 141, 137, 109, 120, 247,
			71, 227, 61, 131, 159, 31
		})]
		public virtual global::java.lang.StringBuilder addDescrInSB(global::java.lang.StringBuilder aSB)
		{
			global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "nb", this.size());
			int idx = 0;
			try
			{
				global::java.util.Iterator iterator = this.entrySet().iterator();
				while (iterator.hasNext())
				{
					global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
					global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, global::java.lang.String.valueOf(idx), (global::com.lornetro.util.IDescriber)entry.getValue());
					idx++;
				}
			}
			catch (global::System.Exception ex)
			{
				global::com.lornetro.util.CStringFacilities.addInStringDescr(aSB, global::java.lang.String.valueOf(idx), new global::java.lang.StringBuilder().append(global::com.lornetro.util.CStringFacilities.getClasseName(ex.GetType())).append(" : ").append(ex.Message).toString());
			}
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 75, 98, 140, 109, 155, 159, 3, 104, 99,
			137, 101, 101, 138, 157, 213, 159, 3
		})]
		public virtual string toXml()
		{
			// 4096 is only an initial capacity; the builder grows as needed.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(4096);
			stringBuilder.append("<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\" ?> ");
			stringBuilder.append('<').append("defsunmarsh").append('>');
			// The comment holds the total entry count; each entry below is preceded by its 1-based
			// number.
			stringBuilder.append("<!-- ").append(this.size()).append(" -->");
			global::java.util.Enumeration enumeration = this.elements();
			int nbWritten = 0;
			while (enumeration.hasMoreElements())
			{
				nbWritten++;
				// A newline separates entries, so none comes before the first or after the last.
				if (nbWritten > 1)
				{
					stringBuilder.append('\n');
				}
				stringBuilder.append("<!-- ").append(nbWritten).append(" -->");
				((global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc)enumeration.nextElement()).addXmlViewInBuffer(stringBuilder);
			}
			// With zero entries the output is the header, the root element, a "<!-- 0 -->" comment
			// and the closing tag.
			stringBuilder.append('<').append('/').append("defsunmarsh").append('>');
			return stringBuilder.ToString();
		}

		// May return null when nothing has been loaded yet; unlike getDefs(ITracer) it never
		// triggers the factory.
		[LineNumberTable(72)]
		internal static global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs getDefs()
		{
			return global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs;
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 103
		})]
		public static global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs getDefs(global::com.lornetro.tracecli.ITracer aTracer)
		{
			global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.prepareDefs(aTracer);
			return global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs;
		}

		// -1 means no table is registered, which keeps it distinct from a loaded but empty table
		// (0).
		[LineNumberTable(90)]
		internal static int getNbDefs()
		{
			return (global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs == null) ? -1 : global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs.size();
		}

		// Replaces any previously registered table with this new instance, so later lookups see
		// only this one.
		[LineNumberTable(new byte[]
		{
			159, 112, 66, 105, 103, 168, 138, 109, 104, 111,
			175
		})]
		internal CDefsUnMarshFuncs(global::com.lornetro.tracecli.ITracer aTracer)
		{
			global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs = this;
			this.pTracer = aTracer;
			if (aTracer.traceLevelFilter(1))
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		// Stores the definition in the shared table under its id; an existing entry with the same
		// id is replaced. The trace is written whenever the tracer's buffer is on, with no level
		// check.
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 104, 142, 142, 109, 109, 119, 112,
			143
		})]
		public virtual void addDefUnMarsh(global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc aDefsUnMarsh)
		{
			string id = aDefsUnMarsh.getId();
			global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs.sDefsUnMarshFuncs.put(id, aDefsUnMarsh);
			if (this.pTracer.isTraceBufferOn())
			{
				global::com.lornetro.tracecli.CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("addDefUnMarsh");
				cTraceBuffer.appendDescr("id", new string[]
				{
					id
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		// Unlike addDescrInSB, this walks the values in hashtable order, not the sorted order. On
		// an exception it records the failing index and stops the same way.
		[LineNumberTable(new byte[]
		{
			159, 95, 162, 147, 195, 104, 137, 255, 12, 71,
			227, 61, 130, 159, 39
		})]
		public virtual global::com.lornetro.tracecli.CTraceBuffer addDescrInTB(global::com.lornetro.tracecli.CTraceBuffer aTB)
		{
			aTB.appendDescr("nb", this.size());
			int idx = 0;
			try
			{
				global::java.util.Enumeration enumeration = this.elements();
				while (enumeration.hasMoreElements())
				{
					aTB.appendDescr(global::java.lang.String.valueOf(idx), (global::com.lornetro.tracecli.ITraceDescriber)enumeration.nextElement());
					idx++;
				}
			}
			catch (global::System.Exception ex)
			{
				aTB.appendDescr(global::java.lang.String.valueOf(idx), new string[]
				{
					new global::java.lang.StringBuilder().append(global::com.lornetro.util.CStringFacilities.getClasseName(ex.GetType())).append(" : ").append(ex.Message).toString()
				});
			}
			return aTB;
		}

		// Same sizing scheme as getLengthOfDescr, but summing each entry's XML length estimate.
		[LineNumberTable(new byte[]
		{
			159, 81, 66, 132, 104, 137, 150
		})]
		internal virtual int getLengthOfXml()
		{
			int len = 32;
			global::java.util.Enumeration enumeration = this.elements();
			while (enumeration.hasMoreElements())
			{
				len += ((global::com.lornetro.x3.comm.protocol.defs.CDefUnMarshFunc)enumeration.nextElement()).getLengthOfXml();
			}
			return len;
		}

		// Sizes the builder from getLengthOfDescr first so that it rarely needs to grow while the
		// entries are appended.
		[LineNumberTable(261)]
		public virtual string toStringDescr()
		{
			return this.addDescrInSB(new global::java.lang.StringBuilder(this.getLengthOfDescr())).ToString();
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 66, 135
		})]
		public virtual string toXmlFormated()
		{
			// Builds the compact XML first, then hands the whole string to the formatter.
			global::com.lornetro.util.xml.CXmlFormater cXmlFormater = new global::com.lornetro.util.xml.CXmlFormater();
			return cXmlFormater.format(this.toXml());
		}

		[HideFromJava]
		protected CDefsUnMarshFuncs(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const long serialVersionUID = 3834315041997336625L;

		// The one table every static method reads; set by the constructor and null until then.
		private static global::com.lornetro.x3.comm.protocol.defs.CDefsUnMarshFuncs sDefsUnMarshFuncs;

		// Tracer passed at construction; the static lookup overload also reuses it.
		protected internal global::com.lornetro.tracecli.ITracer pTracer;
	}
}
