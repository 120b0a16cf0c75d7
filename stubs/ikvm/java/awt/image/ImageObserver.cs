// Stand-in for java.awt.image of the Java class library.
namespace java.awt.image
{
    public interface ImageObserver
    {
        bool imageUpdate(java.awt.Image img, int infoflags, int x, int y, int width, int height);
    }
}
