using System.Runtime.CompilerServices;

namespace com.lornetro.util
{
	/// <summary>
	/// Base of the tree walkers: the walked nodes call doWhenTraverse at each node. A walker
	/// that fails keeps the exception with setException and stops the walk; the node that sees
	/// hasException() rethrows it with throwException().
	/// </summary>
	public abstract class CTraverser : java.lang.Object, ITraverser
	{
		private System.Exception pException;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraverser()
		{
			pException = null;
		}

		public abstract bool doWhenTraverse(object aObject, int aIndex, ITraverser.When aWhen);

		/// <summary>
		/// A call without moment is the START of the node.
		/// </summary>
		public virtual bool doWhenTraverse(object aObject, int aIndex)
		{
			return doWhenTraverse(aObject, aIndex, ITraverser.When.START);
		}

		public virtual bool hasException()
		{
			return pException != null;
		}

		public virtual System.Exception getException()
		{
			return pException;
		}

		/// <summary>
		/// Keeps the exception and returns STOP_TRAVERSING, so a callback can end with
		/// "return setException(e);".
		/// </summary>
		public virtual bool setException(System.Exception e)
		{
			pException = e;
			return ITraverser.__Fields.STOP_TRAVERSING;
		}

		public virtual string getExceptionMiniDescr()
		{
			if (pException == null)
			{
				return "";
			}
			return CException.eMiniInString(pException);
		}

		/// <summary>
		/// Throws the kept exception, wrapped in a CException when it is of another kind.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void throwException()
		{
			if (pException == null)
			{
				return;
			}
			if (pException is CException)
			{
				throw (CException)pException;
			}
			throw new CException(pException);
		}
	}
}
