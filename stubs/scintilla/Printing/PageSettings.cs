// Stand-in for ScintillaNET's Scintilla.Printing.PageSettings: the page settings of an editor print
// job, the .NET ones as they are.
namespace Scintilla.Printing
{
    public class PageSettings : System.Drawing.Printing.PageSettings
    {
    }
}
