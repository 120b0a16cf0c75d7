/*
 * Serializes a DOM element to XML text with CXDomUtils.toXml and writes it to the given writer.
 */
namespace com.lornetro.util
{
	public abstract class CXMLDumpObject : java.lang.Object
	{
		public CXMLDumpObject()
		{
		}

		public virtual void flushElement(global::org.w3c.dom.Element elt, global::java.io.Writer stream, bool indent)
		{
			try
			{
				// Indent true selects an indent width of 2, and false selects 0.
				stream.write(CXDomUtils.toXml((global::org.w3c.dom.Node)elt, indent ? 2 : 0));
			}
			catch (java.lang.Exception ex)
			{
				// Any failure is rethrown unchecked.
				throw new java.lang.RuntimeException(ex);
			}
		}
	}
}
