/*
 * Counts the elements met during a traversal that match a tag name and, optionally, one attribute
 * value. Each doWhenTraverse call tests one value and increments pNbFoundElement on a match.
 * getNbFoundElement and hasFoundElement read that total, so their answers are complete only once
 * the traversal has finished.
 */
using System;
using com.lornetro.tracecli;
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;

namespace com.lornetro.util.xml {
	[Implements(new string[] {"com.lornetro.util.ITraverser"})]
	[SourceFile("CLDomElement.java")]
	internal class CLDomElementCounter : CTraverser , ITraverser {
		internal const string LIB_NBELMTS = "NbFoundElements";

		internal string pAttribuName;

		internal string pAttributeValue;

		internal int pNbFoundElement;

		internal string pTagName;

		internal ITracer pTracer;

		// A null attribute name turns the attribute test off. The other constructors either pass
		// null for it or fix it to "id".
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CLDomElementCounter(ITracer aTracer, string aTagName, string aAttribuName, string aAttributeValue) {
			this.pNbFoundElement = 0;
			this.pTracer = aTracer;
			this.pTagName = aTagName;
			this.pAttribuName = aAttribuName;
			this.pAttributeValue = aAttributeValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementCounter(ITracer aTracer, string aTagName) : this(aTracer, aTagName, null, null) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CLDomElementCounter(ITracer aTracer, string aTagName, string aAttributeIdValue) : this(aTracer, aTagName, "id", aAttributeIdValue) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool doWhenTraverse(object aValue, int aIdx, ITraverser.When aWhen) {
			// Only CLDomElement values seen at the When.jy point are counted; every other value or
			// point is ignored.
			if ((object)aWhen == (object)ITraverser.When.jy && (aValue is CLDomElement)) {
				CLDomElement lElement = (CLDomElement) aValue;
				// A null tag name matches any tag. Example: with tag "item" and id "a", the
				// elements item id=a, item id=b and other id=a give a count of 1.
				if ((object)this.pTagName == null || java.lang.String.instancehelper_equals(lElement.getTagName(), (object)this.pTagName)) {
					if ((object)this.pAttribuName == null || java.lang.String.instancehelper_equals(lElement.getAttribute(this.pAttribuName), (object)this.pAttributeValue)) {
						this.pNbFoundElement++;
						// When the filter passes level 9, a buffer is popped, filled with the
						// running count and the element description, traced, then pushed back.
						if (this.pTracer.traceLevelFilter(9)) {
							CTraceBuffer lTraceBuffer = this.pTracer.popTraceBuffer();
							lTraceBuffer.appendMethodName("doWhenTraverse");
							lTraceBuffer.appendDescr(LIB_NBELMTS, this.pNbFoundElement);
							((CLDomNode) lElement).addDescrInTB(lTraceBuffer);
							this.pTracer.trace((object)this, 9, lTraceBuffer);
							this.pTracer.pushTraceBuffer(lTraceBuffer);
						}
					}
				}
			}
			// Returns false in every case, whether or not the value matched.
			return false;
		}

		[LineNumberTable((ushort)924)]
		internal virtual int getNbFoundElement() {
			return this.pNbFoundElement;
		}

		[LineNumberTable((ushort)933)]
		internal virtual bool hasFoundElement() {
			// True as soon as at least one match has been counted.
			if (this.pNbFoundElement <= 0) {
				return false;
			}
			return true;
		}
	}
}
