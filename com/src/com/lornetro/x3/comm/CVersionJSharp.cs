/*
 * Exposes the same three version, build date and build number constants as CVersion, with
 * identical values, through static getters that each return one constant unchanged.
 */
namespace com.lornetro.x3.comm
{
    public class CVersionJSharp : java.lang.Object
    {
        public const System.String VERSION = "X3WebJuliet";
        public const System.String BUILD_DATE = "Monday, 2024 April 01 at 12:00:00";
        public const System.String BUILD_NUM = "Juliet-2024,04,01-12:00:00";
        public CVersionJSharp()
            :
            base()
        {
        }
        public static System.String getBuildDate()
        {
            return BUILD_DATE;
        }

        public static System.String getBuildNum()
        {
            return BUILD_NUM;
        }

        public static System.String getVersion()
        {
            return VERSION;
        }
    }
}
