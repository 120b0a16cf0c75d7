/*
 * Comparator that orders files by path, ignoring case, for the CXSortListFileAbstractComparator
 * sorting scheme.
 */
using System;

using java.io;
using java.lang;
using java.util;
using com.lornetro.util;

namespace com.lornetro.util{
internal class CAdminFilePathComparator : CXSortListFileAbstractComparator{
    public CAdminFilePathComparator() : base(){
    }
    public CAdminFilePathComparator(bool aSortAsc) : base(aSortAsc){
    }
    protected internal override int compareFiles(File a,File b){
        // Both paths are lowercased before the ordinal compare, so "B.txt" sorts after "a.txt";
        // paths that differ only in case compare as equal.
        var wCompare = a.getPath().ToLower();
        var wPath = b.getPath().ToLower();
        return string.CompareOrdinal(wCompare, wPath);
    }
}
} // namespace com.lornetro.util
