using System.Drawing;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.CommonControls.Properties
{
    /// <summary>
    /// Images of the common controls, read from the console's images folder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Eye image of the show-password buttons; null when the file is missing.
        /// </summary>
        internal static Bitmap icon_eye
        {
            get { return ResourceHelper.GetImage("icon_eye.png", Config.GetConfig()); }
        }
    }
}
