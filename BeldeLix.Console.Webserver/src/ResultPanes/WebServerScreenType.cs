namespace BeldeLix.Console.Webserver.ResultPanes
{
    /// <summary>
    ///  Type of interface that will be loaded at the result pane of web server
    /// </summary>
    public enum WebServerScreenType
    {
        /// <summary>
        /// Implicit values start at zero, so reordering members changes each screen's number.
        /// </summary>
        WEBSERVER,
        SERVICES,
        FOLDERS,
        WEBSERVICES
    }
}
