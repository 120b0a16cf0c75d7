// Stand-in for ScintillaNET's Scintilla.Printing.PrintDocument: prints the text of a
// ScintillaControl in its font, line after line inside the page margins, over as many pages as
// it takes.
using System.Drawing;
using System.Drawing.Printing;

namespace Scintilla.Printing
{
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        private readonly ScintillaControl _editor;
        private string[] _lines;
        private int _nextLine;

        public PrintDocument(ScintillaControl editor)
        {
            _editor = editor;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _lines = _editor.Text.Replace("\r\n", "\n").Split('\n');
            _nextLine = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Rectangle area = e.MarginBounds;
            Font font = _editor.Font;
            float lineHeight = font.GetHeight(e.Graphics);
            float y = area.Top;
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.None })
            {
                // At least one line goes on every page, so a page smaller than a line still ends.
                do
                {
                    e.Graphics.DrawString(_lines[_nextLine].Replace("\t", "    "), font, Brushes.Black,
                        new RectangleF(area.Left, y, area.Width, lineHeight), format);
                    y += lineHeight;
                    _nextLine++;
                } while (_nextLine < _lines.Length && y + lineHeight <= area.Bottom);
            }
            e.HasMorePages = _nextLine < _lines.Length;
        }
    }
}
