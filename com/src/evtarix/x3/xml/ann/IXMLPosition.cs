namespace evtarix.x3.xml.ann
{
	/// <summary>
	/// Annotation: rank of the member among the serialised members.
	/// </summary>
	public interface IXMLPosition
	{
		int position();
	}
}
