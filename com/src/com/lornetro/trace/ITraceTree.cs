/*
 * Receives a Vector of CTraceSrvConn entries through updateTree to refresh a tree.
 */
using IKVM.Attributes;
using java.util;

namespace com.lornetro.trace
{
	public interface ITraceTree
	{
		[Signature("(Ljava/util/Vector<Lcom/lornetro/trace/CTraceSrvConn;>;)V")]
		void updateTree(Vector v);
	}
}
