/*
 * Adds getNum and isDef to the IX3SolLang contract.
 */
namespace evtarix.x3.lang
{
    public interface IX3FldrLang : IX3SolLang
    {
        int getNum();

        bool isDef();
    }
}
