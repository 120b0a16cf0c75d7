/*
 * Base class for schema restrictions that decide whether a string value fits an XML restriction
 * element. The element constructor and setRestriction both store the element and then call the
 * overridable intialise hook, so subclasses work out their limits there. isMatch is left to
 * subclasses.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace evtarix.x3.comm.protocol.@object.descr
{
	public abstract class CDescrRestriction : java.lang.Object
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			98,
			105,
			104,
			105
		})]
		public CDescrRestriction(org.w3c.dom.Element restriction)
		{
			this.restriction = restriction;
			// This call runs from the base constructor, so a subclass override runs before that
			// subclass's constructor body has set its own fields.
			intialise();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			105
		})]
		public CDescrRestriction()
		{
		}

		[LineNumberTable(23)]
		protected internal virtual void intialise()
		{
		}

		[LineNumberTable(28)]
		public virtual org.w3c.dom.Element getRestriction()
		{
			return restriction;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			66,
			104,
			105
		})]
		public virtual void setRestriction(org.w3c.dom.Element restriction)
		{
			this.restriction = restriction;
			// Calling intialise again means the limits are worked out afresh each time the element
			// is replaced.
			intialise();
		}

		public abstract bool isMatch(string str);

		internal org.w3c.dom.Element restriction;
	}
}
