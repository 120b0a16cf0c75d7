/*
 * Abstract pool-object base with an internal constructor, so only types in the same assembly can
 * derive from it; dispose throws AbstractMethodError unless a subclass overrides it.
 */
using System.ComponentModel;

using IKVM.Attributes;

using com.lornetro.x3.comm.client.lornetro.pool;

namespace __WorkaroundBaseClass__.com.lornetro.x3.comm.util.pool
{
	[HideFromJava]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class CPoolStack : CPoolObjectBase
	{
		[HideFromJava]
		internal CPoolStack(CPoolObjectBase poolObject) : base(poolObject)
		{
		}
		
		[HideFromJava]
		protected internal override void dispose()
		{
			throw new global::java.lang.AbstractMethodError();
		}
	}
}
