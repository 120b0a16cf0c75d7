// Stand-in for ScintillaNET's Scintilla.ScintillaControl (the editor control over the native
// SciLexer.dll): a plain multi-line text editor over a WinForms TextBox. It holds and edits the text
// and keeps the configuration and language it is given; there is no syntax highlighting.
using System.Drawing;
using System.Windows.Forms;
using Scintilla.Configuration;

namespace Scintilla
{
    public class ScintillaControl : TextBox
    {
        private readonly string _sciLexerDllPath;

        /// <summary>
        /// The path of the native lexer library is kept only for reference; no native code is loaded.
        /// </summary>
        public ScintillaControl(string sciLexerDllPath)
        {
            _sciLexerDllPath = sciLexerDllPath;
            Multiline = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            Font = new Font(FontFamily.GenericMonospace, 10F);
        }

        public ScintillaControl() : this(null)
        {
        }

        public string SciLexerDllPath
        {
            get { return _sciLexerDllPath; }
        }

        /// <summary>Highlighting configuration (kept; the plain editor shows no colours).</summary>
        public ScintillaConfig Configuration { get; set; }

        /// <summary>Language name of the text, as given by SciTEProperties.GetLanguageFromExtension.</summary>
        public string ConfigurationLanguage { get; set; }

        public Scintilla.Legacy.Configuration.Scintilla LegacyConfiguration { get; set; }

        /// <summary>When set, a new line starts with the indentation of the line before it.</summary>
        public bool SmartIndentingEnabled { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (SmartIndentingEnabled && !e.Handled && e.KeyChar == '\r' && !ReadOnly)
            {
                string text = Text;
                int caret = SelectionStart;
                int lineStart = caret > 0 ? text.LastIndexOf('\n', caret - 1) + 1 : 0;
                // The indentation stops at the caret, so breaking inside the leading blanks does not
                // add more of them.
                int n = lineStart;
                while (n < caret && (text[n] == ' ' || text[n] == '\t'))
                    n++;
                SelectedText = "\r\n" + text.Substring(lineStart, n - lineStart);
                e.Handled = true;
            }
        }
    }
}
