/*
 * Comparable object that exposes an IComparable id and compares itself with another
 * IXIdentifiable.
 */
using System;

namespace com.lornetro.util
{
    public interface IXIdentifiable : java.lang.Comparable
    {
        #region Methodes
        int compareTo(IXIdentifiable ixi);
        IComparable getDefId();
        #endregion
    }
}
