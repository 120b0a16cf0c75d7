/*
 * XML serialiser handler that holds a CXDomUtils DOM builder, read and replaced through a getter
 * and setter.
 */
namespace com.lornetro.util.xml.serialiser
{
    public interface IXSerialiserHandlerXml:IXSerialiserHandler, ISerialiserHandler
    {
        #region Methodes
        CXDomUtils getDomBuilder();
        void setDomBuilder(CXDomUtils cxdu);
        #endregion
    }
}
