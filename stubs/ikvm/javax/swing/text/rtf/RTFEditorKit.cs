// Stand-in for javax.swing.text.rtf.RTFEditorKit of the Java class library: reads RTF text into a
// styled document, keeping paragraphs, bold, italic, underline, font family, font size and
// foreground colour; pictures and other destinations are skipped.
using System.Collections.Generic;
using System.Text;

namespace javax.swing.text.rtf
{
    public class RTFEditorKit : StyledEditorKit
    {
        public override string getContentType()
        {
            return "text/rtf";
        }

        public override void read(java.io.Reader @in, Document doc, int pos)
        {
            var sb = new StringBuilder();
            int c;
            while ((c = @in.read()) >= 0) sb.Append((char)c);
            new Parser(sb.ToString(), doc, pos).Run();
        }

        public override void write(java.io.Writer @out, Document doc, int pos, int len)
        {
            throw new java.io.IOException("RTF writing is not supported");
        }

        private sealed class State
        {
            internal bool Bold, Italic, Underline, Skip;
            internal int FontSize = 12;
            internal int Font = -1;
            internal int Color = -1;
            internal string Destination;
            internal int UnicodeSkip = 1;

            internal State Copy() { return (State)MemberwiseClone(); }
        }

        private sealed class Parser
        {
            private readonly string pRtf;
            private readonly Document pDoc;
            private int pPos;
            private int pAt;
            private readonly Stack<State> pStack = new Stack<State>();
            private State pState = new State();
            private readonly Dictionary<int, string> pFonts = new Dictionary<int, string>();
            private readonly List<java.awt.Color> pColors = new List<java.awt.Color>();
            private readonly StringBuilder pRun = new StringBuilder();
            private readonly StringBuilder pDest = new StringBuilder();
            private int pRed, pGreen, pBlue, pFontNumber;
            private int pPendingSkip;

            internal Parser(string aRtf, Document aDoc, int aPos)
            {
                this.pRtf = aRtf;
                this.pDoc = aDoc;
                this.pAt = aPos;
            }

            private void Flush()
            {
                if (pRun.Length == 0) return;
                var attrs = new SimpleAttributeSet();
                if (pState.Bold) StyleConstants.setBold(attrs, true);
                if (pState.Italic) StyleConstants.setItalic(attrs, true);
                if (pState.Underline) StyleConstants.setUnderline(attrs, true);
                StyleConstants.setFontSize(attrs, pState.FontSize);
                if (pFonts.TryGetValue(pState.Font, out string family)) StyleConstants.setFontFamily(attrs, family);
                if (pState.Color > 0 && pState.Color < pColors.Count && pColors[pState.Color] != null) StyleConstants.setForeground(attrs, pColors[pState.Color]);
                pDoc.insertString(pAt, pRun.ToString(), attrs);
                pAt += pRun.Length;
                pRun.Clear();
            }

            private void Text(char ch)
            {
                if (pPendingSkip > 0)
                {
                    pPendingSkip--;
                    return;
                }
                if (pState.Destination == "fonttbl" || pState.Destination == "colortbl")
                {
                    pDest.Append(ch);
                    if (ch == ';') EndTableEntry();
                    return;
                }
                if (pState.Skip) return;
                pRun.Append(ch);
            }

            private void EndTableEntry()
            {
                if (pState.Destination == "fonttbl")
                {
                    pFonts[pFontNumber] = pDest.ToString().TrimEnd(';').Trim();
                }
                else
                {
                    pColors.Add(pDest.ToString().Trim() == ";" && pRed == 0 && pGreen == 0 && pBlue == 0 && pColors.Count == 0 ? null : new java.awt.Color(pRed, pGreen, pBlue));
                    pRed = pGreen = pBlue = 0;
                }
                pDest.Clear();
            }

            internal void Run()
            {
                while (pPos < pRtf.Length)
                {
                    char ch = pRtf[pPos++];
                    switch (ch)
                    {
                        case '{':
                            Flush();
                            pStack.Push(pState);
                            pState = pState.Copy();
                            break;
                        case '}':
                            Flush();
                            if (pState.Destination == "fonttbl" && pDest.Length > 0) EndTableEntry();
                            if (pStack.Count > 0) pState = pStack.Pop();
                            break;
                        case '\\':
                            ControlWord();
                            break;
                        case '\r':
                        case '\n':
                            break;
                        default:
                            Text(ch);
                            break;
                    }
                }
                Flush();
            }

            private void ControlWord()
            {
                if (pPos >= pRtf.Length) return;
                char ch = pRtf[pPos];
                if (!char.IsLetter(ch))
                {
                    pPos++;
                    if (ch == '\'')
                    {
                        if (pPos + 2 <= pRtf.Length && int.TryParse(pRtf.Substring(pPos, 2), System.Globalization.NumberStyles.HexNumber, null, out int code))
                        {
                            pPos += 2;
                            // Every \'hh escape is decoded as code page 1252, even when the
                            // document declares \mac, \pc or \pca; Java's RTF reader switches to a
                            // matching character table for those.
                            Text(Encoding.GetEncoding(1252).GetString(new[] { (byte)code })[0]);
                        }
                    }
                    else if (ch == '*')
                    {
                        pState.Skip = true;
                    }
                    else if (ch == '~')
                    {
                        Text('\u00a0');
                    }
                    else if (ch == '\r' || ch == '\n')
                    {
                        Paragraph();
                    }
                    else if (ch != '-' && ch != '_' && ch != ':')
                    {
                        Text(ch);
                    }
                    return;
                }
                int start = pPos;
                while (pPos < pRtf.Length && char.IsLetter(pRtf[pPos])) pPos++;
                string word = pRtf.Substring(start, pPos - start);
                int? param = null;
                int numStart = pPos;
                if (pPos < pRtf.Length && (pRtf[pPos] == '-' || char.IsDigit(pRtf[pPos])))
                {
                    pPos++;
                    while (pPos < pRtf.Length && char.IsDigit(pRtf[pPos])) pPos++;
                    if (int.TryParse(pRtf.Substring(numStart, pPos - numStart), out int value)) param = value;
                }
                if (pPos < pRtf.Length && pRtf[pPos] == ' ') pPos++;
                Word(word, param);
            }

            private void Paragraph()
            {
                if (pState.Skip || pState.Destination != null) return;
                pRun.Append('\n');
            }

            private void Word(string aWord, int? aParam)
            {
                switch (aWord)
                {
                    case "fonttbl":
                    case "colortbl":
                        pState.Destination = aWord;
                        pState.Skip = true;
                        pDest.Clear();
                        return;
                    // Style sheet entries are thrown away with the rest of these groups, so
                    // paragraph style references change nothing; Java's RTF reader parses the
                    // style sheet and applies the styles it names.
                    case "stylesheet":
                    case "info":
                    case "pict":
                    case "object":
                    case "header":
                    case "footer":
                    case "headerl":
                    case "headerr":
                    case "footerl":
                    case "footerr":
                    case "listtable":
                    case "listoverridetable":
                    case "generator":
                        Flush();
                        pState.Skip = true;
                        return;
                    case "par":
                    case "line":
                        Paragraph();
                        return;
                    case "tab":
                        Text('\t');
                        return;
                    case "b":
                        Flush();
                        pState.Bold = aParam != 0;
                        return;
                    case "i":
                        Flush();
                        pState.Italic = aParam != 0;
                        return;
                    case "ul":
                        Flush();
                        pState.Underline = aParam != 0;
                        return;
                    case "ulnone":
                        Flush();
                        pState.Underline = false;
                        return;
                    case "plain":
                        Flush();
                        pState.Bold = pState.Italic = pState.Underline = false;
                        pState.FontSize = 12;
                        return;
                    case "fs":
                        Flush();
                        pState.FontSize = (aParam ?? 24) / 2;
                        return;
                    case "f":
                        if (pState.Destination == "fonttbl") pFontNumber = aParam ?? 0;
                        else
                        {
                            Flush();
                            pState.Font = aParam ?? -1;
                        }
                        return;
                    case "cf":
                        Flush();
                        pState.Color = aParam ?? -1;
                        return;
                    case "red":
                        pRed = aParam ?? 0;
                        return;
                    case "green":
                        pGreen = aParam ?? 0;
                        return;
                    case "blue":
                        pBlue = aParam ?? 0;
                        return;
                    case "uc":
                        pState.UnicodeSkip = aParam ?? 1;
                        return;
                    case "u":
                        if (aParam.HasValue)
                        {
                            Text((char)(aParam.Value < 0 ? aParam.Value + 65536 : aParam.Value));
                            pPendingSkip = pState.UnicodeSkip;
                        }
                        return;
                    case "emdash":
                        Text('\u2014');
                        return;
                    case "endash":
                        Text('\u2013');
                        return;
                    case "bullet":
                        Text('\u2022');
                        return;
                    case "lquote":
                        Text('\u2018');
                        return;
                    case "rquote":
                        Text('\u2019');
                        return;
                    case "ldblquote":
                        Text('\u201c');
                        return;
                    case "rdblquote":
                        Text('\u201d');
                        return;
                }
            }
        }
    }
}
