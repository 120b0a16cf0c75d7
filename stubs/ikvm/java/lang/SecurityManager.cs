// Stand-in for java.lang.SecurityManager: only the class context (the classes of the calling
// methods, innermost first) that callers read.
using System.Collections.Generic;
using System.Diagnostics;

namespace java.lang
{
	public class SecurityManager : Object
	{
		protected virtual Class[] getClassContext()
		{
			List<Class> list = new List<Class>();
			foreach (StackFrame frame in new StackTrace(1, false).GetFrames() ?? new StackFrame[0])
			{
				global::System.Reflection.MethodBase m = frame.GetMethod();
				if (m?.DeclaringType != null && !m.DeclaringType.IsDefined(typeof(global::System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
				{
					list.Add(Class.forType(m.DeclaringType));
				}
			}
			return list.ToArray();
		}
	}
}
