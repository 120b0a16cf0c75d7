namespace evtarix.x3.xml.ann
{
	/// <summary>
	/// Annotation: the member is an object serialised as an XML element of this name.
	/// </summary>
	public interface IXMLElementObject
	{
		string name();

		string nameSpace();
	}
}
