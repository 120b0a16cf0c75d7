/*
 * Comparator that orders files by last-modified time and plugs into the
 * CXSortListFileAbstractComparator sorting scheme, where the constructor flag is passed to the
 * base.
 */
using System;

using java.io;
using java.lang;
using java.util;
using com.lornetro.util;

namespace com.lornetro.util{
internal class CAdminFileDateComparator : CXSortListFileAbstractComparator{
    public CAdminFileDateComparator() : base(){
    }
    public CAdminFileDateComparator(bool aSortAsc) : base(aSortAsc){
    }
    protected internal override int compareFiles(File a,File b){
        // Boxing into Long gives a three-way result without the overflow that subtracting two long
        // times could cause.
        return new java.lang.Long(a.lastModified()).compareTo((java.lang.Object)new java.lang.Long(b.lastModified()));
    }
}
} // namespace com.lornetro.util
