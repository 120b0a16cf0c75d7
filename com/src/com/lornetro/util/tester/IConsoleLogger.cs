/*
 * Console logger that adds lines: blank lines, text, exceptions, formatted text with parameters,
 * label-value pairs for bool, int and String, separator lines with an optional length, and a line
 * followed by a prompt.
 */
using System;

namespace com.lornetro.util.tester
{
    public interface IConsoleLogger
    {
        #region Methodes
        void addLine();
        void addLine(String line);
        void addLine(Exception t);
        void addLineAndPrompt(String line);
        void addLineDescr(String descr, bool value);
        void addLineDescr(String descr, int value);
        void addLineDescr(String descr, String value);
        void addLineFormated(String format, params Object[] parameters);
        void addLineSep();
        void addLineSep(int len);
        #endregion
    }
}
