// Stand-in for javax.swing.border of the Java class library (borders draw nothing here).
namespace javax.swing.border
{
    public interface Border
    {
    }
}
