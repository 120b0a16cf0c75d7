/*
 * Holds one call for CHandlerThread: a target object, a method name matched against HandlerThread
 * annotations, and an argument array. invokeMethod calls the chosen Method on the stored object
 * with the stored arguments, passing this class's caller identity.
 */
using ikvm.@internal;
using IKVM.Attributes;
using java.lang.reflect;

namespace evtarix.x3.thread.util
{
	public class CHandlerThreadRequest : java.lang.Object, IHandlerThreadRequest
	{
		private string pMethod;

		private object[] pParams;

		private object pObject;

		private static CallerID callerId;

		public CHandlerThreadRequest(object caller, string aMethod, params object[] @params)
		{
			// The array is stored as passed, so changes the caller makes to it later are seen at
			// invocation.
			pParams = @params;
			pMethod = aMethod;
			pObject = caller;
		}

		public virtual object getHandlerObject()
		{
			return pObject;
		}

		public virtual string getMethod()
		{
			return pMethod;
		}

		public virtual object[] getParameter()
		{
			return pParams;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		public virtual object invokeMethod(Method aMethod)
		{
			return aMethod.invoke(pObject, pParams, getCallerId());
		}

		internal static CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
