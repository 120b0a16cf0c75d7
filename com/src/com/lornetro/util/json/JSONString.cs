/*
 * Lets an object supply its own JSON text through toJSONString.
 */
namespace com.lornetro.util.json
{
    public interface JSONString
    {
        #region Methodes
        string toJSONString();
        #endregion
    }
}
