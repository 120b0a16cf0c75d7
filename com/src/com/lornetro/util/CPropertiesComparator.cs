/*
 * Compares map entries for a list comparator base class. Ordering uses the entries' keys, or their
 * values when pSortByKey is false, cast to String and compared lexicographically. The default
 * constructor sorts by key.
 */
using System;
namespace com.lornetro.util{
	public class CPropertiesComparator : CXAbstractListComparator{
		internal bool pSortByKey;

		protected internal virtual String getData(Object a){
			if(pSortByKey) {
				return (String) ((java.util.Map.Entry)a).getKey();
			} else {
				return (String) ((java.util.Map.Entry)a).getValue();
			}
		}

		public CPropertiesComparator() : base(){
			pSortByKey = true;
		}

		public CPropertiesComparator(bool aSortAsc, bool aSortByKey) : base(aSortAsc){
			pSortByKey = aSortByKey;
		}

		/// <summary>
		/// Equality checks keys only, even when sorting by value, so entries with equal values but
		/// different keys are not equal.
		/// </summary>
		protected internal override bool equalsObjects(Object a, Object b){
			String keyA = (String) ((java.util.Map.Entry)a).getKey();
			String keyB = (String) ((java.util.Map.Entry)b).getKey();
			return java.lang.String.instancehelper_equals(keyA, keyB);
		}

		protected internal override int compareObjects(Object a, Object b){
			return java.lang.String.instancehelper_compareTo(getData(a), getData(b));
		}

	}
}
