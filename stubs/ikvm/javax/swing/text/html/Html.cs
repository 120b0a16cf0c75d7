// Stand-in for javax.swing.text.html of the Java class library: the HTML editor kit and the CSS
// value conversion of the style constants.
namespace javax.swing.text.html
{
    [System.Serializable]
    public class HTMLEditorKit : StyledEditorKit
    {
        public override string getContentType()
        {
            return "text/html";
        }
    }

    [System.Serializable]
    public class CSS : java.lang.Object
    {
        public CSS()
        {
        }

        protected CSS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        /// <summary>The CSS text of a style constant's value: colours as #rrggbb, sizes in pt.</summary>
        internal virtual object styleConstantsValueToCSSValue(StyleConstants key, object value)
        {
            if (value is java.awt.Color c)
            {
                return "#" + (c.getRGB() & 0xffffff).ToString("x6");
            }
            if (ReferenceEquals(key, StyleConstants.FontSize))
            {
                return value + "pt";
            }
            if (ReferenceEquals(key, StyleConstants.Bold))
            {
                return value is java.lang.Boolean b && b.booleanValue() ? "bold" : "normal";
            }
            if (ReferenceEquals(key, StyleConstants.Italic))
            {
                return value is java.lang.Boolean i && i.booleanValue() ? "italic" : "normal";
            }
            if (ReferenceEquals(key, StyleConstants.Underline))
            {
                return value is java.lang.Boolean u && u.booleanValue() ? "underline" : "none";
            }
            return value;
        }
    }
}
