/*
 * Contract for text lookup by ID in a settable language, with overloads filling in up to three
 * string arguments.
 */
using System;

namespace BeldeLix.Console.Resources.Texts
{
    public interface IText
    {
        bool SetLang(string pstrLang);
        string GetLang();
        string GetText(string textID);
        string GetText(string textID, string arg1);
        string GetText(string textID, string arg1, string arg2);
        string GetText(string textID, string arg1, string arg2, string arg3);
    }

}
