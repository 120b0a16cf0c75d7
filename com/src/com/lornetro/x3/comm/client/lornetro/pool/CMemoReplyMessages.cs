using System.Runtime.CompilerServices;
using java.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	/// <summary>
	/// Keeps the reply messages of the pool entries that failed to open, so the supervisor can
	/// report them together.
	/// </summary>
	public class CMemoReplyMessages : java.lang.Object
	{
		private ArrayList pMessages;

		public CMemoReplyMessages()
		{
			pMessages = new ArrayList();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void add(string aReplyMessages)
		{
			pMessages.add(aReplyMessages);
		}

		/// <summary>
		/// All kept messages, one block after the other, separated by a new line.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual string getMessages()
		{
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			int nbMessages = pMessages.size();
			for (int i = 0; i < nbMessages; i++)
			{
				if (i > 0)
				{
					sb.append('\n');
				}
				sb.append((string)pMessages.get(i));
			}
			return sb.toString();
		}
	}
}
