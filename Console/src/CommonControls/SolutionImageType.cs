namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Positions of the images in the folder browser's image list.
    /// </summary>
    public enum SolutionImageType
    {
        Folder = 0
    }
}
