/*
 * Extends IX3Element with a getter that returns a W3C DOM Element as the schema document.
 */
namespace evtarix.x3.comm.protocol.@object.descr {

	using IX3Element = evtarix.x3.comm.protocol.@object.IX3Element;
	using Element = org.w3c.dom.Element;
	using IKVM.Attributes;

	[Implements(new string[] { "evtarix.x3.comm.protocol.object.IX3Element" })]
	public interface IDescrStructure : IX3Element {
		Element getSchemaDocument();
	}

}
