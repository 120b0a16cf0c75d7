/*
 * Callback given a file, whether it was deleted, and file and directory counts.
 */
namespace com.lornetro.util
{
    public interface IFileDeleteDisplay
    {
	    void displayDeletedFile(java.io.File f, bool deleted, int nbFile, int nbDir);
    }
}
