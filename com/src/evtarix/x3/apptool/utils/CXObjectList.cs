/*
 * Implements a java.util.List by forwarding every list operation to one private ArrayList, so
 * callers get standard list behaviour on a CXObject subtype. Each index, element and bulk method
 * makes a single call on pList and returns its result unchanged, exceptions included. The stream,
 * sort, removeIf, replaceAll, forEach and spliterator operations go through the java.util.List
 * default implementations with this object as the list, so they reach pList through this class's
 * own iterator, listIterator, size and toArray methods. C# foreach walks the same iterator.
 */
namespace evtarix.x3.apptool.utils
{
    using IKVM.Attributes;
    using System.Runtime.CompilerServices;
    using global::java.util;
    using System.ComponentModel;
    
    
    [Implements(new string[] {
            "java.util.List"})]
    [global::IKVM.Attributes.Signature("<E:Ljava/lang/Object;>Lcom/sage/x3/apptool/utils/CXObject;Ljava/util/List<TE;>;")]
    public partial class CXObjectList : global::evtarix.x3.apptool.utils.CXObject, List, global::System.Collections.IEnumerable {
        
        // Holds every element and is assigned only in the constructor, so each instance owns its
        // own ArrayList; iterators and subList views read and write this same list.
        [global::IKVM.Attributes.Signature("Ljava/util/List<TE;>;")]
        private global::java.util.List pList;
        
        // Empty static method; calling it only makes sure the class is loaded and its static
        // constructor has run.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void tc() {
        }
        
        [LineNumberTable(new byte[] {
                159, 139, 130, 137})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CXObjectList() {
            // Starts empty, so size() is 0 and isEmpty() is true until the first add.
            this.pList = new global::java.util.ArrayList();
        }
        
        // Appends at the end and returns the ArrayList result, which is true for each successful
        // add; on [a, b], add(c) gives [a, b, c]. Null elements and duplicates are accepted.
        [LineNumberTable(20)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(TE;)Z")]
        public virtual bool add(object aBundle) {
            return this.pList.add(aBundle);
        }
        
        // Inserts at aIdx and shifts later elements right: on [a, b], add(1, x) gives [a, x, b]
        // and add(2, x) appends. An index below 0 or above size() throws IndexOutOfBoundsException
        // and leaves the list unchanged.
        [LineNumberTable(new byte[] {
                159, 136, 98, 112})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(ITE;)V")]
        public virtual void add(int aIdx, object aBundle) {
            this.pList.add(aIdx, aBundle);
        }
        
        // Appends in the order the given collection's iterator yields its elements; returns false
        // when that collection is empty.
        [LineNumberTable(30)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/Collection<+TE;>;)Z")]
        public virtual bool addAll(global::java.util.Collection aBundles) {
            return this.pList.addAll(aBundles);
        }
        
        // Inserts the whole collection starting at aIdx and keeps its order: on [a, d], addAll(1,
        // [b, c]) gives [a, b, c, d].
        [LineNumberTable(35)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(ILjava/util/Collection<+TE;>;)Z")]
        public virtual bool addAll(int aIdx, global::java.util.Collection aBundles) {
            return this.pList.addAll(aIdx, aBundles);
        }
        
        // Removes every element; iterators and subList views taken earlier throw
        // ConcurrentModificationException on their next use.
        [LineNumberTable(new byte[] {
                159, 132, 66, 110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void clear() {
            this.pList.clear();
        }
        
        // Compares with equals, so a distinct but equal object counts as contained; null is found
        // when a null element is present.
        [LineNumberTable(45)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool contains(object aBundle) {
            return this.pList.contains(aBundle);
        }
        
        // True when each element of aBundles is contained; an empty collection gives true.
        [LineNumberTable(50)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/Collection<*>;)Z")]
        public virtual bool containsAll(global::java.util.Collection aBundles) {
            return this.pList.containsAll(aBundles);
        }
        
        // Reads by position without removing; an index outside 0..size()-1 throws
        // IndexOutOfBoundsException.
        [LineNumberTable(55)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(I)TE;")]
        public virtual object get(int aIdx) {
            return this.pList.get(aIdx);
        }
        
        // Returns the first position whose element equals aBundle, or -1 when none does; on [a, b,
        // a], indexOf(a) is 0.
        [LineNumberTable(60)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int indexOf(object aBundle) {
            return this.pList.indexOf(aBundle);
        }
        
        [LineNumberTable(65)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isEmpty() {
            return this.pList.isEmpty();
        }
        
        // Iterates pList directly. Adding or removing through this list during iteration, other
        // than through the iterator's own remove, makes the iterator throw
        // ConcurrentModificationException.
        [LineNumberTable(70)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()Ljava/util/Iterator<TE;>;")]
        public virtual global::java.util.Iterator iterator() {
            return this.pList.iterator();
        }
        
        // Searches from the end; on [a, b, a], lastIndexOf(a) is 2, and -1 means no match.
        [LineNumberTable(75)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int lastIndexOf(object aBundle) {
            return this.pList.lastIndexOf(aBundle);
        }
        
        [LineNumberTable(80)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()Ljava/util/ListIterator<TE;>;")]
        public virtual global::java.util.ListIterator listIterator() {
            return this.pList.listIterator();
        }
        
        // Starts before element aIdx, so the first next() returns get(aIdx); aIdx equal to size()
        // is allowed and starts at the end.
        [LineNumberTable(85)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(I)Ljava/util/ListIterator<TE;>;")]
        public virtual global::java.util.ListIterator listIterator(int aIdx) {
            return this.pList.listIterator(aIdx);
        }
        
        // Removes only the first equal element and returns whether one was found. A C# int
        // argument binds to remove(int) instead, so removing a number by value needs an explicit
        // object argument.
        [LineNumberTable(90)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool remove(object aBundle) {
            return this.pList.remove(aBundle);
        }
        
        // Removes by position and returns the removed element; later elements shift left, so on
        // [a, b, c], remove(0) returns a and leaves [b, c].
        [LineNumberTable(95)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(I)TE;")]
        public virtual object remove(int aIdx) {
            return this.pList.remove(aIdx);
        }
        
        // Removes every occurrence of each element in aBundles, not just the first; returns true
        // only if the list changed.
        [LineNumberTable(100)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/Collection<*>;)Z")]
        public virtual bool removeAll(global::java.util.Collection aBundles) {
            return this.pList.removeAll(aBundles);
        }
        
        // Keeps only elements that aBundles contains, so an empty aBundles empties the list.
        [LineNumberTable(105)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/util/Collection<*>;)Z")]
        public virtual bool retainAll(global::java.util.Collection aBundles) {
            return this.pList.retainAll(aBundles);
        }
        
        // Replaces in place and returns the previous element; size stays the same, and an index
        // equal to size() throws, unlike add(int, object).
        [LineNumberTable(110)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(ITE;)TE;")]
        public virtual object set(int aIdx, object aBundle) {
            return this.pList.set(aIdx, aBundle);
        }
        
        [LineNumberTable(115)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int size() {
            return this.pList.size();
        }
        
        // Returns a view from fromIndex inclusive to toIndex exclusive backed by pList: on [a, b,
        // c, d], subList(1, 3) is [b, c], and clearing that view removes b and c here. Structural
        // changes made to this list outside the view invalidate it.
        [LineNumberTable(121)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(II)Ljava/util/List<TE;>;")]
        public virtual global::java.util.List subList(int fromIndex, int toIndex) {
            return this.pList.subList(fromIndex, toIndex);
        }
        
        // Copies into a new array that the list does not keep, so writing to the array leaves the
        // list unchanged.
        [LineNumberTable(127)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object[] toArray() {
            return this.pList.toArray();
        }
        
        // Fills a when it has room and sets the slot after the last element to null: with a of
        // length 5 and two elements, a[0] and a[1] are filled and a[2] becomes null. A shorter
        // array makes a new one of the same runtime type be returned instead.
        [LineNumberTable(133)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>([TT;)[TT;")]
        public virtual object[] toArray(object[] a) {
            return this.pList.toArray(a);
        }
        
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void forEach(global::java.util.function.Consumer a) {
            global::java.util.List._default.forEach(this, a);
        }
        
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual global::java.util.Spliterator spliterator() {
            return List._default.spliterator(this);
        }
        
        // Walks with this list's iterator and removes each match through it, so removal happens in
        // pList without ConcurrentModificationException.
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool removeIf(global::java.util.function.Predicate a) {
            return global::java.util.List._default.removeIf(this, a);
        }
        
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual global::java.util.stream.Stream stream() {
            return global::java.util.List._default.stream(this);
        }
        
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual global::java.util.stream.Stream parallelStream() {
            return global::java.util.List._default.parallelStream(this);
        }
        
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void replaceAll(global::java.util.function.UnaryOperator a) {
            global::java.util.List._default.replaceAll(this, a);
        }
        
        // Copies through toArray, sorts that copy, then writes back through listIterator; a null
        // comparator sorts by the elements' natural order.
        [HideFromJava]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void sort(global::java.util.Comparator a) {
            global::java.util.List._default.sort(this, a);
        }
        
        // Lets C# foreach walk the list by wrapping this object, so enumeration uses iterator()
        // and follows the same modification rules.
        [SpecialName]
        [HideFromJava]
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() {
            return new ikvm.lang.IterableEnumerator(this);
        }
        
        // Runs CXObject.tb once, when this class is first used, before any instance is created.
        [HideFromJava]
        static CXObjectList() {
            global::evtarix.x3.apptool.utils.CXObject.tb();
        }
        
        // equals and hashCode reached through List or Collection go to the Object-level
        // implementation for this instance, not to pList, so elements are not compared.
        bool global::java.util.List.equals(object a) {
            return global::java.lang.Object.instancehelper_equals(this, a);
        }
        
        int global::java.util.List.hashCode() {
            return global::java.lang.Object.instancehelper_hashCode(this);
        }
        
        bool global::java.util.Collection.equals(object a) {
            return global::java.lang.Object.instancehelper_equals(this, a);
        }
        
        int global::java.util.Collection.hashCode() {
            return global::java.lang.Object.instancehelper_hashCode(this);
        }
    }
}
