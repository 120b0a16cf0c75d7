/*
 * Holds the parameter values of one node extend as an array of CStructParam, reads them from a
 * byte stream and writes them back. On the wire the block is a 4-byte size holding the byte count
 * after it, then an element count, then each param's bytes back to back. The count is an int when
 * the remote protocol number is at least 150069 and an unsigned short otherwise, and load,
 * loadNbElements, getSerializedLength and serialize all pick the width by that same test. pValues
 * is filled either by load or by setExtendValue from an ArrayList. Sizing goes through
 * getSerializedContentLength, which keeps its sum in pSerializedContentLength; setExtendValue
 * resets that sum to zero.
 */
using System;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.util;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.protocol {
	public class CNodeExtendTblParam : CNodeExtendTbl, IDescriber, ITraceDescriber {
		internal CNodeExtendTblParam(global::com.lornetro.tracecli.ITracer aTracer, bool aTraceThisExtendOn, int aIdx, CSegmentArgs aSegmentArgs, global::com.lornetro.x3.comm.protocol.defs.CDefNodeExtend aNodeDefinitionExtend, int protocolVersion)
			: base(aTracer, aTraceThisExtendOn, aIdx, aSegmentArgs, aNodeDefinitionExtend, protocolVersion)
		{
		}


		/// <summary>
		/// Labels written into the per-param trace lines of load.
		/// </summary>
		internal const string LIB_NUM_PARAM = "ElementNum";

		internal const string LIB_OFFSET_OF_CURRENT = "OffsetOfCurrentParam";

		internal const string LIB_PARAM_NULL = "Param[%s] is null";

		internal const string LIB_SIZE_OF_CURRENT = "SizeOfCurrentParam";

		/// <summary>
		/// Stays null until load or setExtendValue allocates it with pNbElement slots; a slot stays
		/// null when load runs out of bytes or setOneExtendValue rejects a value.
		/// </summary>
		internal	CStructParam[] pValues;

		/// <summary>
		///  Returns all
		///  parameters as a list </summary>
		/// <returns> ArrayList list of parameters </returns>
		public virtual ArrayList getParamsInList() {
			// Copies the references in array order, null slots included.
			int len = pValues.Length;
			ArrayList all = new ArrayList(len);
			for (int i = 0; i < len; i++) {
				all.add(pValues[i]);
			}
			return all;
		}

		/// <returns> true if value has been set or loaded </returns>
		internal override bool hasValues() {
			// True once the array exists, even if it has no slots or all slots are null.
			return (pValues != null ? true : false);
		}

		internal override int getSerializedLength() {
			int size;
			// Size of the whole block: the 4-byte size field, the count field, then the content;
			// for example, 30 bytes of content give 34 plus the count field's width.
			if (pRemoteProtocolNum >= 150069) {
				//si version de protocole supportee alors calcul d'un entier
				size = 4 + com.lornetro.util.CBytesFacilities.LEN_OF_INT + getSerializedContentLength();
				if (pTraceThisExtendOn && pTracer.traceLevelFilter(9)) {
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName("getSerializedLength");
					traceBuffer.appendDescr("ContentLen69", size);
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			} else {
				//ancienne version protocole alors calcul d'un short
				size = 4 + com.lornetro.util.CBytesFacilities.LEN_OF_SHORT + getSerializedContentLength();
				if (pTraceThisExtendOn && pTracer.traceLevelFilter(9)) {
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName("getSerializedLength");
					traceBuffer.appendDescr("ContentLen68", size);
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			}

			// Traces the final size whichever branch computed it.
			if (pTraceThisExtendOn && pTracer.traceLevelFilter(9)) {
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("getSerializedLength");
				traceBuffer.appendDescr("ContentLen", size);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
			return size;
		}

		/// <returns> length of content </returns>
		internal virtual int getContentLength() {
			if (!hasValues()) {
				return 0;
			}
			// Dropping the leading 4-byte size field leaves count width plus content, the same
			// value serialize writes into that size field.
			return getSerializedLength() - 4;
		}

		internal virtual bool hasParam(int aIdx) {
			// Checks against pNbElement, not pValues.Length; getParam, getStringValue and
			// getTruncatedPrintableValue rely on it as their bounds check.
			return pNbElement > 0 && aIdx < pNbElement ? true : false;
		}

		internal override int getSerializedContentLength() {
			// The sum is computed only while the stored value is zero, so a zero sum is recomputed
			// on every call. Null slots add nothing; params of 10 and 12 bytes give 22.
			if (0 == pSerializedContentLength) {
				int wCount = 0;
				int len = pValues.Length;
				for (int i = 0; i < len; i++) {
					if (null != pValues[i]) {
						wCount = pValues[i].getSerializedLength();
						if (pTraceThisExtendOn && pTracer.traceLevelFilter(10)) {
							CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
							traceBuffer.appendMethodName("getSerializedContentLength");
							traceBuffer.appendDescr("wLen", wCount);
							pValues[i].addDescrInTB(traceBuffer);
							pTracer.trace(this, 9, traceBuffer);
							pTracer.pushTraceBuffer(traceBuffer);
						}
						pSerializedContentLength = pSerializedContentLength + wCount;
					}
				}
			}
			// Unlike the other traces, this one is not gated by pTraceThisExtendOn.
			if (pTracer.traceLevelFilter(9)) {
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("getSerializedLength");
				traceBuffer.appendDescr("length", pSerializedContentLength);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}
			return pSerializedContentLength;
		}

		internal override void loadNbElements(byte[] aStream, int aOffset) {
			// The width read here must match the header width that load skips afterwards.
			if (pRemoteProtocolNum >= 150069) {
				//si version de protocole supportee alors chargement d'un entier
				setNbElement(com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset));
				if (pTraceThisExtendOn && pTracer.traceLevelFilter(9)) {
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName("loadNbElements");
					traceBuffer.appendDescr("pNbElement", pNbElement);
					traceBuffer.appendDescr("protocolVersion", pRemoteProtocolNum);
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			} else {
				//ancienne version protocole alors chargement d'un short
				setNbElement(com.lornetro.util.CBytesFacilities.bytesToUnsignedShort(aStream, aOffset));
				if (pTraceThisExtendOn && pTracer.traceLevelFilter(9)) {
					CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
					traceBuffer.appendMethodName("loadNbElements");
					traceBuffer.appendDescr("pNbElement", pNbElement);
					traceBuffer.appendDescr("protocolVersion", pRemoteProtocolNum);
					pTracer.trace(this, 9, traceBuffer);
					pTracer.pushTraceBuffer(traceBuffer);
				}
			}
		}

		/// <summary>
		/// Writes each non-null param directly after the previous one and returns the offset just
		/// past the last byte written.
		/// </summary>
		internal override int serializeContent(byte[] aStream, int aOffset) {
			int len = pValues.Length;
			for (int i = 0; i < len; i++) {
				if (null != pValues[i]) {
					aOffset = pValues[i].serialize(aStream, aOffset);
				}
			}
			return aOffset;
		}

		private void setOneExtendValue(int aIdx, object aValue) {
			try {
				// A value that is not a CStructParam raises ClassCastException, which the catch
				// below traces, so the slot stays null and no exception reaches setExtendValue.
				if ((object) aValue is CStructParam) {
					 pValues[aIdx] = (CStructParam) aValue;
	
				} else {
					string wMess = com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, ikvm.runtime.Util.getClassFromObject(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(ikvm.runtime.Util.getClassFromObject(this)));
					throw new ClassCastException(wMess);
				}
			} catch (System.Exception e) {
				pTracer.trace(this, LIB_METHOD_SETEXTVALUE, e);
			}
		}

		internal override int getLength() {
			// When values exist this equals getSerializedLength; with no values it is just the
			// 4-byte size field.
			return 4 + getContentLength();
		}

		public virtual CStructParam getParam(int aIdx) {
			return !hasParam(aIdx) ? null : pValues[aIdx];
		}

		/// <summary>
		/// Returns the parameters
		/// </summary>
		/// <returns> CStructParam[] </returns>
		public virtual CStructParam[] getParams() {
			return pValues;
		}

		public override string getStringValue(int aIdx) {
			// Returns null both for an index outside the count and for an empty slot.
			return !hasParam(aIdx) || null == pValues[aIdx] ? null : pValues[aIdx].getValue();
		}

		public override string getTruncatedPrintableValue(int aIdx) {
			return !hasParam(aIdx) || null == pValues[aIdx] ? null : pValues[aIdx].getTruncatedPrintableValue();
		}

		internal override string getValue() {
			if (!hasValue()) {
				return null;
			}

			// Slots are joined with ';'; three slots with the middle one null give "a;;c".
			int nbParams = pValues.Length;

			java.lang.StringBuilder wBuffer = new java.lang.StringBuilder();

			for (int wIdxParam = 0; wIdxParam < nbParams; wIdxParam++) {
				if (wIdxParam > 0) {
					wBuffer.append(';');
				}
				// A null slot, left by a short load, adds nothing.
				if (null != pValues[wIdxParam]) {
					wBuffer.append(pValues[wIdxParam].getValue());
				}
			}
			return (wBuffer.ToString());
		}

		/// <returns> true if param has been set or loaded </returns>
		internal virtual bool hasParam() {
			// True only when a positive count was loaded or set.
			return pNbElement > 0;
		}

		/// <summary>
		/// Returns aOffset unchanged when fewer than 4 bytes are available, when the declared block
		/// does not fit, or when the count is rejected, so the caller sees no progress in those
		/// cases.
		/// </summary>
		internal override int load(byte[] aStream, int aOffset, int aAvailable, int protocolVersion) {
			if (aAvailable >= 4) {
				int wSizeOfExtend = com.lornetro.util.CBytesFacilities.bytesToInt(aStream, aOffset);
				// A size field of 20 gives a 24-byte block, which needs aAvailable of at least 24.
				int wSizeDuBloc = wSizeOfExtend + 4;
				// The parent segment learns the block size before the fit check, so it is set even
				// when loading stops here.
				if (getParentSegmentArgs() is CSegmentNodeExtended) {
					((CSegmentNodeExtended)getParentSegmentArgs()).setSizeExtends(wSizeDuBloc);
				}

				if (aAvailable >= wSizeDuBloc) {

					// A zero size field means no count bytes follow, so the count is reset instead
					// of read.
					if (wSizeOfExtend > 0) {
						loadNbElements(aStream, aOffset + 4);
					} else {
						razNbElements();
					}

					if (isTraceDebugOn()) {
						CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
						traceBuffer.appendMethodName("load");
						traceBuffer.appendDescr(LIB_NB_PARAMS, pNbElement);
						traceBuffer.appendDescr(LIB_SIZE_AVAILABLE, aAvailable);
						traceBuffer.appendDescr(LIB_SIZE_OF_EXTEND, wSizeDuBloc);
						pTracer.trace(this, 9, traceBuffer);
						pTracer.pushTraceBuffer(traceBuffer);
					}

					int wLengthOfHeader;
					if (pRemoteProtocolNum >= 150069) {
						// si version de protocole supportee alors calcul d'un entier
						wLengthOfHeader = 4 + com.lornetro.util.CBytesFacilities.LEN_OF_INT;
					} else {
						// ancienne version protocole alors calcul d'un short
						wLengthOfHeader = 4 + com.lornetro.util.CBytesFacilities.LEN_OF_SHORT;
					}
					int wCurrentOffset = aOffset + wLengthOfHeader;
					// Remaining bytes are measured from aAvailable, not from the declared block
					// size.
					int wSizeAvailable = aAvailable - wLengthOfHeader;

					// A negative count, or one larger than the bytes left, resets the count and
					// returns the original offset with pValues untouched.
					if (pNbElement < 0 || (pNbElement > 0 && pNbElement > wSizeAvailable)) {
						razNbElements();
						return aOffset;
					}

					pValues = new CStructParam[pNbElement];

					int wSizeOfCurrentParam = 0;

					int wIdxParam;
					// Stops early when the bytes run out; the slots not yet reached stay null.
					for (wIdxParam = 0; wIdxParam < pNbElement && wSizeAvailable > 0; wIdxParam++) {

						// Asks the param format how many bytes the param at this offset occupies,
						// so the next one starts right after it.
						wSizeOfCurrentParam = CStructParam.getStreamSize(aStream, wCurrentOffset, wSizeAvailable, pRemoteProtocolNum);

						if (isTraceDebugOn()) {
							CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
							traceBuffer.appendMethodName("load");
							traceBuffer.appendDescr(LIB_NUM_PARAM, wIdxParam + 1);
							traceBuffer.appendDescr(LIB_OFFSET_OF_CURRENT, wCurrentOffset);
							traceBuffer.appendDescr(LIB_SIZE_OF_CURRENT, wSizeOfCurrentParam);
							traceBuffer.appendDescr(LIB_SIZE_AVAILABLE, aAvailable);
							pTracer.trace(this, 9, traceBuffer);
							pTracer.pushTraceBuffer(traceBuffer);
						}

						pValues[wIdxParam] = new CStructParam(pTracer, pTraceThisExtendOn, aStream, wCurrentOffset, wSizeOfCurrentParam,
								pRemoteProtocolNum);
						// Null bytes of every param are added to the running total kept by the
						// extend.
						pNbNullBytes += pValues[wIdxParam].getNbNullBytes();
						wCurrentOffset = wCurrentOffset + wSizeOfCurrentParam;
						wSizeAvailable = wSizeAvailable - wSizeOfCurrentParam;

					} //boucle des params

					setLoaded();
					// Records how many params were actually built, which can be fewer than
					// pNbElement.
					setNbReceivedElements(wIdxParam);
					// Advances by the declared block size, not by the bytes consumed, so any
					// unread bytes inside the block are skipped.
					aOffset = aOffset + wSizeDuBloc;

				} //si assez pour le charger
			}
			return aOffset;
		}

		internal override int serialize(byte[] aStream, int aOffset) {
			// The header written below must agree with getSerializedLength, since callers size the
			// buffer from it.
			if (pTraceThisExtendOn && pTracer.traceLevelFilter(9)) {
				CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
				traceBuffer.appendMethodName("serialize");
				traceBuffer.appendDescr("aOffset", aOffset);
				pTracer.trace(this, 9, traceBuffer);
				pTracer.pushTraceBuffer(traceBuffer);
			}

			if (pRemoteProtocolNum >= 150069) {
				// The size field holds the content length plus the count width, matching
				// getContentLength.
				aOffset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, getSerializedContentLength() + com.lornetro.util.CBytesFacilities.LEN_OF_INT);
				// The count written covers only the non-null params, as serializeContent skips
				// nulls.
				aOffset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, countNonNull(pValues));
			} else {
				// Under the older protocol the size field is still a 4-byte int; only the count
				// shrinks to a short.
				aOffset = com.lornetro.util.CBytesFacilities.appendIntInBuffer(aStream, aOffset, getSerializedContentLength() + com.lornetro.util.CBytesFacilities.LEN_OF_SHORT);
				aOffset = com.lornetro.util.CBytesFacilities.appendShortInBuffer(aStream, aOffset, countNonNull(pValues));


			}
			aOffset = serializeContent(aStream, aOffset);

			return aOffset;
		}

		/// <summary>
		/// A value that is not an ArrayList is traced and leaves the current values in place.
		/// </summary>
		internal override void setExtendValue(object aValue, int protocolVersion) {
			try {
				if (!(aValue is ArrayList)) {
					string wMess = com.lornetro.util.CStringFacilities.sprintf(MESS_CLASS_NOT_VALID, ikvm.runtime.Util.getClassFromObject(aValue).getName(), com.lornetro.util.CStringFacilities.getClasseName(ikvm.runtime.Util.getClassFromObject(this)));
					throw new ClassCastException(wMess);
				}

				ArrayList luValues = (ArrayList) aValue;
				int wSize = luValues.size();

				// The count is the list size even when some items are later rejected; those slots
				// stay null and serialize counts only the non-null ones.
				pNbElement = wSize;
				pValues = new CStructParam[pNbElement];
				// Reset so the next length request sums the new values instead of returning the
				// old total.
				pSerializedContentLength = 0;

				for (int wIdx = 0; wIdx < wSize; wIdx++) {
					setOneExtendValue(wIdx, luValues.@get(wIdx));
				}
			} catch (System.Exception e) {
				pTracer.trace(this, LIB_METHOD_SETEXTVALUE, e);
			}
		}

		public virtual void setParam(int aIdx, int aNum, int aPoste, int aTypeX3, string aValue) {
			// Replaces the slot without resetting pSerializedContentLength, so a length computed
			// earlier is still the one returned afterwards.
			pValues[aIdx] = new CStructParam(pTracer, pTraceThisExtendOn, aNum, aPoste, aTypeX3, aValue, pRemoteProtocolNum);
			return;
		}
	}

}
