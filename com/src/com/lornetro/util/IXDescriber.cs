/*
 * Describes an object either as a new String or by appending to a given StringBuilder, returning a
 * StringBuilder.
 */
using System;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.util
{
    public interface IXDescriber
    {
        #region Methodes
        String descrToString();
        StringBuilder descrToBuilder(StringBuilder sb);
        #endregion
    }
}
