namespace com.lornetro.util.xml.serialiser
{
    /// <summary>
    /// A serialiser a CXSerialiser can hand its work to: it turns an object into its serialised
    /// form and a serialised form back into an object.
    /// </summary>
    public interface IXSerialiser
    {
        object serialize(object obj);

        object unSerialize(object lien, object parent);
    }
}
