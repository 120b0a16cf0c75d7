using System.Collections.Generic;
using com.lornetro.util;

namespace com.lornetro.util.jmx
{
	/// <summary>
	/// The one MBean server of the process: it keeps the observed objects registered with it,
	/// each once, until they are removed.
	/// </summary>
	public class CMBeanLoader : object
	{
		private static readonly CMBeanLoader pMBeanServer = new CMBeanLoader();

		private readonly List<IIdentifiable> pMBeans = new List<IIdentifiable>();

		private CMBeanLoader()
		{
		}

		public static CMBeanLoader getMBeanServer()
		{
			return pMBeanServer;
		}

		/// <summary>
		/// Registers aObject; an object already registered stays registered once.
		/// </summary>
		public virtual void addMBean(IIdentifiable aObject)
		{
			if (aObject == null)
			{
				return;
			}
			lock (pMBeans)
			{
				if (indexOf(aObject) < 0)
				{
					pMBeans.Add(aObject);
				}
			}
		}

		/// <summary>
		/// Unregisters aObject; removing an object not registered does nothing.
		/// </summary>
		public virtual void removeMBean(IIdentifiable aObject)
		{
			lock (pMBeans)
			{
				int idx = indexOf(aObject);
				if (idx >= 0)
				{
					pMBeans.RemoveAt(idx);
				}
			}
		}

		private int indexOf(IIdentifiable aObject)
		{
			for (int i = 0; i < pMBeans.Count; i++)
			{
				if (ReferenceEquals(pMBeans[i], aObject))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
