namespace evtarix.x3.xml.ann
{
	/// <summary>
	/// Annotation: the member is written as the XML attribute name="value".
	/// </summary>
	public interface IXMLAttribut
	{
		string name();

		string value();
	}
}
