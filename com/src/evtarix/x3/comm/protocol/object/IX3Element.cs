/*
 * Declares a tree element with a parent link, an index, an element name and name id, integer and
 * string ids, and conversion to a W3C DOM Element or to bytes. toXml and setDescrElement may throw
 * any java.lang.Exception.
 */
using System;
namespace evtarix.x3.comm.protocol.@object {

	using CXDomUtils = com.lornetro.util.CXDomUtils;
	using Element = org.w3c.dom.Element;
	using IKVM.Attributes;

	public interface IX3Element {
		IX3Element getFather();

		string getElementName();

		string getElementNameId();

		int getX3Id();

		string getId();

		void setFather(IX3Element ixe);

		int getIndex();

		void setIndex(int i);

		void setElementName(string str);

		void setElementNameId(string str);

		[Throws(new string[] { "java.lang.Exception" })]
		Element toXml(CXDomUtils cxdu);

		[Throws(new string[] { "java.lang.Exception" })]
		void setDescrElement(IX3Element ixe);

		byte[] toBinary();
	}

}
