/*
 * Callback given a tested file, whether it was accepted, and total file and directory counts.
 */
namespace com.lornetro.util
{
    public interface IFileFilterDisplay
    {
	    void displayTestedFile(java.io.File f, bool accepted, int totalFilesCount, int totalDirsCount);
    }
}
