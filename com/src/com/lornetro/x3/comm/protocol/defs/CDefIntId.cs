/*
 * Base class for definitions identified by an integer id, which each subclass supplies through
 * getDefId. Instances compare by that id, so they can be sorted or ordered. The IComparable,
 * Comparable and IXIdentifiable entry points all route to one typed compareTo. The interface's
 * getDefId is answered with the same Integer typed as IComparable.
 */
namespace com.lornetro.x3.comm.protocol.defs
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using global::com.lornetro.util;
    using global::ikvm.lang;
    
    #line 1
    [global::IKVM.Attributes.Signature("Ljava/lang/Object;Lcom/lornetro/util/IXIdentifiable<Ljava/lang/Integer;>;")]
    [global::IKVM.Attributes.Implements(new string[] { "com.lornetro.util.IXIdentifiable" })]
    public abstract class CDefIntId : global::java.lang.Object, com.lornetro.util.IXIdentifiable, global::java.lang.Comparable
    {
        #region Metody

        public abstract java.lang.Integer getDefId();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 104 })]
        public virtual int compareTo(com.lornetro.util.IXIdentifiable aDefElem)
        {

            #line 22
            // The argument is cast to CDefIntId, not just IXIdentifiable. Comparing against any
            // other IXIdentifiable implementation throws InvalidCastException.
            global::com.lornetro.x3.comm.protocol.defs.CDefIntId bDefElem = (global::com.lornetro.x3.comm.protocol.defs.CDefIntId)aDefElem;

            #line 23
            java.lang.Integer bDefElemId = bDefElem.getDefId();

            #line 25
            // Orders by the numeric value of the two Integer ids: negative when this id is
            // smaller, zero when equal, positive when larger.
            int bCompar = getDefId().compareTo(bDefElemId);

            #line 26
            return bCompar;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(6)]
        public CDefIntId()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(6)]
        public virtual global::System.IComparable getDefIdAsComparable()
        {
            // Returns the subclass's Integer id as IComparable, which the interface's getDefId
            // requires.
            return this.getDefId();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.LineNumberTable(6)]
        public virtual int compareTo(object obj)
        {
            // The untyped entry point casts to IXIdentifiable and then delegates. A
            // non-IXIdentifiable argument throws InvalidCastException.
            return this.compareTo((com.lornetro.util.IXIdentifiable)obj);
        }

        global::System.IComparable com.lornetro.util.IXIdentifiable.getDefId()
        {
            return getDefIdAsComparable();
        }

        // The .NET CompareTo is routed to the same comparison, so .NET sorting orders these
        // objects by id too.
        int global::System.IComparable.CompareTo(object obj)
        {
            return compareTo(obj);
        }
        #endregion Metody
    }
}
