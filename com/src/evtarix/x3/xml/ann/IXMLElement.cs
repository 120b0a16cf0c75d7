namespace evtarix.x3.xml.ann
{
	/// <summary>
	/// Annotation: the member is written as an XML element of this name.
	/// </summary>
	public interface IXMLElement
	{
		string name();

		string nameSpace();
	}
}
