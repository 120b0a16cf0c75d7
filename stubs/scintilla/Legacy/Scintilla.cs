// Stand-in for ScintillaNET's Scintilla.Legacy.Configuration.Scintilla (the old XML configuration
// of the editor). Callers only ever assign null to ScintillaControl.LegacyConfiguration.
namespace Scintilla.Legacy.Configuration
{
    public class Scintilla
    {
    }
}
