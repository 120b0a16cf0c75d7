/*
 * Text source type names, matched case-insensitively when choosing a reader, plus the extension
 * appended to language names.
 */
namespace BeldeLix.Console.Resources.Texts
{
    public class TextCST
    {
        #region Public Fields

        public const string CSTTYPEXMLFILE = "xmlfile";
        public const string CSTTEXTXMLFILEEXT = ".xml";
        public const string CSTTYPEPROPERTIESFILE = "propertiesfile";

        #endregion Public Fields
    }
}
