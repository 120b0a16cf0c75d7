namespace BeldeLix.Console.ModulesCommons.ResultPanes
{
    /// <summary>
    /// Screens of the result pane that the common panels show
    /// </summary>
    public enum CommonScreenType
    {
        FILEEDITOR,
        DIRECTORYFILEVIEWER
    }
}
