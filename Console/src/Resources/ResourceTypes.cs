/*
 * Kinds of resources; members take values 0 to 4 in declaration order.
 */
namespace BeldeLix.Console.Resources
{
    public enum ResourceTypes 
    {
        ICON,
        IMAGE,
        TRACE,
        TEXTHELPER,
        HELP
    }

}
