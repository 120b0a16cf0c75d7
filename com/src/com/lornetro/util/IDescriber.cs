/*
 * Lets an object describe itself as text, appended to a StringBuilder or returned.
 */
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.util
{
    public interface IDescriber
    {
        StringBuilder addDescrInSB(StringBuilder sb);
        int getLengthOfDescr();
        string toStringDescr();
    }
}
