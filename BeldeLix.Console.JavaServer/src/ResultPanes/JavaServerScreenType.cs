namespace BeldeLix.Console.JavaServer.ResultPanes
{
    /// <summary>
    ///  Type of interface that will be loaded at the result pane of java server
    /// </summary>
    public enum JavaServerScreenType
    {
        JAVASERVER,
        SERVICES,
        PUBLICATIONS
    }
}
