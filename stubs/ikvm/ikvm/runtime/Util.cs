// Stand-in for ikvm.runtime.Util (class of an object or type handle, exception mapping).
using System;

namespace ikvm.runtime
{
	public static class Util
	{
		public static java.lang.Class getClassFromObject(object o)
		{
			return java.lang.Object.instancehelper_getClass(o);
		}

		public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle)
		{
			return java.lang.Class.forType(Type.GetTypeFromHandle(handle));
		}

		public static java.lang.Class getFriendlyClassFromType(Type type)
		{
			return java.lang.Class.forType(type);
		}

		public static Type getInstanceTypeFromClass(java.lang.Class c)
		{
			return c.getType();
		}

		public static Exception mapException(Exception x)
		{
			return IKVM.Runtime.ByteCodeHelper.Map(x);
		}
	}
}
