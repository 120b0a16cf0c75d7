// Stand-in for ScintillaNET's Scintilla.Configuration.ScintillaConfig (the editor configuration
// built from SciTE properties). It keeps the properties it was built from.
using Scintilla.Configuration.SciTE;

namespace Scintilla.Configuration
{
    public class ScintillaConfig
    {
        public ScintillaConfig(SciTEProperties properties)
        {
            Properties = properties;
        }

        public SciTEProperties Properties { get; private set; }
    }
}
