/*
 * Finds nodes with a given tag name below a start node, either among its direct children or at any
 * depth, and returns them one at a time. findFrom keeps the iterator from its last search.
 * Repeated calls with the same start node therefore return successive matches, and then null once
 * they run out.
 */
using System;
using com.lornetro.tracecli;
using java.util;

namespace com.lornetro.util.xml {
	internal class CCLDomSubPath : java.lang.Object {
		#region ATTRIBUTES ........

		internal ITracer pTracer;

		internal String pSubPath;

		internal bool pEveryWhere;

		internal CLDomNode pStartNode;

		internal Iterator pFoundNodes;

		#endregion

		#region METHODES .......

		private CLDomNodeList findSubChilds(CLDomNode aStartNode) {
			return aStartNode.getAllSubNodesByTagName(pSubPath);
		}

		private CLDomNodeList findChilds(CLDomNode aStartNode) {
			return aStartNode.getChildNodesByTagName(pSubPath);
		}

		internal virtual bool hasNext() {
			return (pFoundNodes != null && pFoundNodes.hasNext());
		}

		internal virtual CLDomNode getNext() {
			return pFoundNodes == null ? null : (CLDomNode) pFoundNodes.next();
		}


		internal CCLDomSubPath(ITracer aTracer, String aSubPath, bool aEveryWhere) {
			pTracer = aTracer;
			pSubPath = aSubPath;
			pEveryWhere = aEveryWhere;
			pStartNode = null;
			pFoundNodes = null;
		}

		internal virtual CLDomNode findFrom(CLDomNode aStartNode) {
			if (aStartNode == null) {
				throw new CDomException(8, "start node null");
			}

			// A different start node, including on the first call, discards the old iterator so
			// the search restarts from the new node.
			if (!java.lang.Object.instancehelper_equals(aStartNode, pStartNode)) {
				pFoundNodes = null;
			}

			pStartNode = aStartNode;

			if (pFoundNodes == null) {
				CLDomNodeList nodes = pEveryWhere ? findSubChilds(aStartNode) : findChilds(aStartNode);
				pFoundNodes = nodes.iterator();
			}

			return hasNext() ? getNext() : null;
		}
		#endregion
	}
}
