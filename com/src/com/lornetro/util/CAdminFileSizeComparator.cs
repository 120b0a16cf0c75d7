/*
 * Comparator that orders files by byte length for the CXSortListFileAbstractComparator sorting
 * scheme.
 */
using System;

using java.io;
using java.lang;
using java.util;
using com.lornetro.util;

namespace com.lornetro.util{
internal class CAdminFileSizeComparator : CXSortListFileAbstractComparator{
    public CAdminFileSizeComparator() : base(){
    }
    public CAdminFileSizeComparator(bool aSortAsc) : base(aSortAsc){
    }
    protected internal override int compareFiles(File a,File b){
        return new java.lang.Long(a.length()).compareTo((java.lang.Object)new java.lang.Long(b.length()));
    }
}
} // namespace com.lornetro.util
