namespace com.lornetro.util.xml.serialiser
{
    /// <summary>
    /// Common type of the serialisation handlers kept by annotation in CXSerialiserMapHandler;
    /// the XML handlers (IXSerialiserHandler) extend it.
    /// </summary>
    public interface ISerialiserHandler
    {
    }
}
