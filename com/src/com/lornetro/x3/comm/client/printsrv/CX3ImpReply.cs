/*
 * Holds the outcome of a print-server order: a report state, a report length and an optional list
 * of CStructProperty values, plus the tracer and order label given at construction. The two
 * constructors differ only in the base call: one passes the order id with 1, the other passes the
 * order id with an exception. Report length is set from outside, for example by the GETRESULT
 * request when it reads the announced result length. The description methods extend the base text
 * with ReportState and then each property on its own line, in both trace-buffer and StringBuilder
 * forms.
 */
using System;

namespace com.lornetro.x3.comm.client.printsrv
{
	public class CX3ImpReply : com.lornetro.x3.comm.util.CCommReply, com.lornetro.util.IDescriber
	{
		/// <summary>
		/// Empty static method that hides the base method of the same name, so calling it through
		/// this type does nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static new void fr()
		{
		}

		internal const string LIB_PROFILEID = "LornetroProfileId";

		internal const string LIB_SPGMRESULT = "SpgmResult";

		internal const string LIB_TARGETIST = "TargetIst";

		/// <summary>
		/// Report state and length start at zero. The order label is stored in this class's own
		/// pOrderLib, which hides the base field of that name; orderToString reads it from here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 235, 49, 232, 160, 175, 232, 159, 97, 104, 104 })]
		public CX3ImpReply(com.lornetro.tracecli.ITracer aTracer, int aOrderId, string aOrderLib) : base(aOrderId, 1)
		{
			this.pReportState = 0;
			this.pReportLength = 0;
			this.pTracer = aTracer;
			this.pOrderLib = aOrderLib;
		}

		/// <summary>
		/// Sizes the builder from getLengthOfDescr and fills it through addDescrInSB, so the text
		/// has the base description, ReportState and the properties.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(235)]
		public override string toStringDescr()
		{
			return this.addDescrInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}

		/// <summary>
		/// Delegates to the three-argument overload with content off and UTF-8. A CCommException
		/// from that overload is not propagated; instead the exception's class and message,
		/// separated by a space, are appended to the same buffer, which is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 98, 159, 5, 130 })]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
		{
			try
			{
				return this.addDescrInTB(aTB, false, "UTF-8");
			}
			catch (com.lornetro.x3.comm.util.CCommException e)
			{
				return aTB.append((object)java.lang.Object.instancehelper_getClass((object)e)).append(' ').append(e.getMessage());
			}
		}

		/// <summary>
		/// The list stays null until addProperty creates it on its first call.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(186)]
		public virtual bool hasProperty()
		{
			return this.pProperties != null;
		}

		/// <summary>
		/// Order matters: the base description comes first, then ReportState, then each property
		/// after a newline. With two properties the result is the base text, ReportState, a newline
		/// with property 0, and a newline with property 1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 110, 97, 67, 139, 147, 137, 109, 99, 133,
			106, 121, 199
		})]
		public override com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB, bool aWithContent, string aEncoding)
		{
			base.addDescrInTB(aTB, aWithContent, aEncoding);
			aTB.appendDescr("ReportState", this.pReportState);
			if (this.hasProperty())
			{
				int count = this.pProperties.size();
				int idx = 0;
				while (idx < count)
				{
					aTB.append('\n');
					((com.lornetro.x3.comm.protocol.CStructProperty)this.pProperties.get(idx)).addDescrInTB(aTB);
					idx++;
				}
			}
			return aTB;
		}

		/// <summary>
		/// The 128 extra characters are only an initial capacity estimate for the ReportState entry
		/// and property lines; the StringBuilder grows if the text is longer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(172)]
		public override int getLengthOfDescr()
		{
			return 128 + base.getLengthOfDescr();
		}

		/// <summary>
		/// Same order as the trace-buffer form: base text, ReportState, then one newline-prefixed
		/// entry per property in list order.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 98, 137, 146, 137, 109, 99, 133, 106, 121, 199 })]
		public override java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			com.lornetro.util.CStringFacilities.addInStringDescr(aSB, "ReportState", this.pReportState);
			if (this.hasProperty())
			{
				int count = this.pProperties.size();
				int idx = 0;
				while (idx < count)
				{
					aSB.append('\n');
					((com.lornetro.x3.comm.protocol.CStructProperty)this.pProperties.get(idx)).addDescrInSB(aSB);
					idx++;
				}
			}
			return aSB;
		}

		/// <summary>
		/// Adds nothing beyond the base, so the full description does not include ReportState or
		/// the properties.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 98, 137 })]
		public override java.lang.StringBuilder addDescrFullInSB(java.lang.StringBuilder aSB)
		{
			base.addDescrFullInSB(aSB);
			return aSB;
		}

		/// <summary>
		/// Same initial state as the other constructor; only the base receives the exception
		/// instead of 1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 98, 236, 39, 232, 160, 175, 232, 159, 107, 104, 104 })]
		public CX3ImpReply(com.lornetro.tracecli.ITracer aTracer, int aOrderId, string aOrderLib, global::System.Exception e) : base(aOrderId, e)
		{
			this.pReportState = 0;
			this.pReportLength = 0;
			this.pTracer = aTracer;
			this.pOrderLib = aOrderLib;
		}

		/// <summary>
		/// Creates the list lazily on first use. Properties are kept in insertion order and
		/// duplicates are not filtered.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 66, 137, 140, 110 })]
		internal virtual void addProperty(com.lornetro.x3.comm.protocol.CStructProperty aStructProperty)
		{
			if (this.pProperties == null)
			{
				this.pProperties = new java.util.ArrayList();
			}
			this.pProperties.add((object)aStructProperty);
		}

		/// <summary>
		/// The action id is the order id given to the constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(163)]
		public virtual int getActionId()
		{
			return this.getOrderId();
		}

		/// <summary>
		/// Returns the internal list itself, not a copy, or null if no property was ever added;
		/// changes made by the caller show up in this reply.
		/// </summary>
		[IKVM.Attributes.Signature("()Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;")]
		[IKVM.Attributes.LineNumberTable(179)]
		public virtual global::java.util.ArrayList getProperties()
		{
			return this.pProperties;
		}

		/// <summary>
		/// Returns the label passed to the constructor rather than a text built by the base.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(195)]
		public override string orderToString()
		{
			return this.pOrderLib;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 92, 130, 104 })]
		internal virtual void setReportState(int aReportState)
		{
			this.pReportState = aReportState;
		}

		[IKVM.Attributes.LineNumberTable(209)]
		public virtual int getReportState()
		{
			return this.pReportState;
		}

		/// <summary>
		/// Set by GETRESULT from the first four-byte length in its reply; zero until then.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(217)]
		public virtual int getReportLength()
		{
			return this.pReportLength;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 86, 66, 104 })]
		public virtual void setReportLength(int aLength)
		{
			this.pReportLength = aLength;
		}

		/// <summary>
		/// Uses the same capacity estimate as toStringDescr, though addDescrFullInSB only writes
		/// the base text.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(243)]
		public virtual string toStringDescrFull()
		{
			return this.addDescrFullInSB(new java.lang.StringBuilder(this.getLengthOfDescr())).toString();
		}

		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/lornetro/x3/comm/protocol/CStructProperty;>;")]
		internal global::java.util.ArrayList pProperties;

		internal int pReportState;

		internal new string pOrderLib;

		[IKVM.Attributes.HideFromJava]
		static CX3ImpReply()
		{
			com.lornetro.x3.comm.util.CCommReply.ou();
		}

		protected internal com.lornetro.tracecli.ITracer pTracer;

		/// <summary>
		/// Total result length announced by the server, stored through setReportLength.
		/// </summary>
		private int pReportLength;
	}
}
