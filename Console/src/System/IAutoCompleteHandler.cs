namespace System
{
    // An autocomplete handler that is invoked when the user presses the tab button
    public interface IAutoCompleteHandler
    {
        // characters that will cause autocompletion to be activated (e.g. whitespace, commas, slashes etc)
        char[] Separators { get; set; }

        // return a list of suggestions based upon the text + cursor index
        string[] GetSuggestions(string text, int index);
    }
}
