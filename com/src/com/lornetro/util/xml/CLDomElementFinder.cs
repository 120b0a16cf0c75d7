/*
 * Searches the elements met during a traversal for ones that match a tag name and, optionally, one
 * attribute value. It can stop at a match or collect every match. Without a node list,
 * doWhenTraverse records the match and returns true. With a list, each match is appended and the
 * call returns false. getFoundElement, getNodeList and hasFoundElement then read the result.
 */
using System;
using com.lornetro.tracecli;
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.xml {
	[Implements(new string[] {"com.lornetro.util.ITraverser"})]
	[SourceFile("CLDomElement.java")]
	internal class CLDomElementFinder : CTraverser , ITraverser {
		internal const string LIB_NBELMTS = "NbFoundElements";

		internal string pAttribuName;

		internal string pAttributeValue;

		internal CLDomElement pFoundElement;

		internal CLDomNodeList pNodeList;

		internal string pTagName;

		internal ITracer pTracer;

		// Constructors without an attribute name pass null, which disables the attribute test.
		// Those taking only an id value fix the attribute name to "id".
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementFinder(ITracer aTracer, string aTagName, string aAttributeIdValue, CLDomNodeList aNodeList) : this(aTracer, aTagName, "id", aAttributeIdValue, aNodeList) {
		}

		[LineNumberTable((ushort)1105)]
		internal virtual CLDomNodeList getNodeList() {
			return this.pNodeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementFinder(ITracer aTracer, string aTagName, CLDomNodeList aNodeList) : this(aTracer, aTagName, null, null, aNodeList) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementFinder(ITracer aTracer, string aTagName, string aAttributeIdValue) : this(aTracer, aTagName, "id", aAttributeIdValue, null) {
		}

		[LineNumberTable((ushort)1096)]
		internal virtual CLDomElement getFoundElement() {
			return this.pFoundElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementFinder(ITracer aTracer, string aTagName, string aAttribuName, string aAttributeValue) : this(aTracer, aTagName, aAttribuName, aAttributeValue, null) {
		}

		// Every other constructor delegates here. A null aNodeList selects single-match mode.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CLDomElementFinder(ITracer aTracer, string aTagName, string aAttribuName, string aAttributeValue, CLDomNodeList aNodeList) {
			this.pFoundElement = null;
			this.pNodeList = null;
			this.pTracer = aTracer;
			this.pTagName = aTagName;
			this.pAttribuName = aAttribuName;
			this.pAttributeValue = aAttributeValue;
			this.pNodeList = aNodeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementFinder(ITracer aTracer, string aTagName) : this(aTracer, aTagName, null, null, null) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen) {
			// Only CLDomElement values at the When.jy point are tested. A null tag name matches
			// any tag.
			if ((object)aWhen == (object)ITraverser.When.jy && (aValue is CLDomElement)) {
				CLDomElement lElement = (CLDomElement) aValue;
				if ((object)this.pTagName == null || java.lang.String.instancehelper_equals(lElement.getTagName(), (object)this.pTagName)) {
					if ((object)this.pAttribuName == null || java.lang.String.instancehelper_equals(lElement.getAttribute(this.pAttribuName), (object)this.pAttributeValue)) {
						// In list mode this field is overwritten on each match, so it holds the
						// latest matching element.
						this.pFoundElement = lElement;
						if ((object)this.pNodeList != null) {
							this.pNodeList.add(lElement);
						}
						if (this.pTracer.traceLevelFilter(9)) {
							CTraceBuffer lTraceBuffer = this.pTracer.popTraceBuffer();
							lTraceBuffer.appendMethodName("doWhenTraverse");
							// The list length is traced only in list mode, because without a list
							// there is no running count.
							if ((object)this.pNodeList != null) {
								lTraceBuffer.appendDescr(LIB_NBELMTS, this.pNodeList.getLength());
							}
							((CLDomNode) lElement).addDescrInTB(lTraceBuffer);
							this.pTracer.trace((object) this, 9, lTraceBuffer);
							this.pTracer.pushTraceBuffer(lTraceBuffer);
						}
						// Without a list, true is returned at the first match. With a list,
						// matching continues and false is returned.
						if ((object)this.pNodeList == null) {
							return true;
						}
					}
				}
			}
			return false;
		}

		[LineNumberTable((ushort)1114)]
		internal virtual bool hasFoundElement() {
			// Also true in list mode once at least one element has been added.
			return (object)this.pFoundElement != null;
		}
	}
}
